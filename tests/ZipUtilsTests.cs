using System;
using System.Data;
using Velnera.Utils;
using Xunit;

namespace Tests
{
    /// <summary>The packing of what goes over the wire to the cloud services.</summary>
    public class ZipUtilsTests
    {
        private static DataSet Projects()
        {
            DataSet ds = new DataSet();
            DataTable rows = ds.Tables.Add("T_Projects");
            rows.Columns.Add("F_Project_ID", typeof(Guid));
            rows.Columns.Add("F_Name", typeof(string));
            rows.Columns.Add("F_TotalPrice", typeof(decimal));
            rows.Columns.Add("F_Create_Time", typeof(DateTime));
            rows.Rows.Add(Guid.NewGuid(), "配电柜 A", 1234.5m, new DateTime(2024, 5, 1, 8, 30, 0));
            // Edge values: a null name (stored as DBNull), zero and DateTime.MinValue must
            // round-trip too.
            rows.Rows.Add(Guid.NewGuid(), null, 0m, DateTime.MinValue);
            DataTable count = ds.Tables.Add("Count");
            count.Columns.Add("Total", typeof(int));
            count.Rows.Add(2);
            return ds;
        }

        /// <summary>
        /// Column types are compared as well as values, so a packing that turned every value into
        /// text would fail here.
        /// </summary>
        private static void AssertSame(DataSet expected, DataSet actual)
        {
            Assert.Equal(expected.Tables.Count, actual.Tables.Count);
            for (int t = 0; t < expected.Tables.Count; t++)
            {
                DataTable e = expected.Tables[t], a = actual.Tables[t];
                Assert.Equal(e.TableName, a.TableName);
                Assert.Equal(e.Columns.Count, a.Columns.Count);
                for (int c = 0; c < e.Columns.Count; c++)
                {
                    Assert.Equal(e.Columns[c].ColumnName, a.Columns[c].ColumnName);
                    Assert.Equal(e.Columns[c].DataType, a.Columns[c].DataType);
                }
                Assert.Equal(e.Rows.Count, a.Rows.Count);
                for (int r = 0; r < e.Rows.Count; r++)
                {
                    Assert.Equal(e.Rows[r].ItemArray, a.Rows[r].ItemArray);
                }
            }
        }

        [Fact]
        public void DataSetSurvivesThePacking()
        {
            DataSet ds = Projects();
            byte[] packed = ZipUtils.Zipbuffer(ds);
            // The same bytes are unpacked twice, so unpacking must leave the buffer usable.
            AssertSame(ds, ZipUtils.UnZipbuffer(packed));
            // The paged lists' convention: the total sits in the second table's first cell.
            Assert.Equal("2", ZipUtils.UnZipbuffer(packed).Tables[1].Rows[0][0].ToString());
        }

        [Fact]
        public void DataSetSurvivesTheBinaryPacking()
        {
            DataSet ds = Projects();
            AssertSame(ds, ZipUtils.UnZipbuffer2(ZipUtils.Zipbuffer2(ds)));
        }

        [Fact]
        public void BytesAndTextSurviveCompression()
        {
            byte[] data = new byte[5000];
            // A fixed seed keeps the data the same from run to run; random bytes hardly compress,
            // so this covers output that is not smaller.
            new Random(7).NextBytes(data);
            Assert.Equal(data, ZipUtils.DeCompress(ZipUtils.Compress(data)));

            string xml = "<Products><Product F_Model=\"NSX100F\" F_Name=\"断路器\" /></Products>";
            // The Chinese text checks that the text encoding survives compression.
            Assert.Equal(xml, ZipUtils.DeCompress(ZipUtils.Compress(xml)));
        }

        [Fact]
        public void AnEmptyTextReplyDecompressesToEmpty()
        {
            // GetProductListXml takes an empty text as a refused ticket and renews it.
            Assert.Equal("", ZipUtils.DeCompress((string)null));
            Assert.Equal("", ZipUtils.DeCompress(""));
        }
    }
}
