#pragma warning disable 1591

namespace Velnera.Common.DataWS {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using SCM.Core.DTO;
    using Velnera.Common.DTO;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.33440")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DataServiceSoap", Namespace="http://tempuri.org/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseFactoryPrivateDTO))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(object[]))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseUserDTO))]
    public partial class DataService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback UpdateCategoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertCategoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteCategoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetManufacturerLastModifyTimeListAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetManufacturerListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetManufacturerListByCategoryIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetManufacturerListCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetManufacturerListByPageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetManufacturerIssueDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetManufacturerInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetManufacturerInfoListOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertManufacturerOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateManufacturerOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteManufacturerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetManufacturerListByQueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetManufacturerFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetManufacturerFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetManufacturerFile2OperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteManufacturerFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteManufacturerFilesOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertVisitCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPrivateProductPN4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetParseQueryStringOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageProductListFromIndex2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageProductListFromIndex24UGCOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageProductListFromIndexOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageProductModalListFromIndexOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageProductListCountFromIndexOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductInfo2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductInfoFromModelOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductListXmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductList2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductList2PageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductList2CountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductListAllInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductModelListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductModelListByQueryValOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageProductListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductListCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductInnerModelListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductAppendixListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductAppendixList2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductAppendixInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductAppendixInnerModelListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetData4ProductSelectOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetData4ProductSelect2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetData4ProductSelect3OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetData4ProductSelectStatisticsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductIDsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductIDs2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetData4ReplaceProductOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetData4ReplaceProduct2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductAndAppendixOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductAndAppendixsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductAndAppendixByIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetForceAppendixListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetReplaceProductListOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdatePriceOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateProductAppendixOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateAppendixPriceOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateProductNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCustomIDRelationsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryLastModifyTimeListAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryChildListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryListByParentIDOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryByNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryAppendListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryAppendOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryAppendAndValueOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryAppendValueOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCategoryListByQueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertCategoryAppendOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateCategoryAppendOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteCategoryAppendOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertCategoryAppendValueOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertCategoryAppendValuesOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteCategoryAppendValueOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryProductAllModelAndProducerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryProductCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertFactoryProductOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertFactoryProducts2OperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertFactoryProducts3OperationCompleted;
        
        private System.Threading.SendOrPostCallback ExistWinnerProjectsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWinnerProjectsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageFactoryProductsOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertFactoryProductsOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFactoryProductOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFactoryProductPriceOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateProjectInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExistProjectInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback ShowHideFactoryProductOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFactoryProductOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyManufacturerListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyManufacturerListByMPOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageFactoryCabinetOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryCabinetOne2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetCabinetManufacturesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryCabinetCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertFactoryCabinetOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFactoryCabinetOperationCompleted;
        
        private System.Threading.SendOrPostCallback ShowHideFactoryCabinetOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFactoryCabinetOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageFactoryDrawerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryDrawerOne2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDrawerManufacturesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryDrawerCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertFactoryDrawerOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFactoryDrawerOperationCompleted;
        
        private System.Threading.SendOrPostCallback ShowHideFactoryDrawerOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFactoryDrawerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageFactoryBusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryBusOne2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBusManufacturesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryBusCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertFactoryBusOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFactoryBusOperationCompleted;
        
        private System.Threading.SendOrPostCallback ShowHideFactoryBusOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFactoryBusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTopUpdateUserJsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTopUpdateUserJson2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOneFactoryByNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAllFactoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyAllFactoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertFactoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFactoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFactoryDatasOperationCompleted;
        
        private System.Threading.SendOrPostCallback UnLockFactoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFactoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryListByPageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryListCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassList2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassListAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassListAllIncludeHiddenOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFirstClassInfoByManufacturerNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassList3OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassInfoByF_Class_IDsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassLastModifyTimeListAllOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassLastModifyTimeListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassAppendListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassAppendList2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassAppendValueListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassAppendValueList2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassListByQueryOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateClassAppendOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateClassAppendValueOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateProductAppendixTypeNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateClassOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertClassOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteClassOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateProductIssueDateOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteClassCache2OperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteClassCacheOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVisitCount4ClassAndManufacturerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetVisitCount4ClassAndManufacturer4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyVisitCount4ClassAndManufacturerOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyVisitCount4ClassAndManufacturer4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback DownloadWinnerFileAndTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback DownloadImportMyProductFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback DownloadWinnerFileOrTemplateOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteProjectsOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteWinnerFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDsBySqlOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDsCountBySqlOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDsBySql4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInitDataList4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductDynamicData4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageProductListFromIndex4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageProductListFromIndex4Json2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageProductListFromIndex4Json24UGCOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageProductListCountFromIndex4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassList24JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassListAll4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductInnerModelAndPriceList4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassJson4Dq123OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassJson4Dq123PlusOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductInfoByClassIdAndInnerModel4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductInfoByProducId4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassListByQuery4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageFactoryProductJsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageFactoryProduct2JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassDiscount4Page4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUGCBrandCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUGCUploaderCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDq123PraiseCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDq123PraiseMemberCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDq123PraiseProductCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetActiveUserCount4SuperProductOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetActiveUserCount4ExWinnerOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertPraiseOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertPraise2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPraiseStatisticsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPraiseUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPraiseUsersDSOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLatestPraiseListJsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMostPopularPraiseListJsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPraiseListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPraiseList4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPraise4ManufacturerStatisticsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPraise4ManufacturerStatisticsList4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPraise4ClassStatisticsListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPraise4ClassStatisticsList4JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetLogsList4JsonByQuery2OperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertPriceVoteOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPriceVoteStatisticsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPriceVoteStatisticsDSOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSysUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSysUserPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSysUserListCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSysUserListByPageOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSysUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertSysUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSysUserOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSysUserDatasOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertFactoryInventoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFactoryInventoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteFactoryInventoryOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryInventoryListByPageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryInventoryListCountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryInventoryByProductIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateFactoryInventoryByProductIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageFactoryProductIsExactOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPageFactoryProductOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyProductAndAppendixOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetMyProductAndAppendixsOperationCompleted;
        
        private System.Threading.SendOrPostCallback BatGetFactoryProductOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryProductOneOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryProductOne2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryProductOne4OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFactoryProductAllModelOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProjectTemplateTreeListByFactoryIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProjectTemplateTreeListByFactoryIdAndParentIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProjectTemplateBomListOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertProjectTemplateBomOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateProjectTemplateBomOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateProjectTemplateBomDataSetOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteProjectTemplateBomOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertProjectTemplateTreeOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSameNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback ExistNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateProjectTemplateTreeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateProjectTemplateTreesOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteProjectTemplateTreeOperationCompleted;
        
        private System.Threading.SendOrPostCallback ShareProjectTemplateTreeOperationCompleted;
        
        private System.Threading.SendOrPostCallback ProjectTemplateTreeMoveOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateProjectTemplateTreePriceOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteSupplierOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertSupplierOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSupplierOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSupplierListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSupplierDiscountListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSupplierDiscountListOptionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSupplierDiscountList2OperationCompleted;
        
        private System.Threading.SendOrPostCallback HasSupplierManufacturerDiscountOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSupplierManufacturerDiscountOperationCompleted;
        
        private System.Threading.SendOrPostCallback HasSupplierClassDiscountOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateSupplierClassDiscountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassDiscountOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteMySupplierDiscountOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClassDiscount4PageOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertDiscountOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertDiscount2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublicClassDiscountALLOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublicManufacturerDiscountALLOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetPublicDiscountALLByTimeOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteDiscountBySupplierOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteDiscountBySupplierJsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetInitDataListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetBinaryFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileListOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateDataTableOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetTableStructureOperationCompleted;
        
        private System.Threading.SendOrPostCallback BuildIndexDBOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUploadFileListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileDsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileDs2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileDs2JsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileJsonOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileDs3OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetFileDs4OperationCompleted;
        
        private System.Threading.SendOrPostCallback SetSnapFileNameOperationCompleted;
        
        private System.Threading.SendOrPostCallback SetStatusOperationCompleted;
        
        private System.Threading.SendOrPostCallback DeleteUpdoadFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback InsertErrorCorrectOperationCompleted;
        
        private System.Threading.SendOrPostCallback DownloadFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadWinnerFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback UploadWinnerFileAndTypeOperationCompleted;
        
        private System.Threading.SendOrPostCallback UpdateMd5WinnerProjectsOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWinnerFileListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWinnerFileList2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWinnerFileList4JsonExtOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWinnerFileList4JsonExt2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWinnerProjectListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWinnerFileListExtOperationCompleted;
        
        private System.Threading.SendOrPostCallback DownloadWinnerFileOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetWinnerFileAndTypeOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        private UpdateCategoryCompletedEventHandler updateCategoryCompleted;

        private InsertCategoryCompletedEventHandler insertCategoryCompleted;

        private DeleteCategoryCompletedEventHandler deleteCategoryCompleted;

        private GetManufacturerLastModifyTimeListAllCompletedEventHandler getManufacturerLastModifyTimeListAllCompleted;

        private GetManufacturerListCompletedEventHandler getManufacturerListCompleted;

        private GetManufacturerListByCategoryIdCompletedEventHandler getManufacturerListByCategoryIdCompleted;

        private GetManufacturerListCountCompletedEventHandler getManufacturerListCountCompleted;

        private GetManufacturerListByPageCompletedEventHandler getManufacturerListByPageCompleted;

        private GetManufacturerIssueDateCompletedEventHandler getManufacturerIssueDateCompleted;

        private GetManufacturerInfoCompletedEventHandler getManufacturerInfoCompleted;

        private GetManufacturerInfoListCompletedEventHandler getManufacturerInfoListCompleted;

        private InsertManufacturerCompletedEventHandler insertManufacturerCompleted;

        private UpdateManufacturerCompletedEventHandler updateManufacturerCompleted;

        private DeleteManufacturerCompletedEventHandler deleteManufacturerCompleted;

        private GetManufacturerListByQueryCompletedEventHandler getManufacturerListByQueryCompleted;

        private GetManufacturerFileCompletedEventHandler getManufacturerFileCompleted;

        private SetManufacturerFileCompletedEventHandler setManufacturerFileCompleted;

        private SetManufacturerFile2CompletedEventHandler setManufacturerFile2Completed;

        private DeleteManufacturerFileCompletedEventHandler deleteManufacturerFileCompleted;

        private DeleteManufacturerFilesCompletedEventHandler deleteManufacturerFilesCompleted;

        private InsertVisitCountCompletedEventHandler insertVisitCountCompleted;

        private GetPrivateProductPN4JsonCompletedEventHandler getPrivateProductPN4JsonCompleted;

        private GetParseQueryStringCompletedEventHandler getParseQueryStringCompleted;

        private GetPageProductListFromIndex2CompletedEventHandler getPageProductListFromIndex2Completed;

        private GetPageProductListFromIndex24UGCCompletedEventHandler getPageProductListFromIndex24UGCCompleted;

        private GetPageProductListFromIndexCompletedEventHandler getPageProductListFromIndexCompleted;

        private GetPageProductModalListFromIndexCompletedEventHandler getPageProductModalListFromIndexCompleted;

        private GetPageProductListCountFromIndexCompletedEventHandler getPageProductListCountFromIndexCompleted;

        private GetProductInfoCompletedEventHandler getProductInfoCompleted;

        private GetProductInfo2CompletedEventHandler getProductInfo2Completed;

        private GetProductInfoFromModelCompletedEventHandler getProductInfoFromModelCompleted;

        private GetProductListXmlCompletedEventHandler getProductListXmlCompleted;

        private GetProductListCompletedEventHandler getProductListCompleted;

        private GetProductList2CompletedEventHandler getProductList2Completed;

        private GetProductList2PageCompletedEventHandler getProductList2PageCompleted;

        private GetProductList2CountCompletedEventHandler getProductList2CountCompleted;

        private GetProductListAllInfoCompletedEventHandler getProductListAllInfoCompleted;

        private GetProductModelListCompletedEventHandler getProductModelListCompleted;

        private GetProductModelListByQueryValCompletedEventHandler getProductModelListByQueryValCompleted;

        private GetPageProductListCompletedEventHandler getPageProductListCompleted;

        private GetProductListCountCompletedEventHandler getProductListCountCompleted;

        private GetProductInnerModelListCompletedEventHandler getProductInnerModelListCompleted;

        private GetProductAppendixListCompletedEventHandler getProductAppendixListCompleted;

        private GetProductAppendixList2CompletedEventHandler getProductAppendixList2Completed;

        private GetProductAppendixInfoCompletedEventHandler getProductAppendixInfoCompleted;

        private GetProductAppendixInnerModelListCompletedEventHandler getProductAppendixInnerModelListCompleted;

        private GetData4ProductSelectCompletedEventHandler getData4ProductSelectCompleted;

        private GetData4ProductSelect2CompletedEventHandler getData4ProductSelect2Completed;

        private GetData4ProductSelect3CompletedEventHandler getData4ProductSelect3Completed;

        private GetData4ProductSelectStatisticsCompletedEventHandler getData4ProductSelectStatisticsCompleted;

        private GetProductIDsCompletedEventHandler getProductIDsCompleted;

        private GetProductIDs2CompletedEventHandler getProductIDs2Completed;

        private GetData4ReplaceProductCompletedEventHandler getData4ReplaceProductCompleted;

        private GetData4ReplaceProduct2CompletedEventHandler getData4ReplaceProduct2Completed;

        private GetProductAndAppendixCompletedEventHandler getProductAndAppendixCompleted;

        private GetProductAndAppendixsCompletedEventHandler getProductAndAppendixsCompleted;

        private GetProductAndAppendixByIDCompletedEventHandler getProductAndAppendixByIDCompleted;

        private GetForceAppendixListCompletedEventHandler getForceAppendixListCompleted;

        private GetReplaceProductListCompletedEventHandler getReplaceProductListCompleted;

        private UpdatePriceCompletedEventHandler updatePriceCompleted;

        private UpdateProductAppendixCompletedEventHandler updateProductAppendixCompleted;

        private UpdateAppendixPriceCompletedEventHandler updateAppendixPriceCompleted;

        private UpdateProductNameCompletedEventHandler updateProductNameCompleted;

        private UpdateCustomIDRelationsCompletedEventHandler updateCustomIDRelationsCompleted;

        private GetProductIDCompletedEventHandler getProductIDCompleted;

        private GetCategoryLastModifyTimeListAllCompletedEventHandler getCategoryLastModifyTimeListAllCompleted;

        private GetCategoryListCompletedEventHandler getCategoryListCompleted;

        private GetCategoryChildListCompletedEventHandler getCategoryChildListCompleted;

        private GetCategoryListByParentIDCompletedEventHandler getCategoryListByParentIDCompleted;

        private GetCategoryCompletedEventHandler getCategoryCompleted;

        private GetCategoryByNameCompletedEventHandler getCategoryByNameCompleted;

        private GetCategoryAppendListCompletedEventHandler getCategoryAppendListCompleted;

        private GetCategoryAppendCompletedEventHandler getCategoryAppendCompleted;

        private GetCategoryAppendAndValueCompletedEventHandler getCategoryAppendAndValueCompleted;

        private GetCategoryAppendValueCompletedEventHandler getCategoryAppendValueCompleted;

        private GetCategoryListByQueryCompletedEventHandler getCategoryListByQueryCompleted;

        private InsertCategoryAppendCompletedEventHandler insertCategoryAppendCompleted;

        private UpdateCategoryAppendCompletedEventHandler updateCategoryAppendCompleted;

        private DeleteCategoryAppendCompletedEventHandler deleteCategoryAppendCompleted;

        private InsertCategoryAppendValueCompletedEventHandler insertCategoryAppendValueCompleted;

        private InsertCategoryAppendValuesCompletedEventHandler insertCategoryAppendValuesCompleted;

        private DeleteCategoryAppendValueCompletedEventHandler deleteCategoryAppendValueCompleted;

        private GetFactoryProductAllModelAndProducerCompletedEventHandler getFactoryProductAllModelAndProducerCompleted;

        private GetFactoryProductCountCompletedEventHandler getFactoryProductCountCompleted;

        private InsertFactoryProductCompletedEventHandler insertFactoryProductCompleted;

        private InsertFactoryProducts2CompletedEventHandler insertFactoryProducts2Completed;

        private InsertFactoryProducts3CompletedEventHandler insertFactoryProducts3Completed;

        private ExistWinnerProjectsCompletedEventHandler existWinnerProjectsCompleted;

        private GetWinnerProjectsCompletedEventHandler getWinnerProjectsCompleted;

        private GetPageFactoryProductsCompletedEventHandler getPageFactoryProductsCompleted;

        private InsertFactoryProductsCompletedEventHandler insertFactoryProductsCompleted;

        private UpdateFactoryProductCompletedEventHandler updateFactoryProductCompleted;

        private UpdateFactoryProductPriceCompletedEventHandler updateFactoryProductPriceCompleted;

        private UpdateProjectInfoCompletedEventHandler updateProjectInfoCompleted;

        private ExistProjectInfoCompletedEventHandler existProjectInfoCompleted;

        private ShowHideFactoryProductCompletedEventHandler showHideFactoryProductCompleted;

        private DeleteFactoryProductCompletedEventHandler deleteFactoryProductCompleted;

        private GetMyManufacturerListCompletedEventHandler getMyManufacturerListCompleted;

        private GetMyManufacturerListByMPCompletedEventHandler getMyManufacturerListByMPCompleted;

        private GetPageFactoryCabinetCompletedEventHandler getPageFactoryCabinetCompleted;

        private GetFactoryCabinetOne2CompletedEventHandler getFactoryCabinetOne2Completed;

        private GetCabinetManufacturesCompletedEventHandler getCabinetManufacturesCompleted;

        private GetFactoryCabinetCountCompletedEventHandler getFactoryCabinetCountCompleted;

        private InsertFactoryCabinetCompletedEventHandler insertFactoryCabinetCompleted;

        private UpdateFactoryCabinetCompletedEventHandler updateFactoryCabinetCompleted;

        private ShowHideFactoryCabinetCompletedEventHandler showHideFactoryCabinetCompleted;

        private DeleteFactoryCabinetCompletedEventHandler deleteFactoryCabinetCompleted;

        private GetPageFactoryDrawerCompletedEventHandler getPageFactoryDrawerCompleted;

        private GetFactoryDrawerOne2CompletedEventHandler getFactoryDrawerOne2Completed;

        private GetDrawerManufacturesCompletedEventHandler getDrawerManufacturesCompleted;

        private GetFactoryDrawerCountCompletedEventHandler getFactoryDrawerCountCompleted;

        private InsertFactoryDrawerCompletedEventHandler insertFactoryDrawerCompleted;

        private UpdateFactoryDrawerCompletedEventHandler updateFactoryDrawerCompleted;

        private ShowHideFactoryDrawerCompletedEventHandler showHideFactoryDrawerCompleted;

        private DeleteFactoryDrawerCompletedEventHandler deleteFactoryDrawerCompleted;

        private GetPageFactoryBusCompletedEventHandler getPageFactoryBusCompleted;

        private GetFactoryBusOne2CompletedEventHandler getFactoryBusOne2Completed;

        private GetBusManufacturesCompletedEventHandler getBusManufacturesCompleted;

        private GetFactoryBusCountCompletedEventHandler getFactoryBusCountCompleted;

        private InsertFactoryBusCompletedEventHandler insertFactoryBusCompleted;

        private UpdateFactoryBusCompletedEventHandler updateFactoryBusCompleted;

        private ShowHideFactoryBusCompletedEventHandler showHideFactoryBusCompleted;

        private DeleteFactoryBusCompletedEventHandler deleteFactoryBusCompleted;

        private GetTopUpdateUserJsonCompletedEventHandler getTopUpdateUserJsonCompleted;

        private GetTopUpdateUserJson2CompletedEventHandler getTopUpdateUserJson2Completed;

        private GetOneFactoryByNameCompletedEventHandler getOneFactoryByNameCompleted;

        private GetAllFactoryCompletedEventHandler getAllFactoryCompleted;

        private GetMyAllFactoryCompletedEventHandler getMyAllFactoryCompleted;

        private InsertFactoryCompletedEventHandler insertFactoryCompleted;

        private UpdateFactoryCompletedEventHandler updateFactoryCompleted;

        private UpdateFactoryDatasCompletedEventHandler updateFactoryDatasCompleted;

        private UnLockFactoryCompletedEventHandler unLockFactoryCompleted;

        private DeleteFactoryCompletedEventHandler deleteFactoryCompleted;

        private GetFactoryListByPageCompletedEventHandler getFactoryListByPageCompleted;

        private GetFactoryListCountCompletedEventHandler getFactoryListCountCompleted;

        private GetClassList2CompletedEventHandler getClassList2Completed;

        private GetClassListCompletedEventHandler getClassListCompleted;

        private GetClassListAllCompletedEventHandler getClassListAllCompleted;

        private GetClassListAllIncludeHiddenCompletedEventHandler getClassListAllIncludeHiddenCompleted;

        private GetFirstClassInfoByManufacturerNameCompletedEventHandler getFirstClassInfoByManufacturerNameCompleted;

        private GetClassList3CompletedEventHandler getClassList3Completed;

        private GetClassCompletedEventHandler getClassCompleted;

        private GetClassAllCompletedEventHandler getClassAllCompleted;

        private GetClassInfoByF_Class_IDsCompletedEventHandler getClassInfoByF_Class_IDsCompleted;

        private GetClassLastModifyTimeListAllCompletedEventHandler getClassLastModifyTimeListAllCompleted;

        private GetClassLastModifyTimeListCompletedEventHandler getClassLastModifyTimeListCompleted;

        private GetClassAppendListCompletedEventHandler getClassAppendListCompleted;

        private GetClassAppendList2CompletedEventHandler getClassAppendList2Completed;

        private GetClassAppendValueListCompletedEventHandler getClassAppendValueListCompleted;

        private GetClassAppendValueList2CompletedEventHandler getClassAppendValueList2Completed;

        private GetClassListByQueryCompletedEventHandler getClassListByQueryCompleted;

        private UpdateClassAppendCompletedEventHandler updateClassAppendCompleted;

        private UpdateClassAppendValueCompletedEventHandler updateClassAppendValueCompleted;

        private UpdateProductAppendixTypeNameCompletedEventHandler updateProductAppendixTypeNameCompleted;

        private UpdateClassCompletedEventHandler updateClassCompleted;

        private InsertClassCompletedEventHandler insertClassCompleted;

        private DeleteClassCompletedEventHandler deleteClassCompleted;

        private GetClassFileCompletedEventHandler getClassFileCompleted;

        private UpdateProductIssueDateCompletedEventHandler updateProductIssueDateCompleted;

        private DeleteClassCache2CompletedEventHandler deleteClassCache2Completed;

        private DeleteClassCacheCompletedEventHandler deleteClassCacheCompleted;

        private GetVisitCount4ClassAndManufacturerCompletedEventHandler getVisitCount4ClassAndManufacturerCompleted;

        private GetVisitCount4ClassAndManufacturer4JsonCompletedEventHandler getVisitCount4ClassAndManufacturer4JsonCompleted;

        private GetMyVisitCount4ClassAndManufacturerCompletedEventHandler getMyVisitCount4ClassAndManufacturerCompleted;

        private GetMyVisitCount4ClassAndManufacturer4JsonCompletedEventHandler getMyVisitCount4ClassAndManufacturer4JsonCompleted;

        private DownloadWinnerFileAndTypeCompletedEventHandler downloadWinnerFileAndTypeCompleted;

        private DownloadImportMyProductFileCompletedEventHandler downloadImportMyProductFileCompleted;

        private DownloadWinnerFileOrTemplateCompletedEventHandler downloadWinnerFileOrTemplateCompleted;

        private DeleteProjectsCompletedEventHandler deleteProjectsCompleted;

        private DeleteWinnerFileCompletedEventHandler deleteWinnerFileCompleted;

        private GetDsBySqlCompletedEventHandler getDsBySqlCompleted;

        private GetDsCountBySqlCompletedEventHandler getDsCountBySqlCompleted;

        private GetDsBySql4JsonCompletedEventHandler getDsBySql4JsonCompleted;

        private GetInitDataList4JsonCompletedEventHandler getInitDataList4JsonCompleted;

        private GetProductDynamicData4JsonCompletedEventHandler getProductDynamicData4JsonCompleted;

        private GetPageProductListFromIndex4JsonCompletedEventHandler getPageProductListFromIndex4JsonCompleted;

        private GetPageProductListFromIndex4Json2CompletedEventHandler getPageProductListFromIndex4Json2Completed;

        private GetPageProductListFromIndex4Json24UGCCompletedEventHandler getPageProductListFromIndex4Json24UGCCompleted;

        private GetPageProductListCountFromIndex4JsonCompletedEventHandler getPageProductListCountFromIndex4JsonCompleted;

        private GetClassList24JsonCompletedEventHandler getClassList24JsonCompleted;

        private GetClassListAll4JsonCompletedEventHandler getClassListAll4JsonCompleted;

        private GetProductInnerModelAndPriceList4JsonCompletedEventHandler getProductInnerModelAndPriceList4JsonCompleted;

        private GetClassJson4Dq123CompletedEventHandler getClassJson4Dq123Completed;

        private GetClassJson4Dq123PlusCompletedEventHandler getClassJson4Dq123PlusCompleted;

        private GetProductInfoByClassIdAndInnerModel4JsonCompletedEventHandler getProductInfoByClassIdAndInnerModel4JsonCompleted;

        private GetProductInfoByProducId4JsonCompletedEventHandler getProductInfoByProducId4JsonCompleted;

        private GetClassListByQuery4JsonCompletedEventHandler getClassListByQuery4JsonCompleted;

        private GetPageFactoryProductJsonCompletedEventHandler getPageFactoryProductJsonCompleted;

        private GetPageFactoryProduct2JsonCompletedEventHandler getPageFactoryProduct2JsonCompleted;

        private GetClassDiscount4Page4JsonCompletedEventHandler getClassDiscount4Page4JsonCompleted;

        private GetUGCBrandCountCompletedEventHandler getUGCBrandCountCompleted;

        private GetUGCUploaderCountCompletedEventHandler getUGCUploaderCountCompleted;

        private GetDq123PraiseCountCompletedEventHandler getDq123PraiseCountCompleted;

        private GetDq123PraiseMemberCountCompletedEventHandler getDq123PraiseMemberCountCompleted;

        private GetDq123PraiseProductCountCompletedEventHandler getDq123PraiseProductCountCompleted;

        private GetActiveUserCount4SuperProductCompletedEventHandler getActiveUserCount4SuperProductCompleted;

        private GetActiveUserCount4ExWinnerCompletedEventHandler getActiveUserCount4ExWinnerCompleted;

        private InsertPraiseCompletedEventHandler insertPraiseCompleted;

        private InsertPraise2CompletedEventHandler insertPraise2Completed;

        private GetPraiseStatisticsCompletedEventHandler getPraiseStatisticsCompleted;

        private GetPraiseUsersCompletedEventHandler getPraiseUsersCompleted;

        private GetPraiseUsersDSCompletedEventHandler getPraiseUsersDSCompleted;

        private GetLatestPraiseListJsonCompletedEventHandler getLatestPraiseListJsonCompleted;

        private GetMostPopularPraiseListJsonCompletedEventHandler getMostPopularPraiseListJsonCompleted;

        private GetPraiseListCompletedEventHandler getPraiseListCompleted;

        private GetPraiseList4JsonCompletedEventHandler getPraiseList4JsonCompleted;

        private GetPraise4ManufacturerStatisticsListCompletedEventHandler getPraise4ManufacturerStatisticsListCompleted;

        private GetPraise4ManufacturerStatisticsList4JsonCompletedEventHandler getPraise4ManufacturerStatisticsList4JsonCompleted;

        private GetPraise4ClassStatisticsListCompletedEventHandler getPraise4ClassStatisticsListCompleted;

        private GetPraise4ClassStatisticsList4JsonCompletedEventHandler getPraise4ClassStatisticsList4JsonCompleted;

        private GetLogsList4JsonByQuery2CompletedEventHandler getLogsList4JsonByQuery2Completed;

        private InsertPriceVoteCompletedEventHandler insertPriceVoteCompleted;

        private GetPriceVoteStatisticsCompletedEventHandler getPriceVoteStatisticsCompleted;

        private GetPriceVoteStatisticsDSCompletedEventHandler getPriceVoteStatisticsDSCompleted;

        private GetSysUserCompletedEventHandler getSysUserCompleted;

        private UpdateSysUserPasswordCompletedEventHandler updateSysUserPasswordCompleted;

        private GetSysUserListCountCompletedEventHandler getSysUserListCountCompleted;

        private GetSysUserListByPageCompletedEventHandler getSysUserListByPageCompleted;

        private DeleteSysUserCompletedEventHandler deleteSysUserCompleted;

        private InsertSysUserCompletedEventHandler insertSysUserCompleted;

        private UpdateSysUserCompletedEventHandler updateSysUserCompleted;

        private UpdateSysUserDatasCompletedEventHandler updateSysUserDatasCompleted;

        private InsertFactoryInventoryCompletedEventHandler insertFactoryInventoryCompleted;

        private UpdateFactoryInventoryCompletedEventHandler updateFactoryInventoryCompleted;

        private DeleteFactoryInventoryCompletedEventHandler deleteFactoryInventoryCompleted;

        private GetFactoryInventoryListByPageCompletedEventHandler getFactoryInventoryListByPageCompleted;

        private GetFactoryInventoryListCountCompletedEventHandler getFactoryInventoryListCountCompleted;

        private GetFactoryInventoryByProductIdCompletedEventHandler getFactoryInventoryByProductIdCompleted;

        private UpdateFactoryInventoryByProductIdCompletedEventHandler updateFactoryInventoryByProductIdCompleted;

        private GetPageFactoryProductIsExactCompletedEventHandler getPageFactoryProductIsExactCompleted;

        private GetPageFactoryProductCompletedEventHandler getPageFactoryProductCompleted;

        private GetMyProductAndAppendixCompletedEventHandler getMyProductAndAppendixCompleted;

        private GetMyProductAndAppendixsCompletedEventHandler getMyProductAndAppendixsCompleted;

        private BatGetFactoryProductCompletedEventHandler batGetFactoryProductCompleted;

        private GetFactoryProductOneCompletedEventHandler getFactoryProductOneCompleted;

        private GetFactoryProductOne2CompletedEventHandler getFactoryProductOne2Completed;

        private GetFactoryProductOne4CompletedEventHandler getFactoryProductOne4Completed;

        private GetFactoryProductAllModelCompletedEventHandler getFactoryProductAllModelCompleted;

        private GetProjectTemplateTreeListByFactoryIdCompletedEventHandler getProjectTemplateTreeListByFactoryIdCompleted;

        private GetProjectTemplateTreeListByFactoryIdAndParentIdCompletedEventHandler getProjectTemplateTreeListByFactoryIdAndParentIdCompleted;

        private GetProjectTemplateBomListCompletedEventHandler getProjectTemplateBomListCompleted;

        private InsertProjectTemplateBomCompletedEventHandler insertProjectTemplateBomCompleted;

        private UpdateProjectTemplateBomCompletedEventHandler updateProjectTemplateBomCompleted;

        private UpdateProjectTemplateBomDataSetCompletedEventHandler updateProjectTemplateBomDataSetCompleted;

        private DeleteProjectTemplateBomCompletedEventHandler deleteProjectTemplateBomCompleted;

        private InsertProjectTemplateTreeCompletedEventHandler insertProjectTemplateTreeCompleted;

        private GetSameNameCompletedEventHandler getSameNameCompleted;

        private ExistNameCompletedEventHandler existNameCompleted;

        private UpdateProjectTemplateTreeCompletedEventHandler updateProjectTemplateTreeCompleted;

        private UpdateProjectTemplateTreesCompletedEventHandler updateProjectTemplateTreesCompleted;

        private DeleteProjectTemplateTreeCompletedEventHandler deleteProjectTemplateTreeCompleted;

        private ShareProjectTemplateTreeCompletedEventHandler shareProjectTemplateTreeCompleted;

        private ProjectTemplateTreeMoveCompletedEventHandler projectTemplateTreeMoveCompleted;

        private UpdateProjectTemplateTreePriceCompletedEventHandler updateProjectTemplateTreePriceCompleted;

        private DeleteSupplierCompletedEventHandler deleteSupplierCompleted;

        private InsertSupplierCompletedEventHandler insertSupplierCompleted;

        private UpdateSupplierCompletedEventHandler updateSupplierCompleted;

        private GetSupplierListCompletedEventHandler getSupplierListCompleted;

        private GetSupplierDiscountListCompletedEventHandler getSupplierDiscountListCompleted;

        private GetSupplierDiscountListOptionCompletedEventHandler getSupplierDiscountListOptionCompleted;

        private GetSupplierDiscountList2CompletedEventHandler getSupplierDiscountList2Completed;

        private HasSupplierManufacturerDiscountCompletedEventHandler hasSupplierManufacturerDiscountCompleted;

        private UpdateSupplierManufacturerDiscountCompletedEventHandler updateSupplierManufacturerDiscountCompleted;

        private HasSupplierClassDiscountCompletedEventHandler hasSupplierClassDiscountCompleted;

        private UpdateSupplierClassDiscountCompletedEventHandler updateSupplierClassDiscountCompleted;

        private GetClassDiscountCompletedEventHandler getClassDiscountCompleted;

        private DeleteMySupplierDiscountCompletedEventHandler deleteMySupplierDiscountCompleted;

        private GetClassDiscount4PageCompletedEventHandler getClassDiscount4PageCompleted;

        private InsertDiscountCompletedEventHandler insertDiscountCompleted;

        private InsertDiscount2CompletedEventHandler insertDiscount2Completed;

        private GetPublicClassDiscountALLCompletedEventHandler getPublicClassDiscountALLCompleted;

        private GetPublicManufacturerDiscountALLCompletedEventHandler getPublicManufacturerDiscountALLCompleted;

        private GetPublicDiscountALLByTimeCompletedEventHandler getPublicDiscountALLByTimeCompleted;

        private DeleteDiscountBySupplierCompletedEventHandler deleteDiscountBySupplierCompleted;

        private DeleteDiscountBySupplierJsonCompletedEventHandler deleteDiscountBySupplierJsonCompleted;

        private GetInitDataListCompletedEventHandler getInitDataListCompleted;

        private GetBinaryFileCompletedEventHandler getBinaryFileCompleted;

        private GetFileListCompletedEventHandler getFileListCompleted;

        private UpdateDataTableCompletedEventHandler updateDataTableCompleted;

        private GetTableStructureCompletedEventHandler getTableStructureCompleted;

        private BuildIndexDBCompletedEventHandler buildIndexDBCompleted;

        private GetUploadFileListCompletedEventHandler getUploadFileListCompleted;

        private GetFileDsCompletedEventHandler getFileDsCompleted;

        private GetFileDs2CompletedEventHandler getFileDs2Completed;

        private GetFileDs2JsonCompletedEventHandler getFileDs2JsonCompleted;

        private GetFileJsonCompletedEventHandler getFileJsonCompleted;

        private GetFileDs3CompletedEventHandler getFileDs3Completed;

        private GetFileDs4CompletedEventHandler getFileDs4Completed;

        private SetSnapFileNameCompletedEventHandler setSnapFileNameCompleted;

        private SetStatusCompletedEventHandler setStatusCompleted;

        private DeleteUpdoadFileCompletedEventHandler deleteUpdoadFileCompleted;

        private InsertErrorCorrectCompletedEventHandler insertErrorCorrectCompleted;

        private DownloadFileCompletedEventHandler downloadFileCompleted;

        private UploadFileCompletedEventHandler uploadFileCompleted;

        private UploadWinnerFileCompletedEventHandler uploadWinnerFileCompleted;

        private UploadWinnerFileAndTypeCompletedEventHandler uploadWinnerFileAndTypeCompleted;

        private UpdateMd5WinnerProjectsCompletedEventHandler updateMd5WinnerProjectsCompleted;

        private GetWinnerFileListCompletedEventHandler getWinnerFileListCompleted;

        private GetWinnerFileList2CompletedEventHandler getWinnerFileList2Completed;

        private GetWinnerFileList4JsonExtCompletedEventHandler getWinnerFileList4JsonExtCompleted;

        private GetWinnerFileList4JsonExt2CompletedEventHandler getWinnerFileList4JsonExt2Completed;

        private GetWinnerProjectListCompletedEventHandler getWinnerProjectListCompleted;

        private GetWinnerFileListExtCompletedEventHandler getWinnerFileListExtCompleted;

        private DownloadWinnerFileCompletedEventHandler downloadWinnerFileCompleted;

        private GetWinnerFileAndTypeCompletedEventHandler getWinnerFileAndTypeCompleted;
    }
}

#pragma warning restore 1591
