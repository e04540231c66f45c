/*
 * Wraps an FTP client in passive mode to work with one host on port 21: it reads remote file
 * timestamps, sizes and directory listings, and downloads files to local paths. The other calls
 * use the session opened by Connect, and Dispose disconnects it. Download finishes on the calling
 * thread, while DownloadAsync hands the open local stream to DownloadCallback; both end by raising
 * the completion event with an OK or error status and the destination file name. Progress events
 * divide bytes transferred by the size in the FileInfoObject stored at download start. Failures
 * are logged with socket error codes when present, and only GetDirectoryList rethrows.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using BytesRoad.Net.Ftp;
using Melrevio.ARMLib.FileManager;
using Melrevio.Gate.Exceptions;
using NLog;

namespace Melrevio.Gate.Ftp
{
    class FtpGateFileManager : IDisposable
    {
        private FtpClient _ftpClient;
        private string _host;
        private string _username;
        private string _password;
        /// <summary>
        /// The 5000 initializer is always overwritten by the constructor; the value is passed as
        /// the timeout to every client call, including Disconnect.
        /// </summary>
        private int _timeout = 5000;
        /// <summary>
        /// Shared between a download start and the progress handler: each Download or DownloadAsync
        /// overwrites it, so progress is always computed against the most recently started file.
        /// </summary>
        private FileInfoObject _currentFileInfoObject;
        private Logger _logger;
        /// <summary>
        /// Raised once per download attempt with DownloadOk or DownloadError; the file name it
        /// carries is that of the local destination, not the remote source.
        /// </summary>
        public event EventHandler<FtpOperationCompleteEventArgs> FileOperationCompleteHandler = null;
        public event EventHandler<FtpOperationProgressEventArgs> FtpOperationProgressHandler = null;

        /// <summary>
        /// Handlers run synchronously on whichever thread completes the operation, which for
        /// DownloadAsync is the thread running DownloadCallback.
        /// </summary>
        private void OnComplete(FtpOperationCompleteEventArgs e)
        {
            if (FileOperationCompleteHandler != null)
            {
                FileOperationCompleteHandler(this, e);
            }
        }
        private void OnProgress(FtpOperationProgressEventArgs e)
        {
            if (FtpOperationProgressHandler != null)
            {
                FtpOperationProgressHandler(this, e);
            }
        }
        public FtpGateFileManager(string host, string username, string password, int timeout, Logger logger)
        {
            _ftpClient = new FtpClient();
            // Passive mode is set before any connection so every later transfer uses it.
            _ftpClient.PassiveMode = true;
            _host = host;
            _username = username;
            _password = password;
            _logger = logger;
            _timeout = timeout;
        }
        public bool Connect()
        {
            try
            {
                // The port is fixed at 21, and the same timeout applies to both the connect and
                // the login.
                _ftpClient.Connect(_timeout, _host, 21);
                _ftpClient.Login(_timeout, _username, _password);
            }
            catch (Exception e)
            {
                _logger.ErrorException(string.Format(Melrevio.Gate.Properties.Resources.FtpGateFileManager_Connect_Ошибка_при_попытке_соединения_к_Ftp_серверу__0_, _host), e);
                // SocketException details are logged separately because ErrorCode and
                // SocketErrorCode identify the network failure beyond the message; the same
                // pattern appears in every catch below.
                SocketException socketException = e as SocketException;
                if (socketException != null)
                {
                    _logger.Error(socketException.Message + "ErrorCode={0} SocketErrorCode={1}", socketException.ErrorCode, socketException.SocketErrorCode);
                }
                // Callers get false rather than an exception on any connect or login failure.
                return false;
            }
            return true;
        }
        public void Download(string source, string destination, FileInfoObject fileInfoObject)
        {
            if (_ftpClient != null)
            {
                try
                {
                    // An existing destination is removed first, so a failed download never leaves
                    // the earlier copy of the file behind.
                    if (File.Exists(destination)) File.Delete(destination);
                    _currentFileInfoObject = fileInfoObject;
                    using (FileStream fileStream = new FileStream(destination, FileMode.Create, FileAccess.Write))
                    {
                        // The progress handler is attached just before the transfer so it reads
                        // the _currentFileInfoObject set above.
                        _ftpClient.DataTransfered += FtpClientOnDataTransfered;
                        _ftpClient.GetFile(_timeout, fileStream, source);
                    }
                    // Reached only after GetFile returns and the using block has closed the
                    // stream, so handlers receive a completed, released file.
                    OnComplete(new FtpOperationCompleteEventArgs(FtpOperationCompleteStatus.DownloadOk, Path.GetFileName(destination)));
                }
                catch (Exception exception)
                {
                    _logger.ErrorException(string.Format(Melrevio.Gate.Properties.Resources.FtpGateFileManager_Download_Ошибка_при_чтении_файла__0__через_Ftp__1_, source, _host), exception);
                    SocketException socketException = exception as SocketException;
                    if (socketException != null)
                    {
                        _logger.Error(socketException.Message + "ErrorCode={0} SocketErrorCode={1}", socketException.ErrorCode, socketException.SocketErrorCode);
                    }
                    OnComplete(new FtpOperationCompleteEventArgs(FtpOperationCompleteStatus.DownloadError, Path.GetFileName(destination)));
                }
            }
        }
        public void DownloadAsync(string source, string destination, FileInfoObject fileInfoObject)
        {
            if (_ftpClient != null)
            {
                // Declared outside the try so the catch can dispose a stream that was opened
                // before BeginGetFile failed.
                FileStream fileStream = null;
                try
                {
                    if (File.Exists(destination)) File.Delete(destination);
                    _currentFileInfoObject = fileInfoObject;
                    fileStream = new FileStream(destination, FileMode.Create, FileAccess.Write);
                    _ftpClient.DataTransfered += FtpClientOnDataTransfered;
                    // The stream is passed as the async state so DownloadCallback can close it and
                    // recover its path; a null fileInfoObject fails here on Size and ends in the
                    // catch as DownloadError.
                    _ftpClient.BeginGetFile(_timeout, fileStream, source, 0, fileInfoObject.Size, DownloadCallback, fileStream);
                }
                catch (Exception exception)
                {
                    // The callback does not run when the begin call fails, so the stream is closed
                    // here instead.
                    if (fileStream != null) fileStream.Dispose();
                    _logger.ErrorException(string.Format(Melrevio.Gate.Properties.Resources.FtpGateFileManager_Download_Ошибка_при_чтении_файла__0__через_Ftp__1_, source, _host), exception);
                    SocketException socketException = exception as SocketException;
                    if (socketException!=null)
                    {
                        _logger.Error(socketException.Message + "ErrorCode={0} SocketErrorCode={1}", socketException.ErrorCode, socketException.SocketErrorCode);
                    }
                    OnComplete(new FtpOperationCompleteEventArgs(FtpOperationCompleteStatus.DownloadError, Path.GetFileName(destination)));
                }
            }
        }
        private void DownloadCallback(IAsyncResult ar)
        {
            // The state is the FileStream passed by DownloadAsync; its Name is read before
            // disposal for the completion message.
            FileStream fileStream = (FileStream) ar.AsyncState;
            string fileName = fileStream.Name;
            try
            {
                // EndGetFile surfaces any transfer failure into the catch; the stream is disposed
                // on both paths before completion is raised.
                _ftpClient.EndGetFile(ar);
                fileStream.Dispose();
                OnComplete(new FtpOperationCompleteEventArgs(FtpOperationCompleteStatus.DownloadOk, Path.GetFileName(fileName)));
            }
            catch (Exception exception)
            {
                fileStream.Dispose();
                _logger.ErrorException(string.Format(Melrevio.Gate.Properties.Resources.FtpGateFileManager_Download_Ошибка_при_чтении_файла__0__через_Ftp__1_, Path.GetFileName(fileName), _host), exception);
                SocketException socketException = exception as SocketException;
                if (socketException != null)
                {
                    _logger.Error(socketException.Message + "ErrorCode={0} SocketErrorCode={1}", socketException.ErrorCode, socketException.SocketErrorCode);
                }
                OnComplete(new FtpOperationCompleteEventArgs(FtpOperationCompleteStatus.DownloadError, Path.GetFileName(fileName)));
            }
        }
        private void FtpClientOnDataTransfered(object sender, DataTransferedEventArgs dataTransferedEventArgs)
        {
            // Fraction done: 512 bytes transferred of a 2048-byte Size gives 0.25. Multiplying by
            // 1d forces floating division, so a Size of zero yields infinity or NaN rather than an
            // exception.
            OnProgress(new FtpOperationProgressEventArgs(1d * dataTransferedEventArgs.WholeTransfered / _currentFileInfoObject.Size));
        }
        public FileInfoObject GetFileInfo(string source)
        {
            if (_ftpClient != null)
            {
                try
                {
                    // Both values keep their defaults, DateTime's default and 0, when a 213 reply
                    // has no second token.
                    DateTime modifiedDate = new DateTime();
                    int size = 0;
                    // The path drops its first two characters and swaps backslashes for slashes,
                    // e.g. C:\data\a.txt becomes /data/a.txt.
                    FtpResponse response = _ftpClient.SendCommand(_timeout, string.Format("MDTM {0}", source.Remove(0, 2).Replace("\\", "/")));
                    // 213 is the success reply for MDTM and SIZE; any other code throws a
                    // GateException, which the catch below turns into a null result.
                    if (response.Code == 213)
                    {
                        string[] parts = response.RawString.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length > 1)
                        {
                            // Keeps the text before the first dot, or the whole value when there is
                            // no dot, as yyyyMMddHHmmss.
                            modifiedDate = DateTime.ParseExact(parts[1].Split('.')[0].Trim(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                        }
                    }
                    else throw new GateException(string.Format(Melrevio.Gate.Properties.Resources.FtpGateFileManager_GetFileInfo_ErrorDateTimeReading, source, response.Code));
                    response = _ftpClient.SendCommand(_timeout, string.Format("SIZE {0}", source.Remove(0, 2).Replace("\\", "/")));
                    if(response.Code == 213)
                    {
                        string[] parts = response.RawString.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length > 1)
                        {
                            // A size beyond int range makes int.Parse throw, and the method then
                            // returns null.
                            size = int.Parse(parts[1]);
                        }
                    }
                    else throw new GateException(string.Format(Melrevio.Gate.Properties.Resources.FtpGateFileManager_GetFileInfo_ErrorSizeReading, source, response.Code));
                    return new FileInfoObject(modifiedDate, size, 0);
                }
                catch (Exception exception)
                {
                    _logger.ErrorException(string.Format(Melrevio.Gate.Properties.Resources.FtpGateFileManager_GetFileInfo_Ошибка_при_попытке_чтения_информации_о_файле_по_Ftp_серверу__0_, _host), exception);
                    SocketException socketException = exception as SocketException;
                    if (socketException != null)
                    {
                        _logger.Error(socketException.Message + "ErrorCode={0} SocketErrorCode={1}", socketException.ErrorCode, socketException.SocketErrorCode);
                    }
                    // Every failure, including the GateExceptions thrown above, ends here as null
                    // after logging.
                    return null;
                }
            }
            // Also null when the client field is null.
            return null;
        }
        public FtpItem[] GetDirectoryList(string source)
        {
            if (_ftpClient != null)
            {
                try
                {
                    // Changes directory only when the server's working directory differs,
                    // case-insensitively, from the parent folder of source, so the listing is of
                    // the directory containing source rather than source itself.
                    if (!_ftpClient.GetWorkingDirectory(_timeout).Equals(Path.GetDirectoryName(source).Remove(0, 2).Replace("\\", "/"), StringComparison.OrdinalIgnoreCase))
                    {
                        _ftpClient.ChangeDirectory(_timeout, Path.GetDirectoryName(source).Remove(0, 2).Replace("\\", "/"));
                    }
                    FtpItem[] dirlist = _ftpClient.GetDirectoryList(_timeout);
                    return dirlist;
                }
                catch (Exception exception)
                {
                    _logger.ErrorException(string.Format(Melrevio.Gate.Properties.Resources.ErrorReadDirectoryListOnFtp, source, _host), exception);
                    SocketException socketException = exception as SocketException;
                    if (socketException != null)
                    {
                        _logger.Error(socketException.Message + "ErrorCode={0} SocketErrorCode={1}", socketException.ErrorCode, socketException.SocketErrorCode);
                    }
                    // Unlike the other methods, the error is rethrown after logging, so callers
                    // must handle it.
                    throw;
                }
            }
            return null;
        }
        public void Dispose()
        {
            try
            {
                if (_ftpClient != null)
                {
                    // Disconnect runs before Dispose so the session is ended with the server
                    // first; any failure is logged and not rethrown.
                    _ftpClient.Disconnect(_timeout);
                    _ftpClient.Dispose();
                }
            }
            catch (Exception exception)
            {
                _logger.ErrorException(string.Format(Melrevio.Gate.Properties.Resources.FtpGateFileManager_Dispose_Ошибка_при_попытке_отсоединения_от_Ftp_сервера__0_, _host), exception);
                SocketException socketException = exception as SocketException;
                if (socketException != null)
                {
                    _logger.Error(socketException.Message + "ErrorCode={0} SocketErrorCode={1}", socketException.ErrorCode, socketException.SocketErrorCode);
                }
            }
        }
    }
}
