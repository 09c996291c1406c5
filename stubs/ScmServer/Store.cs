// Stands in for the cloud server's database: one DataSet (one table per entity), kept as XML in
// the data folder named on the command line and first filled from seed.xml beside the program.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Velnera.Utils;

namespace ScmServer
{
    public static class Store
    {
        /// <summary>All the server's tables.</summary>
        public static DataSet Db;
        private static string dataFile;

        /// <summary>Loads the saved data, or the seed when the folder holds none yet.</summary>
        public static void Open(string dataFolder, string seedFile)
        {
            Directory.CreateDirectory(dataFolder);
            dataFile = Path.Combine(dataFolder, "data.xml");
            Db = new DataSet("ScmData");
            if (File.Exists(dataFile))
            {
                Db.ReadXml(dataFile, XmlReadMode.ReadSchema);
            }
            else
            {
                Db.ReadXml(seedFile, XmlReadMode.InferSchema);
                foreach (DataTable seeded in Db.Tables.Cast<DataTable>().ToList())
                {
                    DataTable typed = seeded.Clone();
                    foreach (DataColumn column in typed.Columns)
                    {
                        if (ColumnTypes.ContainsKey(column.ColumnName)) column.DataType = ColumnTypes[column.ColumnName];
                    }
                    foreach (DataRow row in seeded.Rows)
                    {
                        DataRow copy = typed.NewRow();
                        typed.Rows.Add(copy);
                        foreach (DataColumn column in seeded.Columns)
                        {
                            Set(copy, column.ColumnName, row[column]);
                        }
                    }
                    Db.Tables.Remove(seeded);
                    Db.Tables.Add(typed);
                }
                Save();
            }
        }

        /// <summary>The seed's columns that hold numbers or times (the others hold text).</summary>
        private static readonly Dictionary<string, Type> ColumnTypes = new Dictionary<string, Type>
        {
            { "F_Role", typeof(int) }, { "F_Style", typeof(int) }, { "F_OrderID", typeof(int) }, { "F_Status", typeof(int) },
            { "F_IsShare", typeof(int) }, { "F_Size", typeof(int) },
            { "F_Price", typeof(double) }, { "F_Numbers", typeof(double) }, { "F_Marked_Price", typeof(double) }, { "F_TotalPrice", typeof(double) },
            { "F_Discount", typeof(double) }, { "F_Quotation_Factor", typeof(double) }, { "F_Purchase_Discount", typeof(double) },
            { "F_Quoting_Discount", typeof(double) },
            { "F_Submit_Time", typeof(DateTime) }, { "F_Create_Time", typeof(DateTime) },
        };

        /// <summary>Writes every table, with its schema, to the data folder.</summary>
        public static void Save()
        {
            string temp = dataFile + ".tmp";
            Db.WriteXml(temp, XmlWriteMode.WriteSchema);
            File.Copy(temp, dataFile, true);
            File.Delete(temp);
        }

        /// <summary>The table of that name, created when missing, with at least the given columns (name, type pairs).</summary>
        public static DataTable Table(string name, params object[] columns)
        {
            DataTable dt = Db.Tables[name] ?? Db.Tables.Add(name);
            for (int i = 0; i + 1 < columns.Length; i += 2)
            {
                if (!dt.Columns.Contains((string)columns[i]))
                {
                    dt.Columns.Add((string)columns[i], (Type)columns[i + 1]);
                }
            }
            return dt;
        }

        /// <summary>The text of a cell ("" for none).</summary>
        public static string Text(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) ? Value(row[column]) : "";
        }

        /// <summary>A value as the text the server compares and stores.</summary>
        public static string Value(object value)
        {
            if (value == null || value == DBNull.Value) return "";
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public static bool Same(object a, object b)
        {
            return string.Equals(Value(a), Value(b), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Sets a cell, adding the column (with the value's type) when the table lacks it.</summary>
        public static void Set(DataRow row, string column, object value)
        {
            DataTable dt = row.Table;
            if (!dt.Columns.Contains(column))
            {
                dt.Columns.Add(column, value == null || value == DBNull.Value ? typeof(string) : value.GetType());
            }
            Type type = dt.Columns[column].DataType;
            if (value == null || value == DBNull.Value || (value is string && (string)value == "" && type != typeof(string)))
            {
                row[column] = DBNull.Value;
            }
            else if (type == typeof(string))
            {
                row[column] = Value(value);
            }
            else if (type == typeof(Guid))
            {
                row[column] = value is Guid ? value : new Guid(Value(value));
            }
            else
            {
                row[column] = value is IConvertible ? Convert.ChangeType(value, type, CultureInfo.InvariantCulture) : Value(value);
            }
        }

        /// <summary>Adds a copy of a client's row to a stored table (columns it lacks are added).</summary>
        public static DataRow AddCopy(DataTable target, DataRow source)
        {
            DataRow row = target.NewRow();
            target.Rows.Add(row);
            foreach (DataColumn column in source.Table.Columns)
            {
                Set(row, column.ColumnName, source[column]);
            }
            return row;
        }

        /// <summary>The stored rows that match, in a new table of the same name and columns.</summary>
        public static DataTable Rows(DataTable table, Func<DataRow, bool> match, params string[] leaveOut)
        {
            DataTable result = table.Clone();
            foreach (string column in leaveOut)
            {
                if (result.Columns.Contains(column)) result.Columns.Remove(column);
            }
            foreach (DataRow row in table.Rows.Cast<DataRow>().Where(match))
            {
                DataRow copy = result.NewRow();
                foreach (DataColumn column in result.Columns)
                {
                    copy[column.ColumnName] = row[column.ColumnName];
                }
                result.Rows.Add(copy);
            }
            return result;
        }

        /// <summary>Packs tables for the wire, as the client unpacks them (ZipUtils).</summary>
        public static byte[] Pack(params DataTable[] tables)
        {
            DataSet ds = new DataSet();
            foreach (DataTable dt in tables)
            {
                ds.Tables.Add(dt.DataSet == null ? dt : dt.Copy());
            }
            return ZipUtils.Zipbuffer(ds);
        }

        /// <summary>
        /// One page of rows (pages count from 1) in Tables[0] with a RowNumber column, and the
        /// number of all the rows in Tables[1].Rows[0][0].
        /// </summary>
        public static byte[] Page(DataTable rows, int pageSize, int pageIndex)
        {
            DataTable page = rows.Clone();
            page.Columns.Add("RowNumber", typeof(int));
            int first = pageSize > 0 ? (Math.Max(pageIndex, 1) - 1) * pageSize : 0;
            int last = pageSize > 0 ? Math.Min(rows.Rows.Count, first + pageSize) : rows.Rows.Count;
            for (int i = first; i < last; i++)
            {
                DataRow row = page.NewRow();
                foreach (DataColumn column in rows.Columns)
                {
                    row[column.ColumnName] = rows.Rows[i][column];
                }
                row["RowNumber"] = i + 1;
                page.Rows.Add(row);
            }
            DataTable total = new DataTable("Total");
            total.Columns.Add("Total", typeof(int));
            total.Rows.Add(rows.Rows.Count);
            return Pack(page, total);
        }

        /// <summary>Rows sorted by a column when the table has it.</summary>
        public static DataTable Sorted(DataTable rows, string column, bool descending)
        {
            if (string.IsNullOrEmpty(column) || !rows.Columns.Contains(column)) return rows;
            DataView view = rows.DefaultView;
            view.Sort = "[" + column + "]" + (descending ? " DESC" : " ASC");
            return view.ToTable();
        }

        #region Sign-in
        /// <summary>The member with this tenant, login and password; null when none matches.</summary>
        public static DataRow FindMember(string tenantLoginId, string loginId, string password)
        {
            return Table("T_Member").Rows.Cast<DataRow>().FirstOrDefault(m =>
                Same(m["F_Tenant_Login_ID"], tenantLoginId ?? "")
                && Same(m["F_Login_ID"], loginId ?? "")
                && Value(m["F_Password"]) == (password ?? ""));
        }

        /// <summary>Gives the member a new ticket.</summary>
        public static string NewTicket(DataRow member)
        {
            string ticket = Guid.NewGuid().ToString("N");
            DataRow row = Table("T_Ticket", "F_Ticket", typeof(string), "F_Member_ID", typeof(string), "F_Create_Time", typeof(DateTime)).NewRow();
            row["F_Ticket"] = ticket;
            row["F_Member_ID"] = Value(member["F_Member_ID"]);
            row["F_Create_Time"] = DateTime.Now;
            row.Table.Rows.Add(row);
            Save();
            return ticket;
        }

        /// <summary>
        /// The fixed ticket the import tool (009) sends through DataLayer2 instead of signing in: a
        /// service's ticket, no member's. Only the two calls that tool makes take it
        /// (InsertFactoryProducts3, ExistWinnerProjects, which name the tenant themselves).
        /// </summary>
        public const string ServiceTicket = "YOUR_SERVICE_TICKET";

        /// <summary>The member a ticket was given to; null for a ticket the server never gave.</summary>
        public static DataRow Member(string ticket)
        {
            if (string.IsNullOrEmpty(ticket)) return null;
            DataRow t = Table("T_Ticket", "F_Ticket", typeof(string), "F_Member_ID", typeof(string)).Rows.Cast<DataRow>().FirstOrDefault(r => Value(r["F_Ticket"]) == ticket);
            if (t == null) return null;
            return Table("T_Member").Rows.Cast<DataRow>().FirstOrDefault(m => Same(m["F_Member_ID"], t["F_Member_ID"]));
        }

        public static string TenantOf(DataRow member)
        {
            return Value(member["F_Tenant_ID"]);
        }
        #endregion
    }
}
