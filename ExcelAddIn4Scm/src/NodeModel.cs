/*
 * Supplies an Aga tree view with a three-level hierarchy read from the active Excel workbook: one
 * project root, one folder per worksheet that has an SCM ID, and one cabinet leaf per cabinet of
 * that folder. GetChildren builds the child BaseItem objects, attaches them to their parent's
 * Nodes and queues them on a shared list. A BackgroundWorker drains that list and hands each item
 * back through ProgressChanged, which raises NodesChanged with the path to the item's parent.
 * GetPath turns the Parent chain into the root-first TreePath these events need, and BaseItem
 * derives sibling navigation from its parent's collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Linq;
using System.Drawing;
using System.Reflection;
using Aga.Controls.Tree;
using Microsoft.Office.Interop.Excel;
using System.ComponentModel;
using ExcelAddIn4Scm.Project;
using ExcelAddIn4Scm.Common;
using System.Collections.ObjectModel;
namespace ExcelAddIn4Scm
{
    /// <summary>
    /// The workbook and data set are captured once in the constructor, so the model reflects the
    /// workbook that was active when it was created.
    /// </summary>
    public class NodeModel : ITreeModel
    {
        public event EventHandler<TreeModelEventArgs> NodesChanged;
        public event EventHandler<TreeModelEventArgs> NodesInserted;
        public event EventHandler<TreeModelEventArgs> NodesRemoved;
        public event EventHandler<TreePathEventArgs> StructureChanged;
        /// <summary>
        /// When this or the workbook is null, GetChildren yields nothing and IsValidateModel
        /// returns false.
        /// </summary>
        public DataSet SCMDATA;
        private BackgroundWorker _worker;
        /// <summary>
        /// Shared queue: GetChildren appends new children and the worker removes them from the
        /// front, both locking the list itself.
        /// </summary>
        private List<BaseItem> _itemsToRead;

        /// <summary>
        /// Icons are scaled once per model: 16x16 for the root, 16x16 for folders and 14x14 for
        /// cabinets.
        /// </summary>
        private Image Image_Document = ExcelAddIn4Scm.Properties.Resources.Document.GetThumbnailImage(16, 16, null, IntPtr.Zero);
        private Image Image_folder_Close = ExcelAddIn4Scm.Properties.Resources.FolderClosed_16.GetThumbnailImage(16, 16, null, IntPtr.Zero);
        private Image Image_drawer = ExcelAddIn4Scm.Properties.Resources.drawer_16.GetThumbnailImage(14, 14, null, IntPtr.Zero);

        private Workbook thisWorkbook;
        public NodeModel()
        {
            _itemsToRead = new List<BaseItem>();
            _worker = new BackgroundWorker();
            // ReportProgress throws unless this is set, and ReadFilesProperties needs it to pass
            // each item back.
            _worker.WorkerReportsProgress = true;
            _worker.DoWork += new DoWorkEventHandler(ReadFilesProperties);
            _worker.ProgressChanged += new ProgressChangedEventHandler(ProgressChanged);
            // Items queued after the worker's last look at the list, while IsBusy was still true,
            // are read by a new run.
            _worker.RunWorkerCompleted += delegate { if (_itemsToRead.Count > 0) _worker.RunWorkerAsync(); };
            SCMDATA = CommonClass.GetSCMDATA2();
            thisWorkbook = Globals.ThisAddIn.Application.ActiveWorkbook;
        }

        public bool IsValidateModel()
        {
             return !(SCMDATA == null || thisWorkbook == null);
        }
        /// <summary>
        /// This is an iterator, so nothing runs until the tree enumerates the result; on the root
        /// and folder levels all children are built, attached and queued before the first is
        /// yielded.
        /// </summary>
        public IEnumerable GetChildren(TreePath treePath)
        {
            if (SCMDATA == null || thisWorkbook == null) yield break;
            if (treePath.IsEmpty())
            {
                var levelSheet = CommonClass.GetProjectSheet(thisWorkbook);
                // The address of the cell holding the project name comes from the first
                // T_ProjectEx row; an empty cell gives an empty name.
                var root = levelSheet.Range[SCMDATA.Tables["T_ProjectEx"].Rows[0]["F_Name_Cell"].ToString(), Missing.Value];
                string novellName;
                if (root == null || root.Value2 == null)
                {
                    novellName = "";
                }
                else
                {
                    novellName = root.Value2.ToString();
                }

                // The root's CabinetName and Number stay null, unlike the empty strings used on
                // the other levels.
                var proejctid = SCMDATA.Tables["T_ProjectInfo"].Rows[0]["F_Project_ID"].ToString();
                var item = new BaseItem() { Id = proejctid, Name = novellName, CabinetName = null, Number = null, NodeType = "root", Icon = Image_Document };
                yield return item;
            }
            else
            {
                List<BaseItem> itemsToRead = new List<BaseItem>();
                BaseItem node = treePath.LastNode as BaseItem;
                if (node == null) yield break;
                if (node.NodeType == "root")
                {
                    // The folder Id is the sheet's SCM ID, which the folder level later uses to
                    // look the folder up in SCMData.
                    foreach (Worksheet sheet in thisWorkbook.Worksheets)
                    {
                        string sc_id = CommonClass.GetSCMID(sheet);
                        if (!String.IsNullOrEmpty(sc_id))
                        {
                            BaseItem item = new BaseItem() { Id = sc_id, Name = sheet.Name, CabinetName = "", Number = "", NodeType = "folder", Icon = Image_folder_Close, Parent = node };
                            node.Nodes.Add(item);
                            itemsToRead.Add(item);
                        }
                    }
                    // The worker is started only when idle, because a running worker either picks
                    // up the new entries itself or is restarted by RunWorkerCompleted.
                    lock (_itemsToRead) _itemsToRead.AddRange(itemsToRead);
                    if (!_worker.IsBusy)
                        _worker.RunWorkerAsync();
                    foreach (BaseItem item in itemsToRead)
                        yield return item;
                }
                else if (node.NodeType == "folder")
                {
                    foreach (Worksheet sheet in thisWorkbook.Worksheets)
                    {
                        if (CommonClass.GetSCMID(sheet) == node.Id)
                            break;
                    }
                    Project.Folder folder = SCMData.GetSCMDATA(thisWorkbook).Folders[node.Id];
                    // Value2 of a multi-cell range is a 1-based two-dimensional array, indexed
                    // below as [row, column].
                    var values = (object[,])folder.DataName.RefersToRange.Value2;

                    // Cabinet i is read from range row i + 2, so the first cabinet (i = 0) comes
                    // from row 2 and row 1 is never read. Empty cells become empty strings, and
                    // Number joins the number and unit cells, so 3 and m give "3m".
                    for (int i = 0; i < folder.Cabinets.Count; i++)
                    {
                        Cabinet cab = folder.Cabinets[i];
                        BaseItem item = new BaseItem()
                        {
                            Id = cab.F_ProjectTree_ID,
                            Name = values[i + 2, FolderColumn.nameColumn] == null ? "" : values[i + 2, FolderColumn.nameColumn].ToString(),
                            CabinetName = values[i + 2, FolderColumn.name2Column] == null ? "" : values[i + 2, FolderColumn.name2Column].ToString(),
                            Number = (values[i + 2, FolderColumn.numColumn] == null ? "" : values[i + 2, FolderColumn.numColumn].ToString())
                            + (values[i + 2, FolderColumn.unitColumn] == null ? "" : values[i + 2, FolderColumn.unitColumn].ToString()),
                            NodeType = "cabinet",
                            Icon = Image_drawer,
                            Parent = node
                        };
                        node.Nodes.Add(item);
                        itemsToRead.Add(item);

                    }
                    lock (_itemsToRead) _itemsToRead.AddRange(itemsToRead);
                    if (!_worker.IsBusy)
                        _worker.RunWorkerAsync();
                    foreach (BaseItem item in itemsToRead)
                        yield return item;
                }
            }

        }

        /// <summary>
        /// Runs on the worker thread and takes items from the front one at a time under the lock,
        /// so ProgressChanged receives them in queue order. The item itself passes through
        /// unchanged.
        /// </summary>
        private void ReadFilesProperties(object sender, DoWorkEventArgs e)
        {
            while (_itemsToRead.Count > 0)
            {
                BaseItem item;
                lock (_itemsToRead)
                {
                    item = _itemsToRead[0];
                    _itemsToRead.RemoveAt(0);
                }
                _worker.ReportProgress(0, item);
            }
        }
        /// <summary>
        /// BackgroundWorker raises this on the synchronization context that called RunWorkerAsync,
        /// so with a UI context the tree is notified on its own thread.
        /// </summary>
        private void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            BaseItem item = e.UserState as BaseItem;
            if (NodesChanged != null)
            {
                var path = GetPath(item.Parent);
                NodesChanged(this, new TreeModelEventArgs(path, new object[] { item }));
            }

        }

        /// <summary>
        /// Pushes the item and each ancestor; Stack.ToArray returns them top first, giving a
        /// root-first path. For cabinet C under folder F under root R, the pushes are C, F, R and
        /// the path is R, F, C. A null item gives an empty path.
        /// </summary>
        private TreePath GetPath(BaseItem item)
        {
            Stack<object> stack = new Stack<object>();

            while (item != null)
            {
                stack.Push(item);
                item = item.Parent;
            }
            return new TreePath(stack.ToArray());
        }


        /// <summary>
        /// Cabinets, and anything that is not a BaseItem, are leaves; root and folder nodes can
        /// expand.
        /// </summary>
        public bool IsLeaf(TreePath treePath)
        {
            BaseItem item = treePath.LastNode as BaseItem;
            if (item == null || item.NodeType == "cabinet") return true;
            return false;
        }

        /// <summary>
        /// Raises NodesInserted with the parent's path, the child's index and the child, but only
        /// when there is a subscriber.
        /// </summary>
        internal void OnNodeInserted(BaseItem parent, int index, BaseItem node)
        {
            if (NodesInserted != null)
            {
                var path = GetPath(parent);
                TreeModelEventArgs args = new TreeModelEventArgs(path, new int[] { index }, new object[] { node });
                NodesInserted(this, args);
            }
        }


        /// <summary>
        /// Same shape as OnNodeInserted, but raises NodesRemoved.
        /// </summary>
        internal void OnNodeRemoved(BaseItem parent, int index, BaseItem node)
        {
            if (NodesRemoved != null)
            {
                var path = GetPath(parent);
                TreeModelEventArgs args = new TreeModelEventArgs(path, new int[] { index }, new object[] { node });
                NodesRemoved(this, args);
            }
        }

        


    }

    /// <summary>
    /// Parent and Nodes are set separately, so code adding a child must also set its Parent, as
    /// GetChildren does; otherwise Index and the sibling properties treat the child as parentless.
    /// </summary>
    public class BaseItem
    {

        private string _path = "";
        public string ItemPath
        {
            get { return _path; }
            set { _path = value; }
        }
        private string _id = "";
        private Image _icon;
        public Image Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _nodeType = "";
        public String NodeType
        {
            get { return _nodeType; }
            set { _nodeType = value; }
        }
        private string _number = "";
        public String Number
        {
            get { return _number; }
            set { _number = value; }
        }
        private string _cabinetName = "";
        public String CabinetName
        {
            get { return _cabinetName; }
            set { _cabinetName = value; }
        }
        private string _name = "";
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// IndexOf compares by reference here, since Equals is not overridden; the result is -1
        /// when there is no parent.
        /// </summary>
        public int Index
        {
            get
            {
                if (_parent != null)
                    return _parent.Nodes.IndexOf(this);
                else
                    return -1;
            }
        }
        /// <summary>
        /// Null for the first child and for a parentless item, whose Index is -1.
        /// </summary>
        public BaseItem PreviousNode
        {
            get
            {
                int index = Index;
                if (index > 0)
                    return _parent.Nodes[index - 1];
                else
                    return null;
            }
        }
        public BaseItem NextNode
        {
            get
            {
                int index = Index;
                // Index >= 0 implies a parent, so _parent is never read for a parentless item; the
                // last child gives null.
                if (index >= 0 && index < _parent.Nodes.Count - 1)
                    return _parent.Nodes[index + 1];
                else
                    return null;
            }
        }

        private Collection<BaseItem> _nodes = new Collection<BaseItem>();

        public Collection<BaseItem> Nodes
        {
            get { return _nodes; }
        }

        private BaseItem _parent;

        public BaseItem Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
    }
}
