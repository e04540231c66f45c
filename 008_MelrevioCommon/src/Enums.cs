/*
 * Declares the shared enumerations for dialog results, form and thread states, IED exchange and
 * settings loading, signal sources and matrix paths. Many members carry explicit values, which
 * fixes their numbers when they are cast to or from integers or bytes. ResultClose uses 0, 1, 2, 6
 * and 7, the same numbers as the matching WinForms DialogResult members. Enums without explicit
 * values are numbered from 0 in declaration order, so inserting a member shifts every later
 * number, and each such enum's default is its first member.
 */
using System;

namespace Melrevio.Common
{
    /// <summary>
    /// Определяет результат действий пользователя.
    /// </summary>
    public enum ResultClose
    {
        /// <summary>
        /// Nothing returned from the dialog box. This means that the modal dialog continues running.
        /// </summary>
        None = 0,
        /// <summary>
        /// The dialog box return value is OK (usually sent from a button labeled OK).
        /// </summary>
        OK = 1,
        /// <summary>
        /// The dialog box return value is Cancel (usually sent from a button labeled Cancel).
        /// </summary>
        Cancel = 2,
        /// <summary>
        /// The dialog box return value is Yes (usually sent from a button labeled Yes).
        /// </summary>
        Yes = 6,
        /// <summary>
        /// The dialog box return value is No (usually sent from a button labeled No).
        /// </summary>
        No = 7,
    }

    /// <summary>
    /// No explicit values: None is 0 and is the default for FormToolStateChangeEventArgs.ToolState,
    /// and the other members follow one by one in declaration order.
    /// </summary>
    public enum FormToolState
    {
        None,
        Active,
        Visible,
        Close,
        Inactive,
        Enabled,
        Disabled
    }
    /// <summary>
    /// SybenorEnum maps each member to a resource string; a member without a case there is shown
    /// with the Undefined name, and unknown names map back to Undefined.
    /// </summary>
    public enum TestGroupEnum
    {
        /// <summary>
        /// Value 0, so a default TestGroupEnum is Undefined.
        /// </summary>
        Undefined,
        All,
        GroupR,
        GroupX,
        GroupZ,
        Clock,
    }

    /// <summary>
    /// Имя отправителя события OnInsideOperation
    /// </summary>
    public enum SenderName
    {
        /// <summary>
        /// Undefined SenderName
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Отправитель события LoadIED класс ViewOperation
        /// </summary>
        LoadIed = 1,
        /// <summary>
        /// Отправитель события LoadIEDFromSavedFile класс ViewOperation
        /// </summary>
        LoadIedFromSaved = 2,
        /// <summary>
        /// Отправитель события GetRID класс ViewOperation
        /// </summary>
        RidGeter = 3,
        /// <summary>
        /// Отправитель события GetUpdate класс ViewOperation
        /// </summary>
        UpdateGetter = 4,
        /// <summary>
        /// Отправитель события AskIdle класс ViewOperation
        /// </summary>
        AskIdler = 5,
        /// <summary>
        /// Отправитель события GetSettings класс ViewOperation
        /// </summary>
        SettingsGeter = 6
    }

    /// <summary>
    /// События происходящии в момент работы потока
    /// </summary>
    public enum ThreadState
    {
        /// <summary>
        /// Дожидаемся завершения работы потока
        /// </summary>
        WaitingJoin = 0,
        /// <summary>
        /// Подключение
        /// </summary>
        Connecting = 1,
        /// <summary>
        /// Загрузка данных выполнена
        /// </summary>
        DataLoaded = 2,
        /// <summary>
        /// Сохранение данных выполнено
        /// </summary>
        DataSaved = 3,
        /// <summary>
        /// Ошибка
        /// </summary>
        Error = 4,
        /// <summary>
        /// Что-то загрузилось
        /// </summary>
        Loaded = 5,
        /// <summary>
        /// Стоим и чего-то ждем
        /// </summary>
        Idle = 6
    }

    /// <summary>
    /// Source of measured values 
    /// </summary>
    public enum SourceType
    {
        /// <summary>
        /// Undefined SourceType
        /// </summary>
        None = 0,
        /// <summary>
        ///  From IED
        /// </summary>
        Ied = 1,
        /// <summary>
        /// From Analog input
        /// </summary>
        Analog = 2,
        /// <summary>
        /// From generator
        /// </summary>
        Generator = 3,
        /// <summary>
        /// From constant value
        /// </summary>
        Constant = 4,
        /// <summary>
        /// From calculated measurings
        /// </summary>
        Calculation = 5
    }

    /// <summary>
    /// Operaion with controller
    /// </summary>
    public enum SwitchOperationType : byte
    {
        /// <summary>
        /// AutoChoose
        /// </summary>
        None = 0x0,
        /// <summary>
        /// Direct
        /// </summary>
        DirectOperate = 0x1,
        /// <summary>
        /// Sbo with enhanced security
        /// </summary>
        SbODirectOperate = 0x2,
        /// <summary>
        /// Sbo with normal security 
        /// </summary>
        SbONormal = 0x3,
		/// <summary>
		/// Control comand
		/// </summary>
		Control = 0x5
    }

    /// <summary>
    /// Exchange status in IED
    /// </summary>
    public enum ExchangeState : byte
    {
        /// <summary>
        /// Undefined state
        /// </summary>
        Undefined = 0x00,
        /// <summary>
        /// Command from test device (status from prot archive)
        /// </summary>
        CommandReceived = 0x01,
        /// <summary>
        /// Command select
        /// </summary>
        CommandSelected = 0x02,
        /// <summary>
        /// Command executed
        /// </summary>
        CommandExecuted = 0x03,
        /// <summary>
        /// Command executed is finished
        /// </summary>
        CommandFinished = 0x04,
        /// <summary>
        /// Command terminated
        /// </summary>
        CommandTerminated = 0x05,
        /// <summary>
        /// Record changed to active (retrived from IED)
        /// </summary>
        RecordInitializedFromIed = 0x06,
        /// <summary>
        /// Command not start
        /// </summary>
        CommandNotStarted = 0x07
    }

    /// <summary>
    /// What do we do when IED connected but settings didn't load. 
    /// </summary>
    public enum LoadingSettingsResult
    {
        //Verify DataSetDefenitions == null && LoadAllChilds == null 
        DataSetDefEmptyReadRootDataSetsNameRoutine = 0,
        //Verify DataSetDefenitions != null && LoadAllChilds == null && 
        //LogicalNodes length and attributes count > 0  ------ Old
        ModelRegister = 1,
        /// <summary>
        /// Explicit values 2 to 5 continue after ModelRegister; integer casts see these numbers,
        /// not the names.
        /// </summary>
        OldSettingsVz156 = 2,
        OldSettingsVz150 = 3,
        OldSettingsVz150ReadRootDataSetsNameRoutine = 4,
        ReadingSettingsSuccessful = 5
    }

    /// <summary>
    /// Logical outputs
    /// </summary>
    public enum LogicalType
    {
        /// <summary>
        /// Undefined state
        /// </summary>
        None = 0,
        /// <summary>
        /// Single state
        /// </summary>
        Single = 1,
        /// <summary>
        /// Double state
        /// </summary>
        Double = 2,
        /// <summary>
        /// Reverse double state
        /// </summary>
        ReverseDouble = 3
    }

    /// <summary>
    /// Flag for the schema version of the data that is stored in the metafile.
    /// </summary>
    public enum MetaFileType
    {/// <summary>
        /// Analog Elements
        /// </summary>
        AnElement = 0,
        /// <summary>
        /// Analog Element Settings
        /// </summary>
        AnElementSetting = 1,
        /// <summary>
        /// Discrete Elements
        /// </summary>
        DsElement = 2,
        /// <summary>
        /// Discrete element Settings
        /// </summary>
        DsElementSetting = 3
    }

    /// <summary>
    /// type of interface (xml - vs150 or old fircmd - vs156)
    /// </summary>
    public enum VersSoftIED
    {
        /// <summary>
        /// vs150 interface
        /// </summary>
        Vs150 = 0,
        /// <summary>
        /// vs156 interface
        /// </summary>
        Vs156 = 1,
        /// <summary>
        /// vs150 old interface
        /// </summary>
        Vs150R023 = 2
    }

    /// <summary>
    /// path to mms structure
    /// </summary>
    public enum MasDirPath
    {
        /// <summary>
        /// Root of path
        /// </summary>
        DataSetRoot = 0,
        /// <summary>
        /// Main dir, which contains all groupsSettings
        /// </summary>
        DataSetMain = 1,
        /// <summary>
        /// Path to matrix with settings 
        /// </summary>
        Matrixes = 2,
        /// <summary>
        /// Path to ethernet configuration
        /// </summary>
        EthernetConfig = 3,
        /// <summary>
        /// Path to Gooes
        /// </summary>
        GooseConfig = 4,
        /// <summary>
        /// Path to controller definition
        /// </summary>
        ControlDataSets = 5,
        /// <summary>
        /// Path to virtual inputs settings
        /// </summary>
        VirtualInputs = 6,
        /// <summary>
        /// Path to source of time settings 
        /// </summary>
        Source = 7,
        /// <summary>
        /// Path to settings switches
        /// </summary>
        Switch = 8,
        /// <summary>
        /// Path to definitions configuration chains
        /// </summary>
        ChainDefinitions = 9,
        /// <summary>
        /// Path to setting configuration chains
        /// </summary>
        ChainSettings = 10,
        /// <summary>
        /// Path to Matrix(Send)
        /// </summary>
        MatrixSend = 31,
        /// <summary>
        /// Path to Matrix(GOOSEDataSet)
        /// </summary>
        MatrixGooseSet = 32,
        /// <summary>
        /// Path to setting for Matrix(GOOSEDataSet)
        /// </summary>
        MatrixDataSet = 33,
        /// <summary>
        /// Path to matrix for output signals
        /// </summary>
        MatrixRelayValue = 34,
        /// <summary>
        /// Path to matrix for input signals
        /// </summary>
        MatrixInputValue = 35,
        /// <summary>
        /// Path to Matrix(Receive)
        /// </summary>
        MatrixReceive = 36,
        /// <summary>
        /// Path to reports
        /// </summary>
        DmRptDesc = 99,
        /// <summary>
        /// Configuration catalog for DZ_RPA and Mks necessary to redefine path to measurement channel
        /// </summary>
        AICTRL = 100,
        /// <summary>
        /// Configuration catalog for DZ_RPA and Mks necessary to redefine path to measurement channel
        /// </summary>
        CT_PICKUP = 101,


        /// <summary>
        /// Values of analog inputs (actual measurements) RPA
        /// </summary>
        AN_INPUT = 102,

        /// <summary>
        /// Values of analog elements  RPA
        /// </summary>
        AN_ELEMENT = 106,

        /// <summary>
        /// TK output channel identifiers  RPA
        /// </summary>
        SystemBinaryInput1 = 108,
        /// <summary>
        /// Binary input channel identifiers  RPA
        /// </summary>
        SystemPickup1 = 109,
        /// <summary>
        /// Binary output channel identifiers  RPA
        /// </summary>
        SystemTrip1 = 110,
        /// <summary>
        /// Additional binary input channel identifiers  RPA
        /// </summary>
        SystemBinaryInput2 = 111,
        /// <summary>
        /// Additional binary output channel identifiers  RPA
        /// </summary>
        SystemTrip2 = 112,
        /// <summary>
        /// Values of binary elements RPA
        /// </summary>
        LOGICOUTPUT = 113,
        /// <summary>
        /// LOGICINPUT  RPA
        /// </summary>
        LOGICINPUT = 114
    }

    /// <summary>
    /// Status
    /// </summary>
    public enum LikeType
    {
        /// <summary>
        /// Status OFF
        /// </summary>
        False = 0,
        /// <summary>
        /// Status ON
        /// </summary>
        True = 1,
        /// <summary>
        /// Random switching
        /// </summary>
        Jitter = 2,
        /// <summary>
        /// Set all to ON
        /// </summary>
        ForceTrue = 3,
        /// <summary>
        /// Set all to OFF
        /// </summary>
        ForceFalse = 4
    }
    
    /// <summary>
    /// Физический источник сигнала для аналоговых каналов
    /// </summary>
    public enum WaveSourceFaultLocator
    {
        /// <summary>
        /// Доплнительный токи
        /// </summary>
        IH = 0,
        /// <summary>
        /// Токи ВН обмотки силового трансформатора
        /// </summary>
        IW1 = 1,
        /// <summary>
        /// Токи ВН обмотки силового трансформатора
        /// </summary>
        IW2 = 2,
        /// <summary>
        /// Токи ВН обмотки силового трансформатора
        /// </summary>
        IW3 = 3,
        /// <summary>
        /// Линейные напряжения от трансформатора напряжения
        /// </summary>
        UAB = 4,
        /// <summary>
        /// Линейные напряжения от трансформатора напряжения
        /// </summary>
        UBC = 5,
        /// <summary>
        /// Линейные напряжения от трансформатора напряжения
        /// </summary>
        UCA = 6,
    }

    //флаг указывающий есть сеть питания или нет
    public enum PowerMode
    {
        /// <summary>
        /// Mains is 0, so a default PowerMode value means Mains.
        /// </summary>
        Mains = 0,
        Backup = 1
    }

    /// <summary>
    /// Derectory to get\put files
    /// </summary>
    public enum SaveType
    {
        /// <summary>
        /// put to User directory
        /// </summary>
        User = 0,
        /// <summary>
        /// Shared directory
        /// </summary>
        Shared = 1,
        /// <summary>
        /// Non 
        /// </summary>
        None = 2,
    }
    
    /// <summary>
    /// Nature of exchange
    /// </summary>
    public enum ProtocolType
    {
        /// <summary>
        /// communication via IEC61850
        /// </summary> 
        iec61850 = 0,
        /// <summary>
        /// communication via LON
        /// </summary> 
        lon = 1
    }

    /// <summary>
    /// Type of commands
    /// </summary>
    public enum TypeCommand
    {
        /// <summary>
        /// Switch command 
        /// </summary>
        Switch = 0,
        /// <summary>
        /// Read command
        /// </summary>
        Read = 1,
        /// <summary>
        /// Pulse signal command
        /// </summary>
        Pulse = 2
    }

    /// <summary>
    /// Additional data attributes
    /// </summary>
    public enum Derivative
    {
        /// <summary>
        /// Pickup
        /// </summary>
        Pickup = 0,
        /// <summary>
        /// Trip
        /// </summary>
        Trip = 1,
        /// <summary>
        /// No derivative
        /// </summary>
        No = 2
    }

    /// <summary>
    /// Mode of matrix
    /// </summary>
    public enum EThereMatrix
    {
        /// <summary>
        /// Not set
        /// </summary>
        None = 0,
        /// <summary>
        /// Expanded view for settings file
        /// </summary>
        Extended = 1,
        /// <summary>
        /// View without unused signals for settings file
        /// </summary>
        Compact = 2,
        /// <summary>
        /// View for mms 
        /// </summary>
        MMS = 3
    }

    /// <summary>
    /// Multilanguage abilities
    /// </summary>
    public enum TypeScripts
    {
        /// <summary>
        /// JavaScript scrip file
        /// </summary>
        JavaScript = 0,
        /// <summary>
        /// C# script file
        /// </summary>
        CShar = 1
    }
}
