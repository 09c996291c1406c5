// Stand-in for Office's command bars (office.dll, Microsoft.Office.Core): the "Cell", "Row" and other
// right-click menus kept in memory. Controls can be added, found, hidden and deleted; Execute() on a
// button raises its Click event, as a click in the menu would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Core
{
    public enum MsoControlType { msoControlCustom = 0, msoControlButton = 1, msoControlEdit = 2, msoControlDropdown = 3, msoControlComboBox = 4, msoControlPopup = 10 }
    public enum MsoButtonStyle { msoButtonAutomatic = 0, msoButtonIcon = 1, msoButtonCaption = 2, msoButtonIconAndCaption = 3 }
    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1, msoTriStateToggle = -3, msoTriStateMixed = -2 }
    public enum MsoBarPosition { msoBarLeft = 0, msoBarTop = 1, msoBarRight = 2, msoBarBottom = 3, msoBarFloating = 4, msoBarPopup = 5, msoBarMenuBar = 6 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    /// <summary>All command bars of the application, found by name; a bar is made on first use.</summary>
    public class CommandBars : IEnumerable
    {
        private readonly List<CommandBar> bars = new List<CommandBar>();

        public int Count => bars.Count;

        public CommandBar this[object Index]
        {
            get
            {
                if (Index is string name)
                {
                    CommandBar bar = bars.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));
                    // A name that matches no bar makes and keeps a new empty bar in this stub,
                    // unlike Office, which raises an error.
                    if (bar == null)
                    {
                        bar = new CommandBar(name);
                        bars.Add(bar);
                    }
                    return bar;
                }
                return bars[Convert.ToInt32(Index) - 1];
            }
        }

        public CommandBar Add(object Name = null, object Position = null, object MenuBar = null, object Temporary = null)
        {
            CommandBar bar = new CommandBar(Name as string ?? "Custom" + (bars.Count + 1));
            bars.Add(bar);
            return bar;
        }

        public CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null)
        {
            return bars.Select(b => b.FindControl(Type, Id, Tag, Visible, true)).FirstOrDefault(c => c != null);
        }

        public IEnumerator GetEnumerator() => bars.GetEnumerator();
    }

    public class CommandBar
    {
        internal CommandBar(string name)
        {
            Name = name;
            Controls = new CommandBarControls(this);
        }

        public string Name { get; set; }
        public CommandBarControls Controls { get; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;

        public CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null, object Recursive = null)
        {
            return Controls.Find(Type, Id, Tag, Visible, Recursive is bool r && r);
        }

        /// <summary>Drops the controls that were added, as Excel restores a built-in bar.</summary>
        public void Reset() => Controls.Clear();

        /// <summary>
        /// This stub only clears the controls and leaves the bar in CommandBars, unlike Office,
        /// where Delete removes a custom bar.
        /// </summary>
        public void Delete() => Controls.Clear();
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly List<CommandBarControl> items = new List<CommandBarControl>();
        private readonly object owner;

        internal CommandBarControls(object owner) { this.owner = owner; }

        public int Count => items.Count;

        public CommandBarControl this[object Index]
        {
            get
            {
                if (Index is string caption)
                {
                    return items.First(c => c.Caption == caption);
                }
                return items[Convert.ToInt32(Index) - 1];
            }
        }

        /// <summary>Adds a button or popup; Before is the 1-based position to insert at.</summary>
        public CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
        {
            MsoControlType type = Type is MsoControlType t ? t : (Type is int i ? (MsoControlType)i : MsoControlType.msoControlButton);
            CommandBarControl control = type == MsoControlType.msoControlPopup ? new CommandBarPopup() : (CommandBarControl)new CommandBarButton();
            control.Type = type;
            // Here Id only sets the property; in Office, the Id of a built-in control makes a copy
            // of that control with its caption and action.
            control.Id = Id is int id ? id : 1;
            control.Parameter = Parameter as string;
            control.Parent = owner;
            control.owner = this;
            int at = Before is int b && b >= 1 && b <= items.Count ? b - 1 : items.Count;
            items.Insert(at, control);
            return control;
        }

        internal void Remove(CommandBarControl control) => items.Remove(control);

        internal void Clear() => items.Clear();

        internal CommandBarControl Find(object type, object id, object tag, object visible, bool recursive)
        {
            foreach (CommandBarControl c in items)
            {
                bool match = (type == null || type is System.Reflection.Missing || Convert.ToInt32(type) == (int)c.Type)
                    && (id == null || id is System.Reflection.Missing || Convert.ToInt32(id) == c.Id)
                    && (tag == null || tag is System.Reflection.Missing || Equals(tag as string, c.Tag))
                    && (!(visible is bool v) || !v || c.Visible);
                if (match)
                {
                    return c;
                }
                if (recursive && c is CommandBarPopup popup)
                {
                    CommandBarControl found = popup.Controls.Find(type, id, tag, visible, true);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public class CommandBarControl
    {
        internal CommandBarControls owner;

        public int Id { get; internal set; }
        public MsoControlType Type { get; internal set; }
        public string Caption { get; set; } = "";
        public string Tag { get; set; } = "";
        public string Parameter { get; set; }
        public string TooltipText { get; set; } = "";
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool BeginGroup { get; set; }
        public object Parent { get; internal set; }

        public int Index => owner == null ? 0 : owner.Cast<CommandBarControl>().ToList().IndexOf(this) + 1;

        public void Delete(object Temporary = null) => owner?.Remove(this);

        /// <summary>Runs the control as if it were clicked.</summary>
        public virtual void Execute() { }
    }

    public class CommandBarButton : CommandBarControl
    {
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        public MsoButtonStyle Style { get; set; }
        public stdole.IPictureDisp Picture { get; set; }
        public int FaceId { get; set; }

        public override void Execute()
        {
            bool cancel = false;
            if (Enabled)
            {
                Click?.Invoke(this, ref cancel);
            }
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        public CommandBarPopup()
        {
            Controls = new CommandBarControls(this);
        }

        public CommandBarControls Controls { get; }
    }
}
