namespace FenmeTor
{
    public enum UpAction
    {
        ACTION_NONE,
        SW_DIRECTORY_CREATE,
        SW_HIF_UPLOAD,
        SW_DONE_UPLOAD
    }

    public enum ErrorType
    {
        NO_ERROR,
        FTP_CONNECT,
        FTP_TRANSFER,
        FTP_RESPONSE,
        /// <summary>
        /// These two come from the package search in FormUpgrader, not from the transfer code.
        /// </summary>
        INC_MULTI_HIF,
        INC_NO_HIF
    }
}
