namespace ExcelAddIn4Scm
{
    /// <summary>The values of a cabinet's F_isShow: whether its BOM table is shown on the folder sheet.</summary>
    public static class BomShowTypeEnum
    {
        public const int Hide = 0;
        public const int Show = 1;
    }
}
