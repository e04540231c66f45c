using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Versions;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
  internal class CzgConfigSaveAlgorithm_4_4_0_0 : CzgConfigSaveAlgorithm_4_3_0_1
  {
    public override void Save(IETALWriter saver, CzgConfig2 czgConfig)
    {
      // This runs first so that the 4.3 sections precede the serial and Modbus ones.
      base.Save(saver, czgConfig);

      var serialPortsSaveAlgorithm = GetSerialPortsSaveAlgorithm();
      serialPortsSaveAlgorithm.Save(saver, czgConfig.SerialPorts);

      var serialProtocolsSaveAlgorithm = GetCzgSerialProtocolsSaveAlgorithm();
      serialProtocolsSaveAlgorithm.Save(saver, czgConfig.SerialProtocols);

      var modbusClientsSaveAlgorithm = GetModbusClientsSaveAlgorithm();
      modbusClientsSaveAlgorithm.Save(saver, czgConfig.ModBusClients);

      // The buffer writer comes from a virtual hook that 4_4_0_1 overrides, so this line writes
      // with whichever writer the runtime type picks.
      var tempMemorySaveAlgorithm = GetCzgTempBufferLESaveAlgorithm();
      tempMemorySaveAlgorithm.Save(saver, czgConfig.TempBufferLE);
    }

    protected virtual CzgModbusClientListSaveAlgorithm GetModbusClientsSaveAlgorithm()
    {
      return new CzgModbusClientListSaveAlgorithm();
    }

    protected virtual CzgSerialPortsSaveAlgorithm GetSerialPortsSaveAlgorithm()
    {
      return new CzgSerialPortsSaveAlgorithm();
    }

    /// <summary>
    /// 4_5_0_2 overrides this hook, so from that version on, serial protocols are saved with its
    /// writer.
    /// </summary>
    protected virtual CzgSerialProtocolListSaveAlgorithm GetCzgSerialProtocolsSaveAlgorithm()
    {
      return new CzgSerialProtocolListSaveAlgorithm();
    }
    protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
    {
      return new CzgSoftSettingsSaveAlgorithm_4_4_0_0();
    }
    protected override CZGInterfaceListSaveAlgorithm GetInterfaceListSaveAlgorithm()
    {
      return new CzgInterfacesSaveAlgorithm_4_4_0_0();
    }
    protected override CzgLogicElementsSaveAlgorithm_4_1_0_0 GetLogicElementsSaveAlgorithm()
    {
      return new CzgLogicElementsSaveAlgorithm_4_4_0_0();
    }

    protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
    {
      return new CzgBlocksSaveAlgorithm_4_4_0_0();
    }
    protected override CalculatedMeasuringListSaveAlgorithm_4_1_0_0 GetCalculatedMeasuringListSaveAlgorithm()
    {
      return new CalculatedMeasuringListSaveAlgorithm_4_4_0_0();
    }
    protected virtual CzgTempBufferLESaveAlgorithm GetCzgTempBufferLESaveAlgorithm()
    {
      return new CzgTempBufferLESaveAlgorithm();
    }
  }
}
