/*
 * Builds the individual text lines of the logic output format: section tags, a version record,
 * function records and buffer address records. Each line holds a value followed by a '#' comment
 * in Russian. Signal and buffer kinds are looked up in the two dictionaries, so a SubBufferType or
 * SchemeSignalType missing from them, such as SubBufferType.None, makes those methods throw
 * KeyNotFoundException.
 */
using LogicEditor.Graph.LogicElements;
using System.Collections.Generic;
using System.Globalization;
namespace LogicEditor.SlowLogic
{
    public static class LogicRecordGenerator
    {
        private static readonly Dictionary<SchemeSignalType, string> signalTypes = new() { { SchemeSignalType.@bool, "бинарных" }, { SchemeSignalType.dp, "двухбитовых" }, { SchemeSignalType.@float, "аналоговых" } };
        private static readonly Dictionary<SubBufferType, string> bufferTypes = new() { { SubBufferType.Inputs, "входов" }, { SubBufferType.Outputs, "выходов" }, { SubBufferType.TempValues, "промежуточных значений" }, { SubBufferType.SettingValues, "значений уставок" }, { SubBufferType.WorkingSettings, "текущих значений уставок" }, { SubBufferType.OpCtrlSettings, "уставок оперативного управления" } };

        /// <summary>
        /// The header is H, then the sub-buffer number, then the signal type padded to two digits;
        /// for example sub-buffer 1 and type 2 give "H102".
        /// </summary>
        public static string GetBufferLine(SubBufferType bt, SchemeSignalType st) => string.Format(CultureInfo.CurrentCulture, "H{0}{1:d2}  # Буфер {2} {3}", (int)bt, (int)st, signalTypes[st], bufferTypes[bt]);
        /// <summary>
        /// {0,-5} left-aligns the count in a five-character field so the comment starts in a fixed
        /// column; the function records use an eleven-character field the same way.
        /// </summary>
        public static string GetSignalCountLine(int cnt) => string.Format(CultureInfo.CurrentCulture, "{0,-5} # размер - {0}", cnt);
        public static string GetBufferOpenTag() => "<Buf> #Тэг открытия секции разметки буферов";
        public static string GetBufferCloseTag() => "</Buf>#Тэг закрытия секции разметки буферов";
        public static string GetLogicOpenTag() => "<Logic> #Тэг открытия секции разметки логики";
        public static string GetLogicCloseTag() => "</Logic>#Тэг закрытия секции разметки логики";
        public static string GetSubLogicOpenTag() => "<SubLogic> #Тэг открытия секции разметки подсхем логики";
        public static string GetSubLogicCloseTag() => "</SubLogic>#Тэг закрытия секции разметки подсхем логики";
        public static string GetEmptyBufferTag() => "<Buf></Buf>";
        public static string GetVersionRec(string version) => string.Format(CultureInfo.CurrentCulture, "Ver {0}", version);
        public static string GetFuncNumberRec(int num) => string.Format(CultureInfo.CurrentCulture, "{0,-11}# колличество функций", num);
        /// <summary>
        /// The record value is the numeric FunctionTypes code; the enum name and the given name
        /// appear only in the comment.
        /// </summary>
        public static string GetFuncIndexRec(FunctionTypes ft, string name) => string.Format(CultureInfo.CurrentCulture, "{0,-11}# функция {1} ({2})", (int)ft, ft.ToString(), name);
        public static string GetFuncInputsCountRec(int cnt) => string.Format(CultureInfo.CurrentCulture, "{0,-11}# кол-во входов {0}", cnt);
        public static string GetFuncOutputsCountRec(int cnt) => string.Format(CultureInfo.CurrentCulture, "{0,-11}# кол-во выходов {0}", cnt);
        public static string GetCopyNumberRec(int cnt) => string.Format(CultureInfo.CurrentCulture, "{0,-11}# кол-во пересылок {0}", cnt);
        public static string GetCopyFuncRec(SchemeSignalType st) => string.Format(CultureInfo.CurrentCulture, "{0,-11}# функция копирования {1} сигналов", (int)st, signalTypes[st]);
        /// <summary>
        /// Extends the GetBufferLine header with the signal number padded to five digits; for
        /// example sub-buffer 1, type 2 and signal 37 give "H10200037". isOut only switches the
        /// comment marker between the output and input arrow.
        /// </summary>
        public static string GetAddressLine(SubBufferType bt, SchemeSignalType st, int signalNum, bool isOut) =>
            string.Format(CultureInfo.CurrentCulture, isOut ? "H{0}{1:d2}{2:d5}  # []-> Буфер {3} {4} сигнал {2}" : "H{0}{1:d2}{2:d5}  # >-[] Буфер {3} {4} сигнал {2}", (int)bt, (int)st, signalNum, signalTypes[st], bufferTypes[bt]);
        public static string GetSettingAddressLine(SubBufferType bt, SchemeSignalType st, int signalNum) => string.Format(CultureInfo.CurrentCulture, "H{0}{1:d2}{2:d5}  # значение Буфер {3} {4} сигнал {2}", (int)bt, (int)st, signalNum, signalTypes[st], bufferTypes[bt]);
    }
}
