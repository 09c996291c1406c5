/*
 * Picks a path for a renamed copy of a file in the same folder, deleting a file already at that
 * path or moving on to a numbered name when that file cannot be deleted.
 */
using NetServ.Net.Json;
using System;
using System.Linq;

using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Velnera.Common.DTO;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Components;
using log4net;

namespace ExcelAddIn4Scm.Components
{
    public class DataRepairTool
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DataRepairTool));
        /// <summary>
        /// The name is built from the base name up to the last '.', then shotfileName, then
        /// "(number)" when number is not 0, then the original extension; "plan.xlsx" with suffix
        /// "_bak" and number 0 gives "plan_bak.xlsx". The file name must contain a '.', otherwise
        /// Substring gets a negative length and throws.
        /// </summary>
        private static string reNameExcel(string curFileName, ProjectInfoDTO _projectInfo, bool exists, int number,string shotfileName)
        {
            FileInfo fileInfo = new FileInfo(curFileName);
            string curFileName2;
            string fileShortName = fileInfo.Name.Substring(0, fileInfo.Name.LastIndexOf('.'));
            if (number == 0)
            {
                curFileName2 = Path.Combine(fileInfo.DirectoryName, string.Concat(new string[]
                        {
                     fileShortName,
                    shotfileName,
                    fileInfo.Extension
                        }));
            }
            else
            {
                curFileName2 = Path.Combine(fileInfo.DirectoryName, string.Concat(new object[]
                {
                         fileShortName,
                    shotfileName,
                     "(",
                     number,
                     ")",
                     fileInfo.Extension
                }));
            }
            exists = false;
            if (File.Exists(curFileName2))
            {
                exists = true;
                // If the delete fails, for example because the file is open, the error is logged
                // and the method calls itself with number + 1, so the next try is
                // "plan_bak(1).xlsx". This repeats until a name is free or its file can be
                // deleted.
                try
                {
                    File.Delete(curFileName2);
                    exists = false;
                }
                catch (Exception exp)
                {
                    number++;
                    log.Error(exp);
                    return reNameExcel(curFileName, _projectInfo, false,number,shotfileName);
                }
            }
            return curFileName2;
        }

    }
}
