/*
 * Records user actions to a backend through a shared data layer, gated by a flag that the backend
 * sets. GetInsertDisjunctorState asks the data layer on a background thread whether logging is
 * enabled and stores the answer in GlobalDefines.IsAddUserActionLog. InsertUserActionLog reads
 * that flag on its own background thread; when it is true, it builds a comma-separated record and
 * submits it. The record comes from the client identifier file, the data layer's encrypted string,
 * the OS version and the action label. Both calls run asynchronously, so a log requested before
 * the check finishes uses whatever value the flag holds then.
 */
using System;
using System.IO;
using System.ComponentModel;
using Velnera.Utils;

namespace Velnera.Common
{
    public static class UserActionLog
    {
        /// <summary>
        /// One data layer instance, created with the class, answers the enabled check, submits each
        /// record and supplies the login string that is parsed for user and tenant.
        /// </summary>
        private static DataLayer m_DataLayer = DataLayer.getInstance("", "", GlobalDefines.SoftwareSubmitFrom.ExWinner, "",
                                                                    CommonDefine.SoftwareSubmitFromVersion);
        /// <summary>
        /// 从后台获取是否插入该客户端的数据
        /// </summary>
        public static void GetInsertDisjunctorState()
        {
            // The try only covers setting up and starting the worker. BackgroundWorker catches an
            // exception thrown inside DoWork and passes it to RunWorkerCompleted through e.Error,
            // which the empty handler does not read.
            try
            {
                #region 使用“后台作业”执行任务

                // 创建后台操作对象  
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    worker.DoWork += (o, dowork) =>
                    {
                        DataLayerResult res = m_DataLayer.IsAddUserActionLog();
                        // Any result other than SUCCESS turns logging off, so the flag follows the
                        // most recent check.
                        if (res == DataLayerResult.SUCCESS)
                        {
                            Velnera.Utils.GlobalDefines.IsAddUserActionLog = true;
                        }
                        else
                        {
                            Velnera.Utils.GlobalDefines.IsAddUserActionLog = false;
                        }
                    };

                    // 任务结束时执行的方法  
                    worker.RunWorkerCompleted += (o, e) =>
                    {

                    };
                    worker.RunWorkerAsync();
                }
                #endregion
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// 写启动登录日志
        /// </summary>
        public static void InsertUserActionLog(string actionInfo, int status)
        {
            // Same pattern as the enabled check: the caller returns at once, and the record is
            // built and sent on a worker thread.
            try
            {

                #region 使用“后台作业”执行任务

                // 创建后台操作对象  
                using (BackgroundWorker worker = new BackgroundWorker())
                {
                    //数据库操作                  
                    worker.DoWork += (o, dowork) =>
                    {
                        //插入
                        if (Velnera.Utils.GlobalDefines.IsAddUserActionLog == true)
                        {
                            // The flag is read when the worker runs, not when this method is
                            // called, so a check that finishes in between still decides the
                            // outcome.
                            GetUserActionLogInfo(actionInfo, status);
                        }
                    };

                    // 任务结束时执行的方法  
                    worker.RunWorkerCompleted += (o, e) =>
                    {

                    };
                    worker.RunWorkerAsync();//异步执行任务
                }
                #endregion
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// 获取登录日志的内容
        /// </summary>
        /// <param name="actionInfo">请选择登录标题</param>
        private static void GetUserActionLogInfo(string actionInfo, int status)
        {
            //客户端的UUID
            string clientGUID = "";
            // The client identifier is read from a file in the user's Personal folder, and a fixed
            // fallback value is used when the file is absent.
            string path=Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ExWinnerGuid");
            if (File.Exists(path))
            {
                FileStream fsTemp = new FileStream(path, FileMode.Open);
                StreamReader srAes = new StreamReader(fsTemp);
                string ClientGUIDTemp;
                // Keeps the first non-empty line, because clientGUID stays empty until a line with
                // text arrives and later lines are then skipped. Lines "", "x", "y" give "x", and
                // an empty file leaves clientGUID empty.
                while ((ClientGUIDTemp = srAes.ReadLine()) != null)
                {
                    if (String.IsNullOrEmpty(clientGUID))
                    {
                        clientGUID = ClientGUIDTemp;
                    }
                }
                srAes.Close();
                fsTemp.Close();
            }
            else
            {
                clientGUID = "00000000-0000-0000-0000-000000000000";
            }


            string UserID = "";
            string tenantName = "";
            // Only the part before the first '&' is used, read as user@tenant. "u1@t1&rest" gives
            // UserID "u1" and tenantName "t1". With no '@', or '@' as the first character, both
            // stay empty. With several '@', tenantName is just the second segment, so "u1@t1@x"
            // gives "t1".
            string[] words = m_DataLayer._EncryptString.Split(Convert.ToChar("&"));
            string UserIDTemp = words[0];
            if (UserIDTemp.IndexOf("@") > 0)
            {
                tenantName = UserIDTemp.Split(Convert.ToChar("@"))[1];
                UserID = UserIDTemp.Split(Convert.ToChar("@"))[0];
            }

            string OSInfo = "" + System.Environment.OSVersion.Version;
            string strUserActionInfo = "";
            // Fields in order are status, user, OS version, tenant and client identifier. Status
            // 1, user u1 and tenant t1 give "1,u1,<os version>,t1,<id>" before the suffix below.
            strUserActionInfo = strUserActionInfo + status + "," + UserID + "," + OSInfo + "," + tenantName + "," + clientGUID;
            // Each known label appends ",6," plus a category and a detail, and some details are
            // empty. An unlisted label appends nothing, so the record is sent with only its first
            // five fields.
            switch (actionInfo)
            {
                case "启动加载成功":
                    strUserActionInfo += ",6,登录,加载成功";
                    break;
                case "启动加载失败":
                    strUserActionInfo += ",6,登录,加载失败";
                    break;
                case "登录成功":
                    strUserActionInfo += ",6,登录,登录成功";
                    break;
                case "登录失败":
                    strUserActionInfo += ",6,登录,登录失败";
                    break;
                case "本地项目":
                    strUserActionInfo += ",6,本地项目,";
                    break;
                case "云端项目":
                    strUserActionInfo += ",6,云端项目,";
                    break;
                case "新建报价项目":
                    strUserActionInfo += ",6,项目,新建";
                    break;
                case "新建报价项目成功":
                    strUserActionInfo += ",6,项目,新建成功";
                    break;
                case "新建分类":
                    strUserActionInfo += ",6,分类,新建";
                    break;
                case "新建箱柜":
                    strUserActionInfo += ",6,箱柜,新建";
                    break;
                case "天下选型":
                    strUserActionInfo += ",6,天下选型,天下选型";
                    break;
                case "我的物料库":
                    strUserActionInfo += ",6,天下选型,我的物料库";
                    break;
                case "柜体":
                    strUserActionInfo += ",6,天下选型,柜体";
                    break;
                case "母排":
                    strUserActionInfo += ",6,天下选型,母排";
                    break;
                case "元件汇总编辑调价":
                    strUserActionInfo += ",6,元件汇总调价,元件汇总";
                    break;
                case "元件分布(改数量)":
                    strUserActionInfo += ",6,元件汇总调价,元件分布";
                    break;
                case "元件筛选调价":
                    strUserActionInfo += ",6,元件汇总调价,筛选调价";
                    break;
                case "公式法调价":
                    strUserActionInfo += ",6,费用调整,公式法";
                    break;
                case "系数法调价":
                    strUserActionInfo += ",6,费用调整,系数法";
                    break;
                case "逆调价":
                    strUserActionInfo += ",6,费用调整,逆调价";
                    break;
                case "内部审核报表":
                    strUserActionInfo += ",6,报表,内部审核报表";
                    break;
                case "无成本报表":
                    strUserActionInfo += ",6,报表,无成本报表";
                    break;
                case "甲方客户报表":
                    strUserActionInfo += ",6,报表,甲方报表";
                    break;
                case "厂家汇总表":
                    strUserActionInfo += ",6,物料单,厂家汇总";
                    break;
                case "元器件汇总表":
                    strUserActionInfo += ",6,物料单,元器件汇总";
                    break;
                case "元件分布汇总表":
                    strUserActionInfo += ",6,物料单,元件分布";
                    break;
                case "配置清单":
                    strUserActionInfo += ",6,物料单,配置清单";
                    break;
                case "CAD扒图":
                    strUserActionInfo += ",6,CAD扒图,";
                    break;
                case "导入扒图数据":
                    strUserActionInfo += ",6,CAD扒图,导入数据";
                    break;
                case "云方案":
                    strUserActionInfo += ",6,云方案,";
                    break;
                case "项目导航":
                    strUserActionInfo += ",6,项目修复,";
                    break;
                case "项目修复":
                    strUserActionInfo += ",6,项目修复,";
                    break;
                case "设置":
                    strUserActionInfo += ",6,设置,";
                    break;
            }
            // This runs on the worker thread, so an exception from the file read or the parsing
            // above also ends up in the worker's e.Error.
            m_DataLayer.UserActionLog(strUserActionInfo);
        }
    }
}
