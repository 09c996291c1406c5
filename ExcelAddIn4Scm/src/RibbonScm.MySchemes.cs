/*
 * Handles ribbon clicks for cloud schemes and the user menu, and builds the JSON the scheme window
 * exchanges. It opens or reuses the scheme window, uploads a thumbnail of a chosen avatar image,
 * opens web pages with the current member's login data, shows the factory dialog, reconnects when
 * offline, and shows or hides fee columns. The scheme window held in _frmMyTemplateNew is created
 * by bt_MyTemplateNew_Click and reused by AddTmpFolder, which reads its node count and adds nodes
 * to it, so that window must exist first. GetPlanSetInfo relies on GetPlanTreeJson to turn the raw
 * node list into a flat id/pId folder tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using SCM.Core.DTO;
using Velnera.Utils;
using ExcelAddIn4Scm.Common;
using ExcelDna.Integration.CustomUI;
using Velnera.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NetServ.Net.Json;

namespace ExcelAddIn4Scm
{
    /// <summary>
    /// Ribbon相关的操作
    /// </summary>
    public partial class RibbonScm
    {
        #region 控件属性对象事件

        /// <summary>
        /// 我的方案
        /// </summary>
        /// <param name="ribbonControl"></param>
        public void bt_MyTemplateNew_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl)
        {
            // The try/finally makes sure the wait cursor set below is turned off again even when
            // creating or showing the window throws.
            try
            {
                UserActionLog.InsertUserActionLog("云方案", 1);
                PrivUtilTools.SetApplicationCursorWait(true);
                // A window that exists and is visible is reused rather than rebuilt; below version
                // 15 it is left as it is. A window that was created but is no longer visible is
                // replaced by a new instance.
                if (_frmMyTemplateNew != null && _frmMyTemplateNew.Visible == true)
                {
                    // 15对应为office2013，在这个版本窗体显示在前面受限制的问题
                    if ((int)Globals.ThisAddIn.OfficeVersion >= 15)
                    {
                        _frmMyTemplateNew.Visible = false;
                        _frmMyTemplateNew.Show();
                    }
                }
                else
                {
                    _frmMyTemplateNew = new frmMyTemplateNew(m_DataLayer, this, true, null);
                    // Places the window against the right edge of the primary screen with a
                    // 2-pixel margin and centres it vertically, e.g. 1920x1080 screen and a
                    // 400x600 window give Left = 1920-400-2 = 1518 and Top = (1080-600)/2 = 240.
                    System.Drawing.Point screenground = new System.Drawing.Point(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
                    _frmMyTemplateNew.Left = screenground.X - _frmMyTemplateNew.Width - 2;
                    _frmMyTemplateNew.Top = (screenground.Y - _frmMyTemplateNew.Height) / 2;
                    _frmMyTemplateNew.Show();
                }
            }
            catch (Exception exp)
            {
                log.Error(exp);
            }
            finally
            {
                PrivUtilTools.SetApplicationCursorWait(false);
            }
        }

        /// <summary>
        /// 更换头像
        /// </summary>
        public void bt_user2_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl)
        {
            OpenFileDialog fDialog = new OpenFileDialog();
            fDialog.Title = "请选择图像文件";
            fDialog.Multiselect = false;
            fDialog.Filter = " 图像文件|*.gif;*.jpg;*.bmp;*.png";
            fDialog.RestoreDirectory = true;

            // Multiselect is off, so the loop below sees at most one path.
            if (fDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (string path in fDialog.FileNames)
                {
                    if (File.Exists(path))
                    {
                        try
                        {
                            // 在第一次上传头像后，后台数据中将头像记录下来，
                            //后面不论操作目录中的头像如何变动，都需要替换目录中的头像图片
                            string strFileName = "Person" + path.Substring(path.LastIndexOf("."));
                            Image newImage = new Bitmap(path);
                            //缩略图
                            var thumbnail = newImage.MakeThumbnail(64, 64);

                            //压缩图片
                            byte[] thumbnailZipBuffer = ZipUtils.Compress(thumbnail);

                            DataLayerResult result = m_DataLayer.UploadWinnerFileAndType(thumbnailZipBuffer, strFileName, "picture", true);
                            if (result == DataLayerResult.Success)
                            {
                                //上传图片文件成功后，直接用缩略图更改界面上的头像
                                SetButton_Image("menu_State__btn", Image.FromStream(new MemoryStream(thumbnail)), false);

                                MyMessageBox.MessageBoxShowWarning("上传成功！");
                            }
                            // Runs whether or not the upload succeeded: when checkMyPictureFile
                            // returns true and the local avatar file exists, it is replaced with
                            // the original full-size image, not the thumbnail.
                            bool bRet = checkMyPictureFile();
                            if (bRet && !string.IsNullOrEmpty(PrivUtilTools.userFilePath) && File.Exists(PrivUtilTools.userFilePath))
                            {
                                File.Delete(PrivUtilTools.userFilePath);
                                File.Copy(path, PrivUtilTools.userFilePath, true);
                            }

                        }
                        catch (Exception ex)
                        {
                            // Errors for a file are only logged; the user sees no message.
                            log.Error(null, ex);
                        }
                    }
                }
            }
            
        }


        //个人主页
        public void bt_user1_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl)
        {
            // Extra query text handed to OpenUrl2 with every page opened from this menu.
            string timtstamp = "&keepstaue=0,3";
            string returnUrl = "";

            // Individual accounts go to the personal data page and get the extra "&t=9" flag;
            // company employees go to the company user page without it.
            if (ScmClient.Components.GlobalDefine.m_DataLayer.bIsIndividual == true)
            {
                returnUrl = GlobalDefines.Dq123WebUrl + "/personal/user_form.php";
                timtstamp += "&t=9";//9为修改个人基本资料标识，不为0亦可
            }
            else
            {
                //企业普通员工修改资料
                returnUrl = GlobalDefines.Dq123WebUrl + "/member/editcompanyuserinfo.php";
            }
            // OpenUrl2 gets the current member's login id, tenant login id and password along with
            // the target page and the extra query text.
            OtherUtils.OpenUrl2(m_DataLayer.CurrentMemberDTO.F_Login_ID,
                                        m_DataLayer.CurrentMemberDTO.F_Tenant_Login_ID,
                                        m_DataLayer.CurrentMemberDTO.F_Password,
                                        returnUrl, timtstamp);
        }
        /// <summary>
        /// 工厂配置
        /// </summary>
        /// <param name="ribbonControl"></param>
        public void bt_user3_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl)
        {
            // Shown modally, so the ribbon call returns only after the dialog is closed.
            frmMyFactoryInfo frm = new frmMyFactoryInfo();
            frm.ShowDialog();
        }
        public void menu_State_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl)
        {
            // Acts only while the state button's label contains the offline text; in any other
            // state a click does nothing.
            if (GetButton_Label("menu_State__btn").IndexOf("离线") > -1)
            {
                toggleButtonLogin_Click(null,false);
            }
        }

        /// <summary>
        /// 浏览器
        /// </summary>
        /// <param name="ribbonControl"></param>
        public void bt_browse_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl)
        {
            // Same pattern as the personal page handler, with one fixed page and no account-type
            // branch.
            string timtstamp = "&keepstaue=0,3";
            string returnUrl = GlobalDefines.Dq123WebUrl + "/single/w-ranking.php";
            OtherUtils.OpenUrl2(m_DataLayer.CurrentMemberDTO.F_Login_ID,
                                        m_DataLayer.CurrentMemberDTO.F_Tenant_Login_ID,
                                        m_DataLayer.CurrentMemberDTO.F_Password,
                                        returnUrl, timtstamp);
        }

        /// <summary>
        /// Scans the cell values and, on the first one whose text contains either fee marker, shows
        /// both fee columns and returns at once. If no cell matches, both columns are hidden
        /// instead. With a workbook, the change applies to every worksheet for which GetSCMID
        /// returns non-null; without one, only to the given sheet. A null value array changes
        /// nothing.
        /// </summary>
        public void SetFeeColumnVisible(Workbook Wb, Excel.Worksheet sheet, object[,] value)
        {
            if (value != null)
            {
                for (int row = 0; row <= value.GetUpperBound(0); ++row)
                {
                    for (int col = 0; col <= value.GetUpperBound(1); ++col)
                    {
                        if (value[row, col] != null)
                        {
                            if (value[row, col].ToString().Contains("[成套费]") || value[row, col].ToString().Contains("[按元件计费]"))
                            {
                                if (Wb != null)
                                {
                                    // Worksheets for which GetSCMID returns null are skipped, so
                                    // non-project sheets keep their columns as they are.
                                    foreach (Excel.Worksheet sheet1 in Wb.Worksheets)
                                    {
                                        string s = CommonClass.GetSCMID(sheet1);
                                        if (s != null)
                                        {
                                            sheet1.Columns[ExcelAddIn4Scm.Project.CabinetColumn.feePriceColumn].Hidden = false;
                                            sheet1.Columns[ExcelAddIn4Scm.Project.CabinetColumn.feeColumn].Hidden = false;
                                        }
                                    }
                                    return;
                                }
                                else
                                {
                                    sheet.Columns[ExcelAddIn4Scm.Project.CabinetColumn.feePriceColumn].Hidden = false;
                                    sheet.Columns[ExcelAddIn4Scm.Project.CabinetColumn.feeColumn].Hidden = false;
                                    return;
                                }
                            }
                        }
                    }

                }
                // Reached only when no cell held a fee marker.
                if (Wb != null)
                {
                    foreach (Excel.Worksheet sheet1 in Wb.Worksheets)
                    {
                        string s = CommonClass.GetSCMID(sheet1);
                        if (s != null)
                        {
                            // Only the workbook branch checks that the column numbers are positive
                            // before hiding; the single-sheet branch below uses them as they are.
                            if (ExcelAddIn4Scm.Project.CabinetColumn.feePriceColumn > 0)
                                sheet1.Columns[ExcelAddIn4Scm.Project.CabinetColumn.feePriceColumn].Hidden = true;
                            if (ExcelAddIn4Scm.Project.CabinetColumn.feeColumn > 0)
                                sheet1.Columns[ExcelAddIn4Scm.Project.CabinetColumn.feeColumn].Hidden = true;
                        }
                    }
                    return;
                }
                else
                {
                    sheet.Columns[ExcelAddIn4Scm.Project.CabinetColumn.feePriceColumn].Hidden = true;
                    sheet.Columns[ExcelAddIn4Scm.Project.CabinetColumn.feeColumn].Hidden = true;
                }
            }
        }

        public void btnBatuData_Click(ExcelDna.Integration.CustomUI.IRibbonControl ribbonControl)
        {
            UserActionLog.InsertUserActionLog("导入扒图数据", 1);
            // Import needs an open workbook to write into, so it stops with a warning when none is
            // active.
            if (Globals.ThisAddIn.Application.ActiveWorkbook == null)
            {
                MyMessageBox.MessageBoxShowWarning("请打开报价工程");
                return;
            }
            Batu2ExWinner();
        }
        /// <summary>
        /// 方案导出
        /// </summary>
        private void buttonSaveExWinnerTemplate_Click(string sender, IRibbonControl e)
        {
            // Forwards only the sender string; the ribbon control argument is not used.
            buttonSaveTemplateNew_Click(sender);
        }
        public string AddTmpFolder()
        {

            string strFolderId = "";
            try
            {
                string strOldFolderName = "临时分类";
                // An existing folder with this name is looked up first and reused, so repeated
                // calls do not create duplicates.
                strFolderId = m_DataLayer.GetTempfoderId(strOldFolderName);
                if (!string.IsNullOrEmpty(strFolderId))
                {
                    return strFolderId;
                }
                int _Nodecount = 0;
                string ss = _frmMyTemplateNew._Nodecount;
                // An unparsable node count leaves _Nodecount at 0.
                Int32.TryParse(ss, out _Nodecount);
                strFolderId = System.Guid.NewGuid().ToString();
                ProjectTemplateTreeDTO dto = new ProjectTemplateTreeDTO();
                dto.F_Name = strOldFolderName;
                // Style 100 marks a folder node; GetPlanTreeJson uses the same value to pick out
                // folders.
                dto.F_Style = 100;
                dto.F_ProjectTemplateTree_ID = strFolderId;
                dto.F_ParentID = null;
                dto.F_Price = 0;
                // Puts the folder after the existing nodes, e.g. a node count of "3" gives 40, and
                // an unparsable count gives 10.
                dto.F_OrderID = (_Nodecount + 1) * 10;// 越小越排前面，越大越排后面
                dto.F_TemplateTypeName = "箱柜方案";
                DataLayerResult result = m_DataLayer.InsertProjectTemplateTree(dto);
                // The new node is added to the window's tree only when the server insert succeeds,
                // using the same KEY_ProjectTemplate_Tree shape the window's node data has.
                if (ScmClient.Components.GlobalDefine.CheckResult(result) == ScmClient.Components.ResultStatus.Success)
                {
                    //添加新的虚拟节点
                    JsonObject jsonData = new JsonObject();
                    JsonArray jsonArray = new JsonArray();
                    JsonObject jsonobject = new JsonObject();
                    jsonobject.Add("projectTemplateTreeID", strFolderId);
                    jsonobject.Add("name", strOldFolderName);
                    jsonobject.Add("style", dto.F_Style.ToString());
                    jsonobject.Add("typeName", dto.F_TemplateTypeName.ToString());
                    jsonArray.Add(jsonobject);
                    jsonData.Add("KEY_ProjectTemplate_Tree", jsonArray);
                    string node = Common1.PraseJsonWriter(jsonData);
                    _frmMyTemplateNew.ExAddNode(node);
                }
            }
            catch (Exception exp)
            {
                log.Error(null, exp);
            }
            // Returns the reused id, or the newly generated one even when the insert result was
            // not success; if an exception happens before the id is generated, the value from
            // GetTempfoderId is returned.
            return strFolderId;
        }

        /// <summary>
        /// 方案另存(现名称)
        /// </summary>
        public string GetPlanSetInfo(string planName, string planType, string nodeJson, string DefaultNodeId)
        {
            try
            {
                // Wraps the plan data in a one-element KEY_PlanSetInfo array; NodeJson holds the
                // converted tree as a string, which is empty when that conversion failed.
                JsonObject jsonData = new JsonObject();
                JsonArray jsonArray = new JsonArray();
                JsonObject jsonobject = new JsonObject();
                jsonobject.Add("PlanName", planName);
                jsonobject.Add("PlanType", planType);
                jsonobject.Add("NodeJson", GetPlanTreeJson(nodeJson));
                jsonobject.Add("DefaultNodeId", DefaultNodeId);
                jsonArray.Add(jsonobject);
                jsonData.Add("KEY_PlanSetInfo", jsonArray);
                string PlanSetInfo = Common1.PraseJsonWriter(jsonData);
                return PlanSetInfo;
            }
            catch
            {
                // Any failure while building the JSON gives an empty string instead of an
                // exception.
                return "";
            }
        }

        /// <summary>
        /// Turns the KEY_ProjectTemplate_Tree node list into a flat folder tree with numeric id/pId
        /// links under a root with id 1, wrapped in a result/data envelope.
        /// </summary>
        private string GetPlanTreeJson(string nodeJson)
        {
            try
            {
                JsonObject jsonData = new JsonObject();
                JsonArray resultArray = new JsonArray();
                var nodeObj = (JObject)JsonConvert.DeserializeObject(nodeJson);
                JArray nodeArray = JArray.Parse(nodeObj["KEY_ProjectTemplate_Tree"].ToString());

                // Collects the ids of folder nodes (style "100") so the next pass can test parent
                // ids; only the keys are used, and a duplicate id throws and makes the method
                // return "".
                Dictionary<string, int> FolderDic = new Dictionary<string, int>();
                int orderId = 2;
                foreach (JObject node in nodeArray)
                {
                    if (node["style"].ToString() == "100")
                    {
                        FolderDic.Add(node["projectTemplateTreeID"].ToString(), orderId);
                        orderId++;
                    }
                }

                // Numbering restarts at 2 because id 1 is the root. Top-level nodes and nodes
                // whose parent is a folder are numbered in array order, e.g. [A folder at top, B
                // scheme in A, C folder in A, D in B] gives A=2, B=3, C=4, and D is skipped
                // because B is not a folder.
                orderId = 2;
                ArrayList ExNodeArray = new ArrayList();
                Dictionary<string, int> ExOrderDic = new Dictionary<string, int>();
                foreach (JObject node in nodeArray)
                {
                    //先处理根节点允许添加节点
                    if (node["parentID"].ToString() == "" || (node["parentID"].ToString() != "" && FolderDic.ContainsKey(node["parentID"].ToString())))
                    {
                        ExNodeArray.Add(node);
                        ExOrderDic.Add(node["projectTemplateTreeID"].ToString(), orderId);
                        orderId++;
                    }
                }
                // Only folders are written out. A folder whose parent folder was itself skipped
                // makes the ExOrderDic lookup throw, and the method returns "".
                foreach (JObject node in ExNodeArray)
                {
                    //只保留文件夹节点，没有父节点的以根节点(id:1)为父节点
                    if (node["style"].ToString() == "100")
                    {
                        JsonObject childNode = new JsonObject();
                        childNode.Add("id", ExOrderDic[node["projectTemplateTreeID"].ToString()]);//添加节点id
                        childNode.Add("pId", node["parentID"].ToString() == "" ? 1 : ExOrderDic[node["parentID"].ToString()]);//父节点pid
                        childNode.Add("name", node["name"].ToString());//节点名
                        childNode.Add("isParent", true);
                        childNode.Add("open", false);
                        childNode.Add("ptid", node["projectTemplateTreeID"].ToString());
                        // Each field read here must exist on every folder node; a missing one
                        // makes ToString fail, and the method returns "".
                        childNode.Add("EName", node["namePinYin"].ToString());
                        childNode.Add("price", node["price"].ToString());
                        childNode.Add("memberID", node["memberID"].ToString());
                        childNode.Add("parentID", node["parentID"].ToString());
                        childNode.Add("templateTypeID", node["templateTypeID"].ToString());
                        childNode.Add("factoryID", node["factoryID"].ToString());
                        childNode.Add("model", node["model"].ToString());
                        childNode.Add("style", node["style"].ToString());
                        childNode.Add("remark", node["remark"].ToString());
                        childNode.Add("number", node["number"].ToString());
                        childNode.Add("nickName", node["nickName"].ToString());
                        resultArray.Add(childNode);
                    }
                }
                // The root node is appended after the folders; it has id 1, pId 0 and is the only
                // node marked open.
                JsonObject ewerNode = new JsonObject();
                ewerNode.Add("id", 1);
                ewerNode.Add("pId", 0);
                ewerNode.Add("name", "我的方案");
                ewerNode.Add("isParent", true);
                ewerNode.Add("open", true);
                ewerNode.Add("ptid", "");
                ewerNode.Add("EName", "");
                ewerNode.Add("price", "");
                ewerNode.Add("memberID", "");
                ewerNode.Add("parentID", "");
                ewerNode.Add("templateTypeID", "");
                ewerNode.Add("factoryID", "");
                ewerNode.Add("model", "");
                ewerNode.Add("style", "100");
                ewerNode.Add("remark", "");
                ewerNode.Add("number", 0);
                ewerNode.Add("nickName", "");
                resultArray.Add(ewerNode);
                // The tree goes under "data", with "result" set to "ok"; on any failure the caller
                // gets an empty string instead.
                jsonData.Add("result", "ok");
                jsonData.Add("data", resultArray);
                string s3 = Common1.PraseJsonWriter(jsonData);
                return s3;
            }
            catch
            {
                return "";
            }
        }


        #endregion
    }
}
