/*
 * Builds and wires the component tree of a CzgConfig2 configuration, and runs its load and save
 * hooks. CreateComponents constructs each list or settings object with this configuration as owner
 * and registers it, creating some only above a given LZG version, then attaches event handlers and
 * finishes with AfterCreate. OnBeforeLoad suspends block and protocol sorting and OnLoadComplete
 * restores it, then runs version-gated synchronisation and subscribes handlers for the features
 * the configuration supports. OnBeforeSave recomputes derived data under version checks, and
 * OscillographySliceSizeTooLarge adds up oscillography channel usage and compares it with a limit.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Logic;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.CZGLib.CZG2.ElectricityMetering;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Hdr;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Inf;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.MeasurementLogger;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;
using Melrevio.CZGLib.CZG2.PhysicalValuesContainer;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Protocols.MMSClient;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CZG2.SlowLogic;
using Melrevio.CZGLib.CZG2.TWFL;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;

namespace Melrevio.CZGLib.CZG2
{
    public partial class CzgConfig2 : CzgConfigBase
    {
        /// <summary>
        /// The base components are created first, then this class's lists; AfterCreate runs only
        /// after every registration and handler subscription below has finished.
        /// </summary>
        protected override void CreateComponents()
        {
            base.CreateComponents();
            // Each argument assigns a property and passes the same new instance on, so the
            // property and the registered component are one object. The three Hirschmann instances
            // differ only by index 0, 1 and 2, and the two functional block lists differ only by
            // their name string.
            RegisterComponents(InterfaceList = new CZGInterfaceList(this), 
                BlockList = new CzgBlocksList2(this), 
                ChainList = new CzgChainsList2(this), 
                VectorGroupCorrectorList = new CzgVectorGroupCorrectorList(this), 
                Matrix = new CzgMatrix2(this), 
                FrequecyGroupList = new CzgChainFrequencyGroupsList2(this), 
                ProtectList = new CzgProtectsList2(this),
                ProtectGroupList = new CzgProtectGroupList(this), 
                LogicElements = new CzgLogicElementsList2(this), 
                LogicElementsCP = new CzgCPLogicElementsList(this),
                Soft = new CzgSoftSettings2(this), 
                OperationalControlSettings = new OperationalControl(this),
                Network = new CzgNetwork(this),
                DigitalCabinetInputList = new CzgDigitalCabinetInputList(this),
                DigitalCabinetOutputList = new CzgDigitalCabinetOutputList(this), 
                AnalogInputs = new CzgAnalogInputsList(this), 
                OffMatrix = new CZGOffMatrix(this),
                CalculatedMeasuringList = new CalculatedMeasuringList(this),
                CalculatedMeasuringSettingList = new CalculatedMeasuringSettingList(this), 
                MnemoSchemeElements = new MnemoSchemeElementList(this),
                EthernetProtocols = new CzgEthernetProtocolList(this),
                IndicationMeasurings = new IndicationMeasuringList(this),
                SettingSuiteList = new CZGSettingSuiteList(this),
                Checks = new CZGChecks(this),
                SerialPorts = new CzgSerialPorts(this),
                SerialProtocols = new CzgSerialProtocolList(this),
                ModBusClients = new CzgModbusClients(this),
                SwitchControls = new CzgSwitchControls(this),
                TempBufferLE = new CzgTempBufferLE(this),
                Hirschmann = new CzgHirschmann(this, 0),
                Hirschmann2 = new CzgHirschmann(this, 1),
                Hirschmann3 = new CzgHirschmann(this, 2),
                UserFunctions = new CzgUserFunctions(this),
                FunctionalBlocks = new CzgFunctionalBlockList(this, "FunctionalBlock"),
                FunctionalBlocksSL = new CzgFunctionalBlockList(this, "FunctionalBlockCP"),
                DspStates = new CzgDspStateSignalsList(this),
                SSFStates = new CzgSSFStateSignalsList(this),
                SmvBlockAddressIdentifiers = new CzgSmvBlockAddressIdentifierList(this),
                UserData = new CzgUserData(this),
                Iec103Slaves = new CzgIec103SlaveList(this),
                ControlModeSource = new ControlModeSource(this),
                ServiceSignalsAssignment = new ServiceSignalsAssignment(this),
                SubscribedParameterList = new SubscribedParameterList(this),
                MmsClientSettings = new MMSClientSettings(this),
                CzgControlPermissions = new CzgControlPermissions(this),
                ProgrammableValues = new CzgProgrammableValueTemplateList(this),
                RegistratorParameters = new CzgRegistratorParameters(this),
                AdditionalInformationList = new CzgAdditionalInformationList(this),
                ManufacterInformationList = new CzgManufacterInformationList(this),
                WaveFaultLocationParameters = new CzgWaveFaultLocationParameters(this),
                EquipmentList = new EquipmentList(this),
                HdrEquipmentImosSettingList = new Hdr.EquipmentImosSettingList(this),
                InfEquipmentImosSettingList = new Inf.EquipmentImosSettingList(this),
                SlowLogicOutputs = new CzgSlowLogicOutputItemList(this),
                SlowLogicInputs = new CzgSlowLogicInputItemList(this),
                ESwitchKeyBlockParameters = new CzgESwitchKeysBlockParameters(this),
                ElectricityMeteringPointList = new ElectricityMeteringPointList(this),
                RegistratorLogList = new RegistratorLogList(this),
                CzgIec104ClientSettings = new CzgIec104ClientServerList(this),
                BlockStateDiagSignalList = new CzgBlockStateDiagSignalList(this),
                BlockExtStateSignalList = new CzgBlockExtStateSignalList(this)
            );
            // The IEC 104 command and client lists are created and registered only when the LZG
            // version is at least 4.1.1.3. Below that version this method never assigns them.
            if (LZGConfig.LZGVersion >= "4.1.1.3")
                RegisterComponents(
                    Iec104CommandList = new CzgIec104CommandList(this),
                    Iec104ClientList = new CzgIec104ClientList(this)
                );
            // The IEC 61850 settings object itself is not registered. Only its GOOSE, data set,
            // report and node lists are registered, each as a separate component.
            Iec61850Settings = new Iec61850Settings(this);
            RegisterComponents(Iec61850Settings.OutGooseSettings, Iec61850Settings.InGooseSettings, Iec61850Settings.DataSets, Iec61850Settings.ReportBlocks, Iec61850Settings.AdditionalNodes);
            RegisterComponents(Registrator = new CzgRegistrator2(this));
            // The UPASK settings follow the same pattern: the receiver and transmitter are
            // registered, and so are their signal lists, each as a separate component.
            UpaskSettings = new UpaskSettings(this);
            RegisterComponents(UpaskSettings.Receiver, UpaskSettings.Receiver.Signals, UpaskSettings.Transmitter, UpaskSettings.Transmitter.Signals);
            UpaskDigitalSettings = new UpaskDigitalSettings(this);
            RegisterComponents(UpaskDigitalSettings.DigitalProcessParams, UpaskDigitalSettings.DigitalProcessAutoParams, 
                UpaskDigitalSettings.Receiver, UpaskDigitalSettings.Receiver.Signals, 
                UpaskDigitalSettings.Transmitter, UpaskDigitalSettings.Transmitter.Signals, 
                UpaskDigitalSettings.HfProtect, UpaskDigitalSettings.Settings, UpaskDigitalSettings.Compatable);
            UpaskInterfaceSettings = new UpaskDigitalInterfaceSettings(this);
            RegisterComponents(UpaskInterfaceSettings.LineInterfaces);
            RegisterComponents(UpaskInterfaceSettings.MatrixCommand);
            PhysicalValueList = new CzgPhysicalValueList(this);
            RegisterComponents(PhysicalValueList);
            ElectronicKeysSettings = new ElectronicKeysSettings(this);
            RegisterComponents(ElectronicKeysSettings.ElectronicKeyList);
            // These two parameters are registered as child entities, not components, with defaults
            // of false for flex logic and one settings group.
            UseFlexLogic_Param = new CZGParameter<bool>(false);
            RegisterChildEntity((CzgEntity)UseFlexLogic_Param);
            SettingsGroupCount_Param = new CZGParameter<int>(1);
            RegisterChildEntity((CzgEntity)SettingsGroupCount_Param);
            ConfigResources = new CzgConfigResources(this);
            RegisterComponents(ConfigResources);

            // Each handler is removed before it is added, so running this method again on the same
            // lists leaves one subscription rather than two. Removing a handler that is not
            // attached does nothing for standard .NET events.
            EthernetProtocols.EthernetProtocolAdded -= EthernetProtocolsAdded;
            EthernetProtocols.EthernetProtocolAdded += EthernetProtocolsAdded;
            EthernetProtocols.EthernetProtocolRemoved -= EthernetProtocolsRemoved;
            EthernetProtocols.EthernetProtocolRemoved += EthernetProtocolsRemoved;
            SettingSuiteList.ActiveSettingGroupChanged -= SettingSuiteListOnActiveSettingGroupChanged;
            SettingSuiteList.ActiveSettingGroupChanged += SettingSuiteListOnActiveSettingGroupChanged;
            // A chain transformation change in ChainList is forwarded straight to the vector group
            // corrector list.
            ChainList.ChainTransformationChanged -= VectorGroupCorrectorList.ChainListOnChainTransformationChanged;
            ChainList.ChainTransformationChanged += VectorGroupCorrectorList.ChainListOnChainTransformationChanged;
            // The settlement cycle is registered before its own signal lists, which can only be
            // reached through the new instance.
            RegisterComponents(SettlementCycle = new SettlementCycle.SettlementCycle(this));
            RegisterComponents(SettlementCycle.SettlementCycleSignals, SettlementCycle.AutoSettlementSignalsList);
            AfterCreate();
        }

        /// <summary>
        /// Static, so it touches no configuration instance. It only sets the working directory that
        /// IEDContainer uses.
        /// </summary>
        public static void InitLibraryPath(string path)
        {
            IEDContainer.SetCurrentDirectory(path);
        }

        /// <summary>
        /// Factory for the LZG configuration. The LZGConfig property below casts the base value to
        /// LzgConfig2, which depends on this override returning that type.
        /// </summary>
        protected override LZGConfig CreateLzgConfig()
        {
            return new LzgConfig2();
        }

        public List<string> ChangeProtect = new List<string>();

        /// <summary>
        /// Defaults to true unless a caller turns it off.
        /// </summary>
        public bool IsPreloadCalcMeasuring { get; set; } = true;

        /// <summary>
        /// The container parameter is registered before AcceptChanges, so the freshly built state,
        /// registration included, becomes the accepted baseline.
        /// </summary>
        public CzgConfig2()
            : base()
        {
            IEDContainerParam = new MemMasterParameter<IEDContainer>();
            RegisterChildEntity(IEDContainerParam);
            AcceptChanges();
        }
        
        protected override ICzgConfigIntegrityManager CreateConfigIntegrityManager()
        {
            return new CzgConfigIntegrityManager2();
        }

        /// <summary>
        /// The setter stores the language and passes it on to LZGConfig only if one exists.
        /// OnLoadComplete applies the stored language again after loading, which covers a null
        /// LZGConfig at the time of setting.
        /// </summary>
        public override CzgConfigLanguage ConfigLanguage
        {
            get { return _configLanguage; }
            set
            {
                _configLanguage = value;
                if (LZGConfig != null)
                    LZGConfig.Language = value;
            }
        }

        /// <summary>
        /// Throws InvalidCastException if the base holds a different LZG configuration type.
        /// </summary>
        public LzgConfig2 LZGConfig
        {
            get { return (LzgConfig2)base.LZGConfig; }
        }

        public bool IsRussionConfigLanguage
        {
            get { return ConfigLanguage == CzgConfigLanguage.Russian; }
        }

        public bool IsEnglishConfigLanguage
        {
            get { return ConfigLanguage == CzgConfigLanguage.English; }
        }
        
        public bool IsSpanishConfigLanguage
        {
            get { return ConfigLanguage == CzgConfigLanguage.Spanish; }
        }
        // ReSharper disable once InconsistentNaming
        public bool TermRestartAfterUpdateConfigFlag { get; set; }
        public bool ADCCalibrationAfterUpdateConfigFlag { get; set; }
        /// <summary>
        /// Returns false unless the Is4511Not5000 check holds and an IEC 61850 protocol is present.
        /// After that it also returns false if the named additional parameter is missing. The
        /// parameter's Value must hold a boxed bool, or the cast throws.
        /// </summary>
        public bool IsExtRefEnabled
        {
            get
            {
                if (!Is4511Not5000 || !EthernetProtocols.Iec61850IsPresent)
                    return false;

                var iec = EthernetProtocols.Iec61850;
                // If Iec61850 is null, the null-conditional call yields null, so the result is
                // false.
                var extRefParam = iec?.AdditionalParameters.FirstOrDefault(param => param.Name == "EthernetProtocols_61850_10");

                return extRefParam != null && (bool)extRefParam.Value;
            }
        }
        /// <summary>
        /// Sorting by address and protocol sorting are switched off for the duration of the load.
        /// OnLoadComplete switches both back on first.
        /// </summary>
        protected override void OnBeforeLoad()
        {
            BlockList.SortingByAddress = false;
            EthernetProtocols.SortSuspended = true;
        }

        protected override void OnLoadComplete()
        {
            BlockList.SortingByAddress = true;
            EthernetProtocols.SortSuspended = false;
            LZGConfig.Language = ConfigLanguage;
            // Formulas converted here are converted back by ConvertFormulsBeforeSave during
            // OnBeforeSave.
            CalculatedMeasuringList.ConvertFormulsAfterLoad();
            // The IED container is optional. Its external objects are linked before the snapshot,
            // so the snapshot includes those links.
            if (IEDContainer != null)
            {
                IEDContainer.DevContainer.LinkExternObjects();
                IEDContainer.Snapshot("");
            }
            MmsClientSettings.MMSClient?.Snapshot("");
            if (CzgVersion >= "4.5.0.8")
                Matrix?.SubscribeOscillHandlers();
            if (CzgVersion >= "4.5.1.1")
            {
                ProtectList.SyncPhysicalInputValues();
                // Manufacturer information is refreshed only when the list is empty, so existing
                // entries are kept.
                if (ManufacterInformationList.Any() == false)
                    UpdateManufacture();

                if (CzgVersion < "5.0.0.0")
                {
                    SyncDSPSignals();
                    SyncSSFSignals();
                    SyncKeyboardSignals();
                    SyncGooseInEventsInImos();
                    Matrix?.SubscribeHandlers();
                    Matrix?.SyncInGooseImoses();
                    Matrix?.SubscribeHandlers61850();
                }
            }
            // In electronic-key mode each setting suite's stored index is resolved to a key
            // object. With three keys, index 2 gives the third key, while index 3 or -1 gives
            // null.
            if (SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.ECK)
            {
                foreach (var settingSuite in SettingSuiteList)
                {
                    int eck = settingSuite.ElectronicKeySettingIndex;
                    settingSuite.SourceSignalEck = eck < 0 || eck >= ElectronicKeysSettings.ElectronicKeyList.Count ? null : ElectronicKeysSettings.ElectronicKeyList[eck];
                }
            }

            // Handler subscription is chosen feature by feature through these support checks, so
            // lists of an unsupported feature get no handlers.
            if (this.ConfigSupportIec104ServerSetup())
            {
                Iec104ClientList.SubscribeComponentsHandlers();
                Iec104CommandList.SubscribeComponentsHandlers();
                }
            if (this.IsBlockDiagnosticsRegistrationSupported())
            {
                BlockStateDiagSignalList.SubscribeHandlers();
                BlockExtStateSignalList.SubscribeHandlers();
            }
            if (this.ClientProtocolIec104Supported())
            {
                CzgIec104ClientSettings.SubscribeComponentHandlers();
                Iec61850Settings.DataSets.SubscribeIec104ClientAllComponents();
            }
            if (this.Iec103SlaveSupported())
            {
                Iec103Slaves?.SubscribeComponentHandlers();
                Iec61850Settings.DataSets.SubscribeIec103SlaveAllComponents();
            }
            
            // Runs last, after sorting, language and all subscriptions are restored, so overrides
            // see a fully loaded configuration.
            OnAfterLoad();
        }

        protected virtual void OnAfterLoad()
        {
            // Service slow-logic inputs are removed only when slow-logic calculation is supported
            // and the code runs inside the generator.
            if (this.SlowLogicCalcBlockSupported() && Melrevio.Common.Common.IsInGenerator)
                SlowLogicInputs.Remove(SlowLogicInputs.Where(x => x.IsService), false);
        }
        protected override void OnBeforeSave()
        {
            // Генерация частотных групп при сохранении старой версии
            if (CzgVersion < "4.1.1.0")
            {
                GenerateAndAssignFrequencyGroups();
            }

            if (CzgVersion >="4.2.0.0" && !Soft.DisableRecalcOnSave)
            {
                AssignSamplesToProtects();
            }

            if (LzgVersion > "4.0.1.0")
                AssignIec61850ProtocolParameters();
            CalculatedMeasuringList.ConvertFormulsBeforeSave(this);
            if (CzgVersion >= "4.5.1.1")
                PhysicalValueList.SyncValues();
        }


        protected override void OnAfterSave()
        {
            // Block sorting is run again once saving has finished.
            BlockList.SortBlocks();
        }

        /// <summary>
        /// The assigning helper is created on the first call and reused on every later call.
        /// </summary>
        public void AssignSamplesToProtects()
        {
            if (_samplesToProtectsAssigning == null)
                _samplesToProtectsAssigning = new SamplesToProtectsAssigning();
            _samplesToProtectsAssigning.PerformOn(this);
        }

        /// <summary>
        /// The chain list itself serves as the set of analog input bindings.
        /// </summary>
        public override IEnumerable<ICzgProtectInputBinding> GetInputAnalogMeasurements()
        {
            return ChainList;
        }

        public override IEnumerable<ICzgImos> GetMatrixInputs()
        {
            return Matrix.ImosList;
        }

        /// <summary>
        /// With no IEC 61850 protocol this returns a new empty list. Otherwise it gathers the
        /// dps-typed data entries of every incoming GOOSE packet into one list.
        /// </summary>
        public override IEnumerable<InGoosePacketDataEntry> GetDpsInGoose()
        {
            return EthernetProtocols.Iec61850 == null
                ? new List<InGoosePacketDataEntry>()
                : Iec61850Settings.InGooseSettings.PacketSettings.SelectMany(
                    a =>
                        a.DataEntries.Where(e => e.DataType == InGoosePacketDataEntryType.dps)).ToList();
        }
        /// <summary>
        /// Adds up the slice slots that oscillography would use and reports whether the total
        /// exceeds MaxOscillographySliceSize. Equal to the limit counts as not too large.
        /// </summary>
        public bool OscillographySliceSizeTooLarge()
        {
            int size = 0;
            // Each oscillographed real chain takes two slots when OscillFrequency is positive,
            // otherwise one. For example, three such chains give 6 or 3.
            size += ChainList.Count(c => c.Oscillography && c.ChainGroup.ChainType == CzgChainType2.Real) *(Soft.OscillFrequency > 0 ? 2 : 1);
            // Each oscillographed non-real chain takes one slot, and each real chain with
            // calculated-value oscillography adds one more on the next line.
            size += ChainList.Count(chain => chain.Oscillography && chain.ChainGroup.ChainType != CzgChainType2.Real);
            size += ChainList.Count(chain => chain.CalculatedValueOscillography && chain.ChainGroup.ChainType == CzgChainType2.Real);
            // Matrix inputs are packed 16 to a slot from the start up to the last oscillographed
            // one, counting any unflagged inputs before it. If the last flagged input is at index
            // 20, then imosCount is 21, which needs Ceiling(21/16) = 2 slots. If no input is
            // flagged, the count is 0 and nothing is added.
            int imosCount = Matrix.ImosList.ToList().FindLastIndex(imos => imos.Oscillography) + 1;
            if (imosCount > 0)
                size += (int)Math.Ceiling(imosCount / 16.0);
            // Every reading and writing debug address takes one slot.
            size += Soft.OscillographySettings.OscillogramsReadingDebugAddresses.Count() +
                    Soft.OscillographySettings.OscillogramsWrittingDebugAddresses.Count();
            foreach (var protect in ProtectList)
            {
                // An oscillographed called function adds its FunctionResultSize, and each
                // oscillographed internal circuit adds one slot.
                protect.CalledFunctions.Where(func => func.Oscillography).ToList().ForEach(func => size += func.FunctionResultSize);
                protect.InternalCircuits.Where(circuit => circuit.Oscillography).ToList().ForEach(circuit => size++);
            }

            // Logic calculated measurings are packed 16 to a slot like the matrix inputs, so 17 of
            // them take 2 slots. Non-logic ones take one slot each.
            var logicCalculatedMeasuringCount = CalculatedMeasuringList.Count(m => m.Oscillography && m.IsLogic);
            if (logicCalculatedMeasuringCount > 0)
                size += (int)Math.Ceiling(logicCalculatedMeasuringCount / 16.0);
            size += CalculatedMeasuringList.Count(m => m.Oscillography && m.IsLogic == false);
            bool tooBig = size > MaxOscillographySliceSize;
            return tooBig;
        }
    }
}
