/*
 * Repairs a project workbook in several stages. It resets state and entry mode, attempts a save,
 * then deletes trailing empty columns beyond the standard cabinet columns on every sheet. Next it
 * opens a new numbered copy of an embedded template, or a blank workbook, beside the original and
 * deletes any old log. It hands the original, the copy and an opened template to
 * RepairProjectSheet. It then shows the log in Notepad or a completion message, and always closes
 * the progress form and template.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using log4net;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Components;
using ExcelAddIn4Scm.Components.OtherUserControl;

namespace ExcelAddIn4Scm.Common
{
	public partial class Repair:IDisposable
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(Repair));

		/// <summary>
		/// 不需要修复的区域
		/// </summary>
		private List<int> _noRepairLine = null;


		/// <summary>
		/// 整理柜体数量
		/// </summary>
		private int _cabCount;

		/// <summary>
		/// 整理柜体数量2
		/// </summary>
		private int _cabCount2;

		/// <summary>
		/// 日志路径
		/// </summary>
		private string _logPath = null;

		/// <summary>
		/// 系数法
		/// </summary>
		private bool _xishufa = false;

		/// <summary>
		/// 去辅料系数
		/// </summary>
		private bool _qufeixishu = false;

		/// <summary>
		/// 错行
		/// </summary>
		private bool _cuohang = false;
      
		/// <summary>
		/// 修复进度条
		/// </summary>
		private progressBarForm _progressBarForm = null;

		/// <summary>
		/// Releases no fields; it only forces a garbage collection.
		/// </summary>
		public void Dispose() {
			GC.Collect();
		}

		/// <summary>
		/// Stores ranges as flat start/end pairs. A range starting at most one past the last end is
		/// merged by overwriting that end: with [3,5], (6,9) gives [3,9] while (8,10) gives
		/// [3,5,8,10]. The list must be created before the first call.
		/// </summary>
		private void AddNoRepairLine(int start, int end) {

            if (_noRepairLine.Count == 0) {

                _noRepairLine.Add(start);
                _noRepairLine.Add(end);
                return;
            }

            if (start > (int)_noRepairLine[_noRepairLine.Count - 1] + 1) {

                _noRepairLine.Add(start);
                _noRepairLine.Add(end);
                return;
            }
            _noRepairLine[_noRepairLine.Count - 1] = end;
        }

		/// <summary>
		/// Opens, appends one line and closes on every call; any I/O error is swallowed so logging
		/// never stops a repair.
		/// </summary>
		private void writeLog(string str) {

			System.IO.StreamWriter w = null;
			try {
				w = new System.IO.StreamWriter(_logPath, true);
				w.WriteLine(str);
				w.Flush();

			} catch {

			} finally {

				if (w != null) {
					w.Close();
				}
			}
		}

		public void DoRepair(Excel.Workbook workbook) {

            // Flags are cleared per run so settings from an earlier repair do not carry over.
            _xishufa = false;
			_qufeixishu = false;
			_cuohang = false;
            ConfigCache._ExcelHelper.ResetEntryMode();
			// Lets pending window messages run before the long repair starts.
			System.Windows.Forms.Application.DoEvents(); 
			RibbonScm.mInstance.IsUpdataBackground = true;
			Globals.ThisAddIn.Application.StatusBar = string.Format("{0}", "修复中...");


			try {
                // A failed save is ignored and the repair continues.
                CommonClass.OtherSaveWinnerFile(workbook, null, false);

            } catch { }


            //清理空列
            foreach (Worksheet sheet in workbook.Worksheets) {

				if (sheet.UsedRange.Rows.Count > 1 && sheet.UsedRange.Columns.Count > CabinetColumn.ColumnsCount) {

                    try {
                      
                            int start = CabinetColumn.ColumnsCount + 1;
                            // Absolute index of the last used column: a used range starting at
                            // column 2 with 10 columns gives 11.
                            int end = sheet.UsedRange.Columns.Count + sheet.UsedRange.Column - 1;
                            int endY = sheet.UsedRange.Rows.Count + sheet.UsedRange.Row - 1;
                            // Every column up to the last used one is scanned. start ends up one
                            // past the last column that holds any formula or value, so columns with
                            // content are never deleted.
                            for (int i = CabinetColumn.ColumnsCount + 1; i <= end; i++) {

                                // endY is at least 2 here, so Formula returns a 1-based
                                // two-dimensional array indexed [row, 1].
                                dynamic array = sheet.Range[sheet.Cells[1, i], sheet.Cells[endY, i]].Formula;

                                for (int j = 1; j <= endY; j++) {

                                    if (array[j, 1] != null && array[j, 1].ToString().Trim() != "") {
                                        start = i + 1;
                                    }
                                }
                            }


                            if (start <= end) {
                                // Deletes all trailing empty columns in one call; a failure on one
                                // sheet is swallowed and the next sheet is still processed.
                                sheet.Range[sheet.Cells[1, start], sheet.Cells[1, end]].EntireColumn.Delete(Missing.Value);
                            }
                       
                    } catch { }

                }
			}

			_progressBarForm = new progressBarForm();
			_progressBarForm.Show();

			_progressBarForm.progressBarX1.Invoke(new EventHandler(delegate {
				_progressBarForm.progressBarX1.Value = 0;
			}));

			Excel.Workbook _targetWorkbook = null;

			try {

				Excel.Workbook sourceWorkbook = null; 


				string tempFile = PrivUtilTools.GetManifestResourceStream("空文档模板07.xlsx");

				if (File.Exists(tempFile)) {

					int i = 1;
					// Picks the first free name, e.g. Plan.xlsx gives Plan修复1.xlsx, then
					// Plan修复2.xlsx if that exists.
					string fileName = Path.Combine(Path.GetDirectoryName(workbook.FullName), string.Concat(Path.GetFileNameWithoutExtension(workbook.FullName), "修复", i, Path.GetExtension(workbook.FullName)));
					while (File.Exists(fileName)) {
						i++;
						fileName = Path.Combine(Path.GetDirectoryName(workbook.FullName), string.Concat(Path.GetFileNameWithoutExtension(workbook.FullName), "修复", i, Path.GetExtension(workbook.FullName)));
					}
					
					File.Copy(tempFile, fileName,true);
                    // Clears attributes such as read-only copied from the resource so the copy can
                    // be opened and written.
                    File.SetAttributes(fileName, FileAttributes.Normal);

                    sourceWorkbook=Globals.ThisAddIn.Application.Workbooks.Open(fileName);
                    // The log lives beside the copy with the same base name. The old one is
                    // deleted so it holds only this run; if deletion fails, writeLog appends to
                    // it.
                    _logPath = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName)+".log");
					if (File.Exists(_logPath)) {

						try {
							File.Delete(_logPath);

						} catch {
						}
					}
				} else {
					sourceWorkbook=Globals.ThisAddIn.Application.Workbooks.Add();

					// Without the template resource, the log path is derived from the new blank
					// workbook's name.
					_logPath = string.Concat(sourceWorkbook.FullName, ".log");
				}


					_targetWorkbook = RibbonScm.mInstance.OpenTemplate(true);
                    RepairProjectSheet(workbook, sourceWorkbook, _targetWorkbook); 

					//尝试关闭进度条
					if (_progressBarForm != null && _progressBarForm.Visible) {
						_progressBarForm.Close();
					}
					
					

					// An existing log means writeLog recorded something this run. If Notepad
					// cannot start, the plain completion message is shown instead.
					if (File.Exists(_logPath)) {

						try {

							ProcessStartInfo startInfo = new ProcessStartInfo();
							// Disposing the Process object only frees its handle; Notepad keeps
							// running.
							using (Process p = new Process()) {
								startInfo.FileName = "notepad";
								startInfo.Arguments = string.Concat("\"", _logPath, "\"");
								p.StartInfo = startInfo;
								p.Start();
							}
						} catch {
							MessageBox.Show("项目文件修复完成！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					} else {
						MessageBox.Show("项目文件修复完成！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}

               
			} catch (Exception ex) {

				// Any error is logged and shown as a warning; the finally block still closes the
				// template.
				log.Error(ex);
				PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, ex.Message);

			} finally {


				//尝试关闭进度条
				if (_progressBarForm != null && _progressBarForm.Visible) {
					_progressBarForm.Close();
				}

				// Runs on success and failure alike, so the template is closed and the
				// background-update flag is cleared.
				RibbonScm.CloseTemplate(_targetWorkbook);
				RibbonScm.mInstance.IsUpdataBackground = false;
				//刷新
				RibbonScm.mInstance.SetExcelStatusBarText();
			}
		}
	}
}
