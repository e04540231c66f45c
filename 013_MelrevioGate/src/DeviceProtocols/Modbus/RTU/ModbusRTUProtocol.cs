/*
 * Frames Modbus RTU requests and reassembles replies over a Port. SendCommand appends a checksum
 * high byte first, discards the port buffers, writes the frame and keeps it in _lastSendCommand.
 * ReceiveResponse fills the shared _responseBuffer, uses that frame to skip bytes that cannot
 * start the matching reply, turns exception replies into exceptions, and reads until
 * getAnswerLength bytes are present. The receive overrides then cut the payload and the next two
 * bytes out of the buffer, remove the frame, compare the two with IsEqual and map failures to
 * Message values and counters, so each receive must follow a send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.Common;
using Melrevio.Gate.DeviceConnection.PhysicalPort;
using Melrevio.Gate.DeviceConnection.PhysicalPort.Ethernet;
using Melrevio.Gate.Properties;

namespace Melrevio.Gate.DeviceProtocols.Modbus.RTU
{
    /// <summary>
    ///     Класс.. поддержка протокола Modbus RTU.
    /// </summary>
    internal class ModbusRTUProtocol : ModbusDeviceProtocol
    {
        #region Members

        protected const int BufferSize = 1024;
        protected const int UnitMinSize = 5;
        protected const int CRCSize = 2;
        /// <summary>
        /// High bit of the function byte: a reply to function 0x03 with this bit set arrives as
        /// 0x83, an exception reply.
        /// </summary>
        protected const int CommandErrorFlag = 0x80;

        #endregion

        #region Constructors

        /// <summary>
        /// Caps a request payload at 250 bytes and a frame at 256, and hooks port events so that a
        /// port timeout is reported through Message.
        /// </summary>
        public ModbusRTUProtocol(Port port)
            : base(port)
        {
            MaxSendByteCommand = 250;
            MaxPacketSize = 256;

            port.PortHandleEvent += port_PortHandleEvent;
        }

        private void port_PortHandleEvent(object sender, PortHandleEventArgs e)
        {
            PortHandleState state = e.State;

            if (state != PortHandleState.TimeOut) return;
            Message = ProtocolMsg.CommandTimeout;
        }

        #endregion

        #region Functions

        /// <summary>
        /// Leaves one reply at the front of _responseBuffer and returns its first three bytes in
        /// output. Timeouts and ModbusFunctionException empty the buffer before being rethrown;
        /// CrcException and ModbusException from exception replies pass through.
        /// </summary>
        protected void ReceiveResponse(out byte[] output)
        {
            output = null;
            Message = ProtocolMsg.None;

            var packetResponse = true;
            try
            {
                PortObj.MayLogMessage = true;

                while (packetResponse)
                {
                    // A closed port ends the loop with output still null.
                    if (!(packetResponse = PortObj.IsOpen))
                    {
                        break;
                    }

                    // Counted on each loop pass, before it is known whether the read succeeds.
                    AllPacketsReceivedCount++;
                    var captureTimeSpan = DateTime.UtcNow;
                    try
                    {
                        PortObj.Read();
                    }
                    finally
                    {
                        AllPacketsReceivingTime += DateTime.UtcNow - captureTimeSpan;
                    }

                    _responseBuffer.AddRange(PortObj.ReadData.ToArray());


                    // Top up to five bytes: with 2 bytes buffered, Read(3) is requested.
                    if (_responseBuffer.Count < UnitMinSize)
                    {
                        PortObj.Read(UnitMinSize - _responseBuffer.Count);
                        _responseBuffer.AddRange(PortObj.ReadData);
                    }

                    normalizePacket();

                    // Если буфер принятых данных невозможно обработать
                     if (_responseBuffer.Count < UnitMinSize - 2)
                    {
                        // Fewer than three aligned bytes cannot hold a header, so they are
                        // discarded and a fresh read starts.
                        _responseBuffer.Clear(); 
                        continue;
                    }

                    // Address, function and the third byte, which the byte-count path reads as the
                    // payload length and the error path as the exception code.
                    output = new byte[3];
                    _responseBuffer.CopyTo(0, output, 0, 3);

// ОБРАБОТКА ОТВЕТА ПРИ ОШИБКЕ 

                    if ((_responseBuffer[1] & CommandErrorFlag) == CommandErrorFlag)
                    {
                        // Exception reply: its checksum bytes sit at indexes 3 and 4, so five
                        // bytes must be buffered. The frame is removed before the check, leaving
                        // the buffer at the next reply whichever exception follows.
                        _responseBuffer.CopyTo(3, CRC, 0, 2);

                        removeFirstPacket();

                        // Проверяем чексум если буферы не равны бросаем исключение
                        if (!output.IsEqual(CRC))
                        {
                            throw new CrcException();
                        }

                        throw new ModbusException(String.Format(Resources.ModbusRTUProtocol_ReceiveResponse_FuncExecError, output[2]), output[2]);
                    }

                    // Если связь с терейдом, расчет CRC вычисляется от всего входного базфера
                    if (PortObj is ModbusTCPPort)
                    {
                        // A short reply on a ModbusTCPPort is completed differently: the missing
                        // bytes are read, the last two buffered bytes are dropped, and a checksum
                        // computed here over the buffer is appended high byte first. A reply that
                        // is already full length is left as is.
                        var length = getAnswerLength();
                        if (_responseBuffer.Count < length)
                        {
                            PortObj.Read(length - _responseBuffer.Count);
                            _responseBuffer = _responseBuffer.Take(_responseBuffer.Count - 2).ToList();
                            _responseBuffer.AddRange(PortObj.ReadData);

                            ushort crc = CrcHelper.crc16(_responseBuffer);
                            _responseBuffer.Add((byte)(crc >> 8));
                            _responseBuffer.Add((byte)(crc & 0xff));
                        }
                    }
                    else
                    {
                        // Serial path: read the shortfall until the buffer reaches
                        // getAnswerLength, which is evaluated again after every read on the grown
                        // buffer.
                        for (int length = getAnswerLength(); _responseBuffer.Count < length; length = getAnswerLength())
                        {
                            PortObj.Read(length - _responseBuffer.Count);
                            _responseBuffer.AddRange(PortObj.ReadData);
                        }
                    }

                    packetResponse = false;
                }
            }
            catch (TimeoutException)
            {
                // Emptying the buffer keeps partial or late bytes from being parsed as the next
                // reply.
                _responseBuffer.Clear();
                throw;
            }
            catch (ProtocolTimeoutException)
            {
                _responseBuffer.Clear();
                throw;
            }
            catch (ModbusFunctionException)
            {
                _responseBuffer.Clear();
                throw;
            }
        }

        /// <summary>
        /// Aligns the buffer on a reply to _lastSendCommand and stops once fewer than two bytes
        /// remain. Example: sent 01 03, buffer FF 01 83: FF is dropped as a wrong address, then 01
        /// 83 is kept as the exception form of 03. A right address with a foreign function loses
        /// both bytes.
        /// </summary>
        private void normalizePacket()
        {
            while (_responseBuffer.Count >= 2)
            {
                if (_responseBuffer[0] != _lastSendCommand[0])
                {
                    _responseBuffer.RemoveAt(0);
                    continue;
                }

                if (_responseBuffer[1] != _lastSendCommand[1] && _responseBuffer[1] != (_lastSendCommand[1] | CommandErrorFlag))
                {
                    _responseBuffer.RemoveRange(0, 2);
                    continue;
                }

                // For function 0x43 the third byte must also echo the request; a mismatch drops
                // three bytes and ends the scan without rechecking.
                if (_responseBuffer[1] == 0x43) // только для 67 ф-ции
                {
                    if (_responseBuffer.Count > 2 && _responseBuffer[2] != _lastSendCommand[2]) _responseBuffer.RemoveRange(0, 3);
                }

                break;
            }
        }

        /// <summary>
        /// Removes exactly one reply of getAnswerLength bytes and keeps any bytes after it; a
        /// shorter buffer raises ModbusFunctionException instead.
        /// </summary>
        protected void removeFirstPacket()
        {
            if (_responseBuffer.Count < getAnswerLength()) throw new ModbusFunctionException();
            _responseBuffer.RemoveRange(0, getAnswerLength());
        }

        /// <summary>
        /// The payload size comes from the third byte N: for N = 4, 7 bytes go to output and
        /// indexes 7 and 8 go to CRC. Only ModbusException is rethrown, which also skips the
        /// connection-test notification.
        /// </summary>
        protected override void ReceiveResponseWithByteCountInResponse(byte slaveAddress, out byte[] output)
        {
            var exceptionIsTimeOut = false;

            output = null;
            Message = ProtocolMsg.None;

            try
            {
                ReceiveResponse(out output);

                byte answreLength = output[2];

                var buffer = new byte[3 + answreLength];

                _responseBuffer.CopyTo(0, buffer, 0, 3 + answreLength);

                output = buffer;

                _responseBuffer.CopyTo(3 + answreLength, CRC, 0, 2);

                removeFirstPacket();
                
                // Проверяем чексум если буферы не равны бросаем исключение
                if (!buffer.IsEqual(CRC))
                {
                    throw new CrcException();
                }
                Message = ProtocolMsg.CommandExecuted;
            }
            catch (TimeoutException)
            {
                Message = ProtocolMsg.CommandTimeout;
                AllPacketsWithTimeoutErrorCount++;

                exceptionIsTimeOut = true;
            }
            catch (ProtocolTimeoutException)
            {
                Message = ProtocolMsg.CommandTimeout;
                AllPacketsWithTimeoutErrorCount++;

                exceptionIsTimeOut = true;
            }
            catch (CrcException)
            {
                // On a checksum mismatch callers get null rather than the payload.
                output = null;
                Message = ProtocolMsg.CommandCrcError;
                AllPacketsWithCRCErrorCount++;
            }
            catch (Exception ex)
            {
                // This also catches the NullReferenceException from output[2] when ReceiveResponse
                // returned because the port was closed.
                Gate.Log.Error(Resources.ModbusRTUProtocol_ReceiveResponseWithByteCountInResponse_Error + " trace: " + ex.StackTrace + " " + ex.Message);
                Message = ProtocolMsg.CommandError;

                if (ex is ModbusException) throw; // ошибки модбас пробрасываем наверх
            }

            // Runs after success, timeout, checksum and other swallowed errors; the timeout flag
            // is set only by the two timeout catches.
            if (ConnectionTestFlag) OnConnectionTestTerminalHandler(slaveAddress, exceptionIsTimeOut);
        }


        /// <summary>
        /// The caller gives the payload length without the checksum. Every exception is swallowed
        /// into Message, and no connection-test event is raised.
        /// </summary>
        protected override void ReceiveResponseWithKnownByteCount(int byteCount, out byte[] output)
        {
            output = null;
            Message = ProtocolMsg.None;

            try
            {
                ReceiveResponse(out output);


                var buffer = new byte[byteCount];

                _responseBuffer.CopyTo(0, buffer, 0, byteCount);
                output = buffer;
              
                _responseBuffer.CopyTo(byteCount, CRC, 0, 2);

                removeFirstPacket();

                // Проверяем чексум если буферы не равны бросаем исключение
                if (!buffer.IsEqual(CRC))
                {
                    throw new CrcException();
                }
                Message = ProtocolMsg.CommandExecuted;
            }
            catch (TimeoutException)
            {
                Message = ProtocolMsg.CommandTimeout;
                AllPacketsWithTimeoutErrorCount++;
            }
            catch (ProtocolTimeoutException)
            {
                Message = ProtocolMsg.CommandTimeout;
                AllPacketsWithTimeoutErrorCount++;
            }
            catch (CrcException)
            {
                output = null;
                Message = ProtocolMsg.CommandCrcError;
                AllPacketsWithCRCErrorCount++;
            }
            catch (Exception ex)
            {
                Gate.Log.Error(Resources.ModbusRTUProtocol_ReceiveResponseWithKnownByteCount_Error + " trace: " + ex.StackTrace + " " + ex.Message);
                Message = ProtocolMsg.CommandError;
            }
        }

        /// <summary>
        ///     Отправка команды не предназначенной для вызова
        ///     извне, используется лишь для выполнения модбас команд
        /// </summary>
        /// <param name="input"></param>
        public override void SendCommand(byte[] input)
        {
            // Counted before writing, so failed sends are included.
            AllPacketsSentCount++;
            Message = ProtocolMsg.None;

            try
            {
                var inputSize = input.Length;
                // Example: a 6-byte request becomes 8 bytes, with crc >> 8 at index 6 and crc &
                // 0xff at index 7.
                var buffer = new byte[inputSize + 2];
                var uCrc16 = CrcHelper.crc16(input);

                System.Array.Copy(input, buffer, inputSize);
                buffer[inputSize] = (byte) (uCrc16 >> 8);
                buffer[inputSize + 1] = (byte) (uCrc16 & 0xff);

                // normalizePacket matches the reply's address, function and, for 0x43, third byte
                // against this frame.
                _lastSendCommand = buffer;


                // Discarded before writing so that bytes left from an earlier exchange are not
                // read as this reply.
                PortObj.DiscardInBuffer();
                PortObj.DiscardOutBuffer();
                PortObj.Write(buffer.ToList());

                Message = ProtocolMsg.CommandExecuted;
            }
            catch (ProtocolTimeoutException)
            {
                // No exception escapes; callers learn of a failure only from Message.
                Message = ProtocolMsg.CommandTimeout;
            }
            catch (Exception ex)
            {
                Gate.Log.ErrorException(Resources.ModbusRTUProtocol_SendCommand_Error, ex);
                Message = ProtocolMsg.CommandError;
            }
        }

        #endregion
    }
}
