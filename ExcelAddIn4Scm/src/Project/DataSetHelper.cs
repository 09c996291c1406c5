/*
 * Builds and maintains the in-memory DataSet that holds a project's data: the project info,
 * extended project settings and key/value system settings tables, plus a standalone BOM table
 * layout. Init creates all three tables and Replenish adds only the ones a loaded DataSet lacks.
 * SetVersion stamps a new DataSet with the current data version. DataSetUpgrade reads that version
 * and, for data older than 1.6.0, moves layout row numbers into workbook range names before
 * rebuilding the tables into the current column layout. The T_SysSet row keyed "F_Version" is the
 * state these methods share.
 */
using System;
using System.Data;
using ExcelAddIn4Scm.Common;
using Microsoft.Office.Interop.Excel;
using DataTable = System.Data.DataTable;

namespace ExcelAddIn4Scm.Project
{
	internal class DataSetHelper
	{
		/// <summary>
		/// Version written by SetVersion and by DataSetUpgrade. It is above the 1.6.0 threshold
		/// that DataSetUpgrade checks, so data it has stamped is not upgraded a second time.
		/// </summary>
		private const string DBVer = "1.6.1";
		/// <summary>
		/// Returns a new DataSet with T_ProjectInfo, T_ProjectEx and T_SysSet, all empty. No
		/// version row is added here; SetVersion does that.
		/// </summary>
		public static DataSet Init()
		{
			DataSet dataSet = new DataSet();
			DataSetHelper.InitT_ProjectInfo(dataSet);
			DataSetHelper.InitT_ProjectEx(dataSet);
			DataSetHelper.InitT_SysSet(dataSet);
			return dataSet;
		}
		/// <summary>
		/// Adds only the tables that are missing by name. A table that exists but lacks newer
		/// columns is left as it is; DataSetUpgrade is what rebuilds column layouts.
		/// </summary>
		public static void Replenish(DataSet ds)
		{
			if (!ds.Tables.Contains("T_ProjectInfo"))
			{
				DataSetHelper.InitT_ProjectInfo(ds);
			}
			if (!ds.Tables.Contains("T_ProjectEx"))
			{
				DataSetHelper.InitT_ProjectEx(ds);
			}
			if (!ds.Tables.Contains("T_SysSet"))
			{
				DataSetHelper.InitT_SysSet(ds);
			}
		}
		/// <summary>
		/// Appends one new dtOut row per dtIn row, matching columns by name and converting where
		/// the types differ. Example: a dtIn string "12.5" going into a double column is parsed to
		/// 12.5, and a target column that dtIn lacks gets "" or 0.
		/// </summary>
		private static void FillRows(DataTable dtIn, DataTable dtOut)
		{
			foreach (DataRow dataRow in dtIn.Rows)
			{
				DataRow dataRow2 = dtOut.NewRow();
				foreach (DataColumn dataColumn in dtOut.Columns)
				{
					if (dtIn.Columns.Contains(dataColumn.ColumnName))
					{
						if (dtIn.Columns[dataColumn.ColumnName].DataType == dataColumn.DataType)
						{
							// A NaN number read from a same-typed numeric column is stored as 0
							// rather than copied.
							if ((dtIn.Columns[dataColumn.ColumnName].DataType == typeof(double) || dtIn.Columns[dataColumn.ColumnName].DataType == typeof(int)) && dataRow[dataColumn.ColumnName].ToString() == "NaN")
							{
								dataRow2[dataColumn.ColumnName] = 0;
							}
							else
							{
								dataRow2[dataColumn.ColumnName] = dataRow[dataColumn.ColumnName];
							}
						}
						else
						{
							// Types differ: string targets take the source's text, while int and
							// double targets parse it. Parse throws a FormatException on text that
							// is not a number, such as the "" that DBNull gives.
							if (dataColumn.DataType == typeof(string))
							{
								dataRow2[dataColumn.ColumnName] = dataRow[dataColumn.ColumnName].ToString();
							}
							else
							{
								if (dataColumn.DataType == typeof(int))
								{
									if (dataRow[dataColumn.ColumnName].ToString() == "NaN")
									{
										dataRow2[dataColumn.ColumnName] = 0;
									}
									else
									{
										dataRow2[dataColumn.ColumnName] = int.Parse(dataRow[dataColumn.ColumnName].ToString());
									}
								}
								else
								{
									if (dataColumn.DataType == typeof(double))
									{
										if (dataRow[dataColumn.ColumnName].ToString() == "NaN")
										{
											dataRow2[dataColumn.ColumnName] = 0;
										}
										else
										{
											dataRow2[dataColumn.ColumnName] = double.Parse(dataRow[dataColumn.ColumnName].ToString());
										}
									}
									else
									{
										// Any other target type gets the raw source value, which
										// DataRow then has to convert to the column's type.
										dataRow2[dataColumn.ColumnName] = dataRow[dataColumn.ColumnName];
									}
								}
							}
						}
					}
					else
					{
						// Column absent from dtIn: strings get "" and numbers 0. Other types keep
						// the column default, which is DBNull unless a DefaultValue is set.
						if (dataColumn.DataType == typeof(string))
						{
							dataRow2[dataColumn.ColumnName] = "";
						}
						else
						{
							if (dataColumn.DataType == typeof(int) || dataColumn.DataType == typeof(double))
							{
								dataRow2[dataColumn.ColumnName] = 0;
							}
						}
					}
				}
				dtOut.Rows.Add(dataRow2);
			}
		}
		/// <summary>
		/// Column order matters here, since DataSetUpgrade's rebuild follows this order.
		/// </summary>
		private static void InitT_ProjectInfo(DataSet ds)
		{
			DataTable dataTable = new DataTable("T_ProjectInfo");
			dataTable.Columns.Add("F_Project_ID", typeof(string));
			dataTable.Columns.Add("F_Name", typeof(string));
			dataTable.Columns.Add("F_QuotationTime", typeof(DateTime));
			dataTable.Columns.Add("F_Custom_Name", typeof(string));
			dataTable.Columns.Add("F_Custom_Contact", typeof(string));
			dataTable.Columns.Add("F_Custom_SellArea", typeof(string));
			dataTable.Columns.Add("F_Custom_Fax", typeof(string));
			dataTable.Columns.Add("F_Factory_Name", typeof(string));
			dataTable.Columns.Add("F_Factory_Bidder", typeof(string));
			dataTable.Columns.Add("F_Factory_EnglishName", typeof(string));
			dataTable.Columns.Add("F_Factory_Contact", typeof(string));
			dataTable.Columns.Add("F_Factory_Zip", typeof(string));
			dataTable.Columns.Add("F_Factory_Fax", typeof(string));
			dataTable.Columns.Add("F_Price", typeof(double));
			dataTable.Columns.Add("F_Winner_ProjectID", typeof(int));
			dataTable.Columns.Add("F_Erp_Username", typeof(string));
			dataTable.Columns.Add("F_GSDM", typeof(string));
			dataTable.Columns.Add("F_DJH", typeof(string));
			dataTable.Columns.Add("F_From", typeof(int));
			dataTable.Columns.Add("F_Project_Remark", typeof(string));
			dataTable.Columns.Add("F_DrawerCount", typeof(int));
			dataTable.Columns.Add("F_ProductCount", typeof(int));
			dataTable.Columns.Add("F_FileName", typeof(string));
			dataTable.Columns.Add("F_ProductCount2", typeof(int));
			ds.Tables.Add(dataTable);
		}
		/// <summary>
		/// Holds the project extensions plus a *_Cell column per field.
		/// </summary>
		private static void InitT_ProjectEx(DataSet ds)
		{
			DataTable dataTable = new DataTable("T_ProjectEx");
			dataTable.Columns.Add("F_Description", typeof(string));
			dataTable.Columns.Add("F_QuotationNumber", typeof(string));
			dataTable.Columns.Add("F_Custom_Address", typeof(string));
			dataTable.Columns.Add("F_Custom_ZipCode", typeof(string));
			dataTable.Columns.Add("F_Custom_URL", typeof(string));
			dataTable.Columns.Add("F_Custom_Email", typeof(string));
			dataTable.Columns.Add("F_Quotation_Auditor", typeof(string));
			dataTable.Columns.Add("F_Supervisor", typeof(string));
			dataTable.Columns.Add("F_Project_Type", typeof(string));
			dataTable.Columns.Add("F_Name_Cell", typeof(string));
			dataTable.Columns.Add("F_QuotationTime_Cell", typeof(string));
			dataTable.Columns.Add("F_Custom_Name_Cell", typeof(string));
			dataTable.Columns.Add("F_Custom_Contact_Cell", typeof(string));
			dataTable.Columns.Add("F_Custom_SellArea_Cell", typeof(string));
			dataTable.Columns.Add("F_Custom_Fax_Cell", typeof(string));
			dataTable.Columns.Add("F_Factory_Name_Cell", typeof(string));
			dataTable.Columns.Add("F_Factory_Bidder_Cell", typeof(string));
			dataTable.Columns.Add("F_Factory_EnglishName_Cell", typeof(string));
			dataTable.Columns.Add("F_Factory_Contact_Cell", typeof(string));
			dataTable.Columns.Add("F_Factory_Zip_Cell", typeof(string));
			dataTable.Columns.Add("F_Factory_Fax_Cell", typeof(string));
			dataTable.Columns.Add("F_Description_Cell", typeof(string));
			dataTable.Columns.Add("F_QuotationNumber_Cell", typeof(string));
			dataTable.Columns.Add("F_Custom_Address_Cell", typeof(string));
			dataTable.Columns.Add("F_Custom_ZipCode_Cell", typeof(string));
			dataTable.Columns.Add("F_Custom_URL_Cell", typeof(string));
			dataTable.Columns.Add("F_Custom_Email_Cell", typeof(string));
			dataTable.Columns.Add("F_Quotation_Auditor_Cell", typeof(string));
			dataTable.Columns.Add("F_Supervisor_Cell", typeof(string));
			dataTable.Columns.Add("F_Project_Type_Cell", typeof(string));
			dataTable.Columns.Add("F_FeeType", typeof(string));
			dataTable.Columns.Add("F_FeeFormula", typeof(string));
			// Read by ProjectExDTO; the layout itself is kept in the workbook's range names, so
			// these stay 0 and "".
			dataTable.Columns.Add("F_Data_Start", typeof(int)).DefaultValue = 0;
			dataTable.Columns.Add("F_Data_End", typeof(int)).DefaultValue = 0;
			dataTable.Columns.Add("F_OtherFee_Start", typeof(int)).DefaultValue = 0;
			dataTable.Columns.Add("F_OtherFee_End", typeof(int)).DefaultValue = 0;
			dataTable.Columns.Add("F_FormulaTemplate", typeof(string)).DefaultValue = "";
			ds.Tables.Add(dataTable);
		}
		/// <summary>
		/// Unlike the other Init methods, this returns an unnamed table that is not added to any
		/// DataSet; the caller owns it.
		/// </summary>
		public static DataTable InitT_BOM()
		{
			DataTable dataTable = new DataTable();
			dataTable.Columns.Add("F_BOM_ID", typeof(string));
			dataTable.Columns.Add("F_ProjectTree_ID", typeof(string));
			dataTable.Columns.Add("F_Parent_BOM_ID", typeof(string));
			dataTable.Columns.Add("F_OrderID", typeof(int));
			dataTable.Columns.Add("F_Name", typeof(string));
			dataTable.Columns.Add("F_Model", typeof(string));
			dataTable.Columns.Add("F_Unit", typeof(string));
			dataTable.Columns.Add("F_Numbers", typeof(double));
			dataTable.Columns.Add("F_TotalPrice", typeof(double));
			dataTable.Columns.Add("F_Manufacturer", typeof(string));
			dataTable.Columns.Add("F_Series", typeof(string));
			dataTable.Columns.Add("F_Marked_Price", typeof(double));
			dataTable.Columns.Add("F_Discount", typeof(double));
			dataTable.Columns.Add("F_Cost_Price", typeof(double));
			dataTable.Columns.Add("F_Quotation_Factor", typeof(double));
			dataTable.Columns.Add("F_Market_Price", typeof(double));
			dataTable.Columns.Add("T_Supplier_Discount", typeof(double));
			dataTable.Columns.Add("T_Supplier", typeof(string));
			dataTable.Columns.Add("T_DataType", typeof(int));
			dataTable.Columns.Add("T_DataSourcesType", typeof(int));
			dataTable.Columns.Add("T_DqShopping_GoodsId", typeof(string));
			dataTable.Columns.Add("F_Other_ID", typeof(string));
			dataTable.Columns.Add("F_Product_ID", typeof(string));
			dataTable.Columns.Add("F_IsSecondary", typeof(int));
			dataTable.Columns.Add("F_OrderNO", typeof(string));
			dataTable.Columns.Add("F_Manufacturer_ID", typeof(string));
			dataTable.Columns.Add("F_Category_ID", typeof(string));
			dataTable.Columns.Add("F_Remark", typeof(string));
			dataTable.Columns.Add("F_MD5", typeof(string));
			dataTable.Columns.Add("F_Last_Modify_User_Account", typeof(string));
			dataTable.Columns.Add("F_Last_Modify_Time", typeof(string));
			dataTable.Columns.Add("F_QuoteDiscount", typeof(double));
			dataTable.Columns.Add("F_Type", typeof(string));
			return dataTable;
		}
		/// <summary>
		/// Key/value settings; DataSetUpgrade and SetVersion look up the "F_Version" key here.
		/// </summary>
		private static void InitT_SysSet(DataSet ds)
		{
			DataTable dataTable = new DataTable("T_SysSet");
			dataTable.Columns.Add("F_Keyword", typeof(string));
			dataTable.Columns.Add("F_Value", typeof(string));
			ds.Tables.Add(dataTable);
		}
		/// <summary>
		/// 旧版本（1.6.0之前）的工程数据把版面行号记在T_ProjectEx和T_ProjectTreeEx中：工作簿里还没有的
		/// 项目、分类、箱柜区域名称按这些行号补上，版本号改为当前版本
		/// </summary>
		public static void DataSetUpgrade(DataSet ds, Workbook Wb)
		{
			if (!ds.Tables.Contains("T_SysSet"))
			{
				return;
			}
			DataRow[] versions = ds.Tables["T_SysSet"].Select("F_Keyword='F_Version'");
			Version version;
			// Stops when the version row is missing or unparsable, or when the version is 1.6.0 or
			// later. "1.5.9" goes on to upgrade. "1.6" also does, because a Version with no build
			// number compares below 1.6.0.
			if (versions.Length == 0 || !Version.TryParse(versions[0]["F_Value"].ToString(), out version) || version >= new Version("1.6.0"))
			{
				return;
			}
			Worksheet projectSheet = CommonClass.GetProjectSheet(Wb);
			// Names the project ranges only if the workbook has a project sheet and no projectData
			// name yet. Re-running the upgrade therefore does not redo existing names.
			if (projectSheet != null && !HasName(Wb, CommonClass.RangeNameType.projectData.ToString())
				&& ds.Tables.Contains("T_ProjectEx") && ds.Tables["T_ProjectEx"].Rows.Count > 0 && ds.Tables["T_ProjectEx"].Columns.Contains("F_Data_Start"))
			{
				// Only the first T_ProjectEx row is read. F_OtherFee_End is treated as 0 when that
				// column is absent.
				DataRow dr = ds.Tables["T_ProjectEx"].Rows[0];
				CommonClass.NameProject(projectSheet, int.Parse(dr["F_Data_Start"].ToString()), int.Parse(dr["F_Data_End"].ToString()),
					dr.Table.Columns.Contains("F_OtherFee_End") ? int.Parse(dr["F_OtherFee_End"].ToString()) : 0);
			}
			if (ds.Tables.Contains("T_ProjectTree") && ds.Tables.Contains("T_ProjectTreeEx"))
			{
				foreach (Worksheet sheet in Wb.Worksheets)
				{
					// Sheets without an SCM id are skipped. Each remaining sheet is treated as a
					// folder whose id is that value.
					string folderId = CommonClass.GetSCMID(sheet);
					if (string.IsNullOrEmpty(folderId))
					{
						continue;
					}
					DataRow folderEx = ProjectTreeExSrv.GetOne(folderId, ds);
					// A folder gets names only when it has a T_ProjectTreeEx row and its
					// folderTable name is not already in the workbook.
					if (folderEx != null && !HasName(Wb, CommonClass.GetRangeName(folderId, CommonClass.RangeNameType.folderTable)))
					{
						ProjectTreeExDTO dto = new ProjectTreeExDTO(folderEx);
						CommonClass.NameFolder(sheet, folderId, null, dto.F_Table_Start, dto.F_Table_End, dto.F_Data_Start, dto.F_Data_End, dto.F_Reserve_End);
					}
					// Created for every folder sheet, whether or not its names were just added.
					// The cabinets below are named through it.
					Folder folder = new Folder(sheet, folderId, null);
					// Each row returned for the folder id is treated as a cabinet. It gets names
					// under the same rule: an Ex row exists and the cabinetTable name is absent.
					foreach (DataRow dr in ProjectTreeSrv.GetProjectTree(folderId, ds))
					{
						string cabinetId = dr["F_ProjectTree_ID"].ToString();
						DataRow cabinetEx = ProjectTreeExSrv.GetOne(cabinetId, ds);
						if (cabinetEx != null && !HasName(Wb, CommonClass.GetRangeName(cabinetId, CommonClass.RangeNameType.cabinetTable)))
						{
							ProjectTreeExDTO dto = new ProjectTreeExDTO(cabinetEx);
							CommonClass.NameCabinet(folder, cabinetId, dto.F_Table_Start, dto.F_Table_End, dto.F_Data_Start, dto.F_Data_End, dto.F_Reserve_End);
						}
					}
				}
			}
			// The tables are rebuilt in the current column order (matched by name), since the
			// caller copies the rows over by position.
			foreach (DataTable dt in DataSetHelper.Init().Tables)
			{
				if (ds.Tables.Contains(dt.TableName))
				{
					foreach (DataRow source in ds.Tables[dt.TableName].Rows)
					{
						DataRow row = dt.NewRow();
						foreach (DataColumn column in dt.Columns)
						{
							// Values whose text is empty, which includes DBNull, are skipped. The
							// column then keeps its DefaultValue, so an empty F_Data_Start becomes
							// 0.
							if (source.Table.Columns.Contains(column.ColumnName) && source[column.ColumnName].ToString() != "")
							{
								row[column.ColumnName] = source[column.ColumnName];
							}
						}
						dt.Rows.Add(row);
					}
					ds.Tables.Remove(dt.TableName);
					// dt still belongs to the temporary DataSet from Init, and a DataTable can be
					// in only one DataSet, so a copy is added.
					ds.Tables.Add(dt.Copy());
				}
			}
			// The lookup runs again because T_SysSet was just replaced. Indexing [0] is valid
			// because the version row had a parsable, non-empty value, so the rebuild carried it
			// over.
			ds.Tables["T_SysSet"].Select("F_Keyword='F_Version'")[0]["F_Value"] = DataSetHelper.DBVer;
		}

		/// <summary>
		/// Linear search of the workbook's Names collection for an exact match on Name.Name.
		/// </summary>
		private static bool HasName(Workbook Wb, string name)
		{
			foreach (Name n in Wb.Names)
			{
				if (n.Name == name)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Adds the version row only when none exists; an existing version is never overwritten.
		/// T_SysSet must already exist, for example after Init or Replenish, because the table
		/// indexer returns null for a missing name.
		/// </summary>
		public static void SetVersion(DataSet ds)
		{
			if (ds.Tables["T_SysSet"].Select("F_Keyword='F_Version'").Length < 1)
			{
				DataRow dataRow = ds.Tables["T_SysSet"].NewRow();
				dataRow["F_Keyword"] = "F_Version";
				dataRow["F_Value"] = DataSetHelper.DBVer;
				ds.Tables["T_SysSet"].Rows.Add(dataRow);
			}
		}
	}
}
