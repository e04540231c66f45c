/*
 * Carries the same Modbus RTU framing over a serial port, opened at Speed with 8 data bits, no
 * parity, one stop bit and 3 s timeouts. The port is either given directly or found from a USB
 * device's friendly name through the Windows registry by GetUSBSettingsMC. TryExecute,
 * ScanTermAddr and SearchTerms build frames in the shared _data buffer, write them and read until
 * GetRtuAnswerLength reports a full reply; failures in Connect close the port again.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Melrevio.Base;
using Microsoft.Win32;

namespace Cfg.Modbus
{
    public class ModbusRtuClient : ModbusClient
    {
        #region  .ctors
        protected string PortName;
        protected string ComName;
        /// <summary>
        /// Baud rate, read only when Connect opens the port; GetComPortSpeeds lists the offered
        /// values.
        /// </summary>
        public int Speed = 115200;
        #endregion

        #region Props
        private SerialPort _port;
        public override bool Connected => _port != null && _port.IsOpen;

        #endregion
        #region Const
        private const int Timeout = 3000;
        #endregion

        readonly bool _isUsb;

        public ModbusRtuClient()
        {
            // Leaves ComName and PortName unset.
            _isUsb = true;
            
        }

        public ModbusRtuClient(string address, bool isUsb)
        {
            _isUsb = isUsb;
            // For USB the address is a friendly name and ComName becomes the first COM port with
            // that name, or null when none matches; otherwise the address is the COM name. Address
            // keeps reporting the given name.
            ComName = isUsb ? GetUSBSettingsMC(address).FirstOrDefault() : address;            
            PortName = address;
        }
        public override string  Address => PortName;
        public override ConnectionType ConnectionType => _isUsb ? ConnectionType.ModbusRtuUsb : ConnectionType.ModbusRtuCom ;

        public  override bool Connect(bool scanAddress)
        {
            try
            {                
                _port = new SerialPort(ComName, Speed, Parity.None,8, StopBits.One)
                {
                    ReadTimeout = Timeout,
                    WriteTimeout = Timeout
                };
                _port.Open();
               
                if (!_port.IsOpen)
                    return false;
                if (!scanAddress)
                    return true;
                if (ScanTermAddr())
                {
                    LogMessage($"Address: {Addr}");
                    return true;
                }
                LogMessage("Terminal not found");
                // Closed again so a port with no answering terminal is not left open.
                Close();
                return false;
            }
            catch (Exception e)
            {   
                LogMessage(e.Message);
                Close();
            }
            return false;
        }

        protected override bool TryExecute(ModbusCommands command, int requestSize)
        {
            try
            {
                if (!Connected)
                    throw new Exception("Not connected");
                Buffer.SetByte(_data, 0, Addr);
                Buffer.SetByte(_data, 1, (byte)command);
                Buffer.BlockCopy(_request, 0, _data, 2, requestSize);
                Crc.PutCrc(_data, 2 + requestSize);
                // Both buffers are cleared so stale bytes from an earlier exchange are not read as
                // this reply.
                _port.DiscardInBuffer();
                _port.DiscardOutBuffer();
                _port.Write(_data, 0, 4 + requestSize);
                int dataLength = 0;
                // Same length-driven read loop as the TCP client; SerialPort.Read waits up to
                // Timeout and throws TimeoutException, which the handler below turns into false.
                while (dataLength < GetRtuAnswerLength(dataLength))
                    dataLength += _port.Read(_data, dataLength, GetRtuAnswerLength(dataLength) - dataLength);
                if (_data[0] != Addr)
                    throw new Exception("Modbus wrong address");
                if (_data[1] != (byte)command)
                {
                    // Either of the top two function bits set means a Modbus exception reply; only
                    // this ApplicationException reaches the caller.
                    if ((_data[1] & 0xC0) > 0)
                        throw new ApplicationException($"Modbus function error, errno {_data[2]}");
                    throw new Exception("Modbus wrong command code in response");
                }
                Crc.CheckAndRemoveCRC(_data, dataLength); 
                return true;
            }
            catch (ApplicationException)
            {
                throw;
            }
            catch (Exception e)
            {
                LogMessage($"{e.GetType()} : {e.Message}");
                LogMessage("Status: " + (Connected ? "Connected" : "Disconnected"));
                return false;
            }
        }

        public override bool ScanTermAddr()
        {
            lock (_portLock)
            {
                // Probes addresses 1 to 254, trying a preset Addr first in place of 1, and gives
                // each probe 10 ms for bytes to arrive. The first responder's address byte becomes
                // Addr and both buffers are cleared before returning true.
                byte i = 1;
                Buffer.SetByte(_data, 1, (byte)ModbusCommands.MODBUS_INPUT_IDS);
                try
                {
                    do
                    {
                        byte addr = (Addr > 0 && i == 1) ? Addr : i;
                        LogMessage("ScanTermAddr " + addr);
                        Buffer.SetByte(_data, 0, addr);
                        Crc.PutCrc(_data, 2);
                        _port.Write(_data, 0, 4);
                        Thread.Sleep(10);
                        i++;
                        if (_port.BytesToRead <= 0)
                            continue;
                        int dataLength = 0;
                        while (dataLength < GetRtuAnswerLength(dataLength))
                            dataLength += _port.Read(_data, dataLength, GetRtuAnswerLength(dataLength) - dataLength);
                        Addr = _data[0];
                        Thread.Sleep(100);
                        _port.DiscardOutBuffer();
                        _port.DiscardInBuffer();
                        return true;
                    } while (i < 255);
                }
                catch (Exception e)
                {
                    LogMessage($"{e.GetType()} : {e.Message}");
                }              
                return false;
            }
        }

        public List<TermInfo> SearchTerms()
        {
            var result = new List<TermInfo>();
            lock (_portLock)
            {
                // Probes 0 to 254; addr is incremented before replies are read, but the found
                // address comes from reply byte 0, so it is not shifted. Every frame waiting after
                // 10 ms is read, CRC-checked and parsed; Addr ends at the last terminal found and
                // an error returns the list so far.
                byte addr = 0x00;
                Buffer.SetByte(_data, 1, (byte)ModbusCommands.MODBUS_INPUT_IDS);
                try
                {
                    do
                    {
                        LogMessage("ScanTermAddr " + addr);
                        Buffer.SetByte(_data, 0, addr);
                        Crc.PutCrc(_data, 2);
                        _port.Write(_data, 0, 4);
                        Thread.Sleep(10);
                        addr++;
                        while (_port.BytesToRead > 0)
                        {
                            int dataLength = 0;
                            while (dataLength < GetRtuAnswerLength(dataLength))
                                dataLength += _port.Read(_data, dataLength, GetRtuAnswerLength(dataLength) - dataLength);
                            Addr = _data[0];
                            Crc.CheckAndRemoveCRC(_data, dataLength);
                            var term = ParseTermInfo();
                            term.TermAddr = Addr;
                            LogMessage($"Found term: {Addr}");
                                result.Add(term);
                            
                            Thread.Sleep(50);
                        }
                    } while (addr < 255);
                }
                catch (Exception e)
                {
                    LogMessage($"{e.GetType()} : {e.Message}");
                }

                return result;
            }
        }

        public override void Dispose()
        {
            Close();
        }

        protected void Close()
        {
            // Nothing to do when the port is missing or already closed.
            if (!Connected) return;
            try
            {                
                // Close is only called when the system still lists the port name; a port no longer
                // listed is just dropped. Either way _port ends null, so Connected turns false.
                var correctPortName = SerialPort.GetPortNames().FirstOrDefault(comName => comName.Equals(_port.PortName, StringComparison.InvariantCulture));
                if (correctPortName != null)
                    _port.Close();
                _port = null;
                
            }
            catch (Exception e)
            {
                LogMessage(e.Message);
                _port = null;
            }

        }

        public static IEnumerable<string> GetUSBSettingsMC(string termName = null)
        {
            // Lazy iterator: the registry is read only while the caller enumerates. The COM names
            // are the value data under SerialComm, not the value names.
            var keyCOM = Registry.LocalMachine.OpenSubKey("Hardware\\\\DeviceMap\\\\SerialComm", false);
            // получить список с именами COM портов в системе без привязки к VID PID
            var foundComPorts = new List<string>();
            if (keyCOM != null)
                foundComPorts.AddRange(keyCOM.GetValueNames().Select(name => keyCOM.GetValue(name).ToString()));
            var keyUsb = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USB\VID_04D8&PID_002F", false);
            if (keyUsb == null) yield break;
            var subKeyUsb = keyUsb.GetSubKeyNames();
            // An instance under the device's USB key counts only with a FriendlyName and a Device
            // Parameters subkey whose PortName is among the listed COM ports. Without termName its
            // friendly name is yielded; with termName, the port name of each instance whose
            // friendly name matches exactly.
            foreach (var skUsb in subKeyUsb)
            {
                var keyControlUsb = keyUsb.OpenSubKey(skUsb, false);
                if (keyControlUsb == null) continue;
                var skFriendlyName = keyControlUsb.GetValue("FriendlyName");
                var skDeviceParamUsb = keyControlUsb.OpenSubKey("Device Parameters", false);
                if (skFriendlyName == null || skDeviceParamUsb == null) continue;
                var skPortName = skDeviceParamUsb.GetValue("PortName");
                if (skPortName == null) continue;
                if (!foundComPorts.Contains(skPortName.ToString())) continue;
                if (termName == null)
                    yield return skFriendlyName.ToString();
                else if (termName == skFriendlyName.ToString())
                    yield return skPortName.ToString();
            }
        }

        public static List<int> GetComPortSpeeds()
        {
            // A new list on each call; 115200 matches the default Speed.
            return new List<int>
            {
                110,
                300,
                1200,
                2400,
                4800,
                9600,
                19200,
                38400,
                57600,
                115200,
                230400,
                460800,
                921600
            };
        }
    }
}
