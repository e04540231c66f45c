using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Iec61850.ReportBlocks;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
  internal class CzgConfigSaveAlgorithm_4_5_0_2 : CzgConfigSaveAlgorithm_4_5_0_1
  {
    public override void Save(IETALWriter saver, CzgConfig2 czgConfig)
    {
      base.Save(saver, czgConfig);
      var functionalBlockSaveAlgorithm = GetCzgFunctionalBlockSaveAlgorithm();
      functionalBlockSaveAlgorithm.Save(saver, czgConfig.FunctionalBlocks);
      var dspStateSaveAlgorithm = GetCzgDspStateSaveAlgorithm();
      dspStateSaveAlgorithm.Save(saver, czgConfig.DspStates);
      var ssfStateSaveAlgorithm = GetCzgSSFStateSaveAlgorithm();
      ssfStateSaveAlgorithm.Save(saver, czgConfig.SSFStates);
      // Network and SMV identifiers are saved straight from their hook calls; each call builds a
      // new writer, so nothing is reused between saves.
      GetNetworkSaveAlgorithm().Save(saver, czgConfig.Network);
      GetCzgSmvBlockAddressIdentifierSaveAlgorithm().Save(saver, czgConfig.SmvBlockAddressIdentifiers);
    }

    protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
    {
      return new CzgBlocksSaveAlgorithm_4_5_0_2();
    }

    protected override CalculatedMeasuringListSaveAlgorithm_4_1_0_0 GetCalculatedMeasuringListSaveAlgorithm()
    {
      return new CalculatedMeasuringListSaveAlgorithm_4_5_0_2();
    }

    protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
    {
      return new CzgSoftSettingsSaveAlgorithm_4_5_0_2();
    }

    protected override InGooseSettingsSaveAlgorithm GetIec61850InGooseSettingsSaveAlgorithm()
    {
      return new InGooseSettingsSaveAlgorithm_4_5_0_2();
    }

    protected override OutGooseSettingsSaveAlgorithm GetIec61850OutGooseSettingsSaveAlgorithm()
    {
      return new OutGooseSettingsSaveAlgorithm_4_5_0_2();
    }

    protected virtual CzgFunctionalBlockSaveAlgorithm GetCzgFunctionalBlockSaveAlgorithm()
    {
      return new CzgFunctionalBlockSaveAlgorithm();
    }

    protected override CzgSwitchControlsSaveAlgorithm GetCzgSwitchControlsSaveAlgoritm()
    {
      return new CzgSwitchControlsSaveAlgorithm_4_5_0_2();
    }

    protected override CzgChainFrequencyGroupsListSaveAlgorithm_4_1_0_0 GetFrequncyGroupListSaveAlgorithm()
    {
      return new CzgChainFrequencyGroupsListSaveAlgorithm_4_5_0_2();
    }

    /// <summary>
    /// This override stays public because the 4_3_0_0 hook it replaces is public, and C# does not
    /// let an override change access.
    /// </summary>
    public override ReportBlockListSaveAlgorithm GetIec61850ReportBlockListSaveAlgorithm()
    {
      return new ReportBlockListSaveAlgorithm_4_5_0_2();
    }
    protected virtual CzgDspStatesSaveAlgorithm GetCzgDspStateSaveAlgorithm()
    {
      return new CzgDspStatesSaveAlgorithm();
    }
    protected virtual CzgSSFStatesSaveAlgorithm GetCzgSSFStateSaveAlgorithm()
    {
      return new CzgSSFStatesSaveAlgorithm();
    }

    /// <summary>
    /// The Ethernet protocol hook comes from an older ancestor; overriding it changes only the
    /// writer, not the place in the output where those protocols are saved.
    /// </summary>
    protected override CzgEthernetProtocolListSaveAlgorithm GetCzgEthernetProtocolsSaveAlgorithm()
    {
      return new CzgEthernetProtocolListSaveAlgorithm_4_5_0_2();
    }

    protected override CzgSerialProtocolListSaveAlgorithm GetCzgSerialProtocolsSaveAlgorithm()
    {
      return new CzgSerialProtocolListSaveAlgorithm_4_5_0_2();
    }

    protected override CZGRegistratorSaveAlgorithm GetRegistratorSaveAlgorithm()
    {
      return new CzgRegistratorSaveAlgorithm_4_5_0_2();      
    }

    protected virtual CzgNetworkSaveAlgorithm_4_5_0_2 GetNetworkSaveAlgorithm()
    {
      return new CzgNetworkSaveAlgorithm_4_5_0_2();
    }

    protected virtual CzgSmvBlockAddressIdentifierSaveAlgorithm GetCzgSmvBlockAddressIdentifierSaveAlgorithm()
    {
      return new CzgSmvBlockAddressIdentifierSaveAlgorithm();
    }
  }
}
