// Stand-in for the hotkey library (SmartHotKey). The keys added (e.g. "Ctrl+Alt+N") are not registered
// with the system: a message filter of this process sees the key presses in its windows and raises
// HotKeyPressed for a key combination that was added, as the library does for the add-in in Excel.
// It raises it once the combination's modifier keys are let go: the keys a handler then sends (SendKeys)
// go with none held, as Windows' SendKeys sends them; Mono's would send them with the user's Ctrl+Shift.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SmartHotKey
{
    public class HotKey : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x100, WM_KEYUP = 0x101, WM_SYSKEYDOWN = 0x104, WM_SYSKEYUP = 0x105;
        private readonly Dictionary<Keys, string> _keys = new Dictionary<Keys, string>();
        private string _pressed;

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
            Keys key = (Keys)(int)m.WParam & Keys.KeyCode;
            if ((m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP) && _pressed != null)
            {
                Keys released = key == Keys.ShiftKey ? Keys.Shift : key == Keys.ControlKey ? Keys.Control : key == Keys.Menu ? Keys.Alt : Keys.None;
                if ((Control.ModifierKeys & ~released) == Keys.None)
                {
                    string hotKey = _pressed;
                    _pressed = null;
                    HotKeyPressed?.Invoke(this, new HotKeyEventArgs(hotKey));
                }
                return false;
            }
            if (m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN)
                return false;
            if (!_keys.TryGetValue(key | Control.ModifierKeys, out string pressed) || HotKeyPressed == null)
                return false;
            _pressed = pressed;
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
