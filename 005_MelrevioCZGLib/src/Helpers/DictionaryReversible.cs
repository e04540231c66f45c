using System.Collections.Generic;

namespace Melrevio.CZGLib.Helpers
{
    /// <summary>
    /// Реверсивный словарь - позволяет искать как по ключу (как в словаре), так и по значению
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public class DictionaryReversible<TKey, TValue>
        : Dictionary<TKey, TValue>
    {
        /// <summary>
        /// The inherited dictionary storage stays empty; all lookups go through these two maps, so
        /// base members such as Count or Remove do not see added pairs.
        /// </summary>
        readonly Dictionary<TKey, TValue> _forward = new Dictionary<TKey, TValue>();
        readonly Dictionary<TValue, TKey> _reverse = new Dictionary<TValue, TKey>();

        /// <summary>
        /// Словарь ТКей - ТВалуе
        /// </summary>
        public Dictionary<TKey, TValue> Forward { get => new Dictionary<TKey, TValue>(_forward); }

        /// <summary>
        /// Словарь ТВалуе - ТКей
        /// </summary>
        public Dictionary<TValue, TKey> Reverse { get => new Dictionary<TValue, TKey>(_reverse); }

        /// <summary>
        /// Добавить элемент в пару словарей
        /// </summary>
        /// <param name="key">Ключ</param>
        /// <param name="value">Элемент пары ключ-значение</param>
        public new void Add(TKey key, TValue value)
        {
            // Values must be unique as well as keys: a duplicate value throws in the reverse map
            // after the forward pair is already stored, leaving the maps out of step.
            _forward.Add(key, value);
            _reverse.Add(value, key);
        }

        /// <summary>
        /// Получить значение по ключу
        /// </summary>
        /// <param name="key">Ключ, по которому вернуть значение</param>
        /// <returns>Значение, соотвествующее заданному ключу</returns>
        public new TValue this[TKey key]
        {
            get
            {
                return _forward[key];
            }
        }

        /// <summary>
        /// Получить ключ по значению
        /// </summary>
        /// <param name="value">Значение, по которому вернуть ключ</param>
        /// <returns>Ключ, соотвествующий заданному значению</returns>
        public TKey this[TValue value]
        {
            get
            {
                return _reverse[value];
            }
        }

        /// <summary>
        /// Returns false instead of throwing when the value is absent.
        /// </summary>
        public bool TryGetKey(TValue value, out TKey key)
        {
            return _reverse.TryGetValue(value, out key);
        }

        public new bool TryGetValue(TKey key, out TValue value)
        {
            return _forward.TryGetValue(key, out value);
        }
    }
}
