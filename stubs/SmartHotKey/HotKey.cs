// Stand-in for the hotkey library (SmartHotKey). The keys added (e.g. "Ctrl+Alt+N") are not registered
// with the system: a message filter of this process sees the key presses in its windows and raises
// HotKeyPressed for a key combination that was added, as the library does for the add-in in Excel.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SmartHotKey
{
    public class HotKey : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100, WM_SYSKEYDOWN = 0x104;
        private readonly Dictionary<Keys, string> _keys = new Dictionary<Keys, string>();

        public HotKey()
        {
            Application.AddMessageFilter(this);
        }

        public event EventHandler<HotKeyEventArgs> HotKeyPressed;

        public void AddHotKey(string hotKey)
        {
            Keys keys = Keys.None;
            foreach (string part in hotKey.Split('+'))
            {
                string name = part.Trim();
                keys |= name.Equals("Ctrl", StringComparison.OrdinalIgnoreCase) ? Keys.Control
                    : name.Length == 1 && char.IsDigit(name[0]) ? Keys.D0 + (name[0] - '0')
                    : (Keys)Enum.Parse(typeof(Keys), name, true);
            }
            _keys[keys] = hotKey;
        }

        public void RemoveAllKeys()
        {
            _keys.Clear();
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN)
                return false;
            Keys pressed = ((Keys)(int)m.WParam & Keys.KeyCode) | Control.ModifierKeys;
            if (!_keys.TryGetValue(pressed, out string hotKey) || HotKeyPressed == null)
                return false;
            HotKeyPressed(this, new HotKeyEventArgs(hotKey));
            return true;
        }
    }

    public class HotKeyEventArgs : EventArgs
    {
        public HotKeyEventArgs(string hotKey)
        {
            HotKey = hotKey;
        }

        /// <summary>The hotkey that was pressed, as it was added.</summary>
        public string HotKey { get; private set; }
    }
}
