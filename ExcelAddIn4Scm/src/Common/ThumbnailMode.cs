/*
 * Defines eight thumbnail mode values, numbered consecutively from 0 through 7.
 */
namespace ExcelAddIn4Scm.Common
{
    public enum ThumbnailMode
    {
        UsrHeightWidth = 0,
        UsrHeightWidthBound = 1,
        UsrWidth = 2,
        UsrWidthBound = 3,
        UsrHeight = 4,
        UsrHeightBound = 5,
        Cut = 6,
        NONE = 7,
    }
}
