using System;
using System.Collections.Generic;

namespace Melrevio.CzgServices.Utils
{
    /// <summary>
    /// Простая реализация пары значений
    /// </summary>
    internal class Pair<T1, T2>
    {
        public T1 Value1 { get; private set; }
        public T2 Value2 { get; private set; }

        public Pair(T1 value1, T2 value2)
        {
            Value1 = value1;
            Value2 = value2;
        }
    }

    /// <summary>
    /// Реализация коллектора пар значений
    /// </summary>
    internal class PairCollector<T1, T2> : IPairCollector<T1, T2>
    {
        /// <summary>
        /// Pairs keep the order in which they were added, and duplicates are allowed.
        /// </summary>
        private readonly List<Pair<T1, T2>> _pairs = new List<Pair<T1, T2>>();

        public IEnumerable<Pair<T1, T2>> Pairs { get { return _pairs; } }

        public void Pair(T1 value1, T2 value2)
        {
            _pairs.Add(new Pair<T1, T2>(value1, value2));
        }
    }

    internal static class PairCollection
    {
        /// <summary>
        /// Сделать коллекцию пар значений типа <typeparamref name="T1"/> и <typeparamref name="T2"/>
        /// из делегата, принимающего коллектор пар в качестве параметра.
        /// </summary>
        public static IEnumerable<Pair<T1, T2>> From<T1, T2>(Action<IPairCollector<T1, T2>> e)
        {
            var c = new PairCollector<T1, T2>();
            e(c);

            return c.Pairs;
        }
    }
}
