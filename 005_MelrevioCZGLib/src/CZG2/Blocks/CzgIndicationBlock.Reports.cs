using System;
using System.Collections.Generic;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    // Matrix data of the LED and relay blocks the terminal's settings report (015 DocxSettingReportCreator) prints.
    public class CzgIndicationRow
    {
        /// <summary>Номер строки в данных матрицы.</summary>
        public uint Index { get; set; }
        public bool Signaling { get; set; }
        public bool General { get; set; }
    }

    /// <summary>Данные матрицы блока по группам уставок; для группы без данных - пустые.</summary>
    public class CzgGroupMatrixData<T>
    {
        private readonly Dictionary<int, T> _groups = new Dictionary<int, T>();
        private readonly Func<T> _empty;

        public CzgGroupMatrixData(Func<T> empty)
        {
            _empty = empty;
        }

        public T this[int group]
        {
            get
            {
                T value;
                if (!_groups.TryGetValue(group, out value))
                    _groups[group] = value = _empty();
                return value;
            }
            set { _groups[group] = value; }
        }
    }

    public partial class CzgIndicationBlock
    {
        public CzgIndicationRow[] Rows { get; set; } = new CzgIndicationRow[0];
        /// <summary>Ссылка (обозначение) блока в отчёте.</summary>
        public string Refer { get; set; } = string.Empty;
        public bool CheckSingaling { get; set; }
        /// <summary>По группе: строки выходов, в каждой - значения по индексам строк Rows.</summary>
        public CzgGroupMatrixData<uint[][]> DataIndexesFromMatrix { get; } = new CzgGroupMatrixData<uint[][]>(() => new uint[0][]);
    }

    public partial class CzgDigitalOutputsBlock
    {
        private readonly Dictionary<int, ulong[]> _dataOut = new Dictionary<int, ulong[]>();

        public string Refer { get; set; } = string.Empty;
        /// <summary>По группе: 64-битные слова маски выходов.</summary>
        public CzgGroupMatrixData<List<ulong>> DataIndexesFromMatrix { get; } = new CzgGroupMatrixData<List<ulong>>(() => new List<ulong>());
        /// <summary>Форматы описаний простых выходов ({0} - маска).</summary>
        public List<string> DataSimpleDescriptions { get; } = new List<string>();
        /// <summary>Форматы описаний индексированных выходов ({0} - маска).</summary>
        public List<string> DataIndexedDescriptions { get; } = new List<string>();
        public int DataSimpleCount { get { return DataSimpleDescriptions.Count; } }

        /// <summary>Данные выхода bitPosition: маска и значение по каждому индексированному описанию.</summary>
        public ulong[] this[int bitPosition]
        {
            get
            {
                ulong[] data;
                return _dataOut.TryGetValue(bitPosition, out data) ? data : new ulong[DataIndexedDescriptions.Count + 1];
            }
            set { _dataOut[bitPosition] = value; }
        }
    }
}
