/*
 * A factory catalog product: the base fields plus appendix data, purchase price and discounts,
 * quoting discount, a price detail string and a member ID; F_DataSourcesType defaults to "1".
 */
using System;

namespace SCM.Core.DTO
{ 
   public  class FactoryProductDTO  : BaseFactoryPrivateDTO      
    {
       public Guid F_Product_ID;
       public string F_ProductAppendix;
       public string F_Dq123_ID;
       public string F_Manufacturer_ShortName;
       public string F_ProductAppendix_CustomID;
       public double F_Purchase_Price;
       public double F_Purchase_Discount;
       public double F_Quoting_Discount;
       public string F_PriceDetail;
       public Guid F_Member_ID4Factory;
       public string F_DataSourcesType="1";

    }
}
