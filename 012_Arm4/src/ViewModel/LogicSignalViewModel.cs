using Melrevio.CZGLib.CZG2.Matrix;
using Telerik.Windows.Controls;

namespace Arm4.ViewModel
{
    /// <summary>
    /// ViewModel строки логического сигнала
    /// </summary>
    internal class LogicSignalViewModel : ViewModelBase
    {
        #region Private fields
        readonly CzgImos2 _imos;
        #endregion

        #region Свойства
        /// <summary>
        /// Порядковый номер
        /// </summary>
        public int Index { get; }

        /// <summary>
        /// Наименование сигнала
        /// </summary>
        public string Name => _imos.Name;

        /// <summary>
        /// Значение сигнала
        /// </summary>
        public bool Value { get; private set; }

        /// <summary>
        /// Ссылка на объект <see cref="CzgImos2"/>, описывающий логический выходной сигнал T200
        /// </summary>
        public CzgImos2 Imos => _imos;

        /// <summary>
        /// Сигнализация внешняя
        /// </summary>
        public bool IsExternal => _imos.ExternalSignalization;

        /// <summary>
        /// Сигнализация предупредительная
        /// </summary>
        public bool IsWarning => _imos.WarningSignalization;

        /// <summary>
        /// Внешняя и предупредительная сигнализации
        /// </summary>
        public bool IsWarningAndExternal => _imos.WarningSignalization && _imos.ExternalSignalization;

        /// <summary>
        /// Наименование сигнализации
        /// </summary>
        public string SignalizationName => IsWarningAndExternal ? Cfg.Properties.Resources.AlarmsAndWarnings 
            : IsExternal ? Cfg.Properties.Resources.ExternalSignalization 
            : IsWarning ? Cfg.Properties.Resources.WarningSignalization 
            : Cfg.Properties.Resources.SignalizationNotSelected;

        #endregion

        #region Конструктор
        public LogicSignalViewModel(CzgImos2 imos, int index)
        {
            _imos = imos;
            Index = index;
        }

        #endregion

        #region Методы

        /// <summary>
        /// Обновление значения сигнала 
        /// </summary>
        /// <param name="memoryBlock">Блок памяти, содержащий информацию о текущих значениях сигналов</param>
        public void UpdateValue(Model.MemoryBlock memoryBlock)
        {
            // Index starts at 1, so row 1 reads bit 0. This holds only while Index matches the
            // signal's place in the list that was read.
            Value = memoryBlock.GetBitValue(Index - 1);
            OnPropertyChanged(nameof(Value));
        }
        #endregion
    }
}
