/*
 * Abstract base of the serial and TCP links: it stores the connection type, user role and numeric
 * password shared by both, and its factory GetInstance builds the concrete link from an untyped
 * parameter list.
 */
using Melrevio.Base;
using System;
using System.Collections.Generic;
using static HFTProtocols.Enums;

namespace HFTProtocols.Classes
{
    /// <summary>
    /// Абстрактный класс, представляющий интерфейс подключения к ВОДС-3, не зависимый
    /// от протокола подключения
    /// </summary>
    public abstract class HFTConnection : IHFTConnection
    {
        public ConnectionType Type { get; private set; }
        public UserRoles UserRole { get; set; }
        public ushort Password { get; set; }

        protected HFTConnection(ConnectionType type)
        {
            Type = type;
            // Every new link starts with the Default role (0).
            UserRole = UserRoles.Default;
        }

        /// <summary>
        /// Фабричный метод получения объекта соединения с ВОДС
        /// </summary>
        /// <param name="type"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static HFTConnection GetInstance(ConnectionType type, List<object> parameters)
        {
            // parameters[0] must be a string (port name or IP address) and parameters[1] a boxed
            // int (baud rate or TCP port); other types throw InvalidCastException, and any other
            // connection type yields null.
            switch(type)
            {
                case ConnectionType.Serial:
                    return new HFTComConnection((string)parameters[0], (int)parameters[1]);
                case ConnectionType.Ethernet:
                    return new HFT_TCP_Connection((string)parameters[0], (int)parameters[1]);
                default:
                    break;
            }
            return null;
        }

        public abstract bool Send(byte[] data);
        public abstract byte[] Receive(int count);
        public abstract bool Connect();
        public abstract void Disconnect();
        public abstract string Address { get; }
        public abstract void Dispose();
        public abstract bool Connected { get; }
    }
}
