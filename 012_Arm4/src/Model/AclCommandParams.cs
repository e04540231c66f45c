/*
 * Wraps the reply to an ACL command as a list of raw byte parameters. The first parameter carries
 * the result code and later ones carry payload. Callers check the code with IsSuccess, which can
 * also show an error message, and then read the payload as text or as a 16-bit number.
 */
using System.Collections.Generic;
using System.Linq;
using Cfg.Modbus;
using Cfg.Properties;
using Arm4.View;


namespace Arm4.Model
{
    class AclCommandParams
    {
        public uint Adress { get; private set; }
        public AclCommand Command { get; private set; }
        public List<byte> SessId { get; private set; }
        public ushort ParamsCount { get; private set; }
        public List<List<byte>> Params { get; private set; }
        
        public AclCommandParams(List<byte> sessId, AclCommand command, ushort paramsCount, List<List<byte>> parameters)
        {
            SessId = sessId;
            Command = command;
            ParamsCount = paramsCount;
            Params = parameters;
        }

        public string GetStringData()
        {
            // Takes the second parameter's bytes up to the first zero byte, so {0x41,0x00,0x42}
            // keeps only 0x41. With fewer than two parameters an empty array is converted.
            var bytes = Params.Count > 1 
                ? Params[1].TakeWhile(x => x != (byte)0x00) 
                : new List<byte>();
            return BitConv.GetString(bytes.ToArray(), 0);
        }
        
        public short GetUshortData()
        {
            return Params.Count > 1 ? System.BitConverter.ToInt16(Params[1].ToArray(), 0) : (short)0;
        }
        public short GetTwoParamUshortData()
        {
            return Params.Count > 2 ? System.BitConverter.ToInt16(Params[2].ToArray(), 0) : (short)0;
        }
        public bool IsSuccess(bool isShowError = true)
        {
            // Params[0] must exist and hold at least two bytes, and only the value 1 counts as
            // success.
            var isSuccess = System.BitConverter.ToInt16(Params[0].ToArray(), 0) == 1;
            if (!isSuccess && isShowError) Message.Error(Resources.ErrorPerformingOperation);
            return isSuccess;
        }
    }
}
