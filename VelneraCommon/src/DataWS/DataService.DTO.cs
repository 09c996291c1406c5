// Wire types of the web service (XML namespace http://tempuri.org/), with the members the data layer uses.
namespace Velnera.Common.DataWS {
    using System;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class CategoryDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ProjectTemplateBomDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class QueryWinnerProjectDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class QueryFactoryDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class QueryFactoryInventoryDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class FactoryInventoryDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ManufacturerDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class QueryManufacturerDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ErrorCorrectDTO {
        /// <summary>
        /// XmlSerializer writes public fields as elements named after the field, so renaming any of
        /// these changes the message the service receives.
        /// </summary>
        public Guid UserCode;
        public string UserName;
        public Guid F_Member_ID;
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class QueryDTO {
        /// <summary>
        /// These field names are element names on the wire too, and must match the service's
        /// schema.
        /// </summary>
        public string OrderStr;
        /// <summary>
        /// As a value type, OrderType is always sent, as false if never set.
        /// </summary>
        public bool OrderType;
    }
}
