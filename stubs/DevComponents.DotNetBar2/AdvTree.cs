// Stand-in for the DevComponents AdvTree control (namespace DevComponents.AdvTree): a node model with
// cells, shown through a hosted WinForms TreeView (each node mirrors a TreeNode, its cells shown
// side by side), with check, select, click, collapse and drag-and-drop events.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    public enum eTreeAction { Code, Mouse, Keyboard, Expand, Collapse }
    public enum eNodeExpandVisibility { Auto, Visible, Hidden }

    public delegate void AdvTreeCellEventHandler(object sender, AdvTreeCellEventArgs e);
    public delegate void AdvTreeNodeEventHandler(object sender, AdvTreeNodeEventArgs e);
    public delegate void AdvTreeNodeCancelEventHandler(object sender, AdvTreeNodeCancelEventArgs e);
    public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);
    public delegate void TreeDragFeedbackEventHander(object sender, TreeDragFeedbackEventArgs e);
    public delegate void TreeDragDropEventHandler(object sender, TreeDragDropEventArgs e);

    public class AdvTreeCellEventArgs : EventArgs
    {
        public AdvTreeCellEventArgs(eTreeAction action, Cell cell) { Action = action; Cell = cell; }
        public eTreeAction Action { get; }
        public Cell Cell { get; }
    }

    public class AdvTreeNodeEventArgs : EventArgs
    {
        public AdvTreeNodeEventArgs(eTreeAction action, Node node) { Action = action; Node = node; }
        public eTreeAction Action { get; }
        public Node Node { get; }
    }

    public class AdvTreeNodeCancelEventArgs : CancelEventArgs
    {
        public AdvTreeNodeCancelEventArgs(eTreeAction action, Node node) { Action = action; Node = node; }
        public eTreeAction Action { get; }
        public Node Node { get; }
    }

    public class TreeNodeMouseEventArgs : MouseEventArgs
    {
        public TreeNodeMouseEventArgs(Node node, MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { Node = node; }
        public Node Node { get; }
    }

    public class TreeDragFeedbackEventArgs : EventArgs
    {
        public Node DragNode { get; internal set; }
        public Node ParentNode { get; internal set; }
        public int InsertPosition { get; internal set; }
        public bool AllowDrop { get; set; } = true;
    }

    public class TreeDragDropEventArgs : EventArgs
    {
        public Node Node { get; internal set; }
        public Node OldParentNode { get; internal set; }
        public Node NewParentNode { get; internal set; }
    }

    public class NodeConnector
    {
        public Color LineColor { get; set; }
    }

    public class ColumnWidth
    {
        public int Absolute { get; set; } = 100;
        public bool AutoSize { get; set; }
        public bool AutoSizeMinHeader { get; set; }
    }

    public class ColumnHeader
    {
        public ColumnHeader() { }
        public ColumnHeader(string text) { Text = text; }
        public string Name { get; set; }
        public string Text { get; set; }
        public string ColumnName { get; set; }
        public string DataFieldName { get; set; }
        public bool Visible { get; set; } = true;
        public bool IsVisible { get { return Visible; } set { Visible = value; } }
        public ColumnWidth Width { get; } = new ColumnWidth();
    }

    public class ColumnHeaderCollection : Collection<ColumnHeader> { }

    public class ElementStyleCollection : Collection<ElementStyle> { }

    /// <summary>One cell of a node; cell 0 holds the node's own text.</summary>
    public class Cell
    {
        private string _text = "";

        public Cell() { }
        public Cell(string text) { _text = text ?? ""; }

        public Node Parent { get; internal set; }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string TagString { get; set; }
        public ElementStyle StyleNormal { get; set; }
        public ElementStyle StyleMouseOver { get; set; }
        public string Text { get { return _text; } set { _text = value ?? ""; Parent?.ShowText(); } }
    }

    public class CellCollection : Collection<Cell>
    {
        private readonly Node _owner;
        internal CellCollection(Node owner) { _owner = owner; }

        public Cell this[string name] => this.FirstOrDefault(c => c.Name == name);

        protected override void InsertItem(int index, Cell item)
        {
            base.InsertItem(index, item);
            item.Parent = _owner;
            _owner.ShowText();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            _owner.ShowText();
        }
    }

    /// <summary>The child nodes of a node or the top nodes of a tree; each change is mirrored in the TreeView.</summary>
    public class NodeCollection : Collection<Node>
    {
        private readonly Node _ownerNode;
        private readonly AdvTree _ownerTree;
        internal Action Changed;

        internal NodeCollection(Node ownerNode, AdvTree ownerTree) { _ownerNode = ownerNode; _ownerTree = ownerTree; }

        internal TreeNodeCollection Mirror => _ownerNode != null ? _ownerNode.TN.Nodes : _ownerTree?.View.Nodes;

        public void AddRange(Node[] nodes) { foreach (var n in nodes) Add(n); }

        /// <summary>The nodes with that name, among these nodes or (when asked) all below them.</summary>
        public Node[] Find(string name, bool searchAllChildren)
        {
            var list = new List<Node>();
            foreach (var n in this)
            {
                if (n.Name == name) list.Add(n);
                if (searchAllChildren) list.AddRange(n.Nodes.Find(name, true));
            }
            return list.ToArray();
        }

        protected override void InsertItem(int index, Node item)
        {
            item.Detach();
            base.InsertItem(index, item);
            item.Parent = _ownerNode;
            item.OwnerTree = _ownerTree;
            item.Collection = this;
            if (item.Visible) Mirror?.Insert(VisibleIndex(item), item.TN);
            item.ApplyState();
            item.TreeControl?.NoteCheckBoxes(item);
            Changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            var n = this[index];
            base.RemoveItem(index);
            n.TN.Remove();
            n.Parent = null;
            n.OwnerTree = null;
            n.Collection = null;
            Changed?.Invoke();
        }

        protected override void ClearItems()
        {
            foreach (var n in this) { n.TN.Remove(); n.Parent = null; n.OwnerTree = null; n.Collection = null; }
            base.ClearItems();
            Changed?.Invoke();
        }

        protected override void SetItem(int index, Node item) { RemoveItem(index); InsertItem(index, item); }

        internal int VisibleIndex(Node node)
        {
            int i = 0;
            foreach (var n in this) { if (n == node) break; if (n.Visible) i++; }
            return i;
        }
    }

    public class Node
    {
        internal readonly TreeNode TN;
        private bool _checked, _expanded, _visible = true, _checkBoxVisible;
        private string _tagString;
        private ElementStyle _style;
        private Control _hostedControl;

        public Node()
        {
            TN = new TreeNode { Tag = this };
            Cells = new CellCollection(this);
            Cells.Add(new Cell());
            Nodes = new NodeCollection(this, null);
        }

        public Node(string text) : this() { Text = text; }

        internal AdvTree OwnerTree;
        internal NodeCollection Collection;

        public CellCollection Cells { get; }
        public NodeCollection Nodes { get; }
        public Node Parent { get; internal set; }
        public AdvTree TreeControl => Parent != null ? Parent.TreeControl : OwnerTree;
        public string Name { get; set; }
        public object Tag { get; set; }
        public object DataKey { get; set; }
        /// <summary>DataKey as text; setting it sets DataKey.</summary>
        public string DataKeyString { get { return DataKey?.ToString(); } set { DataKey = value; } }
        public Image Image { get; set; }
        public Image ImageExpanded { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Selectable { get; set; } = true;
        public bool IsSelectionVisible { get; set; } = true;
        /// <summary>A control shown for the node (e.g. a "loading" label); it is visible while the node is.</summary>
        public Control HostedControl
        {
            get { return _hostedControl; }
            set { _hostedControl = value; if (value != null) value.Visible = _visible; }
        }
        public eCheckBoxStyle CheckBoxStyle { get; set; }
        public eNodeExpandVisibility ExpandVisibility { get; set; }
        public ColumnHeaderCollection NodesColumns { get; } = new ColumnHeaderCollection();

        public event EventHandler NodeClick;
        public event EventHandler NodeDoubleClick;
        public event MouseEventHandler NodeMouseMove;
        public event EventHandler NodeMouseLeave;

        public string Text { get { return Cells[0].Text; } set { Cells[0].Text = value; } }

        /// <summary>A string of its own once set; before that the Tag when it is a string.</summary>
        public string TagString { get { return _tagString ?? Tag as string; } set { _tagString = value; } }

        public string Tooltip { get { return TN.ToolTipText; } set { TN.ToolTipText = value; if (TreeControl != null) TreeControl.View.ShowNodeToolTips = true; } }
        public Rectangle Bounds => TN.Bounds;
        public int Index => Collection?.IndexOf(this) ?? -1;
        public int Level => Parent == null ? 0 : Parent.Level + 1;
        public bool HasChildNodes => Nodes.Count > 0;
        public Node PrevNode => Index > 0 ? Collection[Index - 1] : null;
        public Node NextNode => Collection != null && Index < Collection.Count - 1 ? Collection[Index + 1] : null;
        public string FullPath => Parent == null ? Text : Parent.FullPath + (TreeControl?.PathSeparator ?? "\\") + Text;

        public ElementStyle Style
        {
            get { return _style; }
            set { _style = value; TN.ForeColor = value?.TextColor ?? Color.Empty; TN.BackColor = value?.BackColor ?? Color.Empty; }
        }

        /// <summary>Setting a new value raises the tree's AfterCheck, as a click on the box does.</summary>
        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked == value) return;
                _checked = value;
                TN.Checked = value;
                TreeControl?.RaiseAfterCheck(this, eTreeAction.Code);
            }
        }

        internal void CheckedByUser(bool value, eTreeAction action)
        {
            if (_checked == value) return;
            _checked = value;
            TreeControl?.RaiseAfterCheck(this, action);
        }

        public bool CheckBoxVisible
        {
            get { return _checkBoxVisible; }
            set { _checkBoxVisible = value; TreeControl?.NoteCheckBoxes(this); }
        }

        public bool Expanded
        {
            get { return _expanded; }
            set { _expanded = value; if (value) TN.Expand(); else TN.Collapse(); }
        }

        internal void ExpandedByView(bool value) { _expanded = value; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value) return;
                _visible = value;
                if (_hostedControl != null) _hostedControl.Visible = value;
                var mirror = Collection?.Mirror;
                if (mirror == null) return;
                if (value) { mirror.Insert(Collection.VisibleIndex(this), TN); ApplyState(); }
                else TN.Remove();
            }
        }

        public void Expand() { Expanded = true; }
        public void ExpandAll() { Expanded = true; foreach (var n in Nodes) n.ExpandAll(); }
        internal void CollapseAll() { Expanded = false; foreach (var n in Nodes) n.CollapseAll(); }

        internal void Detach() { Collection?.Remove(this); }

        /// <summary>Re-applies the expansion and check state once the TreeNode is in a tree.</summary>
        internal void ApplyState()
        {
            TN.Checked = _checked;
            if (_expanded) TN.Expand();
            foreach (var n in Nodes) n.ApplyState();
        }

        internal void ShowText()
        {
            // The node's own text, then the text of each further cell, side by side.
            string text = Cells.Count > 0 ? Cells[0].Text : "";
            for (int i = 1; i < Cells.Count; i++)
                if (!string.IsNullOrEmpty(Cells[i].Text)) text += "    " + Cells[i].Text;
            TN.Text = text;
        }

        internal void OnNodeClick() => NodeClick?.Invoke(this, EventArgs.Empty);
        internal void OnNodeDoubleClick() => NodeDoubleClick?.Invoke(this, EventArgs.Empty);
        internal void OnNodeMouseMove(MouseEventArgs e) => NodeMouseMove?.Invoke(this, e);
        internal void OnNodeMouseLeave() => NodeMouseLeave?.Invoke(this, EventArgs.Empty);

        public override string ToString() => Text;
    }

    /// <summary>The tree control: a TreeView docked inside, kept in step with the node model.</summary>
    public class AdvTree : Control, ISupportInitialize
    {
        internal readonly TreeView View;
        private Node _hover, _dragNode;

        public AdvTree()
        {
            View = new TreeView { Dock = DockStyle.Fill, HideSelection = false, AllowDrop = true, FullRowSelect = false };
            Nodes = new NodeCollection(null, this);
            Controls.Add(View);
            View.AfterCheck += (s, e) => ((Node)e.Node.Tag).CheckedByUser(e.Node.Checked, e.Action == TreeViewAction.ByKeyboard ? eTreeAction.Keyboard : e.Action == TreeViewAction.ByMouse ? eTreeAction.Mouse : eTreeAction.Code);
            View.BeforeSelect += (s, e) =>
            {
                var args = new AdvTreeNodeCancelEventArgs(e.Action == TreeViewAction.ByMouse ? eTreeAction.Mouse : e.Action == TreeViewAction.ByKeyboard ? eTreeAction.Keyboard : eTreeAction.Code, (Node)e.Node?.Tag);
                BeforeNodeSelect?.Invoke(this, args);
                e.Cancel = args.Cancel;
            };
            View.AfterSelect += (s, e) => AfterNodeSelect?.Invoke(this, new AdvTreeNodeEventArgs(e.Action == TreeViewAction.ByMouse ? eTreeAction.Mouse : e.Action == TreeViewAction.ByKeyboard ? eTreeAction.Keyboard : eTreeAction.Code, (Node)e.Node.Tag));
            View.BeforeCollapse += (s, e) =>
            {
                var args = new AdvTreeNodeCancelEventArgs(eTreeAction.Collapse, (Node)e.Node.Tag);
                BeforeCollapse?.Invoke(this, args);
                e.Cancel = args.Cancel;
            };
            View.AfterCollapse += (s, e) => ((Node)e.Node.Tag).ExpandedByView(false);
            View.AfterExpand += (s, e) => ((Node)e.Node.Tag).ExpandedByView(true);
            View.NodeMouseClick += (s, e) =>
            {
                var n = (Node)e.Node.Tag;
                if (e.Button == MouseButtons.Right) View.SelectedNode = e.Node;
                n.OnNodeClick();
                NodeClick?.Invoke(this, new TreeNodeMouseEventArgs(n, e));
            };
            View.NodeMouseDoubleClick += (s, e) =>
            {
                var n = (Node)e.Node.Tag;
                n.OnNodeDoubleClick();
                NodeDoubleClick?.Invoke(this, new TreeNodeMouseEventArgs(n, e));
            };
            View.MouseMove += (s, e) =>
            {
                var n = GetNodeAt(e.X, e.Y);
                if (n != _hover) { _hover?.OnNodeMouseLeave(); _hover = n; }
                n?.OnNodeMouseMove(e);
                OnMouseMove(e);
            };
            View.MouseLeave += (s, e) => { _hover?.OnNodeMouseLeave(); _hover = null; OnMouseLeave(e); };
            View.ItemDrag += (s, e) =>
            {
                if (!AllowDrop || !DragDropEnabled) return;
                _dragNode = (Node)((TreeNode)e.Item).Tag;
                View.DoDragDrop(_dragNode, DragDropEffects.Move);
                _dragNode = null;
            };
            View.DragOver += (s, e) => e.Effect = DropTarget(e, out _, out _) ? DragDropEffects.Move : DragDropEffects.None;
            View.DragDrop += View_DragDrop;
            View.MouseDown += (s, e) => OnMouseDown(e);
            View.MouseUp += (s, e) => OnMouseUp(e);
            View.MouseClick += (s, e) => OnMouseClick(e);
            View.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            View.Click += (s, e) => OnClick(e);
            View.DoubleClick += (s, e) => OnDoubleClick(e);
            View.KeyDown += (s, e) => OnKeyDown(e);
            View.KeyUp += (s, e) => OnKeyUp(e);
            View.KeyPress += (s, e) => OnKeyPress(e);
        }

        public NodeCollection Nodes { get; }
        public ColumnHeaderCollection Columns { get; } = new ColumnHeaderCollection();
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyleCollection Styles { get; } = new ElementStyleCollection();
        public ElementStyle NodeStyle { get; set; }
        public NodeConnector NodesConnector { get; set; }
        public string PathSeparator { get; set; } = "\\";
        public bool DragDropEnabled { get; set; } = true;
        public bool DragDropNodeCopyEnabled { get; set; }
        public bool DoubleClickTogglesNode { get; set; } = true;

        public event AdvTreeCellEventHandler AfterCheck;
        public event AdvTreeNodeCancelEventHandler BeforeNodeSelect;
        public event AdvTreeNodeEventHandler AfterNodeSelect;
        public event TreeNodeMouseEventHandler NodeClick;
        public event TreeNodeMouseEventHandler NodeDoubleClick;
        public event AdvTreeNodeCancelEventHandler BeforeCollapse;
        public event TreeDragFeedbackEventHander NodeDragFeedback;
        public event TreeDragDropEventHandler AfterNodeDrop;

        public Node SelectedNode
        {
            get { return View.SelectedNode?.Tag as Node; }
            set { View.SelectedNode = value != null && value.TN.TreeView == View ? value.TN : null; }
        }

        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() => View.BeginUpdate();
        public void EndUpdate() => View.EndUpdate();
        public void ExpandAll() { foreach (var n in Nodes) n.ExpandAll(); }
        public void CollapseAll() { foreach (var n in Nodes) n.CollapseAll(); }

        public Node GetNodeAt(int y) => GetNodeAt(0, y);
        public Node GetNodeAt(Point p) => GetNodeAt(p.X, p.Y);
        public Node GetNodeAt(int x, int y)
        {
            var tn = View.GetNodeAt(x, y);
            if (tn == null)
                foreach (var n in AllVisible(View.Nodes)) if (n.Bounds.Top <= y && y < n.Bounds.Bottom) { tn = n; break; }
            return tn?.Tag as Node;
        }

        private static IEnumerable<TreeNode> AllVisible(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                if (n.IsExpanded) foreach (var c in AllVisible(n.Nodes)) yield return c;
            }
        }

        public Node FindNodeByName(string name)
        {
            foreach (var n in Nodes)
            {
                if (n.Name == name) return n;
                var found = n.Nodes.Find(name, true);
                if (found.Length > 0) return found[0];
            }
            return null;
        }

        internal void RaiseAfterCheck(Node node, eTreeAction action) => AfterCheck?.Invoke(this, new AdvTreeCellEventArgs(action, node.Cells[0]));

        /// <summary>The TreeView shows check boxes once any node in it wants one.</summary>
        internal void NoteCheckBoxes(Node node)
        {
            if (View.CheckBoxes) return;
            if (node.CheckBoxVisible) { View.CheckBoxes = true; foreach (var n in Nodes) n.ApplyState(); return; }
            foreach (var n in node.Nodes) NoteCheckBoxes(n);
        }

        protected override void OnContextMenuStripChanged(EventArgs e) { View.ContextMenuStrip = ContextMenuStrip; base.OnContextMenuStripChanged(e); }
        protected override void OnBackColorChanged(EventArgs e) { View.BackColor = BackColor; base.OnBackColorChanged(e); }

        /// <summary>Where a drop would put the dragged node: into the node under the pointer when that is its
        /// present parent, otherwise in front of that node; the handlers of NodeDragFeedback decide.</summary>
        private bool DropTarget(DragEventArgs e, out Node parent, out int index)
        {
            parent = null; index = -1;
            if (_dragNode == null || !AllowDrop) return false;
            var target = GetNodeAt(View.PointToClient(new Point(e.X, e.Y)));
            for (var t = target; t != null; t = t.Parent) if (t == _dragNode) return false;
            if (target == null) { index = Nodes.Count; }
            else if (target == _dragNode.Parent) { parent = target; index = target.Nodes.Count; }
            else { parent = target.Parent; index = target.Index; }
            var args = new TreeDragFeedbackEventArgs { DragNode = _dragNode, ParentNode = parent, InsertPosition = index };
            NodeDragFeedback?.Invoke(this, args);
            return args.AllowDrop;
        }

        private void View_DragDrop(object sender, DragEventArgs e)
        {
            if (!DropTarget(e, out Node parent, out int index)) return;
            var node = _dragNode;
            var oldParent = node.Parent;
            var target = parent != null ? parent.Nodes : Nodes;
            if (node.Collection == target && node.Index < index) index--;
            node.Detach();
            target.Insert(Math.Min(index, target.Count), node);
            SelectedNode = node;
            AfterNodeDrop?.Invoke(this, new TreeDragDropEventArgs { Node = node, OldParentNode = oldParent, NewParentNode = parent });
        }
    }
}
