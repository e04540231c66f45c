/*
 * Groups a configuration's IEC 61850 settings: outgoing and incoming GOOSE, data sets, report
 * blocks, additional logical nodes and MMS inputs. The constructor builds each list from the same
 * CzgConfig2. The class also generates data set names that do not clash with existing ones. When
 * the configuration's name limit forbids digits, the numeric suffix is spelled in letters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.LIB61850;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    [Serializable]
    public class Iec61850Settings
    {
        /// <summary>
        /// Digit-to-letter table for name suffixes: 1 to 9 map to a to i, and 0 maps to z.
        /// </summary>
        private readonly Dictionary<char, char> _replaceCharMap = new Dictionary<char, char>
        {
            { '0', 'z' },
            { '1', 'a' },
            { '2', 'b' },
            { '3', 'c' },
            { '4', 'd' },
            { '5', 'e' },
            { '6', 'f' },
            { '7', 'g' },
            { '8', 'h' },
            { '9', 'i' }
        };

        public Iec61850Settings(CzgConfig2 czgConfig)
        {
            // The configuration is kept for the limit lookup in GetNewDefaultDataSetName.
            CzgConfig = czgConfig;
            OutGooseSettings = new OutGooseSettings(czgConfig);
            InGooseSettings = new InGooseSettings(czgConfig);
            DataSets = new IecDataSetList(czgConfig);
            ReportBlocks = new ReportBlockList(czgConfig);
            AdditionalNodes = new Iec61850LNodeList(czgConfig);
        }

        private CzgConfig2 CzgConfig { get; set; }
        public OutGooseSettings OutGooseSettings { get; private set; }
        public InGooseSettings InGooseSettings { get; private set; }

        public IecDataSetList DataSets { get; private set; }

        public ReportBlockList ReportBlocks { get; private set; }

        [NonSerialized]
        private Iec61850LNodeList _additionalNodes;
        public Iec61850LNodeList AdditionalNodes
        {
            get => _additionalNodes;
            set => _additionalNodes = value;
        }

        /// <summary>
        /// Tries defName first, then defName_1, defName_2 and so on, stopping when no existing data
        /// set has that name. If the limit "IEC61850_DS_Params_0" is an LzgLimitString with
        /// AllowUseDigits false, the suffix is spelled in letters, so the tenth try gives
        /// defName_az. Otherwise plain digits are used.
        /// </summary>
        public string GetNewDefaultDataSetName(string defName)
        {
            string newName;
            var lzgSettingLimit = CzgConfig.LZGConfig.LimitsList["IEC61850_DS_Params_0"] as LzgLimitString;

            int index = -1;

            do
            {
                newName = defName;

                // The pre-increment makes the first pass run with index 0, which keeps the bare
                // name.
                if (++index > 0)
                {
                    if (lzgSettingLimit != null && !lzgSettingLimit.AllowUseDigits)
                        newName = $"{newName}_{ReplaceCharNumberOnCharString(index.ToString())}";
                    else
                        newName = $"{newName}_{index}";
                }
            }
            while (DataSets.Any(item => item.Name == newName));

            return newName;
        }

        /// <summary>
        /// Replaces each digit through _replaceCharMap and leaves other characters unchanged, so
        /// "120" becomes "abz".
        /// </summary>
        protected string ReplaceCharNumberOnCharString(string str)
        {
            var stringBuilder = new System.Text.StringBuilder(str);

            for (var index = 0; index < stringBuilder.Length; index++)
            {
                if (_replaceCharMap.TryGetValue(stringBuilder[index], out var replaceChar))
                    stringBuilder[index] = replaceChar;
            }

            return stringBuilder.ToString();
        }

        // Named by 031 BlocksView2 (removal of MMS input blocks).
        /// <summary>
        /// Входящие по MMS сигналы: блоки дискретных (MirBit) и аналоговых входов и списки, в которые они входят.
        /// </summary>
        public InMmsSettings InMmsSettings { get; } = new InMmsSettings();
    }
}
