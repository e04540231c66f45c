using Arm4.Model;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using Telerik.Windows.Controls;

namespace Arm4.ViewModel
{
    /// <summary>
    /// ViewModel строки состояния сброса ОХ
    /// </summary>
    internal class DspStateViewModel : ViewModelBase
    {
        #region Поля
        readonly CzgDspStateSignal _dspState;
        #endregion

        #region Свойства
        /// <summary>
        /// Порядковый номер
        /// </summary>
        public int Index { get; }

        /// <summary>
        /// Наименование сигнала
        /// </summary>
        public string Name => _dspState.Name;

        /// <summary>
        /// Значение сигнала
        /// </summary>
        public bool Value { get; private set; }

        /// <summary>
        /// Ссылка на объект <see cref="LzgRegStateDSP"/>, описывающий состояние сброса ОХ
        /// </summary>
        public LzgRegStateDSP LzgStateDspSignal => _dspState.LzgStateDspSignal;

        /// <summary>
        /// Сигнализация внешняя
        /// </summary>
        public bool IsExternal => _dspState.StateSignalType == StateSignalType.ExternalSignalization;

        /// <summary>
        /// Сигнализация предупредительная
        /// </summary>
        public bool IsWarning => _dspState.StateSignalType == StateSignalType.WarningSignalization;

        /// <summary>
        /// Информационный сигнал
        /// </summary>
        public bool IsInfo => _dspState.StateSignalType == StateSignalType.Informational;

        /// <summary>
        /// Внешняя и предупредительная сигнализации
        /// </summary>
        public bool IsWarningAndExternal { get => false; }

        /// <summary>
        /// Наименование сигнализации
        /// </summary>
        public string SignalizationName => IsExternal ? Cfg.Properties.Resources.ExternalSignalization :
            IsWarning ? Cfg.Properties.Resources.WarningSignalization :
            Cfg.Properties.Resources.Informational;

        #endregion

        #region Конструктор
        public DspStateViewModel(CzgDspStateSignal dspState, int index)
        {
            _dspState = dspState;
            Index = index;
        }

        #endregion

        #region Методы
        /// <summary>
        /// Обновление значения сигнала 
        /// </summary>
        /// <param name="memoryBlock">Блок памяти, содержащий информацию о текущих значениях сигналов</param>
        public void UpdateValue(MemoryBlock memoryBlock)
        {
            // Reads the bit at the state's own index in memory, not at the row number, so hiding
            // rows does not shift the bits.
            Value = memoryBlock.GetBitValue(_dspState.Index);
            OnPropertyChanged(nameof(Value));
        }
        #endregion
    }
}
