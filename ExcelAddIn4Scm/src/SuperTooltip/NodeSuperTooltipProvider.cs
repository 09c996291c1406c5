/*
 * Adapts one tree node to the tooltip provider interface. Show and Hide only raise DisplayTooltip
 * and HideTooltip when handlers are attached. ComponentRectangle reports the node's bounds in
 * screen coordinates.
 */
using System;
using log4net;
using DevComponents.AdvTree;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Drawing;
using System.ComponentModel;
using ExcelAddIn4Scm.Common;
using Velnera.Utils;
using Velnera.Common.DTO;


namespace SuperTooltip
{
    #region SuperTooltip support
    /// <summary>
    /// Implements ISuperTooltipInfoProvider for node.
    /// </summary>
    public class NodeSuperTooltipProvider : Component, ISuperTooltipInfoProvider
    {
        private Node m_Node = null;

        public NodeSuperTooltipProvider(Node node)
        {
            m_Node = node;
        }

        public void Show()
        {
            if (DisplayTooltip != null)
                DisplayTooltip(this, new EventArgs());
        }

        public void Hide()
        {
            if (HideTooltip != null)
                HideTooltip(this, new EventArgs());
        }

        public Rectangle ComponentRectangle
        {
            get
            {
                Rectangle r = m_Node.Bounds;
                // The node's bounds are relative to its tree control, so their origin is converted
                // to screen coordinates.
                r.Location = m_Node.TreeControl.PointToScreen(r.Location);
                return r;
            }
        }

        public event EventHandler DisplayTooltip;
        public event EventHandler HideTooltip;

    }
    #endregion
}
