/*
 * Collects the visible single-line and multi-line texts of a drawing's model space as textInfo
 * records, then orders them top row first and left to right within a row. dumpBlocks reads either
 * the whole model space or only texts whose centre lies in a window, and results add to earlier
 * ones until Clear. Static helpers erase blank texts, switch text styles with a missing typeface
 * to 宋体, clean spaces, and split and compare codes made of a prefix and a trailing number. The
 * pdBomInfo, pdListInfo and cabInfo classes only hold data.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Teigha.Runtime;
using Teigha.DatabaseServices;
using Teigha.Geometry;
using Teigha.GraphicsInterface;
using log4net;
using Exception = Teigha.Runtime.Exception;
using System.Windows.Forms;
using System.Drawing;

namespace DwgGrillToolControl
{
    /// <summary>
    /// One text found in model space. sVal is the trimmed string and sText is the same after
    /// clearSpace. The dump methods leave the bom, pdInfo, cab and txtType fields unset.
    /// </summary>
    public class textInfo
    {
        public string sText;
        public string sVal;
        public Extents3d extents;
        public ObjectId ID;
        public Point2d point;
        public pdBomInfo bom;
        public pdListInfo pdInfo;
        public cabInfo cab;
        public TxtType txtType;
        
    }
    public class pdBomInfo
    {
        public bool isBom = false;
        public string Type = "";
        public List<textInfo> txtList = new List<textInfo>();
        public Extents3d extents = new Extents3d();
        public pdBomInfo()
        { }
    }
    public class pdListInfo
    {
        public int num = 0;
        public bool isBom = false;
        public string Type = "";
        public List<pdBomInfo> bomArray = new List<pdBomInfo>();
        public int Flag;//0是坐标，1是标题
        public cabInfo cab;
        public int oldNum;
        public pdListInfo()
        { }
    }
    public class cabInfo
    {
        public string sName = "";
        public List<textInfo> cabNameTextList = new List<textInfo>();
        public Extents3d extents = new Extents3d();
        public List<pdListInfo> pdListInfoArray = new List<pdListInfo>();
        public Extents3d cabExtents = new Extents3d();
        public cabInfo()
        { }
    }
    /// <summary>
    /// textArray persists across calls: both dumpBlocks overloads append to it and re-sort the
    /// whole list, so call Clear between drawings. lastErrInfo keeps only the most recent entity
    /// error.
    /// </summary>
    public class DbDumper
    {
        public List<textInfo> textArray;
        Database database;
        public static string errInfo = "";

        public string lastErrInfo = "";

        public DbDumper()
        {
            textArray = new List<textInfo>();
        }

        public void Clear()
        {
            textArray.Clear();
        }

        public void Dispose()
        {
            if (textArray != null)
            {
                textArray.Clear();
                textArray = null;
            }
        }

        /// <summary>
        /// Skips invisible entities and dispatches on the runtime class name. Only AcDbText and
        /// AcDbMText produce records; lines, block references and any other class are ignored.
        /// </summary>
        private void dumpEntity(Entity pEnt)
        {
            if (!pEnt.Visible)
                return;
            switch (pEnt.GetRXClass().Name)
            {
                case "AcDbText":
                    dumpDBText((DBText)pEnt);
                    break;
                case "AcDbMText":
                    dumpMText((MText)pEnt);
                    break;
                case "AcDbLine":
                case "AcDbBlockReference":
                    break;
            }
        }

        /// <summary>
        /// Erases single-line or multi-line texts whose string is blank. The entity must be open
        /// for write, as clearBlock opens it.
        /// </summary>
        private static void clearEntity(Entity pEnt)
        {
            if (!pEnt.Visible)
                return;
            switch (pEnt.GetRXClass().Name)
            {
                case "AcDbText"://单行文字
                    DBText dt = (DBText)pEnt;
                    if (dt.TextString.Trim() == "")
                    {
                        pEnt.Erase();
                    }
                    break;
                case "AcDbMText":
                    MText mt = (MText)pEnt;
                    if (mt.Text.Trim() == "")
                    {
                        pEnt.Erase();
                    }
                    break;
            }
        }

        /// <summary>
        /// Keeps an entity only when the centre of its extents lies strictly inside the window, so
        /// startPt is the top-left corner and endPt the bottom-right. For example, with start
        /// (0,100) and end (50,0), a centre at (10,20) is kept but one at (50,20) is not, because
        /// the bounds are exclusive.
        /// </summary>
        private void dumpEntity(Entity pEnt,Point3d startPt,Point3d endPt)
        {
            Point3d pt1,pt2;
            Extents3d ex=pEnt.GeometricExtents;
            pt1 = ex.MaxPoint;
            pt2 = pEnt.GeometricExtents.MinPoint;
            double x, y;
            x=(pt2.X+pt1.X)/2;
            y=(pt2.Y+pt1.Y)/2;
            if (x > startPt.X && x < endPt.X && y<startPt.Y && y>endPt.Y )
            {
                dumpEntity(pEnt);
            }

        }

        private void dumpMText(MText pMText)
        {
            // Emptiness is tested on Contents, which still includes formatting codes, while the
            // stored strings come from Text, the plain text.
            if (pMText.Contents.Trim() != "")
            {
                textInfo thisTxt = new textInfo();
                string sTxt = pMText.Text.Trim();
                sTxt = clearSpace(sTxt);
                thisTxt.sVal = pMText.Text.Trim();
                thisTxt.sText = sTxt;
                thisTxt.extents = pMText.GeometricExtents;
                thisTxt.ID = pMText.Id;
                Point3d pt_max, pt_min;
                Extents3d ex = pMText.GeometricExtents;
                pt_max = ex.MaxPoint;
                pt_min = pMText.GeometricExtents.MinPoint;
                double x, y;
                x = (pt_min.X + pt_max.X) / 2;
                y = (pt_min.Y + pt_max.Y) / 2;
                thisTxt.point = new Point2d(x, y);
                
                textArray.Add(thisTxt);
            }
        }

        private void dumpDBText(DBText pText)
        {
            if (pText.TextString.Trim() != "")
            {
                textInfo thisTxt = new textInfo();
                string sTxt = pText.TextString.Trim();
                sTxt = clearSpace(sTxt);
                thisTxt.sVal = pText.TextString.Trim();
                thisTxt.extents = pText.GeometricExtents;
                thisTxt.sText = sTxt;
                thisTxt.ID = pText.Id;
                Point3d pt_max, pt_min;
                Extents3d ex = pText.GeometricExtents;
                pt_max = ex.MaxPoint;
                pt_min = pText.GeometricExtents.MinPoint;
                double x, y;
                x = (pt_min.X + pt_max.X) / 2;
                y = (pt_min.Y + pt_max.Y) / 2;
                thisTxt.point = new Point2d(x, y);
                
                textArray.Add(thisTxt);
            }
        }

        /// <summary>
        /// Scans every block table record but reads only model space, matched by name without
        /// regard to case. An entity whose read or dump throws a Teigha exception is skipped and
        /// its message kept in lastErrInfo. Other exception types are not caught here.
        /// </summary>
        public void dumpBlocks(Database pDb)
        {
            database = pDb;
            using (BlockTable blkTable = (BlockTable)pDb.BlockTableId.GetObject(OpenMode.ForRead))
            {
                foreach (ObjectId id in blkTable)
                {
                    using (BlockTableRecord bTableRecord = (BlockTableRecord)id.GetObject(OpenMode.ForRead))
                    {
                        if (bTableRecord.Name.ToUpper() == BlockTableRecord.ModelSpace.ToUpper())
                        {
                            foreach (ObjectId eId in bTableRecord)
                            {
                                try
                                {
                                    using (Entity ent = (Entity)eId.GetObject(OpenMode.ForRead))
                                    {
                                        dumpEntity(ent);
                                    }
                                }
                                catch (Exception err)
                                {
                                    lastErrInfo = err.Message;
                                }
                            }
                        }
                    }
                }
            }
            pdSort(ref textArray);
        }
        /// <summary>
        /// Erases blank texts in model space. Teigha exceptions from an entity are swallowed, so
        /// the rest of the space is still processed.
        /// </summary>
        public static void clearBlock(Database pDb)
        {
            using (BlockTable blkTable = (BlockTable)pDb.BlockTableId.GetObject(OpenMode.ForRead))
            {
                foreach (ObjectId id in blkTable)
                {
                    using (BlockTableRecord bTableRecord = (BlockTableRecord)id.GetObject(OpenMode.ForRead))
                    {
                        if (bTableRecord.Name.ToUpper() == BlockTableRecord.ModelSpace.ToUpper())
                        {
                            foreach (ObjectId eId in bTableRecord)
                            {
                                try
                                {
                                    using (Entity ent = (Entity)eId.GetObject(OpenMode.ForWrite))
                                    {
                                        clearEntity(ent);
                                    }
                                }
                                catch (Exception err)
                                {
                                    string s=err.Message;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same scan as dumpBlocks(Database), but each entity must first pass the window test in
        /// dumpEntity.
        /// </summary>
        public void dumpBlocks(Database pDb,Point3d startPt,Point3d endPt)
        {
            database = pDb;
            using (BlockTable blkTable = (BlockTable)pDb.BlockTableId.GetObject(OpenMode.ForRead))
            {
                foreach (ObjectId id in blkTable)
                {
                    using (BlockTableRecord bTableRecord = (BlockTableRecord)id.GetObject(OpenMode.ForRead))
                    {
                        if (bTableRecord.Name.ToUpper() == BlockTableRecord.ModelSpace.ToUpper())
                        {
                            foreach (ObjectId eId in bTableRecord)
                            {
                                try
                                {
                                    using (Entity ent = (Entity)eId.GetObject(OpenMode.ForRead))
                                    {
                                        dumpEntity(ent, startPt, endPt);
                                    }
                                }
                                catch (Exception err)
                                {
                                    lastErrInfo = err.Message;
                                }
                            }
                        }
                    }
                }
            }
            pdSort(ref textArray);
        }
        
        /// <summary>
        /// 获取系统中所有的字体
        /// </summary>
        /// <returns></returns>
        public static string getFontList()
        {
            // Builds one string of installed font family names, each followed by CRLF; callers
            // search it as plain text.
            System.Drawing.Text.InstalledFontCollection fonts =
                new System.Drawing.Text.InstalledFontCollection();
            FontFamily[] fs = fonts.Families;
            StringBuilder sb = new StringBuilder();
            foreach (FontFamily f in fs)
            {
                sb.Append(f.Name + "\r\n");
            }
            return sb.ToString();
        }
        /// <summary>
        /// 字体不正确的修改为"宋体"
        /// </summary>
        /// <param name="pDb"></param>
        public static void dumpTextStyles(Database pDb)
        {
            
            using (TextStyleTable txtTable = (TextStyleTable)pDb.TextStyleTableId.GetObject(OpenMode.ForWrite))
            {
                foreach (ObjectId id in txtTable)
                {
                    using (TextStyleTableRecord txtTable0Rec = (TextStyleTableRecord)id.GetObject(OpenMode.ForWrite))
                    {
                        FontDescriptor sFont = txtTable0Rec.Font;
                        // Contains is a substring search over the joined names, so a typeface that
                        // is part of an installed name counts as installed. An empty typeface
                        // always matches Contains, which is why it is tested separately. The font
                        // list is rebuilt for every style.
                        if (!getFontList().Contains(sFont.TypeFace) || sFont.TypeFace == "")
                        {
                            // Only the typeface changes; bold, italic, character set and
                            // pitch-and-family are carried over.
                            FontDescriptor sNewFont = new FontDescriptor("宋体", sFont.Bold, sFont.Italic, sFont.CharacterSet, sFont.PitchAndFamily);
                            txtTable0Rec.Font = sNewFont;
                        }
                    }
                }
            }
            
        }
        /// <summary>
        /// 比较两个盘点单编号的大小：返回数字部分的差,如果没有数字，则为“0”
        /// </summary>
        /// <param name="str1"></param>
        /// <param name="str2"></param>
        /// <returns></returns>
        public static int Compare(string str1,string str2)
        {
            string aChar = null;
            string aNum = null;
            string bChar = null;
            string bNum = null;
            // For a null input, splitCharAndNum leaves both outputs null. int.Parse(null) then
            // throws, and the number counts as 0.
            splitCharAndNum(str1,ref aChar,ref aNum);
            splitCharAndNum(str2,ref bChar,ref bNum);
            int aInt;
            // A number too large for int also fails to parse and counts as 0.
            try
            {
                aInt = int.Parse(aNum);
            }
            catch
            {
                aInt = 0;
            }
            int bInt;
            try
            {
                bInt = int.Parse(bNum);

            }
            catch
            {
                bInt = 0;
            }
            // Prefixes decide first, by culture-sensitive string comparison; only equal prefixes
            // compare by number. For example, A10 vs A9 gives 10 - 9 = 1, so A10 sorts after A9,
            // unlike with a plain string comparison.
            if(string.Compare(aChar,bChar)!=0)
            {
                return string.Compare(aChar, bChar);
            }
            return aInt - bInt;
        }
        /// <summary>
        /// 拆分盘点单来！分离字符串和数字
        /// </summary>
        /// <param name="srcStr"></param>
        /// <param name="charStr"></param>
        /// <param name="numStr"></param>
        public static void splitCharAndNum(string srcStr, ref string charStr, ref string numStr)
        {
            if(srcStr==null)
            {
                return;
            }
            char[] chars=srcStr.ToCharArray();
            int index=-1;
            // Scans from the end for the last non-digit, and everything after it is the number.
            // For example, PD012 stops at D (index 1), giving PD and 012. An all-digit string
            // leaves index at -1, so the prefix is empty.
            for(int i=chars.Length-1;i>=0;i--)
            {
                if(chars[i]>='0'&&chars[i]<='9')
                {
                    continue;
                }
                else
                {
                    index=i;
                    break;
                }
            }
            charStr = srcStr.Substring(0, index + 1);
            numStr=srcStr.Substring(index+1);
            // An empty digit part, from a string that ends in a non-digit or is empty, becomes 0
            // so the number still parses.
            if(numStr==null||numStr=="")
            {
                numStr="0";
            }
        }
        /// <summary>
        /// 分离“BC11096中变频”中的C和E，编码和名称
        /// </summary>
        /// <param name="srcStr"></param>
        /// <param name="CStr"></param>
        /// <param name="EStr"></param>
        /// <returns></returns>
        public static bool splitCAndE(string srcStr, ref string CStr, ref string EStr)
        {
            if (srcStr == null||srcStr=="")
            {
                return false;
            }
            char[] chars = srcStr.ToCharArray();
            if(chars.Length<1)
            {
                return false;
            }
            // 19968 is U+4E00, where the CJK Unified Ideographs block begins. Strings not starting
            // with such a character are rejected.
            if(chars[0]<(char)19968)
            {
                return false;
            }
            int index = -1;
            // Finds the last ideograph after position 0. That character is dropped; the text
            // before it goes to CStr and the text after it to EStr. For example, 中AB文X gives 中AB
            // and X. If the only ideograph is at position 0, false is returned and the refs are
            // unchanged.
            for(int i=chars.Length-1;i>0;i--)
            {
                if(chars[i]>=(char)19968)
                {
                    index = i;
                    break;
                }
            }
            if(index==-1)
            {
                return false;
            }
            CStr = srcStr.Substring(0, index);
            EStr = srcStr.Substring(index + 1);
            return true;
        }
        /// <summary>
        /// 清除字符串中的空格，首尾空格除外
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string clearSpace(string str)
        {
            // Strings shorter than three characters are returned untouched.
            if(str.Length<3)
            {
                return str;
            }
            char[] chars=str.ToCharArray();
            string newStr="";
            for(int i=0;i<chars.Length;i++)
            {
                // A space or a U+3000 ideographic space is kept only at either end, or when both
                // neighbours are below U+4E00 and the next one is not a space. So A  B becomes A
                // B, and 中 文 becomes 中文. Testing i==0 and the last index first keeps i-1 and i+1
                // in range.
                if((chars[i]!=' '&&chars[i]!=(char)12288)||i==0||i==chars.Length-1||(chars[i-1]<(char)19968&&chars[i+1]<(char)19968&&chars[i+1]!=' '&&chars[i+1]!=(char)12288))
                {
                    newStr += chars[i].ToString();
                }
            }
            return newStr;
        }
        /// <summary>
        /// TEXT文字排序,从上往下
        /// </summary>
        /// <param name="txtList"></param>
        public static void pdSort(ref List<textInfo> txtList)
        {
            // Bubble sort, repeated until a pass makes no swap. Texts whose top edges differ by
            // less than 2 units count as one row and are ordered by left edge; otherwise the
            // higher top edge comes first. For example, tops of 10 and 11.5 form one row, while
            // tops of 10 then 13 are swapped so 13 leads.
            bool isUnSort;
            do
            {
                isUnSort = false;
                for (int i = 0; i < txtList.Count-1; i++)
                {
                    textInfo temp;
                    textInfo txt1 = txtList[i];
                    textInfo txt2 = txtList[i + 1];
                    if ((txt1.extents.MaxPoint.Y) < (txt2.extents.MaxPoint.Y-2))
                    {
                        isUnSort = true;
                        temp = txtList[i];
                        txtList[i] = txtList[i + 1];
                        txtList[i + 1] = temp;
                        continue;
                    }
                    else if (Math.Abs(txt2.extents.MaxPoint.Y-txt1.extents.MaxPoint.Y) < 2)
                    {
                        if (txt1.extents.MinPoint.X > txt2.extents.MinPoint.X)
                        {
                            isUnSort = true;
                            temp = txtList[i];
                            txtList[i] = txtList[i + 1];
                            txtList[i + 1] = temp;
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
            } while (isUnSort);
            
        }
    }
}
