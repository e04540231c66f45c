/*
 * Maps raw codes and bit masks from transceiver event-log records to Russian display text. Enums
 * name the code bytes and flag words. Dictionaries pair each code or single bit with a text, some
 * written inline and some read from the project's resources. Every flag-decoding method follows
 * one pattern: walk a name table, keep each entry whose bit is set in the given mask, and join the
 * kept texts with commas. Callers such as OperationalEvent look up the code enums (warning,
 * operational, technological, AC) directly in their dictionaries. All tables are static and are
 * built once, when the class is first initialised.
 */
using System.Collections.Generic;
using System.Linq;

namespace HFTransceiverClasses
{
    /// <summary>
    ///     Перечисления связанные с событиями
    /// </summary>
    public static class EventEnums
    {
        #region ♦ Вспомогательные методы

        /// <summary>
        ///     Получить имя состояния сигналов в сообщении 0х00 циклограммы передачи по битовым флагам
        /// </summary>
        public static string GetWarningEventStateNameByFlags(WarningEventBits flag)
        {
            // Starts empty and grows by concatenation, so a mask with no listed bit set returns an
            // empty string.
            string res = string.Empty;
            // Walks WarningData1BitsNames in its enumeration order, so output order follows the
            // table, not the bit value. An entry is kept when its single bit intersects flag.
            // Example: flag 0x09 (Start|Man) appends " Пуск," and then " Манип.,". Bits with no
            // table entry, such as 0x40 or 0x80 of a raw byte, add nothing.
            WarningData1BitsNames.ToList().ForEach(x => { if ((x.Key & flag) != 0) res += x.Value + ","; });
            // Only the end is trimmed, so the trailing comma goes but the leading space of the
            // first name stays. 0x09 becomes " Пуск, Манип.". The last two names have no leading
            // space, so they follow the comma directly.
            return res.TrimEnd(',', ' ');
        }

        /// <summary>
        ///     Битовые флаги состояния сигналов в сообщении циклограммы передачи
        /// </summary>
        [System.Flags]
        public enum WarningEventBits : byte
        {
            /// <summary>
            /// None has no table entry, so a zero byte decodes to an empty string.
            /// </summary>
            None = 0x00,
            /// <summary>
            /// Each member is a single bit, so values combine with | and the name table keys on
            /// these single bits.
            /// </summary>
            Start = 0x01,
            StartBI = 0x02,
            Stop = 0x04,
            Man = 0x08,
            Receive = 0x10,
            /// <summary>
            /// Bits 0x40 and 0x80 have no member. If set in a raw byte, they survive the cast but
            /// produce no name.
            /// </summary>
            Transmit = 0x20
        }

        /// <summary>
        ///     Словарь названий сигналов циклограммы передачи
        /// </summary>
        private static readonly Dictionary<WarningEventBits, string> WarningData1BitsNames = 
            new Dictionary<WarningEventBits, string>()
        {
            { WarningEventBits.Start, " Пуск" },
            { WarningEventBits.StartBI, " БИ Пуск" },
            { WarningEventBits.Stop, " Останов/Запрет АК" },
            { WarningEventBits.Man, " Манип." },
            { WarningEventBits.Receive, "Вых. ПРМ" },
            { WarningEventBits.Transmit, "Пуск РЗ" }
        };

        /// <summary>
        ///     Кодировки предупредительных событий циклограммы передачи
        /// </summary>
        public enum WarningEventCodes : byte
        {
            /// <summary>
            /// Codes run from 0x01 to 0x05 with no 0x00 member. A raw byte outside that range, cast
            /// to this enum, has no entry in WarningEventNames.
            /// </summary>
            SwitchingToControlState = 0x01,
            SwitchingToStartState = 0x02,
            ChangingSignalsInStartState = 0x03,
            SwitchingToWorkState = 0x04,
            ChangingSignalsInWorkState = 0x05
        }

        /// <summary>
        /// Texts are read from Properties.Resources once, by the static initializer, so they keep
        /// the resource culture in effect at that moment. Indexing with a code outside 0x01–0x05
        /// throws KeyNotFoundException, and ContainsKey or TryGetValue avoids that.
        /// </summary>
        public static readonly Dictionary<WarningEventCodes, string> WarningEventNames =
            new Dictionary<WarningEventCodes, string>
        {
            { WarningEventCodes.SwitchingToControlState, Properties.Resources.WarningEvent_Code0x01_Name },
            { WarningEventCodes.SwitchingToStartState, Properties.Resources.WarningEvent_Code0x02_Name },
            { WarningEventCodes.ChangingSignalsInStartState, Properties.Resources.WarningEvent_Code0x03_Name },
            { WarningEventCodes.SwitchingToWorkState, Properties.Resources.WarningEvent_Code0x04_Name },
            { WarningEventCodes.ChangingSignalsInWorkState, Properties.Resources.WarningEvent_Code0x05_Name }
        };

        /// <summary>
        ///     Битовые флаги изменённых параметров типовой группы параметров №2
        /// </summary>
        [System.Flags]
        public enum Group2ParamsFlags : ushort
        {
            /// <summary>
            /// A 16-bit mask of changed group-2 parameters, decoded by GetGroup2ChangedByFlags
            /// against Group2ParamsFlagsNames.
            /// </summary>
            None = 0x0000,
            CentralFreq = 0x0001,
            LineType = 0x0002,
            DevNum = 0x0004,
            ClockSync = 0x0008,
            ProtectType = 0x0010,
            RemoteDev = 0x0020,
            ImpOverlap = 0x0040,
            /// <summary>
            /// The next member is 0x0200, so bit 0x0100 has no member. Like every bit above 0x0800,
            /// it yields no name when set.
            /// </summary>
            LineDelay = 0x0080,
            AC1Param = 0x0200,
            AC2Param = 0x0400,
            AC3Param = 0x0800
        }

        /// <summary>
        ///     Битовые флаги изменённых параметров типовой группы параметров №3
        /// </summary>
        [System.Flags]
        public enum Group3ParamsFlags : ushort
        {
            /// <summary>
            /// Same layout as the group-2 mask, decoded by GetGroup3ChangedByFlags. Bit 0x0100
            /// again has no member.
            /// </summary>
            None = 0x0000,
            ACWarningLevel = 0x0001,
            ProtectSignWarning = 0x0002,
            TimeWithoutManip = 0x0004,
            CoarseSens = 0x0008,
            SmothSens = 0x0010,
            AdjOutVoltage = 0x0020,
            CorrectVoltage = 0x0040,
            CorrectCurrent = 0x0080,
            /// <summary>
            /// RecTime, PreRecTime and ACMode sit in the high byte at 0x0200–0x0800. A mask must
            /// keep both bytes of the ushort for these names to appear.
            /// </summary>
            RecTime = 0x0200,
            PreRecTime = 0x0400,
            ACMode = 0x0800
        }

        /// <summary>
        ///     Словарь названий параметров типовой группы параметров №2
        /// </summary>
        private static readonly Dictionary<Group2ParamsFlags, string> Group2ParamsFlagsNames =
            new Dictionary<Group2ParamsFlags, string>()
        {
            { Group2ParamsFlags.CentralFreq, " Центральная частота" },
            { Group2ParamsFlags.LineType, " Тип линии" },
            { Group2ParamsFlags.DevNum, " Номер уст-ва" },
            { Group2ParamsFlags.ClockSync, " Синхр. часов" },
            { Group2ParamsFlags.ProtectType, " Тип защиты" },
            { Group2ParamsFlags.RemoteDev, " Удал. уст-во" },
            { Group2ParamsFlags.ImpOverlap, " Перекр. имп." },
            { Group2ParamsFlags.LineDelay, " Задержка на линии" },

            { Group2ParamsFlags.AC1Param, " Парам.1 АК" },
            { Group2ParamsFlags.AC2Param, " Парам.2 АК" },
            { Group2ParamsFlags.AC3Param, " Парам.3 АК" },
        };

        /// <summary>
        ///     Словарь названий параметров типовой группы параметров №3
        /// </summary>
        private static readonly Dictionary<Group3ParamsFlags, string> Group3ParamsFlagsNames =
            new Dictionary<Group3ParamsFlags, string>()
        {
            { Group3ParamsFlags.ACWarningLevel, " Порог предупреждения по АК" },
            { Group3ParamsFlags.ProtectSignWarning, " Вкл. предупр. по сигналам защиты" },
            { Group3ParamsFlags.TimeWithoutManip, " Время без манип." },
            { Group3ParamsFlags.CoarseSens, " Чувствительность грубо" },
            { Group3ParamsFlags.SmothSens, " Чувствительность точно" },
            { Group3ParamsFlags.AdjOutVoltage, " Коррекция Uвых" },
            { Group3ParamsFlags.CorrectVoltage, " Коррекция Iвых" },
            { Group3ParamsFlags.CorrectCurrent, " Коррекция Iвых" },
            { Group3ParamsFlags.RecTime, " Время осц. общее" },
            { Group3ParamsFlags.PreRecTime, " Время осц. предварительное" },
            { Group3ParamsFlags.ACMode, " Режим АК" },
        };

        /// <summary>
        ///     Получить имена изменнных параметров из 2й группы по битовым флагам
        /// </summary>
        public static string GetGroup2ChangedByFlags(Group2ParamsFlags flag)
        {
            // Empty when no listed bit is set, including for None.
            string res = string.Empty;
            // Same bit-intersection walk as the warning decoder, over Group2ParamsFlagsNames.
            // Example: 0x0003 appends " Центральная частота," and " Тип линии,".
            Group2ParamsFlagsNames.ToList().ForEach(x => { if ((x.Key & flag) != 0) res += x.Value + ","; });
            // Trailing comma removed and leading space kept, giving " Центральная частота, Тип
            // линии" for 0x0003.
            return res.TrimEnd(',', ' ');
        }

        /// <summary>
        ///     Получить имена изменнных параметров из 3й группы по битовым флагам
        /// </summary>
        public static string GetGroup3ChangedByFlags(Group3ParamsFlags flag)
        {
            // Empty result for zero or for bits with no table entry.
            string res = string.Empty;
            // Walks Group3ParamsFlagsNames the same way. Example: 0x0201 keeps ACWarningLevel
            // (0x0001) and RecTime (0x0200).
            Group3ParamsFlagsNames.ToList().ForEach(x => { if ((x.Key & flag) != 0) res += x.Value + ","; });
            // For 0x0201 the result is " Порог предупреждения по АК, Время осц. общее".
            return res.TrimEnd(',', ' ');
        }

        /// <summary>
        ///     Типы журнальных событий выходного регистра ВЧПП
        /// </summary>
        public enum RegEventTypes : byte
        {
            /// <summary>
            ///     Предупредительные события циклограммы передачи.
            /// </summary>
            Warning = 0x00,
            /// <summary>
            ///     Эксплуатационные события
            /// </summary>
            Operational = 0x01,
            /// <summary>
            ///     Технологические события
            /// </summary>
            Technological = 0x02,
            /// <summary>
            ///     События АК: запросы и ответы
            /// </summary>
            AC = 0x03
        }

        /// <summary>
        ///     Кодировки эксплуатационных событий
        /// </summary>
        public enum OperationalEventCodes : byte
        {
            /// <summary>
            /// Codes 0x01–0x12 are contiguous. The name comes from OperationalEventsDictionary and
            /// any extra state text from OperationalEventsStatesDictionary. Codes 0x01 and 0x02
            /// have no state entry: OperationalEvent decodes their data as a group-2 or group-3
            /// changed-parameter mask instead.
            /// </summary>
            ChangingParamsGroup2 = 0x01,
            ChangingParamsGroup3 = 0x02,
            /// <summary>
            /// Passwords (0x03) and the start button codes (0x08, 0x09) have no entry in the state
            /// table, so their state is empty.
            /// </summary>
            ChangingPasswords = 0x03,
            /// <summary>
            /// The four work-mode codes share one name resource, and the mode is told apart only by
            /// the state table. The mode number is the code minus 0x04: 0x06 − 0x04 = 2, so
            /// WorkMode02 maps to the OperationMode0x02 resource.
            /// </summary>
            WorkMode00 = 0x04,
            WorkMode01 = 0x05,
            WorkMode02 = 0x06,
            WorkMode03 = 0x07,
            PressingStartButton = 0x08,
            ReleasingStartButton = 0x09,
            /// <summary>
            /// Commands come in three triples: executed locally (0x0a–0x0c), sent to the remote
            /// device (0x0d–0x0f) and received from it (0x10–0x12). Each triple shares one name
            /// resource. Its state text is the DeviceCommand resource for command 01, 02 or 03, and
            /// the same three texts are reused by all three triples.
            /// </summary>
            OurDeviceExecutingCommand01 = 0x0a,
            OurDeviceExecutingCommand02 = 0x0b,
            OurDeviceExecutingCommand03 = 0x0c,
            /// <summary>
            /// Only this triple gets Data1 appended to its name in OperationalEvent.Name.
            /// </summary>
            SendingCommand01ToRemoteDevice = 0x0d,
            SendingCommand02ToRemoteDevice = 0x0e,
            SendingCommand03ToRemoteDevice = 0x0f,
            /// <summary>
            /// Receiving code = sending code + 3 = executing code + 6. For example, command 02 is
            /// 0x0b, 0x0e and 0x11.
            /// </summary>
            ReceivingCommand01FromRemoteDevice = 0x10,
            ReceivingCommand02FromRemoteDevice = 0x11,
            ReceivingCommand03FromRemoteDevice = 0x12,
        }

        /// <summary>
        ///     Кодировки экпсуатационных событий
        /// </summary>
        public static Dictionary<OperationalEventCodes, string> OperationalEventsDictionary =
            new Dictionary<OperationalEventCodes, string>()
        {
            { OperationalEventCodes.ChangingParamsGroup2, Properties.Resources.OperationalEvent_Code0x01_Name },
            { OperationalEventCodes.ChangingParamsGroup3,  Properties.Resources.OperationalEvent_Code0x02_Name},
            { OperationalEventCodes.ChangingPasswords , Properties.Resources.OperationalEvent_Code0x03_Name},
            { OperationalEventCodes.WorkMode00, Properties.Resources.OperationalEvent_Code0x04to0x07_Name },
            { OperationalEventCodes.WorkMode01, Properties.Resources.OperationalEvent_Code0x04to0x07_Name },
            { OperationalEventCodes.WorkMode02, Properties.Resources.OperationalEvent_Code0x04to0x07_Name },
            { OperationalEventCodes.WorkMode03, Properties.Resources.OperationalEvent_Code0x04to0x07_Name },
            { OperationalEventCodes.PressingStartButton, Properties.Resources.OperationalEvent_Code0x08_Name },
            { OperationalEventCodes.ReleasingStartButton, Properties.Resources.OperationalEvent_Code0x09_Name },
            { OperationalEventCodes.OurDeviceExecutingCommand01, Properties.Resources.OperationalEvent_Code0x0ato0x0c_Name },
            { OperationalEventCodes.OurDeviceExecutingCommand02, Properties.Resources.OperationalEvent_Code0x0ato0x0c_Name },
            { OperationalEventCodes.OurDeviceExecutingCommand03, Properties.Resources.OperationalEvent_Code0x0ato0x0c_Name },
            { OperationalEventCodes.SendingCommand01ToRemoteDevice, Properties.Resources.OperationalEvent_Code0x0dto0x0f_Name },
            { OperationalEventCodes.SendingCommand02ToRemoteDevice, Properties.Resources.OperationalEvent_Code0x0dto0x0f_Name },
            { OperationalEventCodes.SendingCommand03ToRemoteDevice, Properties.Resources.OperationalEvent_Code0x0dto0x0f_Name },
            { OperationalEventCodes.ReceivingCommand01FromRemoteDevice, Properties.Resources.OperationalEvent_Code0x10to0x12_Name },
            { OperationalEventCodes.ReceivingCommand02FromRemoteDevice, Properties.Resources.OperationalEvent_Code0x10to0x12_Name },
            { OperationalEventCodes.ReceivingCommand03FromRemoteDevice, Properties.Resources.OperationalEvent_Code0x10to0x12_Name }
        };

        /// <summary>
        ///     Состояния экпсуатационных событий
        /// </summary>
        public static Dictionary<OperationalEventCodes, string> OperationalEventsStatesDictionary =
            new Dictionary<OperationalEventCodes, string>()
        {
            {OperationalEventCodes.WorkMode00, Properties.Resources.OperationalEvent_OperationMode0x00_Name},
            {OperationalEventCodes.WorkMode01, Properties.Resources.OperationalEvent_OperationMode0x01_Name},
            {OperationalEventCodes.WorkMode02, Properties.Resources.OperationalEvent_OperationMode0x02_Name},
            {OperationalEventCodes.WorkMode03, Properties.Resources.OperationalEvent_OperationMode0x03_Name},
            {OperationalEventCodes.OurDeviceExecutingCommand01, Properties.Resources.OperationalEvent_DeviceCommand0x01_Name },
            {OperationalEventCodes.OurDeviceExecutingCommand02, Properties.Resources.OperationalEvent_DeviceCommand0x02_Name },
            {OperationalEventCodes.OurDeviceExecutingCommand03, Properties.Resources.OperationalEvent_DeviceCommand0x03_Name },
            {OperationalEventCodes.SendingCommand01ToRemoteDevice, Properties.Resources.OperationalEvent_DeviceCommand0x01_Name },
            {OperationalEventCodes.SendingCommand02ToRemoteDevice, Properties.Resources.OperationalEvent_DeviceCommand0x02_Name },
            {OperationalEventCodes.SendingCommand03ToRemoteDevice, Properties.Resources.OperationalEvent_DeviceCommand0x03_Name },
            {OperationalEventCodes.ReceivingCommand01FromRemoteDevice, Properties.Resources.OperationalEvent_DeviceCommand0x01_Name },
            {OperationalEventCodes.ReceivingCommand02FromRemoteDevice, Properties.Resources.OperationalEvent_DeviceCommand0x02_Name },
            {OperationalEventCodes.ReceivingCommand03FromRemoteDevice, Properties.Resources.OperationalEvent_DeviceCommand0x03_Name }
        };

        /// <summary>
        ///     Кодировки технологических событий
        /// </summary>
        public enum TechnologicalEventCodes : byte
        {
            /// <summary>
            /// Codes 0x01–0x06, named through TechnologicalEventNames. That table is a get-only
            /// static property, so its reference cannot be replaced, though its entries can still
            /// be changed.
            /// </summary>
            FirstEnable = 0x01,
            Restart = 0x02,
            FirstGroupFailure = 0x03,
            SecondGroupFailure = 0x04,
            WarningAlarmActivated = 0x05,
            WarningAlarmDiactivated = 0x06
        }

        /// <summary>
        ///     Кодировки технологических событий
        /// </summary>
        public static Dictionary<TechnologicalEventCodes, string> TechnologicalEventNames { get; } =
            new Dictionary<TechnologicalEventCodes, string>
        {
            { TechnologicalEventCodes.FirstEnable, Properties.Resources.TechnologicalEvent_Code0x01_Name },
            { TechnologicalEventCodes.Restart, Properties.Resources.TechnologicalEvent_Code0x02_Name },
            { TechnologicalEventCodes.FirstGroupFailure, Properties.Resources.TechnologicalEvent_Code0x03_Name },
            { TechnologicalEventCodes.SecondGroupFailure, Properties.Resources.TechnologicalEvent_Code0x04_Name },
            { TechnologicalEventCodes.WarningAlarmActivated, Properties.Resources.TechnologicalEvent_Code0x05_Name },
            { TechnologicalEventCodes.WarningAlarmDiactivated, Properties.Resources.TechnologicalEvent_Code0x06_Name }
        };

        /// <summary>
        ///     Битовые флаги для состояния неисправностей 1й группы
        /// </summary>
        [System.Flags]
        public enum Group1FailureStateCodes : ushort
        {
            /// <summary>
            /// A 16-bit failure mask in which each member is one bit named after its hex value. It
            /// is decoded by GetGroup1FailureStateNamesByFlags against Group1FailureStateNames,
            /// whose texts are inline Russian strings.
            /// </summary>
            None = 0x0000,
            Code0001 = 0x0001,
            Code0002 = 0x0002,
            Code0004 = 0x0004,
            Code0008 = 0x0008,
            Code0010 = 0x0010,
            Code0020 = 0x0020,
            /// <summary>
            /// No member exists for 0x0080, 0x2000 or 0x4000, so those bits produce no text.
            /// </summary>
            Code0040 = 0x0040,
            Code0100 = 0x0100,
            Code0200 = 0x0200,
            Code0400 = 0x0400,
            Code0800 = 0x0800,
            Code1000 = 0x1000,
            /// <summary>
            /// In the name table this entry sits between Code0040 and Code0100. Output order
            /// follows the table's enumeration, not the numeric bit order.
            /// </summary>
            Code8000 = 0x8000,
        }

        /// <summary>
        ///     Словарь названия группы возможных неисправностей первой группы
        /// </summary>
        public static Dictionary<Group1FailureStateCodes, string> Group1FailureStateNames =
            new Dictionary<Group1FailureStateCodes, string>()
        {
                {Group1FailureStateCodes.Code0001, "Ошибка записи в блок БСЗ" },
                {Group1FailureStateCodes.Code0002, "Ошибка записи в FPGA блока БЦО"  },
                {Group1FailureStateCodes.Code0004, "Ошибка записи в FRAM блока БЦО" },
                {Group1FailureStateCodes.Code0008, "Ошибка чтения из FRAM блока БЦО"},
                {Group1FailureStateCodes.Code0010, "Неисправность канала ВЧ защит: Отказ АК 1" },
                {Group1FailureStateCodes.Code0020, "Неисправность канала ВЧ защит: Наличие помехи в канале ВЧ защит" },
                {Group1FailureStateCodes.Code0040, "Неисправность канала ВЧ защит: Отказ АК 2" },
                {Group1FailureStateCodes.Code8000, "Срабатывание реле «Вывод защиты»" },
                {Group1FailureStateCodes.Code0100, "Неисправность удаленного ВЧПП" },
                {Group1FailureStateCodes.Code0200, "Помеха на линии на удаленном ВЧПП" },
                {Group1FailureStateCodes.Code0400, "Нет ответа АК на удаленном ВЧПП" },
                {Group1FailureStateCodes.Code0800, "Неисправность ДФЗ на удаленном ВЧПП" },
                {Group1FailureStateCodes.Code1000, "Неисправность Вых. ПРМ на уд. ВЧПП" },
        };

        /// <summary>
        ///     Получить названия неисправностей 1й группы по битовым флагам
        /// </summary>
        public static string GetGroup1FailureStateNamesByFlags(Group1FailureStateCodes flag)
        {
            // Empty for zero or for any mask made only of unnamed bits.
            string res = string.Empty;
            // These names carry no leading space, so pieces join with a bare comma. For 0x0011
            // both "Ошибка записи в блок БСЗ" and the "Отказ АК 1" text appear, separated only by
            // ",".
            Group1FailureStateNames.ToList().ForEach(x => { if ((x.Key & flag) != 0) res += x.Value + ","; });
            // Only the final comma is removed. Because no name ends in a space or comma, the texts
            // themselves stay intact.
            return res.TrimEnd(',', ' ');
        }

        /// <summary>
        ///     Битовые флаги для состояния неисправностей 2й группы
        /// </summary>
        public enum Group2FailureStateCodes : ushort
        {
            /// <summary>
            /// This enum has no [Flags] attribute, but the decoder still tests bits with &amp;,
            /// which works on the underlying ushort. The attribute only changes how ToString
            /// formats combined values.
            /// </summary>
            None = 0x0000,
            Code0001 = 0x0001,
            Code0002 = 0x0002,
            Code0004 = 0x0004,
            Code0008 = 0x0008,
            Code0010 = 0x0010,
            Code0020 = 0x0020,
            Code0040 = 0x0040,
            /// <summary>
            /// The eight single bits cover the low byte. Any bit in the high byte has no name.
            /// </summary>
            Code0080 = 0x0080,
        }

        /// <summary>
        ///     Словарь названия группы возможных неисправностей второй группы
        /// </summary>
        public static Dictionary<Group2FailureStateCodes, string> Group2FailureStateNames =
            new Dictionary<Group2FailureStateCodes, string>()
        {
                {Group2FailureStateCodes.Code0001, "Нет ВЧ сигнала на выходе блока БИУМ" },
                {Group2FailureStateCodes.Code0002, "Ложный ВЧ сигнал на выходе блока БИУМ"  },
                {Group2FailureStateCodes.Code0004, "Нет частоты на входе блока БИУМ" },
                {Group2FailureStateCodes.Code0008, "Ложная частота на входе блока БИУМ"},
                {Group2FailureStateCodes.Code0010, "Нет сигнала Вых. ПРМ на блоке БСЗ" },
                {Group2FailureStateCodes.Code0020, "Ложный сигнал Вых. ПРМ на блоке БСЗ" },
                {Group2FailureStateCodes.Code0040, "Неисправен вход БСЗ Пуск" },
                {Group2FailureStateCodes.Code0080, "Неисправен вход БСЗ Стоп»" },
        };

        /// <summary>
        ///     Получить названия неисправностей 2й группы по битовым флагам
        /// </summary>
        public static string GetGroup2FailureStateNamesByFlags(Group2FailureStateCodes flag)
        {
            // Empty when no bit of the low byte is set.
            string res = string.Empty;
            // Same walk over Group2FailureStateNames. Example: 0x0003 keeps "Нет ВЧ сигнала…" and
            // "Ложный ВЧ сигнал…".
            Group2FailureStateNames.ToList().ForEach(x => { if ((x.Key & flag) != 0) res += x.Value + ","; });
            // Names have no leading space, so 0x0003 yields the two texts joined by a single
            // comma.
            return res.TrimEnd(',', ' ');
        }

        /// <summary>
        ///     Битовые флаги для состояния предупреждений и тревог сработавших
        /// </summary>
        public enum WarningAlarmActivatedStateCodes : ushort
        {
            /// <summary>
            /// No member exists for 0x0008 or for bits above 0x0020, so those bits decode to
            /// nothing.
            /// </summary>
            None = 0x0000,
            Code0001 = 0x0001,
            Code0002 = 0x0002,
            Code0004 = 0x0004,
            /// <summary>
            /// Code0010 follows Code0004 with no 0x0008 between them, so a raw mask 0x0014 names
            /// exactly two entries.
            /// </summary>
            Code0010 = 0x0010,
            Code0020 = 0x0020
        }

        /// <summary>
        ///     Словарь названия предупреждений и тревог сработавших
        /// </summary>
        public static Dictionary<WarningAlarmActivatedStateCodes, string> WarningAlarmActivatedStateNames =
            new Dictionary<WarningAlarmActivatedStateCodes, string>()
        {
                {WarningAlarmActivatedStateCodes.Code0001, "Уровень принимаемого сигнала ВЧ защит 1. Предупреждение" },
                {WarningAlarmActivatedStateCodes.Code0002, "Отсутствие напряжения манипуляции"},
                {WarningAlarmActivatedStateCodes.Code0004, "Предупреждение по сигналам защиты"},
                {WarningAlarmActivatedStateCodes.Code0010, "Уровень принимаемого сигнала ВЧ защит 2. Предупреждение"},
                {WarningAlarmActivatedStateCodes.Code0020, "Срабатывание приемника ВЧ защит"},
        };

        /// <summary>
        ///     Получить названия сработавших предупреждений и тревог по битовым флагам
        /// </summary>
        public static string GetWarningAlarmActivatedStateNamesByFlags(WarningAlarmActivatedStateCodes flag)
        {
            // Empty for zero or for unnamed bits.
            string res = string.Empty;
            // Walks WarningAlarmActivatedStateNames. Example: 0x0012 keeps "Отсутствие напряжения
            // манипуляции" (0x0002) and the level-2 warning text (0x0010).
            WarningAlarmActivatedStateNames.ToList().ForEach(x => { if ((x.Key & flag) != 0) res += x.Value + ","; });
            // Yields the kept texts separated by bare commas, with the trailing comma removed.
            return res.TrimEnd(',', ' ');
        }

        /// <summary>
        ///     Кодировки событий АК
        /// </summary>
        public enum AcEventCodes : byte
        {
            /// <summary>
            /// Values are sparse. Only the listed bytes are members, and any other raw byte cast to
            /// this enum has no entry in AcEventsNames.
            /// </summary>
            SendingRequestToAc00 = 0x04,
            SendingAnswerAc00 = 0x08,
            /// <summary>
            /// 0x0c maps to the bare AcEvent_Code0x0c text, while 0x0d and 0x0e use the same text
            /// with "1" or "2" appended directly, without a space.
            /// </summary>
            EvAK_PrmZapros = 0x0c,
            RecievingRequestAc1 = 0x0d,
            RecievingRequestAc2 = 0x0e,
            /// <summary>
            /// Like 0x0c: 0x10 takes the bare resource text, and 0x11 and 0x12 append "1" or "2".
            /// </summary>
            EvAK_PrmAnsver = 0x10,
            RecievingAnswerAc01 = 0x11,
            RecievingAnswerAc02 = 0x12,
            /// <summary>
            /// These names come from string.Format, with the resource text as the format string and
            /// "1" or "2" as argument {0}.
            /// </summary>
            RecFailure1 = 0x15,
            RecFailure2 = 0x16,
            /// <summary>
            /// The four mode codes 0x18–0x1b have inline text in the table rather than resources.
            /// </summary>
            AcMode0 = 0x18,
            AcMode1 = 0x19,
            AcMode2 = 0x1a,
            AcMode3 = 0x1b ,
            // Уровень сигнала АК (Data2 - уровень в дБ)
            EvLevelAC_Upper = 0x1c,
            /// <summary>
            /// The three level codes 0x1c–0x1e have no entry in AcEventsNames, so indexing the
            /// table with them throws KeyNotFoundException unless the caller checks first.
            /// </summary>
            EvLevelAC_Nn = 0x1d,
            EvLevelAC_TooLow = 0x1e,
        };

        /// <summary>
        ///     Словарь названия групп возможных событий АК
        /// </summary>
        public static readonly Dictionary<AcEventCodes, string> AcEventsNames =
            new Dictionary<AcEventCodes, string>()
            {
                {AcEventCodes.SendingRequestToAc00, Properties.Resources.AcEvent_Code0x04to0x07},
                {AcEventCodes.SendingAnswerAc00, Properties.Resources.AcEvent_Code0x08to0x0b },
                {AcEventCodes.RecievingRequestAc1, Properties.Resources.AcEvent_Code0x0c + "1" },
                {AcEventCodes.RecievingRequestAc2, Properties.Resources.AcEvent_Code0x0c + "2" },
                {AcEventCodes.RecievingAnswerAc01, Properties.Resources.AcEvent_Code0x10to0x13 + "1" },
                {AcEventCodes.RecievingAnswerAc02, Properties.Resources.AcEvent_Code0x10to0x13 + "2" },
                {AcEventCodes.RecFailure1, string.Format(Properties.Resources.AcEvent_Code0x14to0x17, "1") },
                {AcEventCodes.RecFailure2, string.Format(Properties.Resources.AcEvent_Code0x14to0x17, "2") },
                {AcEventCodes.AcMode0, "Режим АК: Авто (короткий цикл)" },
                {AcEventCodes.AcMode1, "Режим АК: Авто (длинный цикл)" },
                {AcEventCodes.AcMode2, "Режим АК: Ускоренный" },
                {AcEventCodes.AcMode3, "Режим АК: Выключен" },
                {AcEventCodes.EvAK_PrmZapros , Properties.Resources.AcEvent_Code0x0c},
                {AcEventCodes.EvAK_PrmAnsver, Properties.Resources.AcEvent_Code0x10to0x13 },
            };

        #endregion
    }
}
