/*
 * Search filter for winner files by file and folder name, with nullable creation and modification
 * date ranges.
 */
using System;

namespace Velnera.Common.DTO
{
   public  class QueryWinnerFileDTO
    {
        public string FileName;
        public string FolderName;
        public Nullable<DateTime> CreateTimeFrom;
        public Nullable<DateTime> CreateTimeTo;
        public Nullable<DateTime> ModifyTimeFrom;
        public Nullable<DateTime> ModifyTimeTo;
    }
}
