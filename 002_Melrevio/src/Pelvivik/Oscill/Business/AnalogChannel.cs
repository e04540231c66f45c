using System;

namespace Pelvivik.Oscill.Business
{
    /// <summary>
    /// Аналоговый канал осциллограммы
    /// </summary>
    [Serializable]
    public class AnalogChannel : ChannelBase
    {
    }
}
