/*
 * Wraps one SQL Server connection, one optional transaction and one shared data adapter for
 * callers that pass raw SQL strings. A successful Open must come first, because each query method
 * checks the connection and quietly returns false, null, an empty string or int.MaxValue when it
 * is missing. Most failures are caught rather than thrown, and many are stored in ErrorMessage and
 * passed to FireErrorProcedure subscribers. BeginTransaction sets a transaction that every later
 * command joins until CommitTransaction or Close disposes it.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DwgGrillToolControl
{
    /// <summary>
    /// Signature of FireErrorProcedure handlers. The first two arguments are fixed tags naming the
    /// failed step, such as OPENCONNECTION. The last is the exception message, with the SQL text
    /// prefixed in brackets for query failures.
    /// </summary>
    public delegate void evDBConnectionError(string pcCommand, string pcSource, string pcErrorMessage);

    public class DataAccess
    {
        public DataAccess()
        {
            DAInit();
        }

        //--------------------------------------------
        public DataAccess(bool pbOpenConnection)
        {
            DAInit();
            if (pbOpenConnection)
                Open();
        }

        /// <summary>
        /// Both constructors run this, so the adapter exists before GetDataSet or GetDataTable
        /// reuse it; those methods only swap its SelectCommand.
        /// </summary>
        private void DAInit()
        {
            ErrorMessage = "";
            daSqlDataAdapter = new SqlDataAdapter();
        }


        private void DataAccessErrorLog(string pcCommand, string pcSource, string pcErrorMessage)
        {
            //写日志
            if (FireErrorProcedure != null)
                FireErrorProcedure(pcCommand, pcSource, pcErrorMessage);
        }

        /// <summary>
        /// Null until Open succeeds and again after Close. Each query method tests it to decide
        /// whether to run at all.
        /// </summary>
        private System.Data.SqlClient.SqlConnection daSqlConnection;
        private System.Data.SqlClient.SqlDataAdapter daSqlDataAdapter;
        /// <summary>
        /// Set only between BeginTransaction and CommitTransaction or Close. Every command built
        /// here passes it, so while it is set, all statements join that transaction.
        /// </summary>
        private System.Data.SqlClient.SqlTransaction daSqlTransaction;
        private string daErrorMessage = "";
        public string daConnectionString = "";

        public event evDBConnectionError FireErrorProcedure;

        /// <summary>
        /// Read-once: the getter returns the stored message and resets it to an empty string, so a
        /// second read right after a failure yields nothing. Most methods clear it on entry, so it
        /// reflects only the latest call.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                string lcValue = daErrorMessage;
                daErrorMessage = "";
                return lcValue;
            }
            set
            {
                daErrorMessage = value;
            }
        }
        public bool Open()
        {
            return Open(daConnectionString);
        }

        public bool Open(string pcConnectionString)
        {
            // An already-open connection is reused and the argument is ignored, so switching to
            // another connection string needs Close first.
            if (daSqlConnection != null && daSqlConnection.State == ConnectionState.Open)
                return true;

            bool b = false;

            ErrorMessage = "";
            // A blank string fails without contacting the server. The message goes to ErrorMessage
            // and false is returned.
            if (pcConnectionString.Trim().Length == 0)
            {
                ErrorMessage = "没有可用的连接字符串！";
            }
            else
            {
                try
                {
                    daSqlConnection = new System.Data.SqlClient.SqlConnection(pcConnectionString);
                    daSqlConnection.Open();
                    b = true;
                }
                catch (Exception err)
                {
                    ErrorMessage = err.Source + " -> " + err.Message;
                    DataAccessErrorLog("OPENCONNECTION", "ESTABLISHING CONNECTION", err.Message);
                }
            }
            return b;
        }

        /// <summary>
        /// Same connect step as Open, but it returns a status code and puts a readable message in
        /// str. Unlike Open, it does not check for an open connection and always makes a new one.
        /// The code depends on how the exception message begins, so it follows the server's message
        /// language.
        /// </summary>
        public int OpenReturnInt(string pcConnectionString, out string str)
        {
            int i = 1;
            ErrorMessage = "";
            if (pcConnectionString.Trim().Length == 0)
            {
                ErrorMessage = "没有可用的连接字符串！";
                i = 0;
                str = ErrorMessage;
            }
            else
            {
                try
                {
                    daSqlConnection = new System.Data.SqlClient.SqlConnection(pcConnectionString);
                    daSqlConnection.Open();
                    i = 1;
                    str = "连接成功！";
                }
                catch (Exception err)
                {
                    ErrorMessage = err.Source + " -> " + err.Message;
                    DataAccessErrorLog("OPENCONNECTION", "ESTABLISHING CONNECTION", err.Message);
                    str = ErrorMessage;
                    if (err.Message.StartsWith("用户"))
                        i = 3; //用户名错误
                    else if (err.Message.StartsWith("无法打开"))
                        i = 2; //数据库名错误
                    else
                        i = 5; //服务未开启
                }
            }
            return i;
        }


        /// <summary>
        /// Disposes the connection and any pending transaction; disposing an uncommitted
        /// SqlTransaction rolls it back. Dispose errors are swallowed. daConnectionString is kept,
        /// so Open() can reconnect.
        /// </summary>
        public void Close()
        {
            if (daSqlConnection != null)
            {
                try
                {
                    daSqlConnection.Dispose();
                    daSqlConnection = null;
                }
                catch
                {
                }
            }
            if (daSqlTransaction != null)
            {
                try
                {
                    daSqlTransaction.Dispose();
                    daSqlTransaction = null;
                }
                catch
                {
                }
            }
            // After this, the ErrorMessage getter returns null rather than an empty string until
            // something sets it again, and all error handlers are detached.
            daErrorMessage = null;
            FireErrorProcedure = null;
        }

        public bool BeginTransaction()
        {
            bool b = false;
            ErrorMessage = "";
            // Only one transaction at a time: a call while one is pending returns false and keeps
            // the existing one.
            if (daSqlConnection != null && daSqlTransaction == null)
            {
                try
                {
                    daSqlTransaction = daSqlConnection.BeginTransaction();
                    b = true;
                }
                catch (SqlException err)
                {
                    ErrorMessage = err.Source + " > " + err.Message;
                    DataAccessErrorLog("BEGINTRANS", "START TRANSACTION ERROR!", err.Message);
                }
            }
            return b;
        }

        /// <summary>
        /// Returns true only when Commit succeeds. A failed commit is rolled back, and any rollback
        /// error is appended to ErrorMessage. Either way the transaction is disposed and cleared,
        /// so BeginTransaction works again.
        /// </summary>
        public bool CommitTransaction()
        {
            ErrorMessage = "";
            bool b = false;
            if (daSqlTransaction != null)
            {
                try
                {
                    daSqlTransaction.Commit();
                    b = true;
                }
                catch (SqlException err)
                {
                    ErrorMessage = err.Source + "  >  " + err.Message;
                    DataAccessErrorLog("COMMITTRANS", "COMMIT TRANSACTION ERROR!", err.Message);
                    try
                    {
                        daSqlTransaction.Rollback();
                    }
                    catch (SqlException err2)
                    {
                        ErrorMessage += " ___>>> " + err2.Source + "  >  " + err2.Message;
                        DataAccessErrorLog("ROLLBACKTRANS", "ROLLBACK TRANSACTION ERROR", err2.Message);
                    }
                }
                try
                {
                    daSqlTransaction.Dispose();
                    daSqlTransaction = null;
                }
                catch
                {
                }
            }
            return b;
        }
        /// <summary>
        /// Runs one statement in its own transaction. It needs no transaction to be pending,
        /// because BeginTransaction refuses to nest. The result is whatever CommitTransaction
        /// reports.
        /// </summary>
        public bool ExecuteSQLTran(string pcSQLCommand)
        {
            bool b = false;
            ErrorMessage = "";
            if (daSqlConnection != null && BeginTransaction())
            {
                try
                {
                    SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(pcSQLCommand, daSqlConnection, daSqlTransaction);
                    sqlCommand.ExecuteNonQuery();
                    b = this.CommitTransaction();
                }
                catch (Exception err)
                {
                    try
                    {
                        // If the statement throws, the transaction is disposed without Commit,
                        // which rolls it back. It is then cleared, so later commands run without
                        // it.
                        if (daSqlTransaction != null)
                        {
                            daSqlTransaction.Dispose();
                            daSqlTransaction = null;
                        }
                        ErrorMessage = err.Source + " > " + err.Message;
                        DataAccessErrorLog("EXECUTESQL TRANSACTION ERROR", "", "[" + pcSQLCommand + "] " + err.Message);
                    }
                    catch
                    {
                    }
                }
            }
            return b;
        }
        public bool ExecuteSQL(string pcSQLCommand)
        {
            bool b = false;
            ErrorMessage = "";
            if (daSqlConnection != null)
            {
                try
                {
                    SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(pcSQLCommand, daSqlConnection, daSqlTransaction);
                    sqlCommand.ExecuteNonQuery();
                    b = true;
                }
                catch (Exception err)
                {
                    ErrorMessage = err.Source + " > " + err.Message;
                    DataAccessErrorLog("EXECUTESQL", "", "[" + pcSQLCommand + "] " + err.Message);
                }
            }
            return b;
        }

        /// <summary>
        /// Non-negative prices come back unchanged. Negative ones become (price + 15000) / 3 +
        /// 10000009; for example, -3 gives 4999 + 10000009 = 10005008.
        /// </summary>
        public decimal Price_Open(decimal price)
        {
            decimal A = new decimal(15000),
                B = new decimal(10000009);
            if (price < 0)
            {
                decimal Y = (price + A) / 3 + B;
                return Y;
            }
            return price;
            
           }
        public DataSet GetDataSet(string pcSQLCommand)
        {
            return GetDataSet(pcSQLCommand, "");
        }

        //--------------------------------------------
        public DataSet GetDataSet(string pcSQLCommand, string pcTableName)
        {
            ErrorMessage = "";
            DataSet lcDataSet = null;

            if (daSqlConnection != null)
            {
                SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(pcSQLCommand, daSqlConnection, daSqlTransaction);
                sqlCommand.CommandTimeout = 60;
                daSqlDataAdapter.SelectCommand = sqlCommand;
                try
                {
                    lcDataSet = new DataSet();
                    if (pcTableName.Trim().Length == 0)
                        daSqlDataAdapter.Fill(lcDataSet);
                    else
                        daSqlDataAdapter.Fill(lcDataSet, pcTableName);
                    sqlCommand.Dispose();
                    sqlCommand = null;
                }
                catch (Exception err)
                {
                    // Unlike other methods, ErrorMessage here holds the SQL and the full exception
                    // text. The DataSet created before Fill is still returned, so null means only
                    // that there was no connection.
                    ErrorMessage = pcSQLCommand + "   >   " + err.ToString();
                    DataAccessErrorLog("OPENDATASET", "", "[" + pcSQLCommand + "] " + err.Message);
                }
            }
            return lcDataSet;
        }

        public Boolean GetXMLData(string pcSQLCommand, ref string pcXMLData, ref string pcXMLDataSchema)
        {
            bool b = false;
            DataSet lcDataSet = GetDataSet(pcSQLCommand);
            // Succeeds only when the query produced exactly one table. With zero or several result
            // sets, the ref strings keep their previous values.
            if (lcDataSet != null && lcDataSet.Tables.Count == 1)
            {
                pcXMLData = lcDataSet.GetXml();
                pcXMLDataSchema = lcDataSet.GetXmlSchema();
                b = true;
            }
            return b;
        }

        /// <summary>
        /// Like GetDataSet but fills one DataTable. It does not clear ErrorMessage first, so an
        /// earlier message can remain. After a failed fill, it returns the table created before
        /// Fill.
        /// </summary>
        public DataTable GetDataTable(string pcSQLCommand)
        {
            DataTable lcDataSet = null;

            if (daSqlConnection != null)
            {
                SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(pcSQLCommand, daSqlConnection, daSqlTransaction);
                sqlCommand.CommandTimeout = 60;
                daSqlDataAdapter.SelectCommand = sqlCommand;
                try
                {
                    lcDataSet = new DataTable();
                    daSqlDataAdapter.Fill(lcDataSet);
                    sqlCommand.Dispose();
                    sqlCommand = null;
                }
                catch (Exception err)
                {
                    ErrorMessage = "OPENDATATABLE " + pcSQLCommand + "   >   " + err.Message;
                    DataAccessErrorLog("OPENDATATABLE", "", "[" + pcSQLCommand + "] " + err.Message);
                }
            }
            return lcDataSet;
        }

        public DataView GetDataView(string pcSQLCommand)
        {
            DataTable dt = GetDataTable(pcSQLCommand);
            DataView dv = null;
            if (dt != null)
                dv = dt.DefaultView;
            return dv;
        }

        /// <summary>
        /// Has no try/catch, so errors from ExecuteReader reach the caller. Returns null when there
        /// is no connection; otherwise the caller owns the reader and must close it.
        /// </summary>
        public SqlDataReader GetDataReader(string pcSQLCommand)
        {
            //GetDataReader时，check reader时候关闭，程序退出后，sqlconnection会因PooledStream.connection=Nothing 而不释放

            SqlDataReader dataReader = null;
            if (daSqlConnection != null)
            {
                SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(pcSQLCommand, daSqlConnection, daSqlTransaction);
                dataReader = sqlCommand.ExecuteReader();
            }
            return dataReader;
        }

        /// <summary>
        /// Returns the first column of the first row as text. No connection, no rows, a database
        /// null (whose ToString is empty) or any exception all yield an empty string, and nothing
        /// is written to ErrorMessage.
        /// </summary>
        public string ExecuteSQLReturnStr(string pcSQLCommand)
        {
            string s = "";
            if (daSqlConnection != null)
            {
                try
                {
                    SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(pcSQLCommand, daSqlConnection, daSqlTransaction);
                    object o = sqlCommand.ExecuteScalar();
                    if (o != null)
                        s = o.ToString();
                }
                catch
                {
                }
            }
            return s;
        }
        public int ExecuteSQLReturnInt(string pcSQLCommand)
        {
            // int.MaxValue marks every failure: no connection, no rows, or an exception. The
            // unboxing cast accepts only an int scalar, so a bigint, a decimal or a database null
            // throws, is caught, and also gives int.MaxValue.
            int n = int.MaxValue;
            if (daSqlConnection != null)
            {
                try
                {
                    SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand(pcSQLCommand, daSqlConnection, daSqlTransaction);

                    object o = sqlCommand.ExecuteScalar();
                    if (o != null)
                        n = (int)o;
                }
                catch
                {
                }
            }
            return n;
        }

    }
}
