using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Holds no state; every answer is computed from the configuration passed in, so the result can
    /// change whenever its version, protocols or blocks change.
    /// </summary>
    public static class CzgConfigExtension
    {
        public static bool SupportOf192AnalogSignals(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.2" && config.CzgVersion < "5.0.0.0";
        }

        public static bool UpaskSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.0.9" && config.CzgVersion < "5.0.0.0";
        }

        public static bool ElectricityMeteringEnabled(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.2" && config.CzgVersion < "5.0.0.0";
        }

        public static bool IsRegJournalEnabled(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.1" && config.CzgVersion < "5.0.0.0";
        }

        public static bool SlowLogicSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.1" && config.CzgVersion < "5.0.0.0";
        }

        public static bool SCLImportSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.1" && config.CzgVersion < "5.0.0.0";
        }

        public static bool InGooseValiditySupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.1" && config.CzgVersion < "5.0.0.0";
        }

        /// <summary>
        /// A null Client yields false instead of throwing, because of the null-conditional access
        /// combined with "== true".
        /// </summary>
        public static bool СontainsLapnuSettlementCycle(this CzgConfig2 config)
        {
            return config.SettlementCycleSupported() && config.Client?.IsLAPNU == true;
        }

        public static bool TWFLSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.2" && config.CzgVersion < "5.0.0.0";
        }

        public static bool RAS_OMPSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.2" && config.CzgVersion < "5.0.0.0";
        }

        public static bool HFPPSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.3" && config.CzgVersion < "5.0.0.0";
        }

        public static bool DIUSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.3" && config.CzgVersion < "5.0.0.0";
        }

        public static bool ECKSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.2" && config.CzgVersion < "5.0.0.0";
        }

        public static bool ECKPasswordSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.2" && config.CzgVersion < "5.0.0.0";
        }

        public static bool SlowLogicCalcBlockSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.3" && config.CzgVersion < "5.0.0.0";
        }

        public static bool SlowLogicVer1001(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.3" && config.CzgVersion < "5.0.0.0";
        }

        public static bool SlowLogicVer1002(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.3" && config.CzgVersion < "5.0.0.0";
        }

        public static bool SlowLogicInputsOscillography(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.1" && config.CzgVersion < "5.0.0.0";
        }

        public static bool IsHarmonicAC_DC(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.2" && config.CzgVersion < "5.0.0.0";
        }

        public static bool BlockBISupported(this CzgConfig2 config)
        {
            return (config.CzgVersion >= "4.5.1.2" || config.LZGConfig.LZGVersion >= "4.1.1.2") && config.CzgVersion < "5.0.0.0";
        }

        /// <summary>
        /// No upper bound, so 5.x versions also qualify.
        /// </summary>
        public static bool BlockP216Supported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.1";
        }

        public static bool SettlementCycleSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.3" && config.CzgVersion < "5.0.0.0";
        }

        public static bool ExtendedServiceFunctionSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.3" && config.CzgVersion < "5.0.0.0";
        }

        public static int MaxInGooseDataEntryCount(this CzgConfig2 config)
        {
            if (config.LZGConfig.SizeGooseInOutMsg.ExistsGooseSizeSection)
                return config.CzgVersion >= "5.0.0.3" ? 360 : (config.CzgVersion >= "4.5.0.9" || config.LZGConfig.LZGVersion >= "4.1.0.9" ? 256 : 128);

            return 64;
        }

        public static bool IsNew61850Protocol(this CzgConfig2 config)
        {
            return config.CzgVersion > "4.5.0.9";
        }

        public static bool BlockAIBISupported(this CzgConfig2 config)
        {
            return (config.CzgVersion >= "4.5.1.2" || config.LZGConfig.LZGVersion >= "4.1.1.2") && config.CzgVersion < "5.0.0.0";
        }

        /// <summary>
        /// Needs the gate open, a non-null binding whose sensor mode is DC_AC, and an input mode
        /// that matches the harmonic. Harmonic 0 needs DC; a positive harmonic needs AC. For
        /// example, harmonic 2 with a DC input returns false. A negative harmonic always returns
        /// false.
        /// </summary>
        public static bool BlockAIBIProtectInputSensorModCorrect(
            this CzgConfig2 config, CzgProtectInput2 protectInput)
        {
            return config.BlockAIBISupported() && protectInput.Binding != null &&
                protectInput.Binding.SensorInputMode == InputSensorMode.DC_AC &&
                (
                    (protectInput.Binding.HarmonicForCreatingVector == 0 && protectInput.SensorInputMode == InputSensorMode.DC) ||
                    (protectInput.Binding.HarmonicForCreatingVector > 0 && protectInput.SensorInputMode == InputSensorMode.AC)
                );
        }

        public static bool SkipEventFor103And104Reports(this CzgConfig2 config, CzgImos2 imos)
            => config.CzgVersion >= "4.5.1.1" && config.CzgVersion < "5.0.0.0" &&
                (!imos.FixingInAsu || !imos.RegistratorEvent.RegistrationState.GetAnyValueTrueJournal()) ||
                config.CzgVersion.In("4.5.0.8", "4.5.0.9") && (!imos.FixingInAsu || !imos.RegistratorEvent.RegistrationState.GetRegistration()) || (
                    (
                        config.CzgVersion <= "4.5.0.7" ||
                        config.CzgVersion == "4.5.1.0"
                    ) &&
                    !imos.RegistratorEvent.RegistrationState.GetRegistration()
                );

        public static bool MeasurementLoggerEnabled(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.3" && config.CzgVersion < "5.0.0.0";
        }

        public static bool ClientProtocolIec104Supported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.2" && config.CzgVersion < "5.0.0.0";
        }

        public static bool IsYellowLedColorSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.1" && config.CzgVersion < "5.0.0.0";
        }

        public static bool OMPSupported(this CzgConfig2 config)
            => config.CzgVersion >= "4.5.1.2" && config.CzgVersion < "5.0.0.0" || config.CzgVersion >= "5.0.0.3";

        /// <summary>
        /// Same two windows as OMPSupported, each adding its own client flag: IsWaveFaultOrRAS for
        /// 4.x and IsRZA for 5.x. Client must be non-null whenever a version clause passes.
        /// </summary>
        public static bool VisibleOMPSupported(this CzgConfig2 config)
            => config.CzgVersion >= "4.5.1.2" && config.CzgVersion < "5.0.0.0" && config.Client.IsWaveFaultOrRAS
                || config.CzgVersion >= "5.0.0.3" && config.Client.IsRZA;

        public static bool VisibleRASAndOMPSupported(this CzgConfig2 config)
            => config.CzgVersion >= "4.5.0.8" && config.Client.IsRAS;

        /// <summary>
        /// Reads the IEC 61850 additional parameter at index 10 as text and parses it as a bool. A
        /// missing protocol, an index out of range, a null value or text that does not parse all
        /// give false.
        /// </summary>
        public static bool IsRemoteControlRightSupported(this CzgConfig2 config)
            => config.CzgVersion >= "4.5.1.1" &&
               bool.TryParse(config.EthernetProtocols.Iec61850?.AdditionalParameters.ElementAtOrDefault(10)?.Value
                   ?.ToString(), out bool value) && value;

        public static bool IsUserDataEnabled(this CzgConfig2 config2)
        {
            return
                config2.CzgVersion >= "4.5.0.3" && config2.CzgVersion < "4.5.1.3" ||
                config2.CzgVersion >= "4.5.0.3" && config2.Client.IsSKI;
        }

        /// <remarks>[March 2024] Auto61850DataModel is not supported</remarks>
        public static bool IsAuto61850DatamodelSupported(this CzgConfig2 config) => false;

        /// <remarks>[March 2024] Auto61850DataModel is not supported</remarks>
        public static bool IsAuto61850DataModelEnabled(this CzgConfig2 config) => false;

        public static bool MmsFcdaSlowLogicSupported(this CzgConfig2 config2)
        {
            return config2.CzgVersion >= "4.5.1.1";
        }

        public static bool IsTerminalModeSupported(this CzgConfig2 config)
        {
            return
                config.CzgVersion >= "4.5.1.1" && config.CzgVersion < "5.0.0.0" ||
                config.CzgVersion >= "5.0.0.3";
        }

        public static bool MustHaveMMSClientAnd61850DataModel(this CzgConfig2 config)
            => config.EthernetProtocols.Iec61850IsPresent &&
               (config.CzgVersion >= "4.5.0.9" && config.CzgVersion < "5.0.0.0"
                || config.CzgVersion >= "5.0.0.2");

        public static bool Is4507OrHigher(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.0.7";
        }

        public static bool IsVersionBelow4400(this CzgConfig2 config)
        {
            return config.CzgVersion < "4.4.0.0";
        }

        public static bool AllowRemoveEthProtocolsInSM(this CzgConfig2 config2)
        {
            return config2.CzgVersion < "4.5.1.1";
        }

        public static bool MnemoSchemeSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.4.0.0";
        }

        /// <summary>
        /// Besides the version, at least one Ethernet protocol must be a Modbus TCP client or one
        /// serial protocol a Modbus RTU client. Empty protocol lists give false.
        /// </summary>
        public static bool ModbusClientSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.4.0.0" &&
                   (
                       config.EthernetProtocols.Any(x => x.LzgProgramProtocol.IsModbusTcpClient) ||
                       config.SerialProtocols.Any(x => x.LzgProgramProtocol.IsModbusRTUClient)
                   );
        }

        /// <summary>
        /// True only when some Ethernet protocol is IEC 61850; an empty list gives false.
        /// </summary>
        public static bool GooseSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.3.0.0" && config.EthernetProtocols.Any(p => p.LzgProgramProtocol.IsIec61850);
        }

        public static bool DspDiagnosticsSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.0.4";
        }

        public static bool Iec104ServerSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.3" && config.CzgVersion < "5.0.0.0" &&
                config.EthernetProtocols.Any(p => p.LzgProgramProtocol.IsIec104);
        }

        /// <summary>
        /// Unlike the other gates, a null configuration returns false here instead of throwing.
        /// </summary>
        public static bool ConfigSupportIec104ServerSetup(this CzgConfig2 config)
        {
            return config != null && config.CzgVersion >= "4.5.1.3" && config.CzgVersion < "5.0.0.0";
        }

        public static bool ConfigSupportUserDataModel(this CzgConfig2 config)
        {
            return config.CzgVersion > "4.5.0.9";
        }

        public static bool IsProgrammedInputSupport(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.1";
        }

        /// <summary>
        /// Either version threshold is enough, and there is no upper bound.
        /// </summary>
        public static bool Is4508OrHigher(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.0.8" || config.LZGConfig.LZGVersion >= "4.1.0.8";
        }

        public static bool IncorrectMeasSensorSupported(this CzgConfig2 config)
            => config.CzgVersion >= "4.5.0.8" && config.CzgVersion < "5.0.0.0";

        public static bool IsSyncGooseOut(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.3";
        }

        public static bool IsRegEventDisplayBits(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.1.1";
        }

        public static bool IsMelrevio00(this CzgConfig2 config) => config.CzgVersion >= "5.0.0.0";

        /// <summary>
        /// Also needs at least 21 entries in the LZG chain function list.
        /// </summary>
        public static bool IsVectorGroupCorrectorSupported(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.0.8" && config.CzgVersion < "5.0.0.0" &&
                config.LZGConfig.ChainFunctionList.Count > 20;
        }

        /// <summary>
        /// Reads the same parameter as IsRemoteControlRightSupported, with no version check. A
        /// missing protocol makes param null, so the lifted "&gt; 10" is false and the indexer is
        /// never reached.
        /// </summary>
        public static bool UserDataModel61850Enabled(this CzgConfig2 config)
        {
            var ethernetProto = config.EthernetProtocols.Iec61850;
            var param = ethernetProto?.AdditionalParameters;
            bool val;
            return param?.Count > 10 && bool.TryParse(param[10].Value?.ToString(), out val) && val;
        }

        /// <summary>
        /// The minimum version comes from CzgFeaturesSv. At least one SV sensor block must wrap an
        /// LzgSensorSmv2 that is flagged for software compatibility and has GenerationsBlocks equal
        /// to 1.
        /// </summary>
        public static bool IsCpSvVersion(this CzgConfig2 config)
            => config.CzgVersion >= CzgFeaturesSv.CzgVersionCpSv && config.CzgVersion < "5.0.0.0" &&
                config.BlockList.SVSensorBlocks.Any(x =>
                    x.LzgBlock is LzgSensorSmv2 block && block.IsSoftwareCompatibility && block.GenerationsBlocks == 1);

        public static bool IsSVVersionSupported(this CzgConfig2 config)
            => (config.CzgVersion >= "4.5.1.1" || config.LZGConfig.LZGVersion >= CzgFeaturesSv.LzgSvVersionSupported)
               && config.CzgVersion < "5.0.0.0";

        /// <summary>
        /// Exact membership test on the version's string form against a list, not a range, so only
        /// the listed versions pass.
        /// </summary>
        public static bool IsEnableInputSvUiVersion(this CzgConfig2 config) =>
            config.CzgVersion.ToString().In(CzgFeaturesSv.CzgUiEnableSv);

        public static bool SupportReservedInputsBySupplyBlock(this CzgConfig2 config) =>
            (config.CzgVersion >= "4.5.1.1" && config.CzgVersion < "5.0.0.0")
            || (config.LZGConfig.LZGVersion >= "4.1.1.1" && config.LZGConfig.LZGVersion < "5.0.0.0");

        /// <summary>
        /// Also requires the installation flag checked here to be false.
        /// </summary>
        public static bool IsRedundancy5001(this CzgConfig2 config)
            => config.CzgVersion >= "5.0.0.1" && !config.HirschmannInstalled;

        public static bool SupportGooseRegGroup(this CzgConfig2 config) =>
            config.CzgVersion >= "4.5.0.9" && config.EthernetProtocols.Iec61850IsPresent;

        /// <summary>
        /// The serial protocol list must contain an IEC 103 protocol in addition to the shared
        /// version gate.
        /// </summary>
        public static bool Iec103SlaveSupported(this CzgConfig2 config)
        {
            return config.Iec103SlaveAnd104ClientRegGroupsSupported() &&
                config.SerialProtocols.Any(p => p.LzgProgramProtocol.IsIec103);
        }

        public static bool Iec104ClientSupported(this CzgConfig2 config)
            => config.Iec103SlaveAnd104ClientRegGroupsSupported() &&
                config.EthernetProtocols.Iec104ClientIsPresent;

        public static bool Iec103SlaveAnd104ClientRegGroupsSupported(this CzgConfig2 config)
            => config.CzgVersion >= "4.5.1.2" && config.CzgVersion <= "5.0.0.0";

        public static bool OperationalControlSupported(this CzgConfig2 config)
            => config.CzgVersion >= "4.5.1.3";

        /// <summary>
        /// Same inclusive upper bound as the register-group gate above.
        /// </summary>
        public static bool FuncCodeLinkSignalsSupported(this CzgConfig2 config)
            => config.CzgVersion >= "4.5.1.2" && config.CzgVersion <= "5.0.0.0";

        /// <summary>
        /// Has no version test of its own; the answer comes entirely from the LZG configuration.
        /// </summary>
        public static bool IsBlockDiagnosticsRegistrationSupported(this CzgConfig2 config)
            => config.LZGConfig.IsBlockDiagnosticsRegistrationSupported();

        public static bool DiscreteOutputsFixationSupported(this CzgConfig2 config)
            => config.CzgVersion >= "4.5.1.3" && config.CzgVersion < "5.0.0.0";

        public static bool DynamicIPSupported(this CzgConfig2 config)
            => config.CzgVersion >= "4.5.1.3" && config.CzgVersion < "5.0.0.0";

        public static bool SupportedHidingFPLogicElements(this CzgConfig2 config)
            => config.CzgVersion >= "4.5.1.1";

        public static bool SupportMultiSelectMatrixInGoose(this CzgConfig2 config) => config.CzgVersion >= "4.5.1.3";

        /// <summary>
        /// Accepts the base type. A CzgConfig2 needs a non-null CPU block. A CZGConfig needs any
        /// block whose LZG block type is Logical. Any other configuration type returns false.
        /// </summary>
        public static bool ContainCpuBlock(this CzgConfigBase configBase)
            => configBase is CzgConfig2 config2 && config2.BlockList.CpuBlock != null ||
               configBase is CZGConfig czgConfig && czgConfig.BlockList
                   .Any(b => b.LZGBlock.BlockType == BlockType.Logical);

        public static bool ExistTransferingToAsuParam(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.0.0" || config.LZGConfig.LZGVersion >= "4.1.0.0";
        }

        public static bool SupportedIdInUserData(this CzgConfig2 config)
        {
            return config.CzgVersion >= "4.5.0.3";
        }

        /// <summary>
        /// Extends ICzgConfig, so it works on any configuration that exposes CzgVersion, not only
        /// CzgConfig2.
        /// </summary>
        public static bool SupportProtectVersions(this ICzgConfig config)
            => config.CzgVersion >= "4.5.1.2" && config.CzgVersion < "5.0.0.0";

        /// <summary>
        /// Also requires the digital process block to be present with a function at or above HFT_K
        /// in enum order. A null block makes the lifted comparison false.
        /// </summary>
        public static bool TabPageHFPPSupported(this CzgConfig2 config) =>
            config.CzgVersion >= "4.5.1.3" && config.CzgVersion < "5.0.0.0"
                                           && config.BlockList.DigitalProcessBlock?.Function >= Blocks.UPASKFunction.HFT_K;
    }
}
