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
        /// These two values are not produced by the transfer code shown.
        /// </summary>
        INC_MULTI_HIF,
        INC_NO_HIF
    }
}
