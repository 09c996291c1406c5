// Stand-in for the global hotkey library (SmartHotKey). No key is registered with the system: the
// hotkeys added are kept, and PressHotKey raises HotKeyPressed for a kept key, as a key press would.
using System;
using System.Collections.Generic;

namespace SmartHotKey
{
    public class HotKey
    {
        private readonly List<string> _keys = new List<string>();

        /// <summary>The registered hotkeys, e.g. "Ctrl+Alt+N".</summary>
        public IList<string> Keys
        {
            get { return _keys.AsReadOnly(); }
        }

        public event EventHandler<HotKeyEventArgs> HotKeyPressed;

        public void AddHotKey(string hotKey)
        {
            _keys.Add(hotKey);
        }

        public void RemoveAllKeys()
        {
            _keys.Clear();
        }

        /// <summary>Plays a press of the hotkey: raises HotKeyPressed if the key is registered (case ignored).</summary>
        public void PressHotKey(string hotKey)
        {
            string key = _keys.Find(k => string.Equals(k, hotKey, StringComparison.OrdinalIgnoreCase));
            if (key != null && HotKeyPressed != null)
                HotKeyPressed(this, new HotKeyEventArgs(key));
        }
    }

    public class HotKeyEventArgs : EventArgs
    {
        public HotKeyEventArgs(string hotKey)
        {
            HotKey = hotKey;
        }

        /// <summary>The registered hotkey that was pressed.</summary>
        public string HotKey { get; private set; }
    }
}
