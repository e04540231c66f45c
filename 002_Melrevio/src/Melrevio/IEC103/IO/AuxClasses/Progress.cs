/*
 * Tracks a status text and a progress fraction from 0 to 1 that can be nested: Block reserves the
 * stretch between the current value and an end value, a fresh child state then runs again from 0
 * to 1 inside that stretch, and Unblock returns to the parent and moves it to the reserved end.
 * Each ProgressItem maps its local value to the overall fraction with an offset and a multiplier
 * taken from its parent, and every change raises Modify with the innermost status and the overall
 * value.
 */
using System;


namespace Melrevio.IEC103.IO.AuxClasses
{
    /// <summary>
    /// Строка состояния с индикатором процесса выполнения операции.
    /// </summary>
    public class Progress
    {
        #region Class ProgressItem

        /// <summary>
        /// Класс предназначен для хранения текущего состояния строки
        /// состояния.
        /// </summary>
        class ProgressItem
        {
            /// <summary>
            /// Коэффициент приведения диапазона индикатора выполнения.
            /// </summary>
            readonly double globalValueMultiplier;
            
            /// <summary>
            /// Смещение диапазона индикатора выполнения.
            /// </summary>
            readonly double globalValueOffset;
            
            /// <summary>
            /// Ссылка на объект, который определяет состояние строки
            /// состояния, последнее до установки текущего состояния.
            /// </summary>
            readonly ProgressItem parentProgressItem;

            /// <summary>
            /// Значение индикатора выполнения, на котором должен произойти
            /// возврат к состоянию строки состояния, которое было установлено
            /// перед установкой текущего.
            /// </summary>
            double endBlockValue;

            /// <summary>
            /// Значение индикатора выполнения.
            /// </summary>
            double value;

            /// <summary>
            /// Создает новый экземпляр класса.
            /// </summary>
            /// <param name="parent">
            /// Ссылка на состояние строки состояния, установленное
            /// перед данным состоянием.
            /// </param>
            public ProgressItem(ProgressItem parent)
            {
                // The parent is fixed at creation, so the offset and multiplier below reflect the
                // parent's value and end at the moment Block is called.
                this.parentProgressItem = parent;

                if (parentProgressItem == null)
                {
                    globalValueOffset = 0;
                    globalValueMultiplier = 1;
                }
                else
                {
                    // The child's 0..1 range covers the parent's range from its current value to
                    // its end. Example: a parent with offset 0, multiplier 1, value 0.2 and end
                    // 0.6 gives offset 0.2 and multiplier 0.4, so a child value of 0.5 shows as
                    // 0.2 + 0.5 * 0.4 = 0.4 overall.
                    globalValueOffset = parentProgressItem.globalValueOffset +
                        parentProgressItem.value * parentProgressItem.globalValueMultiplier;
                    globalValueMultiplier = parentProgressItem.globalValueMultiplier *
                        (parentProgressItem.endBlockValue - parentProgressItem.value);
                }

                this.Status = null;
                this.value = 0;
            }

            /// <summary>
            /// Сообщения, которое должна отображать в данный момент
            /// строка состояния.
            /// </summary>
            public string Status { get; set; } = null;

            /// <summary>
            /// Получает или задает значение индикатора выполнения.
            /// </summary>
            public double Value
            {
                get { return value; }
                set
                {
                    this.value = value;
                }
            }

            /// <summary>
            /// Получает или задает значение индикатора выполнения, на котором
            /// должен произойти возврат к состоянию строки состояния, котоаря
            /// была определена до установки состояния, определенного в
            /// этом экземпляре.
            /// </summary>
            public double EndBlockValue
            {
                get { return endBlockValue; }
                set
                {
                    // The end is never below the current value; if it equals the value, the
                    // child's multiplier is 0 and progress inside the block does not move the
                    // overall value.
                    if (value > this.value)
                    {
                        this.endBlockValue = value;
                    }
                    else
                    {
                        this.endBlockValue = this.value;
                    }
                }
            }

            /// <summary>
            /// Возвращает ссылку на объект, который определяет состояние
            /// строки состояния, установленное перед установкой состояния,
            /// определенного в этом экземпляре.
            /// </summary>
            public ProgressItem ParentProgressItem
            {
                get { return parentProgressItem; }
            }

            /// <summary>
            /// Получает текущее значение индикатора выполнения.
            /// </summary>
            /// <returns>Текущее значение индикатора выполнения.</returns>
            public double GetGlobalValue()
            {
                // The overall fraction reported by Modify, as opposed to the local Value.
                return globalValueOffset + value * globalValueMultiplier;
            }
        }

        #endregion

        /// <summary>
        /// Текущее состояние строки состояния.
        /// </summary>
        ProgressItem state;

        /// <summary>
        /// Свойство, обеспечивающее передачу дополнительных данных.
        /// </summary>
        object tag;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public Progress()
        {
            // Root state with offset 0 and multiplier 1, so local and overall values coincide
            // until Block is called.
            state = new ProgressItem(null);
            tag = null;
        }

        /// <summary>
        /// Получает или задает текст, отображаемый строкой состояния.
        /// </summary>
        public string Status
        {
            get { return state.Status; }
            // Setting the status always raises Modify, even when the text has not changed.
            set { Set(value); }
        }

        /// <summary>
        /// Получает или задает текущее значение индикатора курса выполнения
        /// операции.
        /// </summary>
        public double Value
        {
            // Returns the local value of the innermost block, not the overall fraction reported by
            // Modify.
            get { return state.Value; }
            set { Set(value); }
        }

        /// <summary>
        /// Свойство, обеспечивающее передачу дополнительных данных.
        /// </summary>
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>
        /// Событие, генерируемое после обновления текущего состояния строки
        /// состояния.
        /// </summary>
        public event EventHandler<ProgressEventArgs> Modify;

        /// <summary>
        /// Устанавливает текст, отображаемый строкой состояния.
        /// </summary>
        /// <param name="status">Текст, отоборажаемый строкой состояния.</param>
        public void Set(string status)
        {
            state.Status = status;
            OnModify();
        }

        /// <summary>
        /// Устанавливает текст, отображаемый строкой состояния.
        /// </summary>
        /// <param name="status">
        /// Текст, отображаемый строкой состояния, в который могут быть
        /// вставлены значения указанных объектов.</param>
        /// <param name="args">
        /// Массив объектов, форматируемых, чтобы заменить элементы форматирующие
        /// в спецификации.</param>
        public void Set(string status, params object[] args)
        {
            Set(string.Format(status, args));
        }

        /// <summary>
        /// Устанавливает текущее значение индикатора выполнения операции.
        /// </summary>
        /// <param name="value">Значение индикатора выполнения операции.</param>
        public void Set(double value)
        {
            // Values are clamped to 0..1 first, so 1.5 becomes 1 and -0.2 becomes 0.
            if (value < 0)
            {
                value = 0;
            }
            if (value > 1)
            {
                value = 1;
            }
            // Progress only moves forward: a value equal to or below the current one is ignored
            // and raises no Modify event.
            if (state.Value >= value)
            {
                return;
            }
            state.Value = value;
            OnModify();
        }

        /// <summary>
        /// Устанавливает текущее значение индикатора выполнения операции.
        /// </summary>
        /// <param name="index">Номер блока.</param>
        /// <param name="count">Количество блоков.</param>
        public void Set(int index, int count)
        {
            // The block index is 0-based and counts as finished: index 0 of 4 gives 0.25 and index
            // 3 of 4 gives 1. With a non-negative index, a count of 0 gives positive infinity,
            // which Set clamps to 1.
            Set((double)(index + 1) / (double)count);
        }

        /// <summary>
        /// Блокирует текущее состояние строки состояния.
        /// </summary>
        /// <param name="endBlockValue">
        /// Значение индиктора выполнения, при котором следует освободить
        /// состояние.</param>
        public void Block(double endBlockValue)
        {
            if (endBlockValue < 0)
            {
                endBlockValue = 0;
            }
            if (endBlockValue > 1)
            {
                endBlockValue = 1;
            }
            // The current state's end is recorded before the child is created, because the child's
            // constructor reads it to derive its multiplier.
            state.EndBlockValue = endBlockValue;
            // The new child starts at 0 with a null status, so Status reads null until the caller
            // sets a text for the block.
            state = new ProgressItem(state);
            OnModify();
        }

        /// <summary>
        /// Блокирует текущее состояние строки состояния.
        /// </summary>
        /// <param name="index">Номер блока.</param>
        /// <param name="count">Количество блоков.</param>
        public void Block(int index, int count)
        {
            // Same 0-based mapping as Set(int, int): Block(1, 4) reserves up to 0.5.
            Block((double)(index + 1) / (double)count);
        }

        /// <summary>
        /// Освобождает текущее состояние строки состояния.
        /// </summary>
        /// <exception cref="CustomException">
        /// Блок неактивен.
        /// </exception>
        public void Unblock()
        {
            // The root state has no parent, so an Unblock without a matching Block throws.
            if (state.ParentProgressItem == null)
            {
                throw
                    new CustomException("Попытка разблокировки несуществующего блока полосы прогресса.");
            }
            state = state.ParentProgressItem;
            // Moves the parent to the reserved end; if the parent's value already equals that end,
            // Set ignores it and no Modify event is raised.
            Set(state.EndBlockValue);
        }

        /// <summary>
        /// Генерирует событие <see cref="Modify"/>.
        /// </summary>
        public void OnModify()
        {
            // Each event carries a new snapshot of the innermost status and its overall fraction.
            Modify?.Invoke(this, new ProgressEventArgs(state.Status, state.GetGlobalValue()));
        }
    }
}
