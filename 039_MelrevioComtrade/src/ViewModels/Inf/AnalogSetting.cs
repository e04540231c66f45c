/*
 * Lists the kinds of analog channel settings, most with a LocalizedDescription resource key used
 * as their row label. IAnalogSetting exposes the kind that an analog setting object holds.
 */
using Melrevio.Comtrade.Common;
using Melrevio.Comtrade.Properties;
using Melrevio.Comtrade.ViewModels.Base;

namespace Melrevio.Comtrade.ViewModels.Inf
{
    /// <summary>
    /// Values are implicit, from CurrentChain = 0 to TnZero = 10, so reordering or inserting
    /// members changes the numbers of those after them.
    /// </summary>
    public enum AnalogType
    {
        [LocalizedDescription("RowNameAnalogCurrentChain", typeof(Resources))]
        CurrentChain,
        [LocalizedDescription("RowNameAnalogZeroCurrent", typeof(Resources))]
        CurrentZeroChain,
        [LocalizedDescription("RowNameAnalogVoltageChain", typeof(Resources))]
        VoltageChain,
        [LocalizedDescription("RowNameAnalogVoltageZeroChain", typeof(Resources))]
        VoltageZeroChain,
        [LocalizedDescription("RowNameAnalogDirectVoltage", typeof(Resources))]
        DirectVoltage,

        /// <summary>
        /// Напряжение постоянных оперативных цепей.
        /// </summary>
        [LocalizedDescription("RowNameAnalogDirectVoltageOperational", typeof(Resources))]
        DirectVoltageOperational,
        [LocalizedDescription("RowNameAnalogThreePhaseFrequency", typeof(Resources))]
        ThreePhaseFrequency,
        // Named by the configurator's views (031).
        TtZero,
        /// <summary>
        /// Like the member above it, these last entries have no LocalizedDescription resource key.
        /// </summary>
        TtNp,
        TtHp,
        TnZero
    }

    /// <summary>
    /// Implementers expose their kind as SettingType, not under the enum's own name as IApvSetting
    /// does.
    /// </summary>
    public interface IAnalogSetting
    {
        AnalogType SettingType { get; set; }
    }
}
