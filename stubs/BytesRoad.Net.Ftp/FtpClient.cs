// Stand-in for BytesRoad.Net.Ftp.FtpClient (not served): the members the Gate calls, each handed
// on to System.Net.FtpWebRequest. FtpWebRequest opens its own session per request, so the client
// keeps host, credentials and the current directory itself.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace BytesRoad.Net.Ftp
{
    public delegate void DataTransferedEventHandler(object sender, DataTransferedEventArgs e);

    /// <summary>Progress of a transfer: bytes moved so far in the current file.</summary>
    public class DataTransferedEventArgs : EventArgs
    {
        public DataTransferedEventArgs(long wholeTransfered)
        {
            WholeTransfered = wholeTransfered;
        }

        public long WholeTransfered { get; private set; }
    }

    /// <summary>A server reply: its code and the reply line as the server sent it.</summary>
    public class FtpResponse
    {
        public FtpResponse(int code, string rawString)
        {
            Code = code;
            RawString = rawString;
        }

        public int Code { get; private set; }
        public string RawString { get; private set; }
    }

    /// <summary>One entry of a directory listing.</summary>
    public class FtpItem
    {
        public FtpItem(string name) { Name = name; }

        public string Name { get; private set; }
    }

    public class FtpClient : IDisposable
    {
        private string _host;
        private int _port = 21;
        private NetworkCredential _credential;
        private string _workingDirectory;

        public bool PassiveMode { get; set; }

        public event DataTransferedEventHandler DataTransfered;

        /// <summary>
        /// This only stores host and port and opens nothing, and the timeout is ignored.
        /// BytesRoad's Connect opens the session to the server. Here an unreachable host is noticed
        /// only at Login or the first request.
        /// </summary>
        public void Connect(int timeout, string host, int port)
        {
            _host = host;
            _port = port;
            _workingDirectory = null;
        }

        /// <summary>Checks the credentials by asking the server for the working directory.</summary>
        public void Login(int timeout, string user, string password)
        {
            _credential = new NetworkCredential(user, password);
            _workingDirectory = null;
            GetWorkingDirectory(timeout);
        }

        public string GetWorkingDirectory(int timeout)
        {
            if (_workingDirectory == null)
            {
                using (var response = Request(timeout, "/", WebRequestMethods.Ftp.PrintWorkingDirectory))
                {
                    // 257 "/path" is current directory
                    string text = response.StatusDescription ?? string.Empty;
                    int first = text.IndexOf('"'), last = text.LastIndexOf('"');
                    _workingDirectory = first >= 0 && last > first ? text.Substring(first + 1, last - first - 1) : "/";
                }
            }
            return _workingDirectory;
        }

        public void ChangeDirectory(int timeout, string path)
        {
            path = path.Replace('\\', '/');
            string target = path.StartsWith("/") ? path : GetWorkingDirectory(timeout).TrimEnd('/') + "/" + path;
            // A listing of the folder fails when it does not exist, as CWD would.
            using (Request(timeout, target.TrimEnd('/') + "/", WebRequestMethods.Ftp.ListDirectory)) { }
            _workingDirectory = target.Length > 1 ? target.TrimEnd('/') : target;
        }

        public FtpItem[] GetDirectoryList(int timeout)
        {
            using (var response = Request(timeout, GetWorkingDirectory(timeout).TrimEnd('/') + "/", WebRequestMethods.Ftp.ListDirectory))
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(line => new FtpItem(line.Substring(line.LastIndexOf('/') + 1))).ToArray();
            }
        }

        /// <summary>Sends MDTM or SIZE for a file; other commands are not handed on.</summary>
        public FtpResponse SendCommand(int timeout, string command)
        {
            int space = command.IndexOf(' ');
            string verb = (space < 0 ? command : command.Substring(0, space)).ToUpperInvariant();
            string argument = space < 0 ? string.Empty : command.Substring(space + 1);
            string method;
            switch (verb)
            {
                case "MDTM": method = WebRequestMethods.Ftp.GetDateTimestamp; break;
                case "SIZE": method = WebRequestMethods.Ftp.GetFileSize; break;
                // Only MDTM and SIZE reach the server. Any other command throws
                // NotSupportedException, whereas BytesRoad's SendCommand sends the command as
                // given and returns the server's reply.
                default: throw new NotSupportedException("FTP command not handed on: " + verb);
            }
            try
            {
                using (var response = Request(timeout, argument, method))
                    return new FtpResponse((int)response.StatusCode, (response.StatusDescription ?? string.Empty).Trim());
            }
            catch (WebException exception)
            {
                var response = exception.Response as FtpWebResponse;
                if (response == null) throw;
                return new FtpResponse((int)response.StatusCode, (response.StatusDescription ?? string.Empty).Trim());
            }
        }

        public void GetFile(int timeout, Stream destination, string path)
        {
            Download(timeout, destination, path, 0, long.MaxValue);
        }

        public IAsyncResult BeginGetFile(int timeout, Stream destination, string path, long offset, long length, AsyncCallback callback, object state)
        {
            var task = Task.Factory.StartNew(s => Download(timeout, destination, path, offset, length), state);
            if (callback != null) task.ContinueWith(t => callback(t));
            return task;
        }

        /// <summary>Waits for the download and throws what it failed with.</summary>
        public void EndGetFile(IAsyncResult asyncResult)
        {
            try
            {
                ((Task)asyncResult).Wait();
            }
            catch (AggregateException exception)
            {
                throw exception.InnerException;
            }
        }

        /// <summary>
        /// No QUIT is sent and nothing is closed; this only forgets the cached working directory.
        /// Every request here already uses its own non-kept-alive session.
        /// </summary>
        public void Disconnect(int timeout)
        {
            _workingDirectory = null;
        }

        public void Dispose()
        {
            _credential = null;
        }

        private void Download(int timeout, Stream destination, string path, long offset, long length)
        {
            var request = CreateRequest(timeout, path, WebRequestMethods.Ftp.DownloadFile);
            request.ContentOffset = offset;
            using (var response = (FtpWebResponse)request.GetResponse())
            using (var source = response.GetResponseStream())
            {
                var buffer = new byte[8192];
                long whole = 0;
                int read;
                while (whole < length && (read = source.Read(buffer, 0, (int)Math.Min(buffer.Length, length - whole))) > 0)
                {
                    destination.Write(buffer, 0, read);
                    whole += read;
                    DataTransfered?.Invoke(this, new DataTransferedEventArgs(whole));
                }
            }
        }

        private FtpWebResponse Request(int timeout, string path, string method)
        {
            return (FtpWebResponse)CreateRequest(timeout, path, method).GetResponse();
        }

        private FtpWebRequest CreateRequest(int timeout, string path, string method)
        {
            if (_host == null) throw new InvalidOperationException("Not connected.");
            path = path.Replace('\\', '/');
            if (!path.StartsWith("/")) path = (_workingDirectory ?? string.Empty).TrimEnd('/') + "/" + path;
            var request = (FtpWebRequest)WebRequest.Create(new UriBuilder("ftp", _host, _port, path).Uri);
            request.Method = method;
            request.UsePassive = PassiveMode;
            request.UseBinary = true;
            request.KeepAlive = false;
            if (_credential != null) request.Credentials = _credential;
            if (timeout > 0) request.Timeout = request.ReadWriteTimeout = timeout;
            return request;
        }
    }
}
