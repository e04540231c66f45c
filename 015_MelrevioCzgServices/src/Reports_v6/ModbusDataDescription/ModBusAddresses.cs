using System;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Memory;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    public class ModBusAddresses
    {
        public int ImosAddress { get; private set; }
        public int ProtectsInOutAddress { get; private set; }
        public int ReceptCircuitsAddress { get; private set; }
        public int MatrixOutputsAddress { get; private set; }
        public int PswAddress { get; private set; }
        public int ProtectsInOutBySettingsAddress { get; private set; }
        public int AnalogInputsAddress { get; private set; }
        public int CalcMeasurandsAddress { get; set; }
        public int StateDSPAddress { get; private set; }

        public int ImosAddressOpc { get; private set; }
        public int ReceptCircuitsAddressOpc { get; private set; }
        public int MatrixOutputsAddressOpc { get; private set; }
        public int PswAddressOpc { get; private set; }
        public int StateDSPAddressOpc { get; private set; }

        /// <summary>
        /// Keeps the size table that produced the chain, so sheet models can read block sizes such
        /// as OpcServerPrcBlockSize as well as addresses.
        /// </summary>
        public OpcDataSizes OpcSizes { get; private set; }

        public ModBusAddresses(LZGConfig lzgConfig, OpcDataSizes opcSizes)
        {
            var codeLibMap = lzgConfig.CodeLibMap;

            if (lzgConfig.VerCore < "7.1.0.1")
            {
                // In the oldest layout, code-library entry 3 is the start of the OPC area, and the
                // date-time block at its front is skipped to reach ImosAddress.
                ImosAddress =
                    codeLibMap[3].Address + opcSizes.OpcServerDateTimeBlockSize;
                AnalogInputsAddress =
                    codeLibMap[40].Maybe(x => x.Address);
                CalcMeasurandsAddress =
                    codeLibMap[36].Maybe(x => x.Address);

                // Each group starts where the previous one ends, for example with the default
                // sizes and an entry address of 100: Imos 104, ProtectsInOut 136, ReceptCircuits
                // 148, MatrixOutputs 178, Psw 220, ProtectsInOutBySettings 228, StateDSP 240.
                ProtectsInOutAddress =
                    ImosAddress + opcSizes.OpcServerImosBlockSize;
                ReceptCircuitsAddress =
                    ProtectsInOutAddress + opcSizes.OpcServerInOutZaBlockSize;
                MatrixOutputsAddress =
                    ReceptCircuitsAddress + opcSizes.OpcServerPrcBlockSize;
                PswAddress =
                    MatrixOutputsAddress + opcSizes.OpcServerOutMatrSize;

                ProtectsInOutBySettingsAddress =
                    PswAddress + opcSizes.OpcServerPswSize;
                StateDSPAddress =
                    ProtectsInOutBySettingsAddress + opcSizes.OpcServerInOutZaUstSize;
            }
            else if (lzgConfig.VerCore < "7.1.0.8")
            {
                var modbusCodeLibMap = lzgConfig.ModBusCodeLibMap;

                ImosAddress =
                    codeLibMap[modbusCodeLibMap[36].CodeLibMapIndex - 1].Address + opcSizes.OpcServerDateTimeBlockSize;
                AnalogInputsAddress =
                    codeLibMap[modbusCodeLibMap[71].CodeLibMapIndex - 1].Maybe(x => x.Address);
                CalcMeasurandsAddress =
                    codeLibMap[modbusCodeLibMap[64].CodeLibMapIndex - 1].Maybe(x => x.Address);

                // The chain is the same as in the oldest layout; only the base entries are looked
                // up differently.
                ProtectsInOutAddress =
                    ImosAddress + opcSizes.OpcServerImosBlockSize;
                ReceptCircuitsAddress =
                    ProtectsInOutAddress + opcSizes.OpcServerInOutZaBlockSize;
                MatrixOutputsAddress =
                    ReceptCircuitsAddress + opcSizes.OpcServerPrcBlockSize;
                PswAddress =
                    MatrixOutputsAddress + opcSizes.OpcServerOutMatrSize;

                ProtectsInOutBySettingsAddress =
                    PswAddress + opcSizes.OpcServerPswSize;
                StateDSPAddress =
                    ProtectsInOutBySettingsAddress + opcSizes.OpcServerInOutZaUstSize;
            }
            else
            {
                var modbusCodeLibMap = lzgConfig.ModBusCodeLibMap;

                // In the newest layout, ImosAddress comes from its own entry (Modbus map 5) with
                // no date-time offset, while the chained OPC copy starts from entry 36 plus the
                // date-time block.
                ImosAddress =
                    codeLibMap[modbusCodeLibMap[5].CodeLibMapIndex - 1].Address;
                ImosAddressOpc =
                    codeLibMap[modbusCodeLibMap[36].CodeLibMapIndex - 1].Address + opcSizes.OpcServerDateTimeBlockSize;

                AnalogInputsAddress =
                    codeLibMap[modbusCodeLibMap[71].CodeLibMapIndex - 1].Maybe(x => x.Address);
                CalcMeasurandsAddress =
                    codeLibMap[modbusCodeLibMap[64].CodeLibMapIndex - 1].Maybe(x => x.Address);

                // ProtectsInOutAddress, and later ProtectsInOutBySettingsAddress, have no own
                // entry and still chain from the OPC Imos address.
                ProtectsInOutAddress =
                    ImosAddressOpc + opcSizes.OpcServerImosBlockSize;

                // Each of these groups now has two addresses: its own code-library entry, and an
                // OPC twin that continues the chain from the previous OPC value.
                ReceptCircuitsAddress =
                    codeLibMap[modbusCodeLibMap[22].CodeLibMapIndex - 1].Address;
                ReceptCircuitsAddressOpc =
                    ProtectsInOutAddress + opcSizes.OpcServerInOutZaBlockSize;

                MatrixOutputsAddress =
                    codeLibMap[modbusCodeLibMap[13].CodeLibMapIndex - 1].Address;
                MatrixOutputsAddressOpc =
                    ReceptCircuitsAddressOpc + opcSizes.OpcServerPrcBlockSize;

                PswAddress =
                    codeLibMap[modbusCodeLibMap[150].CodeLibMapIndex - 1].Address;
                PswAddressOpc =
                    MatrixOutputsAddressOpc + opcSizes.OpcServerOutMatrSize;

                ProtectsInOutBySettingsAddress =
                    PswAddressOpc + opcSizes.OpcServerPswSize;
                StateDSPAddress =
                    codeLibMap[modbusCodeLibMap[151].CodeLibMapIndex - 1].Address;
                StateDSPAddressOpc =
                    ProtectsInOutBySettingsAddress + opcSizes.OpcServerInOutZaUstSize;
            }

            OpcSizes = opcSizes;
        }

        public static ModBusAddresses From(CzgConfig2 czgConfig)
        {
            // Throws before anything is read, because both the version check and the constructor
            // dereference czgConfig.
            if (czgConfig == null) throw new ArgumentNullException("czgConfig");

            var opcSizes = new OpcDataSizes
            {
                OpcServerDateTimeBlockSize = 4,
                OpcServerImosBlockSize = 32,
                OpcServerInOutZaBlockSize = 12,
                OpcServerInOutZaUstSize = 12,
                OpcServerOutMatrSize = 42,
                OpcServerPswSize = 8,
                OpcServerPrcBlockSize = 30,
                OpcServerDspStateFlagsSize = 4
            };

            // The CZG version decides this, unlike the constructor, which checks the LZG core
            // version.
            if (czgConfig.Versions[CZGVersionType.CZG] >= "4.4.0.0")
            {
                var lzgConfig = czgConfig.LZGConfig;
                // The first seven list entries are taken in chain order. The new object does not
                // set OpcServerDspStateFlagsSize, so it stays 0 unless an eighth entry supplies
                // it.
                if (lzgConfig.OpcBufferSizeList.Count > 6)
                {
                    opcSizes = new OpcDataSizes
                    {
                        OpcServerDateTimeBlockSize = lzgConfig.OpcBufferSizeList[0].Size,
                        OpcServerImosBlockSize = lzgConfig.OpcBufferSizeList[1].Size,
                        OpcServerInOutZaBlockSize = lzgConfig.OpcBufferSizeList[2].Size,
                        OpcServerPrcBlockSize = lzgConfig.OpcBufferSizeList[3].Size,
                        OpcServerOutMatrSize = lzgConfig.OpcBufferSizeList[4].Size,
                        OpcServerPswSize = lzgConfig.OpcBufferSizeList[5].Size,
                        OpcServerInOutZaUstSize = lzgConfig.OpcBufferSizeList[6].Size
                    };

                    if (lzgConfig.OpcBufferSizeList.Count > 7)
                        opcSizes.OpcServerDspStateFlagsSize = lzgConfig.OpcBufferSizeList[7].Size;
                }
            }

            return new ModBusAddresses(czgConfig.LZGConfig, opcSizes);
        }
    }
}
