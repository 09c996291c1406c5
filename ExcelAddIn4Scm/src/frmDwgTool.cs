/*
 * Keeps a single frmDwgTool at a time. CreateForm builds a new one with a fixed argument array on
 * first use or after the previous one was disposed. Instance returns the stored field as is, so it
 * is null before CreateForm runs and may be a disposed form afterwards. The nested classes are
 * plain data holders for batch model selection: a cabinet name paired with a list of BOM entries,
 * each with a count and a type string.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Velnera.Utils;
using ScmClient.Components;
using Newtonsoft.Json.Linq;
using NetServ.Net.Json;
using System.Data.Common;

namespace ExcelAddIn4Scm
{
    public partial class frmDwgTool : Form
    {
        private static frmDwgTool instance;
        public static frmDwgTool Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// my new constructor
        /// </summary>
        /// <param name="args"></param>
        public frmDwgTool(string[] args)
        {
            InitializeComponent(args);
        }

        public static frmDwgTool CreateForm()
        {
            // The IsDisposed check lets the form be recreated after it has been closed, instead of
            // returning a dead instance.
            if (instance == null || instance.IsDisposed)
            {
                string[] args = new string[] { "EXWINNER" };
                instance = new frmDwgTool(args);
            }
            return instance;
        }
        #region 下来为批量选取模型功能增加的类
        /// <summary>
        /// 输出的组合Cabinet类
        /// </summary>
        public class ExportCabInfo
        {
            public string sCabName = "";
            public List<ExportBomInfo> bomList = new List<ExportBomInfo>();
        }
        /// <summary>
        /// 输出的Bom类
        /// </summary>
        public class ExportBomInfo
        {
            public int num;
            public string sBomType = "";
        }
        #endregion
    }
}
