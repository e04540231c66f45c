using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм загрузки настроек цз, v2, v.4.4.0.0
    /// </summary>
    internal class CZGConfigLoadAlgorithm_4_4_0_0 : CZGConfigLoadAlgorithm_4_3_0_1
    {
        protected override void BuildConfigLoadAlogrithm(IETALReader reader, CzgConfig2 config)
        {
            // The four sections below are registered only after the whole inherited chain has
            // registered its own.
            base.BuildConfigLoadAlogrithm(reader, config);

            AddLoadingComponent(config.SerialPorts, GetSerialPortsLoadAlgorithm());
            AddLoadingComponent(config.SerialProtocols, GetSerialProtocolsLoadAlgorithm());
            AddLoadingComponent(config.ModBusClients, GetModbusClientsLoadAlgorithm());
            AddLoadingComponent(config.TempBufferLE, GetCzgTempBufferLELoadAlgorithm());
        }

        protected virtual CzgSerialPortsLoadAlgorithm GetSerialPortsLoadAlgorithm()
        {
            return new CzgSerialPortsLoadAlgorithm();
        }

        protected virtual CzgSerialProtocolListLoadAlgorithm GetSerialProtocolsLoadAlgorithm()
        {
            return new CzgSerialProtocolListLoadAlgorithm();
        }

        protected virtual CzgModbusClientListLoadAlgorithm GetModbusClientsLoadAlgorithm()
        {
            return new CzgModbusClientListLoadAlgorithm();
        }

        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_4_0_0();
        }

        protected override CZGInterfaceListLoadAlgorithm GetInterfaceLoadAlgorithm()
        {
            return new CzgInterfacesLoadAlgorithm_4_4_0_0();
        }

        protected override CzgLogicElementsLoadAlgorithm_4_1_0_0 GetLogicElementsLoadAlgorithm()
        {
            return new CzgLogicElementsLoadAlgorithm_4_4_0_0();
        }

        protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new CzgBlocksLoadAlgorithm_4_4_0_0();
        }

        protected override CalculatedMeasuringListLoadAlgorithm_4_1_0_0 GetCalculatedMeasuringListLoadAlgorithm()
        {
            return new CalculatedMeasuringListLoadAlgorithm_4_4_0_0();
        }

        protected virtual CzgTempBufferLELoadAlgorithm GetCzgTempBufferLELoadAlgorithm()
        {
            return new CzgTempBufferLELoadAlgorithm();
        }
    }
}
