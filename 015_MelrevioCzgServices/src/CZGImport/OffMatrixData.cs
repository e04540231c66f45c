/*
 * Stores a sparse boolean matrix keyed by IMOS index and output circuit index, plus lists of used
 * IMOS numbers, their FS addresses and the output circuits. The indexer reads false for any pair
 * never set and creates an inner row on first write. ClearValues empties only the matrix and
 * leaves the three lists intact.
 */
using System.Collections.Generic;

namespace Melrevio.CzgServices.CZGImport
{
    public class OffMatrixData
    {
        /// <summary>
        /// Перечень ФС-адресов ИМОСов, используемых в определении матрицы.
        /// На текущий момент предполагается, что для каждого номера ИМОСа можно определить только одно ФС-значение.
        /// </summary>
        public IList<string> UsedImosFsAddresses { get; private set; }

        public OffMatrixData()
        {
            UsedImosFsAddresses = new List<string>();
        }

        public IList<int> UsedIMOSs
        {
            get { return m_UsedIMOSs; }
        }

        public IList<OffMatrixOutputCircuitData> OutputCircuits
        {
            get { return m_OutputCircuits; }
        }

        /// <summary>
        /// Example: after this[3, 5] = true, this[3, 5] reads true, while this[3, 6] and this[7, 5]
        /// read false without adding any entries.
        /// </summary>
        public bool this[int imosIndex, int offCircuitIndex]
        {
            get
            {
                IDictionary<int, bool> ic4OutputContacts;
                if (m_MatrixValues.TryGetValue(imosIndex, out ic4OutputContacts))
                {
                    bool value;
                    if (ic4OutputContacts.TryGetValue(offCircuitIndex, out value))
                        return value;
                }
                return false;
            }
            set
            {
                // Creates the row for a new IMOS index before writing. The cell assignment then
                // adds or overwrites, so writing the same pair twice keeps the last value.
                if (!m_MatrixValues.ContainsKey(imosIndex))
                    m_MatrixValues.Add(imosIndex, new Dictionary<int, bool>());

                m_MatrixValues[imosIndex][offCircuitIndex] = value;
            }
        }

        public void ClearValues()
        {
            m_MatrixValues.Clear();
        }

        private readonly List<int> m_UsedIMOSs
            = new List<int>();

        private readonly List<OffMatrixOutputCircuitData> m_OutputCircuits
            = new List<OffMatrixOutputCircuitData>();

        private readonly IDictionary<int, IDictionary<int, bool>> m_MatrixValues
            = new Dictionary<int, IDictionary<int, bool>>();
    }

    public class OffMatrixOutputCircuitData
    {
        public string ShortName { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// The title argument is stored as Name.
        /// </summary>
        public OffMatrixOutputCircuitData(string shortName, string title)
        {
            ShortName = shortName;
            Name = title;
        }
    }
}
