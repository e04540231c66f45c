using Melrevio.CZGLib.CZG2.Iec61850;
using System.Linq.Expressions;

namespace Arm4.View
{
    /// <summary>
    /// Элемент Iec61850DataSet.
    /// </summary>
    class Iec61850DataSetSignalViewModel : ViewModelBase<Iec61850DataSetViewModel>
    {
        /// <summary>
        /// Порядковый номер группы, в которой находится сигнал.
        /// </summary>
        public int GroupIndex { get; }

        /// <summary>
        /// Отображаемый порядковый номер.
        /// </summary>
        public int DisplayIndex { get { return Owner.DsSignals.IndexOf(this) + 1; } }

        /// <summary>
        /// Отображаемое имя элемента.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Группа сигнала заданная исходя из его типа.
        /// </summary>
        public string Group { get; }

        /// <summary>
        /// Ссылка на сигнал.
        /// </summary>
        public object Signal { get; }

        /// <summary>
        /// Функционал сигнала.
        /// </summary>
        public IecSignalType Type { get; }

        /// <summary>
        /// Функционал сигнала в виде числа.
        /// </summary>
        public int TypeIndex { get { return (int)Type; } }

        /// <summary>
        /// Флаг, который указывает доступен ли сигнал в группах какого-либо класса.
        /// </summary>
        public bool Allowed { get; set; } = true;

        /// <summary>
        /// The owner must already hold this signal in DsSignals, since DisplayIndex is read from
        /// that list.
        /// </summary>
        public Iec61850DataSetSignalViewModel(Iec61850DataSetViewModel owner, int groupIndex, string name, string group, object signal, IecSignalType type) : base(owner)
        {
            // Stored one-based, so a zero-based group index of 0 is shown as 1.
            GroupIndex = groupIndex + 1;
            Name = name;
            Group = group;
            Signal = signal;
            Type = type;
        }

        /// <summary>
        /// Уведомляет об изменении отображаемого индекса.
        /// </summary>
        public void NotifyIndexChanged()
        {
            // DisplayIndex is computed from the owner's list and raises no event itself, so the
            // owner calls this after signals are inserted, removed or moved.
            OnPropertyChanged(() => DisplayIndex);
        }
    }
}
