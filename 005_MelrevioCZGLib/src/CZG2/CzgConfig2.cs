using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.ElectricityMetering;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Hdr;
using Melrevio.CZGLib.CZG2.Inf;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.MeasurementLogger;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;
using Melrevio.CZGLib.CZG2.PhysicalValuesContainer;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CZG2.Protocols.MMSClient;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CZG2.SlowLogic;
using Melrevio.CZGLib.CZG2.TWFL;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using IEC61850TreeModel.Classes.IEC61850Project;
using MementoMaster.Classes;
using NLog;
using ProjectDataProvider.Classes;
using Syrotec.AltFXtension;
using IEDDataProvider = IEC61850TreeModel.Classes.IEC61850Project.IEDDataProvider;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Конфиг версии 4.4.0.0 и выше
    /// </summary>
    [Serializable]
    public partial class CzgConfig2 : CzgConfigBase
    {
        private bool _disposed;
        public CzgConfig2DataProvider DataProvider;
        public ConfigIec61850Synchronizer ConfigIec61850Synchronizer;
        public IEDDataProvider IEDDataProvider;
        public CZGParameter<IEDContainer> IEDContainerParam;
        public ICzgParameter<bool> UseFlexLogic_Param;
        public ICzgParameter<int> SettingsGroupCount_Param;
        [NonSerialized]
        private SubscribedParameterList SubscribedParameterList;
        /// <summary>
        /// Максимальный предел возможного количества точек в слайсе (для версии ЛЗГ младше, чем 4.1.0.4)
        /// </summary>
        [NonSerialized]
        private const int MaxOscillographySliceSizeBeforeLzg4104 = 96;
        /// <summary>
        /// Максимальный предел возможного количества точек в слайсе (для версии ЛЗГ не младше, чем 4.1.0.4)
        /// </summary>
        [NonSerialized]
        private const int MaxOscillographySliceSizeAfterLzg4104 = 144;
        /// <summary>
        /// Язык настроек ЦЗГ
        /// </summary>
        [NonSerialized]
        private CzgConfigLanguage _configLanguage;
        private SamplesToProtectsAssigning _samplesToProtectsAssigning;

        public bool AddImosSignalsToEnd { get; set; }

        /// <summary>
        /// Список интерфейсов
        /// </summary>
        public CZGInterfaceList InterfaceList { get; set; }

        /// <summary>
        /// Список блоков
        /// </summary>
        public CzgBlocksList2 BlockList { get; set; }

        /// <summary>
        /// Список цепей
        /// </summary>
        public CzgChainsList2 ChainList { get; set; }

        /// <summary>
        /// Список корректоров групп соединения
        /// </summary>
        public CzgVectorGroupCorrectorList VectorGroupCorrectorList { get; set; }

        /// <summary>
        /// Конфигурационная матрица
        /// </summary>
        public CzgMatrix2 Matrix { get; set; }

        /// <summary>
        /// Список медленнодействующих логических выходов
        /// </summary>
        public CzgSlowLogicOutputItemList SlowLogicOutputs { get; set; }

        /// <summary>
        /// Список медленнодействующих логических входов
        /// </summary> 
        public CzgSlowLogicInputItemList SlowLogicInputs { get; set; }

        /// <summary>
        /// Список точек учета и настроек учета электроэнергии
        /// </summary>
        public ElectricityMeteringPointList ElectricityMeteringPointList { get; set; }

        /// <summary>
        /// Список групп регистраторной информации
        /// </summary>
        public RegistratorLogList RegistratorLogList { get; set; }

        /// <summary>
        /// Список некоторых настроек, относящихся к Off_Matrix
        /// </summary>
        public CZGOffMatrix OffMatrix { get; set; }

        /// <summary>
        /// Список групп измерителей частоты
        /// </summary>
        public CzgChainFrequencyGroupsList2 FrequecyGroupList { get; set; }

        /// <summary>
        /// Список защит
        /// </summary>
        public CzgProtectsList2 ProtectList { get; set; }

        /// <summary>
        /// Список групп защит
        /// </summary>
        public CzgProtectGroupList ProtectGroupList { get; set; }

        /// <summary>
        /// Регистратор
        /// </summary>
        public CzgRegistrator2 Registrator { get; set; }

        /// <summary>
        /// Элементы FlexLogic
        /// </summary>
        public CzgLogicElementsList2 LogicElements { get; set; }

        /// <summary>
        /// Элементы CPLogic
        /// </summary>
        public CzgCPLogicElementsList LogicElementsCP { get; set; }

        /// <summary>
        /// Настройки ПО
        /// </summary>
        public CzgSoftSettings2 Soft { get; set; }

        /// <summary>
        /// Настройки оперативного управления
        /// </summary>
        public OperationalControl OperationalControlSettings { get; set; }

        /// <summary>
        /// Настройки сети ЦЗГ
        /// </summary>
        public CzgNetwork Network { get; set; }

        /// <summary>
        /// Настройки измерений
        /// </summary>
        public CalculatedMeasuringList CalculatedMeasuringList { get; set; }

        /// <summary>
        /// Настройки измерений
        /// </summary>
        public CalculatedMeasuringSettingList CalculatedMeasuringSettingList { get; set; }

        /// <summary>
        /// Настройки УПАСК
        /// </summary>
        public UpaskSettings UpaskSettings { get; set; }

        /// <summary>
        /// Настройки УПАСК+
        /// </summary>
        public UpaskDigitalSettings UpaskDigitalSettings { get; set; }
        /// <summary>
        /// Настройки УПАСК++
        /// </summary>
        public UpaskDigitalInterfaceSettings UpaskInterfaceSettings { get; set; }

        /// <summary>
        /// Настройки электронных ключей
        /// </summary>
        public ElectronicKeysSettings ElectronicKeysSettings { get; set; }

        /// <summary>
        /// Источник ключа управления
        /// </summary>
        public ControlModeSource ControlModeSource { get; set; }

        /// <summary>
        /// Сигналы сервиса
        /// </summary>
        public ServiceSignalsAssignment ServiceSignalsAssignment { get; set; }

        /// <summary>
        /// Параметры регистрации
        /// </summary>
        public CzgRegistratorParameters RegistratorParameters { get; set; }

        /// <summary>
        /// Параметры WFL
        /// </summary>
        public CzgWaveFaultLocationParameters WaveFaultLocationParameters { get; set; }

        public bool Is4511Not5000 => (CzgVersion >= (CZGVersion) "4.5.1.1" &&
                                      CzgVersion <
                                      (CZGVersion) "5.0.0.0");

        public bool Only4511Not5000 => (CzgVersion == (CZGVersion)"4.5.1.1" &&
                                      CzgVersion <
                                      (CZGVersion)"5.0.0.0");

        public bool Is4512Not5000 => (CzgVersion >= (CZGVersion)"4.5.1.2" &&
                                      CzgVersion <
                                      (CZGVersion)"5.0.0.0");
        public bool Is4511Or5003 => Is4511Not5000 || CzgVersion >= (CZGVersion) "5.0.0.3";

        public bool Is5003 => CzgVersion >= (CZGVersion) "5.0.0.3";

        public bool Is4510Or5003 => CzgVersion == (CZGVersion) "4.5.1.0" ||
                                    Is4511Or5003;

        public bool Is4512Or5003 => Is4512Not5000 ||
                                    CzgVersion >= (CZGVersion)"5.0.0.3";

        public bool IsVersBelow4512 => CzgVersion < (CZGVersion) "4.5.1.2";


        /// <summary>
        /// Параметры блока Ethernet-ключей управления
        /// </summary>
        public CzgESwitchKeysBlockParameters ESwitchKeyBlockParameters { get; set; }


        /// <summary>
        /// Медленная осциллография
        /// </summary>
        public List<IPhysicalValue> OscillSignals
        {
            get
            {
                var list = new List<IPhysicalValue>();

                if (ProtectList != null)
                    list.AddRange(ProtectList.GetPhysOutputList());

                // Switchgear modules add their delayed discrete inputs after the protection
                // outputs, so protection signals always come first in the list.
                foreach (CzgSwitchgearControlBlock item in BlockList.SwitchgearControlBlockList.OfType<CzgSwitchgearControlBlock>())
                    list.AddRange(item.Modules.Select(x => x.DelaysDiscreteInput));

                return list;
            }
        }

        /// <summary>
        /// Аналоговые входы
        /// </summary>
        public CzgAnalogInputsList AnalogInputs { get; set; }

        /// <summary>
        /// Дискретные входы
        /// </summary>
        public CzgDigitalCabinetInputList DigitalCabinetInputList { get; set; }

        /// <summary>
        /// Дискретные выходы
        /// </summary>
        public CzgDigitalCabinetOutputList DigitalCabinetOutputList { get; protected set; }

        /// <summary>
        /// Элементы мнемосхемы
        /// </summary>
        public MnemoSchemeElementList MnemoSchemeElements { get; protected set; }

        /// <summary>
        /// Ethernet-протоколы
        /// </summary>
        public CzgEthernetProtocolList EthernetProtocols { get; private set; }

        /// <summary>
        /// Список сигналов для осциллографирования
        /// </summary>
        public CzgPhysicalValueList PhysicalValueList { get; set; }

        public IndicationMeasuringList IndicationMeasurings { get; private set; }


        /// <summary>
        /// Наборы уставок 
        /// </summary>
        public CZGSettingSuiteList SettingSuiteList { get; private set; }

        /// <summary>
        /// Конфигурационные проверки
        /// </summary>
        public CZGChecks Checks { get; set; }

        public Iec61850Settings Iec61850Settings { get; private set; }

        /// <summary>
        /// Настройки Цикла переустановки
        /// </summary>
        public SettlementCycle.SettlementCycle SettlementCycle { get; private set; }

        /// <summary>
        /// Список Equipment SCD
        /// </summary>
        public EquipmentList EquipmentList { get; set; }

        /// <summary>
        /// Список IMOS настроек Equipment SCD для файла HDR
        /// </summary>
        public Hdr.EquipmentImosSettingList HdrEquipmentImosSettingList { get; set; }

        /// <summary>
        /// Список IMOS настроек Equipment SCD для файла INF
        /// </summary>
        public Inf.EquipmentImosSettingList InfEquipmentImosSettingList { get; set; }

        /// <summary>
        /// Объекты дата-модели, дата-сеты, ...
        /// Выбор объектов, которые нужны клиенту для подписки
        /// </summary>
        public IEDContainer IEDContainer
        {
            get { return IEDContainerParam?.Value; }
            set
            {
                // Assigning before the parameter exists only drops the IEDDataProvider reference;
                // assigning the value the parameter already holds changes nothing.
                if (IEDContainerParam == null)
                    IEDDataProvider = null;
                else if (IEDContainerParam.Value != value)
                {
                    // A new non-null model gets a fresh IEDDataProvider built on its DevContainer;
                    // the old provider is unlinked first so the container never holds two
                    // providers for one configuration.
                    if (value != null)
                    {
                        if (IEDDataProvider != null)
                            DataProviderContainer.UnLink(IEDDataProvider);
                        DataProviderContainer.AttachOrLink(DataProvider, 
                            IEDDataProvider = new IEDDataProvider(value.DevContainer));
                    }
                    else
                        if(IEDDataProvider != null)
                            DataProviderContainer.UnLink(IEDDataProvider); 

                    // The parameter is written only after the provider links are updated, so
                    // anything reading IEDContainer afterwards sees a model whose provider is
                    // already attached.
                    IEDContainerParam.Value = value;
                }
            }
        }


        /// <summary>
        /// Клиент MMS
        /// </summary>
        public MMSClientSettings MmsClientSettings { get; private set; }

        /// <summary>
        /// Заполняет модель МЭК 61850
        /// </summary>
        public void FillIEC61850Model()
        {
            DataProvider.FillIECModel();
        }

        /// <summary>
        /// Модель данных МЭК 61850 из SCD
        /// </summary>
        public IEDContainer SCLContainer { get; set; }


        /// <summary>
        /// Чтение модели данных МЭК 61850 из ARH или из файла рядом с конфигурацией
        /// </summary>
        /// <param name="arhFileName"></param>
        /// <returns></returns>
        public IEDContainer ReadCid(string arhFileName)
        {
            if (string.Compare(Path.GetExtension(arhFileName), Features.ArhFileExtension, true) == 0)
            {
                using (var arhFile = new ArhFile(arhFileName, ArhVersion.None))
                {
                    // The first entry in the archive that matches the CID suffix is used; an
                    // archive without one gives null and no model.
                    string name = arhFile.GetFiles("*" + Features.CidXml).FirstOrDefault();
                    if (name == null) return null;
                    return new IEDContainer(this, arhFile.GetFileName(name), false);
                }
            }

            if (string.Compare(Path.GetExtension(arhFileName), Features.CzgFileExtension, true) == 0)
            {
                // For a .czg file the model is read from the file with the same name and the MMS
                // extension in the same folder, for example cfg.czg gives cfg plus that extension.
                string mmsFileName = Path.Combine(Path.GetDirectoryName(arhFileName),
                    Path.ChangeExtension(Path.GetFileName(arhFileName), Features.MmsFileExtension));
                if (File.Exists(mmsFileName))
                    return new IEDContainer(this, mmsFileName, false);
            }
            return null;
        }

        /// <summary>
        /// Чтение конфигурации MMS клиента из ARH или из файла рядом с конфигурацией
        /// </summary>
        public MMSClient ReadMmsClient(string arhFileName)
        {
            if (string.Compare(Path.GetExtension(arhFileName), Features.ArhFileExtension, true) == 0)
            {
                using (var arhFile = new ArhFile(arhFileName, ArhVersion.None))
                {
                    // Only the first MMS entry in the archive is read. The client uses the
                    // variable tables already held in MmsClientSettings.
                    string name = arhFile.GetFiles($"*{Features.MmsFileExtension}").FirstOrDefault();
                    if (name == null) return null;
                    return new MMSClient(arhFile.GetFileName(name), this, MmsClientSettings.MmsClientVariableTableModalList);
                }
            }

            if (string.Compare(Path.GetExtension(arhFileName), Features.CzgFileExtension, true) == 0)
            {
                string mmsFileName = Path.Combine(Path.GetDirectoryName(arhFileName),
                    Path.ChangeExtension(Path.GetFileName(arhFileName), Features.MmsFileExtension));
                if (File.Exists(mmsFileName))
                    return new MMSClient(mmsFileName, this, MmsClientSettings.MmsClientVariableTableModalList);
            }
            return null;
        }

        /// <summary>
        /// Чтение модели SCL из ARH
        /// </summary>
        public IEDContainer ReadSCL(string arhFileName)
        {
            if (string.Compare(Path.GetExtension(arhFileName), Features.ArhFileExtension, true) == 0)
            {
                using (var arhFile = new ArhFile(arhFileName, ArhVersion.None))
                {
                    // The SCD is looked up by the literal *.scd.xml pattern. Only ARH files are
                    // searched, so a .czg path always gives null.
                    string scdFileName = arhFile.GetFiles("*.scd.xml").FirstOrDefault();
                    if (scdFileName == null) return null;
                    return new IEDContainer(this, arhFile.GetFileName(scdFileName), true);
                }
            }

            return null;
        }

        /// <summary>
        /// Сохраняет SCD для включения в ARH
        /// </summary>
        public void SaveSCLContainer(Stream stream)
        {
            SCLContainer?.Save(stream);
        }


        /// <summary>
        /// Сохранение конфигурации MMS клиента
        /// </summary>
        public void SaveMMSClient(Stream stream)
        {
            MmsClientSettings.MMSClient?.Save(stream);
        }

        public override void AcceptChanges()
        {
            // The base state is committed first, then the model; the MMS client is committed by
            // its settings component inside the base call.
            base.AcceptChanges();
            IEDContainer?.AcceptChanges();
        }

        public override void DeclineChanges()
        {
            base.DeclineChanges();
            IEDContainer?.DeclineChanges();
        }

        /// <summary>
        /// Changes are tracked in the data model and in the MMS client apart from the base
        /// configuration, and any one of them marks the configuration as changed.
        /// </summary>
        public override bool IsChanged =>
               (base.IsChanged ||
                (IEDContainer?.IsChanged ?? false) ||
                (MmsClientSettings.MMSClient?.IsChanged ?? false));

        public CzgSerialPorts SerialPorts { get; private set; }
        public CzgSerialProtocolList SerialProtocols { get; set; }
        public CzgModbusClients ModBusClients { get; private set; }
        public CzgSwitchControls SwitchControls { get; private set; }
        public CzgTempBufferLE TempBufferLE { get; private set; }

        public CzgHirschmann Hirschmann { get; private set; }
        public CzgHirschmann Hirschmann2 { get; private set; }
        public CzgHirschmann Hirschmann3 { get; private set; }
        public CzgFunctionalBlockList FunctionalBlocks { get; private set; }
        public CzgFunctionalBlockList FunctionalBlocksSL { get; private set; }
        public CzgControlPermissions CzgControlPermissions { get; private set; }
        public CzgProgrammableValueTemplateList ProgrammableValues { get; private set; }
        public CzgAdditionalInformationList AdditionalInformationList { get; private set; }
        public CzgManufacterInformationList ManufacterInformationList { get; private set; }



        #region Сохранение Модели дата
        /// <summary>
        /// Сохранение Модели дата
        /// </summary>
        public void SaveIEDContainer(Stream stream)
        {
            IEDContainer?.Save(stream);

        }
        #endregion

        #region Обработчики изменения EthernetProtocols
        /// <summary>
        /// Добавлен сетевой протокол
        /// </summary>
        private void EthernetProtocolsAdded(object sender, EventArgs e)
        {
            // The model and MMS client are created only for an IEC 61850 protocol added outside
            // loading; during loading, LoadDataModelAndMmsClient reads them from the file instead.
            if (ConfigState != CzgConfigState.Loading && sender is CzgEthernetProtocol ethProtocol && ethProtocol.IsIec61850 && this.MustHaveMMSClientAnd61850DataModel())
            {
                CreateIEDContainer();
                CreateMMSClient();
            }

        }

        /// <summary>
        /// Удален сетевой протокол
        /// </summary>
        private void EthernetProtocolsRemoved(object sender, EventArgs e)
        {
            // When no protocol needs the data model any more, the model and the MMS signals are
            // emptied rather than set to null, so the parameters and providers stay in place for a
            // later re-add.
            if (!this.MustHaveMMSClientAnd61850DataModel())
            {
                IEDContainer?.DevContainer?.SubElements.Clear();
                MmsClientSettings.MMSClient?.RemoveAllImosMmsClientSignals();
            }
            // Removing an IEC 61850 protocol clears the switch DSP state whether or not another
            // protocol still needs the data model.
            if (sender is CzgEthernetProtocol ethernetProtocol && ethernetProtocol.IsIec61850)
            {
                SwitchControls.ClearSwitchDspState();
            }
        }


        #endregion


        #region Обработчики смены активной группы уставок
        /// <summary>
        /// Вызывается при смене активной группы уставок
        /// </summary>
        private void SettingSuiteListOnActiveSettingGroupChanged(object sender, EventArgs e)
        {
            if (CzgVersion >= (CZGVersion)"4.5.0.7" && SubscribedParameterList != null)
            {
                foreach (SubscribedParameter param in SubscribedParameterList.ToList())
                    param.Parameter.ValuesCountChanged(null, new SettingsGroupChengeEventArgs(SettingsGroupCount,
                        SettingSuiteList.ActiveSettingsIndex));
            }
        }
        #endregion
        #region IConfigLoadState
        /// <summary>
        /// Получить модель IEC61850
        /// </summary>
        /// <returns></returns>
        public Root GetIEDContainer()
        {
            return IEDContainer;
        }

        /// <summary>
        /// Получить параметр модели IEC61850
        /// </summary>
        /// <returns></returns>
        public CZGParameter<IEDContainer> GetIEDContainerParam()
        {
            return IEDContainerParam;
        }
        /// <summary>
        /// Получить параметр MMS клиента
        /// </summary>
        /// <returns></returns>
        public CZGParameter<MMSClient> GetMMSClientParam()
        {
            return MmsClientSettings.MMSClientParam;
        }
        #endregion
        /// <summary>
        /// Создаёт новую модель данных
        /// </summary>
        public void CreateIEDContainer()
        {
            // An existing model with an empty device container is refilled with defaults instead
            // of being replaced, so references to the model object stay valid.
            if (IEDContainer != null)
            {
                if (IEDContainer.DevContainer?.SubElements.IsEmpty() ?? false)
                    IEDContainer.DevContainer.FillDefault();
            }
            else
                IEDContainer = new IEDContainer(this, "", false);
        }

        /// <summary>
        /// Создаёт новую конфигурацию MMS клиента
        /// </summary>
        public void CreateMMSClient()
        {
            // An existing MMS client is never replaced, so repeated protocol additions keep the
            // configured client.
            if (MmsClientSettings.MMSClient != null) return;
            MmsClientSettings.MMSClient = new MMSClient(string.Empty, this, MmsClientSettings.MmsClientVariableTableModalList);
        }

        /// <summary>
        /// Загрузка конфига MMS Клиента и модели данных 61850 из ARH или CZG
        /// </summary>
        /// <param name="fileName">имя файла</param>
        public void LoadDataModelAndMmsClient(string fileName)
        {
            // Without a protocol that needs them, neither the model nor the client is read, and
            // both keep their current values.
            if (!this.MustHaveMMSClientAnd61850DataModel()) return;

            // The model is read from the ARH archive or from the .mms file next to a .czg file;
            // any other extension gives null and a new empty model is created.
            IEDContainer = ReadCid(fileName);
            if (IEDContainer == null)
                CreateIEDContainer();
            else
            {
                // External links and the used-model sync run only for a model read from file; a
                // freshly created model skips them.
                IEDContainer.DevContainer.LinkExternObjects();
                SyncEckUsedModel();
            }

            // A client already set, for example by CreateMMSClient during an earlier protocol
            // event, takes precedence over the one in the file.
            MmsClientSettings.MMSClient = MmsClientSettings.MMSClient ?? ReadMmsClient(fileName);
            if (MmsClientSettings.MMSClient == null) CreateMMSClient();
            MmsClientSettings.MMSClient?.FirstLoadMmsImos();
            // HasSubscribers is compared with null, so this sync runs whenever DataProvider is
            // set, whatever the subscriber state.
            if (DataProvider?.HasSubscribers != null)
                DataProvider.SyncConfigToDataModel();
            if (this.SettlementCycleSupported())
                DataProvider?.SyncSettlementSource();
            if (this.SettlementCycleSupported())
                DataProvider?.SyncSettlementSource();
            // The snapshots come last so the state after all syncs counts as the unchanged
            // baseline for IsChanged. IEDContainer is not null here because CreateIEDContainer
            // always assigns one when reading fails.
            IEDContainer.Snapshot("");
            MmsClientSettings.MMSClient?.Snapshot("");
        }


        /// <summary>
        /// Использовать FlexLogic
        /// </summary>
        public bool UseFlexLogic
        {
            get => this.GetCzgParameterValue(UseFlexLogic_Param);
            set
            {
                if(UseFlexLogic_Param.Value != value)
                {
                    this.SetCzgParameterValue(UseFlexLogic_Param, value);
                    var handler = FlexLogicUsableChanged;

                    // The parameter value changes at any time, but listeners are told only after
                    // loading, so loading a file raises no FlexLogicUsableChanged.
                    if (_loaded)
                        handler?.Invoke(this, EventArgs.Empty);
                }
            }
        }


        [field: NonSerialized]
        public event EventHandler FlexLogicUsableChanged;

        [field: NonSerialized]
        public event EventHandler SettingsGroupCountChanged;

        /// <summary>
        /// Количество групп уставок
        /// </summary>
        public int SettingsGroupCount
        {
            get => this.GetCzgParameterValue(SettingsGroupCount_Param);
            set
            {
                if (SettingsGroupCount_Param.Value != value)
                {
                    this.SetCzgParameterValue(SettingsGroupCount_Param, value);
                    if (CzgVersion >= (CZGVersion) "4.5.0.7")
                    {
                        foreach (SubscribedParameter param in SubscribedParameterList.ToList())
                            param.Parameter.ValuesCountChanged(null, new SettingsGroupChengeEventArgs(value,
                                SettingSuiteList.ActiveSettingsIndex));
                    }

                    SettingsGroupCountChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Подписать значения параметра на изменение кол. групп уставок
        /// </summary>
        public void SubscribeParam<T>(CZGParameter<T> param)
        {
            if (param == null) return;
            // A new subscriber is first resized to the current suite count and active index so it
            // matches the parameters already subscribed.
            param.ValuesCountChanged(null, new SettingsGroupChengeEventArgs(SettingSuiteList.Count, 
                SettingSuiteList.ActiveSettingsIndex));
            SubscribedParameterList.Add(param);
        }
        /// <summary>
        /// Отписать ссылочный(в случае обратной отписки) параметр от изменения кол. групп уставок 
        /// </summary>
        public void UnSubscribeParam<T>(CZGParameter<T> param, int activeIndex = -1)
        {
            if (param == null) return;
            SubscribedParameterList.Remove(param);
            // Unsubscribing collapses the parameter to a single value, taken from activeIndex, or
            // from the active group when activeIndex is negative (the default -1).
            param.ValuesCountChanged(null, new SettingsGroupChengeEventArgs(1,
                activeIndex < 0 ? SettingSuiteList.ActiveSettingsIndex : activeIndex));
        }
        /// <summary>
        /// Отписать ссылочный параметр (при перезагрузке конфига или в порядке очистки)
        ///  просто отписывает параметр без изменений его значений
        /// </summary>
        public void JustUnSubscribeParam<T>(CZGParameter<T> param)
        {
            if (param == null) return;
            SubscribedParameterList.Remove(param);
        }


        /// <summary>
        /// Пользовательские функции ДВС
        /// </summary>
        public CzgUserFunctions UserFunctions { get; private set; }

        /// <summary>
        /// Сигналы Состояние СДВС
        /// </summary>
        public CzgDspStateSignalsList DspStates { get; private set; }

        /// <summary>
        /// Сигналы Состояние ССФ
        /// </summary>
        public CzgSSFStateSignalsList SSFStates { get; private set; }

        /// <summary>
        /// Список идентификаторов структуры сигнатуры широковещательного потока
        /// </summary>
        public CzgSmvBlockAddressIdentifierList SmvBlockAddressIdentifiers { get; private set; }
        /// <summary>
        /// Настройки БПП
        /// </summary>
        public CzgUserData UserData { get; private set; }

        /// <summary>
        /// список ведомых IEC103
        /// </summary>
        public CzgIec103SlaveList Iec103Slaves { get; private set; }

        /// <summary>
        /// Ресурсы конфигурации
        /// </summary>
        public CzgConfigResources ConfigResources { get; private set; }

        /// <summary>
        /// список внутренних дпс
        /// </summary>
        public List<LzgInternalDspCommand> InternalDspCommands { get; set; }

        /// <summary>
        /// Список серверов клиента IEC-104
        /// </summary>
        public CzgIec104ClientServerList CzgIec104ClientSettings { get; private set; }

        /// <summary>
        /// Список клиентов IEC-104
        /// </summary>
        public CzgIec104ClientList Iec104ClientList { get; private set; }

        /// <summary>
        /// Список команд IEC-104
        /// </summary>
        public CzgIec104CommandList Iec104CommandList { get; private set; }

        /// <summary>
        /// Список сигналов Состояние блока
        /// </summary>
        public CzgBlockStateDiagSignalList BlockStateDiagSignalList { get; private set; }

        /// <summary>
        /// Список сигналов для внешних сообщений
        /// </summary>
        public CzgBlockExtStateSignalList BlockExtStateSignalList { get; private set; }

        /// <summary>
        /// Есть ли температура на процессоре
        /// </summary>
        public bool HasCPUTempSensor =>
            CzgVersion >= (CZGVersion)"4.5.0.5" &&
            (BlockList?.CpuBlock?.LzgBlock?.HasProcTemperatureSensor ?? false);

        /// <summary>
        /// Есть ли температура на плате
        /// </summary>
        public bool HasBoardTempSensor => CzgVersion >= (CZGVersion)"4.4.0.0" &&
                                          (BlockList?.CpuBlock?.LzgBlock != null) &&
                                          BlockList.CpuBlock.LzgBlock.TemperatureSensorComPortIrq != 0;

        /// <summary>
        /// HirschmannExists is read without a null check on LzgBlock; only a missing CpuBlock is
        /// treated as not installed.
        /// </summary>
        public bool HirschmannInstalled => CzgVersion >= (CZGVersion)"4.5.0.1"
            && BlockList.CpuBlock?.LzgBlock.HirshmannExists == true;

        public bool HirschmannInstalledEthernet2 => CzgVersion >= (CZGVersion)"4.5.1.1" &&
                                                    BlockList.CpuBlock?.LzgBlock.HirshmannExists2 == true;

        /// <summary>
        /// Only the first SV sensor block is checked, and it must be an LzgSensorSmv2 that reports
        /// a Hirschmann switch.
        /// </summary>
        public bool HirschmannInstalledEthernet3 => CzgVersion >= (CZGVersion)"4.5.1.1" 
                &&  BlockList.SVSensorBlocks != null && BlockList.SVSensorBlocks.Count > 0 && 
                    BlockList.SVSensorBlocks.First().LzgBlock is LzgSensorSmv2 smv &&
                    smv.HirshmannExists;

        /// <summary>
        /// Максимально возможное количество точек в слайсе для данной версии ЛЗГ
        /// </summary>
        public int MaxOscillographySliceSize
        {
            get
            {
                //Если есть параметр ограничения основного предела - используем его
                if (LZGConfig.LimitsList.Soft_Oscill__SliseSize != null) return int.Parse(LZGConfig.LimitsList.Soft_Oscill__SliseSize.DefaultValue);
                //Если версия младше 4.1.0.4, то лимит 96, иначе 144
                return LzgVersion < (CZGVersion) "4.1.0.4" 
                    ? MaxOscillographySliceSizeBeforeLzg4104 
                    : MaxOscillographySliceSizeAfterLzg4104;
            }
        }

        [field: NonSerialized]
        public event EventHandler ActiveSettingGroupChanged;

        /// <summary>
        /// Вызвать событие смены текущей группы уставок
        /// </summary>
        public void OnActiveSettingGroupChanged()
        {
            ActiveSettingGroupChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
