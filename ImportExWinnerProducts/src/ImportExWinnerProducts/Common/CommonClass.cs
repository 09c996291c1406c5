/*
 * Reads the project DataSet stored in an Excel workbook. The first sheet found with an SCMDATA
 * custom property supplies XML text, which is decompressed first when that sheet also has an
 * SCMZIP property. The XML is loaded, upgraded and completed through DataSetHelper. Its rows are
 * then copied into a fresh Init DataSet, so the result has the current table layout.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using ExcelAddIn4Scm.Project;
using Velnera.Utils;

namespace ImportExWinnerProducts.Common
{
    public class CommonClass
    {
        /// <summary>
        /// 获取报价表中的数据
        /// </summary>
        /// <param name="Wb"></param>
        /// <returns></returns>
        public static DataSet GetSCMDATA(Excel.Workbook Wb)
        {
            // Returns null for a null workbook or when no sheet has SCMDATA, and returns an empty
            // DataSet when decompression yields no text.
            if (Wb == null)
            {
                return null;
            }
            DataSet ds = null;
            try
            {
                foreach (Excel.Worksheet ws in Wb.Sheets)
                {
                    if (ws.CustomProperties.Count == 0)
                    {
                        continue;
                    }

                    // CustomProperties is indexed from 1, so i runs from 1 to Count.
                    for (int i = 1; i <= ws.CustomProperties.Count; i++)
                    {
                        if (ws.CustomProperties[i].Name == "SCMDATA")
                        {

                            bool bUseZip = false;
                            foreach (Excel.CustomProperty p in ws.CustomProperties)
                            {
                                if (p.Name == "SCMZIP")
                                {
                                    bUseZip = true;
                                    break;
                                }
                            }

                            string strXml = ws.CustomProperties[i].Value.ToString();

                            if (bUseZip)
                            {
                                string strXml2 = DeCompress(strXml);
                                if (string.IsNullOrEmpty(strXml2))
                                {
                                    return new DataSet();
                                }
                                strXml = strXml2;
                            }


                            StringReader sr = new StringReader(strXml);
                            DataSet dsin = new DataSet();
                            XmlReaderSettings settings = new XmlReaderSettings();
                            // The reader rejects DTDs and resolves no external resources.
                            settings.DtdProcessing = DtdProcessing.Prohibit;
                            settings.XmlResolver = null;
                            using (XmlReader xr = XmlReader.Create(sr, settings))
                            {
                                // The upgrade runs before Replenish, so it needs T_SysSet in the
                                // stored XML; without it the upgrade throws and the outer catch
                                // reports the data as damaged.
                                dsin.ReadXml(xr);
                            }

                            //版本升级
                            DataSetHelper.DataSetUpgrade(dsin);

                            //补充完整
                            DataSetHelper.Replenish(dsin);

                            //初始化
                            ds = DataSetHelper.Init();

                            //迁移数据
                            foreach (DataTable dt in ds.Tables)
                            {
                                // Tables are matched by name but columns by position, because each
                                // stored row's ItemArray is added as it is; the stored and Init
                                // column orders must therefore line up.
                                if (dsin.Tables.Contains(dt.TableName))
                                {
                                    foreach (DataRow dr in dsin.Tables[dt.TableName].Rows)
                                    {
                                        try
                                        {
                                                dt.Rows.Add(dr.ItemArray);
                                        }
                                        catch (ArgumentException)
                                        {
                                            // An ArgumentException, such as "NaN" text that cannot
                                            // go into a numeric column, triggers one retry with
                                            // every "NaN" cell in the stored row replaced by 0. A
                                            // second failure reaches the outer catch.
                                            for (int ix = 0; ix < dr.ItemArray.Length; ix ++)
                                            {
                                                if (dr[ix].ToString() == "NaN")
                                                {
                                                    dr[ix] = 0;
                                                }
                                            }
                                            dt.Rows.Add(dr.ItemArray);
                                        }
                                    }
                                }
                            }

                            // Only the first SCMDATA property found is used.
                            return ds;
                        }
                    }
                }
            }
            catch (Exception ee2)
            {
                // Any failure shows an error box and makes the method return null.
                ds = null;
                MessageBox.Show("文件中的数据已损坏！" + ee2.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return ds;
        }
        
        /// <summary>
        /// 解压
        /// </summary>
        /// <param name="compressedString"></param>
        /// <returns></returns>
        public static string DeCompress(string compressedString)
        {
            // Delegates to ZipUtils; GetSCMDATA treats a null or empty result as no data.
            return ZipUtils.DeCompress(compressedString);
        }
    }
}
