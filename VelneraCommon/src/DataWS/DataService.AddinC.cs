namespace Velnera.Common.DataWS {

    public partial class DataService {

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetPageFactoryProduct", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetPageFactoryProduct(string ticket, Velnera.Common.DTO.QueryFactoryProductDTO dto, int intPageSize, int intPage) {
            // Invoke maps these by position onto the wrapped SOAP request, so their order must
            // match the web method's parameters.
            object[] results = this.Invoke("GetPageFactoryProduct", new object[] {
                        ticket,
                        dto,
                        intPageSize,
                        intPage});
            return ((byte[])(results[0]));
        }
    }
}
