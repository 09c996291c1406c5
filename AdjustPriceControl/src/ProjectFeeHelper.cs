/*
 * Keeps the pricing configuration as XML files in a ProjectFeeXml folder beside the application,
 * and moves that data between disk, strings and object lists. Every file method joins its file
 * name to the shared basePath, then reads or writes through XmlHelper with UTF-8. For list reads
 * it passes the list subclasses declared below as the type argument, so the serializer sees their
 * root element names. The system-level wrappers fix file names such as SystemFeeType.xml and
 * SystemFee.xml and forward to the generic methods. The data classes hold every value as a string
 * attribute, so callers must parse any numbers themselves.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace AdjustPriceControl
{
    /// <summary>
    /// 项目造价Xml文件操作类
    /// </summary>
    public class ProjectFeeHelper
    {
        /// <summary>
        /// Computed once, when the type is first used, from the application's base directory. It is
        /// a public mutable static, and each method combines it with the file name at call time, so
        /// reassigning it redirects every later read, write and delete. Path.Combine returns the
        /// file name unchanged when that name is already rooted, so an absolute path bypasses this
        /// folder.
        /// </summary>
        public static string basePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectFeeXml");
        /// <summary>
        /// 读取取费类型文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static FeeTypeRoot GetFeeType(string fileName)
        {
            string filePath = Path.Combine(basePath, fileName);
            // A missing file is not an error here. The caller gets a newly built default with
            // SuitFeeType "1" and FeeValue "0". That default is neither cached nor written to
            // disk, so it persists only if the caller passes it to SaveFeeType.
            if (!File.Exists(filePath))
            {
                FeeTypeRoot feeTypeRoot = new FeeTypeRoot();
                feeTypeRoot.FeeType = new FeeType();
                feeTypeRoot.FeeType.SuitFeeType = "1";
                feeTypeRoot.FeeType.FeeValue = "0";
                return feeTypeRoot;
            }
            // Only the path is checked before this call. A file that exists but holds malformed
            // XML reaches XmlHelper, and what happens then depends on that helper.
            FeeTypeRoot root = XmlHelper.XmlDeserializeFromFile<FeeTypeRoot>(filePath, Encoding.UTF8);
            return root;
        }

        /// <summary>
        /// 保存取费类型文件
        /// </summary>
        /// <param name="feeTypeRoot"></param>
        /// <param name="fileName"></param>
        public static void SaveFeeType(FeeTypeRoot feeTypeRoot, string fileName)
        {
            string filePath = Path.Combine(basePath, fileName);
            // Writes to the same basePath-relative name that GetFeeType reads, so a save followed
            // by a load with the same fileName round-trips through FeeTypeRoot.
            XmlHelper.XmlSerializeToFile<FeeTypeRoot>(feeTypeRoot, filePath, Encoding.UTF8);
        }

        /// <summary>
        /// 通过字符串获取取费类型
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static FeeTypeRoot GetFeeTypeByString(string str)
        {
            // Parses XML text that is already in memory, such as the string returned by
            // GetFeeFile, instead of a path. The encoding argument is passed on to XmlHelper.
            FeeTypeRoot root = XmlHelper.XmlDeserialize<FeeTypeRoot>(str, Encoding.UTF8);
            return root;
        }

        /// <summary>
        /// 读取取费文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string GetFeeFile(string fileName)
        {
            string filePath = Path.Combine(basePath, fileName);
            // Returns the raw file text without parsing it. Unlike GetFeeType there is no
            // existence check, so a missing file makes the StreamReader constructor throw
            // FileNotFoundException to the caller.
            StreamReader sr = new StreamReader(filePath, Encoding.UTF8);
            String line = string.Empty;
            line = sr.ReadToEnd();
            sr.Close();
            return line;
        }

        /// <summary>
        /// 读取取费区间列表
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static List<FeeSection> GetFeeSectionList(string fileName)
        {
            string filePath = Path.Combine(basePath, fileName);
            // A missing file yields an empty list, never null, so callers can iterate without a
            // null check. It is a FeeSectionList, so once saved it reads back under that root.
            if (!File.Exists(filePath))
            {
                return new FeeSectionList();
            }
            // The FeeSectionList result can be assigned to List<FeeSection> because FeeSectionList
            // derives from it. The subclass is needed only so that its XmlRoot name applies during
            // deserialization.
            List<FeeSection> list = XmlHelper.XmlDeserializeFromFile<FeeSectionList>(filePath, Encoding.UTF8);
            return list;
        }

        /// <summary>
        /// 保存取费区间列表
        /// </summary>
        /// <param name="feeSectionList"></param>
        /// <param name="fileName"></param>
        public static void SaveFeeSectionList(List<FeeSection> feeSectionList, string fileName)
        {
            string filePath = Path.Combine(basePath, fileName);
            // The generic argument here is the base List<FeeSection>, not the FeeSectionList
            // subclass that the reading methods use.
            XmlHelper.XmlSerializeToFile<List<FeeSection>>(feeSectionList, filePath, Encoding.UTF8);
        }

        /// <summary>
        /// 通过字符串获取取费区间
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static List<FeeSection> GetFeeSectionListByString(string str)
        {
            // Converts the string form of a section list, for example text obtained from
            // GetSystemFeeSectionListFile, back into objects, using the same FeeSectionList root
            // as the file reader.
            List<FeeSection> feeSectionList = XmlHelper.XmlDeserialize<FeeSectionList>(str, Encoding.UTF8);
            return feeSectionList;
        }

        /// <summary>
        /// 读取取费类型文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static List<SuitFeeItem> GetSuitFeeItemList(string fileName)
        {
            string filePath = Path.Combine(basePath, fileName);

            // There is no File.Exists guard before this call, so a missing SystemChildSuitFee.xml
            // or other name goes straight to XmlHelper.
            List<SuitFeeItem> list = XmlHelper.XmlDeserializeFromFile<SuitFeeItemList>(filePath, Encoding.UTF8);
            return list;
        }

        /// <summary>
        /// 获取公式分组列表
        /// </summary>
        /// <returns></returns>
        public static List<FormulaGroup> GetFormulaGroupList(string fileName)
        {
            string filePath = Path.Combine(basePath, fileName);

            // This is the string overload. The parameterless GetFormulaGroupList and its _X, _S
            // and _AddX variants all resolve to it with fixed file names.
            List<FormulaGroup> list = XmlHelper.XmlDeserializeFromFile<FormulaGroupList>(filePath, Encoding.UTF8);
            return list;
        }

        public static void SaveFormulaGroupList(List<FormulaGroup> formulaGroupList)
        {
            // The file name is fixed, so this writes the same FormulaGroup.xml that the
            // parameterless GetFormulaGroupList reads. The generic type is inferred from the
            // argument as List<FormulaGroup>.
            string filePath = Path.Combine(basePath, "FormulaGroup.xml");
            XmlHelper.XmlSerializeToFile(formulaGroupList, filePath, Encoding.UTF8);
        }

        public static void SaveFormulaList(string fileName, List<Formula> formulaList)
        {
            string filePath = Path.Combine(basePath, fileName);
            // Saves under a caller-chosen name. The type is inferred as List<Formula>, so the
            // FormulaList subclass and its root name are not involved in this call.
            XmlHelper.XmlSerializeToFile(formulaList, filePath, Encoding.UTF8);
        }

        /* 以下为系统级取费数据 */

        /// <summary>
        /// 获取取费类型
        /// </summary>
        /// <returns></returns>
        public static FeeTypeRoot GetSystemFeeType()
        {
            // System fee type helpers share the one file name SystemFeeType.xml for reading,
            // saving and raw text. A missing file therefore still yields the default from
            // GetFeeType.
            return GetFeeType("SystemFeeType.xml");
        }

        /// <summary>
        /// 保存取费类型
        /// </summary>
        /// <param name="feeTypeRoot"></param>
        public static void SaveSystemFeeType(FeeTypeRoot feeTypeRoot)
        {
            SaveFeeType(feeTypeRoot,"SystemFeeType.xml");
        }

        /// <summary>
        /// 根据字符串获取系统取费类型
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static FeeTypeRoot GetSystemFeeTypeByString(string str)
        {
            // A pass-through kept alongside the other system methods. It does not touch
            // SystemFeeType.xml; it only parses the given text.
            return GetFeeTypeByString(str);
        }

        /// <summary>
        /// 读取系统取费类型文件
        /// </summary>
        /// <returns></returns>
        public static string GetSystemFeeTypeFile()
        {
            // Gives the caller the unparsed XML of SystemFeeType.xml, which
            // GetSystemFeeTypeByString can turn back into a FeeTypeRoot.
            return GetFeeFile("SystemFeeType.xml");
        }

        /// <summary>
        /// GetSystemFeeSectionList
        /// </summary>
        /// <returns></returns>
        public static List<FeeSection> GetSystemFeeSectionList()
        {
            // Because of the existence check in GetFeeSectionList, a missing SystemFee.xml gives
            // an empty list here rather than an exception.
            return GetFeeSectionList("SystemFee.xml");
        }

        /// <summary>
        /// 获取系统公式分组
        /// </summary>
        /// <returns></returns>
        public static List<FormulaGroup> GetFormulaGroupList()
        {
            // Overload resolution picks this method when no argument is given. It reads the local
            // FormulaGroup.xml that SaveFormulaGroupList writes.
            return GetFormulaGroupList("FormulaGroup.xml");
        }

        /// <summary>
        /// 获取云端合并公式分组
        /// </summary>
        /// <returns></returns>
        public static List<FormulaGroup> GetFormulaGroupList_X()
        {
            // Reads FormulaGroup_X.xml, the file that SaveFormulaGroupList_X writes. The pair
            // stays separate from FormulaGroup.xml, so loading or saving one never changes the
            // other.
            return GetFormulaGroupList("FormulaGroup_X.xml");
        }

        /// <summary>
        /// 保存云端合并公式分组
        /// </summary>
        /// <param name="formulaGroupList"></param>
        public static void SaveFormulaGroupList_X(List<FormulaGroup> formulaGroupList)
        {
            // The same steps as SaveFormulaGroupList, with only the target file changed to
            // FormulaGroup_X.xml.
            string filePath = Path.Combine(basePath, "FormulaGroup_X.xml");
            XmlHelper.XmlSerializeToFile(formulaGroupList, filePath, Encoding.UTF8);
        }

        /// <summary>
        /// 获取备份前本地公式分组
        /// </summary>
        /// <returns></returns>
        public static List<FormulaGroup> GetFormulaGroupList_S()
        {
            // Only a reader for FormulaGroup_S.xml appears in this class. Like every formula group
            // read, it has no missing-file fallback.
            return GetFormulaGroupList("FormulaGroup_S.xml");
        }

        /// <summary>
        /// 获取待添加公式分组
        /// </summary>
        /// <returns></returns>
        public static List<FormulaGroup> GetFormulaGroupList_AddX()
        {
            // Reads FormulaGroup_AddX.xml with the same FormulaGroupList root as the other group
            // files, so all four files share one XML shape.
            return GetFormulaGroupList("FormulaGroup_AddX.xml");
        }

        /// <summary>
        /// SaveSystemFeeSectionList
        /// </summary>
        /// <param name="feeSectionList"></param>
        public static void SaveSystemFeeSectionList(List<FeeSection> feeSectionList)
        {
            // Writes SystemFee.xml, the file that GetSystemFeeSectionList and
            // GetSystemFeeSectionListFile read.
            SaveFeeSectionList(feeSectionList, "SystemFee.xml");
        }

        /// <summary>
        /// 根据字符串获取系统取费区间
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static List<FeeSection> GetSystemFeeSectionListByString(string str)
        {
            return GetFeeSectionListByString(str);
        }

        /// <summary>
        /// 读取系统取费区间文件
        /// </summary>
        /// <returns></returns>
        public static string GetSystemFeeSectionListFile()
        {
            // Returns raw text from SystemFee.xml. It throws if the file is absent, whereas
            // GetSystemFeeSectionList returns an empty list in that case.
            return GetFeeFile("SystemFee.xml");
        }

        /// <summary>
        /// GetSystemSuitFeeItemList
        /// </summary>
        /// <returns></returns>
        public static List<SuitFeeItem> GetSystemSuitFeeItemList()
        {
            // Reads SystemChildSuitFee.xml. No save method for this file exists in this class.
            return GetSuitFeeItemList("SystemChildSuitFee.xml");
        }
        /// <summary>
        /// 删除配置文件
        /// </summary>
        /// <param name="fileName"></param>
        public static void DeleteXmlFile(string fileName)
        {
            // Deleting a file that is absent is a no-op. Any exception, such as a locked file or
            // denied access, is swallowed, so callers cannot tell whether the file was removed.
            try
            {
                string filePath = Path.Combine(basePath, fileName);
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch
            {
                
            }
        }
    }

    #region 取费类型
    /// <summary>
    /// 取费类型
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("FeeType")]
    public class FeeType
    {
        /// <summary>
        /// Backing fields for the two attributes. Both stay null on a new FeeType until they are
        /// set, as GetFeeType does for its default.
        /// </summary>
        private string suitfeetype;
        private string feevalue;


        /// <summary>
        /// 取费类型
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("SuitFeeType")]
        public string SuitFeeType
        {
            get
            {
                return this.suitfeetype;
            }
            set
            {
                this.suitfeetype = value;
            }
        }

        /// <summary>
        /// 费率值
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("FeeValue")]
        public string FeeValue
        {
            get
            {
                return this.feevalue;
            }
            set
            {
                this.feevalue = value;
            }
        }
    }

    /// <summary>
    /// 取费类型根节点
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("FeeTypeRoot")]
    public class FeeTypeRoot
    {
        /// <summary>
        /// The root wraps a single FeeType child element, so the XML is a FeeTypeRoot element
        /// containing one FeeType element that carries two attributes.
        /// </summary>
        private FeeType feetype;

        [System.Xml.Serialization.XmlElementAttribute("FeeType")]
        public FeeType FeeType
        {
            get
            {
                return this.feetype;
            }
            set
            {
                this.feetype = value;
            }
        }
    }

    /// <summary>
    /// 取费区间
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("FeeSection")]
    public class FeeSection
    {
        /// <summary>
        /// 计算精度
        /// </summary>
        private string calculatescale;
        /// <summary>
        /// 区间下限金额
        /// </summary>
        private string downlimitprice;

        /// <summary>
        /// 计算精度
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("CalculateScale")]
        public string CalculateScale
        {
            // The getter and setter pass the text through unchanged. The serializer writes it as
            // the CalculateScale attribute of each FeeSection element, and no parsing or range
            // check happens here.
            get
            {
                return this.calculatescale;
            }
            set
            {
                this.calculatescale = value;
            }
        }

        /// <summary>
        /// 区间下限金额
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("DownLimitPrice")]
        public string DownLimitPrice
        {
            get
            {
                // The lower bound is kept as text, so any numeric comparison between sections must
                // parse it first.
                return this.downlimitprice;
            }
            set
            {
                this.downlimitprice = value;
            }
        }
    }

    /// <summary>
    /// 取费区间根节点
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("FeeSectionList")]
    public class FeeSectionList : List<FeeSection>
    {

    }

    #endregion

    /// <summary>
    /// 取费类型
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("SuitFeeItem")]
    public class SuitFeeItem
    {
        /// <summary>
        /// 取费类型名称
        /// </summary>
        private string suitfeename;
        /// <summary>
        /// 显示顺序
        /// </summary>
        private string displayorder;
        /// <summary>
        /// 费率值
        /// </summary>
        private string feevalue;

        /// <summary>
        /// 取费类型名称
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("SuitFeeName")]
        public string SuitFeeName
        {
            // Each SuitFeeItem becomes one SuitFeeItem element inside a SuitFeeItemList root, with
            // its name, order and rate as attributes.
            get
            {
                return this.suitfeename;
            }
            set
            {
                this.suitfeename = value;
            }
        }

        /// <summary>
        /// 显示顺序
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("DisplayOrder")]
        public string DisplayOrder
        {
            get
            {
                // The display order is a string, so sorting on it directly compares text. For
                // example, "10" sorts before "2".
                return this.displayorder;
            }
            set
            {
                this.displayorder = value;
            }
        }

        /// <summary>
        /// 费率值
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("FeeValue")]
        public string FeeValue
        {
            get
            {
                return this.feevalue;
            }
            set
            {
                this.feevalue = value;
            }
        }
    }

    /// <summary>
    /// 子单位工程取费类型根节点
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("SuitFeeItemList")]
    public class SuitFeeItemList : List<SuitFeeItem>
    {

    }



    /// <summary>
    /// 公式分组
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("FormulaGroup")]
    public class FormulaGroup
    {
        /// <summary>
        /// 组名
        /// </summary>
        private string name;
        /// <summary>
        /// 显示顺序
        /// </summary>
        private string displayorder;
        /// <summary>
        /// 组Guid
        /// </summary>
        private string guid;
        /// <summary>
        /// 是否默认分组
        /// </summary>
        private string isdefault;
        /// <summary>
        /// 公式分组类型
        /// </summary>
        private string isformula;

        /// <summary>
        /// 组名
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("Name")]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// 显示顺序
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("DisplayOrder")]
        public string DisplayOrder
        {
            get
            {
                return this.displayorder;
            }
            set
            {
                this.displayorder = value;
            }
        }

        /// <summary>
        /// 组Guid
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("Guid")]
        public string Guid
        {
            get
            {
                // The group identifier is stored as plain text. Nothing here generates it or
                // checks that it is unique across a list.
                return this.guid;
            }
            set
            {
                this.guid = value;
            }
        }

        /// <summary>
        /// 是否默认分组
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("IsDefault")]
        public string IsDefault
        {
            get
            {
                // The value is read and written as text with no conversion to bool, so any string
                // in the file is accepted unchanged.
                return this.isdefault;
            }
            set
            {
                this.isdefault = value;
            }
        }

        /// <summary>
        /// 公式分组类型
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("IsFormula")]
        public string IsFormula
        {
            get
            {
                return this.isformula;
            }
            set
            {
                this.isformula = value;
            }
        }
    }

    /// <summary>
    /// 公式分组
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("FormulaGroups")]
    public class FormulaGroupList : List<FormulaGroup>
    {

    }

    /// <summary>
    /// 项目公式
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute("Formula")]
    public class Formula
    {
        /// <summary>
        /// Formula values are held as text attributes. Expression is kept verbatim, and nothing in
        /// this class evaluates it.
        /// </summary>
        private string id;
        private string name;
        private string code;
        private string expression;

        [System.Xml.Serialization.XmlAttributeAttribute("Id")]
        public string Id
        {
            get
            {
                return this.id; 
            }
            set
            {
                this.id = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("Name")]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("Code")]
        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("Expression")]
        public string Expression
        {
            get
            {
                // Returned exactly as read from or written to the Expression attribute, with no
                // validation of its syntax.
                return this.expression;
            }
            set
            {
                this.expression = value;
            }
        }
    }

    /// <summary>
    /// 公式根节点
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("FormulaList")]
    public class FormulaList : List<Formula>
    {

    }
}
