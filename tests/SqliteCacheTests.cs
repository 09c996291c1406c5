using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Velnera.Common.DB;
using Xunit;

namespace Tests
{
    /// <summary>The local SQLite cache of the catalogue tables.</summary>
    public class SqliteCacheTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own database file and
        /// sees no rows from another test.
        /// </summary>
        private readonly string dbPath = Path.Combine(Path.GetTempPath(), "cache-test-" + Guid.NewGuid().ToString("N") + ".db3");

        public SqliteCacheTests()
        {
            // The helper is static and shared by every test, so it is closed before its path is
            // switched to this test's file.
            SQLiteHelper4Cache.CloseDB();
            SQLiteHelper4Cache.DBPath = dbPath;
        }

        public void Dispose()
        {
            // The helper is closed before the file is deleted, so its connection no longer holds
            // the file.
            SQLiteHelper4Cache.CloseDB();
            File.Delete(dbPath);
        }

        /// <summary>
        /// Each row array must follow the column order: id, name, order, last modify time.
        /// </summary>
        private static DataSet Categories(params object[][] rows)
        {
            DataSet ds = new DataSet();
            DataTable dt = ds.Tables.Add("T_Category");
            dt.Columns.Add("F_Category_ID", typeof(Guid));
            dt.Columns.Add("F_Name", typeof(string));
            dt.Columns.Add("F_OrderID", typeof(int));
            dt.Columns.Add("F_Last_Modify_Time", typeof(DateTime));
            foreach (object[] row in rows) dt.Rows.Add(row);
            return ds;
        }

        [Fact]
        public void WhatIsWrittenIsReadBack()
        {
            Guid id1 = Guid.NewGuid(), id2 = Guid.NewGuid();
            DateTime time = new DateTime(2024, 3, 2, 10, 15, 30);
            DataSet ds = Categories(new object[] { id1, "断路器", 2, time }, new object[] { id2, "接触器", 1, time });
            SQLiteHelper4Cache.CreateDB(ds);
            Assert.True(SQLiteHelper4Cache.IsContainTable("T_Category"));
            SQLiteHelper4Cache.InsertDataSet(ds);

            DataTable read = SQLiteHelper4Cache.ExecuteQuery("select * from T_Category order by F_OrderID").Tables[0];
            Assert.Equal(2, read.Rows.Count);
            // Ordered by F_OrderID, the second row written (order 1) comes back first, still typed
            // as a Guid.
            Assert.Equal(id2, read.Rows[0]["F_Category_ID"]);
            Assert.Equal("接触器", read.Rows[0]["F_Name"]);
            // The time has whole seconds, so it must come back equal, not merely close.
            Assert.Equal(time, read.Rows[0]["F_Last_Modify_Time"]);
            // The data layer copies cached rows into a clone of the server's table.
            DataTable clone = ds.Tables[0].Clone();
            // Row 1 here is id1 (order 2), the same row as the first written.
            clone.Rows.Add(read.Rows[1].ItemArray);
            Assert.Equal(ds.Tables[0].Rows[0].ItemArray, clone.Rows[0].ItemArray);
        }

        [Fact]
        public void KeysAreFoundAsTheDataLayerQuotesThem()
        {
            Guid id = Guid.NewGuid();
            SQLiteHelper4Cache.InsertDataSet(Categories(new object[] { id, "断路器", 1, DateTime.Now }));
            // The key is matched as text in the Guid's default hyphenated form, the way the data
            // layer builds its where clauses.
            DataSet found = SQLiteHelper4Cache.ExecuteQuery("select * from T_Category where F_Category_ID = '" + id + "'");
            Assert.Single(found.Tables[0].Rows);
        }

        [Fact]
        public void UpdatedRowsReplaceTheCachedOnesAndNewRowsAreAdded()
        {
            Guid id1 = Guid.NewGuid(), id2 = Guid.NewGuid();
            SQLiteHelper4Cache.InsertDataSet(Categories(new object[] { id1, "old", 1, DateTime.Now }));

            DataSet changed = Categories(new object[] { id1, "new", 1, DateTime.Now }, new object[] { id2, "added", 2, DateTime.Now });
            // Rows are matched on F_Category_ID: id1 is replaced, not duplicated, and id2 is
            // inserted, so two rows remain.
            SQLiteHelper4Cache.UpdataDataTable(changed.Tables[0], "select * from T_Category", "F_Category_ID");

            DataTable read = SQLiteHelper4Cache.ExecuteQuery("select * from T_Category order by F_OrderID").Tables[0];
            Assert.Equal(2, read.Rows.Count);
            Assert.Equal("new", read.Rows[0]["F_Name"]);
            Assert.Equal("added", read.Rows[1]["F_Name"]);
        }

        [Fact]
        public void DeletesInATransactionAreCommittedWhenItEnds()
        {
            Guid id1 = Guid.NewGuid(), id2 = Guid.NewGuid();
            SQLiteHelper4Cache.InsertDataSet(Categories(new object[] { id1, "a", 1, DateTime.Now }, new object[] { id2, "b", 2, DateTime.Now }));

            SQLiteHelper4Cache.UseTransaction = true;
            // The key is passed as its string form, like the quoted form in the query test.
            SQLiteHelper4Cache.ExecuteNonQuery2("delete from T_Category where F_Category_ID = @id", new Dictionary<string, object> { { "@id", id1.ToString() } });
            SQLiteHelper4Cache.UseTransaction = false;

            // The helper is reopened from the file, so only a delete that was committed can show
            // here.
            SQLiteHelper4Cache.CloseDB();
            DataTable read = SQLiteHelper4Cache.ExecuteQuery("select * from T_Category").Tables[0];
            Assert.Single(read.Rows);
            Assert.Equal(id2, read.Rows[0]["F_Category_ID"]);
        }
    }
}
