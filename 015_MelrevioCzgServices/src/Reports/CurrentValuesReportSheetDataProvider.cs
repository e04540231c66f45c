/*
 * Supplies the report rows for nine current-value blocks. For each index from 0 to 8 it gives a
 * ModBus block address, a data type, an access mode, a name, a category and a description. The
 * constructor reads the addresses once from the configuration's ARM and code library maps into a
 * fixed array. The text columns are constant arrays in the same order, so all six arrays must stay
 * aligned index for index. Callers loop up to CurrentValuesCount and pass each index to the Get*
 * accessors.
 */
using System;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG.Memory;

namespace Melrevio.CzgServices.Reports
{
    public class CurrentValuesReportSheetDataProvider : ReportSheetDataProvider
    {
        #region Consts

        /// <summary>
        /// Fixes the length of every per-value array and the upper bound each accessor checks.
        /// </summary>
        private const int MaxCurrentValuesCount = 9;

        #endregion

        #region Properties

        /// <summary>
        /// Number of rows to show: 9 when the code library map has an analog-input float block,
        /// otherwise 8.
        /// </summary>
        public int CurrentValuesCount
        {
            get
            {
                // Only the last entry, index 8, the float variant of the analog inputs, is dropped
                // when the float block is absent. The accessors still accept index 8 either way.
                return Config.LZGConfig.CodeLibMap.ContainsAnalogInputInFloatBlock()
                           ? MaxCurrentValuesCount :
                           MaxCurrentValuesCount - 1;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Filled only by the constructor. Entries 0–5 come from ARMCodeLibMap OPC server block
        /// addresses and entries 6–8 from CodeLibMap blocks.
        /// </summary>
        private readonly int[] _currentValueAddresses = new int[MaxCurrentValuesCount];

        /// <summary>
        /// Index 6 is the only word-typed entry and, in the next array, the only read/write one.
        /// All others are bit data that is read only.
        /// </summary>
        private readonly string[] _currentValueDataTypes =
            {
                "битовая",
                "битовая",
                "битовая",
                "битовая",
                "битовая",
                "битовая",
                "слово",
                "битовая",
                "битовая"
            };

        private readonly string[] _currentValueUsingTypes =
            {
                "Чтение",
                "Чтение",
                "Чтение",
                "Чтение",
                "Чтение",
                "Чтение",
                "Чтение/Запись",
                "Чтение",
                "Чтение"
            };

        /// <summary>
        /// Entries 7 and 8 share one name because they describe the same analog inputs, in double
        /// and float form.
        /// </summary>
        private readonly string[] _currentValueDataNames =
            {
                "Входы шкафа.",
                "Ввод/вывод защит.",
                "Приемные цепи.",
                "Выходные цепи.",
                "Состояние терминала.",
                "Ввод/вывод защит от уставок",
                "Формат вычисления измерений:\n" +
                " 0 - в номиналах;\n" +
                " 1 - абсолютное значение токов и напряжений во вторичных цепях;\n" +
                " 2 - абсолютное значение токов и напряжений в первичных цепях",
                "Аналоговые входы в абсолютах или в номиналах",
                "Аналоговые входы в абсолютах или в номиналах"
            };

        private readonly string[] _currentValueDataCategories =
            {
                "Дискретные входы + дискретные величины.",
                "Дискретные величины.",
                "Дискретные входы.",
                "Дискретные выходы.",
                "Дискретные величины.",
                "Дискретные величины.",
                "Внутренние парметры",
                "Аналоговые входы.",
                "Аналоговые входы."
            };

        /// <summary>
        /// Entries 7 and 8 give the layout of each input pair. The double form uses 4 words per
        /// value, and the float form uses 2.
        /// </summary>
        private readonly string[] _currentValueDataDescriptions =
            {
                "Битовые данные упакованы в слова. Порядок входов шкафа по функциональной схеме",
                "Битовые данные упакованы в слова. Порядок защит соответствует функциональной схеме." +
                "Буфер ввода-вывода защит итоговый(от уставок и приемных цепей).",
                "Битовые данные упакованы в слова. Порядок приемных цепей по функциональной схеме",
                "Битовые данные упакованы в слова. Порядок приемных цепей по функциональной схеме",
                "Битовые данные упакованы в слова. Доступны следующие данные:\n" +
                " 0-й бит    - Шкаф в работе\n" +
                " 30-й бит  - Неисправность\n" +
                " 31-й бит  - Срабатывание",
                "Битовые данные упакованы в слова. Порядок защит по функциональной схеме. " +
                "Буфер изменяемый только от уставок",
                "16-е слово. Изменение этого параметра влияет " +
                "в каком формате будут выданы аналоговые входы шкафа",
                "Пара значений соответствует аналоговому входу : " +
                "действующее значение (4 слова -double),  угол (4 слова -double)",
                "Пара значений соответствует аналоговому входу : " +
                "действующее значение (2 слова -float),  угол (2 слова -float)"
            };

        #endregion

        #region Constructors

        /// <summary>
        /// The base constructor stores the config before the null check below runs, so a null
        /// argument is stored and then rejected.
        /// </summary>
        public CurrentValuesReportSheetDataProvider(CZGConfig czgConfig) : base(czgConfig)
        {
            if (null == czgConfig) throw new ArgumentNullException("czgConfig");

            // The order of these assignments defines what each index means across all the parallel
            // arrays.
            var armCodeLibMap = czgConfig.LZGConfig.ARMCodeLibMap;

            _currentValueAddresses[0] = armCodeLibMap.OPCServerIMOSBlockAddress;
            _currentValueAddresses[1] = armCodeLibMap.OPCServerInOutZaBlockAddress;
            _currentValueAddresses[2] = armCodeLibMap.OPCServerPrcBlockAddress;
            _currentValueAddresses[3] = armCodeLibMap.OPCServerOutMatrBlockAddress;
            _currentValueAddresses[4] = armCodeLibMap.OPCServerPSWBlockAddress;
            _currentValueAddresses[5] = armCodeLibMap.OPCServerInOutZaUstBlockAddress;

            var codeLibMap = czgConfig.LZGConfig.CodeLibMap;
            // Code library map blocks are looked up by CodeLibMapBlockIndex, and each block's
            // Address goes through Maybe.
            _currentValueAddresses[6] = codeLibMap[CodeLibMapBlockIndex.MeasurementComputingFormat].Maybe(x => x.Address);
            _currentValueAddresses[7] = codeLibMap[CodeLibMapBlockIndex.VectorMeasurementInDouble].Maybe(x => x.Address);
            _currentValueAddresses[8] = codeLibMap[CodeLibMapBlockIndex.VectorMeasurementsInFloat].Maybe(x => x.Address);
        }

        #endregion

        #region Methods

        public int GetCurrentValueAddress(int currentValueIndex)
        {
            // Checks against the array length of 9, not CurrentValuesCount, so index 8 is valid
            // even when only 8 rows are shown.
            if (currentValueIndex < 0 || !(currentValueIndex < MaxCurrentValuesCount))
                throw new ArgumentOutOfRangeException("currentValueIndex");
            return _currentValueAddresses[currentValueIndex];
        }

        /// <summary>
        /// The same index guard as GetCurrentValueAddress applies to this and every later text
        /// accessor.
        /// </summary>
        public string GetCurrentValueDataType(int currentValueIndex)
        {
            if (currentValueIndex < 0 || !(currentValueIndex < MaxCurrentValuesCount))
                throw new ArgumentOutOfRangeException("currentValueIndex");
            return _currentValueDataTypes[currentValueIndex];
        }

        public string GetCurrentValueUsingType(int currentValueIndex)
        {
            if (currentValueIndex < 0 || !(currentValueIndex < MaxCurrentValuesCount))
                throw new ArgumentOutOfRangeException("currentValueIndex");
            return _currentValueUsingTypes[currentValueIndex];
        }

        public string GetCurrentValueDataName(int currentValueIndex)
        {
            if (currentValueIndex < 0 || !(currentValueIndex < MaxCurrentValuesCount))
                throw new ArgumentOutOfRangeException("currentValueIndex");
            return _currentValueDataNames[currentValueIndex];
        }

        public string GetCurrentValueDataCategory(int currentValueIndex)
        {
            if (currentValueIndex < 0 || !(currentValueIndex < MaxCurrentValuesCount))
                throw new ArgumentOutOfRangeException("currentValueIndex");
            return _currentValueDataCategories[currentValueIndex];
        }

        public string GetCurrentValueDescription(int currentValueIndex)
        {
            if (currentValueIndex < 0 || !(currentValueIndex < MaxCurrentValuesCount))
                throw new ArgumentOutOfRangeException("currentValueIndex");
            return _currentValueDataDescriptions[currentValueIndex];
        }

        #endregion
    }
}
