using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Versions;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
  internal class CzgConfigSaveAlgorithm_4_3_0_0 : CzgConfigSaveAlgorithm_4_2_0_0
  {
    public override void Save(IETALWriter saver, CzgConfig2 czgConfig)
    {
      // Calling the base first keeps the ancestor's sections ahead of the ones added here; each
      // subclass follows the same rule, so every version only appends after its parent's output.
      base.Save(saver, czgConfig);

      var protectGroupSaveAlgorithm = GetCzgProtectGroupSaveAlgorithm();
      protectGroupSaveAlgorithm.Save(saver, czgConfig.ProtectGroupList);


      // All four IEC 61850 writers read from czgConfig.Iec61850Settings, so it must be non-null
      // here; GOOSE settings go out before data sets and report blocks.
      var iec61850SettingsSaveAlgorithm = GetIec61850OutGooseSettingsSaveAlgorithm();
      iec61850SettingsSaveAlgorithm.Save(saver, czgConfig.Iec61850Settings.OutGooseSettings);
      var iec61850SettingsSaveAlgorithm1 = GetIec61850InGooseSettingsSaveAlgorithm();
      iec61850SettingsSaveAlgorithm1.Save(saver, czgConfig.Iec61850Settings.InGooseSettings);

      var iec61850SettingsSaveAlgorithm2 = GetIec61850DataSetListSaveAlgorithm();
      iec61850SettingsSaveAlgorithm2.Save(saver, czgConfig.Iec61850Settings.DataSets);

      // Report blocks use a public factory, unlike the protected ones, so other code in the
      // assembly can also obtain this writer.
      GetIec61850ReportBlockListSaveAlgorithm().Save(saver, czgConfig.Iec61850Settings.ReportBlocks);

      var SwitchControlsSaveAlgorithm = GetCzgSwitchControlsSaveAlgoritm();
      SwitchControlsSaveAlgorithm.Save(saver, czgConfig.SwitchControls);
    }

    protected override CzgChainsSaveAlgorithm_4_1_0_0 GetChainListSaveAlgorithm()
    {
      return new CzgChainsSaveAlgorithm_4_3_0_0();
    }

    protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
    {
      return new CzgBlocksSaveAlgorithm_4_3_0_0();
    }

    protected override CzgLogicElementsSaveAlgorithm_4_1_0_0 GetLogicElementsSaveAlgorithm()
    {
      return new CzgLogicElementsSaveAlgorithm_4_3_0_0();
    }

    protected override CzgMatrixSaveAlgorithm_4_1_0_0 GetMatrixSaveAlgorithm()
    {
      return new CzgMatrixSaveAlgorithm_4_3_0_0();
    }

    /// <summary>
    /// This class introduces these hooks as virtual; later writers, such as 4_5_0_1 for in-GOOSE,
    /// override only the one writer they need.
    /// </summary>
    protected virtual CZGProtectGroupSaveAlgorithm_4_3_0_0 GetCzgProtectGroupSaveAlgorithm()
    {
      return new CZGProtectGroupSaveAlgorithm_4_3_0_0();
    }

    protected virtual OutGooseSettingsSaveAlgorithm GetIec61850OutGooseSettingsSaveAlgorithm()
    {
      return new OutGooseSettingsSaveAlgorithm();
    }

    protected virtual InGooseSettingsSaveAlgorithm GetIec61850InGooseSettingsSaveAlgorithm()
    {
      return new InGooseSettingsSaveAlgorithm();
    }


    protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
    {
      return new CzgSoftSettingsSaveAlgorithm_4_3_0_0();
    }
    protected virtual IecDataSetListSaveAlgorithm GetIec61850DataSetListSaveAlgorithm()
    {
      return new IecDataSetListSaveAlgorithm();      
    }
    public virtual ReportBlockListSaveAlgorithm GetIec61850ReportBlockListSaveAlgorithm()
    {
      return new ReportBlockListSaveAlgorithm();
    }
    protected override CZGClientSaveAlgorithm GetClientSaveAlgorithm()
    {
      return new CzgClientSaveAlgorithm_4_3_0_0();
    }
    protected override CalculatedMeasuringListSaveAlgorithm_4_1_0_0 GetCalculatedMeasuringListSaveAlgorithm()
    {
      return new CalculatedMeasuringListSaveAlgorithm_4_3_0_0();
    }

    protected override CzgChainFrequencyGroupsListSaveAlgorithm_4_1_0_0 GetFrequncyGroupListSaveAlgorithm()
    {
      return new CzgChainFrequencyGroupsListSaveAlgorithm_4_3_0_0();
    }

    protected override IndicationMeasuringsSaveAlgorithm_4_1_1_0 GetIndicationMeasuringsSaveAlgorithm()
    {
      return new IndicationMeasuringsSaveAlgorithm_4_3_0_0();
    }

    protected override CzgDigitalCabinetOutputListSaveAlgorithm_4_1_0_0 GetDigitalCabinetOutputListSaveAlgorithm()
    {
      return new CzgDigitalCabinetOutputListSaveAlgorithm4300();
    }

    protected override CzgOffMatrixSaveAlgorithm_4_1_0_0 GetOffMatrixSaveAlgorithm()
    {
      return new CzgOffMatrixSaveAlgorithm_4_3_0_0();
    }

    /// <summary>
    /// Despite its name, this hook returns the switch list writer; it overrides the ancestor's slot
    /// of that name.
    /// </summary>
    protected override CZGSwitchListSaveAlgorithm GetSwitchListLoadAlgorithm()
    {
      return new CzgSwitchListSaveAlgorithm_4_3_0_0();
    }

    protected override CZGVersionsSaveAlgorithm GetVersionsSaveAlgorithm()
    {
      return new CzgVersionsSaveAlgorithm_4_3_0_0();
    }
    /// <summary>
    /// Switch controls are the last section Save writes here; 4_5_0_2 overrides this hook with its
    /// own writer.
    /// </summary>
    protected virtual CzgSwitchControlsSaveAlgorithm GetCzgSwitchControlsSaveAlgoritm()
    {
      return new CzgSwitchControlsSaveAlgorithm();
    }
  }
}
