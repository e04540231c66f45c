/*
 * Immutable snapshot of a progress change: the status text and the progress value captured when
 * the event was raised.
 */
using System;


namespace Melrevio.IEC103.IO.AuxClasses
{
    /// <summary>
    /// Данные события, отмечающего сделанные в строке состояния изменения.
    /// </summary>
    public class ProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Текст новой строки состояния.
        /// </summary>
        readonly string status;

        /// <summary>
        /// Значение индикатора выполнения после изменений.
        /// </summary>
        readonly double value;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="status">Новый текст строки состояния.</param>
        /// <param name="value">Значение индикатора выполнения после изменений.</param>
        public ProgressEventArgs(string status, double value)
        {
            // Progress.OnModify passes the overall fraction here, so Value already includes the
            // offsets of any nested blocks, and Status may be null inside a fresh block.
            this.status = status;
            this.value = value;
        }

        /// <summary>
        /// Возвращает новый текст строки состояния.
        /// </summary>
        public string Status => status;

        /// <summary>
        /// Возвращает значение индикатора выполнения после изменений.
        /// </summary>
        public double Value => value;
    }
}
