using System;
using System.ComponentModel;

namespace Melrevio.ARMLib
{
    [Serializable]
    public class ServerInfo : INotifyPropertyChanged
    {
        #region access values

        public const string HostNameConstant = "localhost";
        public const string IPAdressConstant = "127.0.0.1";
        public const int TCPPortConstant = 7500;
        public const int LineCountConstant = 1;

        public string HostName
        {
            get
            {
                return _hostName;
            }
            set
            {
                _hostName = value;
                NotifyPropertyChanged("HostName");
            }
        }

        public string IPAdress
        {
            get
            {
                return _ipAdress;
            }
            set
            {
                _ipAdress = value;
                NotifyPropertyChanged("IPAdress");
            }
        }

        public int TCPPort
        {
            get
            {
                return _tcpPort;
            }
            set
            {
                _tcpPort = value;
                NotifyPropertyChanged("TCPPort");
            }
        }

        public int LineCount
        {
            get
            {
                return _lineCount;
            }
            set
            {
                _lineCount = value;
                NotifyPropertyChanged("LineCount");
            }
        }

        public static int GetTCPPortConstant
        {
            get
            {
                return TCPPortConstant;
            }
        }

        public static int GetLineCountConstant
        {
            get
            {
                return LineCountConstant;
            }
        }

        public static string GetIPAdressConstant
        {
            get
            {
                return IPAdressConstant;
            }
        }
        #endregion

        #region private fields

        private string _hostName;
        private string _ipAdress;
        private int _tcpPort;
        private int _lineCount;

        #endregion

        #region constructor

        public ServerInfo()
        {
            HostName = HostNameConstant;
            IPAdress = IPAdressConstant;
            TCPPort = TCPPortConstant;
            LineCount = LineCountConstant;
        }

        public ServerInfo(string ipadress, int linecount, string hostName, int tcpport)
        {
            IPAdress = ipadress;
            LineCount = linecount;
            HostName = hostName;
            TCPPort = tcpport;

        }

        public void SetProperties(ServerInfo info)
        {
            IPAdress = info.IPAdress;
            LineCount = info.LineCount;
            HostName = info.HostName;
            TCPPort = info.TCPPort;
        }
        #endregion

        #region static method

        public static ServerInfo Parse(string s)
        {
            var serverinfo = new ServerInfo();
            string[] values = s.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length >= 1)
                serverinfo.IPAdress = values[0];
            if (values.Length >= 2)
                serverinfo.LineCount = Convert.ToInt32(values[1]);
            if (values.Length >= 3)
                serverinfo.HostName = values[2];

            serverinfo.TCPPort = values.Length > 3 ? Convert.ToInt32(values[3]) : TCPPortConstant;
            return serverinfo;
        }

        public static ServerInfo ParseWithoutHost(string s)
        {
            var serverinfo = new ServerInfo();
            string[] values = s.Split(new[] {':'}, StringSplitOptions.RemoveEmptyEntries);
            if (values.Length >= 1)
                serverinfo.IPAdress = values[0];
            if (values.Length >= 2)
                serverinfo.TCPPort = Convert.ToInt32(values[1]);
            if (values.Length >= 3)
                serverinfo.LineCount = Convert.ToInt32(values[2]);
            if (!serverinfo.IPAdress.Equals(IPAdressConstant))
                serverinfo.HostName = string.Empty;
            return serverinfo;
        }


        /// <summary>
        /// Writes the given port instead of TCPPort, in the same ip:port:lines form.
        /// </summary>
        public string GetStringWithPort(int port)
        {
            return IPAdress + ":" + port + ":" + LineCount;
        }

        public string GetStringWithPort()
        {
            return IPAdress + ":" + TCPPort + ":" + LineCount;
        }

        public override string ToString()
        {
            return IPAdress + ":" + TCPPort + ":" + LineCount + ";" + HostName;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Two servers are equal when TCPPort and IPAdress match, and LineCount and HostName are
        /// ignored. Servers that differ only in those fields therefore count as the same entry.
        /// </summary>
        public bool Equals(ServerInfo other)
        {
            if (other == null) 
                return false;
            if (ReferenceEquals(this, other)) 
                return true;

            return other.TCPPort == TCPPort && Equals(other.IPAdress, IPAdress);
        }

        public override bool Equals(System.Object obj)
        {
            if (obj == null) 
                return false;
            if (ReferenceEquals(this, obj)) 
                return true;

            // The type check is exact, so an instance of a derived type never equals a ServerInfo.
            if (obj.GetType() != typeof(ServerInfo)) 
                return false;

            return Equals((ServerInfo) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = 17;
                // Hashes the same two fields as Equals, so equal servers share a hash code.
                // IPAdress must not be null here.
                result = result * 23 + IPAdress.GetHashCode();
                result = result * 23 + TCPPort.GetHashCode();
                return result;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised from every setter, including those run by the constructors and SetProperties,
        /// even when the value is unchanged.
        /// </summary>
        protected virtual void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
