using Aga.Controls;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Project;
using ExcelDna.Integration;
using ExcelDna.Integration.CustomUI;
using FarPoint.Win.Spread;
using Velnera.Common.DTO;
using Velnera.Utils;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;
using Spreadsheet = FarPoint.Win.Spread.SheetView;
using System.Runtime.InteropServices;
namespace ExcelAddIn4Scm
{
	public partial class RibbonScm
    {
		/// <summary>
		/// Pastes every copied category sheet into the active project workbook, one after another,
		/// each under a name no existing sheet uses, and registers its totals, links and item
		/// groups there.
		/// </summary>
		public void buttonPasteFolder_Click(IRibbonControl ribbonControl)
		{
			// A null control means the method was called from code rather than the ribbon, so the
			// enabled-state check is skipped.
			if (ribbonControl != null && !ButtonControl2.SetButtonEnabledFolder(Globals.ThisAddIn.Application.ActiveSheet, Globals.ThisAddIn.Application.Selection, "buttonPasteFolder"))
			{
				MyMessageBox.MessageBoxShowWarning("请先复制分类！");
				return;
			}
			ConfigCache._ExcelHelper.SetStatusProgress(0);
			if (!(Globals.ThisAddIn.Application.Selection != null && CopiedFolders.Count > 0 && CopyFolderList.Count > 0))
			{
				return;
			}
			int num = ((Excel.Range)Globals.ThisAddIn.Application.Selection).Row;
			int row = 0;
			int num2 = 0;
			foreach (Excel.Range copiedFolder in CopiedFolders)
			{
				row = copiedFolder.Row;
				num2 += copiedFolder.Rows.Count;
			}
			ConfigCache._ExcelHelper.SetStatusProgress(1);
			// If the selection lies inside the copied rows, the paste point moves to their last
			// row so the new categories are not inserted in the middle of the source block.
			if (num >= row && num < row + num2 - 1)
			{
				num = row + num2 - 1;
			}
			SCMData scmData = SCMData.GetSCMDATA((Excel.Workbook)CopiedFolders[1].Worksheet.Parent);
			ConfigCache._ExcelHelper.SetStatusProgress(2);
			DataSet scmdata = CommonClass.GetSCMDATA2();
			SCMData scmData2 = SCMData.GetSCMDATA();
			CommonClass.GetSCMPROJECTID(CommonClass.GetProjectSheet(Globals.ThisAddIn.Application.ActiveWorkbook));
			Excel.Worksheet projectSheet = CommonClass.GetProjectSheet((Excel.Workbook)CopyFolderList[0].sheet.Parent);
			Excel.Workbook activeWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
			Excel.Worksheet sheet = (Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
			CommonClass.SyncProjectSheet(sheet, scmdata);
			List<string> sheetNames = new List<string>();
			foreach (Excel.Worksheet worksheet in activeWorkbook.Worksheets)
			{
				sheetNames.Add(worksheet.Name);
			}
			var num3 = 1;
			if (scmData2.Folders.Count > 0)
			{
				// num3 is the sheet position after which the next copy is placed. A selection past
				// the last category row puts it after all category sheets.
				if (num - scmData2.Data_Start + 1 > scmData2.Folders.Count)
				{
					num3 = scmData2.Folders.Count + 1;
				}
				else
				{
					num3 = num - scmData2.Data_Start + 2;
				}
			}
			var num4 = 0;
			PasteFolderOpration = true;
			IsUpdataBackground = true;
			ConfigCache._ExcelHelper.SetStatusProgress(3);
			// Each sheet goes through a scratch workbook first so its workbook-level names can be
			// deleted before the second copy. Otherwise those names would be carried into the
			// project workbook.
			Excel.Workbook workbook = Globals.ThisAddIn.Application.Workbooks.Add();
			try
			{
				foreach (CopyFolderClass item in CopyFolderList)
				{
					string text = item.sheet.Name;
					int num5 = 1;
					// Adds "(1)", "(2)", and so on until the name is unused. With "Doors" and
					// "Doors(1)" already present, the copy becomes "Doors(2)".
					while (sheetNames.Contains(text))
					{
						text = item.sheet.Name + "(" + num5 + ")";
						num5++;
					}
					// The new name is recorded so a later sheet in the same paste cannot take it.
					sheetNames.Add(text);
					item.sheet.Copy(After: workbook.Worksheets[workbook.Worksheets.Count]);
					List<string> list = new List<string>();
					foreach (Excel.Name name in workbook.Names)
					{
						list.Add(name.Name);
					}
					foreach (string item2 in list)
					{
						workbook.Names.Item(item2, null, null).Delete();
					}
					// Math.Min clamps the position to the sheet count, so Worksheets[] is never
					// indexed past the end.
					workbook.Worksheets[workbook.Worksheets.Count].Copy(After: activeWorkbook.Worksheets[Math.Min(activeWorkbook.Worksheets.Count, num3)]);
					Excel.Worksheet worksheet2 = (Excel.Worksheet)activeWorkbook.Worksheets[Math.Min(activeWorkbook.Worksheets.Count, num3 + 1)];
					if (worksheet2.Name != text)
					{
						worksheet2.Name = text;
					}
					Excel.Range folder = null;
					Velnera.Common.DTO.ProjectTreeDTO project = null;
					AddFolder(text, activeWorkbook, sheet, (Excel.Range)sheet.Rows[num + num4], null, isCopyPaste: true, out folder, out project);
					((Excel.Range)folder.Cells[1, ProjectColumn.totalpriceColumn]).Formula = ((Excel.Range)item.range.Cells[1, ProjectColumn.totalpriceColumn]).Formula;
					((Excel.Range)folder.Cells[1, ProjectColumn.costpriceColumn]).Formula = ((Excel.Range)item.range.Cells[1, ProjectColumn.costpriceColumn]).Formula;
					for (var i = 1; i < sheet.UsedRange.Column + sheet.UsedRange.Columns.Count; i++)
					{
						object value = ((Excel.Range)folder.Cells[1, i]).Formula;
						// Only cross-sheet formulas (those containing "!") are rewritten.
						// "=ROW()-ROW(" numbering formulas are left as they are.
						if (value != null && value.ToString().IndexOf("=") > -1 && value.ToString().IndexOf("=ROW()-ROW(") < 0 && value.ToString().IndexOf("!") > -1)
						{
							object formula = ((Excel.Range)item.range.Cells[1, i]).Formula;
							if (formula != null)
							{
								((Excel.Range)folder.Cells[1, i]).Formula = formula.ToString().Replace("=" + item.sheet.Name + "!", "='" + text + "'!").Replace("='" + item.sheet.Name + "'!", "='" + text + "'!")
									.Replace("," + item.sheet.Name + "!", ",'" + text + "'!")
									.Replace(",'" + item.sheet.Name + "'!", ",'" + text + "'!");
							}
						}
					}
					Excel.Range usedRange = worksheet2.UsedRange;
					string oldValue = "[";
					// Formulas that still point at the source workbook's project sheet, written
					// with either the bare file name or the full path, are redirected to the
					// active sheet.
					ReplaceTemplateFileNameFromFormula(usedRange, oldValue + Path.GetFileName(((Excel.Workbook)item.sheet.Parent).FullName) + "]" + projectSheet.Name, sheet.Name);
					Excel.Range usedRange2 = worksheet2.UsedRange;
					string oldValue2 = "[";
					ReplaceTemplateFileNameFromFormula(usedRange2, oldValue2 + ((Excel.Workbook)item.sheet.Parent).FullName + "]" + projectSheet.Name, sheet.Name);
					var sCMID = CommonClass.GetSCMID(item.sheet);
					var oldFolder = scmData.Folders[sCMID];
					var newFolder = CommonClass.NameFolder(worksheet2, project.F_ProjectTree_ID, scmData2, oldFolder.Table_Start, oldFolder.Table_End, oldFolder.Data_Start, oldFolder.Data_End, oldFolder.Reserve_End);
					scmData2.AddFolder(newFolder);
					for (var k = 0; k < oldFolder.Cabinets.Count; k++)
					{
						var oldCabinets = oldFolder.Cabinets[k];
						// Each item group gets a fresh GUID, so the pasted groups never share
						// range names with their source.
						string sCMID2 = Guid.NewGuid().ToString();
						var newCabinets = CommonClass.NameCabinet(newFolder, sCMID2, oldCabinets.Table_Start, oldCabinets.Table_End, oldCabinets.Data_Start, oldCabinets.Data_End, oldCabinets.Reserve_End);
						newFolder.AddCabinet(newCabinets);
						worksheet2.Hyperlinks.Add(worksheet2.Cells[newFolder.Data_Start + k, 1], "", SubAddress: CommonClass.GetRangeName(sCMID2, CommonClass.RangeNameType.cabinetTable));
						// Progress runs from about 0 to 20 per group. It is only called when the
						// group count is non-zero, because the loop body does not run otherwise.
						ConfigCache._ExcelHelper.SetStatusProgress((k + 1) * 20 / oldFolder.Cabinets.Count);
					}
					worksheet2.CustomProperties.Add("SCMID", project.F_ProjectTree_ID);
					num4++;
					num3++;
				}
			}
			catch
			{
			}
			finally
			{
				// The scratch workbook is closed without saving even if a step above throws.
				workbook.Close(false);
			}
			SetExcelStatusBarText();
			IsUpdataBackground = false;
			_buttonControl2.SetButtonEnabled(Globals.ThisAddIn.Application.ActiveSheet, (Excel.Range)Globals.ThisAddIn.Application.Selection);
		}
	}
}
