/*
 * One request/answer exchange with the device. GetPacket frames a command as 0x55 0xAA, command,
 * data length, data and a byte checksum, or sends raw data unchanged; Execute sends it, reads the
 * answer in steps sized by Dictionaries.CommandAnswerLen, and ParsePacket checks header and
 * checksum and cuts out AnswerContent. RxTxNotifier is told Tx, Rx and None around each exchange.
 */
using HFTProtocols.Classes;
using System.Collections.Generic;
using System.Linq;
using static HFTProtocols.Enums;
using System;

namespace HFTProtocols.Classes
{
    /// <summary>
    /// Метод, который будет вызван при успешном завершении или таймауте обмена
    /// </summary>
    public delegate void CmdCompletedCallBack(HFTModbusCommand cmd, bool result);
    public delegate void DataExchangeDelegate(DataExchangeEnum de);
    public enum DataExchangeEnum { None, Rx, Tx };

    /// <summary>
    /// Структура составной команды, включающей команды чтения размера ответа 
    /// и переменного ответа
    /// </summary>
    public class HFTModbusCommand
    {
        private byte[] _data;
        private SendCommandDelegate _sendFunc;
        private ReceiveCommandDelegate _receiveFunc;
        /// <summary>
        /// Метод, вызываемый при отправке пакета и при приеме
        /// </summary>
        public DataExchangeDelegate RxTxNotifier;
        /// <summary>
        /// Метод, вызываемый после завершения обработки отправленного пакета
        /// </summary>
        public CmdCompletedCallBack ExecCallBack { get; set; }
        /// <summary>
        /// Команда, которую можно забэкапить для последующего повтора
        /// </summary>
        public HFTModbusCommands Command { get; private set; }
        /// <summary>
        /// Контент ответа HFT (без служебных полей)
        /// </summary>
        public byte[] AnswerContent { get; private set; }
        /// <summary>
        /// Весь ответ (со служебными полями)
        /// </summary>
        public byte[] Answer { get; private set; }

        /// <summary>
        /// Код ответа после обработки ответа
        /// </summary>
        public HFTModbusInnerResultCodes ResultCode { get; private set; }
        /// <summary>
        /// Команда обозначенные в этом списке имеют единую КС, вычисление которой не тривиально,
        /// поэтому доверимсся протоколу HFT
        /// </summary>
        public bool NeedCheckControlSum => 
                        !Dictionaries.StaticAnswerControlSumCommands.Contains(Dictionaries.MajorCommand(Command));

        private bool useDataDirectly = false;

        /// <summary>
        /// Without a connection _sendFunc stays null and Execute returns OtherError at once.
        /// </summary>
        public HFTModbusCommand(HFTModbusCommands command, byte[] data)
        {
            Command = command;
            _data = data;
            useDataDirectly = false;
            ResultCode = HFTModbusInnerResultCodes.Ok;
        }

        public HFTModbusCommand(byte[] data, IHFTConnection connection)
        {
            _data = data;
            useDataDirectly = true;
            _sendFunc = connection.Send;
            _receiveFunc = connection.Receive;
            // The command byte sits at index 2 of a framed packet; data of two bytes or fewer
            // leaves Command as None.
            Command = (HFTModbusCommands)(_data == null || _data.Length <= 2 ? 0 : _data[2]);
        }

        public HFTModbusCommand(HFTModbusCommands command, byte[] data, IHFTConnection connection) :
                                                                                    this(command, data)
        {
            useDataDirectly = false;
            _sendFunc = connection.Send;
            _receiveFunc = connection.Receive;
        }

        /// <summary>
        /// Adds bytes from index skip onward, wrapping modulo 256, e.g. 0xFF and 0x02 sum to 0x01.
        /// </summary>
        static byte CalcControlSumm(byte[] bytes, int skip = 0)
        {
            byte cs = 0;
            bytes.ToList().GetRange(skip, bytes.Length - skip).ForEach(x => cs += x);
            return cs;
        }

        private byte[] GetPacket()
        {
            if(useDataDirectly) return _data;
            var com = new List<byte> { 0x55, 0xAA, (byte)Command, (byte)_data.Length };
            com.AddRange(_data);
            // The checksum skips the 0x55 0xAA header, e.g. READ_CURRENT_STATE with empty data
            // gives 55 AA 01 00 01, and with one data byte 0x05 gives 55 AA 01 01 05 07.
            com.Add(CalcControlSumm(com.ToArray(), 2));
            return com.ToArray();
        }

        private byte[] ParsePacket(byte[] data, out HFTModbusInnerResultCodes code, bool checkControlSum = true)
        {
            code = HFTModbusInnerResultCodes.Ok;
            try
            {
                if(data == null || data.Length < 3)
                {
                    code = HFTModbusInnerResultCodes.OtherError;
                    return null;
                }
                if(data[0] != 0x55 && data[1] != 0xAA)
                {
                    code = HFTModbusInnerResultCodes.OtherError;
                    return null;
                }
                // Command is replaced by the answer's command byte, so after Execute it names what
                // the device replied with, such as an error code.
                Command = (HFTModbusCommands)(data[2]);
                // A command missing from CommandAnswerLen throws KeyNotFoundException here, which
                // the catch turns into OtherError.
                var paramLen = Dictionaries.CommandAnswerLen[Dictionaries.MajorCommand(Command)].CountParamSize;
                if(checkControlSum)
                {
                    var cs2 = CalcControlSumm(data.ToList().GetRange(0, data.Length - 1).ToArray(), 2);
                    if(cs2 != data[data.Length - 1])
                    {
                        code = HFTModbusInnerResultCodes.CsError;
                        return null;
                    }
                }
                // Content starts after the 3-byte header and the count field and ends before the
                // checksum, e.g. a 36-byte READ_CURRENT_STATE answer has CountParamSize 1, so
                // offset 4 and 36 - 4 - 1 = 31 content bytes.
                int offset = 3 + paramLen;
                var anwser = data.ToList().GetRange(offset, data.Length - offset - 1).ToArray();
                return anwser;
            }
            catch
            {
                code = HFTModbusInnerResultCodes.OtherError;
                return null;
            }
        }

        private void Notify(DataExchangeEnum de)
        {
            RxTxNotifier?.Invoke(de);
        }

        /// <summary>
        /// Выполняет обмен
        /// </summary>
        /// <returns></returns>
        public HFTModbusInnerResultCodes Execute()
        {
            if(_sendFunc == null) return HFTModbusInnerResultCodes.OtherError;
            AnswerContent = null;
            List<byte> ans = new List<byte>();
            try
            {
                Notify(DataExchangeEnum.Tx);
                _sendFunc(GetPacket());
                Notify(DataExchangeEnum.Rx);
                // The first three bytes are the header plus the answer's command byte, which may
                // differ from the request (an error code, for one); its major command picks the
                // layout of the rest.
                var readAns = _receiveFunc(3);
                var ansCom = ((HFTModbusCommands)readAns[2]).MajorCommand();
                ans.AddRange(readAns);
                if(!Dictionaries.CommandAnswerLen[ansCom].IsDynamic)//Получим ответ фиксированной длины
                {
                    // A fixed answer has one more field byte, Param body bytes and the checksum,
                    // e.g. WRITE_WORK_MODE reads 1 + 2 + 1 = 4 more bytes, 7 in all.
                    readAns = _receiveFunc(1 + (int)Dictionaries.CommandAnswerLen[ansCom].Param + 1);
                    if(readAns == null) return HFTModbusInnerResultCodes.NullAnswer;
                    ans.AddRange(readAns);
                }
                else //Динамический ответ
                {
                    var paramCountSize = Dictionaries.CommandAnswerLen[ansCom].CountParamSize;
                    readAns = _receiveFunc(paramCountSize);
                    if(readAns == null || readAns.Length < paramCountSize) return HFTModbusInnerResultCodes.PackLenError;
                    // A two-byte count (oscillogram data) is read by BitConverter in machine byte
                    // order; e.g. READ_WARNING_EVENTS with count 3 then reads 1 additional byte +
                    // 3 * 10 + 1 checksum = 32 bytes.
                    int paramCount = paramCountSize == 2 ? BitConverter.ToUInt16(readAns, 0) : readAns[0];
                    ans.AddRange(readAns);
                    ans.AddRange(_receiveFunc(Dictionaries.CommandAnswerLen[ansCom].AdditionalBytes + 
                        paramCount * (int)Dictionaries.CommandAnswerLen[ansCom].Param + 1));//+1 - КС
                }
                Notify(DataExchangeEnum.None);
            }
            catch(System.Exception)
            {
                // Any failure while sending or reading, such as a receive timeout thrown by the
                // connection, ends here as OtherError.
                Notify(DataExchangeEnum.None);
                var res = HFTModbusInnerResultCodes.OtherError;
                ResultCode = res;
                return res;
            }
            Answer = ans.ToArray();
            HFTModbusInnerResultCodes resCode;
            // NeedCheckControlSum is evaluated before ParsePacket runs, so it uses the request's
            // command, not the one ParsePacket reads from the answer.
            AnswerContent = ParsePacket(Answer, out resCode, NeedCheckControlSum);
            ResultCode = resCode;
            Notify(DataExchangeEnum.None);
            return ResultCode;
        }
    }

    /// <summary>
    /// Signatures match IHFTConnection.Send and Receive so the constructors can bind them directly.
    /// </summary>
    public delegate bool SendCommandDelegate(byte[] packet);
    public delegate byte[] ReceiveCommandDelegate(int answerLen);
}
