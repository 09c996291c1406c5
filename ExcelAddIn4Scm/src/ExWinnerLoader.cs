using System.Collections.Generic;
using System.Drawing;
using ExcelDna.Integration.CustomUI;

namespace ExcelAddIn4Scm
{
    /// <summary>
    /// 功能区按钮状态：保存每个控件的可用、可见、标题、图片和提示，改变后让功能区刷新该控件
    /// （功能区的get回调从这里取值，见RibbonScm.onLoad）
    /// </summary>
    public class ExWinnerLoader
    {
        private readonly IRibbonUI _ribbon;
        private readonly Dictionary<string, bool> _enabled = new Dictionary<string, bool>();
        private readonly Dictionary<string, bool> _visible = new Dictionary<string, bool>();
        private readonly Dictionary<string, string> _label = new Dictionary<string, string>();
        private readonly Dictionary<string, Image> _image = new Dictionary<string, Image>();
        private readonly Dictionary<string, string> _superTip = new Dictionary<string, string>();

        public ExWinnerLoader(IRibbonUI ribbon)
        {
            _ribbon = ribbon;
        }

        // 未设置过的控件可用、可见
        public bool GetButton_Enabled(string ControlID)
        {
            bool enabled;
            // A control never set counts as enabled (and, below, as visible). An unset label or
            // tip is empty and an unset image is null.
            return !_enabled.TryGetValue(ControlID, out enabled) || enabled;
        }

        public bool GetButton_Visible(string ControlID)
        {
            bool visible;
            return !_visible.TryGetValue(ControlID, out visible) || visible;
        }

        public string GetButton_Label(string ControlID)
        {
            string label;
            return _label.TryGetValue(ControlID, out label) ? label : "";
        }

        public Image GetButton_Image(string ControlID)
        {
            Image image;
            return _image.TryGetValue(ControlID, out image) ? image : null;
        }

        public string GetButton_SuperTip(string ControlID)
        {
            string text;
            return _superTip.TryGetValue(ControlID, out text) ? text : "";
        }

        public void SetButton_Enabled(string ControlID, bool enabled)
        {
            // The value is stored before InvalidateControl, so the get callbacks the ribbon makes
            // afterwards already read the new value.
            _enabled[ControlID] = enabled;
            _ribbon.InvalidateControl(ControlID);
        }

        public void SetButton_Visible(string ControlID, bool visible)
        {
            _visible[ControlID] = visible;
            _ribbon.InvalidateControl(ControlID);
        }

        public void SetButton_Label(string ControlID, string text)
        {
            _label[ControlID] = text;
            _ribbon.InvalidateControl(ControlID);
        }

        public void SetButton_Image(string ControlID, Image image, bool isInitialize)
        {
            _image[ControlID] = image;
            // With isInitialize the image is only stored; no refresh is requested, and the ribbon
            // reads it whenever it next calls the get callback.
            if (!isInitialize)
            {
                _ribbon.InvalidateControl(ControlID);
            }
        }

        public void SetButton_SuperTip(string ControlID, string text)
        {
            _superTip[ControlID] = text;
            _ribbon.InvalidateControl(ControlID);
        }

        public void SetRibbonActiveTab()
        {
            // The id must match the tab id in the ribbon XML.
            _ribbon.ActivateTab("tabExWinner");
        }
    }
}
