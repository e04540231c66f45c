/*
 * Lists the kinds of АПВ settings an equipment entry can carry. Most kinds carry a
 * LocalizedDescription naming a resource string used as their row label. IApvSetting marks any
 * object tagged with one of these kinds.
 */
using Melrevio.Comtrade.Common;

using Melrevio.Comtrade.Properties;
using Melrevio.Comtrade.ViewModels.Base;

namespace Melrevio.Comtrade.ViewModels.Hdr
{
    /// <summary>
    /// No value is set explicitly, so the members number 0 through 10 in declaration order, and
    /// inserting a member shifts every later value.
    /// </summary>
    public enum ApvSettingType
    {
        [LocalizedDescription("RowNameApvCurrentChain", typeof (Resources))] CurrentChainApv,
        [LocalizedDescription("RowNameApvCurrentZeroChain", typeof (Resources))] CurrentZeroChainApv,
        [LocalizedDescription("RowNameApvVoltageChain", typeof (Resources))] VoltageChainApv,
        [LocalizedDescription("RowNameApvVoltageZeroChain", typeof (Resources))] VoltageZeroChainApv,
        /// <summary>
        /// These four resource keys are the same ones ImosInfo.GetApvSuccessName returns as the АПВ
        /// success text.
        /// </summary>
        [LocalizedDescription("RowNameSuccessfulOapv", typeof (Resources))] SuccessfulOapv,
        [LocalizedDescription("RowNameUnsuccessfulOapv", typeof (Resources))] UnsuccessfulOapv,
        [LocalizedDescription("RowNameSuccessfulTapv", typeof (Resources))] SuccessfulTapv,
        [LocalizedDescription("RowNameUnsuccessfulTapv", typeof (Resources))] UnsuccessfulTapv,
        [LocalizedDescription("RowNameNobreakDuration", typeof (Resources))] DurationOfNoCurrentPause,
        // Named by the configurator's views (031).
        ServiceBreakoutThreePhaseShortCircuitZero,
        /// <summary>
        /// Neither of the last two members carries a LocalizedDescription resource key.
        /// </summary>
        ServiceBreakoutThreePhaseShortCircuitTransferFromLineZero
    }

    public interface IApvSetting
    {
        ApvSettingType ApvSettingType { get; set; }
    }
}
