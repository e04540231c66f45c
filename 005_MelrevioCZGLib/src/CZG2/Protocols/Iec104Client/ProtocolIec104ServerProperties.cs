/*
 * Stores the address settings for one polled IEC 104 server: IP address, TCP port and ASDU
 * address. Each setting is kept in its own CZG parameter, and the public properties read and write
 * it through the base class helpers. The three constructors give defaults, explicit values, or a
 * value copy of another instance.
 */
using System;
using System.Net;
using Melrevio.CZGLib.CZG;
using Exception = System.Exception;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Client
{
    [Serializable]
    public class ProtocolIec104ServerProperties : CZGElement<CzgIec104ClientServerList>
    {
        #region CZGParameters

        /// <summary>
        /// Created in every constructor, so the properties never read an unset parameter.
        /// </summary>
        private ICzgParameter<IPAddress> _ipAddressServer;
        private ICzgParameter<ushort> _portServer;
        /// <summary>
        /// Held as a byte, so the ASDU address is limited to 0 to 255.
        /// </summary>
        private ICzgParameter<byte> _ASDUAdress;

        #endregion

        #region Properties

        /// <summary>
        /// IP адрес сервера
        /// </summary>
        public IPAddress IpAddressServer
        {
            get => GetCzgParameterValue(_ipAddressServer);
            set => SetCzgParameterValue(_ipAddressServer, value);
        }

        /// <summary>
        /// Порт сервера
        /// </summary>
        public ushort PortServer
        {
            get => GetCzgParameterValue(_portServer);
            set =>SetCzgParameterValue(_portServer, value);
        }

        /// <summary>
        /// ASDU Адрес
        /// </summary>
        public byte ASDUAddress
        {
            get => GetCzgParameterValue(_ASDUAdress);
            set => SetCzgParameterValue(_ASDUAdress, value);
        }

		/// <summary>
		/// Back-reference set by the CzgIec104ClientServer constructors.
		/// </summary>
		public CzgIec104ClientServer ClientServer { get; set; }

	    #endregion

        #region Constructors

        /// <summary>
        /// Конструктор параметров сервера
        /// </summary>
        public ProtocolIec104ServerProperties()
        {
            // Defaults to the loopback address and port 2404, the port commonly used for IEC
            // 60870-5-104, with ASDU address 1.
            _ipAddressServer = CreateCzgParameter(new IPAddress(new byte[] { 127, 0, 0, 1 }));
            _portServer = CreateCzgParameter<ushort>(2404);
            _ASDUAdress = CreateCzgParameter<byte>(1);
        }

        /// <summary>
        /// Конструктор параметров сервера
        /// </summary>
        /// <param name="ipAddressServer">IP адрес сервера</param>
        /// <param name="portServer">Порт сервера</param>
        /// <param name="ASDUAdress">ASDU Адрес</param>
        public ProtocolIec104ServerProperties(IPAddress ipAddressServer, ushort portServer, byte ASDUAdress)
        {
            _ipAddressServer = CreateCzgParameter(ipAddressServer);
            _portServer = CreateCzgParameter(portServer);
            _ASDUAdress = CreateCzgParameter(ASDUAdress);
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="copy">Источник копирования</param>
        public ProtocolIec104ServerProperties(ProtocolIec104ServerProperties copy)
        {
            // Values are read through the properties into fresh parameters, so later edits to the
            // copy leave the source unchanged.
            _ipAddressServer = CreateCzgParameter(copy.IpAddressServer);
            _portServer = CreateCzgParameter(copy.PortServer);
            _ASDUAdress = CreateCzgParameter(copy.ASDUAddress);
        }

        #endregion
    }
}
