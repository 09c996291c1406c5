namespace ScmClient.Components.ProductSelect
{
    /// <summary>A product row (T_Product) as the product windows put it into a quotation.</summary>
    public class T_Product
    {
        public string F_Product_ID;
        public string F_Name;
        public string F_Model;
        public string F_Unit;
        public double? F_Price;
        public string F_OrderNO;
        public string F_Manufacturer_ID;
        public string F_Category_ID;
        public string F_Class_ID;
        public string F_Reamrk;
    }

    /// <summary>An accessory of a product (T_ProductAppendix), keyed by model.</summary>
    public class T_ProductAppendix
    {
        public string F_Appendix_ID;
        public string F_Model;
        public string F_Unit;
        public double? F_Price;
    }

    /// <summary>A product's class (T_Class) with its manufacturer's name.</summary>
    public class T_Class
    {
        public string F_Name;
        public string _manufacturerName;

        public string ManufacturerName
        {
            get { return _manufacturerName; }
        }
    }
}
