using Melrevio.ARMLib;
using Melrevio.ARM.ARMGraph;

namespace Melrevio.ARM.Forms2
{
    public delegate void BaseAngleChangedEventHandler(object sender, BaseAngleChangedEventArgs e);

    /// <summary>
    /// Pairs a protection index with the number of its base characteristic.
    /// </summary>
    public struct ProtectMeasures
    {
        /// <summary>
        /// Индекс защиты
        /// </summary>
        public int IndexProtect;
        /// <summary>
        /// Номер базовой характеристики
        /// </summary>
        public int BaseNum;
    }
}
