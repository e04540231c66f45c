using System;
using Pelvivik.Oscill.Business;

namespace Pelvivik.Oscill.Parser.Comtrade
{
    /// <summary>
    /// Аналоговый канал осциллограммы для COMTRADE 99
    /// </summary>
    [Serializable]
    public class Comtrade99AnalogChannelConfig : AnalogChannelConfig
    {
    }
}
