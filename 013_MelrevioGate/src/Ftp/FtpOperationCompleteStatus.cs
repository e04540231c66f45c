/*
 * Result of an FTP transfer: an Ok value and an Error value for each direction.
 */
namespace Melrevio.Gate.Ftp
{
    enum FtpOperationCompleteStatus
    {
        DownloadOk,
        DownloadError,
        UploadOk,
        UploadError,
    }
}
