// Stand-in for the Aga.Controls tree model types (namespace Aga.Controls.Tree): the model interface
// a tree view reads, the path of a node from the root, and the change event arguments.
using System;
using System.Collections;

namespace Aga.Controls.Tree
{
    /// <summary>A tree source: children of a path, whether a path is a leaf, and change events.</summary>
    public interface ITreeModel
    {
        IEnumerable GetChildren(TreePath treePath);
        bool IsLeaf(TreePath treePath);
        event EventHandler<TreeModelEventArgs> NodesChanged;
        event EventHandler<TreeModelEventArgs> NodesInserted;
        event EventHandler<TreeModelEventArgs> NodesRemoved;
        event EventHandler<TreePathEventArgs> StructureChanged;
    }

    /// <summary>The nodes from the top of the tree down to one node; empty means the top level.</summary>
    public class TreePath
    {
        public static readonly TreePath Empty = new TreePath();

        public TreePath() { FullPath = new object[0]; }
        public TreePath(object[] path) { FullPath = path ?? new object[0]; }

        public object[] FullPath { get; }
        public object LastNode => FullPath.Length > 0 ? FullPath[FullPath.Length - 1] : null;
        public bool IsEmpty() => FullPath.Length == 0;
    }

    public class TreePathEventArgs : EventArgs
    {
        public TreePathEventArgs(TreePath path) { Path = path ?? TreePath.Empty; }
        public TreePath Path { get; }
    }

    /// <summary>A change to some children of the node at Path: their indices and the child objects.</summary>
    public class TreeModelEventArgs : TreePathEventArgs
    {
        public TreeModelEventArgs(TreePath parent, object[] children) : this(parent, null, children) { }
        public TreeModelEventArgs(TreePath parent, int[] indices, object[] children) : base(parent)
        {
            Children = children ?? new object[0];
            Indices = indices ?? new int[0];
        }
        public object[] Children { get; }
        public int[] Indices { get; }
    }
}
