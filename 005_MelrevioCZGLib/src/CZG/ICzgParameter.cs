#region using

using System;
using System.Resources;

#endregion

namespace Melrevio.CZGLib.CZG {
    /// <summary>
    /// Определяет интерфейс для параметра
    /// </summary>
    public interface ICzgParameter {

        /// <summary>
        /// параметр был изменен отчосительно сохраненного
        /// </summary>
        bool IsChanged { get; }

        /// <summary>
        /// Изменяет кол-во элементов в Values в связи с изменением кол-ва элементов сопутствующего параметра
        /// </summary>
        void ValuesCountChanged(object sender, EventArgs e);

        /// <summary>
        /// Есть ли изменения
        /// </summary>
        bool Changed {
            // Separate from IsChanged: this flag can be set and cleared directly.
            get;
            set;
        }
    }

    /// <summary>
    /// Определяет интерфейс для параметра
    /// </summary>
    /// <typeparam name="T">Тип значения параметра</typeparam>
    public interface ICzgParameter<T> : ICzgParameter {

        /// <summary>
        /// Значение параметра
        /// </summary>
        T Value {
            // Single value; Values holds the array for parameters with several values of the same
            // type.
            get;
        }

        /// <summary>
        /// Массив значений для параметров одного типа
        /// </summary>
        T[] Values {
            // Its length follows the related parameter's element count, which ValuesCountChanged
            // adjusts.
            get;
            set;
        }

        /// <summary>
        /// Старое значение параметра
        /// </summary>
        T OldValue {
            // Value as last saved, used to decide IsChanged.
            get;
        }

        /// <summary>
        /// Старые значения параметра
        /// </summary>
        T[] OldValues {
            get;
        }

        /// <summary>
        /// Возвращает значение по умолчанию
        /// </summary>
        T DefaultValue {
            // Value a parameter returns to when reset.
            get;
        }

        /// <summary>
        /// Cобытие  изменения значения
        /// </summary>
        event EventHandler ChangedCZGParameterEvent;
    }
}
