/*
 * Nests an enum of two explicitly numbered values in RibbonScm.
 */
namespace ExcelAddIn4Scm
{
    public partial class RibbonScm 
    {
        /// <summary>
        /// Numbering starts at 1, so default(AddType), which is 0, matches no member.
        /// </summary>
        public enum AddType { Add = 1, Replace = 2 }
    }
}
