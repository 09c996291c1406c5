namespace Velnera.Common.DataWS {
    
    /// <summary>The web methods that the data layer calls (SOAP 1.1, document/literal, wrapped).</summary>
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/BuildIndexDB", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string BuildIndexDB(string ticket, string F_Manufacturer_ID) {
            // Invoke finds this call's SOAP metadata by this string, and the string must equal the
            // C# method name, not the action URI. Renaming one without the other compiles but
            // fails at run time. The call blocks until the response arrives or Timeout expires,
            // which defaults to 100,000 ms (100 s). A server fault surfaces as SoapException and a
            // transport failure as WebException.
            object[] results = this.Invoke("BuildIndexDB", new object[] {
                        ticket,
                        F_Manufacturer_ID});
            // In a wrapped response, results[0] holds the return value. Casting a null reference
            // to string is allowed, so if results[0] is null the caller gets null rather than an
            // exception.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteDiscountBySupplier", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteDiscountBySupplier(string ticket, byte[] buffer) {
            // Values are bound to parameters by position, so this array must keep the order of the
            // method's parameter list. The buffer travels as base64 text, so 3,000 bytes become
            // 4,000 characters in the request body.
            object[] results = this.Invoke("DeleteDiscountBySupplier", new object[] {
                        ticket,
                        buffer});
            // Unboxing requires results[0] to be a boxed int exactly. A null there throws
            // NullReferenceException and any other type throws InvalidCastException, unlike the
            // reference casts used for byte[] and string results.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteFactory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteFactory(string ticket, string factoryId) {
            // Nothing here checks ticket or factoryId. Null, empty or unknown values go to the
            // server as given, and only its reply or fault tells the caller what happened.
            object[] results = this.Invoke("DeleteFactory", new object[] {
                        ticket,
                        factoryId});
            // The bool cast follows the same unboxing rule as the int results: only a boxed bool
            // is accepted, and a null throws.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteFactoryBus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteFactoryBus(string ticket, string F_Bus_IDs) {
            // All bus IDs go in one string. This proxy neither splits nor checks it, so its format
            // is whatever the server parses, and a malformed list is only reported by the server.
            object[] results = this.Invoke("DeleteFactoryBus", new object[] {
                        ticket,
                        F_Bus_IDs});
            // The count comes straight from the response. Nothing here interprets it, so zero or a
            // negative value reaches the caller unchanged.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteFactoryCabinet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteFactoryCabinet(string ticket, string F_Cabinet_IDs) {
            // The cabinet IDs follow the same one-string rule as the bus delete. The string is
            // sent exactly as the caller built it.
            object[] results = this.Invoke("DeleteFactoryCabinet", new object[] {
                        ticket,
                        F_Cabinet_IDs});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteFactoryDrawer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteFactoryDrawer(string ticket, string F_Drawer_IDs) {
            // The drawer IDs also travel as a single unchecked string. Building this string
            // differently from the bus and cabinet cases is not caught here.
            object[] results = this.Invoke("DeleteFactoryDrawer", new object[] {
                        ticket,
                        F_Drawer_IDs});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteFactoryInventory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteFactoryInventory(string ticket, int inventoryId) {
            // inventoryId is a value type, so it is always written to the request. It cannot be
            // left out, and 0 is sent like any other number.
            object[] results = this.Invoke("DeleteFactoryInventory", new object[] {
                        ticket,
                        inventoryId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteFactoryProduct", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteFactoryProduct(string ticket, string F_Product_ID) {
            // This call takes the product ID as text, whereas GetProductAndAppendixByID takes a
            // Guid. A caller converting with Guid.ToString() sends lowercase, hyphenated,
            // brace-free text.
            object[] results = this.Invoke("DeleteFactoryProduct", new object[] {
                        ticket,
                        F_Product_ID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteManufacturer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteManufacturer(string ticket, string manufacturerId) {
            // The result is a bool here, while most deletes in this class return an int. Callers
            // cannot reuse one result-handling path for both kinds.
            object[] results = this.Invoke("DeleteManufacturer", new object[] {
                        ticket,
                        manufacturerId});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteManufacturerFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteManufacturerFile(string ticket, byte[] zipBuffer) {
            // The whole zip is sent in one request body as base64. A 30 MB archive becomes about
            // 40 MB of text, and it is held in memory while being serialized.
            object[] results = this.Invoke("DeleteManufacturerFile", new object[] {
                        ticket,
                        zipBuffer});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteManufacturerFiles", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteManufacturerFiles(string ticket, string strVal, string F_DocType) {
            // strVal and F_DocType pass through verbatim. Their meaning and format are defined
            // only by the server.
            object[] results = this.Invoke("DeleteManufacturerFiles", new object[] {
                        ticket,
                        strVal,
                        F_DocType});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteMySupplierDiscount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteMySupplierDiscount(string ticket, string FactoryId, string SupplierId, string ManufacturerId, string ClassId) {
            // All five values are strings bound by position. Swapping two IDs in this array
            // compiles and sends without error, so the order must follow the parameter list
            // exactly.
            object[] results = this.Invoke("DeleteMySupplierDiscount", new object[] {
                        ticket,
                        FactoryId,
                        SupplierId,
                        ManufacturerId,
                        ClassId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteProjectTemplateBom", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteProjectTemplateBom(string ticket, string BomId) {
            // BomId is sent as text with no format check here. An ID the server does not know
            // comes back only through the int result or a fault.
            object[] results = this.Invoke("DeleteProjectTemplateBom", new object[] {
                        ticket,
                        BomId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteProjectTemplateTree", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteProjectTemplateTree(string ticket, string projectTemplateTreeId) {
            // The tree ID goes through unchanged. Any effect on child nodes or attached BOM rows
            // is decided by the server.
            object[] results = this.Invoke("DeleteProjectTemplateTree", new object[] {
                        ticket,
                        projectTemplateTreeId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteProjects", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteProjects(string ticket, string[] F_Project_IDs) {
            // The array elements are serialized in index order. A null element or duplicate ID is
            // sent as is, because nothing here filters the array.
            object[] results = this.Invoke("DeleteProjects", new object[] {
                        ticket,
                        F_Project_IDs});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteSupplier", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteSupplier(string ticket, string SupplierId, string FactoryId) {
            // The parameter order here is SupplierId then FactoryId, the reverse of
            // DeleteMySupplierDiscount. Both are strings, so mixing them up compiles and sends the
            // wrong IDs.
            object[] results = this.Invoke("DeleteSupplier", new object[] {
                        ticket,
                        SupplierId,
                        FactoryId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteUpdoadFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteUpdoadFile(string ticket, string F_File_IDs) {
            // The name is spelled DeleteUpdoadFile in the method, in this string and in the action
            // URI. All three must keep that same spelling or the call stops matching the server.
            object[] results = this.Invoke("DeleteUpdoadFile", new object[] {
                        ticket,
                        F_File_IDs});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteWinnerFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int DeleteWinnerFile(string ticket, string fileName) {
            // fileName is sent as text. Any path characters in it are passed on to the server
            // uninterpreted.
            object[] results = this.Invoke("DeleteWinnerFile", new object[] {
                        ticket,
                        fileName});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DownloadFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] DownloadFile(string ticket, string filePath) {
            // The whole file comes back as one byte[] and is held in memory at once. A null result
            // is passed on to the caller without error.
            object[] results = this.Invoke("DownloadFile", new object[] {
                        ticket,
                        filePath});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DownloadImportMyProductFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] DownloadImportMyProductFile(string ticket) {
            // The ticket is the only input. What file comes back is determined entirely on the
            // server side.
            object[] results = this.Invoke("DownloadImportMyProductFile", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DownloadWinnerFileAndType", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] DownloadWinnerFileAndType(string ticket, string fileName, string type, out string downFileName) {
            // The out parameter is not part of the request array. Only in-parameters are sent, and
            // out values come back in results after the return value.
            object[] results = this.Invoke("DownloadWinnerFileAndType", new object[] {
                        ticket,
                        fileName,
                        type});
            // results[1] is the out value and is assigned before the return. The name is therefore
            // set even when results[0] is null, so callers must test the bytes, not the name.
            downFileName = ((string)(results[1]));
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DownloadWinnerFileOrTemplate", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] DownloadWinnerFileOrTemplate(string ticket, string fileName, bool isTemplate) {
            // isTemplate is a value type and is always sent. false is an explicit choice on the
            // wire, not an omitted value.
            object[] results = this.Invoke("DownloadWinnerFileOrTemplate", new object[] {
                        ticket,
                        fileName,
                        isTemplate});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ExistName", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ExistName(string ticket, SCM.Core.DTO.ProjectTemplateTreeDTO dto) {
            // XmlSerializer writes only the public read/write fields and properties of the DTO. A
            // member without a public setter is never sent, so the server cannot see it when
            // checking the name.
            object[] results = this.Invoke("ExistName", new object[] {
                        ticket,
                        dto});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ExistProjectInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ExistProjectInfo(string ticket, string F_Name, string F_Factory_Bidder, string F_QuotationNumber) {
            // Existence comes back as an int, not a bool. Callers must compare against the values
            // the server defines rather than treat any non-zero value as "exists".
            object[] results = this.Invoke("ExistProjectInfo", new object[] {
                        ticket,
                        F_Name,
                        F_Factory_Bidder,
                        F_QuotationNumber});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ExistWinnerProjects", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ExistWinnerProjects(string ticket, string F_Tenant_ID, string F_QuotationNumber, string F_Name, string F_Factory_Bidder, string F_Create_User_Account) {
            // Six strings are bound by position. Reordering them here or at a call site compiles
            // and silently queries with swapped fields.
            object[] results = this.Invoke("ExistWinnerProjects", new object[] {
                        ticket,
                        F_Tenant_ID,
                        F_QuotationNumber,
                        F_Name,
                        F_Factory_Bidder,
                        F_Create_User_Account});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAllFactory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetAllFactory(string ticket) {
            // The bytes are returned undecoded. Turning them into data is left to the caller, and
            // their layout is defined by the server.
            object[] results = this.Invoke("GetAllFactory", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetBinaryFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetBinaryFile(string ticket, string filePath, string option) {
            // option is sent as free text. An unrecognised value is not caught here and only shows
            // in the server's result.
            object[] results = this.Invoke("GetBinaryFile", new object[] {
                        ticket,
                        filePath,
                        option});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetBusManufactures", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetBusManufactures(string ticket) {
            // The result is opaque bytes. Callers decode them with whatever format the server uses
            // for this list.
            object[] results = this.Invoke("GetBusManufactures", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCabinetManufactures", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetCabinetManufactures(string ticket) {
            // This is the cabinet counterpart of GetBusManufactures and GetDrawerManufactures.
            // Each call returns its own byte payload, so a caller decoding one cannot assume the
            // others share its shape.
            object[] results = this.Invoke("GetCabinetManufactures", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCategory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetCategory(string ticket, string F_Category_ID) {
            // F_Category_ID is sent as text. A null ID is not rejected here.
            object[] results = this.Invoke("GetCategory", new object[] {
                        ticket,
                        F_Category_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCategoryLastModifyTimeListAll", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetCategoryLastModifyTimeListAll(string ticket) {
            // Only the ticket is sent. The result carries whatever timestamps the server reports,
            // encoded in the returned bytes.
            object[] results = this.Invoke("GetCategoryLastModifyTimeListAll", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetCategoryList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetCategoryList(string ticket) {
            // This is one of several list calls that take only a ticket. Each one hits the server
            // every time, since nothing here caches results.
            object[] results = this.Invoke("GetCategoryList", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetClass", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetClass(string ticket, string F_Class_ID) {
            // The class ID goes through as text. An unknown ID is reported only through the
            // returned bytes or a fault.
            object[] results = this.Invoke("GetClass", new object[] {
                        ticket,
                        F_Class_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetClassAll", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetClassAll(string ticket) {
            // Returns every class in one payload. Its size grows with the server's data, and the
            // whole payload is held in memory.
            object[] results = this.Invoke("GetClassAll", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetClassAppendList2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetClassAppendList2(string ticket, string[] F_Class_IDs) {
            // The array is serialized in order. An empty array and a null array are handed to the
            // serializer as given, with no normalisation here.
            object[] results = this.Invoke("GetClassAppendList2", new object[] {
                        ticket,
                        F_Class_IDs});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetClassAppendValueList2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetClassAppendValueList2(string ticket, string[] F_T_ClassAppend_IDs) {
            // The IDs are sent as a string array in caller order. Nothing here removes duplicates.
            object[] results = this.Invoke("GetClassAppendValueList2", new object[] {
                        ticket,
                        F_T_ClassAppend_IDs});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetClassDiscount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetClassDiscount(string ticket, string FactoryId, string SupplierId, string ClassId) {
            // The discount comes back as a string, not a number. Callers must parse it themselves,
            // and a null result is passed through.
            object[] results = this.Invoke("GetClassDiscount", new object[] {
                        ticket,
                        FactoryId,
                        SupplierId,
                        ClassId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetClassDiscount4Page", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetClassDiscount4Page(string ticket, string F_Class_ID, int intPageSize, int intPage) {
            // Page size and page number are sent as given. Nothing here checks or clamps them, so
            // zero or negative values reach the server.
            object[] results = this.Invoke("GetClassDiscount4Page", new object[] {
                        ticket,
                        F_Class_ID,
                        intPageSize,
                        intPage});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetClassInfoByF_Class_IDs", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetClassInfoByF_Class_IDs(string ticket, string[] F_Class_IDs) {
            // The class IDs are sent as an array in one request. Very long lists make the request
            // body correspondingly large.
            object[] results = this.Invoke("GetClassInfoByF_Class_IDs", new object[] {
                        ticket,
                        F_Class_IDs});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetClassLastModifyTimeListAll", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetClassLastModifyTimeListAll(string ticket) {
            // Like the other LastModifyTimeListAll calls, this takes only the ticket. It returns
            // one encoded payload covering everything the server lists.
            object[] results = this.Invoke("GetClassLastModifyTimeListAll", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetClassList24Json", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetClassList24Json(string ticket, string F_Manufacturer_ID, int IsProduct) {
            // IsProduct is an int rather than a bool. Whatever number the caller passes is sent
            // without range checking.
            object[] results = this.Invoke("GetClassList24Json", new object[] {
                        ticket,
                        F_Manufacturer_ID,
                        IsProduct});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetClassListAll4Json", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetClassListAll4Json(string ticket, string F_Manufacturer_ID) {
            // The result is JSON text returned as a string. No parsing happens here, and a null
            // result is passed through.
            object[] results = this.Invoke("GetClassListAll4Json", new object[] {
                        ticket,
                        F_Manufacturer_ID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetData4ProductSelect", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetData4ProductSelect(string ticket, string Class_ID) {
            // Class_ID is a single string. Several product-select variants share this shape but
            // are separate server operations.
            object[] results = this.Invoke("GetData4ProductSelect", new object[] {
                        ticket,
                        Class_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetData4ProductSelect3", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetData4ProductSelect3(string ticket, string Class_ID) {
            // The 3 variant is a separate operation with the same inputs as GetData4ProductSelect.
            // Switching between them changes the server call, not just the local method.
            object[] results = this.Invoke("GetData4ProductSelect3", new object[] {
                        ticket,
                        Class_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetData4ReplaceProduct", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetData4ReplaceProduct(string ticket, string ManufacturerName, string F_Model) {
            // ManufacturerName and F_Model are both strings bound by position. Swapping them
            // compiles and sends the wrong lookup.
            object[] results = this.Invoke("GetData4ReplaceProduct", new object[] {
                        ticket,
                        ManufacturerName,
                        F_Model});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetData4ReplaceProduct2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetData4ReplaceProduct2(string ticket, string ManufacturerName, string F_Model) {
            // This has the same parameters as GetData4ReplaceProduct but a distinct action. Each
            // returns its own payload.
            object[] results = this.Invoke("GetData4ReplaceProduct2", new object[] {
                        ticket,
                        ManufacturerName,
                        F_Model});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDrawerManufactures", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetDrawerManufactures(string ticket) {
            // The drawer list call follows the same shape as the bus and cabinet calls. It returns
            // undecoded bytes.
            object[] results = this.Invoke("GetDrawerManufactures", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryBusCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetFactoryBusCount(string ticket, Velnera.Common.DTO.QueryFactoryBusDTO dto) {
            // The count and GetPageFactoryBus must receive the same filter DTO for totals to match
            // the pages. For example, with 95 rows and intPageSize 20, a caller needs ceil(95 /
            // 20) = 5 pages.
            object[] results = this.Invoke("GetFactoryBusCount", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryBusOne2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetFactoryBusOne2(string ticket, Velnera.Common.DTO.QueryFactoryBusDTO dto) {
            // Takes the same QueryFactoryBusDTO as the count and page calls. Only the DTO's public
            // read/write members are serialized.
            object[] results = this.Invoke("GetFactoryBusOne2", new object[] {
                        ticket,
                        dto});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryCabinetCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetFactoryCabinetCount(string ticket, Velnera.Common.DTO.QueryFactoryCabinetDTO dto) {
            // Pairs with GetPageFactoryCabinet. A count taken with one filter and pages fetched
            // with another give an inconsistent page total.
            object[] results = this.Invoke("GetFactoryCabinetCount", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryCabinetOne2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetFactoryCabinetOne2(string ticket, Velnera.Common.DTO.QueryFactoryCabinetDTO dto) {
            // The filter DTO is serialized by its public members. Any value left at its default is
            // still sent if it is a value type.
            object[] results = this.Invoke("GetFactoryCabinetOne2", new object[] {
                        ticket,
                        dto});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryDrawerCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetFactoryDrawerCount(string ticket, Velnera.Common.DTO.QueryFactoryDrawerDTO dto) {
            // Pairs with GetPageFactoryDrawer. Both calls must use the same filter for the count
            // to describe the pages.
            object[] results = this.Invoke("GetFactoryDrawerCount", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryDrawerOne2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetFactoryDrawerOne2(string ticket, Velnera.Common.DTO.QueryFactoryDrawerDTO dto) {
            // Sends the drawer filter DTO and returns opaque bytes. Decoding is left to the
            // caller.
            object[] results = this.Invoke("GetFactoryDrawerOne2", new object[] {
                        ticket,
                        dto});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryInventoryByProductId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetFactoryInventoryByProductId(string ticket, string[] FactoryInventoryArr, string FactoryId) {
            // The array is sent first and FactoryId second, matching the parameter list. Nothing
            // here checks the array's contents.
            object[] results = this.Invoke("GetFactoryInventoryByProductId", new object[] {
                        ticket,
                        FactoryInventoryArr,
                        FactoryId});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryInventoryListByPage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetFactoryInventoryListByPage(string ticket, QueryFactoryInventoryDTO dto, int intPageSize, int intPage) {
            // Pairs with GetFactoryInventoryListCount. The same DTO must go to both, and paging
            // values are passed through unchecked.
            object[] results = this.Invoke("GetFactoryInventoryListByPage", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPage});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryInventoryListCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetFactoryInventoryListCount(string ticket, QueryFactoryInventoryDTO dto) {
            // The count call takes the same DTO as the page call. With 41 rows and page size 10,
            // the last page holds 1 row.
            object[] results = this.Invoke("GetFactoryInventoryListCount", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryListByPage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetFactoryListByPage(string ticket, QueryFactoryDTO dto, int intPageSize, int intPage) {
            // Pairs with GetFactoryListCount. The page size and number are sent exactly as the
            // caller gives them.
            object[] results = this.Invoke("GetFactoryListByPage", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPage});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryListCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetFactoryListCount(string ticket, QueryFactoryDTO dto) {
            // Uses the same QueryFactoryDTO as GetFactoryListByPage. Only public read/write
            // members reach the server.
            object[] results = this.Invoke("GetFactoryListCount", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryProductAllModel", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetFactoryProductAllModel(string ticket) {
            // Takes only the ticket. The whole result is loaded into memory as one byte[].
            object[] results = this.Invoke("GetFactoryProductAllModel", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryProductAllModelAndProducer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetFactoryProductAllModelAndProducer(string ticket) {
            // This is a distinct operation from GetFactoryProductAllModel, with its own payload.
            // Callers must not decode one with the other's format.
            object[] results = this.Invoke("GetFactoryProductAllModelAndProducer", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryProductOne", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetFactoryProductOne(string ticket, string F_Model) {
            // The model is sent as plain text. Case and whitespace are left exactly as the caller
            // supplies them.
            object[] results = this.Invoke("GetFactoryProductOne", new object[] {
                        ticket,
                        F_Model});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryProductOne2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetFactoryProductOne2(string ticket, Velnera.Common.DTO.QueryFactoryProductDTO dto) {
            // The query DTO goes through XmlSerializer, so only its public read/write fields and
            // properties are sent.
            object[] results = this.Invoke("GetFactoryProductOne2", new object[] {
                        ticket,
                        dto});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFactoryProductOne4", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetFactoryProductOne4(string ticket, System.Guid F_Dq123_ID) {
            // A Guid is a value type, so it is always written to the request. There is no way to
            // leave it out.
            object[] results = this.Invoke("GetFactoryProductOne4", new object[] {
                        ticket,
                        F_Dq123_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFileDs", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetFileDs(string ticket, string F_FilePath) {
            // The file path is sent as text. It is not resolved or checked locally.
            object[] results = this.Invoke("GetFileDs", new object[] {
                        ticket,
                        F_FilePath});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFileDs2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetFileDs2(string ticket, string F_Class_ID, string F_InnerModel, string[] F_DocTypes, int F_IsProduct) {
            // Five values go by position, including the F_DocTypes array and the F_IsProduct int.
            // The int is always sent, and the array elements keep their order.
            object[] results = this.Invoke("GetFileDs2", new object[] {
                        ticket,
                        F_Class_ID,
                        F_InnerModel,
                        F_DocTypes,
                        F_IsProduct});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFileDs3", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetFileDs3(string ticket, int F_Status) {
            // F_Status is an int sent without range checking. Its allowed values are defined by
            // the server.
            object[] results = this.Invoke("GetFileDs3", new object[] {
                        ticket,
                        F_Status});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFileDs4", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetFileDs4(string ticket, string F_Manufacturer_ID, string F_Class_ID) {
            // The manufacturer ID comes before the class ID. Both are strings, so swapped
            // arguments compile and send without error.
            object[] results = this.Invoke("GetFileDs4", new object[] {
                        ticket,
                        F_Manufacturer_ID,
                        F_Class_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetFileList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetFileList(string ticket, string path, string option) {
            // The result is a string array. A null array is passed through by the reference cast,
            // so callers must test for null before iterating.
            object[] results = this.Invoke("GetFileList", new object[] {
                        ticket,
                        path,
                        option});
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetInitDataList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetInitDataList(string ticket) {
            // Returns the initial data as opaque bytes in a single call. The full payload is held
            // in memory.
            object[] results = this.Invoke("GetInitDataList", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetInitDataList4Json", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetInitDataList4Json(string ticket) {
            // The JSON counterpart of GetInitDataList. It is a separate server operation returning
            // text instead of bytes.
            object[] results = this.Invoke("GetInitDataList4Json", new object[] {
                        ticket});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetManufacturerFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetManufacturerFile(string ticket, string F_Manufacturer_ID, string F_DocType, bool includeClass, bool includeProduct) {
            // The two bools are always sent, so "false" is explicit. Their order after F_DocType
            // must match the parameter list.
            object[] results = this.Invoke("GetManufacturerFile", new object[] {
                        ticket,
                        F_Manufacturer_ID,
                        F_DocType,
                        includeClass,
                        includeProduct});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetManufacturerInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetManufacturerInfo(string ticket, string F_Manufacturer_ID) {
            // A single manufacturer ID as text. The result bytes are undecoded.
            object[] results = this.Invoke("GetManufacturerInfo", new object[] {
                        ticket,
                        F_Manufacturer_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetManufacturerInfoList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetManufacturerInfoList(string ticket, string[] F_Manufacturer_IDs) {
            // Many IDs are sent in one array. Duplicates and nulls are passed through unchanged.
            object[] results = this.Invoke("GetManufacturerInfoList", new object[] {
                        ticket,
                        F_Manufacturer_IDs});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetManufacturerLastModifyTimeListAll", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetManufacturerLastModifyTimeListAll(string ticket) {
            // Like the other LastModifyTimeListAll calls, this takes only the ticket and returns
            // encoded bytes.
            object[] results = this.Invoke("GetManufacturerLastModifyTimeListAll", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetManufacturerList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetManufacturerList(string ticket) {
            // Lists all manufacturers in one payload. No paging applies here, unlike
            // GetManufacturerListByPage.
            object[] results = this.Invoke("GetManufacturerList", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetManufacturerListByCategoryId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetManufacturerListByCategoryId(string ticket, string categoryId) {
            // categoryId is sent as text. An unknown ID is reported only through the result or a
            // fault.
            object[] results = this.Invoke("GetManufacturerListByCategoryId", new object[] {
                        ticket,
                        categoryId});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetManufacturerListByPage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetManufacturerListByPage(string ticket, QueryManufacturerDTO dto, int intPageSize, int intPage) {
            // Pairs with GetManufacturerListCount. Both should get the same DTO, and paging values
            // are sent unchecked.
            object[] results = this.Invoke("GetManufacturerListByPage", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPage});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetManufacturerListByQuery", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetManufacturerListByQuery(string ticket, string queryString) {
            // queryString is sent verbatim. Any escaping or syntax it needs is the caller's
            // responsibility.
            object[] results = this.Invoke("GetManufacturerListByQuery", new object[] {
                        ticket,
                        queryString});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetManufacturerListCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetManufacturerListCount(string ticket, QueryManufacturerDTO dto) {
            // Takes the same QueryManufacturerDTO as the page call. The int result is unboxed and
            // throws if it is not an int.
            object[] results = this.Invoke("GetManufacturerListCount", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMyAllFactory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetMyAllFactory(string ticket, string F_Tenant_Login_ID) {
            // The tenant login ID is passed as given. Which factories come back is decided by the
            // server.
            object[] results = this.Invoke("GetMyAllFactory", new object[] {
                        ticket,
                        F_Tenant_Login_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMyManufacturerList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetMyManufacturerList(string ticket) {
            // Only the ticket is sent. The server derives "my" list from it alone.
            object[] results = this.Invoke("GetMyManufacturerList", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMyManufacturerListByMP", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetMyManufacturerListByMP(string ticket, string model, string productName) {
            // model and productName are both strings bound by position. Swapping them compiles and
            // queries the wrong field.
            object[] results = this.Invoke("GetMyManufacturerListByMP", new object[] {
                        ticket,
                        model,
                        productName});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMyProductAndAppendix", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetMyProductAndAppendix(string ticket, string F_Model, string F_Factory_ID) {
            // The model comes before the factory ID in both the signature and the array, and the
            // two must stay aligned.
            object[] results = this.Invoke("GetMyProductAndAppendix", new object[] {
                        ticket,
                        F_Model,
                        F_Factory_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMyProductAndAppendixs", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetMyProductAndAppendixs(string ticket, byte[] bufferbase, string F_Factory_ID) {
            // bufferbase is sent as base64, which adds a third to its size. For example, 600 bytes
            // become 800 characters.
            object[] results = this.Invoke("GetMyProductAndAppendixs", new object[] {
                        ticket,
                        bufferbase,
                        F_Factory_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetMyVisitCount4ClassAndManufacturer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetMyVisitCount4ClassAndManufacturer(string ticket, string FactoryId) {
            // FactoryId is the only filter besides the ticket. The counts come back encoded in
            // bytes.
            object[] results = this.Invoke("GetMyVisitCount4ClassAndManufacturer", new object[] {
                        ticket,
                        FactoryId});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetOneFactoryByName", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetOneFactoryByName(string ticket, string F_Name) {
            // F_Name is sent as the exact text given. Matching rules such as case are the
            // server's.
            object[] results = this.Invoke("GetOneFactoryByName", new object[] {
                        ticket,
                        F_Name});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPageFactoryBus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetPageFactoryBus(string ticket, Velnera.Common.DTO.QueryFactoryBusDTO dto, int intPageSize, int intPage) {
            // The DTO, page size and page number are sent in that order. Pairs with
            // GetFactoryBusCount for totals.
            object[] results = this.Invoke("GetPageFactoryBus", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPage});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPageFactoryCabinet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetPageFactoryCabinet(string ticket, Velnera.Common.DTO.QueryFactoryCabinetDTO dto, int intPageSize, int intPage) {
            // Pairs with GetFactoryCabinetCount. The page inputs pass through unchecked.
            object[] results = this.Invoke("GetPageFactoryCabinet", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPage});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPageFactoryDrawer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetPageFactoryDrawer(string ticket, Velnera.Common.DTO.QueryFactoryDrawerDTO dto, int intPageSize, int intPage) {
            // Pairs with GetFactoryDrawerCount, which must be given the same filter.
            object[] results = this.Invoke("GetPageFactoryDrawer", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPage});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPageFactoryProducts", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetPageFactoryProducts(string ticket, Velnera.Common.DTO.QueryWinnerFileDTO dto, string F_Member_ID, int intPageSize, int intPage, string orderName, bool orderType) {
            // Seven values are bound by position, with the paging ints between two strings.
            // orderType is a bool that is always sent. Moving F_Member_ID in the array shifts
            // every later value.
            object[] results = this.Invoke("GetPageFactoryProducts", new object[] {
                        ticket,
                        dto,
                        F_Member_ID,
                        intPageSize,
                        intPage,
                        orderName,
                        orderType});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPageProductList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetPageProductList(string ticket, string queryString, int intPageSize, int intPage) {
            // Pairs with GetProductListCount, which takes the same queryString. Both must use
            // identical text for the totals to match.
            object[] results = this.Invoke("GetPageProductList", new object[] {
                        ticket,
                        queryString,
                        intPageSize,
                        intPage});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPageProductListCountFromIndex", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetPageProductListCountFromIndex(string ticket, QueryDTO dto) {
            // Pairs with GetPageProductListFromIndex. Use the same QueryDTO for both calls.
            object[] results = this.Invoke("GetPageProductListCountFromIndex", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPageProductListCountFromIndex4Json", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetPageProductListCountFromIndex4Json(string ticket, string strQueryDTO) {
            // The DTO goes as a JSON string rather than a serialized object. Its shape is not
            // checked here, so a malformed string reaches the server.
            object[] results = this.Invoke("GetPageProductListCountFromIndex4Json", new object[] {
                        ticket,
                        strQueryDTO});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPageProductListFromIndex", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetPageProductListFromIndex(string ticket, QueryDTO dto, int intPageSize, int intPage) {
            // Sends QueryDTO with paging values unchanged. Pairs with
            // GetPageProductListCountFromIndex.
            object[] results = this.Invoke("GetPageProductListFromIndex", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPage});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPageProductListFromIndex24UGC", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetPageProductListFromIndex24UGC(string ticket, QueryDTO dto, int intPageSize, int intPage) {
            // Same inputs as GetPageProductListFromIndex but a separate action. Each may return a
            // different payload.
            object[] results = this.Invoke("GetPageProductListFromIndex24UGC", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPage});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPageProductListFromIndex4Json", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetPageProductListFromIndex4Json(string ticket, string strQueryDTO, int intPageSize, int intPage) {
            // The JSON-in, JSON-out variant. Pairs with GetPageProductListCountFromIndex4Json, and
            // both must get the same strQueryDTO text.
            object[] results = this.Invoke("GetPageProductListFromIndex4Json", new object[] {
                        ticket,
                        strQueryDTO,
                        intPageSize,
                        intPage});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPraiseStatistics", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetPraiseStatistics(string ticket, string F_Product_ID) {
            // Returns a single int. The unboxing cast throws if the response carries anything
            // else.
            object[] results = this.Invoke("GetPraiseStatistics", new object[] {
                        ticket,
                        F_Product_ID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPraiseUsersDS", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetPraiseUsersDS(string ticket, string F_Product_ID, int userNum) {
            // userNum is an int sent without range checking. Zero or negative values reach the
            // server.
            object[] results = this.Invoke("GetPraiseUsersDS", new object[] {
                        ticket,
                        F_Product_ID,
                        userNum});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPriceVoteStatisticsDS", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetPriceVoteStatisticsDS(string ticket, string F_Product_ID) {
            // Product ID as text. The statistics come back as opaque bytes.
            object[] results = this.Invoke("GetPriceVoteStatisticsDS", new object[] {
                        ticket,
                        F_Product_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductAndAppendix", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductAndAppendix(string ticket, string F_Model, bool multi) {
            // multi is always sent as an explicit bool. The model string is passed verbatim.
            object[] results = this.Invoke("GetProductAndAppendix", new object[] {
                        ticket,
                        F_Model,
                        multi});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductAndAppendixByID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductAndAppendixByID(string ticket, System.Guid F_Product_ID) {
            // Unlike GetProductAndAppendix, this takes a Guid, which is always serialized and
            // cannot be omitted.
            object[] results = this.Invoke("GetProductAndAppendixByID", new object[] {
                        ticket,
                        F_Product_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductAndAppendixs", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductAndAppendixs(string ticket, byte[] buffercompress) {
            // buffercompress is sent as base64. Any compression must already have been applied by
            // the caller, since nothing here encodes or checks it.
            object[] results = this.Invoke("GetProductAndAppendixs", new object[] {
                        ticket,
                        buffercompress});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductAppendixInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductAppendixInfo(string ticket, string F_InnerModel) {
            // F_InnerModel is sent as text. The result bytes are left for the caller to decode.
            object[] results = this.Invoke("GetProductAppendixInfo", new object[] {
                        ticket,
                        F_InnerModel});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductAppendixList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductAppendixList(string ticket, string Class_ID) {
            // One class ID per call. GetProductAppendixList2 takes several in an array instead.
            object[] results = this.Invoke("GetProductAppendixList", new object[] {
                        ticket,
                        Class_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductAppendixList2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductAppendixList2(string ticket, string[] F_Class_IDs) {
            // Accepts many class IDs in one request. This is the array form of
            // GetProductAppendixList.
            object[] results = this.Invoke("GetProductAppendixList2", new object[] {
                        ticket,
                        F_Class_IDs});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductDynamicData4Json", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetProductDynamicData4Json(string ticket, string queryTime) {
            // queryTime is a string, not a DateTime. Its format is whatever the caller writes and
            // is not checked here.
            object[] results = this.Invoke("GetProductDynamicData4Json", new object[] {
                        ticket,
                        queryTime});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductID", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetProductID(string ticket, string F_Class_ID, string F_InnerModel) {
            // Returns the product ID as a string. A null result is passed through to the caller.
            object[] results = this.Invoke("GetProductID", new object[] {
                        ticket,
                        F_Class_ID,
                        F_InnerModel});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductIDs2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductIDs2(string ticket, string F_Class_ID) {
            // The result is bytes, not a string array, so callers decode it. This differs from the
            // single-ID GetProductID.
            object[] results = this.Invoke("GetProductIDs2", new object[] {
                        ticket,
                        F_Class_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductInfo(string ticket, string F_Class_ID, string F_InnerModel) {
            // The class ID comes before the inner model, and both are strings. The array order
            // must follow the signature.
            object[] results = this.Invoke("GetProductInfo", new object[] {
                        ticket,
                        F_Class_ID,
                        F_InnerModel});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductInfo2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductInfo2(string ticket, string F_Model, string F_ManufacturerName) {
            // F_Model comes before F_ManufacturerName here, the reverse of GetData4ReplaceProduct.
            // Both are strings, so a swap is not caught.
            object[] results = this.Invoke("GetProductInfo2", new object[] {
                        ticket,
                        F_Model,
                        F_ManufacturerName});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductInfoFromModel", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductInfoFromModel(string ticket, string F_Model) {
            // Looks up by model text alone. The model is sent exactly as given.
            object[] results = this.Invoke("GetProductInfoFromModel", new object[] {
                        ticket,
                        F_Model});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductList(string ticket, string F_Class_ID) {
            // Class ID as text. The list returned is opaque bytes.
            object[] results = this.Invoke("GetProductList", new object[] {
                        ticket,
                        F_Class_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductList2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductList2(string ticket, string F_Class_ID) {
            // A separate action from GetProductList with the same inputs. It pairs with
            // GetProductList2Count and GetProductList2Page.
            object[] results = this.Invoke("GetProductList2", new object[] {
                        ticket,
                        F_Class_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductList2Count", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetProductList2Count(string ticket, string F_Class_ID) {
            // The count for GetProductList2Page's listing. It needs the same class ID for the
            // totals to agree.
            object[] results = this.Invoke("GetProductList2Count", new object[] {
                        ticket,
                        F_Class_ID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductList2Page", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductList2Page(string ticket, string F_Class_ID, int intPageSize, int intPageIndex, string OrderName, bool OrderType) {
            // This uses intPageIndex rather than intPage, with the ordering name and a bool after
            // it. All six are positional, and the bool is always sent.
            object[] results = this.Invoke("GetProductList2Page", new object[] {
                        ticket,
                        F_Class_ID,
                        intPageSize,
                        intPageIndex,
                        OrderName,
                        OrderType});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductListAllInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductListAllInfo(string ticket, string F_Class_ID) {
            // Returns all info for a class in one payload. Its size is bounded only by the
            // server's data.
            object[] results = this.Invoke("GetProductListAllInfo", new object[] {
                        ticket,
                        F_Class_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductListCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetProductListCount(string ticket, string queryString) {
            // Pairs with GetPageProductList. queryString must match that call's text for the count
            // to describe its pages.
            object[] results = this.Invoke("GetProductListCount", new object[] {
                        ticket,
                        queryString});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductListXml", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetProductListXml(string ticket, string F_Class_ID) {
            // Returns XML as a string. No parsing happens here, and a null is passed through.
            object[] results = this.Invoke("GetProductListXml", new object[] {
                        ticket,
                        F_Class_ID});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductModelList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductModelList(string ticket) {
            // Takes only the ticket and returns every model in one payload.
            object[] results = this.Invoke("GetProductModelList", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProductModelListByQueryVal", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProductModelListByQueryVal(string ticket, string queryVal) {
            // queryVal is sent verbatim, with no escaping added.
            object[] results = this.Invoke("GetProductModelListByQueryVal", new object[] {
                        ticket,
                        queryVal});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectTemplateBomList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectTemplateBomList(string ticket, string F_ProjectTemplateTree_ID) {
            // The tree ID is sent as text. The BOM rows come back encoded in bytes.
            object[] results = this.Invoke("GetProjectTemplateBomList", new object[] {
                        ticket,
                        F_ProjectTemplateTree_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetProjectTemplateTreeListByFactoryId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetProjectTemplateTreeListByFactoryId(string ticket, string FactoryId) {
            // FactoryId is the only filter. The tree list is returned as undecoded bytes.
            object[] results = this.Invoke("GetProjectTemplateTreeListByFactoryId", new object[] {
                        ticket,
                        FactoryId});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPublicClassDiscountALL", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetPublicClassDiscountALL(string ticket, string F_Class_ID) {
            // Class ID as text. The discount list comes back as bytes.
            object[] results = this.Invoke("GetPublicClassDiscountALL", new object[] {
                        ticket,
                        F_Class_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPublicDiscountALLByTime", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetPublicDiscountALLByTime(string ticket, System.DateTime startTime, System.DateTime endTime) {
            // Both DateTime values are always sent. XmlSerializer writes them as xs:dateTime, and
            // each value's Kind decides whether an offset appears in the text.
            object[] results = this.Invoke("GetPublicDiscountALLByTime", new object[] {
                        ticket,
                        startTime,
                        endTime});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPublicManufacturerDiscountALL", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetPublicManufacturerDiscountALL(string ticket, string F_Manufacturer_ID) {
            // Manufacturer ID as text. The result is opaque bytes.
            object[] results = this.Invoke("GetPublicManufacturerDiscountALL", new object[] {
                        ticket,
                        F_Manufacturer_ID});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetReplaceProductList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetReplaceProductList(string ticket, string F_Manufacturer, string F_Model) {
            // F_Manufacturer comes before F_Model. Both are strings, so swapped arguments compile
            // without warning.
            object[] results = this.Invoke("GetReplaceProductList", new object[] {
                        ticket,
                        F_Manufacturer,
                        F_Model});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSameName", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetSameName(string ticket, SCM.Core.DTO.ProjectTemplateTreeDTO dto) {
            // Returns a string, not a bool like ExistName, for the same DTO type. Callers handle a
            // possible null.
            object[] results = this.Invoke("GetSameName", new object[] {
                        ticket,
                        dto});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSupplierDiscountList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetSupplierDiscountList(string ticket, string FactoryId) {
            // FactoryId is the only filter. GetSupplierDiscountListOption adds a bool to the same
            // kind of query.
            object[] results = this.Invoke("GetSupplierDiscountList", new object[] {
                        ticket,
                        FactoryId});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSupplierDiscountList2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetSupplierDiscountList2(string ticket, string ClassId, string innerModel) {
            // ClassId comes before innerModel, and both are strings bound by position.
            object[] results = this.Invoke("GetSupplierDiscountList2", new object[] {
                        ticket,
                        ClassId,
                        innerModel});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSupplierDiscountListOption", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetSupplierDiscountListOption(string ticket, string FactoryId, bool ShowInnerSupplier) {
            // ShowInnerSupplier is always sent, so false is an explicit request and never an
            // omission.
            object[] results = this.Invoke("GetSupplierDiscountListOption", new object[] {
                        ticket,
                        FactoryId,
                        ShowInnerSupplier});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSupplierList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetSupplierList(string ticket, string FactoryId) {
            // FactoryId as text. The supplier list is returned as bytes.
            object[] results = this.Invoke("GetSupplierList", new object[] {
                        ticket,
                        FactoryId});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetTableStructure", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetTableStructure(string ticket, string tableName, string keyColumn) {
            // tableName and keyColumn are sent as plain strings. Nothing here checks them against
            // any list of names.
            object[] results = this.Invoke("GetTableStructure", new object[] {
                        ticket,
                        tableName,
                        keyColumn});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUploadFileList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetUploadFileList(string ticket) {
            // Takes only the ticket. The upload list comes back as opaque bytes.
            object[] results = this.Invoke("GetUploadFileList", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetVisitCount4ClassAndManufacturer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetVisitCount4ClassAndManufacturer(string ticket) {
            // The ticket-only counterpart of GetMyVisitCount4ClassAndManufacturer, which takes a
            // FactoryId.
            object[] results = this.Invoke("GetVisitCount4ClassAndManufacturer", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetWinnerFileAndType", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public object[] GetWinnerFileAndType(string ticket, string type) {
            // Each element's runtime type depends on the xsi:type it carries in the response.
            // Callers must test each element's type rather than assume one.
            object[] results = this.Invoke("GetWinnerFileAndType", new object[] {
                        ticket,
                        type});
            return ((object[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetWinnerFileList2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetWinnerFileList2(string ticket, Velnera.Common.DTO.QueryWinnerFileDTO dto) {
            // Sends the winner-file query DTO and returns bytes. Only the DTO's public read/write
            // members are serialized.
            object[] results = this.Invoke("GetWinnerFileList2", new object[] {
                        ticket,
                        dto});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetWinnerFileListExt", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetWinnerFileListExt(string ticket, Velnera.Common.DTO.QueryWinnerFileDTO dto) {
            // Same DTO as GetWinnerFileList2 but a separate action. The two payloads may differ.
            object[] results = this.Invoke("GetWinnerFileListExt", new object[] {
                        ticket,
                        dto});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetWinnerProjectList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetWinnerProjectList(string ticket, QueryWinnerProjectDTO dto, int intPageSize, int intPage, string strOrderName, bool bSortType) {
            // Six positional values. strOrderName and bSortType come after the paging ints, and
            // the bool is always sent.
            object[] results = this.Invoke("GetWinnerProjectList", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPage,
                        strOrderName,
                        bSortType});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetWinnerProjects", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetWinnerProjects(string ticket) {
            // Returns all winner projects in one payload, with no paging on this call.
            object[] results = this.Invoke("GetWinnerProjects", new object[] {
                        ticket});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/HasSupplierClassDiscount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int HasSupplierClassDiscount(string ticket, string FactoryId, string SupplierId, string ClassId) {
            // Three IDs, all strings, follow the ticket. Order must match: FactoryId, SupplierId,
            // ClassId.
            object[] results = this.Invoke("HasSupplierClassDiscount", new object[] {
                        ticket,
                        FactoryId,
                        SupplierId,
                        ClassId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/HasSupplierManufacturerDiscount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int HasSupplierManufacturerDiscount(string ticket, string FactoryId, string SupplierId, string ManufacturerId) {
            // The manufacturer counterpart of HasSupplierClassDiscount. The last ID position holds
            // ManufacturerId instead of ClassId.
            object[] results = this.Invoke("HasSupplierManufacturerDiscount", new object[] {
                        ticket,
                        FactoryId,
                        SupplierId,
                        ManufacturerId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertDiscount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertDiscount(string ticket, string F_Manufacturer_ID, string F_Class_ID, double F_Discount, double F_Discount4Appendix, string F_Contact, string F_Tel, string F_Factory_ID, string F_Member_ID, string F_IP, int F_UserType) {
            // Eleven values are bound by position. The two doubles and the final int are always
            // sent. Swapping string fields such as F_Contact and F_Tel compiles and stores them
            // under the wrong names.
            object[] results = this.Invoke("InsertDiscount", new object[] {
                        ticket,
                        F_Manufacturer_ID,
                        F_Class_ID,
                        F_Discount,
                        F_Discount4Appendix,
                        F_Contact,
                        F_Tel,
                        F_Factory_ID,
                        F_Member_ID,
                        F_IP,
                        F_UserType});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertErrorCorrect", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InsertErrorCorrect(string ticket, ErrorCorrectDTO dto) {
            // Returns a string rather than an int. A null result is passed through.
            object[] results = this.Invoke("InsertErrorCorrect", new object[] {
                        ticket,
                        dto});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertFactory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InsertFactory(string ticket, Velnera.Common.DTO.FactoryDTO dto) {
            // Returns a string, whereas InsertSupplier with the same DTO type returns an int.
            object[] results = this.Invoke("InsertFactory", new object[] {
                        ticket,
                        dto});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertFactoryBus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertFactoryBus(string ticket, SCM.Core.DTO.FactoryBusDTO dto) {
            // The DTO comes from SCM.Core.DTO, while the bus query DTOs come from
            // Velnera.Common.DTO. The two types are not interchangeable at call sites.
            object[] results = this.Invoke("InsertFactoryBus", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertFactoryCabinet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertFactoryCabinet(string ticket, SCM.Core.DTO.FactoryCabinetDTO dto) {
            // Cabinet insert, with the same shape as InsertFactoryBus.
            object[] results = this.Invoke("InsertFactoryCabinet", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertFactoryDrawer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertFactoryDrawer(string ticket, SCM.Core.DTO.FactoryDrawerDTO dto) {
            // Drawer insert, with the same shape as the bus and cabinet inserts.
            object[] results = this.Invoke("InsertFactoryDrawer", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertFactoryInventory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertFactoryInventory(string ticket, FactoryInventoryDTO dto) {
            // Uses the same FactoryInventoryDTO as UpdateFactoryInventory.
            object[] results = this.Invoke("InsertFactoryInventory", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertFactoryProduct", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertFactoryProduct(string ticket, SCM.Core.DTO.FactoryProductDTO dto) {
            // Single-product insert. The byte-array forms below take many products in one call.
            object[] results = this.Invoke("InsertFactoryProduct", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertFactoryProducts", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string InsertFactoryProducts(string ticket, byte[] data) {
            // data is sent as base64, so 9,000 bytes become 12,000 characters. The result is a
            // string rather than an int.
            object[] results = this.Invoke("InsertFactoryProducts", new object[] {
                        ticket,
                        data});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertFactoryProducts2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void InsertFactoryProducts2(string ticket, byte[] data) {
            // Returns nothing, so success means only that no exception was thrown. Invoke still
            // waits for the response and still throws on a fault.
            this.Invoke("InsertFactoryProducts2", new object[] {
                        ticket,
                        data});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertFactoryProducts3", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void InsertFactoryProducts3(string ticket, byte[] data, string F_Tenant_ID, string F_Create_User_Account, System.DateTime F_Last_Modify_Time) {
            // Also void. The DateTime is always sent, and its Kind decides whether the written
            // time carries an offset.
            this.Invoke("InsertFactoryProducts3", new object[] {
                        ticket,
                        data,
                        F_Tenant_ID,
                        F_Create_User_Account,
                        F_Last_Modify_Time});
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertManufacturer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertManufacturer(string ticket, ManufacturerDTO dto) {
            // Uses the same ManufacturerDTO as UpdateManufacturer.
            object[] results = this.Invoke("InsertManufacturer", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertPraise2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertPraise2(string ticket, string F_Product_ID, string F_Factory_ID, string F_Member_ID, string F_IP, string F_Create_Time, int F_OprationType, int F_UserType, int F_ClientName) {
            // F_Create_Time is a string here, so no date format is imposed. The three trailing
            // ints are always sent in the listed order.
            object[] results = this.Invoke("InsertPraise2", new object[] {
                        ticket,
                        F_Product_ID,
                        F_Factory_ID,
                        F_Member_ID,
                        F_IP,
                        F_Create_Time,
                        F_OprationType,
                        F_UserType,
                        F_ClientName});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertPriceVote", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertPriceVote(string ticket, string F_Product_ID, bool F_Agreement, string F_Comment, string F_Factory_ID, string F_Member_ID, string F_IP, string F_Create_Time, int F_OprationType, int F_UserType) {
            // Ten values are bound by position. F_Agreement is a bool that is always sent, and
            // F_Create_Time is text as in InsertPraise2.
            object[] results = this.Invoke("InsertPriceVote", new object[] {
                        ticket,
                        F_Product_ID,
                        F_Agreement,
                        F_Comment,
                        F_Factory_ID,
                        F_Member_ID,
                        F_IP,
                        F_Create_Time,
                        F_OprationType,
                        F_UserType});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertProjectTemplateBom", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertProjectTemplateBom(string ticket, ProjectTemplateBomDTO dto) {
            // ProjectTemplateBomDTO is shared with UpdateProjectTemplateBom.
            object[] results = this.Invoke("InsertProjectTemplateBom", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertProjectTemplateTree", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertProjectTemplateTree(string ticket, SCM.Core.DTO.ProjectTemplateTreeDTO dto) {
            // Uses the same tree DTO as ExistName and GetSameName. Those checks and this insert
            // are separate calls, so nothing here makes them atomic.
            object[] results = this.Invoke("InsertProjectTemplateTree", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertSupplier", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertSupplier(string ticket, Velnera.Common.DTO.FactoryDTO dto, string FactoryId) {
            // A FactoryDTO describes the supplier, and FactoryId comes second.
            object[] results = this.Invoke("InsertSupplier", new object[] {
                        ticket,
                        dto,
                        FactoryId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/InsertVisitCount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int InsertVisitCount(string ticket, string classId, string FactoryId) {
            // classId comes before FactoryId, and both are strings bound by position.
            object[] results = this.Invoke("InsertVisitCount", new object[] {
                        ticket,
                        classId,
                        FactoryId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ProjectTemplateTreeMove", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ProjectTemplateTreeMove(string ticket, string projectTemplateTreeId, string option) {
            // option is free text sent verbatim. An unknown value is not caught here.
            object[] results = this.Invoke("ProjectTemplateTreeMove", new object[] {
                        ticket,
                        projectTemplateTreeId,
                        option});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetManufacturerFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] SetManufacturerFile(string ticket, string F_Manufacturer_ID, string F_Class_ID, string F_Product_ID, string F_DocType, string[] F_FilePaths) {
            // Six positional values, ending in a string array of paths whose order is preserved.
            object[] results = this.Invoke("SetManufacturerFile", new object[] {
                        ticket,
                        F_Manufacturer_ID,
                        F_Class_ID,
                        F_Product_ID,
                        F_DocType,
                        F_FilePaths});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetManufacturerFile2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] SetManufacturerFile2(string ticket, string F_Manufacturer_ID, string F_Class_ID, string[] F_Product_IDList, string F_DocType, string[] F_FilePaths) {
            // The same as SetManufacturerFile except that product IDs go as an array. Both arrays
            // keep their order.
            object[] results = this.Invoke("SetManufacturerFile2", new object[] {
                        ticket,
                        F_Manufacturer_ID,
                        F_Class_ID,
                        F_Product_IDList,
                        F_DocType,
                        F_FilePaths});
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetSnapFileName", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SetSnapFileName(string ticket, string F_FilePath, string F_SnapFileName) {
            // The path comes before the snap file name. Both are strings, so a swap is not caught.
            object[] results = this.Invoke("SetSnapFileName", new object[] {
                        ticket,
                        F_FilePath,
                        F_SnapFileName});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SetStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int SetStatus(string ticket, string F_File_IDs, string F_Status) {
            // F_Status is a string here, unlike the int F_Status in GetFileDs3.
            object[] results = this.Invoke("SetStatus", new object[] {
                        ticket,
                        F_File_IDs,
                        F_Status});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ShareProjectTemplateTree", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ShareProjectTemplateTree(string ticket, string projectTemplateTreeId) {
            // The tree ID is sent as text. The int result is passed through uninterpreted.
            object[] results = this.Invoke("ShareProjectTemplateTree", new object[] {
                        ticket,
                        projectTemplateTreeId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ShowHideFactoryBus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ShowHideFactoryBus(string ticket, string F_Bus_IDs, bool F_isShow) {
            // F_isShow is always sent, so false is an explicit hide request.
            object[] results = this.Invoke("ShowHideFactoryBus", new object[] {
                        ticket,
                        F_Bus_IDs,
                        F_isShow});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ShowHideFactoryCabinet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ShowHideFactoryCabinet(string ticket, string F_Cabinet_IDs, bool F_isShow) {
            // The cabinet form of the show/hide call, with the same one-string ID list.
            object[] results = this.Invoke("ShowHideFactoryCabinet", new object[] {
                        ticket,
                        F_Cabinet_IDs,
                        F_isShow});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ShowHideFactoryDrawer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ShowHideFactoryDrawer(string ticket, string F_Drawer_IDs, bool F_isShow) {
            // The drawer form of the show/hide call.
            object[] results = this.Invoke("ShowHideFactoryDrawer", new object[] {
                        ticket,
                        F_Drawer_IDs,
                        F_isShow});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ShowHideFactoryProduct", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ShowHideFactoryProduct(string ticket, string F_Product_IDs, bool F_isShow) {
            // The product form. The IDs travel as one string, as with the other show/hide calls.
            object[] results = this.Invoke("ShowHideFactoryProduct", new object[] {
                        ticket,
                        F_Product_IDs,
                        F_isShow});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateAppendixPrice", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateAppendixPrice(string ticket, byte[] array) {
            // array is a byte[] sent as base64, not a typed array.
            object[] results = this.Invoke("UpdateAppendixPrice", new object[] {
                        ticket,
                        array});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateCustomIDRelations", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateCustomIDRelations(string ticket, byte[] array) {
            // Same byte-array shape as UpdateAppendixPrice. Its content format is defined by the
            // server.
            object[] results = this.Invoke("UpdateCustomIDRelations", new object[] {
                        ticket,
                        array});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateDataTable", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateDataTable(string ticket, byte[] buffer, string destinationTableName) {
            // destinationTableName is sent verbatim, and buffer goes as base64.
            object[] results = this.Invoke("UpdateDataTable", new object[] {
                        ticket,
                        buffer,
                        destinationTableName});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateFactory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateFactory(string ticket, Velnera.Common.DTO.FactoryDTO dto) {
            // Returns a string, like InsertFactory.
            object[] results = this.Invoke("UpdateFactory", new object[] {
                        ticket,
                        dto});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateFactoryBus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateFactoryBus(string ticket, SCM.Core.DTO.FactoryBusDTO dto) {
            // Bus update, with the same DTO type as InsertFactoryBus.
            object[] results = this.Invoke("UpdateFactoryBus", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateFactoryCabinet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateFactoryCabinet(string ticket, SCM.Core.DTO.FactoryCabinetDTO dto) {
            // Cabinet update, paired with InsertFactoryCabinet.
            object[] results = this.Invoke("UpdateFactoryCabinet", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateFactoryDrawer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateFactoryDrawer(string ticket, SCM.Core.DTO.FactoryDrawerDTO dto) {
            // Drawer update, paired with InsertFactoryDrawer.
            object[] results = this.Invoke("UpdateFactoryDrawer", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateFactoryInventory", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateFactoryInventory(string ticket, FactoryInventoryDTO dto) {
            // Inventory update with the same DTO as the insert.
            object[] results = this.Invoke("UpdateFactoryInventory", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateFactoryInventoryByProductId", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateFactoryInventoryByProductId(string ticket, string[] FactoryInventoryArr) {
            // The string array is sent in order. GetFactoryInventoryByProductId takes the same
            // kind of array.
            object[] results = this.Invoke("UpdateFactoryInventoryByProductId", new object[] {
                        ticket,
                        FactoryInventoryArr});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateFactoryProduct", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateFactoryProduct(string ticket, SCM.Core.DTO.FactoryProductDTO dto) {
            // Product update with the same DTO as InsertFactoryProduct.
            object[] results = this.Invoke("UpdateFactoryProduct", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateFactoryProductPrice", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateFactoryProductPrice(string ticket, string F_Project_ID, double F_Price, double F_Purchase_Discount, double F_Purchase_Price) {
            // The three doubles are always sent, in the order price, purchase discount, purchase
            // price. Swapping them compiles silently.
            object[] results = this.Invoke("UpdateFactoryProductPrice", new object[] {
                        ticket,
                        F_Project_ID,
                        F_Price,
                        F_Purchase_Discount,
                        F_Purchase_Price});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateManufacturer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateManufacturer(string ticket, ManufacturerDTO dto) {
            // Manufacturer update, paired with InsertManufacturer.
            object[] results = this.Invoke("UpdateManufacturer", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateMd5WinnerProjects", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateMd5WinnerProjects(string ticket, System.Data.DataSet ds) {
            // The DataSet is serialized with its schema as a diffgram, so row states travel with
            // it. Calling AcceptChanges before this call changes what the server sees.
            object[] results = this.Invoke("UpdateMd5WinnerProjects", new object[] {
                        ticket,
                        ds});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdatePrice", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdatePrice(string ticket, byte[] array, string F_Class_ID) {
            // array goes as base64, and F_Class_ID follows it.
            object[] results = this.Invoke("UpdatePrice", new object[] {
                        ticket,
                        array,
                        F_Class_ID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateProductAppendix", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateProductAppendix(string ticket, byte[] array, string F_Class_ID) {
            // Same shape as UpdatePrice but a separate action.
            object[] results = this.Invoke("UpdateProductAppendix", new object[] {
                        ticket,
                        array,
                        F_Class_ID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateProductAppendixTypeName", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateProductAppendixTypeName(string ticket, string F_Class_ID, string oldName, string newName) {
            // oldName and newName are both strings bound by position. Swapping them reverses the
            // rename.
            object[] results = this.Invoke("UpdateProductAppendixTypeName", new object[] {
                        ticket,
                        F_Class_ID,
                        oldName,
                        newName});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateProductName", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateProductName(string ticket, byte[] array) {
            // Names travel inside the byte array. No text parameters are sent besides the ticket.
            object[] results = this.Invoke("UpdateProductName", new object[] {
                        ticket,
                        array});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateProjectInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateProjectInfo(string ticket, string F_Project_ID) {
            // Only the project ID is sent. What gets updated is decided by the server.
            object[] results = this.Invoke("UpdateProjectInfo", new object[] {
                        ticket,
                        F_Project_ID});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateProjectTemplateBom", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateProjectTemplateBom(string ticket, ProjectTemplateBomDTO dto) {
            // BOM update with the same DTO as the insert.
            object[] results = this.Invoke("UpdateProjectTemplateBom", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateProjectTemplateBomDataSet", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateProjectTemplateBomDataSet(string ticket, System.Data.DataSet ds) {
            // The DataSet travels as a diffgram, as in UpdateMd5WinnerProjects, so row states are
            // part of the request.
            object[] results = this.Invoke("UpdateProjectTemplateBomDataSet", new object[] {
                        ticket,
                        ds});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateProjectTemplateTree", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateProjectTemplateTree(string ticket, SCM.Core.DTO.ProjectTemplateTreeDTO dto) {
            // Single-tree update. UpdateProjectTemplateTrees sends many in one request.
            object[] results = this.Invoke("UpdateProjectTemplateTree", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateProjectTemplateTreePrice", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateProjectTemplateTreePrice(string ticket, SCM.Core.DTO.ProjectTemplateTreeDTO dto) {
            // Same DTO type as the tree update but a separate action.
            object[] results = this.Invoke("UpdateProjectTemplateTreePrice", new object[] {
                        ticket,
                        dto});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateProjectTemplateTrees", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateProjectTemplateTrees(string ticket, SCM.Core.DTO.ProjectTemplateTreeDTO[] dtos) {
            // The DTO array is serialized in order. Null elements are passed to the serializer
            // unchanged.
            object[] results = this.Invoke("UpdateProjectTemplateTrees", new object[] {
                        ticket,
                        dtos});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateSupplier", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateSupplier(string ticket, Velnera.Common.DTO.FactoryDTO dto, string FactoryId) {
            // Mirrors InsertSupplier, with FactoryId last.
            object[] results = this.Invoke("UpdateSupplier", new object[] {
                        ticket,
                        dto,
                        FactoryId});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateSupplierClassDiscount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateSupplierClassDiscount(string ticket, string FactoryId, string SupplierId, string ClassId, double Discount, double Discount4Appendix) {
            // Three IDs then two doubles. The doubles are always sent, and their order must match.
            object[] results = this.Invoke("UpdateSupplierClassDiscount", new object[] {
                        ticket,
                        FactoryId,
                        SupplierId,
                        ClassId,
                        Discount,
                        Discount4Appendix});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateSupplierManufacturerDiscount", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UpdateSupplierManufacturerDiscount(string ticket, string FactoryId, string SupplierId, string ManufacturerId, double Discount, double Discount4Appendix) {
            // The manufacturer form of UpdateSupplierClassDiscount, with the same positions.
            object[] results = this.Invoke("UpdateSupplierManufacturerDiscount", new object[] {
                        ticket,
                        FactoryId,
                        SupplierId,
                        ManufacturerId,
                        Discount,
                        Discount4Appendix});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UploadFile(string ticket, byte[] fs, string filePath, string fileName) {
            // The file travels base64-encoded in memory, so a 3 MB file becomes 4 MB of text. The
            // result is a bool here, unlike the int of UploadWinnerFile.
            object[] results = this.Invoke("UploadFile", new object[] {
                        ticket,
                        fs,
                        filePath,
                        fileName});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadWinnerFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadWinnerFile(string ticket, byte[] bytes, string filePath, string fileName) {
            // Returns an int rather than UploadFile's bool, for the same kind of inputs.
            object[] results = this.Invoke("UploadWinnerFile", new object[] {
                        ticket,
                        bytes,
                        filePath,
                        fileName});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UploadWinnerFileAndType", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int UploadWinnerFileAndType(string ticket, byte[] bytes, string fileName, string type, bool IsDelete) {
            // IsDelete is always sent, so false is explicit. The bytes are base64-encoded like the
            // other uploads.
            object[] results = this.Invoke("UploadWinnerFileAndType", new object[] {
                        ticket,
                        bytes,
                        fileName,
                        type,
                        IsDelete});
            return ((int)(results[0]));
        }
    }
}
