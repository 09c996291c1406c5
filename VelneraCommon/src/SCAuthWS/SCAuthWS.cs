namespace Velnera.Common.SCAuthWS {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    public partial class CheckDetailDTO {
        
        private System.Guid f_IDField;
        
        private System.Guid f_Member_IDField;
        
        private string f_IPField;
        
        private System.DateTime f_Create_TimeField;
        
        private int rowIDField;
        
        private string f_Tenant_Login_IDField;
        
        private string f_Login_IDField;
        
        private int istypeField;
        
        public System.Guid F_ID {
            get {
                return this.f_IDField;
            }
            set {
                this.f_IDField = value;
            }
        }
        
        public System.Guid F_Member_ID {
            get {
                return this.f_Member_IDField;
            }
            set {
                this.f_Member_IDField = value;
            }
        }
        
        public string F_IP {
            get {
                return this.f_IPField;
            }
            set {
                this.f_IPField = value;
            }
        }
        
        public System.DateTime F_Create_Time {
            get {
                return this.f_Create_TimeField;
            }
            set {
                this.f_Create_TimeField = value;
            }
        }
        
        public int rowID {
            get {
                return this.rowIDField;
            }
            set {
                this.rowIDField = value;
            }
        }
        
        public string F_Tenant_Login_ID {
            get {
                return this.f_Tenant_Login_IDField;
            }
            set {
                this.f_Tenant_Login_IDField = value;
            }
        }
        
        public string F_Login_ID {
            get {
                return this.f_Login_IDField;
            }
            set {
                this.f_Login_IDField = value;
            }
        }
        
        public int istype {
            get {
                return this.istypeField;
            }
            set {
                this.istypeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    public partial class QueryMemberDTO {
        
        private string orderNameField;
        
        private bool sortTypeField;
        
        private string loginIdField;
        
        private string nickNameField;
        
        private string mobileField;
        
        private string mailField;
        
        private string tenantIdField;
        
        private string departmentIdField;
        
        private bool containSubField;
        
        private int roleField;
        
        private bool isLockedField;
        
        public string OrderName {
            get {
                return this.orderNameField;
            }
            set {
                this.orderNameField = value;
            }
        }
        
        public bool SortType {
            get {
                return this.sortTypeField;
            }
            set {
                this.sortTypeField = value;
            }
        }
        
        public string LoginId {
            get {
                return this.loginIdField;
            }
            set {
                this.loginIdField = value;
            }
        }
        
        public string NickName {
            get {
                return this.nickNameField;
            }
            set {
                this.nickNameField = value;
            }
        }
        
        public string Mobile {
            get {
                return this.mobileField;
            }
            set {
                this.mobileField = value;
            }
        }
        
        public string Mail {
            get {
                return this.mailField;
            }
            set {
                this.mailField = value;
            }
        }
        
        public string TenantId {
            get {
                return this.tenantIdField;
            }
            set {
                this.tenantIdField = value;
            }
        }
        
        public string DepartmentId {
            get {
                return this.departmentIdField;
            }
            set {
                this.departmentIdField = value;
            }
        }
        
        public bool ContainSub {
            get {
                return this.containSubField;
            }
            set {
                this.containSubField = value;
            }
        }
        
        public int Role {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
            }
        }
        
        public bool IsLocked {
            get {
                return this.isLockedField;
            }
            set {
                this.isLockedField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34230")]
    [System.SerializableAttribute()]
    public partial class TenantDTO {
        
        private System.Guid f_Tenant_IDField;
        
        private string f_NameField;
        
        private string f_Name_PinYinField;
        
        private string f_OriginField;
        
        private bool f_IsForeignField;
        
        private string f_LogoField;
        
        private string f_EmailField;
        
        private string f_URLField;
        
        private string f_AddressField;
        
        private string f_ZipCodeField;
        
        private string f_ContactField;
        
        private string f_TelField;
        
        private string f_FaxField;
        
        private string f_TaxAccountField;
        
        private string f_BankAccountField;
        
        private int f_OrderIDField;
        
        private string f_ShortNameField;
        
        private string f_EnglishShortNameField;
        
        private string f_BrandField;
        
        private string f_Create_User_AccountField;
        
        private System.DateTime f_Create_TimeField;
        
        private string f_Last_Modify_User_AccountField;
        
        private System.DateTime f_Last_Modify_TimeField;
        
        private int f_StatusField;
        
        private string f_Login_IDField;
        
        private string f_RegisterIPField;
        
        private int f_MaxLgoinNumberField;
        
        private System.Nullable<System.DateTime> f_Expiry_DateField;
        
        private string f_RemarkField;
        
        private int f_UserTypeField;
        
        public System.Guid F_Tenant_ID {
            get {
                return this.f_Tenant_IDField;
            }
            set {
                this.f_Tenant_IDField = value;
            }
        }
        
        public string F_Name {
            get {
                return this.f_NameField;
            }
            set {
                this.f_NameField = value;
            }
        }
        
        public string F_Name_PinYin {
            get {
                return this.f_Name_PinYinField;
            }
            set {
                this.f_Name_PinYinField = value;
            }
        }
        
        public string F_Origin {
            get {
                return this.f_OriginField;
            }
            set {
                this.f_OriginField = value;
            }
        }
        
        public bool F_IsForeign {
            get {
                return this.f_IsForeignField;
            }
            set {
                this.f_IsForeignField = value;
            }
        }
        
        public string F_Logo {
            get {
                return this.f_LogoField;
            }
            set {
                this.f_LogoField = value;
            }
        }
        
        public string F_Email {
            get {
                return this.f_EmailField;
            }
            set {
                this.f_EmailField = value;
            }
        }
        
        public string F_URL {
            get {
                return this.f_URLField;
            }
            set {
                this.f_URLField = value;
            }
        }
        
        public string F_Address {
            get {
                return this.f_AddressField;
            }
            set {
                this.f_AddressField = value;
            }
        }
        
        public string F_ZipCode {
            get {
                return this.f_ZipCodeField;
            }
            set {
                this.f_ZipCodeField = value;
            }
        }
        
        public string F_Contact {
            get {
                return this.f_ContactField;
            }
            set {
                this.f_ContactField = value;
            }
        }
        
        public string F_Tel {
            get {
                return this.f_TelField;
            }
            set {
                this.f_TelField = value;
            }
        }
        
        public string F_Fax {
            get {
                return this.f_FaxField;
            }
            set {
                this.f_FaxField = value;
            }
        }
        
        public string F_TaxAccount {
            get {
                return this.f_TaxAccountField;
            }
            set {
                this.f_TaxAccountField = value;
            }
        }
        
        public string F_BankAccount {
            get {
                return this.f_BankAccountField;
            }
            set {
                this.f_BankAccountField = value;
            }
        }
        
        public int F_OrderID {
            get {
                return this.f_OrderIDField;
            }
            set {
                this.f_OrderIDField = value;
            }
        }
        
        public string F_ShortName {
            get {
                return this.f_ShortNameField;
            }
            set {
                this.f_ShortNameField = value;
            }
        }
        
        public string F_EnglishShortName {
            get {
                return this.f_EnglishShortNameField;
            }
            set {
                this.f_EnglishShortNameField = value;
            }
        }
        
        public string F_Brand {
            get {
                return this.f_BrandField;
            }
            set {
                this.f_BrandField = value;
            }
        }
        
        public string F_Create_User_Account {
            get {
                return this.f_Create_User_AccountField;
            }
            set {
                this.f_Create_User_AccountField = value;
            }
        }
        
        public System.DateTime F_Create_Time {
            get {
                return this.f_Create_TimeField;
            }
            set {
                this.f_Create_TimeField = value;
            }
        }
        
        public string F_Last_Modify_User_Account {
            get {
                return this.f_Last_Modify_User_AccountField;
            }
            set {
                this.f_Last_Modify_User_AccountField = value;
            }
        }
        
        public System.DateTime F_Last_Modify_Time {
            get {
                return this.f_Last_Modify_TimeField;
            }
            set {
                this.f_Last_Modify_TimeField = value;
            }
        }
        
        public int F_Status {
            get {
                return this.f_StatusField;
            }
            set {
                this.f_StatusField = value;
            }
        }
        
        public string F_Login_ID {
            get {
                return this.f_Login_IDField;
            }
            set {
                this.f_Login_IDField = value;
            }
        }
        
        public string F_RegisterIP {
            get {
                return this.f_RegisterIPField;
            }
            set {
                this.f_RegisterIPField = value;
            }
        }
        
        public int F_MaxLgoinNumber {
            get {
                return this.f_MaxLgoinNumberField;
            }
            set {
                this.f_MaxLgoinNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> F_Expiry_Date {
            get {
                return this.f_Expiry_DateField;
            }
            set {
                this.f_Expiry_DateField = value;
            }
        }
        
        public string F_Remark {
            get {
                return this.f_RemarkField;
            }
            set {
                this.f_RemarkField = value;
            }
        }
        
        public int F_UserType {
            get {
                return this.f_UserTypeField;
            }
            set {
                this.f_UserTypeField = value;
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    public partial class UpdateMemberPasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal UpdateMemberPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public int Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((int)(this.results[0]));
            }
        }
    }
}
