/*
 * Provides the shared Modbus request layer that port-specific protocols build on. The public read
 * and write methods pack big-endian address, count and value bytes, send them through the virtual
 * SendCommand, call one of two abstract receive methods, and then log failures. Success is judged
 * after the receive step only by the Message property: any value other than CommandExecuted makes
 * the reads return null and PresetMultipleRegs return 0. Packet counters live here, while byte
 * counts come from the port object. getAnswerLength lets a derived receiver work out a frame's
 * full length from its first bytes in _responseBuffer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.Common.Properties;
using Syrotec.AltFXtension;

namespace Melrevio.Gate.DeviceProtocols
{
    abstract class ModbusDeviceProtocol : IDeviceProtocol
    {
        #region Event

        public event ConnectionTestTerminalHandler ConnectionTestTerminalHandler = null;

        #endregion
        #region Utility methods

        protected byte[] _lastSendCommand;

        public ProtocolMsg Message
        {
            get { return message; }
            set { message = value; }
        }

        /// <summary>
        /// Only read in this class, by HandleCommandErrors, which logs the two bytes as one UInt16
        /// in the platform's byte order.
        /// </summary>
        protected byte[] CRC = new byte[2];

        /// <summary>
        /// Starts as CommandTimeout, so a command counts as not executed until something sets
        /// Message.
        /// </summary>
        private ProtocolMsg message = ProtocolMsg.CommandTimeout;

        /// <summary>
        /// Holds received bytes; getAnswerLength reads the function code at index 1 and the length
        /// fields after it.
        /// </summary>
        protected List<byte> _responseBuffer;

        public DeviceConnection.PhysicalPort.IPort PortObj { get; set; }

        public int MaxSendByteCommand { get; set; }

        public int MaxPacketSize { get; set; }

        public ulong AllPacketsReceivedCount { get; protected set; }

        public ulong AllPacketsSentCount { get; protected set; }

        public ulong AllPacketsWithCRCErrorCount { get; protected set; }

        public ulong AllPacketsWithTimeoutErrorCount { get; protected set; }

        public bool ConnectionTestFlag { get; set; }


        /// <summary>
        /// Raises the event only when a handler is attached, with this protocol instance as the
        /// sender.
        /// </summary>
        public void OnConnectionTestTerminalHandler(int terminalID, bool timeOutFlag)
        {
            ConnectionTestTerminalHandler?.Invoke(this, new ConnectionTestTerminalsEventArgs(terminalID, timeOutFlag));
        }

        /// <summary>
        /// The byte counters are taken from PortObj rather than tracked here.
        /// </summary>
        public ulong AllBytesReadCount
        {
            get { return PortObj.AllBytesReadCount; }
        }

        public ulong AllBytesWrittenCount
        {
            get { return PortObj.AllBytesWrittenCount; }
        }

        public TimeSpan AllPacketsReceivingTime { get; protected set; }
        #endregion

        /// <summary>
        /// The port must not be null. The response buffer starts empty.
        /// </summary>
        protected ModbusDeviceProtocol(DeviceConnection.PhysicalPort.Port port)
        {
            if (port == null) throw new ArgumentNullException("port");
            _responseBuffer = new List<byte>();
            PortObj = port;
            AllPacketsReceivingTime = new TimeSpan();
        }

        /// <summary>
        /// Every protected SendCommand overload ends here. This body is empty, so a frame is only
        /// sent by a derived class's override.
        /// </summary>
        public virtual void SendCommand(byte[] input)
        {}

        public void ResetStatistic()
        {
            // Zeroes the four packet counters and has the port reset its own statistics.
            AllPacketsReceivedCount = AllPacketsSentCount = AllPacketsWithCRCErrorCount = AllPacketsWithTimeoutErrorCount = 0;
            PortObj.ResetStatistic();
        }

        protected void SendCommand(byte slaveAddress, byte modbusCommand, byte[] args)
        {
            // The frame body is slave address, function code, then args. For example, slave 1,
            // function 3 and args {0,16,0,2} give {1,3,0,16,0,2}.
            SendCommand((new byte[] { slaveAddress, modbusCommand }.Concat(args)).ToArray());
        }

        protected void SendCommand(byte slaveAddress, MODBUS_COMMANDS modbusCommand, byte[] args)
        {
            SendCommand(slaveAddress, (byte) modbusCommand, args);
        }

        /// <summary>
        /// The order is send, receive, then log: HandleCommandErrors decides what to log from
        /// Message as it stands after the receive step.
        /// </summary>
        protected void ExecuteCommandWithByteCountInResponse(byte slaveAddress, byte modbusCommand, byte[] input, out byte[] output)
        {
            SendCommand(slaveAddress, modbusCommand, input);
            ReceiveResponseWithByteCountInResponse(slaveAddress, out output);
            HandleCommandErrors(slaveAddress, modbusCommand, output);
        }

        /// <summary>
        /// Implementations read a reply whose length follows from a byte-count field; ReadRegisters
        /// checks that field at output[2].
        /// </summary>
        protected abstract void ReceiveResponseWithByteCountInResponse(byte slaveAddress, out byte[] output);

        /// <summary>
        /// Implementations read a reply of the fixed length the caller passes in.
        /// </summary>
        protected abstract void ReceiveResponseWithKnownByteCount(int byteCount, out byte[] output);

        private void ExecuteCommandWithKnownByteCountInResponse(byte slaveAddress, byte modbusCommand, byte[] input, int responseByteCount, out byte[] output)
        {
            SendCommand(slaveAddress, modbusCommand, input);
            ReceiveResponseWithKnownByteCount(responseByteCount, out output);
            HandleCommandErrors(slaveAddress, modbusCommand, output);
        }

        /// <summary>
        /// Sends function 16 with the start address, the register count, a byte count and the
        /// registers, all big-endian. For 3 words the input is 5 + 6 = 11 bytes: address high,
        /// address low, 0, 3, 6, then six data bytes. A 6-byte reply is awaited. On success the
        /// word at output[4..5] is returned; otherwise the result is 0.
        /// </summary>
        public ushort PresetMultipleRegs(byte slaveAddress, ushort startAddress, ushort[] data)
        {
            byte[] output;
            // data must not be null; its length is the register count.
            ushort count = (ushort)data.Length;
            byte[] input = new byte[5 + (count << 1)];

            input[0] = (byte)(startAddress >> 8);
            input[1] = (byte)(startAddress & 0x00FF);
            input[2] = (byte)(count >> 8);
            input[3] = (byte)(count & 0x00FF);
            // The byte-count field is count*2 cast to one byte, so it matches the data length only
            // while count is at most 127.
            input[4] = (byte)(count << 1);
            for (int index = 0, i = 5; index < count; index++, i += 2)
            {
                input[i] = (byte)(data[index] >> 8);
                input[i + 1] = (byte)(data[index] & 0x00FF);
            }

            ExecuteCommandWithKnownByteCountInResponse(slaveAddress, 16, input, 6, out output);
            return Message == ProtocolMsg.CommandExecuted ? (ushort)((output[4] << 8) | output[5]) : (ushort)0;
        }

        /// <summary>
        /// Function 6 through SendData. The 6-byte reply is read, but nothing from it is returned.
        /// </summary>
        public void PresetSingleRegister(byte slaveAddress, ushort address, ushort value)
        {
            SendData(slaveAddress, 6, address, value);
        }

        /// <summary>
        /// Function 3. Slave address 0 is the Modbus broadcast address and gets no reply, so it
        /// throws BroadcastNotSupportedException before anything is sent. Only the low 16 bits of
        /// startAddress go on the wire.
        /// </summary>
        public ushort[] ReadHoldingRegisters(byte slaveAddress, uint startAddress, ushort count)
        {
            if (slaveAddress == 0)
            {
                throw new BroadcastNotSupportedException();
            }
            return ReadRegisters(slaveAddress, 3, startAddress, count);
        }

        /// <summary>
        /// Function 4, with the same broadcast check.
        /// </summary>
        public ushort[] ReadInputRegisters(byte slaveAddress, ushort startAddress, ushort count)
        {
            if (slaveAddress == 0)
            {
                throw new BroadcastNotSupportedException();
            }
            return ReadRegisters(slaveAddress, 4, startAddress, count);
        }

        /// <summary>
        /// Function 2. The returned bits are packed into 32-bit words.
        /// </summary>
        public uint[] ReadInputStatusBinary(byte slaveAddress, ushort startAddress, ushort count)
        {
            if (slaveAddress == 0)
            {
                throw new BroadcastNotSupportedException();
            }
            return ReadLogicCoilsStatusBinary(slaveAddress, 2, startAddress, count);
        }

        /// <summary>
        /// Returns null unless the command was executed. Status bytes start at output[3], eight
        /// bits each, lowest bit first, and bit i goes into word i&gt;&gt;5. For example, with
        /// count 40 and i = 35, it reads bit 3 of output[7] and sets bit 3 of result[1], because C#
        /// uses only the low five bits of an int shift count.
        /// </summary>
        private uint[] ReadLogicCoilsStatusBinary(byte slaveAddress, byte modbusCommand, ushort startAddress, ushort count)
        {
            byte[] output;
            byte[] input = new byte[] { (byte)(startAddress >> 8), (byte)(startAddress & 0x00FF), (byte)(count >> 8), (byte)(count & 0x00FF) };
            ExecuteCommandWithByteCountInResponse(slaveAddress, modbusCommand, input, out output);
            if (Message != ProtocolMsg.CommandExecuted) return null;

            // The word count is count/32 rounded up: 40 gives 2, and 64 also gives 2.
            uint[] result = new uint[(count % 32 == 0) ? (count >> 5) : ((count >> 5) + 1)];
            for (int i = 0; i < count; i++)
                result[i >> 5] |= (uint)(((output[3 + (i >> 3)] >> (i & 0x07)) & 0x01) << i);
            return result;
        }

        /// <summary>
        /// Function 1; otherwise the same as ReadInputStatusBinary.
        /// </summary>
        public uint[] ReadOutputStatusBinary(byte slaveAddress, ushort startAddress, ushort count)
        {
            if (slaveAddress == 0)
            {
                throw new BroadcastNotSupportedException();
            }
            return ReadLogicCoilsStatusBinary(slaveAddress, 1, startAddress, count);
        }

        /// <summary>
        /// Expects the byte at output[2] to equal count*2. While a non-null reply carries a
        /// different byte count, it reads and checks another reply, stopping on CRC error, error or
        /// timeout. For example, count 10 needs output[2] == 20, so a reply carrying 4 is skipped
        /// and the next one is read.
        /// </summary>
        private ushort[] ReadRegisters(byte slaveAddress, byte modbusCommand, uint startAddress, ushort count)
        {
            byte[] output;
            byte[] input = new byte[] { (byte)(startAddress >> 8), (byte)(startAddress & 0x00FF), (byte)(count >> 8), (byte)(count & 0x00FF) };
            ExecuteCommandWithByteCountInResponse(slaveAddress, modbusCommand, input, out output);
            while ((output != null) && (count * 2 != output[2]))
            {
                ReceiveResponseWithByteCountInResponse(slaveAddress, out output);
                HandleCommandErrors(slaveAddress, modbusCommand, output);
                if ((Message == ProtocolMsg.CommandCrcError) || (Message == ProtocolMsg.CommandError) || (Message == ProtocolMsg.CommandTimeout))
                {
                    break;
                }
            }

            // A null reply or any status other than CommandExecuted gives null, including when the
            // loop above stopped on an error.
            if (output == null || Message != ProtocolMsg.CommandExecuted) return null;

            ushort[] result = new ushort[count];

            // Each register is two bytes, high byte first, starting at output[3]. For example,
            // 0x01 and 0x2C give 300.
            for (int index = 0, i = 0; index < count; index++, i += 2)
                result[index] = (ushort)((output[3 + i] << 8) | output[4 + i]);

            return result;

        }

        /// <summary>
        /// Single-value write with address and value big-endian. The awaited reply length is
        /// input.Length + 2 = 6 bytes.
        /// </summary>
        private void SendData(byte slaveAddress, byte modbusCommand, ushort address, ushort data)
        {
            byte[] output;
            byte[] input = new byte[] { (byte)(address >> 8), (byte)(address & 0x00FF), (byte)(data >> 8), (byte)(data & 0x00FF) };
            ExecuteCommandWithKnownByteCountInResponse(slaveAddress, modbusCommand, input, input.Length + 2, out output);
        }

        /// <summary>
        /// Only CommandCrcError and CommandTimeout are logged; other Message values produce no
        /// entry. The entry is nested in two resource formats. It carries the slave address, the
        /// function code as both number and name, the output length through Maybe with 0 as the
        /// fallback, and the CRC bytes as a UInt16.
        /// </summary>
        protected void HandleCommandErrors(byte slaveAddress, MODBUS_COMMANDS command, byte[] output)
        {
            string msg = null;
            switch (Message)
            {
                case ProtocolMsg.CommandCrcError:
                    msg = "CRC ERROR";
                    break;
                case ProtocolMsg.CommandTimeout:
                    msg = "TIMEOUT ERROR";
                    break;
            }
            if (msg != null) Gate.Log.Error(string.Format(CultureInfo.InvariantCulture, Resources.Melrevio_ARM_Error, string.Format(CultureInfo.InvariantCulture, Properties.Resources.ModbusDeviceProtocol_Error, msg, slaveAddress, (int)command, command, output.Maybe(x => x.Length, 0), BitConverter.ToUInt16(CRC, 0))));
        }

        /// <summary>
        /// Casting to MODBUS_COMMANDS lets codes without a named member still log as their number.
        /// </summary>
        protected void HandleCommandErrors(byte slaveAddress, byte command, byte[] output)
        {
            HandleCommandErrors(slaveAddress, (MODBUS_COMMANDS)command, output);
        }

        /// <summary>
        /// The base version returns null for every call.
        /// </summary>
        public virtual byte[] ExecuteUserFunction(byte slaveAddress, byte modbusCommand, byte subFunction, byte[] input)
        {
            return null;
        }

        /// <summary>
        /// Returns 0 until at least five bytes are buffered. After that it derives the expected
        /// frame length from the function code at index 1. Read functions use 3 header bytes, the
        /// byte count at index 2, and 2 more bytes, so a byte count of 4 gives 9.
        /// </summary>
        protected int getAnswerLength()
        {
            if ((_responseBuffer == null) || (_responseBuffer.Count < 5)) return 0;
            int answerLength;
            switch ((MODBUS_COMMANDS)_responseBuffer[1])
            {
                case MODBUS_COMMANDS.GET_MODBUS_READ_COIL_STATUS:
                case MODBUS_COMMANDS.GET_MODBUS_READ_INPUT_STATUS:
                case MODBUS_COMMANDS.GET_MODBUS_READ_REGISTERS:
                case MODBUS_COMMANDS.GET_MODBUS_READ_INPUT_REGISTERS:
                case MODBUS_COMMANDS.GET_MODBUS_READ_REGISTERS_LADDR:
                    answerLength = 3 + _responseBuffer[2] + 2;
                    break;
                case MODBUS_COMMANDS.GET_MODBUS_WRITE_REGISTERS_MY:
                    answerLength = 8;
                    break;
                case MODBUS_COMMANDS.GET_MODBUS_REPORT_SLAVE_ID:
                    answerLength = (_responseBuffer[2] + 5);
                    break;
                case MODBUS_COMMANDS.GET_MODBUS_WRITE_REGISTERS:
                case MODBUS_COMMANDS.GET_MODBUS_FORCE_MULTIPLE_REGISTERS:
                case MODBUS_COMMANDS.GET_MODBUS_FORCE_MULTIPLE_REGISTERS_MY:
                    answerLength = 8;
                    break;
                // The file-function sub-code at index 2 picks the length. Sub-codes 0x02 and 0x05
                // add a length byte found at index 3, so 10 gives 4 + 10 + 2 = 16.
                case MODBUS_COMMANDS.GET_MODBUS_FILE_FUNC:
                    switch (_responseBuffer[2])
                    {
                        case 0x01:
                            answerLength = 16;
                            break;
                        case 0x02:
                            answerLength = 4 + _responseBuffer[3] + 2;
                            break;
                        case 0x03:
                            answerLength = 6;
                            break;
                        case 0x04:
                            answerLength = 6;
                            break;
                        case 0x05:
                            answerLength = 4 + _responseBuffer[3] + 2;
                            break;
                        case 0x06:
                            answerLength = 6;
                            break;
                        case 0x07:
                            answerLength = 6;
                            break;
                        case 0x08:
                            // Adds a big-endian length from indexes 9 and 10 only once more than
                            // ten bytes are buffered. Before that it returns 13, so a later call
                            // may return a larger value.
                            answerLength = 13 + (_responseBuffer.Count > 10 ? Convert.ToUInt16(_responseBuffer[9] << 8 | _responseBuffer[10]) : 0);
                            break;
                        case 0x09:
                            answerLength = 13;
                            break;
                        default:
                            answerLength = 5;
                            break;
                    }
                    break;
                case MODBUS_COMMANDS.GET_MODBUS_FORCE_MULTIPLE_REGISTERS_LADDR:
                    answerLength = 10;
                    break;
                default:
                    // Unknown function codes fall back to 5, as unknown file sub-codes do above.
                    answerLength = 5;
                    break;
            }
            return answerLength;
        }
    }
}
