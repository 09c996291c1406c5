/*
 * Holds the add-in's settings as static fields behind static properties, so every caller shares
 * one copy for the life of the process. Field initializers supply the defaults. GetMyConfigCache
 * then overwrites the display, number, fee and formula options from the "MySection" keys of the
 * config file through PrivUtilTools, and GetMyFacConfigCache overwrites the factory details. Until
 * those loaders run, readers see only the initializer values. LastRecFilePath works differently:
 * it rereads its key on every get instead of relying on a loaded value.
 */
using System;
using log4net;

using ExcelAddIn4Scm.Common;
using AdjustPriceControl;
using ExcelDna.Integration;
using System.IO;
using Velnera.Utils;
using System.Web.Script.Serialization;

namespace ExcelAddIn4Scm
{
    class MyConfigCache
    {
        /// <summary>
        /// Used only by the catch blocks of the two loaders, which log a failure instead of
        /// rethrowing it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(MyConfigCache));
        /// <summary>
        /// 公司投标文件是否保存为中标文件格式
        /// </summary>
        public static bool OtherSaveWinnerFile = true;
        /// <summary>
        /// Backing field for SaveWinnerFile; it stays true until GetMyConfigCache replaces it with
        /// PrivUtilTools.GetSaveWinnerFile().
        /// </summary>
        static bool saveWinnerFile = true;
        public static bool SaveWinnerFile
        {
            get { return MyConfigCache.saveWinnerFile; }
            set { MyConfigCache.saveWinnerFile = value; }

        }
        static bool autoOpenLastFile = false;
        public static bool AutoOpenLastFile
        {
            get { return MyConfigCache.autoOpenLastFile; }
            set { MyConfigCache.autoOpenLastFile = value; }
        }
        static bool showAlert = false;
        public static bool ShowAlert
        {
            get { return MyConfigCache.showAlert; }
            set { MyConfigCache.showAlert = value; }
        }
        static bool showAlertBalloon = false;
        public static bool ShowAlertBalloon
        {
            get { return MyConfigCache.showAlertBalloon; }
            set { MyConfigCache.showAlertBalloon = value; }
        }
        /// <summary>
        /// The default of 2 holds until GetMyConfigCache runs, and a blank NumberDecimal key also
        /// sets it back to 2.
        /// </summary>
        static int numberdecimal = 2;
        public static int NumberDecimal
        {
            get { return MyConfigCache.numberdecimal; }
            set { MyConfigCache.numberdecimal = value; }
        }
        static bool displayFormula = false;
        public static bool DisplayFormulaBar
        {
            get { return MyConfigCache.displayFormula; }
            set { MyConfigCache.displayFormula = value; }
        }
        /// <summary>
        /// Starts true, but GetMyConfigCache sets it to false when the ReportDisplayFormula key is
        /// blank, so a blank key does not restore this initializer.
        /// </summary>
        static bool reportDisplayFormula = true;
        public static bool ReportDisplayFormula
        {
            get { return MyConfigCache.reportDisplayFormula; }
            set { MyConfigCache.reportDisplayFormula = value; }
        }
        static bool displayMenu = true;
        public static bool DisplayMenu
        {
            get { return MyConfigCache.displayMenu; }
            set { MyConfigCache.displayMenu = value; }
        }
        static bool displayStatusBar = false;
        public static bool DisplayStatusBar
        {
            get { return MyConfigCache.displayStatusBar; }
            set { MyConfigCache.displayStatusBar = value; }
        }
        static bool displayZeros = true;
        public static bool DisplayZeros
        {
            get { return MyConfigCache.displayZeros; }
            set { MyConfigCache.displayZeros = value; }
        }

        /// <summary>
        /// Auto-property that defaults to false; neither loader here assigns it.
        /// </summary>
        public static bool UploadMyProduct { get; set; }

        /// <summary>
        /// These factory details start empty and are filled only by GetMyFacConfigCache.
        /// </summary>
        static string factoryName = "";                     //厂家名称
        static string factoryBidder = "";                  //法人或授权代表
        static string factoryEnglishName = "";              //厂家英文名称
        static string factoryContact = "";                  //厂家联系人
        static string factoryAddress = "";                 //通讯地址
        static string factoryFax = "";                     //传真
        static string projectContent = "";                   //厂家报价类容
        public static string FactoryName
        {
            get { return MyConfigCache.factoryName; }
            set { MyConfigCache.factoryName = value; }
        }
        public static string FactoryBidder
        {
            get { return MyConfigCache.factoryBidder; }
            set { MyConfigCache.factoryBidder = value; }
        }
        public static string FactoryEnglishName
        {
            get { return MyConfigCache.factoryEnglishName; }
            set { MyConfigCache.factoryEnglishName = value; }
        }
        public static string FactoryContact
        {
            get { return MyConfigCache.factoryContact; }
            set { MyConfigCache.factoryContact = value; }
        }
        public static string FactoryAddress
        {
            get { return MyConfigCache.factoryAddress; }
            set { MyConfigCache.factoryAddress = value; }
        }
        public static string FactoryFax
        {
            get { return MyConfigCache.factoryFax; }
            set { MyConfigCache.factoryFax = value; }
        }
        public static string ProjectContent
        {
            get { return MyConfigCache.projectContent; }
            set { MyConfigCache.projectContent = value; }
        }
        /// <summary>
        /// Kept as text; "1" applies until GetMyConfigCache reads GetMarkedFormulaType.
        /// </summary>
        static string markedFormulaType = "1";
        public static string MarkedFormulaType
        {
            get { return MyConfigCache.markedFormulaType; }
            set { MyConfigCache.markedFormulaType = value; }
        }

        /// <summary>
        /// Fee, Element, FactoryBus, AccessoriesProduct and Cabinet are stored as strings and never
        /// parsed here, so callers do any numeric conversion themselves.
        /// </summary>
        private static string fee = "1.0";  //儀表造價百分比例
        /// <summary>
        /// 人工儀表造價（百分比例
        /// </summary>
        public static string Fee
        {
            get { return MyConfigCache.fee; }
            set { MyConfigCache.fee = value; }
        }
        static string element = "0.0";   //元件費	
        public static string Element
        {
            get { return MyConfigCache.element; }
            set { MyConfigCache.element = value; }
        }
        static string factoryBus = "0.0";   //出厂总线 
        public static string FactoryBus
        {
            get { return MyConfigCache.factoryBus; }
            set { MyConfigCache.factoryBus = value; }
        }
        static string accessoriesProduct = "0.0"; //主机单元（附件柜
        public static string AccessoriesProduct
        {
            get { return MyConfigCache.accessoriesProduct; }
            set { MyConfigCache.accessoriesProduct = value; }
        }
        static string cabinet = "0.0";        //柜体
        public static string Cabinet
        {
            get { return MyConfigCache.cabinet; }
            set { MyConfigCache.cabinet = value; }
        }

        /// <summary>
        /// Starts false, but GetMyConfigCache sets it to true when the Formula key is blank.
        /// </summary>
        static bool formula = false;
        public static bool Formula
        {
            get { return MyConfigCache.formula; }
            set { MyConfigCache.formula = value; }
        }



        /// <summary>
        /// Reads each key through PrivUtilTools.getConfigFileValue, calling it twice per key: once
        /// to test for a blank value and once to convert it. All steps share one try block, so the
        /// first conversion that throws ends the load. The exception is logged, and every later
        /// field keeps the value it had before.
        /// </summary>
        public static void GetMyConfigCache()
        {
            try
            {
                SaveWinnerFile = PrivUtilTools.GetSaveWinnerFile();
                NumberDecimal = PrivUtilTools.GetNumberDecimal();
                AutoOpenLastFile = PrivUtilTools.GetAutoOpenLastFile();
                MarkedFormulaType = PrivUtilTools.GetMarkedFormulaType();
                MarkedFormulaType = PrivUtilTools.GetMarkedFormulaType();
                // Writes numberdecimal, the same field that NumberDecimal set a few lines above,
                // so this config-file value is the one that stays. A blank key gives 2 and "3"
                // gives 3. Text that is not an integer makes Convert.ToInt32 throw.
                numberdecimal = PrivUtilTools.getConfigFileValue("MySection", "NumberDecimal") == "" ? 2 : Convert.ToInt32(PrivUtilTools.getConfigFileValue("MySection", "NumberDecimal"));

                // With "||", the conversion runs only for a non-blank value, so a blank key means
                // true. Convert.ToBoolean accepts "true" or "false" in any letter case, so "False"
                // gives false, while "1" or "yes" throws. DisplayMenu, DisplayZeros and Formula
                // follow the same blank-means-true rule.
                showAlert = PrivUtilTools.getConfigFileValue("MySection", "ShowAlert") == "" || Convert.ToBoolean(PrivUtilTools.getConfigFileValue("MySection", "ShowAlert"));
                displayMenu = PrivUtilTools.getConfigFileValue("MySection", "DisplayMenu") == "" || Convert.ToBoolean(PrivUtilTools.getConfigFileValue("MySection", "DisplayMenu"));
                // Here the conditional makes a blank key mean false; DisplayStatusBar and
                // ReportDisplayFormula below follow the same rule.
                displayFormula = (PrivUtilTools.getConfigFileValue("MySection", "DisplayFormulaBar") == "") ? false : Convert.ToBoolean(PrivUtilTools.getConfigFileValue("MySection", "DisplayFormulaBar"));
                displayStatusBar = (PrivUtilTools.getConfigFileValue("MySection", "DisplayStatusBar") == "") ? false : Convert.ToBoolean(PrivUtilTools.getConfigFileValue("MySection", "DisplayStatusBar"));
                displayZeros = PrivUtilTools.getConfigFileValue("MySection", "DisplayZeros") == "" || Convert.ToBoolean(PrivUtilTools.getConfigFileValue("MySection", "DisplayZeros"));
                reportDisplayFormula = (PrivUtilTools.getConfigFileValue("MySection", "ReportDisplayFormula") == "") ? false : Convert.ToBoolean(PrivUtilTools.getConfigFileValue("MySection", "ReportDisplayFormula"));

                // A blank Fee key leaves fee as the blank value read instead of restoring "1.0".
                // FactoryBus, AccessoriesProduct and Cabinet behave the same way, while only
                // Element falls back to "0.0".
                fee = PrivUtilTools.getConfigFileValue("MySection", "Fee") == "" ? "" : PrivUtilTools.getConfigFileValue("MySection", "Fee");
                element = PrivUtilTools.getConfigFileValue("MySection", "Element") == "" ? "0.0" : PrivUtilTools.getConfigFileValue("MySection", "Element");
                factoryBus = PrivUtilTools.getConfigFileValue("MySection", "FactoryBus") == "" ? "" : PrivUtilTools.getConfigFileValue("MySection", "FactoryBus");
                accessoriesProduct = PrivUtilTools.getConfigFileValue("MySection", "AccessoriesProduct") == "" ? "" : PrivUtilTools.getConfigFileValue("MySection", "AccessoriesProduct");
                cabinet = PrivUtilTools.getConfigFileValue("MySection", "Cabinet") == "" ? "" : PrivUtilTools.getConfigFileValue("MySection", "Cabinet");

                formula = PrivUtilTools.getConfigFileValue("MySection", "Formula") == "" || Convert.ToBoolean(PrivUtilTools.getConfigFileValue("MySection", "Formula"));
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Copies each factory detail from its PrivUtilTools getter. If one getter throws, the
        /// error is logged and the remaining details keep their earlier values.
        /// </summary>
        public static void GetMyFacConfigCache()
        {
            try
            {
                FactoryName = PrivUtilTools.GetFactoryName();
                FactoryBidder = PrivUtilTools.GetFactoryBidder();
                FactoryEnglishName = PrivUtilTools.GetFactoryEnglishName();
                FactoryContact = PrivUtilTools.GetFactoryContact();
                FactoryAddress = PrivUtilTools.GetFactoryAddress();
                FactoryFax = PrivUtilTools.GetFactoryFax();
                ProjectContent = PrivUtilTools.GetProjectContent();
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        /// <summary>
        /// The getter does not depend on any earlier set: on every access it reads the
        /// LastRecFilePath key and stores the result in _LastRecFilePath before returning it.
        /// </summary>
        public static string LastRecFilePath
        {
            get
            {
                string fileNameAndType = PrivUtilTools.GetWinnerFileAndType(m_DataLayer, "MySetting.ini", "MySetting");
                _LastRecFilePath = PrivUtilTools.getConfigFileValue("MySection", "LastRecFilePath");
                // A blank key falls back to an ExWinnerData folder at the root of the drive
                // holding the add-in's base directory. For example, base "D:\Tools\AddIn\" has
                // root "D:\", which gives "D:\ExWinnerData".
                if (string.IsNullOrEmpty(_LastRecFilePath)) _LastRecFilePath = Path.Combine(Path.GetPathRoot(AppDomain.CurrentDomain.BaseDirectory), "ExWinnerData");
                return _LastRecFilePath;
            }
            set { _LastRecFilePath = value; }
        }
        static string _LastRecFilePath = "";
        /// <summary>
        /// Created during type initialization together with the other static fields, so it already
        /// exists when LastRecFilePath passes it to GetWinnerFileAndType.
        /// </summary>
        static Velnera.Common.DataLayer2 m_DataLayer = Velnera.Common.DataLayer2.getInstance(true, "", "", "", Velnera.Utils.GlobalDefines.SoftwareSubmitFrom.FEI_BIAO, "", ConfigCache.AppVersion);
    }
}
