/*
 * Assigns explicit integer codes to twelve hotkey operations; the codes are not sequential, so
 * compare them by value rather than by position.
 */
using System.Windows.Forms;
using SmartHotKey;
using ExcelAddIn4Scm;

namespace ExcelAddIn4Scm
{
    public enum HotKeyOperation
    {
        新建工程 = 10,
        新建分类 = 20,
        新建箱柜 = 30,
        录入元件 = 40,

        编辑分类 = 13,
        编辑箱柜 = 23,

        剪切元件 =  28,
        复制元件 = 33,
        插入复制的元件 =  43,

        删除分类 = 26,
        删除箱柜 = 36,
        删除元件 = 46,
    }
}
