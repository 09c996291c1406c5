using System.Windows.Forms;

namespace TreeViewUtilities
{
    // A delegate type for processing tree nodes.
    public delegate void ProcessNodeEventHandler(object sender, ProcessNodeEventArgs e);
}
