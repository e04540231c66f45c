using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.Properties;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.LZG2.Registrator;
using Melrevio.CZGLib.LZG2.Blocks.SV;
using Melrevio.CZGLib.LZG2.FuncBlocks;
using Melrevio.CZGLib.LZG2.Variables;
using Melrevio.CZGLib.LZG2.CalcMeasuring;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// Конфиг библиотеки CZG, представляющий LZG версии 2.0
    /// </summary>
    [Serializable]
    public class LzgConfig2 : LZGConfig
    {
        #region Поля

        /// <summary>
        /// Модели управления
        /// </summary>
        public LzgCtlModelList CtlModelList { get; private set; }

        /// <summary>
        /// Модели вызова для управления ВВ в ГОСТ МЭК 60870-5 протоколе
        /// </summary>
        public LzgCtlModelMbList CtlModelMbList { get; private set; }
        
        /// <summary>
        /// Функциональные блоки
        /// </summary>
        public LzgFunctionalBlocksList FunctionalBlocksList { get; private set; }

        /// <summary>
        /// Логические функции
        /// </summary>
        public LzgLogicFuncsList LogicFuncsList { get; private set; }

        /// <summary>
        /// Описание выходов в пакет аналоговых сигналов
        /// </summary>
        public LzgDescriptionSensorOutputsList DescriptionSensorOutputsList { get; private set; }

        /// <summary>
        /// Параметры сигналов выходов в пакет аналоговых сигналов
        /// </summary>
        public LzgSensorOutputParametersList SensorOutputParametersList { get; private set; }

        /// <summary>
        /// Блоки датчиков
        /// </summary>
        public LzgSensorsList2 SensorList { get; private set; }

        /// <summary>
        /// Блоки датчиков SMV
        /// </summary>
        public LzgSensorsSmvList2 SmvInputBlocks { get; private set; }

        /// <summary>
        /// Блоки питания и управления
        /// </summary>
        public LzgSupplyAndControlBlocksList SupplyAndControlBlocks { get; private set; }

        /// <summary>
        /// Блоки индикации
        /// </summary>
        public LzgIndicationBlocksList IndicationBlocks { get; private set; }

        /// <summary>
        /// Блоки дискретных сигналов
        /// </summary>
        public LzgDigitalInputsBlocksList DigitalInputsBlocks { get; private set; }

        /// <summary>
        /// Блоки выходных дискретных сигналов
        /// </summary>
        public LzgDigitalOutputsBlocksList DigitalOutputsBlocks { get; private set; }

        /// <summary>
        /// Блоки входных и выходных дискретных сигналов
        /// </summary>
        public LzgDigitalInputsOutputsBlockList DigitalInputsOutputsBlocks { get; private set; }

        /// <summary>
        /// Типы DSP
        /// </summary>
        public LzgDspTypeList DspTypes { get; private set; }

        /// <summary>
        /// Блоки процессора
        /// </summary>
        public LzgCpuBlocksList CpuBlocks { get; private set; }

        /// <summary>
        /// Блоки процессора SV
        /// </summary>
        public LzgCpuSvBlockList CpuSvBlocks { get; private set; }

        /// <summary>
        /// Блоки виртуальных выходов
        /// </summary>
        public LzgOutputVirtualBlocksList OutputVirtualBlocks { get; private set; }

        /// <summary>
        /// Блоки виртуальных входов
        /// </summary>
        public LzgVirtualInputsBlockList VirtualInputsBlocks { get; private set; }

        /// <summary>
        /// Блоки соединений
        /// </summary>
        public LzgConnectionBlockList ConnectionBlocks { get; private set; }

        /// <summary>
        /// Элементы соединений
        /// </summary>
        public LzgConnectionBlockSlotList ConnectionBlockSlots { get; private set; }

        /// <summary>
        /// Типы блоков
        /// </summary>
        public LzgBlockTypeDescriptionList BlockTypeDescriptionList { get; private set; }

        /// <summary>
        /// Цепи схемы
        /// </summary>
        public LzgChainFunctionList2 ChainFunctionList { get; private set; }

        /// <summary>
        /// Защиты
        /// </summary>
        public LzgProtectsList2 ProtectList { get; private set; }

        /// <summary>
        /// Объекты защиты
        /// </summary>
        public LzgProtectObjectsList ProtectObjects { get; private set; }

        /// <summary>
        /// Поддерживаемые программой протоколы
        /// </summary>
        public LzgProgramProtocolsList ProgramProtocols { get; private set; }

        /// <summary>
        /// Сигналы обслуживания/ рекомендуемая аварийная сигнализация (РАС)
        /// </summary>
        public LzgServiceSignalList ServiceSignalList { get; private set; }

        /// <summary>
        /// Блоки кассет
        /// </summary>
        public LzgCassetteList CassetteList { get; private set; }

        /// <summary>
        /// События клавиатуры
        /// </summary>
        public LzgKeyboardEventList KeyboardEvents { get; private set; }

        /// <summary>
        /// Разделы программы
        /// </summary>
        public ProgramSectionList ProgramSectionList { get; private set; }

        /// <summary>
        /// Буфер кода
        /// </summary>
        public CodeBufferList CodeBufferList { get; private set; }

        /// <summary>
        /// Описания функций библиотечных процессоров
        /// </summary>
        public LzgLibFunctionList LibFunctionList { get; private set; }

        /// <summary>
        /// Функции пересчета из простого типа при программировании
        /// </summary>
        public LzgSimpleTypeList SimpleTypeList { get; private set; }

        /// <summary>
        /// Описания библиотечных примитивов DSP
        /// </summary>
        public LibDspPrimitiveList LibDspPrimitives { get; set; }

        /// <summary>
        /// Блоки аналоговых сигналов в программе
        /// </summary>
        public LzgVirtualAnalogInputBlocksList VirtualAnalogInputsBlocks { get; private set; }

        /// <summary>
        /// Блоки передатчиков
        /// </summary>
        public LzgTransceiverBlockList TransceiverBlocks { get; private set; }

        /// <summary>
        /// Доступные флеш диски (файловая система)
        /// </summary>
        public CompactFlashList CompactFlashList { get; private set; }
        
        /// <summary>
        /// Источники переключения групп источников
        /// </summary>
        public LzgGroupsSwitchingSourceList GroupsSwitchingSources { get; private set; }

        /// <summary>
        /// Блоки линейных фильтров
        /// </summary>
        public LzgLinearFilterBlocksList LinearFilterBlocksList { get; private set; }

        /// <summary>
        /// Блоки усилителей мощности
        /// </summary>
        public LzgPowerAmplifierBlocksList PowerAmplifierBlocksList { get; private set; }

        /// <summary>
        /// Интерфейс выключателя
        /// </summary>
        public LzgSwitchgearControlBlocksList SwitchgearControlBlocks { get; private set; }
        
        /// <summary>
        /// Блоки расчетных значений осциллограммы аварии
        /// </summary>
        public LzgWaveFaultCalcBlockList WaveFaultCalcBlocks { get; private set; }

        /// <summary>
        /// Блоки измеренных значений осциллограммы аварии
        /// </summary>
        public LzgWaveFaultIzmerBlockList WaveFaultIzmerBlocks { get; private set; }

        /// <summary>
        /// Дискретные входы для осциллографирования аварии
        /// </summary>
        public LzgWaveFaultDiscreteInputsSignalList WaveFaultDiscreteInputsSignals { get; private set; }

        /// <summary>
        /// Дискретные выходы для осциллографирования аварии
        /// </summary>
        public LzgWaveFaultDiscreteOutputsSignalList WaveFaultDiscreteOutputsSignals { get; private set; }

        /// <summary>
        /// Блоки программируемых ключей в блоке "Основные"
        /// </summary>
        public LzgESwitchKeyBlocksList ESwitchKeyBlocksList { get; private set; }

        /// <summary>
        /// Словарь шаблонов массивов ПИС
        /// </summary>
        public readonly Dictionary<String, LzgProgrammableValueList> ProgrammableValueTemplatesList = new Dictionary<string, LzgProgrammableValueList>();

        /// <summary>
        /// Имена программируемых ключей по умолчанию
        /// </summary>
        public ESwitchKeysDefaultNameSection ESwitchKeysDefaultNameSection { get; private set; }
        
        /// <summary>
        ///  Привязки модулей и индикаторов между собой
        /// </summary>
        public ModuleIndicationBindings ModuleIndicationBinding { get; private set; }

        /// <summary>
        /// Возвращает блоки заданного типа
        /// </summary>
        public IEnumerable<LzgBlock2> GetBlocksOfType(LzgBlockType2 blockType)
        {
            // The filter is lazy. Each enumeration reads BlockList again and rebuilds the whole
            // array. An empty sequence means no block of that type, not an error.
            return BlockList
                .Where(item => item.BlockType == blockType);
        }

        /// <summary>
        /// Язык вывода информации из LZG
        /// </summary>
        public CzgConfigLanguage Language
        {
            // Plain access to the backing field. Nothing here reloads or re-reads text when the
            // language changes.
            get { return language; }
            set { language = value; }
        }

        /// <summary>
        /// Служебный интерфейс, по которому передаются широкие сигналы (ППС)
        /// </summary>
        public LzgDigitalProcessBlockList DigitalProcessBlock { get; private set; }

        /// <summary>
        /// Интерфейс линии
        /// </summary>
        public LzgLineInterfaceBlockList LineInterfaceBlock { get; private set; }
        /// <summary>
        /// Имена ошибок диагностики
        /// </summary>
        public LzgDiagErrorsNames DiagErrorsNames { get; private set; }

        /// <summary>
        /// Таблица переключений усиления первичных значений в программе 
        /// </summary>
        public LzgPowerAmpliferSignalList PowerAmpliferSignalList { get; private set; }

        #endregion

        /// <summary>
        /// Список всех блоков
        /// </summary>
        public IList<LzgBlock2> BlockList
        {
            // Only the block lists chained below count as blocks. A new block list must be added
            // to this chain to appear here or in GetBlocksOfType.
            get
            {
                // A new array is built on every access, so changes to the returned list never
                // reach the component lists, and repeated calls repeat the work. The blocks come
                // grouped in the fixed order of this chain, starting with sensors. Cast and Concat
                // throw ArgumentNullException if any of these lists is still null, as happens
                // before the components are created.
                return SensorList.Cast<LzgBlock2>()
                    .Concat(SupplyAndControlBlocks)
                    .Concat(IndicationBlocks)
                    .Concat(DigitalInputsBlocks)
                    .Concat(DigitalOutputsBlocks)
                    .Concat(CpuBlocks)
                    .Concat(OutputVirtualBlocks)
                    .Concat(DigitalInputsOutputsBlocks)
                    .Concat(ConnectionBlocks)
                    .Concat(VirtualInputsBlocks)
                    .Concat(SyncBlocks)
                    .Concat(SmvInputBlocks)
                    .Concat(VirtualAnalogInputsBlocks)
                    .Concat(TransceiverBlocks)
                    .Concat(CpuSvBlocks)
                    .Concat(LinearFilterBlocksList)
                    .Concat(PowerAmplifierBlocksList)
                    .Concat(SwitchgearControlBlocks)
                    .Concat(WaveFaultCalcBlocks)
                    .Concat(ESwitchKeyBlocksList)
                    .Concat(DigitalProcessBlock)
                    .Concat(LineInterfaceBlock)
                    .ToArray();
            }
        }

        /// <summary>
        /// Список ограничений
        /// </summary>
        public LzgLimitsList LimitsList { get; private set; }

        /// <summary>
        /// Описание буферных логических не локализованных переменных
        /// </summary>
        public LzgListLogicBuffers ListLogicBuffers { get; private set; }
        
        /// <summary>
        /// Блоки синхронизации
        /// </summary>
        public LzgSyncBlocksList SyncBlocks { get; private set; }

        /// <summary>
        /// Стандартизированные имена протоколов в наименованиях регистратора
        /// </summary>
        public LzgClockSyncStandardList ClockSyncStandards { get; private set; }
        
        /// <summary>
        /// Описание источников синхронизации хода в контроллере и их обозначений в архиве осциллограмм и сообщений
        /// </summary>
        public LzgSyncSourceList SyncSourceList { get; private set; }

        /// <summary>
        /// Последовательные программные интерфейсы
        /// </summary>
        public LzgProgrammInterfaceList ProgrammInterfaceList { get; private set; }

        /// <summary>
        /// Привилегии прав пользователей системы
        /// </summary>
        public LzgSystemPermissionsList SystemPermissionsList { get; private set; }

        /// <summary>
        /// Описание рабочих частот терминала
        /// </summary>
        public LzgWorkingFrequencyList WorkingFrequencyList { get; private set; }

        /// <summary>
        /// Размеры буферных списков для передачи по ОРС
        /// </summary>
        public LzgOpcBufferSizeList OpcBufferSizeList { get; private set; }
        
        /// <summary>
        /// Дополнительные выводы блока БЛС
        /// </summary>
        public LzgTempBufferLE TempBufferLE { get; private set; }
        
        /// <summary>
        /// Кнопки управления
        /// </summary>
        public LzgOperationalKeysList OperationalKeysList { get; private set; }

        /// <summary>
        /// Коды функций реле защиты (идентификаторы прибора)
        /// </summary>
        public LZGFunctionalityCodeList FunctionalityCodeList { get; private set; }

        /// <summary>
        /// Описания уставок для ЛЭ
        /// </summary>
        public LzgDescriptionUstLE DescriptionUstLE { get; private set; }

        /// <summary>
        /// Описания RegState DSP
        /// </summary>
        public LzgRegStateDSPList RegStateDSPList { get; private set; }


        /// <summary>
        /// MMS параметры
        /// </summary>
        public LzgMmsAuxSignalsList MmsAuxSignalsList { get; private set; }

        /// <summary>
        /// RegSSF (возможности терминала в регистратор)
        /// </summary>
        public LzgRegSSFList RegSSFList { get; private set; }

        public LzgHirschmannParams HirschmannParams { get; private set; }

        /// <summary>
        /// Версия конфигурации прав доступа
        /// </summary>
        public CZGVersion LzgPermissionVersion { get; private set; }

        /// <summary>
        /// Описания состояний ISV блоков
        /// </summary>
        public LzgSmvBlockStatesList SmvBlockStatesList { get; private set; }

        /// <summary>
        /// Состояние сигналов ISV блоков
        /// </summary>
        public LzgSmvBlocksSignalStateList SmvBlocksSignalStates { get; private set; }

        /// <summary>
        /// Список значений наборов данных SV
        /// </summary>
        public LzgSVDataSetValueList SVDataSetValueList { get; private set; }

        /// <summary>
        /// Список значений блоков SVInputsParameters
        /// </summary>
        public LzgSVInputsParametersList SVInputsParametersList { get; private set; }

        /// <summary>
        /// NetInterface
        /// </summary>
        public LzgEthernetInterfaceList EthernetInterfaceList { get; private set; }

        /// <summary>
        /// Сигналы блока UserData
        /// </summary>
        public LzgUserData UserData { get; private set; }

        /// <summary>
        /// все вычислительные и измерительные функции
        /// </summary>
        public LZGCalcMeasuringFuncList CalcMeasuringFuncList { get; private set; }

        /// <summary> 
        /// Типы символьных адресов
        /// </summary>
        public LzgAddressTypeList AddressTypes { get; private set; }

        /// <summary>
        /// Описание пунктов меню ИЦО
        /// </summary>
        public LzgECKMenuItems ECKMenuItems { get; private set; }

        /// <summary>
        /// Описание команд ИЦО
        /// </summary>
        public LzgECKCommands ECKCommands { get; private set; }

        /// <summary>
        /// Описания состояний DSP WB блоков
        /// </summary>
        public LzgCpuSvStatesList CpuSvStatesList { get; private set; }

        /// <summary>
        /// Индикация - Столбцы
        /// </summary>
        public LzgIndicationColumnNamesList IndicationColumnNamesList { get; private set; }

        /// <summary>
        /// Индикация - Кнопки управления Sepam-2000
        /// </summary>
        public LzgOperationalKeysNamesSepam2000List OperationalKeysNamesSepam2000List { get; private set; }

        /// <summary>
        /// Индикация - Кнопки управления
        /// </summary>
        public LzgOperationalKeysNamesList OperationalKeysNamesList { get; private set; }
        /// <summary>
        /// Частоты SV
        /// </summary>
        public LzgSVFrequencyList SvFrequencyList { get; private set; }

        /// <summary>
        /// LzgSizeGooseInOutMsg
        /// </summary>
        public LzgSizeGooseInOutMsg SizeGooseInOutMsg { get; private set; }

        /// <summary>
        /// Суммированные значения шаблонов ПИС
        /// </summary>
        public LzgProgrammableValueList ProgrammableValueList { get; private set; }

        /// <summary>
        /// Программируемые функции - Шаблоны дискре. ПИС 
        /// </summary>
        public LzgProgrammableDITemplates ProgrammableDITemplates { get; private set; }

        /// <summary>
        /// Список прерываний DSP
        /// </summary>
        public LzgInternalDspCommandList InternalDspCommandList { get; private set; }

        /// <summary>
        /// Регистр эксплуатационного обслуживания.Перечень параметров регистра эксплуатационного обслуживания
        /// </summary>
        public LzgServiceList ServiceList { get; private set; }

        /// <summary>
        /// Биты информации о терминале
        /// </summary>
        public LzgTerminalInfoBitsList TerminalInfoBitsList { get; private set; }

        /// <summary>
        /// Выключательоное устройство
        /// </summary>
        public LzgSwitchgearControlNames SwitchgearControlNames { get; private set; }
        
        /// <summary>
        /// ManufactureInformation
        /// </summary>
        public LzgManufactureInformationList ManufactureInformationList { get; private set; }

        #region Общие методы

        /// <summary>
        /// Not serialized. An instance restored by binary serialization does not run the
        /// constructor, so this field then holds the enum's default value rather than the
        /// culture-based choice.
        /// </summary>
        [NonSerialized]
        private Melrevio.CZGLib.CZG.CzgConfigLanguage language;

        /// <summary>
        /// The output language is taken from the UI culture of the thread that creates the config,
        /// not from the loaded file.
        /// </summary>
        public LzgConfig2()
        {
            // Maps the UI culture name to a language code by its prefix. For example, "en-US"
            // gives 2, "es-ES" gives 3, and any other name such as "ru-RU" gives 1. Only the
            // prefix is tested, so every name beginning with "en" or "es" counts.
            Language = (CzgConfigLanguage)(Thread.CurrentThread.CurrentUICulture.Name.StartsWith("en") ? 2 :
                                Thread.CurrentThread.CurrentUICulture.Name.StartsWith("es") ? 3 : 1);
        }
        /// <summary>
        /// Each assignment inside the initializer sets the property and also puts the same instance
        /// into the returned array. Elements are evaluated left to right, so a property assigned
        /// further down is still null while the constructors above it run. Keep that in mind when
        /// moving lines or adding a component that reads another one from its owner.
        /// </summary>
        protected override IEnumerable<ILzgComponent> CreateComponents()
        {
            // The array order matches the order of assignment below. Adding a property without an
            // entry here leaves it null after construction.
            return new ILzgComponent[]
            {
            #region Создание элементов
            CodeLibMap = new LZGCodeLibMap(this),
            ModBusCodeLibMap = new LZGModBusCodeLibMap(this),
            UnitList = new LzgUnitList2(this),
            ProgramProtocols = new LzgProgramProtocolsList(this),
            HardwareInterfaceList = new LzgHardwareInterfaceList(this),
            InterfaceList = new LZGInterfaceList(this),
            Registrator = new LZGRegistrator(this),

            RegistratorDefaultNamesJournals = new LZGRegistratorParameters(this),
            DescriptionSensorOutputsList = new LzgDescriptionSensorOutputsList(this),
            BlockTypeDescriptionList = new LzgBlockTypeDescriptionList(this),
            SensorOutputParametersList = new LzgSensorOutputParametersList(this),
            SupplyAndControlBlocks = new LzgSupplyAndControlBlocksList(this),
            OperationalKeysList = new LzgOperationalKeysList(this),
            IndicationBlocks = new LzgIndicationBlocksList(this),
            DigitalInputsBlocks = new LzgDigitalInputsBlocksList(this),
            DigitalOutputsBlocks = new LzgDigitalOutputsBlocksList(this),
            DigitalInputsOutputsBlocks = new LzgDigitalInputsOutputsBlockList(this),
            ClockSyncStandards = new LzgClockSyncStandardList(this),
            SyncSourceList = new LzgSyncSourceList(this),
            SyncBlocks = new LzgSyncBlocksList(this),
            SensorList = new LzgSensorsList2(this),
            DspTypes = new LzgDspTypeList(this),
            CpuBlocks = new LzgCpuBlocksList(this),
            OutputVirtualBlocks = new LzgOutputVirtualBlocksList(this),
            VirtualInputsBlocks = new LzgVirtualInputsBlockList(this),
            ConnectionBlocks = new LzgConnectionBlockList(this),
            ConnectionBlockSlots = new LzgConnectionBlockSlotList(this),
            VirtualAnalogInputsBlocks = new LzgVirtualAnalogInputBlocksList(this),
            TransceiverBlocks = new LzgTransceiverBlockList(this),
            ChainFunctionList = new LzgChainFunctionList2(this),
            ProtectList = new LzgProtectsList2(this),
            ProtectObjects = new LzgProtectObjectsList(this),
            ServiceSignalList = new LzgServiceSignalList(this),
            CabinetElementList = new LzgCabinetElementList(this),
            CassetteList = new LzgCassetteList(this),
            SensorAnalogInputCollectionList = new LzgSensorAnalogInputCollectionList(this),
            KeyboardEvents = new LzgKeyboardEventList(this),

            ProgramSectionList = new ProgramSectionList(this),
            CodeBufferList = new CodeBufferList(this),
            LibFunctionList = new LzgLibFunctionList(this),
            SimpleTypeList = new LzgSimpleTypeList(this),
            LibDspPrimitives = new LibDspPrimitiveList(this),
            CompactFlashList = new CompactFlashList(this),
            LimitsList = new LzgLimitsList(this),
            ListLogicBuffers = new LzgListLogicBuffers(this),
            ProgrammInterfaceList = new LzgProgrammInterfaceList(this),
            SystemPermissionsList = new LzgSystemPermissionsList(this),
            WorkingFrequencyList = new LzgWorkingFrequencyList(this),
            OpcBufferSizeList = new LzgOpcBufferSizeList(this),
            TempBufferLE = new LzgTempBufferLE(this),
            FunctionalityCodeList = new LZGFunctionalityCodeList(this),
            DescriptionUstLE = new LzgDescriptionUstLE(this),
            RegStateDSPList = new LzgRegStateDSPList(this),
            MmsAuxSignalsList = new LzgMmsAuxSignalsList(this),
            RegSSFList = new LzgRegSSFList(this),
            HirschmannParams = new LzgHirschmannParams(this),
            LogicFuncsList = new LzgLogicFuncsList(this),
            FunctionalBlocksList = new LzgFunctionalBlocksList(this),
            SVDataSetValueList = new LzgSVDataSetValueList(this),
            SVInputsParametersList = new LzgSVInputsParametersList(this),
            SmvInputBlocks = new LzgSensorsSmvList2(this),
            SmvBlockStatesList = new LzgSmvBlockStatesList(this),
            SmvBlocksSignalStates = new LzgSmvBlocksSignalStateList(this),
            CtlModelList = new LzgCtlModelList(this),
            CtlModelMbList = new LzgCtlModelMbList(this),
            EthernetInterfaceList = new LzgEthernetInterfaceList(this),
            UserData = new LzgUserData(this),
            CalcMeasuringFuncList = new LZGCalcMeasuringFuncList(this),
            AddressTypes = new LzgAddressTypeList(this),
            CpuSvBlocks = new LzgCpuSvBlockList(this),
            GroupsSwitchingSources = new LzgGroupsSwitchingSourceList(this),
            ECKMenuItems = new LzgECKMenuItems(this),
            ECKCommands = new LzgECKCommands(this),
            CpuSvStatesList = new LzgCpuSvStatesList(this),
            IndicationColumnNamesList = new LzgIndicationColumnNamesList(this),
            OperationalKeysNamesSepam2000List = new LzgOperationalKeysNamesSepam2000List(this),
            OperationalKeysNamesList = new LzgOperationalKeysNamesList(this),
            SvFrequencyList = new LzgSVFrequencyList(this),
            LinearFilterBlocksList = new LzgLinearFilterBlocksList(this),
            PowerAmplifierBlocksList = new LzgPowerAmplifierBlocksList(this),
            SizeGooseInOutMsg = new LzgSizeGooseInOutMsg(this),
            ProgrammableDITemplates = new LzgProgrammableDITemplates(this),
            ProgrammableValueList = new LzgProgrammableValueList(this),

            InternalDspCommandList = new LzgInternalDspCommandList(this),
            ServiceList = new LzgServiceList(this),
            TerminalInfoBitsList = new LzgTerminalInfoBitsList(this),
            SwitchgearControlBlocks = new LzgSwitchgearControlBlocksList(this),
            SwitchgearControlNames = new LzgSwitchgearControlNames(this),
            ManufactureInformationList = new LzgManufactureInformationList(this),
            WaveFaultCalcBlocks = new LzgWaveFaultCalcBlockList(this),
            WaveFaultIzmerBlocks = new LzgWaveFaultIzmerBlockList(this),
            WaveFaultDiscreteInputsSignals = new LzgWaveFaultDiscreteInputsSignalList(this),
            WaveFaultDiscreteOutputsSignals = new LzgWaveFaultDiscreteOutputsSignalList(this),

            ESwitchKeyBlocksList = new LzgESwitchKeyBlocksList(this),
            ESwitchKeysDefaultNameSection = new ESwitchKeysDefaultNameSection(this),
            ModuleIndicationBinding = new ModuleIndicationBindings(this),
            DigitalProcessBlock = new LzgDigitalProcessBlockList(this),
            LineInterfaceBlock = new LzgLineInterfaceBlockList(this),

            DiagErrorsNames = new LzgDiagErrorsNames(this),
            PowerAmpliferSignalList = new LzgPowerAmpliferSignalList(this)
            #endregion
            };
        }

        /// <summary>
        /// Sealed, so subclasses cannot change the order: header, version check, version-specific
        /// load, then the permission version.
        /// </summary>
        protected sealed override void Load(IETALReader lzgLoader)
        {
            // The header has to be read first because it sets LZGVersion, which both checks below
            // depend on.
            this.LoadLzgHeader(lzgLoader);

            if (LZGVersion == (CZGVersion)"0.0.0.0")
                throw new LzgLoadException(Resources.LzgConfig2_Load_В_LZG_файле_не_указана_версия_библиотеки_);

            // The factory picks the load procedure by file version. A null result means no
            // procedure exists for this version, and loading is refused rather than guessed.
            var loadAlgorithm = LZGConfigLoadAlgorithmFactory.GetAlgorithm(LZGVersion);
            if (loadAlgorithm == null)
                throw new LzgLoadException(Resources.LzgConfig2_Load_Версия_LZG_файла_не_поддерживается_);

            // The chosen procedure fills the lists created in CreateComponents from the reader.
            // Their contents therefore depend on the file version.
            loadAlgorithm.Load(lzgLoader, this);

            // This is read after the version-specific procedure and is the same for all versions.
            // If the file has no PermissionInfo "ver" parameter, the permission version falls back
            // to 1.0.0.0.
            LzgPermissionVersion = (CZGVersion)lzgLoader.ReadElementParameterAsString("PermissionInfo", "ver", 0, "1.0.0.0");
        }
        #endregion
    }
    /// <summary>
    /// Base for list components owned by the version 2 config, so they can reach its typed members
    /// without a cast.
    /// </summary>
    [Serializable]
    public abstract class LzgElementListComponent2<TElement> : LzgElementListComponent<TElement>
       where TElement : LzgElement
    {
        /// <summary>
        /// Hides the base Owner with a typed version. Code that reaches the property through the
        /// base type still gets the base property and its type.
        /// </summary>
        public new LzgConfig2 Owner
        {
            get
            {
                // Throws InvalidCastException if the base owner was set to a config that is not
                // LzgConfig2.
                return (LzgConfig2)base.Owner;
            }
            // Only an LzgConfig2 can be assigned through this property.
            set { base.Owner = value; }
        }
        /// <summary>
        /// The owner must be an LzgConfig2. A component of this kind cannot be created with another
        /// config type.
        /// </summary>
        protected LzgElementListComponent2(LzgConfig2 owner)
            : base(owner)
        {
        }
    }
    /// <summary>
    /// List of keyboard events read from the "KeyboardEvents" section.
    /// </summary>
    [Serializable]
    public class LzgKeyboardEventList : LzgElementListComponent2<LzgKeyboardEvent>
    {
        /// <summary>
        /// The section name in the file. Changing it means this component no longer matches its
        /// section.
        /// </summary>
        private const string _componentName = "KeyboardEvents";
        public override string ComponentName
        {
            get { return _componentName; }
        }
        public LzgKeyboardEventList(LzgConfig2 owner)
            : base(owner)
        {
        }
    }
    /// <summary>
    /// Keyboard event element. It adds no fields to the base element.
    /// </summary>
    [Serializable]
    public class LzgKeyboardEvent : LzgElement<LzgKeyboardEventList>
    {
    }
    /// <summary>
    /// List of program sections, each holding only a two-language name.
    /// </summary>
    [Serializable]
    public class ProgramSectionList : LzgElementListComponent2<ProgramSection>
    {
        public override string ComponentName
        {
            // The section name is kept exactly as spelled in the file, with a double "m".
            // Correcting the spelling would stop the section from being found.
            get { return "ProgrammSectionName"; }
        }

        public ProgramSectionList(LzgConfig2 owner)
            : base(owner)
        {

        }

        /// <summary>
        /// Adds one ProgramSection per element of the section. Existing items are not removed here,
        /// so loading twice appends a second copy.
        /// </summary>
        public void Load(IETALReader reader)
        {
            // All elements are read from the section named by ComponentName.
            var sectionReader = reader.Section(this.ComponentName);
            // Element keys start at 1. In each element, parameter 0 is the Russian name and
            // parameter 1 is the English name. The name is filled in place inside the new object's
            // existing Name_Param.
            1.UpTo(sectionReader.GetElementsCount())
                .Select(elementKey => sectionReader.Element(elementKey))
                .Each(elementReader => Add(new ProgramSection
                {
                    Name_Param =
                        {
                            Ru = elementReader.ParameterAsString(0),
                            En = elementReader.ParameterAsString(1)
                        }
                }));
        }

    }
    /// <summary>
    /// Program section element. Its name is filled by ProgramSectionList.Load.
    /// </summary>
    [Serializable]
    public class ProgramSection : LzgElement<ProgramSectionList>
    {
    }
    /// <summary>
    /// List of service signals read from the "DigitalValueSl" section.
    /// </summary>
    [Serializable]
    public class LzgServiceSignalList : LzgElementListComponent2<LzgServiceSignal>
    {
        /// <summary>
        /// Public constant, so other code can name this section without an instance.
        /// </summary>
        public const string _ComponentName = "DigitalValueSl";
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        public LzgServiceSignalList(LzgConfig2 owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Flag stored alongside the list. No code in this class sets it.
        /// </summary>
        public bool IsLZGFlagsExist;
        /// <summary>
        /// Номер сервисного сигнала ПЭКС
        /// </summary>
        public int PpsSignalIndex
        {
            get
            {
                // The index depends on the owner's current state and is worked out again on each
                // read. It is 6 when ServiceSignalsChanged() returns true and 14 otherwise, so do
                // not cache it across loads.
                return Owner.ServiceSignalsChanged() ? 6 : 14;
            }
        }
    }
    /// <summary>
    /// One service signal. Each "...Default" flag gives the starting state, and the matching
    /// "AllowChange..." flag says whether that state may be changed.
    /// </summary>
    [Serializable]
    public class LzgServiceSignal : LzgElement<LzgServiceSignalList>
    {
        /// <summary>
        /// Разрешить выносить в выходное реле
        /// </summary>
        public bool AllowOutputSignalisation;

        /// <summary>
        /// Разрешить эмуляцию сигнала
        /// </summary>
        public bool AllowEmulation;

        /// <summary>
        /// Разрешать запись информации об этом сигнале в регистратор по умолчанию 
        /// </summary>
        public bool RegisterDefault;

        /// <summary>
        /// Разрешить изменять параметр «разрешать запись информации об этом сигнале в регистратор»
        /// </summary>
        public bool AllowChangeRegister;

        /// <summary>
        /// Разрешать ускоренный запуск осциллографа по умолчанию 
        /// </summary>
        public bool OscillDefault;

        /// <summary>
        /// Разрешить изменять параметр «разрешать ускоренный запуск осциллографа»
        /// </summary>
        public bool AllowChangeOscill;

        /// <summary>
        /// Разрешить запуск осциллографа (срабатывание + возврат) по умолчанию
        /// </summary>
        public bool StartOscillDefault;

        /// <summary>
        /// Разрешить изменять параметр «разрешить запуск осциллографа (срабатывание + возврат)»
        /// </summary>
        public bool AllowChangeStartOscill;

        /// <summary>
        /// Разрешать ускоренную передачу информации об этом сигнале в АСУ по умолчанию
        /// </summary>
        public bool TransferingToAsuDefault;

        /// <summary>
        /// Разрешить изменять параметр «разрешить ускоренную передачу информации об этом сигнале в АСУ»
        /// </summary>
        public bool AllowChangeTransferingToAsu;
        
        /// <summary>
        /// Включить сигнализацию аварии по умолчанию
        /// </summary>
        public bool AlarmSignalisationDefault;

        /// <summary>
        /// Разрешить изменять параметр «Включить сигнализацию аварии»
        /// </summary>
        public bool AllowChangeAlarmSignalisation;

        /// <summary>
        /// Включить сигнализацию предупредительной неисправности по умолчанию
        /// </summary>
        public bool WarningSignalisationDefault;

        /// <summary>
        /// Разрешить изменять параметр «Включить сигнализацию предупредительной неисправности»
        /// </summary>
        public bool AllowChangeWarningSignalisation;

        /// <summary>
        /// Логическая метка для сигнала ПЭКС
        /// </summary>
        public string LogicLabelName;
    }
}
