using System;
using Melrevio.Gate.DeviceConnection.PhysicalPort;

namespace Melrevio.Gate.DeviceProtocols.IEC103
{
    /// <summary>
    /// Поддержка протокола.
    /// </summary>
    internal class IEC103DeviceProtocol : IDeviceProtocol
    {
        #region Events

        public event ConnectionTestTerminalHandler ConnectionTestTerminalHandler;

        #endregion

        #region Constructors


        public IEC103DeviceProtocol(IPort port)
        {
            PortObj = port;

            AllPacketsReceivingTime = new TimeSpan(0);
        }

        #endregion

        #region Implementation of IDeviceProtocol

        /// <summary>
        /// Ссылка на объект порт.
        /// </summary>
        public IPort PortObj { get; set; }


        /// <summary>
        /// Максимальное количество байтового сообщения.
        /// </summary>
        public int MaxSendByteCommand { get { return int.MaxValue; } set { } }

        /// <summary>
        /// Максимальный размер пакета.
        /// </summary>
        public int MaxPacketSize { get { return int.MaxValue; } set { } }

        /// <summary>
        /// Сообщения о результате при выполнении последней операции.
        /// </summary>
        public ProtocolMsg Message { get; set; }

        /// <summary>
        /// Количество принятых пакетов.
        /// </summary>
        public ulong AllPacketsReceivedCount { get; protected set; }

        /// <summary>
        /// Количество переданных пакетов.
        /// </summary>
        public ulong AllPacketsSentCount { get; protected set; }

        /// <summary>
        /// Количество пакетов с ошибочной контрольной суммой.
        /// </summary>
        public ulong AllPacketsWithCRCErrorCount { get; protected set; }

        /// <summary>
        /// Количество пакетов с ошибки таймаута.
        /// </summary>
        public ulong AllPacketsWithTimeoutErrorCount { get; protected set; }

        /// <summary>
        /// Метод тестирования.
        /// </summary>
        public bool ConnectionTestFlag { get; set; }

        /// <summary>
        /// Количество принятых байт.
        /// </summary>
        public ulong AllBytesReadCount { get { return PortObj.AllBytesReadCount; } }

        /// <summary>
        /// Количество переданных байт.
        /// </summary>
        public ulong AllBytesWrittenCount { get { return PortObj.AllBytesWrittenCount; } }

        /// <summary>
        /// Время, потраченное на прием пакета.
        /// </summary>
        public TimeSpan AllPacketsReceivingTime { get; protected set; }

        /// <summary>
        /// Отправка команды не предназначенной для вызова
        /// извне, используется лишь для выполнения модбас команд.
        /// </summary>
        /// <param name="input">Входной буфер.</param>
        public void SendCommand(byte[] input)
        {

        }

        public void ResetStatistic()
        {

        }

        #endregion
    }
}
