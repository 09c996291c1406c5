using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace Velnera.Common.DB
{
    /// <summary>
    /// The local SQLite cache of server tables (catalogue tables, BOM versions): one database file
    /// per user, one table per cached server table, with the server table's name and columns.
    /// Uses Mono's ADO.NET provider over the system's SQLite library.
    /// </summary>
    public static class SQLiteHelper4Cache
    {
        private static readonly object syncLock = new object();
        private static SqliteConnection connection;
        private static SqliteTransaction transaction;

        /// <summary>The cache database file.</summary>
        public static string DBPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Velnera", "Cache.db3");

        /// <summary>
        /// While true, the statements run by ExecuteNonQuery2 go into one transaction, which is
        /// committed when it is set back to false.
        /// </summary>
        public static bool UseTransaction
        {
            get { return transaction != null; }
            set
            {
                lock (syncLock)
                {
                    if (value && transaction == null)
                    {
                        transaction = OpenDB().BeginTransaction();
                    }
                    else if (!value && transaction != null)
                    {
                        transaction.Commit();
                        transaction = null;
                    }
                }
            }
        }

        /// <summary>Opens the cache database (creating the file when there is none).</summary>
        public static SqliteConnection OpenDB()
        {
            lock (syncLock)
            {
                if (connection == null || connection.State != ConnectionState.Open)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(DBPath)));
                    connection = new SqliteConnection("Data Source=" + DBPath + ";Version=3;BinaryGUID=False");
                    connection.Open();
                }
                return connection;
            }
        }

        /// <summary>Closes the cache database (the next call opens it again).</summary>
        public static void CloseDB()
        {
            lock (syncLock)
            {
                UseTransaction = false;
                if (connection != null)
                {
                    connection.Dispose();
                    connection = null;
                }
            }
        }

        /// <summary>Creates in the cache, for each table of the DataSet that it lacks, a table of that name and those columns.</summary>
        public static void CreateDB(DataSet ds)
        {
            lock (syncLock)
            {
                OpenDB();
                foreach (DataTable dt in ds.Tables)
                {
                    if (IsContainTable(dt.TableName)) continue;
                    StringBuilder sql = new StringBuilder("create table " + QuoteName(dt.TableName) + " (");
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        if (i > 0) sql.Append(", ");
                        sql.Append(QuoteName(dt.Columns[i].ColumnName) + " " + ColumnType(dt.Columns[i].DataType));
                    }
                    sql.Append(")");
                    ExecuteNonQuery2(sql.ToString(), null);
                }
            }
        }

        /// <summary>Whether the cache has a table of that name.</summary>
        public static bool IsContainTable(string tableName)
        {
            lock (syncLock)
            {
                using (SqliteCommand cmd = new SqliteCommand("select count(*) from sqlite_master where type='table' and name=@name", OpenDB(), transaction))
                {
                    cmd.Parameters.AddWithValue("@name", tableName);
                    return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                }
            }
        }

        /// <summary>Runs a query on the cache; its rows come back as the DataSet's first table.</summary>
        public static DataSet ExecuteQuery(string sql)
        {
            lock (syncLock)
            {
                DataSet ds = new DataSet();
                using (SqliteCommand cmd = new SqliteCommand(sql, OpenDB(), transaction))
                using (SqliteDataAdapter adapter = new SqliteDataAdapter(cmd))
                {
                    adapter.Fill(ds);
                }
                return ds;
            }
        }

        /// <summary>
        /// Runs a statement on the cache. parameters: null, or the values of the statement's
        /// named parameters (name to value). Returns the number of rows changed.
        /// </summary>
        public static int ExecuteNonQuery2(string sql, object parameters)
        {
            lock (syncLock)
            {
                using (SqliteCommand cmd = new SqliteCommand(sql, OpenDB(), transaction))
                {
                    IDictionary<string, object> values = parameters as IDictionary<string, object>;
                    if (values != null)
                    {
                        foreach (KeyValuePair<string, object> kv in values)
                        {
                            cmd.Parameters.AddWithValue(kv.Key, kv.Value ?? DBNull.Value);
                        }
                    }
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Adds every row of each table of the DataSet to the cache table of the same name.</summary>
        public static void InsertDataSet(DataSet ds)
        {
            lock (syncLock)
            {
                CreateDB(ds);
                foreach (DataTable dt in ds.Tables)
                {
                    using (SqliteTransaction tran = transaction == null ? OpenDB().BeginTransaction() : null)
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (dr.RowState == DataRowState.Deleted) continue;
                            InsertRow(dt, dr, tran ?? transaction);
                        }
                        if (tran != null) tran.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the rows of the table to the cache table of the same name: a row whose key
        /// (keyColumn) is among the rows that sql selects replaces that row, any other row is
        /// added.
        /// </summary>
        public static void UpdataDataTable(DataTable dt, string sql, string keyColumn)
        {
            lock (syncLock)
            {
                DataSet ds = new DataSet();
                ds.Tables.Add(dt.Clone());
                CreateDB(ds);
                HashSet<string> existing = new HashSet<string>();
                foreach (DataRow dr in ExecuteQuery(sql).Tables[0].Rows)
                {
                    existing.Add(dr[keyColumn].ToString());
                }
                using (SqliteTransaction tran = transaction == null ? OpenDB().BeginTransaction() : null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (dr.RowState == DataRowState.Deleted) continue;
                        if (existing.Contains(dr[keyColumn].ToString()))
                        {
                            using (SqliteCommand cmd = new SqliteCommand("delete from " + QuoteName(dt.TableName) + " where " + QuoteName(keyColumn) + " = @key", connection, tran ?? transaction))
                            {
                                cmd.Parameters.AddWithValue("@key", dr[keyColumn]);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        InsertRow(dt, dr, tran ?? transaction);
                    }
                    if (tran != null) tran.Commit();
                }
            }
        }

        private static void InsertRow(DataTable dt, DataRow dr, SqliteTransaction tran)
        {
            StringBuilder names = new StringBuilder();
            StringBuilder values = new StringBuilder();
            using (SqliteCommand cmd = new SqliteCommand())
            {
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    if (i > 0)
                    {
                        names.Append(", ");
                        values.Append(", ");
                    }
                    names.Append(QuoteName(dt.Columns[i].ColumnName));
                    values.Append("@p" + i);
                    cmd.Parameters.AddWithValue("@p" + i, dr[i]);
                }
                cmd.CommandText = "insert into " + QuoteName(dt.TableName) + " (" + names + ") values (" + values + ")";
                cmd.Connection = connection;
                cmd.Transaction = tran;
                cmd.ExecuteNonQuery();
            }
        }

        private static string QuoteName(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>Declared column types that the provider reads back as the column's .NET type.</summary>
        private static string ColumnType(Type type)
        {
            if (type == typeof(Guid)) return "GUID";
            if (type == typeof(DateTime)) return "DATETIME";
            if (type == typeof(bool)) return "BOOLEAN";
            if (type == typeof(byte[])) return "BLOB";
            if (type == typeof(int) || type == typeof(short) || type == typeof(byte)) return "INT";
            if (type == typeof(long)) return "INTEGER";
            if (type == typeof(decimal)) return "DECIMAL";
            if (type == typeof(double) || type == typeof(float)) return "DOUBLE";
            return "TEXT";
        }
    }
}
