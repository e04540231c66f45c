/*
 * Groups the enumerations used by transceiver settings with dictionaries that give each value a
 * display name, and supplies the allowed values for the first AC parameter. GetAC1ParamValues
 * picks that list from the remote device code and, for device-number lists, from the line type.
 * AC1ParamNames then gives the caption for the returned list, looked up by the list instance
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HFTransceiverClasses.Properties;
using MementoMaster.Interfaces;
using MementoMaster.Classes;
using ToolsAndServices;

namespace HFTransceiverClasses
{
    public class SettingsEnums
    {
        /// <summary>
        /// Типы подключения линии
        /// </summary>
        [Serializable]
        public enum LineTypes : byte
        {
            /// <summary>
            /// двухконцевая, совмещенные источники
            /// </summary>
            LineType_0x01 = 0x01,
            /// <summary>
            /// двухконцевая, несовмещённые источники
            /// </summary>
            LineType_0x02 = 0x02,

            LineType_0x03 = 0x03,
        }
        public static readonly Dictionary<LineTypes, string> LineTypeNames = new Dictionary<LineTypes, string>
        {
            { LineTypes.LineType_0x01, "двухконцевая совм." },
            { LineTypes.LineType_0x02, "двухконцевая разнес." },
            { LineTypes.LineType_0x03, "трехконцевая" }
        };
        /// <summary>
        /// Все доступные типы защит 
        /// </summary>
        public enum ProtectTypes : byte
        {
            /// <summary>
            /// Codes are not contiguous: 0x05, 0x07 and 0x09 to 0x0B are not defined, so a byte
            /// with such a value cast to ProtectTypes has no entry in ProtectTypeNames and the
            /// indexer throws KeyNotFoundException.
            /// </summary>
            Type_0x00 = 0x00,
            Type_0x01 = 0x01,
            Type_0x02 = 0x02,
            Type_0x03 = 0x03,
            Type_0x04 = 0x04,
            Type_0x06 = 0x06,
            Type_0x08 = 0x08,
            Type_0x0C = 0x0C,
            Type_0x0D = 0x0D,
        }
        public static Dictionary<ProtectTypes, string> ProtectTypeNames = new Dictionary<ProtectTypes, string>
        {
            { ProtectTypes.Type_0x00, "ДФЗ-РК-20" },
            { ProtectTypes.Type_0x01, "ДФЗ-РК-20-НПМ" },
            { ProtectTypes.Type_0x02, "ДФЗ-РК-10" },
            { ProtectTypes.Type_0x03, "ДФЗ-РК-10-НПМ" },
            { ProtectTypes.Type_0x04, "НЗ-РК-20" },
            { ProtectTypes.Type_0x06, "НЗ-РК-10" },
            { ProtectTypes.Type_0x08, "ППЗ" },
            { ProtectTypes.Type_0x0C, "ДФЗ-МК" },
            { ProtectTypes.Type_0x0D, "НЗ-МК" },
        };
        /// <summary>
        ///Коды удаленных терминалов,указывается с удаленной ВЧПП системой
        /// </summary>
        public enum RemoteDeviceCodes
        {
            //ВЧПП BELNOVO (код указывается в одноконечной аппаратуре)
            Code_0x00 = 0x00,
            //Код устройства АВЗК-80
            Code_0x01 = 0x01,
            //Код устройства ПВЗ 90
            Code_0x02 = 0x02,
            //Код устройства ПВЗЛ
            Code_0x03 = 0x03,
            //Код устройства ПВЗ-АК
            Code_0x04 = 0x04,
            //Код устройства ПВЗ-АКМ
            Code_0x05 = 0x05,
        }
        public static Dictionary<RemoteDeviceCodes, string> RemoteDeviceCodeNames = new Dictionary<RemoteDeviceCodes, string>
        {
            { RemoteDeviceCodes.Code_0x00, "BELNOVO ВЧПП" },
            { RemoteDeviceCodes.Code_0x01, "АВЗК-80" },
            { RemoteDeviceCodes.Code_0x02, "ПВЗ 90" },
            { RemoteDeviceCodes.Code_0x03, "ПВЗЛ" },
            { RemoteDeviceCodes.Code_0x04, "ПВЗ-АК" },
            { RemoteDeviceCodes.Code_0x05, "ПВЗ-АКМ" }
        };

        /// <summary>
        /// These lists are declared above AC1ParamNames because static field initializers run in
        /// textual order; a list declared after it would still be null when the dictionary is
        /// built, and Add would throw ArgumentNullException.
        /// </summary>
        private static readonly List<byte> AC1ParamDevNumCodes = new List<byte> { 1, 2, 3 }; // номер устройства АК
        //номер устройства АК для двухконечной линии
        private static readonly List<byte> AC1ParamDevNumCodesDoubleEnded = new List<byte> { 1, 2 };
        //Затухание второго импульса
        private static readonly List<byte> AC1ParaSecondImpDown = Enumerable.Range(0, 17).Select(x => (byte)x).ToList();
        /// <summary>
        /// Параметр ВЧПП один для всех значений управляющего параметра 1 
        /// </summary>
        private static readonly List<byte> EmptyByteList = new List<byte>();
        /// <summary>
        /// Читабельные названия параметров ВЧПП ассоциированные со значениями управляющего параметра 1 
        /// </summary>
        public static Dictionary<List<byte>, string> AC1ParamNames = new Dictionary<List<byte>, string>
        {
            { EmptyByteList, string.Empty },
            { AC1ParamDevNumCodes, "Номер аппарата для АК" },
            { AC1ParaSecondImpDown, "Затухание второго импульса, дБ" },
            { AC1ParamDevNumCodesDoubleEnded, "Номер аппарата для АК" }
        };


        public static Dictionary<AC2ParamValues, string> AC2ParamValuesNames = new Dictionary<AC2ParamValues, string>
        {
            { AC2ParamValues.Seconds10, "10" },
            { AC2ParamValues.Seconds30, "30" }
        };

        public static Dictionary<AC3ParamValues, string> AC3ParamValuesNames = new Dictionary<AC3ParamValues, string>
        {
            { AC3ParamValues.Normal, "Нормальный" },
            { AC3ParamValues.Slow, Resources.AC2ParamVal_Slow },
            { AC3ParamValues.Fast, Resources.AC2ParamVal_Fast }
        };
        public static List<byte> GetAC1ParamDevNumCodes(LineTypes lineType)
        {
            // Only LineType_0x03 gets the device numbers {1, 2, 3}; every other value, including
            // an undefined one, gets {1, 2}.
            return lineType == LineTypes.LineType_0x03
                ? AC1ParamDevNumCodes
                : AC1ParamDevNumCodesDoubleEnded;
        }
        public static List<byte> GetAC1ParamValues(RemoteDeviceCodes code, LineTypes lineType)
        {
            // Returns the shared static lists, not copies, so a caller that changes one changes it
            // for every later call and for its AC1ParamNames key. Example: Code_0x02 with
            // LineType_0x01 gives {1, 2}; Code_0x03 gives 0..16 for any line type; Code_0x04 gives
            // the empty list; an undefined code throws ArgumentOutOfRangeException.
            switch (code)
            {
                case RemoteDeviceCodes.Code_0x00:
                case RemoteDeviceCodes.Code_0x04:
                    return EmptyByteList;
                case RemoteDeviceCodes.Code_0x01:
                case RemoteDeviceCodes.Code_0x02:
                case RemoteDeviceCodes.Code_0x05:
                    return GetAC1ParamDevNumCodes(lineType);
                case RemoteDeviceCodes.Code_0x03:
                    return AC1ParaSecondImpDown;
                default:
                    throw new ArgumentOutOfRangeException("code", code, null);
            }
        }
        public enum ManipulationTypes : byte
        {
            Direct = 0,
            Reverse = 1
        }

        public enum AC2ParamValues : byte
        {
            /// <summary>
            /// The underlying values equal the numbers shown in AC2ParamValuesNames, so the stored
            /// byte and the displayed figure are the same.
            /// </summary>
            Seconds10 = 10,
            Seconds30 = 30
        }

        public enum AC3ParamValues
        {
            Normal = 0,
            Slow = 1,
            Fast = 2
        }
        public static Dictionary<ManipulationTypes, string> ManipulationtypesNames = new Dictionary<ManipulationTypes, string>
        {
            { ManipulationTypes.Direct, "Прямая" },
            { ManipulationTypes.Reverse, "Обратная" }
        };
    }
}
