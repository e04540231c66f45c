using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.LZG2;
using MementoMaster;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Состояние выключателя.
    /// </summary>
    public enum SwitchElementState
    {
        /// <summary>
        /// Выключатель включен
        /// </summary>
        Closed,
        /// <summary>
        /// Выключатель отключен
        /// </summary>
        Opened
    }
    /// <summary>
    /// Вариант задавания входного сигнала у контактной схемы выключателя
    /// </summary>
    public enum SwitchSignalInfluence
    {
        /// <summary>
        /// SwitchOnBy0 is zero and is the default, meaning the switch is closed when the input is
        /// 0.
        /// </summary>
        SwitchOnBy0,
        SwitchOnBy1,
    }
}
