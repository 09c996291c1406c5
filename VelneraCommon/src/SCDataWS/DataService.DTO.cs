// Wire types of the web service (XML namespace http://tempuri.org/), with the members the data layer uses.
namespace Velnera.Common.SCDataWS {
    using System;
    using System.Xml.Serialization;

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class QueryProjectsDTO {
        /// <summary>
        /// Public fields are serialized as child elements named exactly like the field, so renaming
        /// one changes the element the service reads.
        /// </summary>
        public string F_Member_ID;
        /// <summary>
        /// A value type with no Specified companion, so it is always sent; an unset role goes out
        /// as 0.
        /// </summary>
        public int F_Role;
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ProjectsDTO {
        public string F_Create_User_Account;
        public string F_Last_Modify_User_Account;
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ProjectTreeDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ProjectTreeAssignDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class QueryJournalsDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class DepartmentDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class TrackDTO {
        /// <summary>
        /// Guid fields are always serialized, so a TrackDTO sends a value for each even when
        /// neither was ever assigned.
        /// </summary>
        public Guid F_Tenant_ID;
        public Guid F_Member_ID;
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class QueryTaskDTO {
        public int F_Role;
        public string MemberID;
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class ProjectMemberDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class QueryMessageDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class MessageDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class QueryLogsDTO {
        public string TenantID;
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class SysLogDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class QueryInquiryDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class QueryPurchasePlanDTO {
        public string Name;
        public string OrderName;
        public bool SortType;
        /// <summary>
        /// Nullable so a query can leave a bound unset; F_CommisGroup and SortType are plain values
        /// and always go out, as 0 and false when unset.
        /// </summary>
        public Nullable<DateTime> StartTime;
        public Nullable<DateTime> EndTime;
        public Nullable<int> F_Status;
        public int F_CommisGroup;
        public string F_Member_ID;
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class UserInfoCollectDTO {
    }

    [Serializable]
    [XmlType(Namespace="http://tempuri.org/")]
    public partial class Province {
    }
}
