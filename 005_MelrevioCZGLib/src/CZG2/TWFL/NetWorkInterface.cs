/*
 * Holds one Ethernet interface's name, IP address, mask, gateway and SSH port as CZG parameters,
 * with string properties that format the stored addresses and parse new ones. The constructor
 * builds the name and address from Features format strings filled with the interface index, then
 * takes the mask and gateway from fixed defaults. The Create* methods parse with TryParse, so
 * unparsable text stores a null address that the getters replace with default text. The setters
 * use IPAddress.Parse and throw on bad text.
 */
namespace Melrevio.CZGLib.CZG2.TWFL
{
    using System.Net;

    using Melrevio.CZGLib.CZG;

    public sealed class NetWorkInterface : CZGObject<CzgWaveFaultLocationParameters>
    {
        #region fields
        private ICzgParameter<IPAddress> _address;
        private ICzgParameter<IPAddress> _mask;
        private ICzgParameter<IPAddress> _gateway;
        private ICzgParameter<int> _port;
        #endregion fields
        #region properties
        public string Name { get; set; }

        public string Address 
        {
            // A null address reads back as Features.GateWayNetWorkDefault, the same fallback the
            // gateway uses.
            get { return this.GetCzgParameterValue(_address)?.ToString() ?? Features.GateWayNetWorkDefault; }
            set { this.SetCzgParameterValue(_address, IPAddress.Parse(value)); }
        }

        public string Mask 
        {
            // A null mask reads back as Features.MaskDefault.
            get { return this.GetCzgParameterValue(_mask)?.ToString() ?? Features.MaskDefault; }
            set { this.SetCzgParameterValue(_mask, IPAddress.Parse(value)); }
        }

        public string Gateway 
        {
            get { return this.GetCzgParameterValue(_gateway)?.ToString() ?? Features.GateWayNetWorkDefault; }
            set { this.SetCzgParameterValue(_gateway, IPAddress.Parse(value)); }
        }
        /// <summary>
        /// SSH порт
        /// </summary>
        public int Port {
            get { return this.GetCzgParameterValue(_port); }
            set { this.SetCzgParameterValue(_port, value); }
        }
        public int DefaultPort = 22;
        #endregion properties
        #region constructor
        public NetWorkInterface(int interfaceIndex)
        {
            this.Name = string.Format(Features.EthernetInterfaceNameDefault, interfaceIndex);
            CreateIpAddress(string.Format(Features.IpDefault, interfaceIndex));
            CreateMask(Features.MaskDefault);
            CreateGateWay(Features.GateWayDefault);
            // DefaultPort is already 22 here because field initializers run before the constructor
            // body.
            this._port = this.CreateCzgParameter(this.DefaultPort);
        }
        #endregion constructor

        #region methods
        public void CreateIpAddress(string ip)
        {
            IPAddress address;
            IPAddress.TryParse(ip, out address);
            this._address = this.CreateCzgParameter(address);
        }

        public void CreateMask(string mask)
        {
            IPAddress address;
            IPAddress.TryParse(mask, out address);
            this._mask = this.CreateCzgParameter(address);
        }

        public void CreateGateWay(string gateWay)
        {
            IPAddress address;
            IPAddress.TryParse(gateWay, out address);
            this._gateway = this.CreateCzgParameter(address);
        }

        #endregion methods
    }
}
