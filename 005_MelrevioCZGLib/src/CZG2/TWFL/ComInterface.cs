/*
 * Holds one device connection's settings (IP address, port, timeout, read attempts and interface
 * kind) as CZG parameters, with typed properties that read and write the parameter values. The
 * constructor seeds every parameter: the loopback address, port 5002, three attempts, the GSM
 * interface, and a timeout taken from a configuration limit. The Create* methods replace a
 * parameter object from text parsed with TryParse, so bad text yields 0 or a null address instead
 * of an exception. The property setters instead use IPAddress.Parse, which throws on bad text.
 */
namespace Melrevio.CZGLib.CZG2.TWFL
{
    using System.Net;

    using Melrevio.CZGLib.CZG;

    public sealed class ComInterface : CZGObject<CzgWaveFaultLocationParameters>
    {

        private ICzgParameter<IPAddress> _address;
        private ICzgParameter<int> _port;
        private ICzgParameter<int> _timeout;
        private ICzgParameter<int> _attempts;
        private ICzgParameter<CommunicationInterface> _interface;
        #region properties
        public string Name { get; set; }

        public string Address 
        {
            // A null stored address, as left by CreateIpAddress with unparsable text, reads back
            // as Features.GateWayDefault.
            get { return this.GetCzgParameterValue(_address)?.ToString() ?? Features.GateWayDefault; }
            set { this.SetCzgParameterValue(_address, IPAddress.Parse(value)); }
        }

        public int Port
        {
            get { return this.GetCzgParameterValue(_port); }
            set { this.SetCzgParameterValue(_port, value); }
        }

        public int Timeout
        {
            get { return this.GetCzgParameterValue(_timeout); }
            // Zero or negative values are ignored and the previous timeout stays; CreateTimeOut
            // has no such check.
            set { if (value > 0) this.SetCzgParameterValue(_timeout, value);}
        }
        /// <summary>
        /// Количество попыток прочесть сообщение
        /// </summary>
        public int Attempts
        {
            get { return this.GetCzgParameterValue(_attempts); }
            // Same guard: a count of 0 or less leaves the stored attempts unchanged.
            set { if (value > 0) this.SetCzgParameterValue(_attempts, value); }
        }

        public CommunicationInterface CommunicationInterface
        {
            get { return this.GetCzgParameterValue(_interface); }
            set { this.SetCzgParameterValue(_interface, value); }
        }
        #endregion properties

        #region constructor
        public ComInterface(CzgConfig2 config)
        {
            var address = new IPAddress(new byte[] { 127, 0, 0, 1 });
            this._address = this.CreateCzgParameter(address);
            this._port = this.CreateCzgParameter(5002);
            this._attempts = this.CreateCzgParameter(3);
            // The default timeout is the text default of the 'TWFL_ConnectionTimeout' limit; the
            // cast to int truncates, so a parsed 2.7 becomes 2.
            var limit = config.LZGConfig.LimitsList["TWFL_ConnectionTimeout"] as CZGLib.LZG2.LzgLimitBase;
            this._timeout = this.CreateCzgParameter((int)Melrevio.Common.Common.ParseStringToDouble(limit?.DefaultValue));
            this.Name = (string)this.CreateCzgParameter(CommunicationInterface.Ethernet1.ToString());
            this._interface = this.CreateCzgParameter(CommunicationInterface.GSM);
        }
        #endregion constructor

        #region methods

        public void CreatePort(string port)
        {
            int portValue;
            // On failure TryParse leaves portValue at 0, so "abc" stores port 0.
            int.TryParse(port, out portValue);
            
            this._port = this.CreateCzgParameter(portValue);
        }

        public void CreateIpAddress(string ip)
        {
            IPAddress address;
            IPAddress.TryParse(ip, out address);
            this._address = this.CreateCzgParameter(address);
        }

        /// <summary>
        /// Returns -1 for null or empty text, the parsed number otherwise, and 0 for text that is
        /// not an integer: "12" gives 12, "x" gives 0.
        /// </summary>
        public int GetValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return -1;
            int res;
            int.TryParse(value, out res);
            return res;
        }

        /// <summary>
        /// Replaces the timeout parameter object rather than setting its value; unparsable text
        /// stores 0.
        /// </summary>
        public void CreateTimeOut(string timeOut)
        {
            int timeOutVal;
            int.TryParse(timeOut, out timeOutVal);
            this._timeout = this.CreateCzgParameter(timeOutVal);
        }
        #endregion methods

    }
}
