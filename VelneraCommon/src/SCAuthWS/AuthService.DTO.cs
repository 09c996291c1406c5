// Wire types of the web service (XML namespace http://tempuri.org/), with the members the data layer uses.
namespace Velnera.Common.SCAuthWS {
    using System;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class QueryTenantDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class SoftwareLicensingDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class QuerySoftwareLicensingDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class EncryptDogDTO {
    }
}
