/*
 * Wraps the abstract open, close, read and write operations that derived ports implement, and adds
 * bookkeeping around each one through the explicit IPort and IBasePort implementations. Each
 * wrapped call records its outcome in LastHandleState and raises PortHandleEvent on failures, and
 * on open or close when IsOpen changes. Reads and writes also add to the running byte counters.
 * Derived Read overloads fill ReadData, and IPort.Pop later drains that buffer from the front.
 * Open and close failures and write failures are turned into events and never propagate. Read
 * failures raise an event and are then rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.Gate.Properties;

namespace Melrevio.Gate.DeviceConnection.PhysicalPort
{
    /// <summary>
    /// Абстрактный порт
    /// </summary>
    internal abstract class Port : IPort, Melrevio.UUtils.IBasePort
    {
        /// <summary>
        /// Максимальная длина читаемого буфера
        /// </summary>
        protected const Int32 MaxReadDataLen = 21000;

        /// <summary>
        /// Связанное подключение
        /// </summary>
        public DeviceConnectionObj m_Owner;

        /// <summary>
        /// Количество повторов
        /// </summary>
        protected int repeat;

        /// <summary>
        /// Задержка
        /// </summary>
        protected int timeout;

        /// <summary>
        /// Буфер чтения
        /// </summary>
        protected byte[] buffer = new Byte[MaxReadDataLen];

        /// <summary>
        /// Gates Error events from the IBasePort reads. A non-timeout read failure clears it, so
        /// only the first failure in a row is reported until MayLogMessage is set true again. Write
        /// errors ignore this flag.
        /// </summary>
        protected bool mayLogMessage;

        /// <summary>
        /// Overwritten by every wrapped operation and by the IsOpen setter, so it only ever holds
        /// the most recent outcome.
        /// </summary>
        private PortHandleState m_LastHandleState = PortHandleState.None;

        /// <summary>
        /// Filled by the derived Read overloads and consumed from the front by IPort.Pop.
        /// </summary>
        private List<byte> readData = new List<byte>();

        private List<byte> writeData = new List<byte>();


        /// <summary>
        /// Конструктор
        /// </summary>
        protected Port(PortSettings settings, DeviceConnectionObj owner)
        {
            // Both values go through their properties, which only store them; the settings are not
            // validated or applied here.
            PortSettings = settings;
            Owner = owner;
        }

        /// <summary>
        /// Открытие порта
        /// </summary>
        protected internal abstract void Open();

        /// <summary>
        /// Закрытие порта
        /// </summary>
        protected internal abstract void Close();

        /// <summary>
        /// Чтение всех доступных данных
        /// </summary>
        protected internal abstract int Read();

        /// <summary>
        /// Чтение указанного количества байт
        /// </summary>
        protected internal abstract int Read(int count);

        /// <summary>
        /// Запись данных
        /// </summary>
        protected internal abstract void Write(List<byte> data);

        /// <summary>
        /// Очистка входного буфера
        /// </summary>
        protected internal abstract void DiscardInBuffer();

        /// <summary>
        /// Очистка выходного буфера
        /// </summary>
        protected internal abstract void DiscardOutBuffer();

        /// <summary>
        /// Обработчик события работы порта
        /// </summary>
        public event EventHandler<PortHandleEventArgs> PortHandleEvent;

        /// <summary>
        /// Связанное подключение
        /// </summary>
        public DeviceConnectionObj Owner
        {
            get
            {
                return m_Owner;
            }
            set
            {
                m_Owner = value;
            }
        }

        /// <summary>
        /// Последнее состояние порта
        /// </summary>
        public PortHandleState LastHandleState
        {
            get
            {
                return m_LastHandleState;
            }
            set
            {
                m_LastHandleState = value;
            }
        }

        /// <summary>
        /// Параметры порта
        /// </summary>
        public PortSettings PortSettings { get; set; }

        /// <summary>
        /// Буфер приема
        /// </summary>
        public List<byte> ReadData
        {
            get
            {
                return readData;
            }
            set
            {
                readData = value;
            }
        }

        /// <summary>
        /// Количество байт, прочитанных через порт
        /// </summary>
        public ulong AllBytesReadCount { get; private set; }

        /// <summary>
        /// Количество байт, записанных в порт
        /// </summary>
        public ulong AllBytesWrittenCount { get; private set; }

        /// <summary>
        /// Буфер передачи
        /// </summary>
        public List<byte> WriteData
        {
            get
            {
                return writeData;
            }
            set
            {
                writeData = value;
            }
        }

        /// <summary>
        /// Задержка
        /// </summary>
        public int TimeOut
        {
            get
            {
                return timeout;
            }
            set
            {
                timeout = value;
            }
        }

        /// <summary>
        /// Количество повторов
        /// </summary>
        public int Repeat
        {
            get
            {
                return repeat;
            }
            set
            {
                repeat = value;
            }
        }

        public bool MayLogMessage
        {
            get
            {
                return mayLogMessage;
            }
            set
            {
                mayLogMessage = value;
            }
        }

        /// <summary>
        /// Статус порт (открыт/закрыт)
        /// </summary>
        private bool _isOpen;
        /// <summary>
        /// Derived classes set this after a real open or close succeeds, which is how OpenSuccess
        /// and CloseSuccess events get raised.
        /// </summary>
        public virtual bool IsOpen
        {
            get
            {
                return _isOpen;
            }

            set
            {
                // Assigning the current value again does nothing, so repeated closes or opens
                // raise no duplicate events and leave LastHandleState unchanged.
                if (_isOpen != value)
                {
                    _isOpen = value;
                    if (_isOpen)
                    {
                        LastHandleState = PortHandleState.OpenSuccess;
                        OnPortHandle(new PortHandleEventArgs(PortHandleState.OpenSuccess,
                            String.Format(Resources.Port_IsOpen_SuccOpen)));
                    }
                    else
                    {
                        LastHandleState = PortHandleState.CloseSuccess;
                        OnPortHandle(new PortHandleEventArgs(PortHandleState.CloseSuccess,
                            String.Format(Resources.Port_IsOpen_SuccClose)));
                    }
                }
            }
        }

        /// <summary>
        /// A blocked port is skipped silently, with no state change and no event.
        /// </summary>
        void IPort.Open()
        {
            if (((IPort)this).IsBlocked)
                return;

            DoOpen();
        }

        /// <summary>
        /// Блокирует или устанавливает блокировку от использования порта
        /// </summary>
        /// <remarks>
        /// Данный флаг включается, если после открытия порта возникла фатальная ошибка,
        /// либо при открытии порта произошла ошибка. Поэтому при любой фатальной ошибке
        /// будь любезен блокировать порт перед закрытием, наример, при битом usb: ((SerialPort)this).IsBlocked = true
        /// </remarks>
        bool IPort.IsBlocked { get; set; }

        /// <summary>
        /// Any exception from the derived Close becomes an Error state and event and is not
        /// rethrown. On success the state is set to CloseSuccess even if the port was already
        /// closed, but an event is raised only if the derived Close changed IsOpen.
        /// </summary>
        void IPort.Close()
        {
            try
            {
                Close();
                LastHandleState = PortHandleState.CloseSuccess;
            }
            catch (Exception ex)
            {
                LastHandleState = PortHandleState.Error;
                OnPortHandle(new PortHandleEventArgs(PortHandleState.Error,
                    String.Format(Resources.Port_Close_Err, ex.Message, ex.StackTrace)));
            }
        }

        void IPort.DiscardInBuffer()
        {
            DiscardInBuffer();
        }

        void IPort.DiscardOutBuffer()
        {
            DiscardOutBuffer();
        }

        /// <summary>
        /// Takes up to count bytes from the front of ReadData and removes them. For example, with 5
        /// buffered bytes and count 8, all 5 are returned and the buffer is left empty. The result
        /// is null only when ReadData itself is null. A negative count makes GetRange throw.
        /// </summary>
        List<byte> IPort.Pop(int count)
        {
            List<byte> tmpList = null;
            if (ReadData != null)
            {
                tmpList = ReadData.GetRange(0, Math.Min(count, ReadData.Count));
                ReadData.RemoveRange(0, tmpList.Count);
            }

            return tmpList;
        }

        /// <summary>
        /// Обработка порта при его открытии
        /// </summary>
        private void DoOpen()
        {
            // Open errors are reported only through the OpenError state and event. Callers must
            // check IsOpen or LastHandleState to learn whether the open worked.
            try
            {
                Open();
            }
            catch (Exception ex)
            {
                LastHandleState = PortHandleState.OpenError;
                OnPortHandle(new PortHandleEventArgs(PortHandleState.OpenError,
                    String.Format(Resources.Port_DoOpen_Err, ex.Message, ex.StackTrace)));
            }
        }

        /// <summary>
        /// Событие работы порта
        /// </summary>
        /// <param name="e"></param>
        protected void OnPortHandle(PortHandleEventArgs e)
        {
            // Copying the delegate first keeps an unsubscribe on another thread, between the null
            // check and the call, from causing a null reference.
            var handler = PortHandleEvent;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// On success, the count returned by the derived Read is added to AllBytesReadCount. A
        /// timeout sets the TimeOut state and raises an event before rethrowing. Any other
        /// exception is rethrown with LastHandleState left as it was, and it raises an event only
        /// while mayLogMessage is set.
        /// </summary>
        int Melrevio.UUtils.IBasePort.Read()
        {
            try
            {
                int result = Read();
                LastHandleState = PortHandleState.ReadSuccess;
                AllBytesReadCount += Convert.ToUInt64(result);
                return result;
            }
            catch (System.TimeoutException)
            {
                LastHandleState = PortHandleState.TimeOut;
                OnPortHandle(new PortHandleEventArgs(PortHandleState.TimeOut, Resources.Port_Read_Timeout));
                throw;
            }
            catch (System.Exception)
            {
                if (mayLogMessage)
                {
                    OnPortHandle(new PortHandleEventArgs(PortHandleState.Error, string.Format(Resources.Port_Read_Error)));
                }
                mayLogMessage = false;

                throw;
            }
        }

        /// <summary>
        /// Behaves like the parameterless read, except that a non-timeout failure also calls the
        /// derived Close before reporting. Its event text combines the exception message with the
        /// resource text.
        /// </summary>
        int Melrevio.UUtils.IBasePort.Read(int count)
        {
            try
            {
                var result = Read(count);
                LastHandleState = PortHandleState.ReadSuccess;
                AllBytesReadCount += Convert.ToUInt64(result);
                return result;
            }
            catch (System.TimeoutException)
            {
                LastHandleState = PortHandleState.TimeOut;
                OnPortHandle(new PortHandleEventArgs(PortHandleState.TimeOut, Resources.Port_Read_Timeout));
                throw;
            }
            catch (Exception ex)
            {
                Close();
                if (mayLogMessage)
                    OnPortHandle(new PortHandleEventArgs(PortHandleState.Error, ex.Message + "(" + string.Format(Resources.Port_Read_Error) + ")"));
                mayLogMessage = false;
                throw;
            }
        }

        /// <summary>
        /// Unlike the reads, this never rethrows. A timeout only sets the TimeOut state and raises
        /// an event. Any other error closes the port and always raises an Error event. The counter
        /// grows by data.Count, because the derived Write reports no byte count.
        /// </summary>
        void Melrevio.UUtils.IBasePort.Write(List<byte> data)
        {
            try
            {
                Write(data);
                LastHandleState = PortHandleState.WriteSuccess;
                AllBytesWrittenCount += Convert.ToUInt64(data.Count);
            }
            catch (System.TimeoutException)
            {
                LastHandleState = PortHandleState.TimeOut;
                OnPortHandle(new PortHandleEventArgs(PortHandleState.TimeOut, Resources.Port_Write_Timeout));
            }
            catch (Exception ex)
            {
                Close();
                OnPortHandle(new PortHandleEventArgs(PortHandleState.Error,
                    ex.Message + string.Format(Resources.Port_Write_Error)));
            }
        }

        /// <summary>
        /// Сбрасывает количество байт, прочитанных/записанных через порт
        /// </summary>
        public void ResetStatistic()
        {
            // The counters otherwise only ever grow, so this is the only way to restart the
            // statistics.
            AllBytesWrittenCount = AllBytesReadCount = 0;
        }
    }
}
