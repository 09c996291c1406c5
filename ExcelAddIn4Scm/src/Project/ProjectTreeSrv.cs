/*
 * Names cabinets and inspects their rows by reading the Value2 array of a Folder's or Cabinet's
 * named data range. GetSameName and GetNewName collect the distinct trimmed non-empty names from
 * the folder's name column, starting at array row 2, and return the first candidate that is not in
 * that list. HaveBOM reports whether a cabinet's range has a row with a name, model or
 * manufacturer.
 */
using System;
using System.Collections.Generic;
using Velnera.Common.DTO;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Common;

namespace ExcelAddIn4Scm.Project
{
    /// <summary>
    /// 箱柜建模辅助类
    /// </summary>
    public partial class ProjectTreeSrv
    {

        /// <summary>
        /// 获取重名的
        /// </summary>
        /// <param name="F_Name"></param>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public static string GetSameName(Worksheet sheet, string F_Name)
        {
            List<string> names = new List<string>();
            string folderId = CommonClass.GetSCMID(sheet);
            object[,] FormulaArray = SCMData.GetSCMDATA((Workbook)sheet.Parent).Folders[folderId].DataName.RefersToRange.Value2;
            for (int i = 2; i < FormulaArray.GetUpperBound(0); i++)
            {
                if (FormulaArray[i, FolderColumn.nameColumn] != null && FormulaArray[i, FolderColumn.nameColumn].ToString().Trim() != "" && !names.Contains(FormulaArray[i, FolderColumn.nameColumn].ToString().Trim()))
                {
                    names.Add(FormulaArray[i, FolderColumn.nameColumn].ToString().Trim());
                }
            }
            // If F_Name is not taken it is returned as is; otherwise counters in parentheses are
            // tried from 1 upward, e.g. with "A" and "A(1)" present the result is "A(2)".
            string prefix = F_Name;
            if (!names.Contains(prefix))
            {
                return prefix;
            }

            int index = 1;
            while (names.Contains(prefix + "(" + index.ToString() + ")"))
            {
                index++;
            }
            return prefix + "(" + index.ToString() + ")";
        }

        public static string GetNewName(Worksheet sheet)
        {
            List<string> names = new List<string>();
            string folderId = CommonClass.GetSCMID(sheet);
            object[,] FormulaArray = SCMData.GetSCMDATA((Workbook)sheet.Parent).Folders[folderId].DataName.RefersToRange.Value2;
            for (int i = 2; i < FormulaArray.GetUpperBound(0); i++)
            {
                if (FormulaArray[i, FolderColumn.nameColumn] != null && FormulaArray[i, FolderColumn.nameColumn].ToString().Trim() != "" && !names.Contains(FormulaArray[i, FolderColumn.nameColumn].ToString().Trim()))
                {
                    names.Add(FormulaArray[i, FolderColumn.nameColumn].ToString().Trim());
                }
            }
            // Candidates are the literal prefix 箱柜 followed directly by 1, 2, 3 and so on; the
            // first unused one is returned, so with 箱柜1 and 箱柜2 taken the result is 箱柜3, and with
            // only 箱柜2 taken it is 箱柜1.
            string prefix = "箱柜";
            int index = 1;
            while (names.Contains(prefix + index.ToString()))
            {
                index++;
            }
            return prefix + index.ToString();
        }

        /// <summary>
        /// Stops at the first row from array row 2 whose name, model or manufacturer cell is
        /// non-blank after trimming; if every scanned row has all three empty or whitespace, the
        /// result is false.
        /// </summary>
        public static bool HaveBOM(Cabinet cabinet)
        {
            object[,] FormulaArray = cabinet.DataName.RefersToRange.Value2;
            for (int i = 2; i < FormulaArray.GetUpperBound(0); i++)
            {
                if (FormulaArray[i, CabinetColumn.nameColumn] != null && FormulaArray[i, CabinetColumn.nameColumn].ToString().Trim() != "")
                {
                    return true;
                }
                if (FormulaArray[i, CabinetColumn.modelColumn] != null && FormulaArray[i, CabinetColumn.modelColumn].ToString().Trim() != "")
                {
                    return true;
                }
                if (FormulaArray[i, CabinetColumn.manufacturerColumn] != null && FormulaArray[i, CabinetColumn.manufacturerColumn].ToString().Trim() != "")
                {
                    return true;
                }
            }
            return false;
        }
    }
}
