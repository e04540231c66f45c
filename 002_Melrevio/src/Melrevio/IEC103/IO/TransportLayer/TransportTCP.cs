using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using NLog;

namespace Melrevio.IEC103.IO.TransportLayer
{

    /// <summary>
    /// Обеспечивает транспортные функции TCP для классов IOHandler и прозрачен для приема сообщений.
    /// </summary>
    public class TransportTCP : ITransport, IDisposable
    {
        readonly Logger _log = LogManager.GetCurrentClassLogger();

        private readonly string _localAdr;
        private readonly int _localPort;
        private readonly string _remoteAdr;
        private readonly int _remotePort;
        private readonly int timeout;
        private int _faultCount;
        private int _maxFaultCount = 5;
        private IPEndPoint localEndPoint;
        private IPEndPoint remoteEndPoint;

        private Socket socket;

        /// <summary>
        /// Конструктор TransportTCP со всеми параметрами
        /// </summary>
        /// <param name="localIPAddress">Локальный IP</param>
        /// <param name="localIPPort"> Локальный порт</param>
        /// <param name="remoteIPAddress">IP удаленного устройства</param>
        /// <param name="remoteIPPort">Порт удаленного устройства</param>        
        /// <param name="timeout">Таймаут</param>        
        public TransportTCP(string localIPAddress, int localIPPort, string remoteIPAddress, int remoteIPPort, int timeout)
        {
            _localAdr = localIPAddress;
            _remoteAdr = remoteIPAddress;
            _localPort = localIPPort;
            _remotePort = remoteIPPort;
            // A malformed or null address throws here, out of the constructor.
            localEndPoint = new IPEndPoint(IPAddress.Parse(_localAdr), _localPort);
            remoteEndPoint = new IPEndPoint(IPAddress.Parse(_remoteAdr), _remotePort);

            this.timeout = timeout;
            // The constructor does not fail when the device is unreachable. The object is created
            // unconnected, and the first Read or Write retries.
            ConnectToServer();
        }

        #region ITransport Members

        /// <summary>
        /// Чтение из транспортного интерфейса. Чтение из буфера следующих результатов операции:
        /// < 0 - чтение неудачное или есть потеря связи
        /// = 0 - нет данных для чтения или данные еще не получены
        /// > 0 - количество прочитанных байт
        /// Если при операции чтения требуются все запрошенные данные, то данная функция должна проделывать 
        /// множественные операции чтения до получения всех требуемых данных и возвращать 0, пока все данные не получены.
        /// </summary>
        /// <remarks>Если был установлен свойства <see cref="IHandler.WaitForAll"/> класса <see cref="IOHandler"/> 
        /// в false, то данная функция при чтении будет возвращать следующее:
        /// < 0 - чтение неудачное или есть потеря связи
        /// = 0 - нет данных для чтения или данные еще не получены
        /// > 0 - количество прочитанных байт
        /// иначе будет возвращать число в диапазоне от -1 до +Х , количество запрошенных символов
        /// и сигнализирует классу <see cref="IOHandler"/> ,что чтение закончено</remarks>
        /// <param name="buffer">Буфер в который записывается прочитанный поток байт</param>
        /// <returns></returns>
        public int Read(byte[] buffer)
        {
            try
            {
                // This is set on every call because the receive timeout only takes effect in
                // blocking mode.
                socket.Blocking = true;
                int readed = socket.Receive(buffer);
                // A receive of 0 bytes into a non-empty buffer means the remote side closed the
                // connection, so it is rebuilt like any other error.
                if (readed == 0 && buffer.Length > 0)
                {
                    ConnectToServer();
                    return -1;
                }
                // Any other successful receive restores the full fault count.
                _faultCount = _maxFaultCount;
                return readed;
            }
            catch (Exception ex)
            {
                // 10060 (WSAETIMEDOUT) is what Receive throws when ReceiveTimeout elapses, and
                // 10035 (WSAEWOULDBLOCK) means no data on a non-blocking socket. Both count as "no
                // data yet": the method returns 0 and keeps the socket. Any other error rebuilds
                // the connection and returns -1, even when the reconnect succeeds.
                if ((ex is SocketException) && ((ex as SocketException).ErrorCode == 10060 ||
                                                (ex as SocketException).ErrorCode == 10035))
                {
                    return 0;
                }
                else
                {
                    ConnectToServer();
                    return -1;
                }
            }
        }

        /// <summary>
        /// Чтение из транспортного интерфейса. Чтение из буфера следующих результатов операции:
        /// < 0 - чтение неудачное или есть потеря связи
        /// = 0 - нет данных для чтения или данные еще не получены
        /// > 0 - количество прочитанных байт
        /// Если при операции чтения требуются все запрошенные данные, то данная функция должна проделывать 
        /// множественные операции чтения до получения всех требуемых данных и возвращать 0, пока все данные не получены.
        /// </summary>
        /// <remarks>Если был установлен свойства <see cref="IHandler.WaitForAll"/> класса <see cref="IOHandler"/> 
        /// в false, то данная функция при чтении будет возвращать следующее:
        /// < 0 - чтение неудачное или есть потеря связи
        /// = 0 - нет данных для чтения или данные еще не получены
        /// > 0 - количество прочитанных байт
        /// иначе будет возвращать число в диапазоне от -1 до +Х , количество запрошенных символов
        /// и сигнализирует классу <see cref="IOHandler"/> ,что чтение закончено</remarks>
        /// <param name="buffer">Буфер в который записывается прочитанный поток байт</param>
        /// <param name="offset">Смещение для чтения</param>
        /// <param name="count">Количество байтов, которые необходимо прочитать</param>
        /// <returns></returns>
        public int Read(byte[] buffer, int offset, int count)
        {
            try
            {
                socket.Blocking = true;
                int readed = socket.Receive(buffer, offset, count, SocketFlags.None);
                if (readed == 0 && count > 0)
                    return ConnectToServer() ? 0 : -1;
                _faultCount = _maxFaultCount;
                return readed;
            }
            catch (Exception ex)
            {
                // Unlike Read(byte[]), a receive timeout (10060) is handled here like any other
                // error. The connection is rebuilt, and the result is 0 if reconnecting worked and
                // -1 if not. Only 10035 leaves the socket as it is.
                if (((SocketException)ex).ErrorCode != 10035)
                {
                    return ConnectToServer() ? 0 : -1;
                }
                else return 0;
            }
        }

        /// <summary>
        /// Запись через транспортный интерфейс. Запись в буфер возвращает следующие результаты операции:
        /// <0 - запись неудачная или есть потеря связи
        /// =0 - нет места в буфере для записи
        /// >0 - количество записанных байтов
        /// </summary>
        /// <param name="buffer">Записываемый в порт поток байт</param>
        /// <returns></returns>
        public int Write(byte[] buffer)
        {
            try
            {
                socket.Blocking = true;
                int written = socket.Send(buffer);
                return written;
            }
            catch
            {
                // Any write error rebuilds the connection. A result of 0 means it reconnected but
                // no bytes were reported written. A result of -1 means the device is still
                // unreachable.
                return ConnectToServer() ? 0 : -1;
            }
        }

        /// <summary>
        /// Запись через транспортный интерфейс. Запись в буфер возвращает следующие результаты операции:
        /// <0 - запись неудачная или есть потеря связи
        /// =0 - нет места в буфере для записи
        /// >0 - количество записанных байтов
        /// </summary>
        /// <param name="buffer">Записываемый в порт поток байт</param>
        /// <param name="offset">Смещение для записи</param>
        /// <param name="count">Количество байтов, которые необходимо записать</param>
        /// <returns></returns>
        public int Write(byte[] buffer, int offset, int count)
        {
            try
            {
                socket.Blocking = true;
                int written = socket.Send(buffer, offset, count, SocketFlags.None);
                return written;
            }
            catch (Exception ex)
            {
                // Reconnects when the exception is not a SocketException, or when its code is
                // 10057 (WSAENOTCONN) or 10053 (WSAECONNABORTED). Any other socket error returns 0
                // and keeps the current socket.
                if (!((ex is SocketException) && (ex as SocketException).ErrorCode != 10057) ||
                    (ex as SocketException).ErrorCode == 10053)
                {
                    return ConnectToServer() ? 0 : -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Чтение из транспортного интерфейса.
        /// </summary>
        /// <remarks>Асинхронная операция</remarks>
        /// <param name="buffer">Буфер в который записывается прочитанный поток байт</param>
        /// <param name="offset">Смещение для чтения</param>
        /// <param name="count">Количество байтов, которые необходимо прочитать</param>
        /// <param name="callback">Обратный вызов</param>
        /// <param name="state">Объект состояния пользователя.</param>
        /// <returns></returns>
        public IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            // The asynchronous methods never reconnect. Socket errors reach the caller through
            // EndRead and EndWrite.
            return socket.BeginReceive(buffer, offset, count, SocketFlags.None, callback, state);
        }

        /// <summary>
        /// Завершение асинхронного чтения из транспортного интерфейса.
        /// Возвращает количество прочитанных байтов.
        /// </summary>
        /// <param name="asyncResult">Асинхронная операция, которая должна завершиться</param>
        /// <returns></returns>
        public int EndRead(IAsyncResult asyncResult)
        {
            // EndReceive is called on the current socket. So no reconnect may run between
            // BeginRead and EndRead, or the result no longer matches this socket.
            return socket.EndReceive(asyncResult);
        }

        /// <summary>
        /// Запись через транспортный интерфейс. Запись в буфер возвращает следующие результаты операции:
        /// <0 - запись неудачная или есть потеря связи
        /// =0 - нет места в буфере для записи
        /// >0 - количество записанных байтов
        /// </summary>
        /// <remarks>Асинхронная операция</remarks>
        /// <param name="buffer">Записываемый в порт поток байт</param>
        /// <param name="offset">Смещение для записи</param>
        /// <param name="count">Количество байтов, которые необходимо записать</param>
        /// <param name="callback">Обратный вызов</param>
        /// <param name="state">Объект состояния пользователя.</param>
        /// <returns></returns>
        public IAsyncResult BeginWrite(byte[] buffer, int offset, int count, AsyncCallback callback, object state)
        {
            return socket.BeginSend(buffer, offset, count, SocketFlags.None, callback, state);
        }

        /// <summary>
        /// Запись через транспортный интерфейс. Запись в буфер возвращает следующие результаты операции:
        /// <0 - запись неудачная или есть потеря связи
        /// =0 - нет места в буфере для записи
        /// >0 - количество записанных байтов
        /// </summary>
        /// <param name="asyncResult">Асинхронная операция, которая должна завершиться</param>
        /// <returns></returns>
        public int EndWrite(IAsyncResult asyncResult)
        {
            // The same rule applies as for EndRead: the socket must not be replaced between
            // BeginWrite and EndWrite.
            return socket.EndSend(asyncResult);
        }

        /// <summary>
        /// Настройка параметров транспортного порта
        /// </summary>
        /// <param name="param"></param>
        public void SetParameters(IDictionary param)
        {
        }

        public bool Shared
        {
            get { return false; }
        }

        /// <summary>
        /// Уничтожение объекта порта и высвобождение использованных ресурсов
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Errors on close are only logged, so Dispose never throws.
                socket.Close();
            }
            catch (Exception ex)
            {
                _log.Info(ex.Message);
            }
        }

        /// <summary>
        /// Возникает  при успешном подключении транспортного связного порта к удаленному устройству.
        /// </summary>
        /// <remarks>Пользователь может настроить свой транспортный порт и сказать классу об 
        /// успешно выполненном соединении генерируя данное событие</remarks>
        public event ConnectDisconnect OnConnect;

        /// <summary>
        /// Возникает  при НЕуспешном подключении транспортного связного порта к удаленному устройству.
        /// </summary>
        /// <remarks>Пользователь может настроить свой транспортный порт и сказать классу о проблемах соединения
        /// при использовании устройства генерирую данное событие</remarks>
        public event ConnectDisconnect OnDisconnect;

        #endregion

        /// <summary>
        /// Сброс на ноль счетчика для входных байтов в порту
        /// </summary>
        /// <remarks>Используется классом IOHadnler для устранения лишних байтов, на случай, если IHandler
        /// обнаружит ошибку при разборе пакетов</remarks>
        public void DiscardInBuffer()
        {
        }

        /// <summary>
        /// Сброс на ноль счетчика для выходных байтов в порту
        /// </summary>
        /// <remarks>Используется классом IOHadnler для устранения лишних байтов, на случай, если IHandler
        /// обнаружит ошибку при разборе пакетов</remarks>
        public void DiscardOutBuffer()
        {
        }

        /// <summary>
        /// Подключение к удаленному серверу
        /// </summary>
        private bool ConnectToServer()
        {
            bool res = false;
            // _faultCount drops by one per attempt and stops at 0. A successful connect or receive
            // sets it back to _maxFaultCount. For example, three failed attempts in a row after a
            // success leave it at 2.
            if (_faultCount > 0)
                _faultCount--;

            try
            {
                try
                {
                    // The old socket is closed before the same local endpoint is bound again. A
                    // Close error is only logged.
                    if (socket!=null)
                    socket.Close();
                }
                catch (Exception ex)
                {
                    _log.Info(ex.Message);
                }
                localEndPoint = new IPEndPoint(IPAddress.Parse(_localAdr), _localPort);
                remoteEndPoint = new IPEndPoint(IPAddress.Parse(_remoteAdr), _remotePort);
                // A new socket is made on every attempt, because a closed Socket object cannot be
                // opened again.
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // The timeout is in milliseconds, and 0 or -1 means wait forever. It applies only
                // to blocking Send and Receive, not to Connect or the Begin/End methods.
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, timeout);
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, timeout);
                // With lingering off, Close returns at once instead of waiting for unsent data.
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, true);
                try
                {
                    // If the fixed local endpoint cannot be bound, the error is only logged.
                    // Connect then lets the system choose the local port.
                    socket.Bind(localEndPoint);
                }
                catch (Exception ex)
                {
                    _log.Info(ex.Message);
                }
                try
                {
                    // Connect blocks until it succeeds or fails. On failure the method returns
                    // false and leaves an unconnected socket in place, so the next Read or Write
                    // fails and tries again.
                    socket.Connect(remoteEndPoint);
                    res = true;
                    _faultCount = _maxFaultCount;
                }
                catch (Exception ex)
                {
                    _log.Info(ex.Message);
                }
            }
            catch (Exception ex)
            {
                _log.Info(ex.Message);
            }
            return res;
        }
    }
}
