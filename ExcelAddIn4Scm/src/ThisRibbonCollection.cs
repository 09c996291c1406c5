namespace ExcelAddIn4Scm {
    using System.Xml.Serialization;
    using Microsoft.Office.Tools.Ribbon;
    
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
    internal sealed partial class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase {
        
        internal RibbonScm RibbonScm {
            get {
                return this.GetRibbon<RibbonScm>();
            }
        }
    }
}
