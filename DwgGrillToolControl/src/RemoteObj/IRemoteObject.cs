using System.Data;

namespace RemoteObj
{
    //定義接口
    public interface IRemoteObject
    {
        /// <summary>
        /// Passes the whole DataSet across the remoting boundary to the spreadsheet host.
        /// </summary>
        void InsertExWinner2(DataSet spData);
        /// <summary>
        /// Asks the remote host whether a worksheet is currently active.
        /// </summary>
        bool IsExcelActiveSheet();
        /// <summary>
        /// Hands a workbook file to the remote side to upload.
        /// </summary>
        void UploadWinnerFile(string file);
    }
}
