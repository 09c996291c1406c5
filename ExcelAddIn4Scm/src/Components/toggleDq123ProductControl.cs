/*
 * Connects the component-selection task pane to the active Excel worksheet. Items picked in the
 * online catalogue, the my-product library, the cabinet/drawer forms and the busbar lists become
 * new or replaced rows. The ribbon calls toggleDq123Product_Click, which builds the pane through
 * StartDq123ProductControl and routes the pane's Add and Replace events to userTabContol_Add and
 * userTabContol_Replace. Those two methods wire each sub-control's own click events the first time
 * that sub-control fires, then replay the click. Priced products go through
 * AddOrReplaceDq123ProductToExcel2 and cabinets, drawers and busbars through insertData2Excel.
 * Both branch on whether the sheet has an SCM id: such a sheet gets a BomDTO row inside a cabinet
 * block, and any other sheet has its columns written directly as a summary row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ExcelAddIn4Scm.Common;
using ScmClient.Components.ProductSelect;
using Velnera.Common.DTO;
using Microsoft.Office.Interop.Excel;
using ExcelAddIn4Scm.Project;
using Velnera.Utils;
using System.Windows.Forms;
using ScmClient;
using ScmClient.Components;
using ExcelDna.Integration.CustomUI;

namespace ExcelAddIn4Scm.Components
{
    public partial class toggleDq123ProductControl :IDisposable
    {
        /// <summary>
        /// Backing field for the catalogue control. It is assigned by the property getter or by
        /// StartDq123ProductControl, and both take userTabContol.dq123ProductControl1.
        /// Bydq123ProductControlGridAddReplace reads CurrentProductDto through this field, so it
        /// must be set before a catalogue insert or replace runs.
        /// </summary>
        public ScmClient.Components.OtherUserControl.Dq123ProductControl _Dq123ProductControl;//tabPage1.Controls
        /// <summary>
        /// Stays null until the first Add or Replace raised by the my-product control.
        /// userTabContol_Add and userTabContol_Replace test it for null to decide whether to wire
        /// that control's grid events and replay the first click.
        /// </summary>
        private ScmClient.Components.OtherUserControl.MyProductControl myProductControl;
        /// <summary>
        /// Null until the first Add or Replace from the cabinet control. The null test in
        /// userTabContol_Add and userTabContol_Replace decides whether the ten cabinet and drawer
        /// events get wired, and the cabinet handlers read the form fields and grids through this
        /// reference.
        /// </summary>
        private ScmClient.CabinetControl cabinetControl;
        /// <summary>
        /// Null until the first Add or Replace from the busbar control. The null test decides when
        /// the five busbar events get wired, and the bus handlers and the summary-sheet remark
        /// fallback in insertData2Excel read through this reference.
        /// </summary>
        private ScmClient.BusControl busControl;
        /// <summary>
        /// One logger shared by every instance. Pane setup, DDE activation and catalogue clicks log
        /// their exceptions here and swallow them, so those failures reach the user only through
        /// the log.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(toggleDq123ProductControl));
        /// <summary>
        /// While the backing field is null, the getter builds a fresh UserTabControl and stores it
        /// in userTabContol, replacing whatever that field held. The setter only stores the value:
        /// it wires no handlers and disposes nothing, so assigning null makes the next get build
        /// another tab control.
        /// </summary>
        public ScmClient.Components.OtherUserControl.Dq123ProductControl Dq123ProductControl
        {
            get
            {
                if (_Dq123ProductControl == null)
                {
                    // The pane is created lazily with the logged-in member's credentials; the
                    // event handler is removed before it is added so a second creation does not
                    // subscribe it twice.
                    userTabContol = new ScmClient.UserTabControl(RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Tenant_Login_ID,
                                                              RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Login_ID,
                                                              RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Password,
                                                              RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString(),0, "","","");

                    // The catalogue control is not created on its own; it is the instance held by
                    // the newly built UserTabControl, so the field and the tab control refer to
                    // the same object.
                    _Dq123ProductControl = userTabContol.dq123ProductControl1;
                    userTabContol.dq123ProductControl1.onFirstLoad -= new EventHandler(dq123ProductControl1_onFirstLoad);
                    userTabContol.dq123ProductControl1.onFirstLoad += new EventHandler(dq123ProductControl1_onFirstLoad);
                }
                return _Dq123ProductControl;
            }
            set
            {
                _Dq123ProductControl = value;
            }
        }

       

        /// <summary>
        /// Handles the catalogue control's onFirstLoad event. It opens a DDE conversation with
        /// Excel on the System topic, sends the APP.Activate command, and disconnects. A failure at
        /// any step, including a failed connection, is logged and not rethrown, so the catalogue
        /// load carries on either way.
        /// </summary>
        public void dq123ProductControl1_onFirstLoad(object sender, EventArgs e)
        {
            try
            {
                //重置excel窗体的位置，让dq123浏览器窗体正确显示。
                NDde.Client.DdeClient client = new NDde.Client.DdeClient("EXCEL", "System");
                // Remote requests must be ignored before the DDE connection is opened, or the call
                // on Excel's own DDE channel can block or be rejected.
                ConfigCache._ExcelHelper.SetIgnoreRemoteRequests();
                // Connect opens the conversation that the command below is sent over.
                client.Connect();
                // TryExecute reports failure through its return value instead of throwing. That
                // value is ignored here, so a rejected command passes silently; 5 is the timeout
                // argument given to NDde.
                client.TryExecute("[APP.Activate]",5);
                // The conversation is closed right after its single command and is not kept for
                // later calls.
                client.Disconnect();
            }
            catch (Exception ex)
            {
                log.Error(ex);

            }
        }


        /// <summary>
        /// Plain accessor over myProductControl. Setting a non-null value before the first
        /// my-product Add or Replace makes userTabContol_Add and userTabContol_Replace skip wiring
        /// and skip the replayed click.
        /// </summary>
        public ScmClient.Components.OtherUserControl.MyProductControl MyProductControl
        {
            get
            {
                return myProductControl;
            }
            set
            {
                myProductControl = value;
            }
        }
        /// <summary>
        /// Plain accessor over cabinetControl. A non-null value here likewise stops the lazy wiring
        /// of the cabinet and drawer events.
        /// </summary>
        public ScmClient.CabinetControl CabinetControl
        {
            get
            {
                return cabinetControl;
            }
            set
            {
                cabinetControl = value;
            }
        }
        /// <summary>
        /// Plain accessor over busControl. A non-null value stops the lazy wiring of the busbar
        /// events and the first-click replay.
        /// </summary>
        public ScmClient.BusControl BusControl
        {
            get
            {
                return busControl;
            }
            set
            {
                busControl = value;
            }
        }
        /// <summary>
        /// The tab control hosted in the task pane. It is built from the logged-in member's tenant
        /// login, login, password and member id, and it owns every sub-control that the Add and
        /// Replace handlers below read from.
        /// </summary>
        private UserTabControl userTabContol;
        /// <summary>
        /// Nothing is built here. Every control is created on first use, so the fields stay null
        /// until the ribbon toggle or the Dq123ProductControl getter runs.
        /// </summary>
        public toggleDq123ProductControl()
        {

        }
        /// <summary>
        /// Dispose releases only the catalogue control. The other controls are just dereferenced,
        /// and they remain children of the task pane.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_Dq123ProductControl != null)
                {
                    _Dq123ProductControl.Dispose();
                    // Tells the garbage collector not to run the catalogue control's own
                    // finalizer, now that Dispose has been called on it explicitly.
                    GC.SuppressFinalize(_Dq123ProductControl);

                }
                // cabinetControl keeps its reference here; only the finalizer clears
                // CabinetControl.
                MyProductControl = null;
                userTabContol = null;
                BusControl = null;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            // This call sits outside the try, so the finalizer is suppressed even when disposing
            // the catalogue control threw.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer repeats Dispose on the finalizer thread, and there it touches WinForms
        /// controls; it runs only if Dispose was never called, because Dispose suppresses
        /// finalization.
        /// </summary>
        ~toggleDq123ProductControl()
        {
            try
            {
                if (_Dq123ProductControl != null)
                {
                    _Dq123ProductControl.Dispose();
                    GC.SuppressFinalize(_Dq123ProductControl);

                }
                MyProductControl = null;
                userTabContol = null;
                CabinetControl = null;
                BusControl = null;
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }
        /// <summary>
        /// Assigning a tab control here wires nothing. StartDq123ProductControl wires onFirstLoad
        /// only when it creates the tab control itself, but it always adds the Add, Replace,
        /// NewMethod and EditMethod handlers.
        /// </summary>
        public UserTabControl UserTabContol
        {
            get
            {
                return userTabContol;
            }
            set
            {
                userTabContol = value;
            }
        }

       
        public object[,] curBomformula;
        public int curBomRowIndex;
        public string curBomRowcomment;
        public int NeedScreenUpdating;
        public Workbook OneWorkbook;
        /// <summary>
        /// The ribbon toggle hides the other pane and flips this pane's visibility once the pane
        /// exists, and builds the pane on first use.
        /// </summary>
        public void toggleDq123Product_Click()
        {
           
            try
            {
                // The wait cursor goes on before any pane work, and the finally block turns it off
                // even when building the pane throws.
                PrivUtilTools.SetApplicationCursorWait(true);
               
                if (Globals.ThisAddIn._MyCustomTaskPane != null)
                {
                    
                    // HiddenPane("1") is called before the visibility flip, so the two docked
                    // panes are not shown at once.
                    Globals.ThisAddIn.HiddenPane("1");                                                             
                    // Once the pane exists, a click only flips Visible. The pane, its controls,
                    // their wired handlers and the user's selections all survive hide and show.
                    Globals.ThisAddIn._MyCustomTaskPane.Visible = !Globals.ThisAddIn._MyCustomTaskPane.Visible;
                }
                else
                {

                    // The first click, while no task pane exists, builds the pane and leaves it
                    // visible.
                    StartDq123ProductControl();
                }
                
            }
            catch (Exception ex)
            {
                log.Error(ex);

            }
            finally
            {
                PrivUtilTools.SetApplicationCursorWait(false);
            }
        }

        /// <summary>
        /// This builds the docked component pane. Each call adds the Add, Replace, New and Edit
        /// handlers again with no removal first, so calling it more than once would make them fire
        /// multiple times.
        /// </summary>
        public void StartDq123ProductControl()
        {
            // The other pane is hidden on this path too, so building the pane directly also leaves
            // one docked pane showing.
            Globals.ThisAddIn.HiddenPane("1");
            // A tab control already built by the Dq123ProductControl getter is reused, and its
            // onFirstLoad wiring is kept.
            if (userTabContol == null)
            {
                userTabContol = new ScmClient.UserTabControl(RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Tenant_Login_ID,
                                                          RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Login_ID,
                                                          RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Password,
                                                          RibbonScm.mInstance.m_DataLayer.CurrentMemberDTO.F_Member_ID.ToString(),0, "", "","");
                userTabContol.dq123ProductControl1.onFirstLoad -= new EventHandler(dq123ProductControl1_onFirstLoad);
                userTabContol.dq123ProductControl1.onFirstLoad += new EventHandler(dq123ProductControl1_onFirstLoad);
            }

            #region userTabContol 控件上的事件 

            // Add and Replace from every sub-control arrive here first. userTabContol_Add and
            // userTabContol_Replace then tell the sub-controls apart by the sender type.
            userTabContol.Add += new EventHandler(userTabContol_Add);
            userTabContol.Replace += new EventHandler(userTabContol_Replace);         
            // The tab control's NewMethod and EditMethod go straight to the my-product handlers.
            // The lazy wiring in userTabContol_Add adds the same handlers on the my-product
            // control as well.
            userTabContol.NewMethod += new EventHandler(myProductControl1_NewMethod);
            userTabContol.EditMethod += new EventHandler(myProductControl1_EditMethod);
            #endregion



            // Excel-DNA's CustomTaskPaneFactory hosts the UserTabControl as the pane content under
            // the given title.
            Globals.ThisAddIn._MyCustomTaskPane = CustomTaskPaneFactory.CreateCustomTaskPane(
                 userTabContol, "元件选型");
            Globals.ThisAddIn._MyCustomTaskPane.DockPosition =
                MsoCTPDockPosition.msoCTPDockPositionRight;
            // The pane is locked to the right dock at a width of 450, sized for the catalogue
            // browser.
            Globals.ThisAddIn._MyCustomTaskPane.DockPositionRestrict = MsoCTPDockPositionRestrict.msoCTPDockPositionRestrictNoChange;
            Globals.ThisAddIn._MyCustomTaskPane.Width = 450;
            // Showing the pane here lets the toggle's Visible flip work on it from the next click
            // on.
            Globals.ThisAddIn._MyCustomTaskPane.Visible = true;
            // The catalogue field is set to this tab control's catalogue control, replacing any
            // value the property getter stored earlier.
            _Dq123ProductControl = userTabContol.dq123ProductControl1;
            // The handler is removed before it is added, so rebuilding the pane does not
            // double-insert on one click.
            _Dq123ProductControl.InsertExWinnerClick -= new EventHandler(_Dq123ProductControl_GridAddClick);
            _Dq123ProductControl.InsertExWinnerClick += new EventHandler(_Dq123ProductControl_GridAddClick);
            _Dq123ProductControl.ReplaceExWinnerClick -= new EventHandler(_Dq123ProductControl_GridReplaceClick);
            _Dq123ProductControl.ReplaceExWinnerClick += new EventHandler(_Dq123ProductControl_GridReplaceClick);

        }

        /// <summary>
        /// The first Add from a sub-control arrives here, wires that control's own events, then
        /// replays the same click. Later clicks go straight to the wired handlers because the field
        /// is no longer null.
        /// </summary>
        public void userTabContol_Add(object sender, EventArgs e)
        {
            // A chart sheet or other non-worksheet active sheet gives null here, and reading Name
            // then throws out of this handler; no null test comes first in this method.
            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveSheet as Worksheet;
            // On detail sheets the edit is refused while either price-adjustment form is open;
            // those forms work on the same rows.
            if (worksheet.Name != "元件汇总表")
            {
                // Only sheets that carry an SCM id are checked against the two price-adjustment
                // forms; other sheets that are not the summary sheet go straight on.
                string scmId = CommonClass.GetSCMID(worksheet);
                if (!string.IsNullOrEmpty(scmId))
                {
                    if (RibbonScm.mInstance._frmAdjustBomProjectClass != null && RibbonScm.mInstance._frmAdjustBomProjectClass.Visible)
                    {
                        MessageBox.Show("如要在明细表修改，请先关闭【元件汇总】调价。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    if (RibbonScm.mInstance._frmAdjustBomByDistr != null && RibbonScm.mInstance._frmAdjustBomByDistr.Visible)
                    {
                        MessageBox.Show("如要在明细表修改，请先关闭【元件分布】调价。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                }
            }
            // The sender's type tells which sub-control raised Add. The stored reference is taken
            // from userTabContol rather than from the sender.
            if (sender is ScmClient.Components.OtherUserControl.MyProductControl)
            {
                if (myProductControl == null)
                {
                    // GridAddClick and GridAddDoubleClick both go to the same add handler, so a
                    // double-click on a my-product row inserts just as the button does.
                    myProductControl = userTabContol.myProductControl1;
                    userTabContol.myProductControl1.GridAddClick += new EventHandler(myProductControl1_GridAddClick);
                    userTabContol.myProductControl1.GridAddDoubleClick += new EventHandler(myProductControl1_GridAddClick);
                    userTabContol.myProductControl1.GridReplaceClick += new EventHandler(myProductControl1_GridReplaceClick);
                    userTabContol.myProductControl1.NewMethod += new EventHandler(myProductControl1_NewMethod);
                    userTabContol.myProductControl1.EditMethod += new EventHandler(myProductControl1_EditMethod);
                    // This replay inserts the row the user clicked on. Without it the first click
                    // would only wire events and add nothing.
                    myProductControl1_GridAddClick(sender, e);
                }
            }
            else if (sender is ScmClient.CabinetControl)
            {
                if (cabinetControl == null)
                {
                    // The cabinet control has separate events for the stock cabinet and drawer
                    // forms and for the my-cabinet and my-drawer grids; each pair of Add and
                    // Replace goes to its own handler below.
                    cabinetControl = userTabContol.cabinetControl1;
                    userTabContol.cabinetControl1.CabinetAddClick += new EventHandler(cabinetControl1_CabinetAddClick);
                    userTabContol.cabinetControl1.CabinetReplaceClick += new EventHandler(cabinetControl1_CabinetReplaceClick);

                    userTabContol.cabinetControl1.DrawerAddClick += new EventHandler(cabinetControl1_DrawerAddClick);
                    userTabContol.cabinetControl1.DrawerReplaceClick += new EventHandler(cabinetControl1_DrawerReplaceClick);

                    userTabContol.cabinetControl1.CabinetAddMyClick += new EventHandler(cabinetControl1_CabinetAddMyClick);
                    userTabContol.cabinetControl1.CabinetAddMyDoubleClick += new EventHandler(cabinetControl1_CabinetAddMyClick);
                    userTabContol.cabinetControl1.CabinetReplaceMyClick += new EventHandler(cabinetControl1_CabinetReplaceMyClick);
                    userTabContol.cabinetControl1.DrawerReplaceMyClick += new EventHandler(cabinetControl1_DrawerReplaceMyClick);
                    userTabContol.cabinetControl1.DrawerAddMyDoubleClick += new EventHandler(cabinetControl1_DrawerAddMyClick);
                    userTabContol.cabinetControl1.DrawerAddMyClick += new EventHandler(cabinetControl1_DrawerAddMyClick);
                    // The type of the event args tells which of the four cabinet or drawer lists
                    // raised the click, so the replay goes to the matching handler.
                    if (e is DrawerEventArgs)
                        cabinetControl1_DrawerAddClick(sender, e);
                    else if (e is MyDrawerEventArgs)
                        cabinetControl1_DrawerAddMyClick(sender, e);
                    else if (e is MyCabinetEventArgs)
                        cabinetControl1_CabinetAddMyClick(sender, e);
                    else
                        cabinetControl1_CabinetAddClick(sender, e);
                }
            }
            else if (sender is ScmClient.BusControl)
            {
                if (busControl == null)
                {
                    // GridDoubleClick and ButtonAddClick both go to the stock-busbar add handler,
                    // while GridItemAddClick goes to the my-busbar item handler.
                    busControl = userTabContol.busControl1;
                    userTabContol.busControl1.GridItemAddClick += new EventHandler(busControl1_GridItemAddClick);
                    userTabContol.busControl1.GridDoubleClick += new EventHandler(busControl1_GridAddClick);
                    userTabContol.busControl1.GridReplaceClick += new EventHandler(busControl1_GridReplaceClick);
                    userTabContol.busControl1.ButtonAddClick += new EventHandler(busControl1_GridAddClick);
                    userTabContol.busControl1.GridItemReplaceClick += new EventHandler(busControl1_GridItemReplaceClick);
                    // With event args of neither bus type, the events are still wired, but the
                    // first click is not replayed.
                    if (e is BusEventArgs)//母排库存
                        busControl1_GridAddClick(sender, e);
                    else if (e is MyBusEventArgs)
                        busControl1_GridItemAddClick(sender, e);//我的母排
                }
            }
        }

        /// <summary>
        /// This mirrors userTabContol_Add for replace and wires the same events.
        /// </summary>
        public void userTabContol_Replace(object sender, EventArgs e)
        {
            // Unlike the catalogue handlers, this method has no null test for the worksheet, so a
            // non-worksheet active sheet throws on Name.
            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveSheet as Worksheet;
            if (worksheet.Name != "元件汇总表")
            {
                string scmId = CommonClass.GetSCMID(worksheet);
                if (!string.IsNullOrEmpty(scmId))
                {
                    if (RibbonScm.mInstance._frmAdjustBomProjectClass != null && RibbonScm.mInstance._frmAdjustBomProjectClass.Visible)
                    {
                        MessageBox.Show("如要在明细表修改，请先关闭【元件汇总】调价。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    if (RibbonScm.mInstance._frmAdjustBomByDistr != null && RibbonScm.mInstance._frmAdjustBomByDistr.Visible)
                    {
                        MessageBox.Show("如要在明细表修改，请先关闭【元件分布】调价。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                }
            }
            if (sender is ScmClient.Components.OtherUserControl.MyProductControl)
            {
                if (myProductControl == null)
                {
                    myProductControl = userTabContol.myProductControl1;
                    userTabContol.myProductControl1.GridAddClick += new EventHandler(myProductControl1_GridAddClick);
                    userTabContol.myProductControl1.GridAddDoubleClick += new EventHandler(myProductControl1_GridAddClick);
                    userTabContol.myProductControl1.GridReplaceClick += new EventHandler(myProductControl1_GridReplaceClick);
                    userTabContol.myProductControl1.NewMethod += new EventHandler(myProductControl1_NewMethod);
                    userTabContol.myProductControl1.EditMethod += new EventHandler(myProductControl1_EditMethod);
                    // The first my-product Replace is replayed as a replace, so the clicked row is
                    // replaced right after wiring.
                    myProductControl1_GridReplaceClick(sender, e);
                }
            }
            else if (sender is ScmClient.CabinetControl)
            {
                if (cabinetControl == null)
                {
                    cabinetControl = userTabContol.cabinetControl1;
                    userTabContol.cabinetControl1.CabinetAddClick += new EventHandler(cabinetControl1_CabinetAddClick);
                    userTabContol.cabinetControl1.CabinetReplaceClick += new EventHandler(cabinetControl1_CabinetReplaceClick);

                    userTabContol.cabinetControl1.DrawerAddClick += new EventHandler(cabinetControl1_DrawerAddClick);
                    userTabContol.cabinetControl1.DrawerReplaceClick += new EventHandler(cabinetControl1_DrawerReplaceClick);

                    userTabContol.cabinetControl1.CabinetAddMyClick += new EventHandler(cabinetControl1_CabinetAddMyClick);
                    userTabContol.cabinetControl1.CabinetAddMyDoubleClick += new EventHandler(cabinetControl1_CabinetAddMyClick);
                    userTabContol.cabinetControl1.CabinetReplaceMyClick += new EventHandler(cabinetControl1_CabinetReplaceMyClick);
                    userTabContol.cabinetControl1.DrawerReplaceMyClick += new EventHandler(cabinetControl1_DrawerReplaceMyClick);
                    userTabContol.cabinetControl1.DrawerAddMyDoubleClick += new EventHandler(cabinetControl1_DrawerAddMyClick);
                    userTabContol.cabinetControl1.DrawerAddMyClick += new EventHandler(cabinetControl1_DrawerAddMyClick);
                    // The same event-args test as in userTabContol_Add, but each case goes to the
                    // replace handler of that list.
                    if (e is DrawerEventArgs)
                        cabinetControl1_DrawerReplaceClick(sender, e);
                    else if (e is MyDrawerEventArgs)
                        cabinetControl1_DrawerReplaceMyClick(sender, e);
                    else if (e is MyCabinetEventArgs)
                        cabinetControl1_CabinetReplaceMyClick(sender, e);
                    else
                        cabinetControl1_CabinetReplaceClick(sender, e);
                }
            }
            else if (sender is ScmClient.BusControl)
            {
                if (busControl == null)
                {
                    busControl = userTabContol.busControl1;
                    userTabContol.busControl1.GridItemAddClick += new EventHandler(busControl1_GridItemAddClick);
                    userTabContol.busControl1.GridDoubleClick += new EventHandler(busControl1_GridAddClick);
                    userTabContol.busControl1.GridReplaceClick += new EventHandler(busControl1_GridReplaceClick);
                    userTabContol.busControl1.ButtonAddClick += new EventHandler(busControl1_GridAddClick);
                    userTabContol.busControl1.GridItemReplaceClick += new EventHandler(busControl1_GridItemReplaceClick);
                    // The replacement follows the same args mapping as the add: BusEventArgs goes
                    // to the stock-busbar replace and MyBusEventArgs to the my-busbar item
                    // replace.
                    if (e is BusEventArgs)
                        busControl1_GridReplaceClick(sender, e);
                    else if (e is MyBusEventArgs)
                        busControl1_GridItemReplaceClick(sender, e);
                }
            }
        }

        #region ExWinner事件
        /// <summary>
        /// This inserts the item selected in the online catalogue at the active cell as a new row.
        /// </summary>
        public void _Dq123ProductControl_GridAddClick(object sender, EventArgs e)
        {
            // Here a missing worksheet gets a warning, where userTabContol_Add would throw on it.
            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveSheet as Worksheet;
            if (worksheet == null)
            {
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "请打开正确的报价工程！");
                return;

            }
            if (worksheet.Name != "元件汇总表")
            {
                string scmId = CommonClass.GetSCMID(worksheet);
                if (!string.IsNullOrEmpty(scmId))
                {
                    if (RibbonScm.mInstance._frmAdjustBomProjectClass != null && RibbonScm.mInstance._frmAdjustBomProjectClass.Visible)
                    {
                        MessageBox.Show("如要在明细表修改，请先关闭【元件汇总】调价。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    if (RibbonScm.mInstance._frmAdjustBomByDistr != null && RibbonScm.mInstance._frmAdjustBomByDistr.Visible)
                    {
                        MessageBox.Show("如要在明细表修改，请先关闭【元件分布】调价。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                }
            }
            T_Product currentT_Product;
            T_Class T_Class;
            Dictionary<string, T_ProductAppendix> productAppendixDictionary;
            string currentSupplier;
            double currentDiscount;
            double Discount4Appendix;
            double numbers;
            string F_Other_ID;
            double quotingDiscount;
            string discountString;
            // When the catalogue has no current product this returns false, and the click does
            // nothing at all.
            if (Bydq123ProductControlGridAddReplace(out currentT_Product, out T_Class, out productAppendixDictionary, out currentSupplier,
                                         out currentDiscount, out Discount4Appendix, out numbers, out F_Other_ID,out quotingDiscount,out discountString))
            {
                try
                {
                // The sheet and cell are read again from the active workbook, so the write goes
                // wherever the selection is now.
                Worksheet activeSheet = (Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet;
                Range activeCell = Globals.ThisAddIn.Application.ActiveCell;
                // The selection goes through dynamic because Selection is untyped COM; the cast
                // fails if a non-range object such as a chart is selected.
                Areas areas = (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas;
                // IsValidRange decides whether the active cell may take a row; only then is
                // anything written.
                if (RibbonScm.mInstance.IsValidRange(activeSheet, activeCell))
                {
                    // Remark is passed empty. On a detail sheet an Add keeps it empty, because the
                    // row's remark is read only for Replace or on sheets without an SCM id.
                    AddOrReplaceDq123ProductToExcel2(activeSheet, activeCell, currentT_Product, T_Class,
                    productAppendixDictionary, currentSupplier, currentDiscount, Discount4Appendix, quotingDiscount, numbers, F_Other_ID, DataType.PumpType, DataSourcesType.Purchase, "", RibbonScm.AddType.Add, discountString, areas);
                    // This return skips the invalid-range warning below, so the warning appears
                    // only when IsValidRange refused the cell.
                    return;
                }
                // Only the code after the guard is inside the try, so a COM error in the
                // adjustment-form checks propagates from this handler.
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "请选择有效区域插入元件");
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                }
            }
        }
        /// <summary>
        /// Same flow as the catalogue add, but it passes AddType.Replace. Here the whole body,
        /// guard included, is inside the try, so any exception is logged instead of propagating.
        /// </summary>
        public void _Dq123ProductControl_GridReplaceClick(object sender, EventArgs e)
        {
            try
            {

                Worksheet worksheet = Globals.ThisAddIn.Application.ActiveSheet as Worksheet;
                if (worksheet == null)
                {
                    PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "请打开正确的报价工程！");
                    return;

                }
                if (worksheet.Name != "元件汇总表")
                {
                    string scmId = CommonClass.GetSCMID(worksheet);
                    if (!string.IsNullOrEmpty(scmId))
                    {
                        if (RibbonScm.mInstance._frmAdjustBomProjectClass != null && RibbonScm.mInstance._frmAdjustBomProjectClass.Visible)
                        {
                            MessageBox.Show("如要在明细表修改，请先关闭【元件汇总】调价。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        if (RibbonScm.mInstance._frmAdjustBomByDistr != null && RibbonScm.mInstance._frmAdjustBomByDistr.Visible)
                        {
                            MessageBox.Show("如要在明细表修改，请先关闭【元件分布】调价。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                    }
                }
                T_Product currentT_Product;
                T_Class T_Class;
                Dictionary<string, T_ProductAppendix> productAppendixDictionary;
                string currentSupplier;
                double currentDiscount;
                double Discount4Appendix;
                double numbers;
                string F_Other_ID;
                double quotingDiscount;
                string discountString;
                if (Bydq123ProductControlGridAddReplace(out currentT_Product, out T_Class, out productAppendixDictionary, out currentSupplier,
                                             out currentDiscount, out Discount4Appendix, out numbers, out F_Other_ID, out quotingDiscount, out discountString))
                {
                    Worksheet activeSheet = (Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet;
                    Range activeCell = Globals.ThisAddIn.Application.ActiveCell;
                    Areas areas = (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas;
                    // An invalid cell gets the same insertion warning as an add.
                    if (RibbonScm.mInstance.IsValidRange(activeSheet, activeCell))
                    {
                        AddOrReplaceDq123ProductToExcel2(activeSheet, activeCell, currentT_Product, T_Class,
                        productAppendixDictionary, currentSupplier, currentDiscount, Discount4Appendix, quotingDiscount, numbers, F_Other_ID, DataType.PumpType, DataSourcesType.Purchase, "", RibbonScm.AddType.Replace, discountString, areas);
                    }
                    else
                    {
                        PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "请选择有效区域插入元件");
                    }

                }
            }
            catch (Exception ex)
            {
                log.Error(ex);

            }
        }
        private bool Bydq123ProductControlGridAddReplace(out T_Product currentT_Product, out T_Class T_Class, out Dictionary<string, T_ProductAppendix> productAppendixDictionary,
                                                    out string currentSupplier, out double currentDiscount, out double Discount4Appendix, out double numbers, out string F_Other_ID,out double quotingDiscount,out string discountString)
        {
            // Returns false when the catalogue control has no current product; the callers then
            // write nothing and show no message.
            bool hasProduct = false;
            currentT_Product = new T_Product();
            T_Class = new T_Class();
            productAppendixDictionary = new Dictionary<string, T_ProductAppendix>();
            currentSupplier = "";
            // All discounts start at 1 and the quantity at 1, so with no selection the outputs are
            // neutral rather than unset.
            currentDiscount = 1;
            Discount4Appendix = 1;
            numbers = 1;
            F_Other_ID = null;
            quotingDiscount = 1;
            // A discount string of "1" parses as a numeric override, so callers that do not
            // replace it force a discount of 1.
            discountString = "1";
            if (_Dq123ProductControl.CurrentProductDto != null)
            {
                // Name, model, unit, price and manufacturer are read through a cast to
                // BaseFactoryPrivateDTO, and the cast throws InvalidCastException if the DTO is of
                // another type. The purchase discount and price detail are read without the cast.
                currentT_Product.F_Name = ((SCM.Core.DTO.BaseFactoryPrivateDTO)_Dq123ProductControl.CurrentProductDto).F_Name;

                currentT_Product.F_Model = ((SCM.Core.DTO.BaseFactoryPrivateDTO)_Dq123ProductControl.CurrentProductDto).F_Model;
                currentT_Product.F_Unit = ((SCM.Core.DTO.BaseFactoryPrivateDTO)_Dq123ProductControl.CurrentProductDto).F_Unit;

                // The quantity chosen in the catalogue control becomes numbers. A Replace or a
                // summary-sheet write later takes the row's own quantity instead.
                numbers = _Dq123ProductControl.CurrentProductNum;
                currentT_Product.F_Price = ((SCM.Core.DTO.BaseFactoryPrivateDTO)_Dq123ProductControl.CurrentProductDto).F_Price;
                currentDiscount = _Dq123ProductControl.CurrentProductDto.F_Purchase_Discount;
                // F_PriceDetail becomes the caller's discount string. If it parses as a number it
                // overrides the computed discount, and if it is not empty it is written as the
                // row's discount text instead of the built formula.
                discountString = _Dq123ProductControl.CurrentProductDto.F_PriceDetail;

                hasProduct = true;
                // Catalogue items carry no local ids, so every id field is set to empty; this
                // keeps the Guid conversions in AddOrReplaceDq123ProductToExcel2 from running.
                currentT_Product.F_Product_ID = "";
                currentT_Product.F_Class_ID = "";
                currentT_Product.F_OrderNO = "";
                currentT_Product.F_Manufacturer_ID = "";
                currentT_Product.F_Category_ID = "";
                T_Class.F_Name = "";
                // The manufacturer name is stored in _manufacturerName, and the writer reads it
                // back through T_Class.ManufacturerName.
                T_Class._manufacturerName = ((SCM.Core.DTO.BaseFactoryPrivateDTO)_Dq123ProductControl.CurrentProductDto).F_Manufacturer_Name;
            }
            return hasProduct;
        }
        /// <summary>
        /// Writes one product and its appendices to the active sheet. It first fills quantity and
        /// remark from the existing row when needed, then computes line totals, a weighted
        /// effective discount and a discount formula. A sheet with an SCM id gets a BomDTO inserted
        /// or replaced in the cabinet block at the cell, and any other sheet gets its columns
        /// written through SetSummarySheetColumnValue. Every exception ends as a warning box, never
        /// as a log entry.
        /// </summary>
        public void AddOrReplaceDq123ProductToExcel2(Worksheet worksheet, Range range, T_Product currentT_Product, T_Class T_Class, Dictionary<string, T_ProductAppendix> productAppendixDictionary,
            string currentSupplier, double currentDiscount, double Discount4Appendix, double quotingDiscount, double numbers, string F_Other_ID, DataType dataType, DataSourcesType dataSourcesType, string remark, RibbonScm.AddType addType, string discountStringIn, Areas areas)
        {
            try
            {

                // The parent workbook is needed only for the GetSCMDATA check, which decides
                // whether anything is written at all.
                Workbook workbook = (Workbook)worksheet.Parent;
                string codename = "";
                // An empty SCM id sends the write down the summary-sheet branch, which has its own
                // column numbers.
                string scmID = ExcelAddIn4Scm.Common.CommonClass.GetSCMID(worksheet);
                if (addType == RibbonScm.AddType.Replace || string.IsNullOrEmpty(scmID))
                {
                    // For replace, and for any sheet without an SCM id, the existing row's
                    // quantity and remark override those passed in, so a replacement keeps the
                    // row's count.
                    int i = range.Row;
                    Range cell = null;

                    // Detail sheets take the quantity from CabinetColumn.numbersColumn; a sheet
                    // without an SCM id uses the fixed column 5, and its remark comes from the
                    // fixed column 13.
                    if (!string.IsNullOrEmpty(scmID))
                        cell = worksheet.Cells[i, CabinetColumn.numbersColumn];
                    else
                        cell = worksheet.Cells[i, 5];
                    dynamic numbersValue = cell.Value;
                    if (numbersValue != null && numbersValue.ToString().Trim() != "")
                    {
                        // When the cell text is not numeric, TryParse sets numbers to 0. Every
                        // line total is then 0, and the effective discount keeps the value passed
                        // in.
                        double.TryParse(numbersValue.ToString().Trim(), out numbers);
                    }
                    cell = worksheet.Cells[i, CabinetColumn.modelColumn];
                    // codename holds the existing model text and is what replace2ExcelNew and
                    // SetSummarySheetColumnValue get as the row being replaced.
                    codename = cell.Text;
                    if (string.IsNullOrEmpty(remark))
                    {
                        if (!string.IsNullOrEmpty(scmID))
                            cell = worksheet.Cells[i, CabinetColumn.remarkColumn];
                        else
                            cell = worksheet.Cells[i, 13];
                        remark = cell.Text;
                        if (string.IsNullOrEmpty(remark))
                        {
                            // The product's own remark is the last fallback, used when neither the
                            // caller nor the row gives one.
                            remark = currentT_Product.F_Reamrk;

                        }
                    }

                }
                // The row price starts from the product's list price; a null F_Price makes price
                // and newPrice null, so the appendix loop skips all price sums and no formula is
                // built from newPrice.
                double? price = currentT_Product.F_Price;
                double? newPrice = currentT_Product.F_Price;
                // discountedPrice carries purchase discount times quantity; for example a list
                // price of 100 at discount 0.8 with 3 units gives 240 after the multiply two lines
                // below.
                double discountedPrice = (price.HasValue ? price.Value : 0) * currentDiscount;
                double appendixPrice = 0;
                string newModel = currentT_Product.F_Model;//原始型号
                // From here price and discountedPrice are line totals for the whole quantity,
                // while newPrice stays a single-unit price and gets the appendix prices added once
                // each.
                price = price * numbers;
                discountedPrice *= numbers;

                // suanshi starts as null, and concatenating null in C# adds nothing, so the first
                // appendix term begins with "+" and the wrapper below adds the base term in front.
                string suanshi = null;
                bool needDiscount4Appendix = false;

                // A model that already contains "+" is treated as a composite, so every appendix
                // is appended to the model and the formula, even when its model text contains a
                // tab.
                if (currentT_Product.F_Model.Contains("+"))
                {
                    needDiscount4Appendix = true;
                }
                // QQ_ProductPrice is the base price written into the formula; appendices whose
                // model contains a tab are folded into it instead of appearing as separate formula
                // terms.
                var QQ_ProductPrice = currentT_Product.F_Price;
                // ToList iterates over a snapshot of the dictionary.
                foreach (KeyValuePair<string, T_ProductAppendix> appendix in productAppendixDictionary.ToList())
                {
                    // Appendices without a price add nothing to the totals, but they can still be
                    // appended to the model text and the formula below.
                    if (price.HasValue && appendix.Value.F_Price.HasValue)
                    {
                        price += appendix.Value.F_Price * numbers;
                        newPrice += appendix.Value.F_Price;
                        // appendixPrice keeps only the last priced appendix; every discounted sum
                        // uses it right away, in the next line.
                        appendixPrice = appendix.Value.F_Price.Value;
                        discountedPrice += appendixPrice * Discount4Appendix * numbers;
                    }

                    if (needDiscount4Appendix)
                    {
                        if (appendix.Value.F_Model.IndexOf("\t") < 0)
                            newModel = newModel + "+" + appendix.Value.F_Model;
                        // Each appendix adds a term of the form "+price*1*appendixDiscount"; with
                        // price 20 and discount 0.9 that is "+20*1*0.9".
                        suanshi = suanshi + "+" + appendix.Value.F_Price + "*1*" + Discount4Appendix;
                    }
                    else
                    {
                        if (appendix.Value.F_Model.IndexOf("\t") < 0)
                        {if(!string.IsNullOrEmpty(appendix.Value.F_Model))
                            newModel = newModel + "+" + appendix.Value.F_Model;
                            // This formula term is added even when the appendix model is empty,
                            // because only the model concatenation sits under the IsNullOrEmpty
                            // check.
                            suanshi = suanshi + "+" + appendix.Value.F_Price + "*1*" + Discount4Appendix;
                        }
                        else
                            QQ_ProductPrice += appendix.Value.F_Price;
                    }
                }
                // No formula is built unless at least one appendix term exists and a unit price is
                // known to divide by.
                if (!string.IsNullOrEmpty(suanshi) && newPrice.HasValue)
                {
                    // The resulting unit-discount formula is the discounted total divided by the
                    // undiscounted unit price; with base 100 at 0.8 and one appendix of 20 at 0.9
                    // it reads "=(100*1*0.8+20*1*0.9)/120", which is about 0.817.
                    suanshi = "=(" + QQ_ProductPrice + "*1*" + currentDiscount + suanshi + ")/" + newPrice;
                }
                if (suanshi == null)
                {
                    // With no appendices, a product whose order number is itself a formula uses
                    // that text as the discount formula.
                    if (!string.IsNullOrEmpty(currentT_Product.F_OrderNO) && currentT_Product.F_OrderNO.StartsWith("="))
                    {
                        suanshi = currentT_Product.F_OrderNO;
                    }
                }
                // The effective discount is the weighted ratio of discounted to list totals; a
                // zero or null total keeps the incoming purchase discount, which avoids dividing
                // by zero.
                if (price.HasValue && price.Value != 0)
                {
                    // Example: list price 100, discount 0.8 and 3 units give 240 / 300 = 0.8; one
                    // appendix of 20 at 0.9 makes it (240 + 54) / 360, about 0.817.
                    currentDiscount = discountedPrice / price.Value;
                }
                {
                    // The starting value 1 is overwritten by TryParse, which gives 0 on failure,
                    // but that 0 is never used because the assignment runs only on success.
                    double setDiscount = 1;
                    // A numeric discount string overrides the computed ratio; a formula string
                    // such as "=(...)/120" fails TryParse and leaves the computed value in place.
                    if (double.TryParse(discountStringIn, out setDiscount))
                    {
                        currentDiscount = setDiscount;
                    }
                    // Nothing is written unless the workbook carries project data, so plain
                    // workbooks get only a warning.
                    if (ExcelAddIn4Scm.Project.SCMData.GetSCMDATA(workbook) == null)
                    {
                        PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "请打开正确的报价工程！");
                        return;

                    }
                    // A sheet with an SCM id is a detail (BOM) sheet inside a cabinet block;
                    // without one the active sheet is handled as the summary sheet.
                    if (!string.IsNullOrEmpty(scmID))
                    {
                        int rowIndex;
                        // GetByRowIndex finds the cabinet block that contains the active row; a
                        // null means the cell lies outside every block.
                        ExcelAddIn4Scm.Project.Cabinet cabinet = ExcelAddIn4Scm.Project.Cabinet.GetByRowIndex(worksheet, range.Row);
                        if (cabinet == null)
                        {
                            PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "插入位置不在元件明细表里！");
                            return;
                        }
                        rowIndex = range.Row;
                        // When SetTotalRowColumnValue returns true the row has been handled there
                        // (for example a total row) and no BOM row is inserted.
                        if (SetTotalRowColumnValue(worksheet, rowIndex, cabinet, currentT_Product.F_Unit, currentT_Product.F_Name, newModel, (decimal)((newPrice.HasValue ? newPrice.Value : 0) * quotingDiscount * currentDiscount), T_Class.ManufacturerName, numbers, addType))
                            return;
                        // The replace confirmation comes after the total-row check, so that check
                        // runs without asking the user first.
                        if (addType == RibbonScm.AddType.Replace && MyMessageBox.MessageBoxShowQuestion("是否替换当前行数据？") != DialogResult.Yes)
                        {
                            return;
                        }
                        // Rows written here get an isSecondary flag of 1, empty primary and
                        // secondary ids and a new Guid of their own.
                        int isSecondary = 1;
                        Guid F_Cabinet_ID = Guid.NewGuid();
                        Guid F_Primary_ID = Guid.Empty;
                        Guid F_Secondary_ID = Guid.Empty;
                        string codeName = currentT_Product.F_Name;
                        // The unit price includes every priced appendix once, matching the divisor
                        // of the discount formula.
                        double unit_Price = newPrice.HasValue ? newPrice.Value : 0;
                        string model = newModel;
                        string unit = currentT_Product.F_Unit;

                        string manufacturer = T_Class.ManufacturerName;
                        string dep = T_Class.F_Name;
                        double discount = currentDiscount;
                        double rebates = 0;//返点
                        // Cost price is unit price times quoting discount times purchase discount;
                        // 120 at 1.0 and 0.817 gives about 98.
                        double cost_Price = unit_Price * quotingDiscount * discount;
                        double extra_cost = 0;//额外费用
                        string supplier = currentSupplier;
                        string F_Product_ID = currentT_Product.F_Product_ID;
                        // Null becomes empty, so the DQ123 check just below sees a non-empty id
                        // only when one was really given.
                        if(string.IsNullOrEmpty(F_Other_ID))
                        F_Other_ID = "";
                        // Any non-empty external id marks the row as coming from the DQ123 source,
                        // whatever source the caller passed in.
                        if (!string.IsNullOrEmpty(F_Other_ID))
                            dataSourcesType = DataSourcesType.DQ123;
                        Guid F_DataTypeBom_ID = Guid.Empty;
                        // Only a 36-character product id, which is the hyphenated Guid form,
                        // becomes the BOM type id; other ids leave it empty so the Guid
                        // constructor is not called on them.
                        if (!string.IsNullOrEmpty(currentT_Product.F_Product_ID) && currentT_Product.F_Product_ID.Length == 36)
                            F_DataTypeBom_ID = new Guid(currentT_Product.F_Product_ID);

                        // PumpType rows are marked IsSecondary.No, and any other data type is
                        // marked New. Catalogue and my-product adds always pass PumpType, while
                        // my-product replace passes the type inferred from the row.
                        Velnera.Common.DTO.IsSecondary isSecondaryDto = IsSecondary.No;
                        if (dataType == DataType.PumpType)
                            isSecondaryDto = IsSecondary.No;
                        else
                            isSecondaryDto = IsSecondary.New;

                        // The order number is stored as the model board. A formula order number
                        // therefore appears both here and, when there are no appendices, as the
                        // discount formula.
                        string F_ModelBoard = string.IsNullOrEmpty(currentT_Product.F_OrderNO) ? "" : currentT_Product.F_OrderNO;

                        // new Guid() is Guid.Empty. An id that is not empty but is not a valid
                        // Guid makes the constructor below throw FormatException, and the outer
                        // catch shows it as a warning.
                        Guid F_Manufacturer_ID = new Guid();
                        if (!string.IsNullOrEmpty(currentT_Product.F_Manufacturer_ID))
                            F_Manufacturer_ID = new Guid(currentT_Product.F_Manufacturer_ID);
                        Guid F_Category_ID = Guid.Empty;
                        if (!string.IsNullOrEmpty(currentT_Product.F_Category_ID))
                            F_Category_ID = new Guid(currentT_Product.F_Category_ID);
                        string A_Reamrk = "";

                        // Besides the list price and discount, the DTO gets unit_Price * discount
                        // as the discounted unit price, and cost_Price, which also includes the
                        // quoting discount.
                        BomDTO cabinetDto = new BomDTO(F_Cabinet_ID, F_Primary_ID, F_Secondary_ID, isSecondary, codeName, model, unit, numbers, manufacturer,
                                                       dep, unit_Price, discount, unit_Price * discount, rebates,
                                                       cost_Price, extra_cost, supplier, dataType, dataSourcesType, F_Product_ID, F_Other_ID, F_DataTypeBom_ID,
                                                       isSecondaryDto, F_ModelBoard, F_Manufacturer_ID, F_Category_ID, remark, A_Reamrk);

                        // The quoting discount is not a constructor argument, so it is set on the
                        // finished DTO.
                        cabinetDto.F_QuoteDiscount = quotingDiscount;//报价折扣
                        if (addType == RibbonScm.AddType.Add)
                            insert2ExcelNew(cabinetDto, string.IsNullOrEmpty(discountStringIn) ? suanshi : discountStringIn, cabinet, null);
                        else if (addType == RibbonScm.AddType.Replace)
                            replace2ExcelNew(cabinetDto, codename, string.IsNullOrEmpty(discountStringIn) ? suanshi : discountStringIn, cabinet, null, false);

                        if (addType == RibbonScm.AddType.Add)
                        {
                            return;

                        }
                        else if (addType == RibbonScm.AddType.Replace)
                        { return; }


                    }
                    else
                    {
                        // On the summary sheet an Add also reads the row's model and, if needed,
                        // the remark from column 13, because the earlier read ran only for Replace
                        // or sheets without an SCM id.
                        if (addType == RibbonScm.AddType.Add)
                        {
                            int i = range.Row;
                            Range cell = null;

                            cell = worksheet.Cells[i, CabinetColumn.modelColumn];
                            codename = cell.Text;
                            if (string.IsNullOrEmpty(remark))
                            {
                                cell = worksheet.Cells[i, 13];
                                remark = cell.Text;
                                if (string.IsNullOrEmpty(remark))
                                {
                                    remark = currentT_Product.F_Reamrk;//重新更新，存在插入30个元件时，把备注插入到一行的情况。
                                }
                            }

                        }
                        else if (addType == RibbonScm.AddType.Replace)
                        {
                            // A summary-sheet Replace only needs the row's model text; the remark
                            // was already read in the block near the top.
                            int i = range.Row;
                            Range cell = null;

                            cell = worksheet.Cells[i, CabinetColumn.modelColumn];
                            codename = cell.Text;
                        }
                        // On the summary sheet the numeric effective discount is the last
                        // fallback, after the caller's discount string and the built formula.
                        string discountText = currentDiscount.ToString();
                        // Discount text precedence: the caller's string first, then the built
                        // formula, then the numeric effective discount.
                        SetSummarySheetColumnValue(worksheet, range.Row, currentT_Product.F_Name,
                                                   newModel, currentT_Product.F_Unit, T_Class.ManufacturerName,
                                                   quotingDiscount, newPrice.HasValue ? newPrice.Value : 0, string.IsNullOrEmpty(discountStringIn) ? string.IsNullOrEmpty(suanshi) ? discountText : suanshi : discountStringIn, remark, addType, codename, areas);
                        return;

                    }

                }

            }
            catch (Exception ex)
            {
                // This message text is what the COM cast fails with while a cell is in edit mode,
                // and it is matched literally, so the check only fires under this UI language.
                if (ex.Message.StartsWith("无法将类型为“System.__ComObject”的 COM 对象强制转换为接口类"))
                    MyMessageBox.MessageBoxShowWarning("Excel单元格处于编辑（双击）状态无法插入，请先按Esc键。");
                else
                    MyMessageBox.MessageBoxShowWarning(ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Handles a new-item request from the my-product control or the tab control. The event
        /// args must be MyEventArgs, or the cast throws; the Modal text goes to the ribbon whole,
        /// without being split.
        /// </summary>
        public void myProductControl1_NewMethod(object sender, EventArgs e)
        {
            // A Split result always has at least one element, so every request is passed to the
            // ribbon and the autocomplete branch never runs.
            string apply = ((ScmClient.Components.OtherUserControl.MyEventArgs)e).Modal;

            string[] parts = apply.Split('|');
            if (parts.Length > 0)
            {
                // The whole Modal string, not just its first part, goes to the ribbon's new-item
                // handler.
                RibbonScm.mInstance.myProductControl_NewMethod(apply);
                return;
            }
            else if (!AutoCompleteHelper.AutoCompleteStringCollection.Contains(apply))
            {
                AutoCompleteHelper.AutoCompleteStringCollection.Add(apply);
            }
           
        }
        /// <summary>
        /// Same structure as the new-item handler, but it forwards to the ribbon's edit handler.
        /// userTabContol.EditMethod and myProductControl1.EditMethod can both route here.
        /// </summary>
        public void myProductControl1_EditMethod(object sender, EventArgs e)
        {
            string apply = ((ScmClient.Components.OtherUserControl.MyEventArgs)e).Modal;

            string[] parts = apply.Split('|');
            if (parts.Length > 0)
            {
                RibbonScm.mInstance.myProductControl_EditMethod(apply);
                return;
            }
            else if (!AutoCompleteHelper.AutoCompleteStringCollection.Contains(apply))
            {
                AutoCompleteHelper.AutoCompleteStringCollection.Add(apply);
            }
            
        }
        /// <summary>
        /// Adds the selected my-product row at the active cell. The guard checks only that the grid
        /// has rows; the reader below still needs a selected row.
        /// </summary>
        private void myProductControl1_GridAddClick(object sender, EventArgs e)
        {
            if (myProductControl.dataGridViewX1.Rows.Count > 0)
            {
                
                string F_Other_ID, F_Product_ID;
                Velnera.Common.DTO.DataType F_DataType;
                T_Product currentT_Product;
                T_Class T_Class;
                Dictionary<string, T_ProductAppendix> productAppendixDictionary;
                string currentSupplier;
                double purchaseDiscount, quotingDiscount, numbers;
                string discountString;
                ByProductControlGridAddReplace(out F_Other_ID, out F_Product_ID, out F_DataType,
                                        out currentT_Product, out T_Class, out productAppendixDictionary,
                                         out currentSupplier, out purchaseDiscount, out quotingDiscount, out numbers, out discountString);
                // Add always records my-library items as PumpType, while replace keeps the type
                // derived from the row.
                F_DataType = DataType.PumpType;
                // Copying the row's product id onto the product lets a 36-character Guid id become
                // the BOM type id in the writer.
                currentT_Product.F_Product_ID = F_Product_ID;

                // The purchase discount is passed as both the product and the appendix discount,
                // the source is DQ123, and the product's remark goes in as the caller's remark.
                AddOrReplaceDq123ProductToExcel2((Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet, Globals.ThisAddIn.Application.ActiveCell, currentT_Product, T_Class,
                productAppendixDictionary, currentSupplier, purchaseDiscount, purchaseDiscount, quotingDiscount, numbers, F_Other_ID, F_DataType, DataSourcesType.DQ123, currentT_Product.F_Reamrk, RibbonScm.AddType.Add, discountString, (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas);
            }
            else
            {
                // This warning appears only when the grid is empty.
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "无法添加！");

            }
        }

        /// <summary>
        /// Replaces the active row with the selected my-product item. Unlike the add, it keeps the
        /// data type inferred from the row and passes an empty remark, so the existing row's remark
        /// is used.
        /// </summary>
        private void myProductControl1_GridReplaceClick(object sender, EventArgs e)
        {
            if (myProductControl.dataGridViewX1.Rows.Count > 0)
            {
                string F_Other_ID, F_Product_ID;
                Velnera.Common.DTO.DataType F_DataType;
                T_Product currentT_Product;
                T_Class T_Class;
                Dictionary<string, T_ProductAppendix> productAppendixDictionary;
                string currentSupplier;
                // The starting 1 for numbers is overwritten by the out parameter, which also sets
                // it to 1; the writer then takes the row's own quantity for a replace.
                double purchaseDiscount, quotingDiscount, numbers = 1;
                string discountString;
                ByProductControlGridAddReplace(out F_Other_ID, out F_Product_ID, out F_DataType,
                                        out currentT_Product, out T_Class, out productAppendixDictionary,
                                         out currentSupplier, out purchaseDiscount, out quotingDiscount, out numbers, out discountString);
                currentT_Product.F_Product_ID = F_Product_ID;


                AddOrReplaceDq123ProductToExcel2((Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet, Globals.ThisAddIn.Application.ActiveCell, currentT_Product, T_Class,
                    productAppendixDictionary, currentSupplier, purchaseDiscount, purchaseDiscount, quotingDiscount, numbers, F_Other_ID, F_DataType, DataSourcesType.DQ123, "", RibbonScm.AddType.Replace, discountString, (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas);

            }
            else
            {
                PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "无法添加！");

            }
        }

        /// <summary>
        /// This reads the selected my-library grid row into product, appendix and discount values.
        /// A null cell value throws on ToString, and so does an empty selection when
        /// SelectedRows[0] is read.
        /// </summary>
        private void ByProductControlGridAddReplace(out string F_Other_ID,out string F_Product_ID,out Velnera.Common.DTO.DataType F_DataType,
                                                      out T_Product currentT_Product, out T_Class T_Class, out Dictionary<string, T_ProductAppendix> productAppendixDictionary,
                                        out string currentSupplier, out double purchaseDiscount, out double quotingDiscount, out double numbers, out string discountString)
        {
            // Every column is read through Value.ToString. These named columns must exist in the
            // grid, or the indexer throws.
            string F_Name = myProductControl.dataGridViewX1.SelectedRows[0].Cells["F_Name"].Value.ToString();
            string F_Model = myProductControl.dataGridViewX1.SelectedRows[0].Cells["F_Model"].Value.ToString();
            string F_Manufacturer = myProductControl.dataGridViewX1.SelectedRows[0].Cells["F_Manufacturer_Name"].Value.ToString();
            string F_Unit = myProductControl.dataGridViewX1.SelectedRows[0].Cells["F_Unit"].Value.ToString();
            string F_Price = myProductControl.dataGridViewX1.SelectedRows[0].Cells["F_Price"].Value.ToString();
            F_Other_ID= myProductControl.dataGridViewX1.SelectedRows[0].Cells["F_Other_ID"].Value.ToString();
            F_Product_ID = myProductControl.dataGridViewX1.SelectedRows[0].Cells["F_Product_ID"].Value.ToString();
            // The data-source code read here is read again just before use, further down.
            string F_DataTyype = myProductControl.dataGridViewX1.SelectedRows[0].Cells["F_DataSourcesType"].Value.ToString();
            string F_Remark = myProductControl.dataGridViewX1.SelectedRows[0].Cells["F_Remark"].Value.ToString();

            currentT_Product = new T_Product();
            T_Class = new T_Class();
            productAppendixDictionary = new Dictionary<string, T_ProductAppendix>();
            string str = myProductControl.dataGridViewX1.SelectedRows[0].Cells["F_ProductAppendix"].Value.ToString();
            // F_PriceDetail is both parsed here for appendix prices and returned as the discount
            // string, which the writer uses as the row's discount text.
            discountString = myProductControl.dataGridViewX1.SelectedRows[0].Cells["F_PriceDetail"].Value.ToString();
            List<double> appendixPowerAndArray = new List<double>();
            List<int> appendixPowerBwArray = new List<int>();
            List<double> appendixPriceArray = new List<double>();
            List<string> appendixModelArray = new List<string>();
            #region MyRegion

            // The appendix column read just above is discarded, and appendices are parsed from the
            // "+"-joined model instead.
            str = F_Model;
            #region（例如：Power MOSFET IRFP460A_168.00*1+LLC MOS5060/57A）//str含有"+"
            // Example: the model "A+B+C" splits into three parts; part 0 is the base model and
            // parts 1 and 2 become appendices.
            if (str.Contains('+'))
            {
                // RemoveEmptyEntries drops empty parts, so "A++B" gives two parts, not three.
                appendixModelArray = new List<string>(str.Trim().Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries));
                List<string> appendixPriceDicoutArray=null;
                if (discountString.Trim().StartsWith("=("))
                {
                    // The text between "=(" and the first ")" is split on "+"; for
                    // "=(100*1*0.8+20*1*0.9)/120" that yields "100*1*0.8" and "20*1*0.9".
                    appendixPriceDicoutArray = new List<string>(discountString.Trim().Substring(0, discountString.Trim().IndexOf(')')).Substring(2).Split(new[] { '+' }, StringSplitOptions.RemoveEmptyEntries));
                }
                if (appendixPriceDicoutArray != null && appendixPriceDicoutArray.Count > 0)
                {
                    foreach (string priceTerm in appendixPriceDicoutArray)
                    {
                        // Each term is split on "*". A term such as "20*1*0.9" gives price 20,
                        // count 1 and discount 0.9.
                        List<string> priceArray = new List<string>((priceTerm).Split(new[] { '*' }, StringSplitOptions.RemoveEmptyEntries));
                        // The three-factor terms are price*count*discount. Two factors default the
                        // count to 1; one factor is read as a discount with a price of 1.
                        if (priceArray.Count >= 3)
                        {

                            double termPrice = 0;
                            double.TryParse(priceArray[0], out termPrice);
                            appendixPowerAndArray.Add(termPrice);

                            int termCount = 0;
                            int.TryParse(priceArray[1], out termCount);
                            appendixPowerBwArray.Add(termCount);

                            double termDiscount = 0;
                            double.TryParse(priceArray[2], out termDiscount);
                            appendixPriceArray.Add(termDiscount);
                        }
                        else if (priceArray.Count == 2)
                        {

                            double termPrice = 0;
                            double.TryParse(priceArray[0], out termPrice);
                            appendixPowerAndArray.Add(termPrice);
                            appendixPowerBwArray.Add(1);

                            double termDiscount = 0;
                            double.TryParse(priceArray[1], out termDiscount);
                            appendixPriceArray.Add(termDiscount);
                        }
                        else if (priceArray.Count == 1)
                        {
                            // A term with no "*" is taken as a bare discount, and its price is 1.
                            appendixPowerAndArray.Add(1);

                            appendixPowerBwArray.Add(1);
                            double termDiscount = 0;
                            double.TryParse(priceArray[0], out termDiscount);
                            appendixPriceArray.Add(termDiscount);
                        }
                        else
                        {
                            // This case is reached only for a term made of asterisks alone, which
                            // leaves no factors; it records price 0.
                            appendixPowerAndArray.Add(0);

                            appendixPowerBwArray.Add(1);

                            appendixPriceArray.Add(0);
                        }
                    }
                }
                else
                {
                    // Without a formula the list price becomes entry 0 and the discount string is
                    // parsed as its discount, which leaves 0 if it is not numeric.
                    appendixPowerAndArray.Add(Convert.ToDouble(F_Price));
                    appendixPowerBwArray.Add(1);
                    double discount = 0;

                    double.TryParse(discountString, out discount);
                    appendixPriceArray.Add(discount);
                }
         
                // Entry 0 is the base product, so appendices start at 1; a model without a
                // matching price gets price 0, and a price without a model gets an empty model.
                for (int i = 1; i < Math.Max(appendixModelArray.Count, appendixPowerAndArray.Count); i++)
                {
                    T_ProductAppendix t_ProductAppendix = new T_ProductAppendix();
                    // Appendix keys are the position strings "1", "2" and so on.
                    productAppendixDictionary.Add(i.ToString(), t_ProductAppendix);
                    // With the formula example and model "A+B", appendix "1" gets model B and
                    // price 20.
                    t_ProductAppendix.F_Model = i < appendixModelArray.Count ? appendixModelArray[i] : "";
                    t_ProductAppendix.F_Price = i < appendixPowerAndArray.Count ? appendixPowerAndArray[i] : 0;
                    // Each appendix takes the unit of the main row.
                    t_ProductAppendix.F_Unit = myProductControl.dataGridViewX1.SelectedRows[0].Cells["F_Unit"].Value.ToString();
                }
                currentT_Product.F_Name = F_Name;
                if (F_Model.Contains("+"))
                {
                    // The main product keeps only the model text before the first "+", and the
                    // appendices carry the rest.
                    currentT_Product.F_Model = F_Model.Substring(0, F_Model.Trim().IndexOf('+'));//把产品的型号与采购工件草拟的型号相同，故这是改正产品型号，不再更改别的地方数据。
                }
                else
                {
                     currentT_Product.F_Model = F_Model;
                }
                if (appendixPowerAndArray.Count > 0)
                {
                    // The base price is the first formula term, for example 100, not the F_Price
                    // column.
                    currentT_Product.F_Price = Convert.ToDouble(appendixPowerAndArray[0]);
                }
                else
                {
                    currentT_Product.F_Price = Convert.ToDouble(F_Price);
                }

            }
            #endregion
            else
            {
                currentT_Product.F_Name = F_Name;
                currentT_Product.F_Model = F_Model;
                // appendixModelArray is always empty on this branch, so the price comes from the
                // F_Price column.
                if (appendixModelArray.Count > 0)
                {
                    currentT_Product.F_Price = Convert.ToDouble(appendixPowerAndArray[0]);
                }
                else
                {
                    currentT_Product.F_Price = Convert.ToDouble(F_Price);
                }
            }
            // Unit, remark and manufacturer apply to both branches above.
            currentT_Product.F_Unit = F_Unit;
                    currentT_Product.F_Reamrk=F_Remark;
            T_Class.F_Name = "";
            T_Class._manufacturerName = F_Manufacturer;
            currentSupplier = "";
            purchaseDiscount = Convert.ToDouble(myProductControl.dataGridViewX1.SelectedRows[0].Cells["F_Purchase_Discount"].Value.ToString());
            quotingDiscount = Convert.ToDouble(myProductControl.dataGridViewX1.SelectedRows[0].Cells["F_Quoting_Discount"].Value.ToString());
            F_DataTyype = myProductControl.dataGridViewX1.SelectedRows[0].Cells["F_DataSourcesType"].Value.ToString();
            // My-library items always start at quantity 1; on a replace, or on a sheet without an
            // SCM id, the writer takes the row's own quantity instead.
            numbers = 1;
            // Data-source code "4" forces the accessory type; any other value gets its type
            // inferred from the product name.
            if (F_DataTyype == "4") { F_DataType = DataType.Accessories; return; }
            // Any other source code has its BOM data type inferred from the product name.
            F_DataType = BomDTO.GetBOMDataTypeFromString(F_Name);
            #endregion


        }


        #region 我的铜排

        /// <summary>
        /// Adds a cabinet from the stock cabinet form. The specification, unit price, unit and
        /// manufacturer come from its input fields, the name is the cabinet type string itself, and
        /// the quantity is 1.
        /// </summary>
        private void cabinetControl1_CabinetAddClick(object sender, EventArgs e)
        {

            string Specification = cabinetControl.GetCabinetSpecification();
            decimal newPrice = 0;
            string value = cabinetControl.txtCabinetUnitPrice.Text;
            string changeCabinetMadeby = cabinetControl.cbManufactureCpt.Text;
            string unit = cabinetControl.txtCabinetUnit.Text;
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Contains("￥"))
                {
                    value = value.Replace("￥", "");
                }

                // The price box may carry a "￥" prefix; Convert.ToDecimal still throws on any
                // other non-numeric text, and that exception is not caught here.
                newPrice = Convert.ToDecimal(value);
            }

            string type = "柜体";

            string codename = type;
            double numbers = 1;
            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet as Worksheet;
            Range range = Globals.ThisAddIn.Application.ActiveCell;
            Areas areas = (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas;
            // The active cell is activated again before the write.
            Globals.ThisAddIn.Application.ActiveCell.Activate();
            // The other-id and product-id arguments are empty, so the written row gets no BOM type
            // id.
            insertData2Excel(worksheet, range, type, unit, codename, Specification, newPrice, numbers, "", changeCabinetMadeby, DataSourcesType.ExWinner, "", "", RibbonScm.AddType.Add, areas);

        }
        /// <summary>
        /// Replaces a row with the stock cabinet form values. The row name comes from the selected
        /// row of the my-cabinet grid, and the row's own quantity replaces the 1 passed here.
        /// </summary>
        private void cabinetControl1_CabinetReplaceClick(object sender, EventArgs e)
        {
            string Specification = cabinetControl.GetCabinetSpecification();
            decimal newPrice = 0;
            string value = cabinetControl.txtCabinetUnitPrice.Text;
            string changeCabinetMadeby = cabinetControl.cbManufactureCpt.Text;
            string unit = cabinetControl.txtCabinetUnit.Text;
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Contains("￥"))
                {
                    value = value.Replace("￥", "");
                }

                newPrice = Convert.ToDecimal(value);
            }

            string type = "柜体";

            // This read needs a selected row in dataGridViewX1; without one, SelectedRows[0]
            // throws.
            string codename = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Name"].Value.ToString();
            double numbers = 1;
            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet as Worksheet;
            Range range = Globals.ThisAddIn.Application.ActiveCell;
            Areas areas = (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas;
            insertData2Excel(worksheet, range, type, unit, codename, Specification, newPrice, numbers, "", changeCabinetMadeby, DataSourcesType.ExWinner, "", "", RibbonScm.AddType.Replace, areas);

        }
        /// <summary>
        /// Adds a drawer from the stock drawer form, with its own price, unit, manufacturer and
        /// quantity fields.
        /// </summary>
        private void cabinetControl1_DrawerAddClick(object sender, EventArgs e)
        {
            string Specification = cabinetControl.txtDrawerSpecification.Text.Trim();
            decimal newPrice = 0;
            string value = cabinetControl.txtDrawerUnitPrice.Text;
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Contains("￥"))
                {
                    value = value.Replace("￥", "");
                }

                newPrice = Convert.ToDecimal(value);
            }
            string changeCabinetMadeby = cabinetControl.cbManufactureCpt2.Text;
            string unit = cabinetControl.txtDrawerUnit.Text;
            // An empty drawer count means 1; non-numeric text makes Int32.Parse throw.
            int numbers = 1;
            if (!string.IsNullOrEmpty(cabinetControl.txtDrawerNumber.Text.Trim()))
                numbers = Int32.Parse(cabinetControl.txtDrawerNumber.Text.Trim());
            string type = "抽屉";

            string codename = type;
            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet as Worksheet;
            Range range = Globals.ThisAddIn.Application.ActiveCell;
            Areas areas = (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas;
            insertData2Excel(worksheet, range, type, unit, codename, Specification, newPrice, numbers, "", changeCabinetMadeby, DataSourcesType.ExWinner, "", "", RibbonScm.AddType.Add, areas);

        }
        /// <summary>
        /// Replaces a row with the stock drawer form values. The quantity parsed here is replaced
        /// inside insertData2Excel by the quantity already on the row.
        /// </summary>
        private void cabinetControl1_DrawerReplaceClick(object sender, EventArgs e)
        {

            string Specification = cabinetControl.txtDrawerSpecification.Text.Trim();
            decimal newPrice = 0;
            string value = cabinetControl.txtDrawerUnitPrice.Text;
            string changeCabinetMadeby = cabinetControl.cbManufactureCpt2.Text;
            string unit = cabinetControl.txtDrawerUnit.Text;
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Contains("￥"))
                {
                    value = value.Replace("￥", "");
                }

                newPrice = Convert.ToDecimal(value);
            }


            double numbers = 1;
            if (!string.IsNullOrEmpty(cabinetControl.txtDrawerNumber.Text.Trim()))
                numbers = Int32.Parse(cabinetControl.txtDrawerNumber.Text.Trim());
            string type = "抽屉";

            string codename = type;
            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet as Worksheet;
            Range range = Globals.ThisAddIn.Application.ActiveCell;
            Areas areas = (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas;
            // The empty external id passed here is turned into an empty string inside
            // insertData2Excel anyway.
            string F_Other_ID = "";
            insertData2Excel(worksheet, range, type, unit, codename, Specification, newPrice, numbers, F_Other_ID, changeCabinetMadeby, DataSourcesType.ExWinner, "", "", RibbonScm.AddType.Replace, areas);

        }

        /// <summary>
        /// Adds the selected row of the my-drawer grid, whose column names end in "2". The name,
        /// model, price, manufacturer, unit and remark come from that row.
        /// </summary>
        private void cabinetControl1_DrawerAddMyClick(object sender, EventArgs e)
        {
            string Specification = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Model2"].Value.ToString();
            decimal newPrice = 0;
            string value = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Price2"].Value.ToString();
            string codeName = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Name2"].Value.ToString();

            // The other id and drawer id are read here, but insertData2Excel gets empty strings
            // for both, so the row gets no BOM type id.
            string F_Other_ID = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Other_ID2"].Value.ToString();
            string F_Product_ID = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Drawer_ID2"].Value.ToString();

            if (!string.IsNullOrEmpty(value))
            {
                if (value.Contains("￥"))
                {
                    value = value.Replace("￥", "");
                }

                newPrice = Convert.ToDecimal(value);
            }
            string type = "抽屉";
            double numbers = 1;

            string manufacturer = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Manufacturer_Name2"].Value.ToString();
            string unit = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Unit2"].Value.ToString();
            string remark = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Remark2"].Value.ToString();
            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet as Worksheet;
            Range range = Globals.ThisAddIn.Application.ActiveCell;
            Areas areas = (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas;
            insertData2Excel(worksheet, range, type, unit, codeName, Specification, newPrice, numbers, remark, manufacturer, DataSourcesType.ExWinner, "", "", RibbonScm.AddType.Add, areas);

        }
        /// <summary>
        /// Replaces a row with the selected my-drawer entry. On a detail sheet the grid's remark is
        /// kept, because insertData2Excel reads the row's remark only when none is passed.
        /// </summary>
        private void cabinetControl1_DrawerReplaceMyClick(object sender, EventArgs e)
        {
            string Specification = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Model2"].Value.ToString();
            decimal newPrice = 0;
            string value = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Price2"].Value.ToString();
            string codeName = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Name2"].Value.ToString();

            string F_Other_ID = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Other_ID2"].Value.ToString();
            string F_Product_ID = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Drawer_ID2"].Value.ToString();

            if (!string.IsNullOrEmpty(value))
            {
                if (value.Contains("￥"))
                {
                    value = value.Replace("￥", "");
                }

                newPrice = Convert.ToDecimal(value);
            }
            string type = "抽屉";
            double numbers = 1;

            string manufacturer = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Manufacturer_Name2"].Value.ToString();
            string unit = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Unit2"].Value.ToString();
            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet as Worksheet;
            Range range = Globals.ThisAddIn.Application.ActiveCell;
            Areas areas = (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas;
            string remark = cabinetControl.dataGridViewX2.SelectedRows[0].Cells["F_Remark2"].Value.ToString();
            insertData2Excel(worksheet, range, type, unit, codeName, Specification, newPrice, numbers, remark, manufacturer, DataSourcesType.ExWinner, "", "", RibbonScm.AddType.Replace, areas);

        }

        /// <summary>
        /// Adds the selected row of the my-cabinet grid (dataGridViewX1) as a cabinet.
        /// </summary>
        private void cabinetControl1_CabinetAddMyClick(object sender, EventArgs e)
        {
            string Specification = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Model"].Value.ToString();
            decimal newPrice = 0;
            string value = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Price"].Value.ToString();
            string codeName = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Name"].Value.ToString();

            string F_Other_ID = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Other_ID"].Value.ToString();
            string F_Product_ID = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Cabinet_ID"].Value.ToString();

            if (!string.IsNullOrEmpty(value))
            {
                if (value.Contains("￥"))
                {
                    value = value.Replace("￥", "");
                }

                newPrice = Convert.ToDecimal(value);
            }
            string type = "柜体";
            double numbers = 1;

            string remark = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Remark"].Value.ToString();
            string manufacturer = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Manufacturer_Name"].Value.ToString();
            string unit = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Unit"].Value.ToString();

            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet as Worksheet;
            Range range = Globals.ThisAddIn.Application.ActiveCell;
            Areas areas = (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas;
            insertData2Excel(worksheet, range, type, unit, codeName, Specification, newPrice, numbers, remark, manufacturer, DataSourcesType.ExWinner, "", "", RibbonScm.AddType.Add, areas);

        }
        /// <summary>
        /// Replaces a row with the selected my-cabinet entry. The row's quantity is read here, and
        /// insertData2Excel reads it again on its replace path.
        /// </summary>
        private void cabinetControl1_CabinetReplaceMyClick(object sender, EventArgs e)
        {
            string Specification = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Model"].Value.ToString();
            decimal newPrice = 0;
            string value = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Price"].Value.ToString();
            string codeName = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Name"].Value.ToString();

            string F_Other_ID = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Other_ID"].Value.ToString();
            string F_Product_ID = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Cabinet_ID"].Value.ToString();

            if (!string.IsNullOrEmpty(value))
            {
                if (value.Contains("￥"))
                {
                    value = value.Replace("￥", "");
                }

                newPrice = Convert.ToDecimal(value);
            }
            string type = "柜体";
            double numbers = 1;

            string manufacturer = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Manufacturer_Name"].Value.ToString();
            string unit = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Unit"].Value.ToString();

            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet as Worksheet;
            Range range = Globals.ThisAddIn.Application.ActiveCell;
            Areas areas = (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas;
            int rowIndex = range.Row;
            // A cell value that is not numeric makes TryParse set numbers to 0.
            Range cell = worksheet.Cells[rowIndex, CabinetColumn.numbersColumn] as Range;
            dynamic numbersValue = cell.Value;
            if (numbersValue != null && numbersValue.ToString().Trim() != "")
            {
                double.TryParse(numbersValue.ToString().Trim(), out numbers);
            }
            cell = worksheet.Cells[rowIndex, CabinetColumn.modelColumn] as Range;
            string remark = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Remark"].Value.ToString();
            insertData2Excel(worksheet, range, type, unit, codeName, Specification, newPrice, numbers, remark, manufacturer, DataSourcesType.ExWinner, "", "", RibbonScm.AddType.Replace, areas);

        }

        #endregion

        #region 我的母排

        /// <summary>
        /// Adds a stock busbar. Type, model, price, quantity, manufacturer and unit come from the
        /// bus control's getter methods, and the type string doubles as the row name.
        /// </summary>
        private void busControl1_GridAddClick(object sender, EventArgs e)
        {
            // currentRow needs a selection in dgv; without one, SelectedRows[0] throws before
            // anything is written.
            DataGridViewRow currentRow = busControl.dgv.SelectedRows[0];
            string type = busControl.GetDataType();
            string model = busControl.GetModel();
            decimal newPrice = busControl.GetPrice();
            double numbers = busControl.GetNumber();

            string codeName = type;
            string manufacturer = busControl.GetManufacture();
            string unit = busControl.GetUnit();
            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet as Worksheet;
            Range range = Globals.ThisAddIn.Application.ActiveCell;
            Areas areas = (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas;
            insertData2Excel(worksheet, range, type, unit, codeName, model, newPrice, numbers, "", manufacturer, DataSourcesType.ExWinner, "", "", RibbonScm.AddType.Add, areas);

        }
        /// <summary>
        /// Adds the selected my-busbar item. Its name is passed in the type position, so
        /// insertData2Excel's type switch matches only when the name equals a known type string;
        /// otherwise the data type stays PumpType and the bom type stays busbar.
        /// </summary>
        private void busControl1_GridItemAddClick(object sender, EventArgs e)
        {
            string codeName = busControl.dataGridViewX1.SelectedRows[0].Cells["F_Name"].Value.ToString();
            string model = busControl.dataGridViewX1.SelectedRows[0].Cells["F_Model"].Value.ToString();
            decimal newPrice = 0;
            string value = busControl.dataGridViewX1.SelectedRows[0].Cells["F_Price"].Value.ToString();
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Contains("￥"))
                {
                    value = value.Replace("￥", "");
                }

                newPrice = Convert.ToDecimal(value);
            }
            // The quantity comes from the bus control, not from the grid row.
            double numbers = busControl.GetNumber();
            string name = codeName;
            string manufacturer = busControl.dataGridViewX1.SelectedRows[0].Cells["F_Manufacturer_Name"].Value.ToString();
            string unit = busControl.dataGridViewX1.SelectedRows[0].Cells["F_Unit"].Value.ToString();
            // A unit such as "kg/m" with exactly one "/" is reduced to the part after the slash;
            // any other unit is kept as written.
            if (unit.Contains("/"))
            {
                if (unit.Split(new[] { '/' }).Length == 2)
                {
                    unit = unit.Split(new[] { '/' })[1];
                }
            }
            string remark = busControl.dataGridViewX1.SelectedRows[0].Cells["F_Remark"].Value.ToString();
            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet as Worksheet;
            Range range = Globals.ThisAddIn.Application.ActiveCell;
            Areas areas = (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas;
            insertData2Excel(worksheet, range, codeName, unit, name, model, newPrice, numbers, remark, manufacturer, DataSourcesType.ExWinner, "", "", RibbonScm.AddType.Add, areas);

        }

        /// <summary>
        /// Replaces a row with stock busbar values; the remark is passed empty, so the row's
        /// existing remark is kept.
        /// </summary>
        private void busControl1_GridReplaceClick(object sender, EventArgs e)
        {
            DataGridViewRow currentRow = busControl.dgv.SelectedRows[0];
            string type = busControl.GetDataType();
            string model = busControl.GetModel();
            decimal newPrice = busControl.GetPrice();
            double numbers = busControl.GetNumber();

            string codeName = type;
            string manufacturer = busControl.GetManufacture();
            string unit = busControl.GetUnit();
            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet as Worksheet;
            Range range = Globals.ThisAddIn.Application.ActiveCell;
            Areas areas = (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas;
            string remark = "";
            insertData2Excel(worksheet, range, type, unit, codeName, model, newPrice, numbers, remark, manufacturer, DataSourcesType.ExWinner, "", "", RibbonScm.AddType.Replace, areas);

        }
        /// <summary>
        /// Replaces a row with the selected my-busbar item, under the same name-as-type rule as the
        /// item add.
        /// </summary>
        private void busControl1_GridItemReplaceClick(object sender, EventArgs e)
        {
            // Only this handler tests for an empty dgv selection first, and currentRow is not used
            // after this line.
            DataGridViewRow currentRow = busControl.dgv.SelectedRows.Count > 0 ? busControl.dgv.SelectedRows[0] : null;

            string codeName = busControl.dataGridViewX1.SelectedRows[0].Cells["F_Name"].Value.ToString();
            string model = busControl.dataGridViewX1.SelectedRows[0].Cells["F_Model"].Value.ToString();
            decimal newPrice = 0;
            string value = busControl.dataGridViewX1.SelectedRows[0].Cells["F_Price"].Value.ToString();
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Contains("￥"))
                {
                    value = value.Replace("￥", "");
                }

                newPrice = Convert.ToDecimal(value);
            }
            double numbers = busControl.GetNumber();

            string name = codeName;
            string manufacturer = busControl.dataGridViewX1.SelectedRows[0].Cells["F_Manufacturer_Name"].Value.ToString();
            string unit = busControl.dataGridViewX1.SelectedRows[0].Cells["F_Unit"].Value.ToString();
            if (unit.Contains("/"))
            {
                if (unit.Split(new[] { '/' }).Length == 2)
                {
                    unit = unit.Split(new[] { '/' })[1];
                }
            }
            Worksheet worksheet = Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet as Worksheet;
            Range range = Globals.ThisAddIn.Application.ActiveCell;
            Areas areas = (Areas)((dynamic)Globals.ThisAddIn.Application.Selection).Areas;
            string remark = busControl.dataGridViewX1.SelectedRows[0].Cells["F_Remark"].Value.ToString();
            insertData2Excel(worksheet, range, codeName, unit, name, model, newPrice, numbers, remark, manufacturer, DataSourcesType.ExWinner, "", "", RibbonScm.AddType.Replace, areas);
        }



        #endregion

        #region 生成Excel


        /// <summary>
        /// This writes cabinets, drawers and busbars. On detail sheets it builds a BomDTO with
        /// discount 1; on the summary sheet it writes the row values directly.
        /// </summary>
        public void insertData2Excel(Worksheet worksheet, Range range, string type, string unit, string name, string model, decimal newPrice, double number, string remark, string manufacturer, DataSourcesType T_DataSourcesType, string F_Other_ID, string F_Product_ID, RibbonScm.AddType addType, Areas areas)
        {
            try
            {
                // The caller's remark is kept, so it can be used when the row has no remark of its
                // own.
                string oldremark = remark;
                Workbook workbook = (Workbook)worksheet.Parent;
                string codename = "";
                string scmID = ExcelAddIn4Scm.Common.CommonClass.GetSCMID(worksheet);
                // As in the product writer, Replace and sheets without an SCM id take quantity and
                // model text from the existing row.
                if (addType == RibbonScm.AddType.Replace || string.IsNullOrEmpty(scmID))
                {
                    int i = range.Row;
                    Range cell = null;

                    if (!string.IsNullOrEmpty(scmID))
                        cell = worksheet.Cells[i, CabinetColumn.numbersColumn];
                    else
                        cell = worksheet.Cells[i, 5];
                    dynamic numbersValue = cell.Value;
                    if (numbersValue != null && numbersValue.ToString().Trim() != "")
                    {
                        double.TryParse(numbersValue.ToString().Trim(), out number);
                    }
                    cell = worksheet.Cells[i, CabinetColumn.modelColumn];
                    codename = cell.Text;
                    if (string.IsNullOrEmpty(remark))
                    {
                        if (!string.IsNullOrEmpty(scmID))
                            cell = worksheet.Cells[i, CabinetColumn.remarkColumn];
                        else
                            cell = worksheet.Cells[i, 13];
                        remark = cell.Text;
                        if (string.IsNullOrEmpty(remark))
                        {
                            remark = oldremark;

                        }
                    }
                }
                // A null manufacturer becomes an empty string before it is written.
                if (string.IsNullOrEmpty(manufacturer))
                    manufacturer = "";
                // Bom type defaults to busbar and becomes cabinet for cabinets and drawers; copper
                // and aluminium bars default to metres and accessories or fees to sets when no
                // unit is given.
                string bomType = "母排";
                if (type.Equals("铜排") || type.Equals("铝排"))//12月24日新规格增加铜排铝排
                {
                    if (string.IsNullOrEmpty(unit))
                        unit = "米";
                }
                else if (type.Equals("柜体"))
                {
                    bomType = "箱体";
                }
                else if (type.Equals("抽屉"))
                {
                    bomType = "箱体";
                }
                else if (type.Equals("辅料") || type.Equals("费用"))
                {
                    if (string.IsNullOrEmpty(unit))
                        unit = "台";
                }
                else
                {
                    if (string.IsNullOrEmpty(unit))
                        unit = "";
                }

                if (ExcelAddIn4Scm.Project.SCMData.GetSCMDATA(workbook) == null)
                {
                    PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "请打开正确的报价工程！");
                    return;

                }
                if (!string.IsNullOrEmpty(scmID))
                {
                    ExcelAddIn4Scm.Project.Cabinet cabinet = ExcelAddIn4Scm.Project.Cabinet.GetByRowIndex(worksheet, range.Row);
                    if (cabinet == null)
                    {
                        PrivUtilTools.MessageBoxShowWarning(RibbonScm.mInstance, "插入位置不在元件明细表里！");
                        return;
                    }
                    int rowIndex = range.Row;
                    // cellName starts as the passed name and becomes the text in column 2 whenever
                    // that cell is not empty.
                    string cellName = name;
                    // Column 2 of the current row is used as the name for copper and aluminium
                    // bars, so inserting inside the reserve area or replacing keeps the existing
                    // row name.
                    object nameValue = worksheet.Cells[rowIndex, 2].Value;
                    if (nameValue != null)
                    {
                        cellName = nameValue.ToString();
                    }

                    if (addType == RibbonScm.AddType.Add)
                    {
                        if (type.Equals("铜排") || type.Equals("铝排"))
                        {
                            // Example: with Reserve_Start 20 and Reserve_End 25, rows 21 to 23 use
                            // the column-2 name; any other row uses the passed name.
                            if (rowIndex > cabinet.Reserve_Start && rowIndex < cabinet.Reserve_End - 1)//元件表去掉4行总后，插入点在作废区前一行的情况
                            {
                                if (SetTotalRowColumnValue(worksheet, rowIndex, cabinet, unit, cellName, model, newPrice, manufacturer, number, addType))
                                    return;
                            }
                            else
                            {
                                if (SetTotalRowColumnValue(worksheet, rowIndex, cabinet, unit, name, model, newPrice, manufacturer, number, addType))
                                    return;
                            }
                        }
                        else
                        {
                            if (SetTotalRowColumnValue(worksheet, rowIndex, cabinet, unit, name, model, newPrice, manufacturer, number, addType))
                                return;
                        }
                    }
                    else if (addType == RibbonScm.AddType.Replace)
                    {
                        if (type.Equals("铜排") || type.Equals("铝排"))
                        {
                          
                            if (SetTotalRowColumnValue(worksheet, rowIndex, cabinet, unit, cellName, model, newPrice, manufacturer, number, addType))
                                return;
                        }
                        else
                        {
                            if (SetTotalRowColumnValue(worksheet, rowIndex, cabinet, unit, name, model, newPrice, manufacturer, number, addType))
                                return;
                        }
                        // Add asks no question. Replace asks only after the total-row check has
                        // had its turn.
                        if (addType == RibbonScm.AddType.Replace && MyMessageBox.MessageBoxShowQuestion("是否替换当前行数据？") != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                    int isSecondary = 1;
                    Guid F_Cabinet_ID = Guid.NewGuid();
                    // Unlike the product path, this path also gives each row a new primary id.
                    Guid F_Primary_ID = Guid.NewGuid();
                    Guid F_Secondary_ID = Guid.Empty;
                    string codeName = "";
                    if (addType == RibbonScm.AddType.Add)
                    {
                        codeName = name;
                    }
                    else if (addType == RibbonScm.AddType.Replace)
                    {
                        codeName = name;
                    }
                    // The decimal price becomes a double unit price. Discount is fixed at 1, so
                    // list, discounted and cost price all hold the same value.
                    double unit_Price = Convert.ToDouble(newPrice);
                    string model2 = model;
                    double numbers = number;
                    string change = "";
                    double discount = 1;
                    double rebates = 0;//返点
                    double cost_Price = unit_Price * discount;
                    double extra_cost = 0;//额外费用
                    string supplier = "";
                    string goodsId = "";
                    Velnera.Common.DTO.DataType dataType = Velnera.Common.DTO.DataType.PumpType;
                    if (F_Other_ID == null)
                        F_Other_ID = "";
                    Velnera.Common.DTO.DataSourcesType dataSourcesType = T_DataSourcesType;
                    // An empty product id means no BOM type id; every caller in this file passes
                    // "", so the Guid constructor is never reached from here.
                    Guid F_DataTypeBom_ID = F_Product_ID == "" ? Guid.Empty : new Guid(F_Product_ID);

                    Velnera.Common.DTO.IsSecondary isSecondaryDto = IsSecondary.No;
                    // dataType is still PumpType here, so isSecondaryDto is always No; the switch
                    // below sets the real type only afterwards.
                    if (dataType == Velnera.Common.DTO.DataType.PumpType)
                        isSecondaryDto = IsSecondary.No;
                    else
                        isSecondaryDto = IsSecondary.New;
                    string orderNo = "";
                    Guid F_Manufacturer_ID = Guid.Empty;
                    Guid F_Category_ID = Guid.Empty;
                    string Remark = remark;
                    

                    // A type that matches no case keeps PumpType and the bom type set above.
                    switch (type)
                    {
                        case "铜排":
                            dataType = Velnera.Common.DTO.DataType.CopperBus;
                            break;
                        case "铝排":
                            dataType = Velnera.Common.DTO.DataType.AluminumBus;
                            break;
                        case "柜体":
                            dataType = Velnera.Common.DTO.DataType.Cabinet;
                            bomType = "箱体";
                            break;
                        case "抽屉":
                            dataType = Velnera.Common.DTO.DataType.Drawer;
                            bomType = "箱体";
                            break;
                        case "辅料":
                            dataType = Velnera.Common.DTO.DataType.Accessories;
                            break;
                        case "费用":
                            dataType = Velnera.Common.DTO.DataType.Price;
                            break;
                    }
                    // The bom type goes in the last argument, the position where the product
                    // writer passes an empty string.
                    BomDTO cabinetDto = new BomDTO(F_Cabinet_ID, F_Primary_ID, F_Secondary_ID, isSecondary, codeName, model2, unit, numbers, manufacturer, change,
                                                   unit_Price, discount, unit_Price * discount, rebates, cost_Price, extra_cost, supplier, dataType, dataSourcesType, goodsId,
                                                   F_Other_ID, F_DataTypeBom_ID, isSecondaryDto, orderNo, F_Manufacturer_ID, F_Category_ID, Remark, bomType);
                    if (addType == RibbonScm.AddType.Add)
                        insert2ExcelNew(cabinetDto, null, cabinet, null);
                    else if (addType == RibbonScm.AddType.Replace)
                        replace2ExcelNew(cabinetDto, codename, discount.ToString(), cabinet, null, false);
                }
                else
                {
                    // Summary-sheet branch: only bars look up a name in column 2; every other type
                    // uses the passed name.
                    int rowIndex = range.Row;
                    string rowName = "";
                    if (type.Equals("铜排") || type.Equals("铝排"))//12月24日新规格增加铜排铝排
                    {
                        try
                        {
                            // When column 2 is empty, get_Value returns null and ToString throws;
                            // the matched message is the localized null-reference text, so only
                            // under this UI language does the name fall back to the passed name.
                            rowName = ((worksheet.Cells[rowIndex, 2] as Range).get_Value()).ToString();
                        }
                        catch (Exception ex)
                        {
                            if (ex.Message.Equals("未将对象引用设置到对象的实例。"))
                            {
                                rowName = name;
                            }
                        }
                    }
                    else
                        rowName = name;
                    if (addType == RibbonScm.AddType.Add)
                    {
                        int i = range.Row;
                        Range cell = null;

                        cell = worksheet.Cells[i, CabinetColumn.modelColumn];
                        codename = cell.Text;
                        if (string.IsNullOrEmpty(remark))
                        {
                            cell = worksheet.Cells[i, 13];
                            remark = cell.Text;
                            if (string.IsNullOrEmpty(remark))
                            {
                                remark = oldremark;
                            }
                        }

                        if (type == "柜体")
                        {
                            // If the row and the caller give no remark, the remark falls back to
                            // the selected row of the cabinet or bus grid, depending on the type;
                            // drawers get no such fallback.
                            if (string.IsNullOrEmpty(remark) && cabinetControl.dataGridViewX1.SelectedRows.Count > 0)
                                remark = cabinetControl.dataGridViewX1.SelectedRows[0].Cells["F_Remark"].Value.ToString();
                        }
                        else if (type != "抽屉")
                        {
                            if (string.IsNullOrEmpty(remark) && busControl.dataGridViewX1.SelectedRows.Count > 0)
                                remark = busControl.dataGridViewX1.SelectedRows[0].Cells["F_Remark"].Value.ToString();
                        }
                    }
                    // The summary row is written with quoting discount 1 and discount text "1", so
                    // only the list price carries the value.
                    SetSummarySheetColumnValue(worksheet, range.Row, rowName,
                                       model, unit, manufacturer,
                                       1, Convert.ToDouble(newPrice), "1", remark, addType, codename, areas);
                }

            }
            catch (Exception ex)
            {

                MyMessageBox.MessageBoxShowWarning(ex.Message);
            }
        }

        /// <summary>
        /// Columns at 0 or below are treated as absent from the layout and skipped; a cell that
        /// already holds a formula is never overwritten.
        /// </summary>
        private void SetTotalRowColumnValue(Worksheet worksheet, int rowIndex, int columnIndex, object value)
        {

            if (columnIndex > 0)
            {
                // For a cell holding a plain value, Formula returns the value itself, so only text
                // that starts with "=" counts as a formula to protect.
                dynamic old = (dynamic)worksheet.Cells[rowIndex, columnIndex].Formula;
                if (old != null && old.ToString().Trim().StartsWith("="))
                {
                    return;
                }

                ((Range)worksheet.Cells[rowIndex, columnIndex]).set_Value(System.Reflection.Missing.Value, value);
            }
        }

        /// <summary>
        /// This builds tab- and newline-separated formula text, one line per row in rowIndexArray.
        /// Selecting column 2 moves the user's selection and makes the current row the start row.
        /// </summary>
        public string getModeInfoStr(ExcelAddIn4Scm.Project.Cabinet cabinet, Microsoft.Office.Interop.Excel.Range Range, List<int> rowIndexArray)
        {
            // The worksheet is always the active one, whatever sheet the cabinet or range came
            // from.
            Microsoft.Office.Interop.Excel.Worksheet worksheet = (Microsoft.Office.Interop.Excel.Worksheet)Globals.ThisAddIn.Application.ActiveWorkbook.ActiveSheet;
            if (Range == null)
            {
                // A null range falls back to the current selection.
                Range = (Microsoft.Office.Interop.Excel.Range)Globals.ThisAddIn.Application.Selection;
            }
            ((Microsoft.Office.Interop.Excel.Range)worksheet.Cells[Range.Row, 2]).Select();
            Range = (Microsoft.Office.Interop.Excel.Range)Globals.ThisAddIn.Application.Selection;
            // After the select, startRowIndex is the row of column 2 that was just selected.
            int startRowIndex = Range.Row;
            string MaterialName = "";
            string MaterialModel = "";
            string MaterialQuantity = "1";
            string MaterialQuotePrice = "";
            string MaterialTotalPrice = "";
            string MaterialCost = "";
            string MaterialTotalCost = "";
            string MaterialFeePrice = "";
            string MaterialFee = "";
            string MaterialOne = "";
            string MaterialType = "";
            string MaterialLines = "";
            string MaterialFormula = "";
            const string separator = "\t\t\t\t\t";

            // The address is built in A1 style with "$" removed, so "$E$12" becomes "E12", a
            // relative reference.
            Func<Microsoft.Office.Interop.Excel.Range, string> address = cell => cell.get_Address(System.Reflection.Missing.Value, System.Reflection.Missing.Value, Microsoft.Office.Interop.Excel.XlReferenceStyle.xlA1, System.Reflection.Missing.Value, System.Reflection.Missing.Value).Replace("$", "");
            // Each formula is wrapped so it yields "" while both name and model are blank; it uses
            // the name and model addresses from the most recent row processed.
            Func<string, string> ifNotEmpty = content => "=IF(AND(" + MaterialName + "=\"\"," + MaterialModel + "=\"\"),\"\"," + content + ")";

            // Only a single-cell range produces output; any larger selection, or a sheet without
            // an SCM id, returns an empty string.
            if (Range != null && Range.Rows.Count == 1 && Range.Columns.Count == 1)
            {
                string scmId = ExcelAddIn4Scm.Common.CommonClass.GetSCMID(worksheet);
                if (!string.IsNullOrEmpty(scmId))
                {
                    System.Data.DataSet ds = ExcelAddIn4Scm.Common.CommonClass.GetSCMDATA2();
                    // The first row of T_ProjectEx supplies the project's fee settings; an empty
                    // table makes Rows[0] throw.
                    ExcelAddIn4Scm.Project.ProjectExDTO project = new ExcelAddIn4Scm.Project.ProjectExDTO(ds.Tables["T_ProjectEx"].Rows[0]);
                    if (cabinet.DataName != null)
                    {
                        // The quantity formula numbers rows from 1 relative to the row above the
                        // data start.
                        MaterialQuantity = "=ROW()-ROW(A$" + (cabinet.Data_Start - 1) + ")";
                        if (startRowIndex == cabinet.Data_Start)
                        {
                            // Only on the first data row are that row's existing formulas copied,
                            // re-indexed for the number of rows, and appended after the generated
                            // lines.
                            object[,] rowFormula = (object[,])worksheet.Range[worksheet.Cells[startRowIndex, 1], worksheet.Cells[startRowIndex, cabinet.DataName.RefersToRange.Columns.Count + 1]].Formula;
                            // Range.Formula returns a 1-based array, so the loop starts at 1 and
                            // row index 1 is the only row.
                            for (int i = 1; i <= rowFormula.GetUpperBound(1); i++)
                            {
                                if (rowFormula[1, i] == null || rowFormula[1, i].ToString().Trim() == "")
                                {
                                    MaterialFormula = MaterialFormula + "\t";
                                }
                                else if (i > 1 && rowFormula[1, i].ToString().Trim().StartsWith("="))
                                {
                                    // FormulaIndexing gets the formula text and the number of rows
                                    // being generated.
                                    MaterialFormula = MaterialFormula + CommonHelper.FormulaIndexing(rowFormula[1, i].ToString(), rowIndexArray.Count) + "\t";
                                }
                                else
                                {
                                    MaterialFormula = MaterialFormula + rowFormula[1, i].ToString() + "\t";
                                }
                            }
                            // Trailing tabs from empty cells at the end of the row are dropped.
                            MaterialFormula = MaterialFormula.TrimEnd('\t');
                        }

                        rowIndexArray.Sort();
                        // rowIndexArray must be non-empty; it is sorted in place, and every row
                        // from the first to the last is filled, including gaps.
                        int firstRow = rowIndexArray[0];
                        int lastRow = rowIndexArray[rowIndexArray.Count - 1];
                        for (int j = firstRow; j <= lastRow; j++)
                        {
                            // A name or model column at 0 or below counts as absent from the
                            // layout; the address pair is then left as it was, so later formulas
                            // keep the last known name and model references.
                            Microsoft.Office.Interop.Excel.Range nameCell = ExcelAddIn4Scm.Project.CabinetColumn.nameColumn > 0 ? (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[j, ExcelAddIn4Scm.Project.CabinetColumn.nameColumn] : null;
                            Microsoft.Office.Interop.Excel.Range modelCell = ExcelAddIn4Scm.Project.CabinetColumn.modelColumn > 0 ? (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[j, ExcelAddIn4Scm.Project.CabinetColumn.modelColumn] : null;
                            if (nameCell != null && modelCell != null)
                            {
                                MaterialName = address(nameCell);
                                MaterialModel = address(modelCell);
                            }

                            Microsoft.Office.Interop.Excel.Range marketPriceCell = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[j, CabinetColumn.market_PriceColumn];
                            Microsoft.Office.Interop.Excel.Range markedPriceCell = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[j, CabinetColumn.marked_PriceColumn];
                            Microsoft.Office.Interop.Excel.Range discountCell = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[j, CabinetColumn.discountColumn];
                            Microsoft.Office.Interop.Excel.Range quotingDiscountCell = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[j, CabinetColumn.quotingDiscountColumn];
                            Microsoft.Office.Interop.Excel.Range numbersCell = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[j, CabinetColumn.numbersColumn];
                            Microsoft.Office.Interop.Excel.Range feeCell = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[j, CabinetColumn.feeColumn];
                            Microsoft.Office.Interop.Excel.Range totalPriceCell = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[j, CabinetColumn.totalPriceColumn];
                            Microsoft.Office.Interop.Excel.Range costPriceCell = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[j, CabinetColumn.costPriceColumn];
                            Microsoft.Office.Interop.Excel.Range totalCostPriceCell = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[j, CabinetColumn.totalCostPriceColumn];
                            Microsoft.Office.Interop.Excel.Range feePriceCell = (Microsoft.Office.Interop.Excel.Range)worksheet.Cells[j, CabinetColumn.feePriceColumn];
                            if (marketPriceCell != null && markedPriceCell != null && discountCell != null && quotingDiscountCell != null && numbersCell != null)
                            {
                                // MarkedFormulaType "1" applies the purchase discount on top of
                                // the quoting discount in the quote price.
                                if (ExcelAddIn4Scm.MyConfigCache.MarkedFormulaType == "1")
                                {
                                    MaterialQuotePrice = address(markedPriceCell) + "*" + address(quotingDiscountCell) + "*" + address(discountCell);
                                }
                                else
                                {
                                    MaterialQuotePrice = address(markedPriceCell) + "*" + address(quotingDiscountCell);
                                }
                                MaterialQuotePrice = ifNotEmpty(MaterialQuotePrice);
                                if (totalPriceCell != null)
                                {
                                    // The total price is quantity times market price.
                                    MaterialTotalPrice = ifNotEmpty(address(numbersCell) + "*" + address(marketPriceCell));
                                }
                                if (costPriceCell != null)
                                {
                                    // The cost is the marked price times the purchase discount,
                                    // and the total cost is that cost times the quantity.
                                    MaterialCost = ifNotEmpty(address(markedPriceCell) + "*" + address(discountCell));
                                    if (totalCostPriceCell != null)
                                    {
                                        MaterialTotalCost = ifNotEmpty(address(costPriceCell) + "*" + address(numbersCell));
                                    }
                                }
                                // MaterialOne becomes an IF-wrapped 1 and fills three field
                                // positions in each row line.
                                MaterialOne = ifNotEmpty("1");
                                MaterialType = ifNotEmpty("\"元件\"");
                                if (feeCell != null)
                                {
                                    // The fee type is parsed from the project's F_FeeType text;
                                    // SuitFeeType picks between a fixed value and a sectioned
                                    // formula.
                                    AdjustPriceControl.FeeTypeRoot feetype = AdjustPriceControl.ProjectFeeHelper.GetSystemFeeTypeByString(project.F_FeeType);
                                    string setType = feetype.FeeType.SuitFeeType;
                                    // Fee type "1" uses a fixed fee value; type "2" builds a
                                    // sectioned formula on the market price, with its leading "="
                                    // removed so it fits inside the IF wrapper.
                                    if (setType == "1")
                                    {
                                        MaterialFeePrice = feetype.FeeType.FeeValue;
                                    }
                                    else if (setType == "2")
                                    {
                                        List<AdjustPriceControl.FeeSection> sectionList = AdjustPriceControl.ProjectFeeHelper.GetSystemFeeSectionListByString(project.F_FeeFormula);
                                        MaterialFeePrice = RibbonScm.GetFormula(sectionList, address(marketPriceCell));
                                        MaterialFeePrice = MaterialFeePrice.TrimStart('=');
                                    }
                                    MaterialFeePrice = ifNotEmpty(MaterialFeePrice);
                                    if (feePriceCell != null)
                                    {
                                        // The fee amount is the total price times the fee cell.
                                        MaterialFee = ifNotEmpty(address(totalPriceCell) + "*" + address(feeCell));
                                    }
                                }
                            }
                            // Each field is followed by five tabs, so the fields land in columns
                            // spaced five apart when the text is pasted.
                            string rowLine = MaterialQuantity + separator + MaterialOne + separator + MaterialQuotePrice + separator + MaterialTotalPrice + separator + MaterialCost + separator + MaterialTotalCost + separator +
                                            MaterialOne + separator + MaterialOne + separator + MaterialFeePrice + separator + MaterialFee + separator + MaterialType + separator;
                            // Rows are joined with "\n", and there is no trailing newline after
                            // the last one.
                            if (!string.IsNullOrEmpty(MaterialLines))
                            {
                                MaterialLines = MaterialLines + "\n" + rowLine;
                            }
                            else
                            {
                                MaterialLines = rowLine;
                            }
                        }
                    }

                    // The copied first-row formulas are added as a final line, and TrimEnd removes
                    // the newline left behind when MaterialFormula is empty.
                    MaterialLines = MaterialLines + "\n" + MaterialFormula;
                    MaterialLines = MaterialLines.TrimEnd('\n');
                }
            }
            return MaterialLines;
        }
        #endregion
        /// <summary>
        /// Looks up one factory product by name, model and manufacturer, and returns its purchase
        /// and quoting discounts. Both stay at 1 when the query fails or finds no row.
        /// </summary>
        private void GetFactoryProductOne2(string F_Name, string F_Model, string F_Manufacturer_Name, out double currentDiscount, out double quotingDiscount)
        {
            currentDiscount = 1;
            quotingDiscount = 1;
            Velnera.Common.DTO.QueryFactoryProductDTO dtoFactoryProduct = new Velnera.Common.DTO.QueryFactoryProductDTO();
            dtoFactoryProduct.F_Name = F_Name;
            dtoFactoryProduct.F_Model = F_Model;
            dtoFactoryProduct.F_Manufacturer_Name = F_Manufacturer_Name;
            // The data layer keeps its result in DsFactoryProductOne, so the row is read from that
            // field right after the call succeeds.
            if (RibbonScm.mInstance.m_DataLayer.GetFactoryProductOne2(dtoFactoryProduct) == Velnera.Utils.DataLayerResult.Success)
            {
                if (RibbonScm.mInstance.m_DataLayer.DsFactoryProductOne.Tables[0].Rows.Count > 0)
                {
                    // The purchase discount is rounded to 2 places with midpoint away from zero,
                    // so 0.845 becomes 0.85; the quoting discount is not rounded.
                    currentDiscount = Math.Round(double.Parse(RibbonScm.mInstance.m_DataLayer.DsFactoryProductOne.Tables[0].Rows[0]["F_Purchase_Discount"].ToString()), 2, MidpointRounding.AwayFromZero);
                    // double.Parse throws on an empty or non-numeric discount cell, and nothing
                    // here catches it.
                    quotingDiscount = double.Parse(RibbonScm.mInstance.m_DataLayer.DsFactoryProductOne.Tables[0].Rows[0]["F_Quoting_Discount"].ToString());

                }
            }
        }
    }
}
