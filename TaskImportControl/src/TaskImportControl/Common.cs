using System.Collections.Generic;
using System.Data;
using Velnera.Utils;

namespace TaskImportControl
{
    /// <summary>Asks the host for a DataSet by id (the project tree of a folder, a cabinet's BOM, a line's accessories; null for all cabinets or deleted lines).</summary>
    public delegate DataSet MyGetDataSetEventHandler(string id);

    /// <summary>Asks the host for every BOM line of the project.</summary>
    public delegate DataSet MyGetAllDataSetEventHandler();

    /// <summary>Hands the host the cabinets whose BOM changed and their new lines.</summary>
    public delegate void MySetDataSetEventHandler(List<string> F_ProjectTree_IDs, DataSet dsBoms);

    /// <summary>The message boxes of these controls (the programs' MyMessageBox).</summary>
    public class MyMessageBox1 : MyMessageBox
    {
    }
}
