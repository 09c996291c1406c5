using System;
using System.Data;
using RemoteObj;

namespace UploadFiles
{
    /// <summary>
    /// What the add-in reaches on the upload channel (through the IRemoteObject contract): a
    /// workbook to upload, handed on to the program through uploadFile.
    /// </summary>
    public class RemoteObject : MarshalByRefObject, IRemoteObject
    {
        public event Action<string> uploadFile;

        /// <summary>One upload request: the seven space-separated fields Program reads.</summary>
        public void UploadWinnerFile(string file)
        {
            uploadFile?.Invoke(file);
        }

        /// <summary>Drawing data is the add-in's to take; the upload program takes none.</summary>
        public void InsertExWinner2(DataSet spData)
        {
        }

        /// <summary>The upload program has no Excel and so no active sheet.</summary>
        public bool IsExcelActiveSheet()
        {
            return false;
        }
    }
}
