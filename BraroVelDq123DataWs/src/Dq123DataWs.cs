namespace BraroVel.Dq123DataWs {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class QueryFrientDTO {
        
        private System.Nullable<System.DateTime> startTimeField;
        
        private System.Nullable<System.DateTime> endTimeField;
        
        private string f_Tenant_Login_IDField;

        private string sortFieldNameField;
        
        private bool sortTypeField;
        
        private string areaidField;
        
        private string usernameField;
        
        private string truenameField;
        
        private string companyField;

        private string emailField;
        
        private string addtimeField;
        
        private string supplierField;

        private string purchaserField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> StartTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> EndTime {
            get {
                return this.endTimeField;
            }
            set {
                this.endTimeField = value;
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
        
        public string SortFieldName {
            get {
                return this.sortFieldNameField;
            }
            set {
                this.sortFieldNameField = value;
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
        
        public string areaid {
            get {
                return this.areaidField;
            }
            set {
                this.areaidField = value;
            }
        }
        
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
        
        public string truename {
            get {
                return this.truenameField;
            }
            set {
                this.truenameField = value;
            }
        }
        
        public string company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
            }
        }
        
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public string addtime {
            get {
                return this.addtimeField;
            }
            set {
                this.addtimeField = value;
            }
        }
        
        public string supplier {
            get {
                return this.supplierField;
            }
            set {
                this.supplierField = value;
            }
        }
        
        public string purchaser {
            get {
                return this.purchaserField;
            }
            set {
                this.purchaserField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class CompanyDTO {

        private string useridField;

        private string usernameField;
        
        private int groupidField;
        
        private string companyField;
        
        private int levelField;

        private int validatedField;
        
        private string validatorField;
        
        private int validtimeField;
        
        private int vipField;
        
        private int viptField;
        
        private int viprField;
        
        private string typeField;
        
        private string catidField;
        
        private string catidsField;
        
        private int areaidField;

        private string modeField;
        
        private float capitalField;
        
        private string regunitField;
        
        private string sizeField;
        
        private string regyearField;
        
        private string regcityField;
        
        private string sellField;
        
        private string buyField;
        
        private string businessField;
        
        private string telephoneField;
        
        private string faxField;
        
        private string mailField;
        
        private string addressField;
        
        private string postcodeField;
        
        private string homepageField;
        
        private int fromtimeField;
        
        private int totimeField;
        
        private int styletimeField;
        
        private string thumbField;
        
        private string introduceField;
        
        private int hitsField;

        private string keywordField;

        private string templateField;
        
        private string skinField;
        
        private string domainField;
        
        private string icpField;
        
        private string linkurlField;
        
        private string worktimeField;
        
        private string workcharField;
        
        private string shortNameField;
        
        private int usertypeField;
        
        private string areaNumField;

        private string efareaField;
        
        private string zipCodeField;
        
        public string userid {
            get {
                return this.useridField;
            }
            set {
                this.useridField = value;
            }
        }
        
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
        
        public int groupid {
            get {
                return this.groupidField;
            }
            set {
                this.groupidField = value;
            }
        }
        
        public string company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
            }
        }
        
        public int level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
        
        public int validated {
            get {
                return this.validatedField;
            }
            set {
                this.validatedField = value;
            }
        }
        
        public string validator {
            get {
                return this.validatorField;
            }
            set {
                this.validatorField = value;
            }
        }
        
        public int validtime {
            get {
                return this.validtimeField;
            }
            set {
                this.validtimeField = value;
            }
        }
        
        public int vip {
            get {
                return this.vipField;
            }
            set {
                this.vipField = value;
            }
        }
        
        public int vipt {
            get {
                return this.viptField;
            }
            set {
                this.viptField = value;
            }
        }
        
        public int vipr {
            get {
                return this.viprField;
            }
            set {
                this.viprField = value;
            }
        }
        
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public string catid {
            get {
                return this.catidField;
            }
            set {
                this.catidField = value;
            }
        }
        
        public string catids {
            get {
                return this.catidsField;
            }
            set {
                this.catidsField = value;
            }
        }
        
        public int areaid {
            get {
                return this.areaidField;
            }
            set {
                this.areaidField = value;
            }
        }
        
        public string mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        public float capital {
            get {
                return this.capitalField;
            }
            set {
                this.capitalField = value;
            }
        }
        
        public string regunit {
            get {
                return this.regunitField;
            }
            set {
                this.regunitField = value;
            }
        }
        
        public string size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
        
        public string regyear {
            get {
                return this.regyearField;
            }
            set {
                this.regyearField = value;
            }
        }
        
        public string regcity {
            get {
                return this.regcityField;
            }
            set {
                this.regcityField = value;
            }
        }
        
        public string sell {
            get {
                return this.sellField;
            }
            set {
                this.sellField = value;
            }
        }
        
        public string buy {
            get {
                return this.buyField;
            }
            set {
                this.buyField = value;
            }
        }
        
        public string business {
            get {
                return this.businessField;
            }
            set {
                this.businessField = value;
            }
        }
        
        public string telephone {
            get {
                return this.telephoneField;
            }
            set {
                this.telephoneField = value;
            }
        }
        
        public string fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        public string mail {
            get {
                return this.mailField;
            }
            set {
                this.mailField = value;
            }
        }
        
        public string address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        public string postcode {
            get {
                return this.postcodeField;
            }
            set {
                this.postcodeField = value;
            }
        }
        
        public string homepage {
            get {
                return this.homepageField;
            }
            set {
                this.homepageField = value;
            }
        }
        
        public int fromtime {
            get {
                return this.fromtimeField;
            }
            set {
                this.fromtimeField = value;
            }
        }
        
        public int totime {
            get {
                return this.totimeField;
            }
            set {
                this.totimeField = value;
            }
        }
        
        public int styletime {
            get {
                return this.styletimeField;
            }
            set {
                this.styletimeField = value;
            }
        }
        
        public string thumb {
            get {
                return this.thumbField;
            }
            set {
                this.thumbField = value;
            }
        }
        
        public string introduce {
            get {
                return this.introduceField;
            }
            set {
                this.introduceField = value;
            }
        }
        
        public int hits {
            get {
                return this.hitsField;
            }
            set {
                this.hitsField = value;
            }
        }
        
        public string keyword {
            get {
                return this.keywordField;
            }
            set {
                this.keywordField = value;
            }
        }

        public string template {
            get {
                return this.templateField;
            }
            set {
                this.templateField = value;
            }
        }
        
        public string skin {
            get {
                return this.skinField;
            }
            set {
                this.skinField = value;
            }
        }
        
        public string domain {
            get {
                return this.domainField;
            }
            set {
                this.domainField = value;
            }
        }
        
        public string icp {
            get {
                return this.icpField;
            }
            set {
                this.icpField = value;
            }
        }
        
        public string linkurl {
            get {
                return this.linkurlField;
            }
            set {
                this.linkurlField = value;
            }
        }
        
        public string worktime {
            get {
                return this.worktimeField;
            }
            set {
                this.worktimeField = value;
            }
        }
        
        public string workchar {
            get {
                return this.workcharField;
            }
            set {
                this.workcharField = value;
            }
        }
        
        public string shortName {
            get {
                return this.shortNameField;
            }
            set {
                this.shortNameField = value;
            }
        }
        
        public int usertype {
            get {
                return this.usertypeField;
            }
            set {
                this.usertypeField = value;
            }
        }
        
        public string areaNum {
            get {
                return this.areaNumField;
            }
            set {
                this.areaNumField = value;
            }
        }
        
        public string efarea {
            get {
                return this.efareaField;
            }
            set {
                this.efareaField = value;
            }
        }
        
        public string ZipCode {
            get {
                return this.zipCodeField;
            }
            set {
                this.zipCodeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class MemberDTO {
        
        private string useridField;
        
        private string usernameField;
        
        private string passportField;
        
        private string companyField;

        private string passwordField;

        private string paywordField;

        private string emailField;
        
        private int messageField;
        
        private int chatField;
        
        private int soundField;
        
        private int onlineField;
        
        private string companyWebSiteField;
        
        private string telephoneField;
        
        private int birthDateField;
        
        private string faxField;
        
        private int genderField;
        
        private string truenameField;

        private string mobileField;

        private string msnField;

        private string qqField;

        private string aliField;

        private string skypeField;

        private string departmentField;

        private string careerField;

        private int adminField;

        private string roleField;

        private int aidField;

        private int groupidField;

        private int regidField;

        private int areaidField;

        private int smsField;

        private int creditField;

        private decimal moneyField;

        private decimal lockingField;

        private string bankField;

        private string accountField;

        private int edittimeField;

        private string regipField;

        private int regtimeField;

        private string loginipField;

        private int logintimeField;

        private int logintimesField;

        private string blackField;

        private int sendField;

        private string authField;

        private string authvalueField;

        private int authtimeField;

        private int vemailField;

        private int vmobileField;

        private int vtruenameField;

        private int vbankField;

        private int vcompanyField;

        private int vtradeField;

        private string tradeField;

        private string supportField;

        private string inviterField;

        private string workcharField;

        private string worktimeField;

        private string communitypermitNameField;

        private string headImagePathField;

        private string tmemberidField;

        private int usertypeField;

        private int incloudField;

        private int permissionField;
        
        public string userid {
            get {
                return this.useridField;
            }
            set {
                this.useridField = value;
            }
        }
        
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
        
        public string passport {
            get {
                return this.passportField;
            }
            set {
                this.passportField = value;
            }
        }
        
        public string company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
            }
        }
        
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        public string payword {
            get {
                return this.paywordField;
            }
            set {
                this.paywordField = value;
            }
        }
        
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        public int message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public int chat {
            get {
                return this.chatField;
            }
            set {
                this.chatField = value;
            }
        }
        
        public int sound {
            get {
                return this.soundField;
            }
            set {
                this.soundField = value;
            }
        }
        
        public int online {
            get {
                return this.onlineField;
            }
            set {
                this.onlineField = value;
            }
        }
        
        public string CompanyWebSite {
            get {
                return this.companyWebSiteField;
            }
            set {
                this.companyWebSiteField = value;
            }
        }
        
        public string Telephone {
            get {
                return this.telephoneField;
            }
            set {
                this.telephoneField = value;
            }
        }
        
        public int BirthDate {
            get {
                return this.birthDateField;
            }
            set {
                this.birthDateField = value;
            }
        }
        
        public string Fax {
            get {
                return this.faxField;
            }
            set {
                this.faxField = value;
            }
        }
        
        public int gender {
            get {
                return this.genderField;
            }
            set {
                this.genderField = value;
            }
        }
        
        public string truename {
            get {
                return this.truenameField;
            }
            set {
                this.truenameField = value;
            }
        }
        
        public string mobile {
            get {
                return this.mobileField;
            }
            set {
                this.mobileField = value;
            }
        }
        
        public string msn {
            get {
                return this.msnField;
            }
            set {
                this.msnField = value;
            }
        }
        
        public string qq {
            get {
                return this.qqField;
            }
            set {
                this.qqField = value;
            }
        }
        
        public string ali {
            get {
                return this.aliField;
            }
            set {
                this.aliField = value;
            }
        }
        
        public string skype {
            get {
                return this.skypeField;
            }
            set {
                this.skypeField = value;
            }
        }
        
        public string department {
            get {
                return this.departmentField;
            }
            set {
                this.departmentField = value;
            }
        }
        
        public string career {
            get {
                return this.careerField;
            }
            set {
                this.careerField = value;
            }
        }
        
        public int admin {
            get {
                return this.adminField;
            }
            set {
                this.adminField = value;
            }
        }
        
        public string role {
            get {
                return this.roleField;
            }
            set {
                this.roleField = value;
            }
        }
        
        public int aid {
            get {
                return this.aidField;
            }
            set {
                this.aidField = value;
            }
        }
        
        public int groupid {
            get {
                return this.groupidField;
            }
            set {
                this.groupidField = value;
            }
        }
        
        public int regid {
            get {
                return this.regidField;
            }
            set {
                this.regidField = value;
            }
        }
        
        public int areaid {
            get {
                return this.areaidField;
            }
            set {
                this.areaidField = value;
            }
        }
        
        public int sms {
            get {
                return this.smsField;
            }
            set {
                this.smsField = value;
            }
        }
        
        public int credit {
            get {
                return this.creditField;
            }
            set {
                this.creditField = value;
            }
        }
        
        public decimal money {
            get {
                return this.moneyField;
            }
            set {
                this.moneyField = value;
            }
        }
        
        public decimal locking {
            get {
                return this.lockingField;
            }
            set {
                this.lockingField = value;
            }
        }
        
        public string bank {
            get {
                return this.bankField;
            }
            set {
                this.bankField = value;
            }
        }
        
        public string account {
            get {
                return this.accountField;
            }
            set {
                this.accountField = value;
            }
        }
        
        public int edittime {
            get {
                return this.edittimeField;
            }
            set {
                this.edittimeField = value;
            }
        }
        
        public string regip {
            get {
                return this.regipField;
            }
            set {
                this.regipField = value;
            }
        }
        
        public int regtime {
            get {
                return this.regtimeField;
            }
            set {
                this.regtimeField = value;
            }
        }
        
        public string loginip {
            get {
                return this.loginipField;
            }
            set {
                this.loginipField = value;
            }
        }
        
        public int logintime {
            get {
                return this.logintimeField;
            }
            set {
                this.logintimeField = value;
            }
        }
        
        public int logintimes {
            get {
                return this.logintimesField;
            }
            set {
                this.logintimesField = value;
            }
        }
        
        public string black {
            get {
                return this.blackField;
            }
            set {
                this.blackField = value;
            }
        }
        
        public int send {
            get {
                return this.sendField;
            }
            set {
                this.sendField = value;
            }
        }
        
        public string auth {
            get {
                return this.authField;
            }
            set {
                this.authField = value;
            }
        }
        
        public string authvalue {
            get {
                return this.authvalueField;
            }
            set {
                this.authvalueField = value;
            }
        }
        
        public int authtime {
            get {
                return this.authtimeField;
            }
            set {
                this.authtimeField = value;
            }
        }
        
        public int vemail {
            get {
                return this.vemailField;
            }
            set {
                this.vemailField = value;
            }
        }
        
        public int vmobile {
            get {
                return this.vmobileField;
            }
            set {
                this.vmobileField = value;
            }
        }
        
        public int vtruename {
            get {
                return this.vtruenameField;
            }
            set {
                this.vtruenameField = value;
            }
        }
        
        public int vbank {
            get {
                return this.vbankField;
            }
            set {
                this.vbankField = value;
            }
        }
        
        public int vcompany {
            get {
                return this.vcompanyField;
            }
            set {
                this.vcompanyField = value;
            }
        }
        
        public int vtrade {
            get {
                return this.vtradeField;
            }
            set {
                this.vtradeField = value;
            }
        }
        
        public string trade {
            get {
                return this.tradeField;
            }
            set {
                this.tradeField = value;
            }
        }
        
        public string support {
            get {
                return this.supportField;
            }
            set {
                this.supportField = value;
            }
        }
        
        public string inviter {
            get {
                return this.inviterField;
            }
            set {
                this.inviterField = value;
            }
        }
        
        public string workchar {
            get {
                return this.workcharField;
            }
            set {
                this.workcharField = value;
            }
        }
        
        public string worktime {
            get {
                return this.worktimeField;
            }
            set {
                this.worktimeField = value;
            }
        }
        
        public string communitypermitName {
            get {
                return this.communitypermitNameField;
            }
            set {
                this.communitypermitNameField = value;
            }
        }
        
        public string headImagePath {
            get {
                return this.headImagePathField;
            }
            set {
                this.headImagePathField = value;
            }
        }
        
        public string tmemberid {
            get {
                return this.tmemberidField;
            }
            set {
                this.tmemberidField = value;
            }
        }
        
        public int usertype {
            get {
                return this.usertypeField;
            }
            set {
                this.usertypeField = value;
            }
        }
        
        public int incloud {
            get {
                return this.incloudField;
            }
            set {
                this.incloudField = value;
            }
        }
        
        public int permission {
            get {
                return this.permissionField;
            }
            set {
                this.permissionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class MallOrderDTO {
        
        private int itemidField;
        
        private int mallidField;
        
        private string buyerField;
        
        private string sellerField;
        
        private string titleField;
        
        private string thumbField;
        
        private string linkurlField;
        
        private decimal priceField;
        
        private int numberField;
        
        private decimal amountField;
        
        private decimal feeField;
        
        private string fee_nameField;
        
        private string buyer_nameField;
        
        private string buyer_addressField;
        
        private string buyer_postcodeField;
        
        private string buyer_phoneField;
        
        private string buyer_mobileField;
        
        private string buyer_receiveField;
        
        private int buyer_starField;
        
        private int seller_starField;
        
        private string send_typeField;
        
        private string pay_banksField;
        
        private string send_noField;
        
        private string send_timeField;
        
        private int send_daysField;
        
        private string trade_noField;
        
        private int add_timeField;
        
        private int addtimeField;
        
        private int updatetimeField;
        
        private string editorField;
        
        private string buyer_reasonField;
        
        private string refund_reasonField;
        
        private string noteField;
        
        private int statusField;
        
        private int orderidField;
        
        private decimal discountField;
        
        private int order_zjField;
        
        private string modelField;
        
        private string unitField;
        
        private string packageField;
        
        private int accessoriesField;
        
        private int acc_parentidField;
        
        private int data_fromField;
        
        private string brandField;
        
        private string bom_idField;
        
        private string parent_idField;
        
        public int itemid {
            get {
                return this.itemidField;
            }
            set {
                this.itemidField = value;
            }
        }
        
        public int mallid {
            get {
                return this.mallidField;
            }
            set {
                this.mallidField = value;
            }
        }
        
        public string buyer {
            get {
                return this.buyerField;
            }
            set {
                this.buyerField = value;
            }
        }
        
        public string seller {
            get {
                return this.sellerField;
            }
            set {
                this.sellerField = value;
            }
        }
        
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public string thumb {
            get {
                return this.thumbField;
            }
            set {
                this.thumbField = value;
            }
        }
        
        public string linkurl {
            get {
                return this.linkurlField;
            }
            set {
                this.linkurlField = value;
            }
        }
        
        public decimal price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
            }
        }
        
        public int number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        public decimal amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        public decimal fee {
            get {
                return this.feeField;
            }
            set {
                this.feeField = value;
            }
        }
        
        public string fee_name {
            get {
                return this.fee_nameField;
            }
            set {
                this.fee_nameField = value;
            }
        }
        
        public string buyer_name {
            get {
                return this.buyer_nameField;
            }
            set {
                this.buyer_nameField = value;
            }
        }
        
        public string buyer_address {
            get {
                return this.buyer_addressField;
            }
            set {
                this.buyer_addressField = value;
            }
        }
        
        public string buyer_postcode {
            get {
                return this.buyer_postcodeField;
            }
            set {
                this.buyer_postcodeField = value;
            }
        }
        
        public string buyer_phone {
            get {
                return this.buyer_phoneField;
            }
            set {
                this.buyer_phoneField = value;
            }
        }
        
        public string buyer_mobile {
            get {
                return this.buyer_mobileField;
            }
            set {
                this.buyer_mobileField = value;
            }
        }
        
        public string buyer_receive {
            get {
                return this.buyer_receiveField;
            }
            set {
                this.buyer_receiveField = value;
            }
        }
        
        public int buyer_star {
            get {
                return this.buyer_starField;
            }
            set {
                this.buyer_starField = value;
            }
        }
        
        public int seller_star {
            get {
                return this.seller_starField;
            }
            set {
                this.seller_starField = value;
            }
        }
        
        public string send_type {
            get {
                return this.send_typeField;
            }
            set {
                this.send_typeField = value;
            }
        }
        
        public string pay_banks {
            get {
                return this.pay_banksField;
            }
            set {
                this.pay_banksField = value;
            }
        }
        
        public string send_no {
            get {
                return this.send_noField;
            }
            set {
                this.send_noField = value;
            }
        }
        
        public string send_time {
            get {
                return this.send_timeField;
            }
            set {
                this.send_timeField = value;
            }
        }
        
        public int send_days {
            get {
                return this.send_daysField;
            }
            set {
                this.send_daysField = value;
            }
        }
        
        public string trade_no {
            get {
                return this.trade_noField;
            }
            set {
                this.trade_noField = value;
            }
        }
        
        public int add_time {
            get {
                return this.add_timeField;
            }
            set {
                this.add_timeField = value;
            }
        }
        
        public int addtime {
            get {
                return this.addtimeField;
            }
            set {
                this.addtimeField = value;
            }
        }
        
        public int updatetime {
            get {
                return this.updatetimeField;
            }
            set {
                this.updatetimeField = value;
            }
        }
        
        public string editor {
            get {
                return this.editorField;
            }
            set {
                this.editorField = value;
            }
        }
        
        public string buyer_reason {
            get {
                return this.buyer_reasonField;
            }
            set {
                this.buyer_reasonField = value;
            }
        }
        
        public string refund_reason {
            get {
                return this.refund_reasonField;
            }
            set {
                this.refund_reasonField = value;
            }
        }
        
        public string note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }
        
        public int status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public int orderid {
            get {
                return this.orderidField;
            }
            set {
                this.orderidField = value;
            }
        }
        
        public decimal discount {
            get {
                return this.discountField;
            }
            set {
                this.discountField = value;
            }
        }
        
        public int order_zj {
            get {
                return this.order_zjField;
            }
            set {
                this.order_zjField = value;
            }
        }
        
        public string model {
            get {
                return this.modelField;
            }
            set {
                this.modelField = value;
            }
        }
        
        public string unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        public string package {
            get {
                return this.packageField;
            }
            set {
                this.packageField = value;
            }
        }
        
        public int accessories {
            get {
                return this.accessoriesField;
            }
            set {
                this.accessoriesField = value;
            }
        }
        
        public int acc_parentid {
            get {
                return this.acc_parentidField;
            }
            set {
                this.acc_parentidField = value;
            }
        }
        
        public int data_from {
            get {
                return this.data_fromField;
            }
            set {
                this.data_fromField = value;
            }
        }
        
        public string brand {
            get {
                return this.brandField;
            }
            set {
                this.brandField = value;
            }
        }
        
        public string bom_id {
            get {
                return this.bom_idField;
            }
            set {
                this.bom_idField = value;
            }
        }
        
        public string parent_id {
            get {
                return this.parent_idField;
            }
            set {
                this.parent_idField = value;
            }
        }
    }
}
