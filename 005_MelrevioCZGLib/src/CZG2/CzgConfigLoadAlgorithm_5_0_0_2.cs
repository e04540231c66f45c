using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Switch;
using Melrevio.CZGLib.CZG2.Versions;

namespace Melrevio.CZGLib.CZG2
{
  internal class CzgConfigLoadAlgorithm_5_0_0_2 : CzgConfigLoadAlgorithm_5_0_0_1
  {
    /// <summary>
    /// The declared return type stays the 4_1_0_0 base reader fixed by the ancestor's signature, so
    /// CzgCabinetDigitalOutputListLoadAlgorithm_5_0_0_2 has to derive from it; the same rule holds
    /// for every other override in this class.
    /// </summary>
    protected override CzgCabinetDigitalOutputListLoadAlgorithm_4_1_0_0 GetDigitalCabinetOutputListLoadAlgorithm()
    {
      return new CzgCabinetDigitalOutputListLoadAlgorithm_5_0_0_2();
    }

    protected override CzgAnalogInputsLoadAlgorithm_4_1_0_0 GetAnalogInputLoadAlgorithm()
    {
      return new CzgAnalogInputsLoadAlgorithm_5_0_0_2();
    }

    protected override CzgChainFrequencyGroupsListLoadAlgorithm_4_1_0_0 GetChainFrequencyGroupsLoadAlgorithm()
    {
      return new CzgChainFrequencyGroupsListLoadAlgorithm_5_0_0_2();
    }

    protected override CzgChainsLoadAlgorithm_4_1_0_0 GetChainListLoadAlgorithm()
    {
      return new CzgChainsLoadAlgorithm_5_0_0_2();
    }

    protected override CzgModbusClientListLoadAlgorithm GetModbusClientsLoadAlgorithm()
    {
      return new CzgModbusClientListLoadAlgorithm_5_0_0_2();
    }

    protected override CZGClientLoadAlgorithm GetClientLoadAlgorithm()
    {
      return new CzgClientLoadAlgorithm_5_0_0_2();
    }

    protected override CZGSettingSuiteListLoadAlgorithm GetSettingSuiteListLoadAlgorithm()
    {
      return new CZGSettingSuiteListLoadAlgorithm_5_0_0_2();
    }

    protected override CzgSwitchControlsLoadAlgorithm GetSwitchControlsLoadAlgorithm()
    {
      return new CzgSwitchControlsLoadAlgorithm_5_0_0_2();
    }

    /// <summary>
    /// User data keeps the 4_5_0_3 reader type in its signature, so the 5_0_0_2 reader returned
    /// here must be assignable to that type.
    /// </summary>
    protected override CzgUserDataLoadAlgorithm_4_5_0_3 GetCzgUserDataLoadAlgorithm()
    {
      return new CzgUserDataLoadAlgorithm_5_0_0_2();
    }

    protected override CzgUserFunctionsLoadAlgorithm GetCzgUserFunctionLoadAlgorithm()
    {
      return new CzgUserFunctionsLoadAlgorithm_5_0_0_2();
    }

    protected override CzgElectronicKeyListLoadAlgorithm GetElectronicKeyListLoadAlgorithm()
    {
      return new CzgElectronicKeyListLoadAlgorithm_5_0_0_2();
    }

    protected override CzgFunctionalBlockLoadAlgorithm GetCzgFunctionalBlocksLoadAlgorithm()
    {
      return new CzgFunctionalBlockLoadAlgorithm_5_0_0_2();
    }

    protected override CZGSwitchListLoadAlgorithm GetSwitchListLoadAlgorithm()
    {
      return new CzgSwitchListLoadAlgorithm_5_0_0_2();
    }

    protected override CzgOffMatrixLoadAlgorithm_4_1_0_0 GetOffMatrixLoadAlgorithm()
    {
      return new CzgOffMatrixLoadAlgorithm_5_0_0_2();
    }

    protected override CzgIec103SlavesLoadAlgorithm GetIec103SlavesLoadAlgorithm()
    {
      return new CzgIec103SlavesLoadAlgorithm_5_0_0_2();
    }

    protected override CzgMatrixLoadAlgorithm_4_1_0_0 GetMatrixLoadAlgorithm()
    {
      return new CzgMatrixLoadAlgorithm_5_0_0_2();
    }

    protected override IndicationMeasuringsLoadAlgorithm_4_1_1_0 GetIndicationMeasuringsLoadAlgorithm()
    {
      return new IndicationMeasuringsLoadAlgorithm_5_0_0_2();
    }

    protected override CalculatedMeasuringSettingsListLoadAlgorithm GetCalculatedMeasuringSettingsListLoadAlgorithm()
    {
      return new CalculatedMeasuringSettingsListLoadAlgorithm_5_0_0_2();
    }

    protected override CalculatedMeasuringListLoadAlgorithm_4_1_0_0 GetCalculatedMeasuringListLoadAlgorithm()
    {
      return new CalculatedMeasuringListLoadAlgorithm_5_0_0_2();
    }

    protected override CZGProtectGroupLoadAlgorithm_4_3_0_0 GetProtectGroupLoadAlgorithm()
    {
      return new CZGProtectGroupLoadAlgorithm_5_0_0_2();
    }

    protected override CzgProtectsListLoadAlgorithm_4_1_0_0 GetProtectListLoadAlgorithm()
    {
      return new CzgProtectsListLoadAlgorithm_5_0_0_2();
    }

    protected override CzgLogicElementsLoadAlgorithm_4_1_0_0 GetLogicElementsLoadAlgorithm()
    {
      return new CzgLogicElementsLoadAlgorithm_5_0_0_2();
    }

    protected override OutGooseSettingsLoadAlgorithm GetIec61850OutGooseSettingsLoadAlgorithm()
    {
      return new OutGooseSettingsLoadAlgorithm_4_5_0_9();
    }

    protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
    {
      return new CzgSoftSettingsLoadAlgorithm_5_0_0_2();
    }
  }
}
