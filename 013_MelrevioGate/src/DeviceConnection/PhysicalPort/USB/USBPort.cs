using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using Melrevio.Gate.Properties;
using Microsoft.Win32;

namespace Melrevio.Gate.DeviceConnection.PhysicalPort.USB
{
    internal class USBPort : Port
    {
        private static readonly List<string> OpenedUSBSerialNumbers = new List<string>();
        private const int PortClosedTimeOut = 30000;
        private string _serialNumber;
        private IntPtr _usbHandle;
        private DateTime _lastReadWriteTime;
        private bool ConnectionAborted
        {
            get { return (DateTime.Now - _lastReadWriteTime).TotalMilliseconds > PortClosedTimeOut; }
        }

        private USBWatcher _usbWatcher;

        public new USBSettings PortSettings
        {
            get
            {
                return (USBSettings) base.PortSettings;
            }
            set
            {
                base.PortSettings = value;
            }
        }

        public USBPort(USBSettings portSettings, DeviceConnectionObj owner)
            : base(portSettings, owner)
        {
        }

        protected internal override void Open()
        {
            if (IsOpen)
                return;

            _serialNumber = (string) PortSettings.Name;

            _usbHandle = FTD2XX.FT_W32_CreateFile(_serialNumber,
                Win32.GENERIC_READ | Win32.GENERIC_WRITE,
                0,
                IntPtr.Zero,
                Win32.OPEN_EXISTING,
                Win32.FILE_ATTRIBUTE_NORMAL | Win32.FT_OPEN_BY_SERIAL_NUMBER,
                IntPtr.Zero);

            if (_usbHandle == Win32.INVALID_HANDLE_VALUE)
                return;

            IsOpen = true;
            _lastReadWriteTime = DateTime.Now;
            RegisterOpenedUSBSerialNumber(_serialNumber);
            ApplySettings((uint)PortSettings.Baudrate.Value, 
                8, Parity.None, StopBits.One, (ushort)(int)PortSettings.Timeout);

            _lastReadWriteTime = DateTime.Now;
            _usbWatcher = new USBWatcher((string)PortSettings.DisplayName);
            _usbWatcher.DisconnectDevice += _usbWatcher_DisconnectDevice;
        }

        private void _usbWatcher_DisconnectDevice(object sender, EventArgs e)
        {
            ((IPort)this).Close();
        }

        protected internal override void Close()
        {
            if (_usbWatcher != null)
                _usbWatcher.Dispose();
                
            if (!IsOpen)
                return;

            Purge();
            FTD2XX.FT_W32_CloseHandle(_usbHandle);
            _usbHandle = Win32.INVALID_HANDLE_VALUE;
            IsOpen = false;            
            UnregisterOpenedUSBSerialNumber(_serialNumber);
        }

        protected internal override int Read()
        {
            if (!IsOpen)
                return 0;
            if (ConnectionAborted)
                ((IPort)this).Close();
            ReadData.Clear();
            ReadData.AddRange(ReadPrivate());
            _lastReadWriteTime = DateTime.Now;
            return ReadData.Count;
        }

        protected internal override int Read(int count)
        {
            if (!IsOpen)
                return 0;
            if (ConnectionAborted)
                ((IPort)this).Close();
            ReadData.Clear();
            ReadData.AddRange(ReadPrivate(count));
            _lastReadWriteTime = DateTime.Now;
            return ReadData.Count;
        }

        protected internal override void Write(List<byte> data)
        {
            if (!IsOpen)
                return;
            if (ConnectionAborted)
            {
                ((IPort)this).Close();
                return;
            }
            Int32 countWritten = 0;
            FTD2XX.FT_W32_WriteFile(_usbHandle, data.ToArray(), data.Count, ref countWritten, IntPtr.Zero);
            if (countWritten > 0) _lastReadWriteTime = DateTime.Now; // Connection active if any data sent successfully
        }

        protected internal override void DiscardInBuffer()
        {
            if (!IsOpen)
                return;

            var buff = new Byte[MaxReadDataLen];

            var countRead = 0;
            var commErrors = default(Win32.COMSTAT);
            var thatEnough = false;
            while (!thatEnough)
            {
                if (!IsOpen)
                    return;
                uint dwErrors;
                if (FTD2XX.FT_W32_ClearCommError(_usbHandle, out dwErrors, ref commErrors))
                {
                    var sizeRead = (int) Math.Min((long) commErrors.cbInQue, buff.Length);
                    if (sizeRead != 0)
                    {
                        var res = FTD2XX.FT_W32_ReadFile(_usbHandle,
                            buff,
                            (int) sizeRead,
                            ref countRead,
                            IntPtr.Zero);
                        if (!res)
                        {
                            FTD2XX.FT_W32_ClearCommError(_usbHandle, out dwErrors, ref commErrors);
                        }
                    }
                }

                if (commErrors.cbInQue == 0)
                    thatEnough = true;
                else
                    System.Threading.Thread.Sleep(100);
            }
        }

        protected internal override void DiscardOutBuffer()
        {
            if (!IsOpen)
                return;
            FTD2XX.FT_W32_PurgeComm(_usbHandle, (uint) PurgeFlags.PurgeTxClear);
        }

        public static IEnumerable<string> GetUSBSerialNumbers()
        {
            return OpenedUSBSerialNumbers.Concat(GetUnopenedUSBSerialNumbers());
        }

        private void Purge()
        {
            FTD2XX.FT_W32_PurgeComm(_usbHandle, (uint) PurgeFlags.PurgeRxAbort | (uint) PurgeFlags.PurgeRxClear
                                                                               | (uint) PurgeFlags.PurgeTxAbort |
                                                                               (uint) PurgeFlags.PurgeTxClear);
        }

        private void ApplySettings(uint baudRate, byte byteSize, Parity parity, StopBits stopBit,
                                   ushort timeoutInMilliseconds)
        {
            if (!IsOpen)
                throw new InvalidOperationException("Port is not opened.");

            /* set hardware and software parameters */
            var dcb = default(Win32.Dcb);
            if (!FTD2XX.FT_W32_GetCommState(_usbHandle, ref dcb))
                throw new InvalidOperationException("FT_W32_GetCommState failed.");
            dcb.BaudRate = baudRate;
            dcb.ByteSize = byteSize;
            dcb.Parity = parity;
            dcb.StopBits = stopBit;
            dcb.OutxCtsFlow = false;
            dcb.DtrControl = Win32.DtrControl.Disable;
            dcb.OutxCtsFlow = false;
            dcb.RtsControl = Win32.RtsControl.Disable;
            dcb.Binary = true;
            dcb.CheckParity = true;
            FTD2XX.FT_W32_SetCommState(_usbHandle, ref dcb);
            Purge();
            SetTimeout(timeoutInMilliseconds);
        }

        private void SetTimeout(ushort timeoutInMilliseconds)
        {
            if (!IsOpen)
                throw new InvalidOperationException("Port is not opened.");

            var dcb = default(Win32.Dcb);
            FTD2XX.FT_W32_GetCommState(_usbHandle, ref dcb);

            var timeouts = new Win32.COMMTIMEOUTS
            {
                ReadIntervalTimeout = 1,
                ReadTotalTimeoutMultiplier = 
                dcb.BaudRate != 0 
                ? ((uint)(1000 * timeoutInMilliseconds) / dcb.BaudRate) 
                : (uint)timeoutInMilliseconds,
                ReadTotalTimeoutConstant = timeoutInMilliseconds
            };
            timeouts.WriteTotalTimeoutMultiplier = timeouts.WriteTotalTimeoutConstant = 0;
            FTD2XX.FT_W32_SetCommTimeouts(_usbHandle, ref timeouts);
        }

        private IEnumerable<byte> ReadPrivate(int count)
        {
            var needRead = 0;
            var resultData = new List<byte>();
            var ticktime = DateTime.UtcNow;
            var buff = new Byte[count];
            var countRead = 0;
            var commErrors = default(Win32.COMSTAT);

            while (needRead < count)
            {
                if (!IsOpen)
                {
                    //Порт закрыт из другого потока. Пробрасывать исключение нельзя.
                    break;
                }

                uint dwErrors;
                if (FTD2XX.FT_W32_ClearCommError(_usbHandle, out dwErrors, ref commErrors))
                {
                    //"сколько можно считать".
                    var sizeRead = (int) Math.Min(count - needRead, (int) commErrors.cbInQue);
                    if (sizeRead > 0)
                    {
                        var res = FTD2XX.FT_W32_ReadFile(_usbHandle,
                            buff,
                            sizeRead,
                            ref countRead,
                            IntPtr.Zero);
                        if (!res)
                        {
                            FTD2XX.FT_W32_ClearCommError(_usbHandle, out dwErrors, ref commErrors);
                        }
                        needRead += countRead;
                        resultData.AddRange(buff.Take(countRead).ToArray());
                    }
                }

                if (needRead >= count)
                {
                    break;
                }

                if ((DateTime.UtcNow - ticktime).TotalMilliseconds > TimeOut)
                    throw new TimeoutException(Resources.USBPort_ReadPrivate_Timeout);
            }

            return resultData.ToArray();
        }

        private IEnumerable<byte> ReadPrivate()
        {            
            var needRead = 0;
            var resultData = new List<byte>();
            var ticktime = DateTime.UtcNow;
            var buff = new Byte[MaxReadDataLen];
            var countRead = 0;
            var commErrors = default(Win32.COMSTAT);

            var thatEnough = false;
            do
            {
                if (!IsOpen)
                {
                    //Порт закрыт из другого потока. Пробрасывать исключение нельзя.
                    break;
                }

                uint dwErrors;
                if (FTD2XX.FT_W32_ClearCommError(_usbHandle, out dwErrors, ref commErrors))
                {
                    //сколько можно считать
                    var sizeRead = (int) Math.Min((long) commErrors.cbInQue, buff.Length);
                    if (sizeRead != 0)
                    {
                        var res = FTD2XX.FT_W32_ReadFile(_usbHandle,
                            buff,
                            (int) sizeRead,
                            ref countRead,
                            IntPtr.Zero);
                        if (!res)
                        {
                            FTD2XX.FT_W32_ClearCommError(_usbHandle, out dwErrors, ref commErrors);
                        }
                        needRead += countRead;
                        resultData.AddRange(buff.Take(countRead).ToArray());
                    }
                }

                if ( (commErrors.cbInQue == 0 && resultData.Count > 0)
                   || ((DateTime.UtcNow - ticktime).TotalMilliseconds > TimeOut))
                {
                    thatEnough = true;
                }
            } while (!thatEnough);

            return resultData.ToArray();
        }

        /// <summary>
        /// Список серийных номеров всех подключенных в данный момент USB портов
        /// </summary>
        public static IEnumerable<string> GetUnopenedUSBSerialNumbers()
        {
            var ftStatus = FTD2XX.FT_STATUS.FT_OK;

            var countDevices = 0;

            ftStatus = FTD2XX.FT_ListDevices(ref countDevices, null, Win32.FT_LIST_NUMBER_ONLY);

            if (ftStatus != FTD2XX.FT_STATUS.FT_OK)
                yield break;

            var ftDevicesInfo = new System.Text.StringBuilder(64);
            
            for (var indexDevice = 0; indexDevice < countDevices; ++indexDevice)
            {
                ftStatus = FTD2XX.FT_ListDevices(indexDevice, ftDevicesInfo,
                    Win32.FT_LIST_BY_INDEX | Win32.FT_OPEN_BY_SERIAL_NUMBER);

                if (ftStatus == FTD2XX.FT_STATUS.FT_OK)
                {
                    yield return ftDevicesInfo.ToString(); //Serial Number
                }
            }
        }

        private static void RegisterOpenedUSBSerialNumber(string usbSerialNumber)
        {
            lock (OpenedUSBSerialNumbers)
            {
                if (!OpenedUSBSerialNumbers.Contains(usbSerialNumber))
                {
                    OpenedUSBSerialNumbers.Add(usbSerialNumber);
                }
            }
        }

        private static void UnregisterOpenedUSBSerialNumber(string usbSerialNumber)
        {
            lock (OpenedUSBSerialNumbers)
            {
                OpenedUSBSerialNumbers.Remove(usbSerialNumber);
            }
        }

        #region Microchip

        public static IEnumerable<USBSettings> GetUSBSettingsMC()
        {
            var keyCOM = Registry.LocalMachine.OpenSubKey("Hardware\\DeviceMap\\SerialComm");
            #if LINUX || __MonoCS__ || MONO 
            #else
            string[] namesCOM = { };
            if (keyCOM != null)
                namesCOM = keyCOM.GetValueNames().Select(name => keyCOM.GetValue(name).ToString()).ToArray();
            #endif

            var keyUSB = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum\\USB\\VID_04D8&PID_002F");
            if (keyUSB == null) 
                yield break;

            string[] usbNames = keyUSB.GetSubKeyNames();
            foreach (string usbName in usbNames)
            {
                var result = new USBSettings();
                var deviceKey = keyUSB.OpenSubKey(usbName);
                if (deviceKey == null)
                    continue;
                object friendlyName = deviceKey.GetValue("FriendlyName");
                var paramsKey = deviceKey.OpenSubKey("Device Parameters");
                if (friendlyName == null || paramsKey == null)
                    continue;
                object portName = paramsKey.GetValue("PortName");
                if (portName == null)
                    continue;

                result.DisplayName.Value = friendlyName.ToString();
                result.Type.Value = USBPortType.MicroChip;
                result.Name.Value = result.DisplayName.Value;
                result.ComName.Value = portName.ToString();

                #if LINUX || __MonoCS__ || MONO 
                #else
                if (!namesCOM.Contains(result.ComName.Value))
                    continue;
                #endif

                yield return result;
            }
        }

        #endregion Microchip

        public static List<USBSettings> GetUSBSettingsList()
        {
            var result = GetUSBSerialNumbers()
                .Select(usbname => new USBSettings
                {
                    Name = { Value = usbname },
                    Type = { Value = USBPortType.FTDI },
                    DisplayName = { Value = usbname },
                }).ToList();

            result.AddRange(GetUSBSettingsMC());
            return result;
        }
    }
}
