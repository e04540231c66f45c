using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melrevio.Common
{
    /// <summary>
    /// Holder for the wire codes, capability flags and small helpers shared by the client and the
    /// server side of the terminal protocol.
    /// </summary>
    public class Types
    {
        /// <summary>
        /// Marker with no data. Only its presence on a Commands field matters, and
        /// CommandRequiresPresentTerminal reads it through reflection. It is private, so it can be
        /// applied only inside this class.
        /// </summary>
        [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
        private sealed class CommandRequirePresentTerminalAttribute : Attribute
        {
            public CommandRequirePresentTerminalAttribute()
            {
            }
        }

        /// <summary>
        /// Marker with no data. Its presence on a Commands field makes CommandSupportsEmbedding
        /// return false for that command. Fields without it count as embeddable.
        /// </summary>
        [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
        private sealed class CommandNotSupportEmbeddingAttribute : Attribute
        {
            public CommandNotSupportEmbeddingAttribute()
            {
            }
        }

        /// <summary>
        /// Command codes sent as a ushort. The numeric values are the protocol, so existing values
        /// must never be renumbered. The order in which the two marker attributes are written on a
        /// field has no effect.
        /// </summary>
        public enum Commands : ushort
        {
            STOP_COMMANDS = 0x0000,        //!< Остановить команды

            LOGIN = 0x0001,        //!< Логин
            LOGOUT = 0x0002,        //!< Логаут
            CREATE_USER = 0x0003,        //!< Создать пользователя
            REMOVE_USER = 0x0004,        //!< Стереть пользователя
            CHANGE_PASSWORD = 0x0005,        //!< Сменить пароль
            GET_USER_LIST = 0x0006,        //!< Запросить список пользователей

            GET_TERM_LIST = 0x0007,        //!< Запросить список терминалов

            /// <summary>
            /// Each file-system command below carries both markers. Copy both when adding a similar
            /// command, or the new command will be reported as embeddable or as not needing a
            /// terminal.
            /// </summary>
            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            GET_LOGICAL_DISKS = 0x0008,        //!< Запросить список дисков в терминале

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            GET_DIR_INFO = 0x0009,        //!< Запросить информацию о каталоге в терминале

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            GET_FILE_INFO = 0x000a,        //!< Запросить информацию о файле в терминале

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            SET_FILE_INFO = 0x000b,        //!< Записать информацию о файле в терминале

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            RENAME_FILE = 0x000c,        //!< Переименовать файл в терминале

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            COPY_FILE = 0x000d,        //!< Скопировать файл в терминале

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            DELETE_FILE = 0x000e,        //!< Удалить файл в терминале

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            DELETE_DIR = 0x000f,        //!< Удалить каталог в терминале

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            CREATE_DIR = 0x0010,        //!< Создать каталог в терминале

            [CommandNotSupportEmbedding]
            [CommandRequirePresentTerminal]
            SET_DATA = 0x0011,        //!< Записать данные в терминал

            /// <summary>
            /// This command carries only the presence marker, so CommandSupportsEmbedding returns
            /// true for it, unlike SET_DATA.
            /// </summary>
            [CommandRequirePresentTerminal]
            GET_DATA = 0x0012,        //!< Получить данные из терминала

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            SEND_FILE = 0x0013,        //!< (Не реализована) Передать файл в терминал

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            RECV_FILE = 0x0014,        //!< (Не реализована) Получить файл из терминала

            SYNCHRONIZING = 0x0015,        //!< Синхронизация
            IS_PRESENT = 0x0016,        //!< Запросить наличие терминалов

            /// <summary>
            /// Commands from here on with no presence marker are answered without a live terminal.
            /// </summary>
            GET_RESULT = 0x0017,        //!< Получить результат выполнения команды
            [CommandNotSupportEmbedding]
            OPEN_FILE = 0x0018,        //!< Открыть файл
            [CommandNotSupportEmbedding]
            CLOSE_FILE = 0x0019,        //!< Закрыть файл
            [CommandNotSupportEmbedding]
            ADD_TO_FILE = 0x001a,        //!< Добавить данные в файл
            [CommandNotSupportEmbedding]
            GET_FROM_FILE = 0x001b,        //!< Получить данные из файла

            [CommandNotSupportEmbedding]
            STOP_ONE_COMMAND = 0x001c,        //!< Остановить выполнение одной команды

            GET_VERSION = 0x001d,        //!< Запросить версию

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            CMD_GET_REG = 0x001e,        //!< Получить регистратор

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            RECV_FILE_TCP_IP = 0x001f,        //!< Передать файл с клиента на сервер

            [CommandNotSupportEmbedding]
            CLIENT_COPY_FILE_TCP_IP = 0x0020,        //!< Скопировать файл с клиента 

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            SEND_FILE_TCP_IP = 0x0021,        //!< Передать файл с сервера на клиент

            [CommandRequirePresentTerminal]
            DOWNLOAD_OSCILL = 0x0022,        //!< Скачать осциллограммы

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            CMD_GET_REG_3_0_0_1 = 0x0023,        //! Получить регистратор УСО МР УСО-МК 3.0.0 сборка 1

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            CHANGE_FILE_TIME = 0x0024,        //! Поменять время файла

            [CommandRequirePresentTerminal]
            GET_DATA_ADC = 0x0025,       //! Скачивает коэфициенты АЦП

            [CommandNotSupportEmbedding]
            STOP_ONE_COMMAND_BY_CLIENT = 0x0026,        //!< Остановка команды клиентом

            [CommandNotSupportEmbedding]
            RECV_FILE_TCP_IP_FROM_SERVER = 0x0027,        //!< Передать файл 

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            CMD_GET_REG_QUICK = 0x0028,      //!< Выкачка регистратора по секундам аварии

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            CMD_GET_REG_3_0_0_1_QUICK = 0x0029,      //!< Выкачка регистратора по секундам аварии с реле 3.0

            GET_TERM_LIST_NEW = 0x002a, //!< Запросить список терминалов новый запрос

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            SET_DATA_LADDR = 0x002b,        //!< Записать данные в терминал по логическому адресу

            [CommandRequirePresentTerminal]
            GET_DATA_LADDR = 0x002c,        //!< Получить данные из терминала по логическому адресу
            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            CMD_GET_REG_FILE = 0x002d,        //!< Скачивание осциллограммы в файл   
            //! Клиент сам собирает эту осциллограмму командами. 

            [CommandNotSupportEmbedding]
            CLIENT_SEND_FILE_PART = 0x0048,        //!< Передать часть файла на клиент 

            [CommandNotSupportEmbedding]
            SERVER_SET_FILE_INFO = 0x0049,        //!< Посылает имя файла, размер, атрибуты для создания

            [CommandNotSupportEmbedding]
            SERVER_SET_FILE_INFO_UNIX = 0x0050,        //!<  Заполняет информацию о файле под UNIX: 

            [CommandNotSupportEmbedding]
            GET_TERMINAL_INFO = 0x0051,        //!< Запросить информацию об IED

            [CommandNotSupportEmbedding]
            RECV_ARCH_DIR_TCP_IP_FROM_SERVER = 0x0052,        //!< загрузить архивированный каталог

            [CommandRequirePresentTerminal]
            MEASURANDS1 = 0x0053,        //!< получить измеряемые величины

            [CommandRequirePresentTerminal]
            MEASURANDS2 = 0x0054,        //!< получить бинарные датчики

            [CommandRequirePresentTerminal]
            GET_GENERIC_DATA = 0x0055,        //!< чтение данных

            [CommandRequirePresentTerminal]
            GET_FUNINF_DATA = 0x0056,        //!< чтение Functional Info

            [CommandRequirePresentTerminal]
            GET_GI_DATA = 0x0057,        //!< чтение General Indication

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            GET_CONFIG = 0x0058,        //!< вычитать конфигурацию выбранного устройства

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            GET_OSCILLOGRAM_INFO_LIST_E1 = 0x0059,        //!< получить список информации об осциллограммах для устройств Е1

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            GET_OSCILLOGRAM_E1 = 0x005a,        //!< скачивание конкретной осциллограммы для устройств Е1

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            WRITE_SETTING = 0x005b,        //!< записать уставки в терминал из схемы

            [CommandRequirePresentTerminal]
            GET_FACTORY_NUMBER = 0x005c,        //!< свернуть заводской номер

            [CommandRequirePresentTerminal]
            DOWNLOAD_REGISTRATOR_EVENTS = 0x005d,        //!< скачивание событий регистратора

            [CommandRequirePresentTerminal]
            LED_RESET = 0x005e,        //!< Сброс свечения индикации контроллера, сброс промежуточных реле.

            [CommandRequirePresentTerminal]
            [CommandNotSupportEmbedding]
            GET_IED_DATA_CMD = 0x005F,        //!< Get SCL info from terminal

            GET_UNIQUE_ID = 0x0060,   //!< Request unique id (500 serial scheme)

            /// <summary>
            /// The BEGIN and END members mark range bounds and carry no attributes, so both helper
            /// checks treat them as plain codes.
            /// </summary>
            DEBUG_COMMANDS_BEGIN = 1000,        //!< Отладочные команды

            [CommandNotSupportEmbedding]
            GET_TASKS = 1001,        //!< Запросить такски
            [CommandNotSupportEmbedding]
            GET_COMMAND_TASKS = 1002,        //!< Запросить такски запросов

            DEBUG_COMMANDS_END = 1100,        //!< Конец отладочных команд

            TEST_COMMANDS_BEGIN = 1101,        //!< Начало тестовых команд
            ZOMBIE1 = 1102,        //!< Зомби 1
            ZOMBIE2 = 1103,        //!< Зомби 2
            ZOMBIE3 = 1104,        //!< Зомби 3
            THROW_EXCEPTION = 1105,        //!< Бросить исключение
            TEST_COMMANDS_END = 1200,        //!< Конец тестовых команд

            /// <summary>
            /// This member has no marker, so it counts as embeddable and as not needing a terminal.
            /// </summary>
            SEND_OSC_TO_MAIL = 1201,
            COMMANDS_END = 1202,        //!< Конец команд

            // --- Gateway (Melrevio.Gate) task commands: device-side tasks and client commands with no E3 code above; where the Gate's name is an E3 command above, the same code ---
            Activate = 0x1000,
            ApplyChangeSett = 0x1001,
            ApplyMARZRSETT = 0x1002,
            AskGateSaltID = 0x1003,
            AskVersion = GET_VERSION,
            Authorization = LOGIN,
            AutoResponseOnOff = 0x1005,
            BGetInf = 0x1006,
            CME_BLOCK_CZG_ = 0x1007,
            CME_GET_CZG_LIST_ = 0x1008,
            CME_GET_IED_DATA_ = GET_IED_DATA_CMD,
            CME_GET_IED_LIST_ = 0x1009,
            CME_START_PHIS_FILE_TRANSFER = 0x100a,
            CME_START_XML_FILE_TRANSFER = 0x100b,
            ChangeSettGr = 0x100c,
            ClearDI = 0x100d,
            CloseConnect = 0x100e,
            CloseDInN = 0x100f,
            CloseFile = 0x1010,
            CloseTest = 0x1011,
            CmdGeneral = 0x1012,
            CmdGeneralInterrogation = GET_GI_DATA,
            CmdGetArchDir = 0x1013,
            CmdGetDevList = 0x1014,
            CmdGetDevType = 0x1015,
            CmdGetE2Data = 0x1016,
            CmdGetFile = 0x1017,
            CmdGetFileInfo = 0x1018,
            CmdGetGroup = 0x1019,
            CmdGetLinksStatus = 0x101a,
            CmdGetLinksStatusEx = 0x101b,
            CmdGetOscilUploadAddress = 0x101c,
            CmdKeepAlive = 0x101d,
            CmdNone = 0x101e,
            CmdOscilRecieve = 0x101f,
            CmdOscilStartMode = 0x1020,
            CmdOscilUpload = 0x1021,
            CmdRawGeneral = 0x1022,
            CmdRawSend = 0x1023,
            CmdReq = 0x1024,
            CmdReqStorageData = 0x1025,
            CmdResetFileBuffer = 0x1026,
            CmdSet = 0x1027,
            CmdSetOscilUploadAddress = 0x1028,
            CmdSynchronizeTime = 0x1029,
            Config = 0x102a,
            ConnectionTest = 0x102b,
            ControlSignalOutput = 0x102c,
            Deactivate = 0x102d,
            DefaultNoAnswerTask = 0x102e,
            DefaultTask = 0x102f,
            DelOscFromTerminal = 0x1030,
            EngineerSYBENOR = 0x1031,
            Erase = 0x1032,
            FileCopyTermToCentral = 0x1033,
            GetDPsState = 0x1034,
            GetDopFunctionality = 0x1035,
            GetFactoryNumber = GET_FACTORY_NUMBER,
            GetLineResistance = 0x1036,
            GetLinksState = 0x1037,
            GetOscFromTerminal = 0x1038,
            GetOscList = 0x1039,
            GetOscillogram = GET_OSCILLOGRAM_E1,
            GetOscillogramInfoList = GET_OSCILLOGRAM_INFO_LIST_E1,
            GetSysInfo = 0x103a,
            IsAlive = 0x103b,
            IsPresent = IS_PRESENT,
            ModbusCommand = 0x103c,
            ModbusConfigCommand = 0x103d,
            None = 0x103e,
            OpcodeSizeError = 0x103f,
            OpenConnect = 0x1040,
            OpenDInN = 0x1041,
            OpenFile = 0x1042,
            OpenSettFile = 0x1043,
            OscTopCorrection = 0x1044,
            PRADone = 0x1045,
            PRAInfoBusy = 0x1046,
            ProtInstData = 0x1047,
            ProtocolVersionChange = 0x1048,
            ReadAnalogData = 0x1049,
            ReadAnalogDataEnable = 0x104a,
            ReadCZG = 0x104b,
            ReadChangedSett = 0x104c,
            ReadDI = 0x104d,
            ReadDO = 0x104e,
            ReadDiscreteData = 0x104f,
            ReadDiscreteDataEnable = 0x1050,
            ReadDopData = 0x1051,
            ReadDopDataEnable = 0x1052,
            ReadFromTerminal = 0x1053,
            ReadFunctionalData = 0x1054,
            ReadFunctionalDataEnable = 0x1055,
            ReadGOOSE = 0x1056,
            ReadHarmonic = 0x1057,
            ReadLdevProduct = 0x1058,
            ReadLinkAMconfig = 0x1059,
            ReadLinkAMevent = 0x105a,
            ReadLinkAMprt = 0x105b,
            ReadMeasure = 0x105c,
            ReadOscill = 0x105d,
            ReadOscillDataPart = 0x105e,
            ReadOscillList = 0x105f,
            ReadParamsFromTerminal = 0x1060,
            ReadRegisDZT = 0x1061,
            ReadRegisDZTNVconfig = 0x1062,
            ReadRegisITE = 0x1063,
            ReadRegistratorE1 = DOWNLOAD_REGISTRATOR_EVENTS,
            ReadRegistratorE1Count = 0x1064,
            ReadRegistratorE1InSecrtMode = 0x1065,
            ReadRegistratorE1Info = 0x1066,
            ReadTeamResultLevel = 0x1067,
            ReadTermInInitState = 0x1068,
            ReadTerminalData = 0x1069,
            ReadTime = 0x106a,
            Reboot = 0x106b,
            RebootCpuRam = 0x106c,
            RegistrationRequest = 0x106d,
            ResetSelft = 0x106e,
            RunTest = 0x106f,
            SendOscillViaMail = SEND_OSC_TO_MAIL,
            Set103Address = 0x1070,
            SetInsteadConditionMode = 0x1071,
            SetOscLostCondition = 0x1072,
            SetRegisratorE1Section = 0x1073,
            SetTime = 0x1074,
            Start = 0x1075,
            Syncronize = SYNCHRONIZING,
            SystemTimeSynch = 0x1076,
            TestCommand1 = 0x1077,
            TestCommand2 = 0x1078,
            TestCommand3 = 0x1079,
            TestCommand4 = 0x107a,
            TestDone = 0x107b,
            Unknown = 0x107c,
            WriteAnalogDataEnable = 0x107d,
            WriteChangedSett = 0x107e,
            WriteDiscreteDataEnable = 0x107f,
            WriteDopDataEnable = 0x1080,
            WriteFile = 0x1081,
            WriteFunctionalDataEnable = 0x1082,
            WriteIECCOnfigToDevice = 0x1083,
            WriteLinkAMconfig = 0x1084,
            WriteParamsToTerminal = 0x1085,
            WriteRegistratorE1 = 0x1086,
            WriteTermsInInitState = 0x1087,
            WriteToPRA = 0x1088,
            WriteToTerminal = 0x1089,
            WriteXMLConfigToDevice = 0x108a,
            UnsubscribeTask = 0x108b,
            GetSRec = 0x108c,
            SetSRec = 0x108d,
            GetSettings = 0x108e,
            GetRealTime = 0x108f,
            SetRealTime = 0x1090,
            NetCheckResult = 0x1091,
            NetCheckError = 0x1092,
            NetCheckEnd = 0x1093,

            // --- ARM (Melrevio.ARMLib) client commands with no E3 code above; where the ARM's name is an E3 command above, the same code; its file commands (pm*File*, SEND_FILE_PART) are the Gate's commands that do their work ---
            COMMON_TASK = 0x1094,
            // sent after the login, every 10 s: the terminal list, new form to a Gate past 2.1.3.4, else the old one
            ClientIdentificatian = GET_TERM_LIST_NEW,
            GET_CUSTOM_DATA = 0x1096,
            GetAll = 0x1097,
            GetOscillogramList = GET_OSCILLOGRAM_INFO_LIST_E1,
            PingHostApp = GET_TERM_LIST,
            SEND_FILE_PART = CLIENT_SEND_FILE_PART,
            STOP_READ_ARCHIVE = 0x109a,
            cwCONNECT = 0x109b,
            cwREGREADREQUEST = 0x109c,
            cwREGREADREQUESTX = 0x109d,
            cwREGREADSLICEREQUEST = 0x109e,
            pmFileCopy = COPY_FILE,
            pmFileDelete = DELETE_FILE,
            pmFileGetInfo = GET_FILE_INFO,
            pmFileGetListFromServer = RECV_FILE_TCP_IP_FROM_SERVER,
            pmFileMove = RENAME_FILE,
            pmFileRead = RECV_FILE_TCP_IP,
            pmFileSearch = GET_DIR_INFO,
            pmFileWrite = CLIENT_SEND_FILE_PART,
            pmGetAutomaticDIRFiles = RECV_ARCH_DIR_TCP_IP_FROM_SERVER,
            pmSetEvent = 0x10a8
        };

        /// <summary>
        /// Returns true only for fields marked with CommandRequirePresentTerminal. A value that is
        /// not a named member returns false.
        /// </summary>
        public static bool CommandRequiresPresentTerminal(Commands command)
        {
            // The set is built from reflection on the first call and reused afterwards. Adding the
            // marker to a field is all it takes to change the result.
            if (_commandsRequiringPresentTerminal == null)
            {
                // GetFields() also returns the enum's instance field value__. It has no marker, so
                // the where clause drops it before GetValue(null) runs. That call would throw if
                // it ever received an instance field.
                _commandsRequiringPresentTerminal =
                    new SortedSet<Commands>(
                        from field in typeof(Commands).GetFields()
                        where field.GetCustomAttributes(typeof(CommandRequirePresentTerminalAttribute), false).
                                  Length > 0
                        select (Commands) field.GetValue(null));
            }

            return _commandsRequiringPresentTerminal.Contains(command);
        }

        /// <summary>
        /// Inverse lookup: a command supports embedding unless it is marked. Unmarked and unnamed
        /// values both return true.
        /// </summary>
        public static bool CommandSupportsEmbedding(Commands command)
        {
            if (_commandsNotSupportingEmbedding == null)
            {
                // This is built lazily in the same way as the presence set, and the same
                // where-before-select order keeps value__ out.
                _commandsNotSupportingEmbedding =
                    new SortedSet<Commands>(
                        from field in typeof(Commands).GetFields()
                        where field.GetCustomAttributes(typeof(CommandNotSupportEmbeddingAttribute), false).Length > 0
                        select (Commands) field.GetValue(null));
            }

            return !_commandsNotSupportingEmbedding.Contains(command);
        }

        private static ICollection<Commands> _commandsRequiringPresentTerminal = null;
        private static ICollection<Commands> _commandsNotSupportingEmbedding = null;

        public interface IFileWaitObject
        {
            void Handle(object filetask_);
            void HandleError(object filetask_);
        }

        public interface ISettingsSupport
        {
            string FormSettingsFileName { get; set; }
            void LoadSettings(string fileName);
            void SaveSettings(string fileName);
        }

        /// <summary>
        /// Reply codes sent as a ushort. As with Commands, the values are the protocol and must
        /// stay fixed.
        /// </summary>
        public enum Messages : ushort
        {
            /// <summary>
            /// None and SERV_BEGIN share the value 0. Converting 0 to a name may yield either
            /// member.
            /// </summary>
            None = 0x0000,

            SERV_BEGIN = 0x0000,        //!< Начало команд сервера
            SERV_TASKS_STOPPED = 0x0001,        //!< Такски остановлены
            SERV_LOGIN_OK = 0x0002,        //!< Успешный вход в систему
            SERV_LOGOUT_OK = 0x0003,        //!< Успешный выход из системы
            SERV_INVALID_USER = 0x0004,        //!< Не верное имя пользователя
            SERV_INVALID_PASSWORD = 0x0005,        //!< Не верный пароль
            SERV_USER_CREATED = 0x0006,        //!< Пользователь создан
            SERV_USER_CREATE_FAILED = 0x0007,        //!< Пользователя создать не удалось
            SERV_USER_ALREADY_EXIST = 0x0008,        //!< Пользователь уже существует
            SERV_USER_REMOVED = 0x0009,        //!< Пользователь стерт
            SERV_USER_REMOVE_FAILED = 0x000a,        //!< Пользователя стереть не удалось
            SERV_PASSWORD_CHANGED = 0x000b,        //!< Пароль изменен
            SERV_PASSWORD_CHANGED_FAILED = 0x000c,        //!< Пароль изменить не удалось
            SERV_USER_LIST = 0x000d,        //!< Список пользователей
            SERV_PRESENT_TERMS = 0x000e,        //!< Присутствующие терминалы
            SERV_RECV_FILE = 0x000f,        //!< (Не реализована) Отдача запрошенный файл
            SERV_SEND_FILE = 0x0010,        //!< (Не реализована) Файл передан терминалу
            SERV_TERM_NOT_FOUND = 0x0011,        //!< Терминал не найден
            SERV_OPEN_FILE_ERROR = 0x0012,        //!< Не удалось открыть файл
            SERV_WRITE_FILE_ERROR = 0x0013,        //!< Не удалось записать в файл
            SERV_READ_FILE_ERROR = 0x0014,        //!< Не удалось прочитать файл
            SERV_FILES_IS_EQUAL = 0x0015,        //!< Файлы совпадают
            SERV_COPY_FILE_ERROR = 0x0016,        //!< Не удалось скопировать файлу
            TERM_BEGIN = 0x0017,        //!< Начало команд протокола терминала
            TERM_MISSED_PACKET = 0x0018,        //!< Пропущен пакет данных
            TERM_PACKET_TOO_LARGE = 0x0019,        //!< Пакет данных слишком большой
            TERM_UNEXPECTED_TASK_ID = 0x001a,        //!< Неожиданный ID для задачи
            TERM_CUR_MORE_ALL = 0x001b,        //!< Текущий номер больше всех номеров
            TERM_LOCAL_DISKS = 0x001c,        //!< Список локальных дисков
            TERM_DIR_INFO = 0x001d,        //!< Информация о каталоге терминала
            TERM_DIR_INFO_ERROR = 0x001e,        //!< Ошибка получения информации о каталоге терминала
            TERM_FILE_INFO = 0x001f,        //!< Информации о файле терминала
            TERM_FILE_INFO_ERROR = 0x0020,        //!< Ошибка получения информации о файле терминала
            TERM_RENAME_FILE = 0x0021,        //!< Переименовать файл терминала
            TERM_COPY_FILE = 0x0022,        //!< Скопировать файл терминала
            TERM_DELETE_FILE = 0x0023,        //!< Удалить файл терминала
            TERM_DELETE_DIR = 0x0024,        //!< Удалить каталог терминала
            TERM_CREATE_DIR = 0x0025,        //!< Создать каталог терминала
            TERM_FILE_ERROR_NOENT = 0x0026,        //!< Нет такого файла или каталога
            TERM_FILE_ERROR_ACCES = 0x0027,        //!< Нет доступа 
            TERM_FILE_ERROR_NOTSAM = 0x0028,        //!< Файловое устройство не принадлежит системе
            TERM_FILE_ERROR_INVACC = 0x0029,        //!< Неверный код доступа
            TERM_FILE_ERROR_MFILE = 0x002a,        //!< Слишком много открытых файлов
            TERM_FILE_ERROR_BADF = 0x002b,        //!< Неверный дексриптор файла
            TERM_FILE_ERROR_UNKNOWN = 0x002c,        //!< Неизвестная ошибка при работе с файлом
            TERM_FILE_ERROR_SRC_NAME = 0x002d,        //!< Ошибка исходного имени файла
            TERM_FILE_ERROR_DST_NAME = 0x002e,        //!< Ошибка конечного имени файла
            TERM_FILE_ERROR_WRITE = 0x002f,        //!< Ошибка записи в файл
            TERM_SET_DATA = 0x0030,        //!< Записать данные в МП
            TERM_SET_DATA_ERROR = 0x0031,        //!< Ошибка записи данных в МП
            TERM_GET_DATA = 0x0032,        //!< Получить данные из МП
            TERM_GET_DATA_ERROR = 0x0033,        //!< Ошибка получения данных из МП
            TERM_IS_PRESENT = 0x0034,        //!< Устройство присутствует
            TERM_OPEN_FILE = 0x0035,        //!< Открыть файл
            TERM_OPEN_FILE_ERROR = 0x0036,        //!< Ошибка открытия файла
            TERM_CLOSE_FILE = 0x0037,        //!< Закрыть файл
            TERM_CLOSE_FILE_ERROR = 0x0038,        //!< Ошибка закрытия файла
            TERM_ADD_TO_FILE = 0x0039,        //!< Добавить данные в файл
            TERM_GET_FROM_FILE = 0x003a,        //!< Получить данные из файла

            MSG_BEGIN = 0x003b,        //!< Общие сообщения

            MSG_ERROR = 0x003c,        //!< Произошла ошибка
            MSG_WAIT = 0x003d,        //!< Подождите
            MSG_PROGRESS = 0x003e,        //!< Выполнение
            MSG_INCORRECT_DATA = 0x003f,        //!< Неверные данные
            MSG_TIMEOUT = 0x0040,        //!< Нет ответа от устройства
            SERV_VERSION = 0x0041,        //!< Версия

            SERV_REG_SEND = 0x0042,        //!< Закачать регистратор на сервер при регистраторе
            SERV_REG_SEND_ERROR = 0x0043,        //!< Ошибка закачки регистратора на сервер при регистраторе
            SERV_SEND_FILE_PART = 0x0044,        //!< Передать на слиент часть файла

            SERV_RECV_TCP_IP_FILE = 0x0045,        //!< Отдача запрошенный файл 

            CLIENT_SET_FILE_INFO = 0x0046,        //!< Инициализирует файл для закачки

            SERV_RECV_FILE_PART = 0x0047,

            /// <summary>
            /// Codes 0x0048 and 0x0049 are not used here. 0x0050 is skipped below as well, so there
            /// is no reply code at that value.
            /// </summary>
            SERVER_SET_FILE_INFO_ERROR = 0x004a,        //!< Ошибка установки информации о файле на сервере
            SERVER_SET_FILE_INFO_COMPLETE = 0x004b,        //!< Информация о файле установлена на сервере

            SERV_REG_3_0_0_1_SEND = 0x004c,        //!< Закачать регистратор УСО МР УСО-МК 3.0.0 сборка 1
            SERV_REG_3_0_0_1_SEND_ERROR = 0x004d,        //!< Ошибка закачки регистратора на сервер при регистраторе 3.0.0.1

            SERVER_CHANGE_FILE_TIME_ERROR = 0x004e,        //!< Ошибка смены мремени файла Unix
            SERVER_CHANGE_FILE_TIME_COMPLETE = 0x004f,        //!< Изменилось время файла на Unix

            SERVER_SET_FILE_INFO_UNIX_ERROR = 0x0051,        //!< Ошибка установки информации о файле на сервере при UNix
            TERM_SET_DATA_ADC = 0x0052,        //!< Записать коэфициенты АЦП в терминал
            TERM_SET_DATA_ADC_ERROR = 0x0053,        //!< Ошибка записи коэфициентов АЦП в терминал
            TERM_GET_DATA_ADC = 0x0054,        //!< Получить коэфициенты АЦП из терминала
            TERM_GET_DATA_ADC_ERROR = 0x0055,        //!< Ошибка получения коэфициентов АЦП из терминала
            
            SERV_REG_3_0_0_1_SEND_BEGIN = 0x0056,        //!< Старт передачи регистратора версии 3.0.0.1
            SERV_REG_3_0_0_1_SEND_PROGRESS = 0x0057,        //!< Состояние передачи версии 3.0.0.1
            SERV_REG_3_0_0_1_SEND_END = 0x0058,        //!< Окончание передачи регистратора версии 3.0.0.1

            SERV_CLIENT_TASK_STOPPED = 0x0059,        //!< Задание в клиенте прекращено

            SERV_RECV_TCP_IP_FILE_FROM_SERVER = 0x005a,        //!< Отдача запрошенных файлов с сервера
            SERV_REG_SEND_QUICK =  0x5b,
            SERV_REG_SEND_PART_QUICK =  0x005c, 
            SERV_REG_SEND_3_0_0_1_QUICK_PART = 0x005d,
            SERV_REG_3_0_0_1_SEND_END_QUICK = 0x005e,
            SERV_PRESENT_TERMS_NEW        = 0x005f,        //!< Присутствующие терминалы

            SERV_FILE_SIZE_NOT_EQUAL = 0x0060,         //!< Не совпадает размер файла
            SERV_REG_SEND_FILE = 0x0061,        //!< Закачать регистратор на сервер при файловом регистраторе
            
            SERV_TERMINAL_INFO = 0x0062,            //!< Информация об устройстве

            SERV_REG_SEND_103_EVENT = 0x0063,        //!< Закачать регистратор событий 103 протокола

            SERV_UNIQUE_ID = 0x0064,                //!< Unique ID

            /// <summary>
            /// 2000 is out of numeric order with its neighbours and lies outside every BEGIN/END
            /// range.
            /// </summary>
            SERV_NEED_AUTORIZATION = 2000,


            OSCILLOGRAM_INFO_LIST_E1 = 0x0078,        //!< получить список информации об осциллограммах для устройств Е1
            OSCILLOGRAM_E1 = 0x0079,        //!< скачивание конкретной осциллограммы для устройств Е1
            OSCILLOGRAM_E1_ERROR = 0x007a,        //!< ошибка скачивания конкретной осциллограммы для устройств Е1

            SERV_WRITE_SETTINGS = 0x007b,        //!< записать уставки в устройство
            SERV_WRITE_SETTINGS_ERROR = 0x007c,        //!< ошибка записи уставок в устройство

            TERM_GET_FUNINF_DATA = 0x007d,        //!< чтение Functional Info
            TERM_GET_FUNINF_DATA_ERROR = 0x007e,        //!< ошибка чтения Functional Info
            TERM_GET_GI_DATA = 0x007f,        //!< чтение General Indication
            TERM_GET_GI_DATA_ERROR = 0x0080,        //!< ошибка чтения General Indication

            TERM_LED_RESET_OK = 0x0081,            //!< Успешный сброс свечения индикации.
            TERM_LED_RESET_FAILED = 0x0082,            //!< Сброс свечения индикации завершился неудачей.
            TERM_GET_IED_DATA = 0x0083,            //!< Данные считаны (файл SCL)
            TERM_GET_IED_DATA_ERROR = 0x0084,            //!< Ошибка чтения данных (файл SCL)

            SERV_NOT_ENOUGH_STORAGE = 0x0085,            //!< Недостаточно места для получения файла
            SERV_FILE_SIZE_EXCEEDED = 0x0086,            //!< Размер файла слишком большой
            SERV_ACCESS_DENIED = 0x0087,            //!< Доступ к файлу запрещен

            /// <summary>
            /// 0x384 is 900, below the debug range that starts at 1000.
            /// </summary>
            COMMAND_NOT_IMPLEMENTED = 0x384,        //!< Команда не реализована

            DEBUG_MESSAGES_BEGIN = 1000,        //!< Отладочные сообщения

            COMMAND_TASKS = 1001,        //!< Таски команд
            TASKS = 1002,        //!< Таски

            DEBUG_MESSAGES_END = 1100,        //!< Конец отладочных сообщений

            /// <summary>
            /// 0x44d is 1101, one past DEBUG_MESSAGES_END.
            /// </summary>
            MSG_END = 0x44d,        //!< Конец сообщения

            // --- Gateway (Melrevio.Gate) results; where the Gate's name is an E3 message above, the same code; its file results are the codes the ARM reads them under (same payload) ---
            ACTION_IN_PROGRESS = 0x1000,
            AnErrorWasDetectedWhileCreatingALocalFile = SERV_RECV_FILE_ERROR,
            AttibutesAndTimeSettedToFile = SERVER_SET_FILE_INFO_COMPLETE,
            BAD_SETTING_DATA = 0x1003,
            CMS__BLOCK_CZG_ = 0x1004,
            CMS__IED_DATA_ = TERM_GET_IED_DATA,
            CMS__IED_LIST_ = 0x1005,
            CannotDeleteFile = 0x1006,
            CannotFindFile = 0x1007,
            CannotReadLocalFile = 0x1008,
            ClientFileNotExist = 0x1009,
            CommandInProcess = MSG_PROGRESS,
            CommandNotExecute = 0x100b,
            CommandSuccessfull = 0x100c,
            CommandTasksList = COMMAND_TASKS,
            CritErrorWritingTerminalFile = TERM_FILE_ERROR_WRITE,
            CriticalErrorReadingTerminalFile = 0x100e,
            CriticalServerFileSystemError = TERM_FILE_ERROR_UNKNOWN,
            DataIsReceivedWithoutErrors = SERV_RECV_FILE_PART,
            DataOfFile = 0x1011,
            DataOfFileEnd = 0x1012,
            DeviceIncorrectAddress = 0x1013,
            DoneSuccessfully = 0x1014,
            DoneSuccessfullyTask = 0x1015,
            DoneWithError = 0x1016,
            ECHO_ERROR_COULD_NOT_READ = 0x1017,
            ECHO_ERROR_UNKNOWN_TERMINAL = 0x1018,
            ECHO_SEND_REG_FILE = 0x1019,
            Empty = 0x101a,
            ErrTaskParams = 0x101b,
            Error = MSG_ERROR,
            ErrorCreatingFile = 0x101c,
            ErrorCreatingFileOnTerminal = SERV_RECV_FILE_ERROR,
            ErrorReadingFile = 0x101e,
            ExceptionDuringReading = 0x101f,
            FileAttributesOk = TERM_RECV_FILE_INFO,
            FileDataIsReadyToBeTransferred = TERM_RECV_FILE_PART,
            FileDeletedSuccessfully = TERM_DELETE_FILE,
            FileHasBeenDeletedSuccessfully = TERM_RENAME_FILE,
            FileInfoReceivedWithErrors = TERM_FILE_INFO_ERROR,
            FileInfoReceivedWoErrors = TERM_FILE_INFO,
            FileLoadedSuccessfully = SERV_SEND_FILE,
            FileOnTerminalAlreadyHasSameDateSizeAndAttributesLoadingCanceled = SERV_FILES_IS_EQUAL,
            FileReceivedSuccessfully = TERM_COPY_FILE,
            FileSendComplete = 0x1029,
            FileSendErrorNoData = 0x102a,
            FileSendNextPortion = 0x102b,
            FileSentSuccessfully = TERM_RECV_FILE_COMPLETE,
            FileTimeUpdatedSuccesfully = 0x102d,
            GetFileInfo = 0x102e,
            GetOscillogramFail = OSCILLOGRAM_E1_ERROR,
            GetOscillogramOk = OSCILLOGRAM_E1,
            ItCannotToOpenFile = 0x102f,
            LoadingErrorFtp32768sizeExcess = SERV_FILE_SIZE_NOT_EQUAL,
            MSG_FROM_MEM_DATA_READ = TERM_GET_DATA, // the Gate's memory results are the codes the ARM reads them under (same payload)
            MSG_FROM_MEM_DATA_READ_ADDRESS_OR_SIZE_ERROR = TERM_GET_DATA_ERROR,
            MSG_TO_MEM_DATA_WRITE = TERM_SET_DATA,
            MSG_TO_MEM_DATA_WRITE_ADDRESS_OR_SIZE_ERROR = TERM_SET_DATA_ERROR,
            MsgGeneralCmdResultDone = 0x1035,
            MsgGeneralInterrogationDone = 0x1036,
            MsgGetDevType = 0x1037,
            MsgGetDevlistDone = 0x1038,
            MsgGetGroup = 0x1039,
            MsgLinkStatus = 0x103a,
            MsgLinkStatusEx = 0x103b,
            MsgOscilStartRecord = 0x103c,
            MsgRecvRaw = 0x103d,
            MsgReqResult = 0x103e,
            NT = 0x103f,
            NetworkQueries = SERV_PRESENT_TERMS_NEW,
            NoFreeDiskSpaceSpecial = SERV_NOT_ENOUGH_SPACE,
            NoGateRegistration = 0x1041,
            NotFinished = 0x1042,
            NotSupportedCommand = COMMAND_NOT_IMPLEMENTED,
            OK = 0x1043,
            Ok = SERV_LOGIN_OK,
            OperationExecutedWithError = 0x1045,
            OperationSuccess = 0x1046,
            OperationWithoutErrors = 0x1047,
            OscillogrammsInfoList = OSCILLOGRAM_INFO_LIST_E1,
            PGE_READ_VOID_VALUE_ERROR = 0x1048,
            PROTOCOL_ERROR = 0x1049,
            ParamEthernetArr = SERV_TERMINAL_INFO,
            PathEmptyOrDoesNotExist = TERM_DIR_INFO,
            REGSTRAATOR_PROTOCOL_EXCEPTION = 0x104b,
            REG_READ_EVENTS_START_MSG = 0x104c,
            REG_SEND_EVENTS_BEGIN = 0x104d,
            REG_SEND_EVENTS_END = 0x104e,
            REG_SEND_EVENTS_PROGRESS = 0x104f,
            REG_SEND_MSG_PROGRESS = 0x1050,
            ReadSuccess = 0x1051,
            ServerAccessDenied = SERV_ACCESS_DENIED,
            ServerFileAccessError = TERM_FILE_ERROR_ACCES,
            ServerFileDescriptorError = TERM_FILE_ERROR_BADF,
            ServerFileInvalidAccessMode = TERM_FILE_ERROR_INVACC,
            ServerFileNotExists = TERM_FILE_ERROR_NOENT,
            ServerFileSentSuccessfully = SERV_RECV_FILE_COMPLETE,
            ServerFileSharingError = TERM_FILE_ERROR_NOTSAM,
            ServerMaxFilesCountMet = TERM_FILE_ERROR_MFILE,
            ServerPathNotExists = SERV_RECV_FILE_ERROR,
            ServerVersionIsUpToDateWithoutLoading = 0x105a,
            SetFileInfo = 0x105b,
            Success = 0x105c,
            SuccessAccess = SERV_LOGIN_OK,
            TERMINAL_IS_NOT_RESPONDING = 0x105e,
            TaskList = TASKS,
            TermListParams = SERV_PRESENT_TERMS,
            TerminalFileSystemFailure = TERM_DIR_INFO_ERROR,
            UnSubscribedSuccessfully = 0x1060,
            Unknown = 0x1061,
            WrongUser = 0x1062,

            // --- ARM (Melrevio.ARMLib) replies with no E3 code above; where the ARM's name is an E3 message above (or the Gate's answer to it), the same code ---
            AuthorizationAllowed = SuccessAccess,
            AuthorizationDenied = WrongUser,
            CZGVersionDiscordanceRM = 0x1063,
            CheckingFileFaid = 0x1064,
            CzgShortInfo = 0x1065,
            ErrorReadingPacket = 0x1066,
            FileAlreadyOpenException = 0x1067,
            FileChangeData = 0x1068,
            FileChangeTime = 0x1069,
            FileClearNullFilesErr = 0x106a,
            FileClearNullFilsSucsess = 0x106b,
            FileCopyDirSuccess = 0x106c,
            FileCreateError = 0x106d,
            FileCreateSuccess = 0x106e,
            FileDeleteError = 0x106f,
            FileDeleteSuccess = 0x1070,
            FileMoveException = 0x1071,
            FileMoveSuccess = 0x1072,
            FileSize = 0x1073,
            FileSizeError = 0x1074,
            GetFileExceptionNotFound = 0x1075,
            MBRO_TERM_INFO = SERV_TERMINAL_INFO, // the Gate's answer to GET_TERMINAL_INFO (ParamEthernetArr), which the filter reads
            MSG_KEEP_ALIVE = 0x1077,
            MemoryCheck = 0x1078,
            ModbusError = 0x1079,
            ModbusOk = 0x107a,
            OpenFileExclusivelySucceed = 0x107b,
            PollRegistratorResponse = 0x107c,
            RightsGranted = 0x107d,
            SERV_FILES_COMPARE_ERROR = 0x107e,
            SERV_FILE_OPEN_ERROR = 0x107f,
            SERV_FILE_SIZE_TOO_LARGE = 0x1080,
            SERV_FILTER_NOTIFY = SERV_TERMINAL_INFO, // the same answer, which the core hands the filter
            SERV_GET_TERM_INFO = SERV_PRESENT_TERMS,
            SERV_GET_TERM_INFO_EXT = SERV_PRESENT_TERMS_NEW, // the Gate's answer to GET_TERM_LIST_NEW
            SERV_NOT_ENOUGH_SPACE = 0x1084,
            SERV_RECV_FILE_COMPLETE = 0x1085,
            SERV_RECV_FILE_ERROR = 0x1086,
            SERV_REG_GET_DIR = 0x1087,
            SERV_REJECT_ALL_DATA_CMD = 0x1088,
            SERV_SEND_FILE_ERROR = 0x1089,
            ServicePacket = SERV_VERSION, // the Gate's version, the answer to GET_VERSION
            SystemException = 0x108b,
            TERM_FILE_ERROR_FILE_OPERATION = TERM_FILE_ERROR_NOENT,
            TERM_FILE_ERROR_FILE_OPERATION1 = TERM_FILE_ERROR_ACCES,
            TERM_FILE_ERROR_FILE_OPERATION2 = TERM_FILE_ERROR_NOTSAM,
            TERM_FILE_ERROR_FILE_OPERATION3 = TERM_FILE_ERROR_INVACC,
            TERM_FILE_ERROR_FILE_OPERATION4 = TERM_FILE_ERROR_MFILE,
            TERM_FILE_ERROR_FILE_OPERATION5 = TERM_FILE_ERROR_BADF,
            TERM_FILE_ERROR_FILE_OPERATION6 = TERM_FILE_ERROR_UNKNOWN,
            TERM_FILE_ERROR_FILE_OPERATION7 = TERM_FILE_ERROR_SRC_NAME,
            TERM_FILE_ERROR_FILE_OPERATION8 = TERM_FILE_ERROR_DST_NAME,
            TERM_FILE_ERROR_FILE_OPERATION9 = TERM_FILE_ERROR_WRITE,
            TERM_INCORRECT_STRUCTURE = 0x1096,
            TERM_RECV_FILE_COMPLETE = 0x1097,
            TERM_RECV_FILE_INFO = 0x1098,
            TERM_RECV_FILE_PART = 0x1099,
            TERM_SEND_FILE_BEGIN = 0x109a,
            TERM_SEND_FILE_NACK = 0x109b,
            TERM_SEND_FILE_PROGRESS = 0x109c,
            TERM_SEND_OSCILLOGRAM = OSCILLOGRAM_E1,
            TERM_SEND_OSCILLOGRAMS_INFO = OSCILLOGRAM_INFO_LIST_E1,
            TERM_SEND_OSCILLOGRAM_ERROR = OSCILLOGRAM_E1_ERROR,
            TERM_WRITE_SETTINGS = SERV_WRITE_SETTINGS,
            TERM_WRITE_SETTINGS_ERROR = SERV_WRITE_SETTINGS_ERROR,

            // --- ARM main form: file-operation results it names that no code above has; next free codes ---
            FileSystemFormatComplete = 0x109d,
            DirFileCopyCvComplete = 0x109e,
            DirFileCopyLcdComplete = 0x109f,
            DirDeleteCompleteLcd = 0x10a0,
            FileCopyToServerComplete = 0x10a1,
            FileCopyFromServerComplete = 0x10a2,
            FileCopyComplete = 0x10a3,
            FileInformationComplete = 0x10a4,
            DirCreateError = 0x10a5,
            DirDeleteError = 0x10a6,
            FormatFileSystemError = 0x10a7,
            // --- 011 OscRecordsForm: acknowledgement of a file operation (no code above has it); next free code ---
            MESSAGE_FILEOP_ACK = 0x10a8
        };

        /// <summary>
        /// Task identifiers stored in a ushort. The largest value, 47467, is still below the 65535
        /// limit, so new codes must stay under it.
        /// </summary>
        public enum SysTasks : ushort
        {
            BEGIN_WORK = 0x0000,        //!< начало работы

            GET_CONFIG_FILE = 0x0001,        //!< получить файл конфигурации из терминала

            GET_CONFIG = 1001,        //!< запросить конфигурацию терминала
            GET_OSCILL = 1002,        //!< запросить осциллограмму
            GET_FILE_OSCILL = 1003,        //!< запросить целиком осциллограмму из файлом
            REFRESH_REG = 1004,        //!< обновить регистратор
            REFRESH_CONFIG = 1005,        //!< обновить конфигурацию
            GET_ADC1_DATA = 1006,        //!< запросить данные с АЦП1          
            GET_ADC2_DATA = 1007,        //!< запросить данные с АЦП2          
            GET_CHAIN_DATA = 1008,        //!< запросить данные с каскадов
            GET_PROTECT_DATA = 1009,        //!< запросить данные с защит          
            GET_CHAIN_PROTECT_DATA = 1010,        //!< запросить данные с защит в каскаде
            GET_ADC_DATA = 1011,        //!< получить данные с АЦП1 и сигналы выходов реле
            SET_EMUL_DATA = 1012,        //!< закачать данные эмулируемых реле в сервер  
            GET_EMUL_DATA_1 = 1013,        //!< выкачать данные эмулируемых реле с сервера в терминал
            GET_EMUL_DATA_2 = 1014,        //!< закачать данные эмулируемых реле из сервера в буффер
            GET_EMUL_DATA_3 = 1015,        //!< записать состояния реле в эмулируемые реле
            GET_EXPLORER = 1016,        //!< запросить каталог                        
            GET_EMUL_DATA = 1017,        //!< запросить данные для обновторителя
            GET_FILE_EXPLORER = 1018,        //!< запросить файл
            COPY_FILE_EXPLORER = 1019,        //!< скопировать файл в Проводнике
            SEND_FILE_EXPLORER = 1020,        //!< передать файл
            GET_VECT_DATA = 1021,        //!< запросить векторных данные
            GET_BITS_DATA = 1022,        //!< запросить данные битов
            SET_END_EMUL = 1023,        //!< шлем сообщение об окончании эмуляции
            SET_END_IMOS = 1024,        //!< шлем сообщение об окончании выполнения ИМОС
            SET_RESET_IMOS = 1025,        //!< шлем сообщение об остановке выполнения ИМОС
            SET_RESET_EMUL_LOGIC = 1026,        //!< шлем сообщение об остановке выполнения эмуляции логической схемы
            SET_BEGIN_EMUL_DATA = 1027,        //!< шлем сообщение о запуске эмуляции 
            GET_BEGIN_EMUL_DATA = 1028,        //!< отдает сообщение, что данные эмуляции загружены
            SET_READ_OSCILL_TIME = 1029,        //!< Заставляет перечитать осциллограммы 
            SET_DEL_OSCILL_TIME = 1030,        //!< Заставляет удалить осциллограмму по определенной дате.
            SET_ACKNOWLEDGE_READ_OSCILL = 1031,        //!< Подтверждение перечитывания осциллограммы.
            SET_ACKNOWLEDGE_READ_SWITCH_EV = 1032,        //!< Подтверждение перечитывания событий коммутации.
            SET_RESET_GLOBAL_USER_POINTER_EV = 1033,        //!< Шлет сообщение о сбросе указателя на события реле в регистраторе.

            SET_MEM_CONTENT = 1034,        //!< Запись данных.
            SET_MAP_DATA = 2034,        //!< шлем данные из карты памяти 
            GET_MAP_DATA = 2534,        //!< выкачиваем данные из карты памяти 
            SET_SETTINGS = 3034,        //!< шлем данные уставок
            EDIT_LOGIC = 3035,        //!< Команда на редактирование логики
            GET_LOGIC = 3036,        //!< Команда на задание логики
            SEND_LOGIC = 3037,        //!< Команда на задание логики
            GET_VERSION_FILE = 3038,        //!< скачать файл обновления
            GET_LOG = 3039,        //!< скачать лог-файл
            GET_OSCILL_STATE = 5041,        //!< запросить записать ли осциллограммы
            SET_OSCILL_STATE = 6042,        //!< запрос используемых каналов осциллограмм для записи
            GET_PROTECT = 6298,        //!< пропускной агрегат на алгоритмы срабатывания защиты 

            REFRESH_REG3 = 6554,        //!< обновить регистратор по признаку
            COPY_FILE_TCP_IP = 6555,        //!< закачать файл с сервера
            REFRESH_REG_3_0_0_1 = 6556,        //!< обновить регистратор по признаку 3.0.0.1
            GET_MATRIX_OUT_DATA = 6557,        //!< запросить данные матрицы отключения

            GET_TERM_STATE = 6558,

            GET_PROTECT_ON_OFF = 6814,        //!< общий запрос срабатывания защит и включения их в логику  
            GET_ADC_MAP_DATA = 6815,        //!< запросить данные АЦП из карты памяти 

            GET_MEM_CONTENT = 7315,        //!< чтение данных 
            GET_FILEWRITER_FILE = 17315,        //!< выкачать файл регистратора в соответствии с угловой частотой файла. 

            GET_FILEREADER_FILE = 17365,        //!< выкачать файл регистратора с указанным именем

            SETTINGSWRITER_SEND_FILE = 17415,        //!< закачать файл конфигурации с именем

            STOP_NOT_FOUND_TASK = 17465,        //!< Остановка несуществующей задачи

            GET_MEM_CONTENT1 = 27465,        //!< чтение данных контента 1
            GET_MEM_CONTENT2 = 37465,        //!< чтение данных контента 2
            GET_MEM_CONTENT3 = 47465,        //!< чтение данных контента 3
            GET_IED_DATA = 47466,    //!< чтение SCL данных

            SYS_COMMAND_COUNT = 47467,        //!< количество команд

            // --- ARM (Melrevio.ARMLib) core task ids: above SYS_COMMAND_COUNT and the terminal's own
            // file-task ids (47468..); GIN_DATA and FUNCTION_INFORMATION take the reader's id added
            // (ids from 1 up), each with 5000 ids of room ---
            GIN_DATA = 50000,                //!< чтение General Indication (+ id читателя)
            FUNCTION_INFORMATION = 55000,    //!< чтение Functional Info (+ id читателя)
            GenInterrogationTask = 60000,
            MAIN_MEMORY_FORM_ID = GET_EXPLORER,     // the core's directory listing task: HandleData reads its TERM_DIR_INFO answer under GET_EXPLORER (1016)
            MISC = 60002,
            MeasReader = GET_MEM_CONTENT,    //!< a memory reader's task (+ id of the reader): the core reads its answers from GET_MEM_CONTENT on
            MeasWriter = SET_MEM_CONTENT,    //!< a memory writer's task (+ id of the writer), from SET_MEM_CONTENT on
            MeasReaderStop = 60003,
            MeasWriterStop = 60004,
            READ_ARCHIVE = 60005,
            TERM_GET_DATA = 60006,
            cstArmRegFormatRefresh = 60007,
            sysREGISTRATORREQUEST = 60008,
            sysREGISTRATORSIMPLEREQUEST = 60009,
            LoadSHFiles = 60010              //!< выкачать sh.rtb терминала для сравнения (035 TerminalSoftwareUpdater)
        };

        // программы и  формы терминалов
        public enum TerminalForm
        {
            None = 0,

            AnalogueMeasures = 0x0001,  // аналоговые величины
            VectorMeasures = 0x0002,  // векторная диаграмма
            ProtectMeasures = 0x0003,  // срабатывание защит
            Hodograph = 0x0004,  // годографы
            DiscreteSignals = 0x0005,  // дискретные сигналы
            MemoryMap = 0x0006,  // карта памяти
            ADCMeasures = 0x0007,  // данные АЦП
            BlockStates = 0x0008,  // состояние блоков

            ProtectUst = 0x0009,  // уставки защит
            DTUst = 0x000a, 	 // уставки времени	
            ADCCoefUst = 0x000b,  // коэффициенты АЦП
            NominalUst = 0x000c,  // номинальные параметры
            OscillUst = 0x000d,  // уставки осциллографирования
            ProtIOUst = 0x000e,  // распределитель защита ввод/вывод	
            MatrixUst = 0x000f,  // матрица отключения
            SysUst = 0x0010,  // уставки связи
            RegUst = 0x0011,  // уставки регистратора		

            Registrator = 0x0012,  // регистратор	
            Oscills = 0x0013,  // осциллограммы
            EmulIMOS = 0x0014,  // эмуляция ИМОС
            EmulLogic = 0x0015,  // эмуляция логической схемы

            FileManager = 0x0016,  // Файловый менеджер

            RecCircuitMeasures = 0x0017,  // Величины входной цепи.

            GraphDiscreteSignals = 0x0018,  // дискретные сигналы

            UserAdminForm = 0x0019,  // Администрирование пользователей.

            MenuEditorForm = 0x001a,  // Редактор меню.

            TerminalCommonStateForm = 0x001b,  // Состояние терминала (общий вид).
            TerminalBlockStateForm = 0x001c,  // Состояние блоков терминала.
            SwitchRegistratorForm = 0x001d,  // Регистрация коммутации.
            GraphMatrixForm = 0x001e,  // Графическое представление матрицы.
            LogicForm = 0x001f,  // Логика.
            SwitchRegistratorUst = 0x0020,  // Уставки регистратора коммутации.
            OutMatrOffForm = 0x0021,  // Матрица отключения.
            ProgramLiningsForm = 0x0022,  // Программные защелки.

            SettingsVirtualForm = 0x0023,  // Виртуальная форма для работы с уставками кортежами.
            UserEditForm = 0x0024,  // Форма редактирования пользователя.
            LogicElementSettingsForm = 0x0025,  // Форма редактирования параметров элемента логики.
            IndicationMatrForm = 0x0026,  // Матрица индикации.
            DSPDiagnosticForm = 0x0027,  // Форма диагностирования модуля DSP.
            LogicTestForm = 0x0028,  // Тест логики.
            ConfigSettingsForm = 0x0029,  // Форма редактирования конфигурационной уставки.          

            DigitalInputsBoard = 0x002a,  // Форма работы с дискретными входами
            IndicationTestForm = 0x002b,  // Форма тестирования индикации
            RelayTestForm = 0x002c,  // Форма проверки реле.

            E1_Measurands = 0x002d,        //!< форма для отображения величин "Измеряемы" (устройства Е1)
            E1AnalogChanelForm = 0x002e,        //!< форма для отображения аналоговых сигналов
            E1AnalogValueForm = 0x002f,        //!< форма для отображения аналоговых сигналов
            E1DiscreteForm = 0x0030,       //!< форма дискретных сигналов.
            Oscillogramms = 0x0031,        //!< форма осциллограмм

            E1Mailfunction = 0x0032,        //!< форма для отображения цепи K00
            E1Vectors = 0x0033,        //!< форма для отображения векторов и углов

            RegEvents = 0x0034,        //!< форма регистратора событий

            Access61850 = 0x0035,        //!< форма доступа к 61850

            BlocksHardwareConfigurationView = 0x0036,        //!< Представление аппаратной конфигурации блоков.

            CalcMeasuresForm = 0x0037,        //!< Форма расчетных измерений

            Iec61850DataSetForm = 0x0038,        //!< Форма DataSet

            Iec61850ReportBlockForm = 0x0039,        //!< Форма Report Block

            Iec61850InGooseForm = 0x003A,        //!< Форма IN GOOSE

            Iec61850OutGooseForm = 0x003B,        //!< Форма OUT GOOSE

            TrendsForm = 0x003C,        //!< Форма Трендов

            IndicationMeasuringsForm = 0x003D,        //!< Форма индикации измерений

            CalculatedMeasuresUst = 0x003e,        //!< Расчетные измерения(форма параметров)

            SwitchControlForm = 0x003f,        //!< Форма основных уставок выключателя

            BlockDelayForm = 0x0040,        //!< Форма выдержки времени

            NetworkDiagnostics = 0x0041,        //!< Диагностика сети

            TerminalDocuments = 0x0042,        //!< Документация

            UserData = 0x0043,        //!< Пользовательские данные

            CalcMeaSettings = 0x0044,        //!< Уставки расчетных измерений

            UpaskSettings = 0x0045,        //!< УПАСК. Форма уставок.

            UpaskMeasures = 0x0046,        //!< УПАСК. Форма измерений.

            UpaskTrancieverTest = 0x0047,        //!< УПАСК. Тест приемо-передатчика.

            ElectronicKeys = 0x0048,        //!< Электронные ключи

            Iec61850NodesForm = 0x0049,     //!< Форма настройки узлов

            SmvBlockStatesForm = 0x004a,        //!< Состояние индикации SMV

            ControlPermissionForm = 0x004b,        //!< Разрешение управления

            InfView = 0x004c,

            HdrView = 0x004d,

            UpaskDigitalSettings = 0x004E,

            // формы ARM, открываемые по имени класса, и записи прав доступа
            ExplorerForm = 0x004F, frmSetting, TassMessageForm, TerminalWrite, RightsIndex,

            // имена, под которыми ARMLib и ARMForms знают формы (права хранятся по имени формы,
            // поэтому у каждого имени своё значение)
            UserAdministratorForm, fUserRights, MenuEditor, CommonState, BlockState, UserEditor, fUserEdit,
            fmFileManager, MeasureDetail, Vectors, ProtectsMeasure, E1Measurands, E1MailFunction,
            RegisteredEvents, EditingHardwareView, CalculatedMeasures, TrendForm, CalcMeasSettings, SmvBlockStates,

            // формы терминалов E3 (меню терминала)
            eOsc = 0x0100, eExplorerTree, eSoe, eIndexDat, eMtz3, eMtz4, eTz, eZdz, ePo, eMirror, eOutput,
            eErrorLog, eSdtu, eFaultInfo, eAutomationLogic, eAutomationLogicList, eSwitchLogicList, ePhases,
            eProgramLinings, eExtPassiveSignals, eAutomationGroups, eOscForTuning, eOscBrowser, eProtect1,
            eProtect2, eDT, eEndToEndSettings, eConfigE3, eConfigArchive, eEventPassive, eScoperIRIG,
            eOscilloscopeBSI, eErrorPrintCancelled, eDigDiscrets, eOutputLogic, eCongigurableModule,
            eSetVFunction, eCalcProcStatistics, eOscGBeKStatistic, eOscSettings, eOscAnalogsSettings,
            eMeasTransClass, eOscClc, eSetpointRegsError, eIndexAddressesASDU, eDelPrepare, eHMI, eHMIEditor,
            ePhasorDiagram, eTransferFunctions, eAlarmsFunctions, eAlarmsGroups, eConnectionVersion,
            eCounters1, eSvSensors, eDlgSettings, eProtPar, ePassOsc, eASUSetup, eRecordsControl,
            eCommandsControl, eASU, eErrors, eGroups, eSetpointSource, eLampDescattor, eCountersc,
            eReserveCountersc, eIncoherenceCounter, eOutOfCommisionCharachteristics, eOutputSignals,
            eDiscrets, eFavoriteForms, ePhasorSynchronizer, ePhasorSynchronizerTransduser,
            ePhasorSynchronizerTuning, eSystemParameters, eMainConfigOptions, eAccessItems, eFirsmwareUpdate,
            eEventRecords, eE1Measurand, eAccess61850
        }

        /// <summary>
        /// A pair of signed 16-bit ADC values.
        /// </summary>
        public struct ADC_XY
        {
            public ADC_XY(short x, short y)
            {
                X = x;
                Y = y;
            }

            public short X;
            public short Y;
        }

        /// <summary>
        /// A pair of unsigned 16-bit values.
        /// </summary>
        public struct FREQ_AB
        {
            public FREQ_AB(ushort a, ushort b)
            {
                A = a;
                B = b;
            }

            public ushort A;
            public ushort B;
        }

        /// <summary>
        /// The constructor takes N1 last, but the fields are declared in a different order.
        /// </summary>
        public struct ADC_NTTUU
        {
            public ADC_NTTUU(ushort n, ulong tt, ulong uu, ushort n1)
            {
                N = n;
                TT = tt;
                UU = uu;
                N1 = n1;
            }

            public ushort N;
            public ushort N1;
            public ulong TT;
            public ulong UU;
        }

        // Константы
        public const int MAX_COUNT_TERM = 254; //!< максимальное количество терминалов в системе

        /// <summary>
        /// Conversion between DateTime and the packed 16-bit DOS date and time words.
        /// </summary>
        public class DosDateTime
        {
            /// <summary>
            /// Date layout: bits 0-4 hold the day, bits 5-8 the month, and bits 9-15 the years
            /// since 1980. Time layout: bits 0-4 hold seconds divided by 2, bits 5-10 the minutes,
            /// and bits 11-15 the hours. Example: date 0x5021 with time 0x63D7 gives 2020-01-01
            /// 12:30:46.
            /// </summary>
            public static DateTime DosDateTimeToDateTime(ushort time, ushort date)
            {
                int day = date & 0x1F;
                int month = (date & 0x1E0) >> 5;
                int year = (date & 0xFE00) >> 9;

                int sec = time & 0x1F;
                int min = (time & 0x7E0) >> 5;
                int hour = (time & 0xF800) >> 11;

                // A zero month or day is raised to 1, because DateTime rejects 0 and an all-zero
                // DOS date would otherwise throw.
                if (month <= 0)
                    month = 1;
                if (day <= 0)
                    day = 1;

                // Any other out-of-range field throws ArgumentOutOfRangeException. Examples are
                // month 13-15, hour 24-31, minute 60-63, a seconds field of 30-31 (which doubles
                // to 60-62), or a day past the month's end. The doubling means the returned
                // seconds are always even.
                return new DateTime(1980 + year, month, day, hour, min, sec << 1);
            }

            /// <summary>
            /// Example: 2020-01-01 gives (40&lt;&lt;9)+(1&lt;&lt;5)+1 = 0x5021. A year before 1980
            /// makes the sum negative, and a year after 2107 makes it exceed 65535. In both cases
            /// Convert.ToUInt16 throws OverflowException.
            /// </summary>
            public static ushort DosDateFromDateTime(DateTime datetime)
            {
                return Convert.ToUInt16(((datetime.Year - 1980) << 9)
                                        + (datetime.Month << 5)
                                        + (datetime.Day));
            }

            /// <summary>
            /// Odd seconds are truncated by the division. Example: 12:30:46 gives
            /// (12&lt;&lt;11)+(30&lt;&lt;5)+23 = 0x63D7, and 12:30:47 gives the same value.
            /// </summary>
            public static ushort DosTimeFromDateTime(DateTime datetime)
            {
                return Convert.ToUInt16((datetime.Hour << 11)
                                        + (datetime.Minute << 5)
                                        + (datetime.Second / 2));
            }
        }

        /// <summary>
        /// Bit flags, with None as 0. All is Read and Write combined, so test for a single right
        /// with HasFlag or a mask, not with equality.
        /// </summary>
        [Flags, Serializable]
        public enum FormMode
        {
            None,
            Read = 0x1,
            Write = 0x2,
            All = (Read | Write)
        }

        /// <summary>
        /// Tag types of group tags, whose value is text (ARM's TermTagInfo compares and saves them
        /// as text). Codes next to the SYS_TT tag-type codes 1..11 and ARM's UINT_MAS (12), so they
        /// match no value tag.
        /// </summary>
        public enum TagsTypes : byte
        {
            Group = 13,
            UnWatchedGroup = 14
        }
    };
};
