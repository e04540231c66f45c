namespace Melrevio.CZGLib.LZG2
{
    using System;
    using System.Collections.Generic;
    using Melrevio.CZGLib.LZG;

    /// <summary>
    /// Логический буфер коммутации устройств.
    /// </summary>
    [Serializable]
    public class LzgSwitchingDevicesLogicBuffer : LzgLogicBuffer
    {
        /// <summary>
        /// Название логического буфера в настроечном файле.
        /// </summary>
        const string _ComponentName = "LogicBufferSwitchingDevices";

        /// <summary>
        /// Название секции.
        /// </summary>
        public string ComponentName
        {
            get { return _ComponentName; }
        }

        /// <summary>
        /// Биты дополнительной команды.
        /// </summary>
        public List<KeyValuePair<bool, LZGLangStringParameter>> Bits = new List<KeyValuePair<bool, LZGLangStringParameter>>();
    }
}
