/*
 * One collected report: ID, content text, F_SoftName code, submit date and an info type that
 * defaults to "10".
 */
using System;

namespace Velnera.DataCenter.Core.DTO
{
    public class BugInfoCollectDTO
    {
        public Guid F_ID;
        public string F_Info_Content;
        public int F_SoftName;
        public DateTime F_Submit_Date;
        public string F_Info_Type = "10";
    }
}
