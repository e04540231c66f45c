using System;

namespace Pelvivik.Oscill.Business
{
    /// <summary>
    /// Дискретный канал осциллограммы
    /// </summary>
    [Serializable]
    public class DiscreteChannel : ChannelBase
    {
    }
}
