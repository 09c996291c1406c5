/*
 * Shared fields for a factory's own catalog items: name, model, price, order, manufacturer, unit,
 * show and delete flags, and last-change stamps. F_UseCount starts at 1 and F_Last_Modify_Time at
 * construction time.
 */
using System;

namespace SCM.Core.DTO
{
    public class BaseFactoryPrivateDTO
    {
        public Guid F_Factory_ID;
        public string F_Name;
        public string F_Model;       
        public double F_Price;
        public int F_Order_ID;
        public string F_Other_ID;
        public string F_Remark ;
        public DateTime F_Issue_Date;

        public bool F_isShow ;
        public string F_Manufacturer_Name;
        public int F_UseCount = 1;
        public DateTime F_Last_Modify_Time = DateTime.Now;
        public string F_Unit;
        public string F_NamePinYin ;
        public int F_IsDeleted;
        public string F_Last_Modify_User_Account;

      
      

    }
}
