/*
 * Pastes copied category sheets into the active workbook and links each one to a new category row
 * on the active sheet. Each entry in CopyFolderList gets a unique sheet name and is copied through
 * a temporary workbook whose defined names are cleared. The copy is placed after the selected
 * category position, AddFolder creates its row, and cross-sheet formulas in that row are rewritten
 * to the new name. A folder with fresh cabinet ids, using the source workbook's SCMData layout, is
 * then registered in the target SCMData.
 */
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
		public void buttonPasteFolder_Click(IRibbonControl ribbonControl)
		{
			// A call from the ribbon (non-null control) that fails the button check shows a
			// warning and pastes nothing; a null control skips this check.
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
			int pasteRow = ((Excel.Range)Globals.ThisAddIn.Application.Selection).Row;
			int row = 0;
			int copiedRowCount = 0;
			// After the loop, row holds the top row of the last range, while copiedRowCount sums
			// the rows of every range.
			foreach (Excel.Range copiedFolder in CopiedFolders)
			{
				row = copiedFolder.Row;
				copiedRowCount += copiedFolder.Rows.Count;
			}
			ConfigCache._ExcelHelper.SetStatusProgress(1);
			// A paste row inside the copied block moves to its last row, e.g. row 10 with 3 copied
			// rows and selection 11 gives pasteRow 12.
			if (pasteRow >= row && pasteRow < row + copiedRowCount - 1)
			{
				pasteRow = row + copiedRowCount - 1;
			}
			SCMData sourceScmData = SCMData.GetSCMDATA((Excel.Workbook)CopiedFolders[1].Worksheet.Parent);
			ConfigCache._ExcelHelper.SetStatusProgress(2);
			DataSet scmdata = CommonClass.GetSCMDATA2();
			SCMData targetScmData = SCMData.GetSCMDATA();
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
			var insertAfter = 1;
			if (targetScmData.Folders.Count > 0)
			{
				// insertAfter is the sheet position after which the next copy is placed. A selection
				// past the last category row puts it after all category sheets.
				if (pasteRow - targetScmData.Data_Start + 1 > targetScmData.Folders.Count)
				{
					insertAfter = targetScmData.Folders.Count + 1;
				}
				else
				{
					// With Data_Start 5, three folders and pasteRow 6: 6-5+1 = 2 is not above 3,
					// so insertAfter = 6-5+2 = 3.
					insertAfter = pasteRow - targetScmData.Data_Start + 2;
				}
			}
			var pastedCount = 0;
			PasteFolderOpration = true;
			IsUpdataBackground = true;
			ConfigCache._ExcelHelper.SetStatusProgress(3);
			// The temporary workbook is closed unsaved in finally, and the empty catch swallows
			// any failure, so the status bar and button state are still reset.
			Excel.Workbook workbook = Globals.ThisAddIn.Application.Workbooks.Add();
			try
			{
				foreach (CopyFolderClass item in CopyFolderList)
				{
					string newName = item.sheet.Name;
					int suffix = 1;
					// The suffix is always appended to the original name, so existing "A" and
					// "A(1)" yield "A(2)".
					while (sheetNames.Contains(newName))
					{
						newName = item.sheet.Name + "(" + suffix + ")";
						suffix++;
					}
					sheetNames.Add(newName);
					item.sheet.Copy(After: workbook.Worksheets[workbook.Worksheets.Count]);
					List<string> names = new List<string>();
					// Names are gathered before deletion so the collection is not changed while
					// enumerated; removing them keeps them out of the active workbook on the next
					// copy.
					foreach (Excel.Name name in workbook.Names)
					{
						names.Add(name.Name);
					}
					foreach (string definedName in names)
					{
						workbook.Names.Item(definedName, null, null).Delete();
					}
					// Math.Min clamps the position to the last sheet, and the copy is then read
					// back from position insertAfter + 1.
					workbook.Worksheets[workbook.Worksheets.Count].Copy(After: activeWorkbook.Worksheets[Math.Min(activeWorkbook.Worksheets.Count, insertAfter)]);
					Excel.Worksheet newSheet = (Excel.Worksheet)activeWorkbook.Worksheets[Math.Min(activeWorkbook.Worksheets.Count, insertAfter + 1)];
					if (newSheet.Name != newName)
					{
						newSheet.Name = newName;
					}
					Excel.Range folder = null;
					Velnera.Common.DTO.ProjectTreeDTO project = null;
					// Adding pastedCount places each new category row below the one pasted before
					// it.
					AddFolder(newName, activeWorkbook, sheet, (Excel.Range)sheet.Rows[pasteRow + pastedCount], null, isCopyPaste: true, out folder, out project);
					((Excel.Range)folder.Cells[1, ProjectColumn.totalpriceColumn]).Formula = ((Excel.Range)item.range.Cells[1, ProjectColumn.totalpriceColumn]).Formula;
					((Excel.Range)folder.Cells[1, ProjectColumn.costpriceColumn]).Formula = ((Excel.Range)item.range.Cells[1, ProjectColumn.costpriceColumn]).Formula;
					// Only cells whose formula after AddFolder references another sheet, excluding
					// "=ROW()-ROW(" numbering, take the source formula, with old sheet references
					// after "=" or "," (quoted or not) changed to the quoted new name.
					for (var i = 1; i < sheet.UsedRange.Column + sheet.UsedRange.Columns.Count; i++)
					{
						object value = ((Excel.Range)folder.Cells[1, i]).Formula;
						if (value != null && value.ToString().IndexOf("=") > -1 && value.ToString().IndexOf("=ROW()-ROW(") < 0 && value.ToString().IndexOf("!") > -1)
						{
							object formula = ((Excel.Range)item.range.Cells[1, i]).Formula;
							if (formula != null)
							{
								((Excel.Range)folder.Cells[1, i]).Formula = formula.ToString().Replace("=" + item.sheet.Name + "!", "='" + newName + "'!").Replace("='" + item.sheet.Name + "'!", "='" + newName + "'!")
									.Replace("," + item.sheet.Name + "!", ",'" + newName + "'!")
									.Replace(",'" + item.sheet.Name + "'!", ",'" + newName + "'!");
							}
						}
					}
					Excel.Range usedRange = newSheet.UsedRange;
					// External references to the source project sheet are replaced twice, once
					// with the bare file name and once with the full path, so both forms point at
					// the active sheet.
					ReplaceTemplateFileNameFromFormula(usedRange, "[" + Path.GetFileName(((Excel.Workbook)item.sheet.Parent).FullName) + "]" + projectSheet.Name, sheet.Name);
					Excel.Range usedRange2 = newSheet.UsedRange;
					ReplaceTemplateFileNameFromFormula(usedRange2, "[" + ((Excel.Workbook)item.sheet.Parent).FullName + "]" + projectSheet.Name, sheet.Name);
					var oldFolderId = CommonClass.GetSCMID(item.sheet);
					var oldFolder = sourceScmData.Folders[oldFolderId];
					// The new folder keeps the source folder's table, data and reserve row bounds.
					var newFolder = CommonClass.NameFolder(newSheet, project.F_ProjectTree_ID, targetScmData, oldFolder.Table_Start, oldFolder.Table_End, oldFolder.Data_Start, oldFolder.Data_End, oldFolder.Reserve_End);
					targetScmData.AddFolder(newFolder);
					for (var k = 0; k < oldFolder.Cabinets.Count; k++)
					{
						var oldCabinet = oldFolder.Cabinets[k];
						// Each cabinet gets a new GUID, and column 1 of row Data_Start + k links
						// to the range named from that id.
						string cabinetId = Guid.NewGuid().ToString();
						var newCabinet = CommonClass.NameCabinet(newFolder, cabinetId, oldCabinet.Table_Start, oldCabinet.Table_End, oldCabinet.Data_Start, oldCabinet.Data_End, oldCabinet.Reserve_End);
						newFolder.AddCabinet(newCabinet);
						newSheet.Hyperlinks.Add(newSheet.Cells[newFolder.Data_Start + k, 1], "", SubAddress: CommonClass.GetRangeName(cabinetId, CommonClass.RangeNameType.cabinetTable));
						// Progress goes from 0 to 20 per folder, e.g. 4 cabinets report 5, 10, 15,
						// 20.
						ConfigCache._ExcelHelper.SetStatusProgress((k + 1) * 20 / oldFolder.Cabinets.Count);
					}
					newSheet.CustomProperties.Add("SCMID", project.F_ProjectTree_ID);
					pastedCount++;
					// Advancing insertAfter puts the next pasted sheet right after this one.
					insertAfter++;
				}
			}
			catch
			{
			}
			finally
			{
				workbook.Close(false);
			}
			SetExcelStatusBarText();
			IsUpdataBackground = false;
			_buttonControl2.SetButtonEnabled(Globals.ThisAddIn.Application.ActiveSheet, (Excel.Range)Globals.ThisAddIn.Application.Selection);
		}
	}
}
