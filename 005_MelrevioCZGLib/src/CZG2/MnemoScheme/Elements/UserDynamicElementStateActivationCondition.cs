/*
 * Stores a state's activation condition as the set of signals that are true: a signal reads true
 * exactly when it is in the list, and a signal not in the list reads false.
 */
using System;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Условие активации состояния динамического пользовательского элемента
    /// </summary>
    [Serializable]
    public class UserDynamicElementStateActivationCondition : CZGObject
    {
        private readonly CzgList<UserDynamicElementSignal> _trueSignals;
        public UserDynamicElementStateActivationCondition()
        {
            RegisterChildEntity(_trueSignals = new CzgList<UserDynamicElementSignal>(this));
        }
        /// <summary>
        /// Значение сигнала в условии активации
        /// </summary>
        public bool GetValueOfSignal(UserDynamicElementSignal signal)
        {
            return _trueSignals.Contains(signal);
        }

        public void SetValueOfSignal(UserDynamicElementSignal signal, bool value)
        {
            if (value)
            {
                // The Contains check keeps the list free of duplicates, so setting true twice
                // stores the signal once and a single Remove is enough to clear it.
                if (!_trueSignals.Contains(signal))
                    _trueSignals.Add(signal);
            }
            else
            {
                _trueSignals.Remove(signal);
            }
        }

        internal void RemoveSignal(UserDynamicElementSignal signal)
        {
            _trueSignals.Remove(signal);
        }
    }
}
