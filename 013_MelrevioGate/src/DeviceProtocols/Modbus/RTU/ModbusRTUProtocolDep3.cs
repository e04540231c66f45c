/*
 * Adds command functions on top of the base RTU class: Report Slave ID, SynchronyzingSlave, file
 * subfunctions, force-multiple-registers frames with 16- and 32-bit addresses, and a
 * holding-register read with a 32-bit address. Each builds its request bytes and then takes one of
 * two paths. It either sends them with the base SendCommand overload and, unless the slave address
 * is 0, reads the reply through ReceiveResponseWithKnownAnswerLength and HandleCommandErrors, or
 * it hands them to the base ExecuteCommandWithByteCountInResponse. ExecuteUserFunction dispatches
 * three command codes to these helpers; the other public methods are called directly.
 */
using System;
using Melrevio.Common;
using Melrevio.Gate.DeviceConnection.PhysicalPort;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.Gate.DeviceProtocols.Modbus.RTU
{
    internal class ModbusRTUProtocolDep3 : ModbusRTUProtocol
    {
        public ModbusRTUProtocolDep3(Port port)
            : base(port)
        {
        }

        #region Functions

        // Прием пакета используя знание длины ответа
        private void ReceiveResponseWithKnownAnswerLength(out byte[] output)
        {
            // Sizes the reply from getAnswerLength. Output gets that length minus two, and the
            // next two bytes go to CRC; for example, an answer length of 8 gives a 6-byte output
            // and CRC from indexes 6 and 7.
            output = null;
            Message = ProtocolMsg.None;
            try
            {
                ReceiveResponse(out output);

                var buffer = new byte[getAnswerLength() - 2];

                _responseBuffer.CopyTo(0, buffer, 0, buffer.Length);
                _responseBuffer.CopyTo(buffer.Length, CRC, 0, 2);

                removeFirstPacket();

                // Output is assigned before the CRC check; on a CRC error the handler below
                // resets it to null.
                output = buffer;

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
            catch (ModbusException)
            {
                // Device exception replies reach the caller unchanged.
                throw;
            }
            catch
            {
                // Anything else is reported as CommandError without logging.
                Message = ProtocolMsg.CommandError;
            }
        }

        // Служебная функция для выполнения подфукнций
        private void ExecuteSubCommandWithByteCountInResponse(byte slaveAddress, byte modbusCommand, byte[] input,
                                                              out byte[] output)
        {
            // Send, receive with the known answer length, then let HandleCommandErrors inspect the
            // reply.
            SendCommand(slaveAddress, modbusCommand, input);

            ReceiveResponseWithKnownAnswerLength(out output);

            HandleCommandErrors(slaveAddress, modbusCommand, output);
        }

        /// <summary>
        ///     Выполнение пользовательской функции
        /// </summary>
        /// <param name="slaveAddress">Адрес slave устройства</param>
        /// <param name="modbusCommand">Идентификатор функции</param>
        /// <param name="subFunction">Подфункция</param>
        /// <param name="input">Входной буфер</param>
        /// <returns></returns>
        public override byte[] ExecuteUserFunction(byte slaveAddress, byte modbusCommand, byte subFunction, byte[] input)
        {
            // A command code without a case returns null; subFunction is passed on only for the
            // file function.
            byte[] output = null;
            switch ((MODBUS_COMMANDS) modbusCommand)
            {
                case MODBUS_COMMANDS.GET_MODBUS_REPORT_SLAVE_ID:
                    output = GetModbusReportSlaveID(slaveAddress, modbusCommand);
                    break;

                case MODBUS_COMMANDS.GET_MODBUS_FORCE_MULTIPLE_REGISTERS:
                    output = SynchronyzingSlave(slaveAddress, modbusCommand, input);
                    break;

                case MODBUS_COMMANDS.GET_MODBUS_FILE_FUNC:
                    output = GetModbusFileFunc(slaveAddress, modbusCommand, subFunction, input);
                    break;
            }
            return output;
        }

        // Чтение ReportSlaveID
        private byte[] ReadModbusReportSlaveID(byte slaveAddress, byte modbusCommand)
        {
            byte[] output;
            // Report Slave ID carries no request data, so an empty payload is sent through the
            // base byte-count path.
            ExecuteCommandWithByteCountInResponse(slaveAddress, modbusCommand, new byte[0], out output);
            return output;
        }

        // Получение ReportSlaveID
        private byte[] GetModbusReportSlaveID(byte slaveAddress, byte modbusCommand)
        {
            // Address 0 is the Modbus broadcast address, which gets no reply, so a read addressed
            // to it is refused.
            if (slaveAddress == 0)
            {
                throw new BroadcastNotSupportedException();
            }

            return ReadModbusReportSlaveID(slaveAddress, modbusCommand);
        }

     // Синхронизация slave
        private byte[] SynchronyzingSlave(byte slaveAddress, byte modbusCommand, byte[] input)
        {
            byte[] output = null;

            SendCommand(slaveAddress, modbusCommand, input);

            // A broadcast is sent but no reply is awaited, so address 0 returns null.
            if (slaveAddress != 0)
            {
             ReceiveResponseWithKnownAnswerLength(out output);
             
                HandleCommandErrors(slaveAddress, modbusCommand, output);
            }
          return output;
        }
        #endregion

        #region Модбас функции для работы с осциллограммами

        // Чтение FILE_FUNC
        public byte[] ReadModbusFileFunc(byte slaveAddress, byte modbusCommand, byte subFunction, byte[] input, bool extended = false)
        {
            byte[] output;
            byte[] buffer; 
            // The extended layout carries a 16-bit length, [sub, len hi, len lo, data]: 300 data
            // bytes give 01 2C. The short layout stores only the low 8 bits of the length in one
            // byte.
            if (extended)
            {
                ushort inputLength = (ushort)input.Length;

                buffer = new byte[3 + inputLength];
                buffer[0] = subFunction;
                buffer[1] = (byte)(inputLength >> 8);
                buffer[2] = (byte)(inputLength & 0xff);

                input.CopyTo(buffer, 3);
            }
            else
            {
                buffer = new byte[2 + input.Length];
                buffer[0] = subFunction;
                buffer[1] = (byte)input.Length;

                input.CopyTo(buffer, 2);
            }

            ExecuteSubCommandWithByteCountInResponse(slaveAddress, modbusCommand, buffer, out output);

            return output;
        }

        // Получение FILE_FUNC
        private byte[] GetModbusFileFunc(byte slaveAddress, byte modbusCommand, byte subFunction, byte[] input)
        {
            // Broadcast is refused here, as for Report Slave ID.
            if (slaveAddress == 0)
            {
                throw new BroadcastNotSupportedException();
            }

            return ReadModbusFileFunc(slaveAddress, modbusCommand, subFunction, input);
        }

    
        // Функция множественной записи данных в выходное слово
        public byte[] ModbusMultipleForceRegistersMyFunc(byte slaveAddress, uint address, ushort count, byte[] input)
        {
            byte[] output = null;
            int length = 5 + input.Length;
            byte[] address1 = BitConverter.GetBytes(address);
            byte[] count1 = BitConverter.GetBytes(count);

            byte[] buffer = new byte[length];

            // On a little-endian host BitConverter puts the low byte first, so indexes 1 and 0
            // send the low 16 bits of the address high byte first: 0x00012345 yields 23 45, and
            // the upper 16 bits are not sent.
            buffer[0] = address1.ToArray()[1];                
            buffer[1] = address1.ToArray()[0];  
            buffer[2] = count1[1];                
            buffer[3] = count1[0];
            buffer[4] = (byte)input.Length;   // это кол-во отправляемых байт (length)

            input.CopyTo(buffer, 5);          // А это сами отправляемые байта (Массив Input)

            // Посылаем команду
            SendCommand(slaveAddress, (byte)MODBUS_COMMANDS.GET_MODBUS_FORCE_MULTIPLE_REGISTERS, buffer);

            // Если не широковещательный запрос 
            if (slaveAddress != 0)
            {
                ReceiveResponseWithKnownAnswerLength(out output); //получаем (и проверяем на эррор) ответ

                HandleCommandErrors(slaveAddress, (byte)MODBUS_COMMANDS.GET_MODBUS_FORCE_MULTIPLE_REGISTERS, output);
            }

            return output;
        }

        // Функция множественной записи данных в выходное слово
        public byte[] ModbusMultipleForceRegistersMyFuncLong(byte slaveAddress, uint address, ushort count, byte[] input)
        {
            byte[] output = null;
            // Same frame as the 16-bit variant, but all four address bytes are sent, most
            // significant first on a little-endian host. The header therefore grows to 7 bytes,
            // and the LADDR command code is used.
            int length = 7 + input.Length;
            byte[] address1 = BitConverter.GetBytes(address); 
            byte[] count1 = BitConverter.GetBytes(count);

            byte[] buffer = new byte[length];

            buffer[0] = address1.ToArray()[3];
            buffer[1] = address1.ToArray()[2];
            buffer[2] = address1.ToArray()[1];
            buffer[3] = address1.ToArray()[0];
            buffer[4] = count1[1];
            buffer[5] = count1[0];
            buffer[6] = (byte)input.Length;   // это кол-во отправляемых байт (length)

            input.CopyTo(buffer, 7);          // А это сами отправляемые байта (Массив Input)


            // Посылаем команду
            SendCommand(slaveAddress, (byte)MODBUS_COMMANDS.GET_MODBUS_FORCE_MULTIPLE_REGISTERS_LADDR, buffer);

            // Если не широковещательный запрос 
            if (slaveAddress != 0)
            {
                ReceiveResponseWithKnownAnswerLength(out output); //получаем (и проверяем на эррор) ответ

                HandleCommandErrors(slaveAddress, (byte)MODBUS_COMMANDS.GET_MODBUS_FORCE_MULTIPLE_REGISTERS_LADDR, output);
            }

            return output;
        }


        // Получим ushort  [ ]
        private ushort[] ReadRegistersLong(byte slaveAddress, byte modbusCommand, uint startAddress, ushort count)
        {
            byte[] output;

            var buffer = BitConverter.GetBytes(startAddress);

            // Request: four address bytes, then the count, each most significant first; the
            // address order assumes a little-endian host.
            var input = new[]
                {
                    buffer[3], buffer[2],
                    buffer[1], buffer[0], (byte) (count >> 8), (byte) (count & 0xff)
                };

            ExecuteCommandWithByteCountInResponse(slaveAddress, modbusCommand, input, out output);

            // A missing or empty reply yields null rather than an empty array.
            if (output == null || output.Length == 0) return null;


            var registers = new ushort[count];

            // Register data starts at index 3, after address, function and byte count. Example:
            // for count 2, output 01 xx 04 12 34 56 78 gives 0x1234 and 0x5678. The reply must
            // hold 3 + 2·count bytes.
            for (int i = 0, j = 0; i < count; i++, j += 2)
            {
                registers[i] = (ushort)((output[3 + j] << 8) | (output[4 + j]));
            }

            return registers;
        }


        // Получаем 32 ushort [ 68 ]
        public ushort[] ReadHoldingRegistersLong(byte slaveAddress, uint startAddress, ushort count)
        {
            // Broadcast is refused because a read needs a reply.
            if (slaveAddress == 0)
            {
                throw new BroadcastNotSupportedException();
            }

            return ReadRegistersLong(slaveAddress, (byte)MODBUS_COMMANDS.GET_MODBUS_READ_REGISTERS_LADDR, startAddress, count);
        }
        #endregion
    }
}
