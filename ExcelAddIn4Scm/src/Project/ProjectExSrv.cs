/*
 * Moves project header data between a DataSet, two DTOs and Excel worksheets, and collects
 * reserved-row blocks from a workbook. Insert and Update copy ProjectExDTO fields into the
 * T_ProjectEx table. ProjectReplaceString fills bracketed placeholder tokens in a template range
 * and records the address of each filled cell in the DTO's *_Cell fields. UpdateFromWorksheet
 * reads values back from the addresses held in those *_Cell fields. GetAdditionInfo and
 * GetAdditionSumInfo use the reserve row bounds from SCMData to read the project sheet and every
 * sheet with an SCM id, producing a T_ProjectTree table and a per-sheet quantity dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Excel = Microsoft.Office.Interop.Excel;
using Velnera.Common.DTO;
using ExcelAddIn4Scm.Common;
using ExcelAddIn4Scm.Components;
using System.Linq.Expressions;

namespace ExcelAddIn4Scm.Project
{
	/// <summary>
	/// Stateless static helpers: every method works only on its arguments, so calls share no state
	/// here and can be made in any order the caller's data allows.
	/// </summary>
	public class ProjectExSrv
	{
		/// <summary>
		/// Appends one new row to the T_ProjectEx table of ds, copying the field values and the
		/// *_Cell addresses. The table must already exist in ds and have every column named below;
		/// otherwise the indexers throw.
		/// </summary>
		public static void Insert(ProjectExDTO dto, DataSet ds)
		{
			DataTable dt;
			DataRow dr;

			dt = ds.Tables["T_ProjectEx"];

			dr = dt.NewRow();
			dr["F_Description"] = dto.F_Description;
			dr["F_QuotationNumber"] = dto.F_QuotationNumber;
			dr["F_Custom_Address"] = dto.F_Custom_Address;
			dr["F_Custom_ZipCode"] = dto.F_Custom_ZipCode;
			dr["F_Custom_URL"] = dto.F_Custom_URL;
			dr["F_Custom_Email"] = dto.F_Custom_Email;
			dr["F_Quotation_Auditor"] = dto.F_Quotation_Auditor;
			dr["F_Supervisor"] = dto.F_Supervisor;
			dr["F_Project_Type"] = dto.F_Project_Type;
			dr["F_Name_Cell"] = dto.F_Name_Cell;
			dr["F_QuotationTime_Cell"] = dto.F_QuotationTime_Cell;
			dr["F_Custom_Name_Cell"] = dto.F_Custom_Name_Cell;
			dr["F_Custom_Contact_Cell"]= dto.F_Custom_Contact_Cell;
			dr["F_Custom_SellArea_Cell"] = dto.F_Custom_SellArea_Cell;
			dr["F_Custom_Fax_Cell"] = dto.F_Custom_Fax_Cell;
			dr["F_Factory_Name_Cell"] = dto.F_Factory_Name_Cell;
			dr["F_Factory_Bidder_Cell"] = dto.F_Factory_Bidder_Cell;
			dr["F_Factory_EnglishName_Cell"] = dto.F_Factory_EnglishName_Cell;
			dr["F_Factory_Contact_Cell"] = dto.F_Factory_Contact_Cell;
			dr["F_Factory_Zip_Cell"] = dto.F_Factory_Zip_Cell;
			dr["F_Factory_Fax_Cell"] = dto.F_Factory_Fax_Cell;
			dr["F_Description_Cell"] = dto.F_Description_Cell;
			dr["F_QuotationNumber_Cell"] = dto.F_QuotationNumber_Cell;
			dr["F_Custom_Address_Cell"] = dto.F_Custom_Address_Cell;
			dr["F_Custom_ZipCode_Cell"] = dto.F_Custom_ZipCode_Cell;
			dr["F_Custom_URL_Cell"] = dto.F_Custom_URL_Cell;
			dr["F_Custom_Email_Cell"] = dto.F_Custom_Email_Cell;
			dr["F_Quotation_Auditor_Cell"] = dto.F_Quotation_Auditor_Cell;
			dr["F_Supervisor_Cell"] = dto.F_Supervisor_Cell;
			dr["F_Project_Type_Cell"] = dto.F_Project_Type_Cell;
			dr["F_FeeType"] = dto.F_FeeType;
			dr["F_FeeFormula"] = dto.F_FeeFormula;
			

			// The row is attached only after every column has been set, so an exception from a
			// missing column leaves the table without a half-filled row.
			dt.Rows.Add(dr);
		}

		/// <summary>
		/// Overwrites the first row of T_ProjectEx with the same columns that Insert writes,
		/// treating the table as holding one project record. Rows after the first are never
		/// touched.
		/// </summary>
		public static void Update(ProjectExDTO dto, DataSet ds)
		{
			DataTable dt;
			DataRow dr;

			dt = ds.Tables["T_ProjectEx"];

			// On an empty table nothing happens and no row is created, so the caller needs Insert
			// for a first save.
			if (dt.Rows.Count > 0)
			{
				dr = dt.Rows[0];
				dr["F_Description"] = dto.F_Description;
				dr["F_QuotationNumber"] = dto.F_QuotationNumber;
				dr["F_Custom_Address"] = dto.F_Custom_Address;
				dr["F_Custom_ZipCode"] = dto.F_Custom_ZipCode;
				dr["F_Custom_URL"] = dto.F_Custom_URL;
				dr["F_Custom_Email"] = dto.F_Custom_Email;
				dr["F_Quotation_Auditor"] = dto.F_Quotation_Auditor;
				dr["F_Supervisor"] = dto.F_Supervisor;
				dr["F_Project_Type"] = dto.F_Project_Type;
				dr["F_Name_Cell"] = dto.F_Name_Cell;
				dr["F_QuotationTime_Cell"] = dto.F_QuotationTime_Cell;
				dr["F_Custom_Name_Cell"] = dto.F_Custom_Name_Cell;
				dr["F_Custom_Contact_Cell"] = dto.F_Custom_Contact_Cell;
				dr["F_Custom_SellArea_Cell"] = dto.F_Custom_SellArea_Cell;
				dr["F_Custom_Fax_Cell"] = dto.F_Custom_Fax_Cell;
				dr["F_Factory_Name_Cell"] = dto.F_Factory_Name_Cell;
				dr["F_Factory_Bidder_Cell"] = dto.F_Factory_Bidder_Cell;
				dr["F_Factory_EnglishName_Cell"] = dto.F_Factory_EnglishName_Cell;
				dr["F_Factory_Contact_Cell"] = dto.F_Factory_Contact_Cell;
				dr["F_Factory_Zip_Cell"] = dto.F_Factory_Zip_Cell;
				dr["F_Factory_Fax_Cell"] = dto.F_Factory_Fax_Cell;
				dr["F_Description_Cell"] = dto.F_Description_Cell;
				dr["F_QuotationNumber_Cell"] = dto.F_QuotationNumber_Cell;
				dr["F_Custom_Address_Cell"] = dto.F_Custom_Address_Cell;
				dr["F_Custom_ZipCode_Cell"] = dto.F_Custom_ZipCode_Cell;
				dr["F_Custom_URL_Cell"] = dto.F_Custom_URL_Cell;
				dr["F_Custom_Email_Cell"] = dto.F_Custom_Email_Cell;
				dr["F_Quotation_Auditor_Cell"] = dto.F_Quotation_Auditor_Cell;
				dr["F_Supervisor_Cell"] = dto.F_Supervisor_Cell;
				dr["F_Project_Type_Cell"] = dto.F_Project_Type_Cell;
				dr["F_FeeType"] = dto.F_FeeType;
				dr["F_FeeFormula"] = dto.F_FeeFormula;
			}
		}
		
		/// <summary>
		/// Refreshes both DTOs from the cells whose addresses are stored in projectExDTO's *_Cell
		/// fields. Returns true only when the project name, bidder or quotation number changed; the
		/// other fields are updated but never affect the result. A null sheet returns false and
		/// leaves both DTOs untouched.
		/// </summary>
		public static bool UpdateFromWorksheet(ProjectInfoDTO projectInfoDTO, ProjectExDTO projectExDTO, Excel.Worksheet Sh)
		{
			
			if (Sh == null)
			{
				return false;
			}

			bool retVal = false;

			// Snapshots the three tracked values before any read, so the comparison below can
			// detect a change made by the calls that follow.
			String Project_Name_bak = projectInfoDTO.F_Name;
			String Factory_Bidder_bak = projectInfoDTO.F_Factory_Bidder;
			String F_QuotationNumber_bak = projectExDTO.F_QuotationNumber;

			// Value2 of the used range is read once as a 1-based array and handed to every helper
			// call, instead of reading cells one by one. row0 and col0 are the zero-based offsets
			// of the used range's top-left cell; a used range starting at C5 gives 4 and 2.
			var usedRangeValues = (object[,])Sh.UsedRange.Value2;
			var row0 = Sh.UsedRange.Row - 1;
			var col0 = Sh.UsedRange.Column - 1;

			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Name_Cell, ref  projectInfoDTO.F_Name, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Factory_Bidder_Cell, ref  projectInfoDTO.F_Factory_Bidder, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_QuotationNumber_Cell, ref projectExDTO.F_QuotationNumber, usedRangeValues, row0, col0);

			// String != compares text values, so an identical value read back does not count as a
			// change.
			if (Project_Name_bak != projectInfoDTO.F_Name || Factory_Bidder_bak != projectInfoDTO.F_Factory_Bidder
				|| F_QuotationNumber_bak != projectExDTO.F_QuotationNumber)
			{
				retVal = true;
			}

			// These fields are refreshed on every call but play no part in the return value.
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_QuotationTime_Cell, ref projectInfoDTO.F_QuotationTime, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Custom_Name_Cell, ref projectInfoDTO.F_Custom_Name, usedRangeValues, row0, col0);

			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Custom_Contact_Cell, ref projectInfoDTO.F_Custom_Contact, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Custom_SellArea_Cell, ref projectInfoDTO.F_Custom_SellArea, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Custom_Fax_Cell, ref projectInfoDTO.F_Custom_Fax, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Factory_Name_Cell, ref projectInfoDTO.F_Factory_Name, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Factory_EnglishName_Cell, ref projectInfoDTO.F_Factory_EnglishName, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Factory_Contact_Cell, ref projectInfoDTO.F_Factory_Contact, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Factory_Fax_Cell, ref projectInfoDTO.F_Factory_Fax, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Description_Cell, ref projectExDTO.F_Description, usedRangeValues, row0, col0);

			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Custom_Address_Cell, ref projectExDTO.F_Custom_Address, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Custom_ZipCode_Cell, ref projectExDTO.F_Custom_ZipCode, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Custom_URL_Cell, ref projectExDTO.F_Custom_URL, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Custom_Email_Cell, ref projectExDTO.F_Custom_Email, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Quotation_Auditor_Cell, ref projectExDTO.F_Quotation_Auditor, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Supervisor_Cell, ref projectExDTO.F_Supervisor, usedRangeValues, row0, col0);
			CommonHelper.GetWorksheetCellValue(Sh, projectExDTO.F_Project_Type_Cell, ref projectExDTO.F_Project_Type, usedRangeValues, row0, col0);
			

			return retVal;
		}

		/// <summary>
		/// Scans column 2 of the range for placeholder tokens and replaces each one with the
		/// matching DTO value. The range's own Address for that cell goes into projectExDTO's
		/// *_Cell fields so that UpdateFromWorksheet can read it back. The range needs at least two
		/// columns, and column 1 is never inspected or changed.
		/// </summary>
		public static void ProjectReplaceString(Excel.Range range, ProjectInfoDTO dto, ProjectExDTO projectExDTO)
		{
			// Formula of a multi-cell range comes back as a 1-based array, so the loop starts at 1
			// and GetUpperBound(0) equals the row count; a five-row range gives i from 1 to 5.
			var formulaArray = (object[,])range.Formula;
			
			for(int i = 1; i <= formulaArray.GetUpperBound(0); i++)
			{
                if (null != formulaArray[i, 2])
				{
                    // A cell matches only when its whole text, after trimming, equals a token:
                    // padded spaces are ignored, but a token inside longer text is left as it is.
                    switch (formulaArray[i, 2].ToString().Trim())
					{
					case "[工程名称]":
					case "[项目名称]":
						formulaArray[i, 2] = dto.F_Name;
						// Address with default arguments gives an absolute A1 reference such as
						// $B$3. If a token appears in several rows, the last row wins, because
						// each match overwrites the stored address.
						projectExDTO.F_Name_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						// continue ends this row and moves to the next one; it has the same effect
						// as break here because the switch is the last statement in the loop.
						continue;
					case "[描述]":
                            
						formulaArray[i, 2] = projectExDTO.F_Description;
						projectExDTO.F_Description_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					// Both of these tokens and the two tokens further down feed F_QuotationNumber
					// and F_QuotationNumber_Cell, so whichever of them appears lowest in the range
					// decides the stored address.
					case "[报价序号]":
					case "[客户参考号]":
						formulaArray[i, 2] = projectExDTO.F_QuotationNumber;
						projectExDTO.F_QuotationNumber_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[报价日期]":
                        // Writes the date as text in year.month.day form with zero-padded month
                        // and day, not as an Excel date value.
                        formulaArray[i, 2] = dto.F_QuotationTime.ToString("yyyy.MM.dd");
						projectExDTO.F_QuotationTime_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[客户名称]":
						formulaArray[i, 2] = dto.F_Custom_Name;
						projectExDTO.F_Custom_Name_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[客户联系人]":
						formulaArray[i, 2] = dto.F_Custom_Contact;
						projectExDTO.F_Custom_Contact_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[客户销售地区]":
						formulaArray[i, 2] = dto.F_Custom_SellArea;
						projectExDTO.F_Custom_SellArea_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[客户电话传真]":
						formulaArray[i, 2] = dto.F_Custom_Fax;
						projectExDTO.F_Custom_Fax_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[客户地址]":
						formulaArray[i, 2] = projectExDTO.F_Custom_Address;
						projectExDTO.F_Custom_Address_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[客户邮编]":
						formulaArray[i, 2] = projectExDTO.F_Custom_ZipCode;
						projectExDTO.F_Custom_ZipCode_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[客户网址]":
						formulaArray[i, 2] = projectExDTO.F_Custom_URL;
						projectExDTO.F_Custom_URL_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[客户email]":
						formulaArray[i, 2] = projectExDTO.F_Custom_Email;
						projectExDTO.F_Custom_Email_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[成套厂家名称]":
					case "[公司名称]":
						formulaArray[i, 2] = dto.F_Factory_Name;
						projectExDTO.F_Factory_Name_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[成套厂家英文名称]":
						formulaArray[i, 2] = dto.F_Factory_EnglishName;
						projectExDTO.F_Factory_EnglishName_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[报价人]":
						formulaArray[i, 2] = dto.F_Factory_Bidder;
						projectExDTO.F_Factory_Bidder_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[成套厂家联系人]":
						formulaArray[i, 2] = dto.F_Factory_Contact;
						projectExDTO.F_Factory_Contact_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[成套厂家联系电话]":
						formulaArray[i, 2] = dto.F_Factory_Fax;
						projectExDTO.F_Factory_Fax_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[报价审核人]":
						formulaArray[i, 2] = projectExDTO.F_Quotation_Auditor;
						projectExDTO.F_Quotation_Auditor_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					// This token and the one further down share F_Supervisor_Cell. The same
					// sharing applies to the two sell-area tokens.
					case "[项目负责人]":
						formulaArray[i, 2] = projectExDTO.F_Supervisor;
						projectExDTO.F_Supervisor_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[工程类别]":
					case "[工程属性]":
						formulaArray[i, 2] = projectExDTO.F_Project_Type;
						projectExDTO.F_Project_Type_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
                            
						continue;
					case "[项目编号]":
					case "[报价单号]":
						formulaArray[i, 2] = projectExDTO.F_QuotationNumber;
						projectExDTO.F_QuotationNumber_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
						continue;
					case "[工程备注]":
						// F_Project_Remark_Cell is set here, but neither Insert nor Update stores
						// it in the table.
						formulaArray[i, 2] = dto.F_Project_Remark;
						projectExDTO.F_Project_Remark_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
						continue;
					case "[工程负责人]":
						formulaArray[i, 2] = projectExDTO.F_Supervisor;
						projectExDTO.F_Supervisor_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
						continue;
					case "[销售地区]":
						formulaArray[i, 2] = dto.F_Custom_SellArea;
						projectExDTO.F_Custom_SellArea_Cell = ((Excel.Range)range.Cells[i, 2]).Address;
						continue;
					}
				}
			}

			// The whole array is written back in one assignment. Unmatched cells get back the
			// formulas read from them, so their contents stay as they were.
			range.Formula = formulaArray;
		}

		/// <summary>
		/// Builds a new DataSet holding a single T_ProjectTree table. Rows come from the project
		/// sheet's reserve block and from each SCM-tagged sheet's reserve block, and each sheet
		/// block is followed by a total row. When there is no project sheet or it has no project
		/// id, the table is returned empty.
		/// </summary>
		public static DataSet GetAdditionInfo(Excel.Workbook workbook)
		{
			DataSet ds;
			DataTable dt;
			DataRow dr;
			Excel.Worksheet projectSheet;
			string projectid;
			string sheetScmid;
			Dictionary<string, Folder> folders;
			Folder folder;
			int reserveStart;
			int reserveEnd;
			// Sets how many columns, counted from column 1, the project reserve block read below
			// covers.
			var columnsCount = ProjectColumn.ColumnsCount;

			ds = new DataSet();
			dt = new DataTable("T_ProjectTree");
			dt.Columns.Add("F_ProjectTree_ID", typeof(String));
			dt.Columns.Add("F_Name", typeof(String));
			dt.Columns.Add("F_ParentID", typeof(String));
			dt.Columns.Add("F_isShow", typeof(int));
			dt.Columns.Add("F_Name_PinYin", typeof(String));
			dt.Columns.Add("F_OrderID", typeof(int));
			dt.Columns.Add("F_Price", typeof(Double));
			dt.Columns.Add("F_TotalPrice", typeof(Double));
			dt.Columns.Add("F_Model", typeof(String));
			dt.Columns.Add("F_Number", typeof(int));
			dt.Columns.Add("F_Remark", typeof(String));
			dt.Columns.Add("F_Style", typeof(int));
			dt.Columns.Add("F_XH", typeof(int));
			dt.Columns.Add("F_Name2", typeof(String));
			dt.Columns.Add("F_Size", typeof(String));
			dt.Columns.Add("F_Unit", typeof(String));
			dt.Columns.Add("F_Price2", typeof(Double));

			ds.Tables.Add(dt);

			// SCMData supplies the project reserve bounds and the Folders dictionary, which holds
			// the reserve bounds for each sheet.
			var scmData = SCMData.GetSCMDATA(workbook);

			projectSheet = CommonClass.GetProjectSheet(workbook);
			projectid = CommonClass.GetSCMPROJECTID(projectSheet);

			if ((projectSheet != null) && (!string.IsNullOrEmpty(projectid)))
			{
				// A Reserve_Start of zero or less means the project sheet has no reserve block to
				// copy.
				if (scmData.Reserve_Start > 0)
				{

					// One Value2 read of the block. Array row i maps to sheet row Reserve_Start +
					// i - 1; with Reserve_Start 10 and Reserve_End 12, i runs 1 to 3 over sheet
					// rows 10 to 12.
					var reserveValues = (object[,])projectSheet.Range[projectSheet.Cells[scmData.Reserve_Start, 1],
						projectSheet.Cells[scmData.Reserve_End, columnsCount]].Value2;

					for (int i = 1; i <= scmData.Reserve_End - scmData.Reserve_Start + 1; i++)
					{
						dr = dt.NewRow();

						// Each row gets a fresh GUID. The Guid constructor throws a
						// FormatException unless projectid is in GUID format.
						dr["F_ProjectTree_ID"] = System.Guid.NewGuid();
						dr["F_Name"] = reserveValues[i, ProjectColumn.nameColumn] != null ? reserveValues[i, ProjectColumn.nameColumn].ToString() : "";
						dr["F_ParentID"] = new System.Guid(projectid);
						dr["F_isShow"] = true;
						dr["F_Name_PinYin"] = "";
						dr["F_OrderID"] = i;
						
						double p = 0;
						// The total-price column fills both F_Price and F_TotalPrice. TryParse
						// leaves 0 for empty or non-numeric text, so such cells count as zero.
						var p_string = reserveValues[i, ProjectColumn.totalpriceColumn] != null ? reserveValues[i, ProjectColumn.totalpriceColumn].ToString() : "";
						double.TryParse(p_string, out p);
						dr["F_Price"] = p;
						dr["F_TotalPrice"] = p;
						dr["F_Model"] = "";
						dr["F_Number"] = 1;
						dr["F_Remark"] = "";
						dr["F_Style"] = (int)CabinetStyle.加工件;
						dr["F_XH"] = (int)CabinetStyle.主件;
						dr["F_Name2"] = "";
						dr["F_Size"] = "";
						dr["F_Unit"] = "";
						p = 0;
						// The cost-price column goes into F_Price2 and is parsed the same way.
						p_string = reserveValues[i, ProjectColumn.costpriceColumn] != null ? reserveValues[i, ProjectColumn.costpriceColumn].ToString() : "";
						double.TryParse(p_string, out p);
						dr["F_Price2"] = p;

						dt.Rows.Add(dr);
					}
				}
                
                
				// Sheets whose SCM id is empty are skipped. Every sheet that does have an id must
				// have an entry in Folders, because the indexer throws KeyNotFoundException for an
				// unknown key.
				foreach (Excel.Worksheet sheet in workbook.Worksheets)
				{
					sheetScmid = CommonClass.GetSCMID(sheet);

					if (!string.IsNullOrEmpty(sheetScmid))
					{
						folders = scmData.Folders;
						folder = folders[sheetScmid];
						reserveStart = folder.Reserve_Start;
						reserveEnd = folder.Reserve_End;

						if (reserveStart > 0)
						{
							// Unlike the project block, these cells are read one at a time, and
							// F_OrderID restarts at 1 within each sheet's block.
							for (int i = reserveStart; i <= reserveEnd; i++)
							{
								dr = dt.NewRow();

								dr["F_ProjectTree_ID"] = System.Guid.NewGuid();

								// Value is a dynamic COM value; a blank cell becomes an empty
								// string, and any other value is stored in the string column as
								// returned.
								dr["F_Name"] = sheet.Cells[i, FolderColumn.nameColumn] == null || sheet.Cells[i, FolderColumn.nameColumn].Value == null ? "" : sheet.Cells[i, FolderColumn.nameColumn].Value;
								dr["F_ParentID"] = new System.Guid(sheetScmid);
								dr["F_isShow"] = true;
								dr["F_Name_PinYin"] = "";
								dr["F_OrderID"] = i - reserveStart + 1;

								dr["F_Name2"] = sheet.Cells[i, FolderColumn.name2Column] == null || sheet.Cells[i, FolderColumn.name2Column].Value == null ? "" : sheet.Cells[i, FolderColumn.name2Column].Value;
								dr["F_Model"] = sheet.Cells[i, FolderColumn.modelColumn] == null || sheet.Cells[i, FolderColumn.modelColumn].Value == null ? "" : sheet.Cells[i, FolderColumn.modelColumn].Value;
								dr["F_Remark"] = sheet.Cells[i, FolderColumn.remarkColumn] == null || sheet.Cells[i, FolderColumn.remarkColumn].Value == null ? "" : sheet.Cells[i, FolderColumn.remarkColumn].Value;
								dr["F_Unit"] = sheet.Cells[i, FolderColumn.unitColumn] == null || sheet.Cells[i, FolderColumn.unitColumn].Value == null ? "" : sheet.Cells[i, FolderColumn.unitColumn].Value;
								// Quantity stays 1 when the column is not configured or the cell
								// is blank. If TryParse fails it sets quantity to 0, so text such
								// as abc gives 0 and not 1.
								int quantity = 1;
								if (FolderColumn.numColumn > 0 && sheet.Cells[i, FolderColumn.numColumn] != null && sheet.Cells[i, FolderColumn.numColumn].Value != null)
								{
									int.TryParse(sheet.Cells[i, FolderColumn.numColumn].Value.ToString(), out quantity);
								}
								dr["F_Number"] = quantity;

								double price = 0;
								if (FolderColumn.priceColumn > 0 && sheet.Cells[i, FolderColumn.priceColumn] != null && sheet.Cells[i, FolderColumn.priceColumn].Value != null)
								{
									double.TryParse(sheet.Cells[i, FolderColumn.priceColumn].Value.ToString(), out price);
								}
								dr["F_Price"] = price;

								// The total price is taken from the column right after
								// priceColumn, but only when priceColumn is greater than zero.
								double totalPrice = 0;
								if (FolderColumn.priceColumn > 0 && sheet.Cells[i, FolderColumn.priceColumn] != null && sheet.Cells[i, (FolderColumn.priceColumn+1)].Value != null)
								{
									double.TryParse(sheet.Cells[i, (FolderColumn.priceColumn + 1)].Value.ToString(), out totalPrice);
								}
								dr["F_TotalPrice"] = totalPrice;

								double price2 = 0;
								if (FolderColumn.price2Column > 0 && sheet.Cells[i, FolderColumn.price2Column] != null && sheet.Cells[i, FolderColumn.price2Column].Value != null)
								{
									double.TryParse(sheet.Cells[i, FolderColumn.price2Column].Value.ToString(), out price2);
								}
								dr["F_Price2"] = price2;

								dr["F_Style"] = (int)CabinetStyle.加工件;
								dr["F_XH"] = (int)CabinetStyle.主件;
								dr["F_Size"] = "";
								dt.Rows.Add(dr);
							}

							//添加合计
							dr = dt.NewRow();

							// One total row per sheet block, ordered just after the last item: a
							// block from row 5 to row 8 gives items 1 to 4 and a total at 5.
							dr["F_ProjectTree_ID"] = System.Guid.NewGuid();
							dr["F_Name"] = "合计";
							dr["F_ParentID"] = new System.Guid(sheetScmid);
							dr["F_isShow"] = true;
							dr["F_Name_PinYin"] = "";
							dr["F_OrderID"] = reserveEnd - reserveStart + 2;
							dr["F_Name2"] = "";
							dr["F_Model"] = "";
							dr["F_Remark"] = "";
							dr["F_Unit"] = "";
							// The total quantity is read from the row above the block and defaults
							// to 1. The total price and cost price are read from the row below the
							// block.
							int sumNum = 1;
							if (FolderColumn.numColumn > 0 && sheet.Cells[reserveStart - 1, FolderColumn.numColumn] != null && sheet.Cells[reserveStart - 1, FolderColumn.numColumn].Value != null)
							{
								int.TryParse(sheet.Cells[reserveStart - 1, FolderColumn.numColumn].Value.ToString(), out sumNum);
							}
							dr["F_Number"] = sumNum;

							// A total row has no unit price; only its summed columns are filled.
							dr["F_Price"] = 0;

							double sumTotalPrice = 0;
							if (FolderColumn.priceColumn > 0 && sheet.Cells[reserveEnd + 1, FolderColumn.priceColumn] != null && sheet.Cells[reserveEnd + 1, (FolderColumn.priceColumn + 1)].Value != null)
							{
								double.TryParse(sheet.Cells[reserveEnd + 1, (FolderColumn.priceColumn + 1)].Value.ToString(), out sumTotalPrice);
							}
							dr["F_TotalPrice"] = sumTotalPrice;

							double sumPrice2 = 0;
							if (FolderColumn.price2Column > 0 && sheet.Cells[reserveEnd + 1, FolderColumn.price2Column] != null && sheet.Cells[reserveEnd + 1, FolderColumn.price2Column].Value != null)
							{
								double.TryParse(sheet.Cells[reserveEnd + 1, FolderColumn.price2Column].Value.ToString(), out sumPrice2);
							}
							dr["F_Price2"] = sumPrice2;

							dr["F_Style"] = (int)CabinetStyle.加工件;
							dr["F_XH"] = (int)CabinetStyle.主件;
							dr["F_Size"] = "";
							dt.Rows.Add(dr);
						}
					}
				}
			}

			return ds;
		}

		/// <summary>
		/// Maps each SCM-tagged sheet's id to a quantity read from the top row of its folder's
		/// named reserve range. Here the quantity defaults to 0, while GetAdditionInfo defaults its
		/// quantities to 1.
		/// </summary>
		public static Dictionary<string, int> GetAdditionSumInfo(Excel.Workbook workbook)
		{
            var dict = new Dictionary<string, int>();
			var scmData = SCMData.GetSCMDATA(workbook);
            foreach (Excel.Worksheet sheet in workbook.Worksheets)
            {
                var sheetScmid = CommonClass.GetSCMID(sheet);

                if (!string.IsNullOrEmpty(sheetScmid))
                {
                    var folders = scmData.Folders;
                    var folder = folders[sheetScmid];
                    if (folder.Reserve_Start > 0)
                    {
                        // RefersToRange.Value2 gives a 1-based array relative to the named range,
                        // so cellData[1, numColumn] is the range's top row at that column offset
                        // within the range.
                        var cellData = (object[,])folder.ReserveName.RefersToRange.Value2;
                        int quantity = 0;
                        if (cellData[1, FolderColumn.numColumn] != null)
                        {
                            int.TryParse(cellData[1, FolderColumn.numColumn].ToString(), out quantity);
                        }

                        // If two sheets carry the same SCM id, the first sheet's quantity is kept
                        // and the later one is ignored.
                        if (!dict.ContainsKey(sheetScmid))
                        {
                            dict.Add(sheetScmid, quantity);
                        }
                    }
                }
            }

		    return dict;
		}
	}
}
