using Arm4.View;
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Melrevio.Base;
using Melrevio.CZGLib.CZG2;

namespace Arm4.ViewModel
{
    /// <summary>
    /// ViewModel состояний сброса ОХ
    /// </summary>
    internal class DspStatesViewModel: PageViewModelBase
    {
        #region Поля

        T200 _t200;
        int _countWords;

        #endregion

        #region Свойства
        /// <summary>
        /// Коллекция сигналов
        /// </summary>
        public List<DspStateViewModel> Signals { get; private set; }

        /// <summary>
        /// Коллекция отображаемых сигналов
        /// </summary>
        public List<DspStateViewModel> VisibleSignals { get; private set; }

        /// <inheritdoc />
        public override bool HasSignalizatioColumn => _t200.Cfg06;
        #endregion

        #region Конструктор
        public DspStatesViewModel(T200 t200)
        {
            _t200 = t200;
        }

        #endregion

        #region Методы

        #region  Protected

        /// <inheritdoc />
        protected override void OnUpdate()
        {
            OnUpdate(_t200.Config);
        }

        #endregion
        /// <summary>
        /// Обновление коллекции сигналов
        /// </summary>
        /// <param name="config">Конфигурация устройства</param>
        public void OnUpdate(CzgConfig2 config)
        {
            // The read size comes from the DspStates count, not from the number of shown signals.
            // Every bit index used by UpdateValue must therefore fall inside these words.
            _countWords = WordsCount(config.DspStates.Count);
            // Both lists share one instance, so hidden states are never read. The numbering counts
            // only the signals allowed for display: with three states and the second hidden, the
            // rows are numbered 1 and 2.
            VisibleSignals = Signals = config.DspStates
                .Where(s=>s.LzgStateDspSignal.AllowDisplayInARM)
                .Select((s,i) => new DspStateViewModel(s, i + 1)).ToList();
            OnPropertyChanged(nameof(Signals));
            OnPropertyChanged(nameof(VisibleSignals));
        }

        /// <summary>
        /// Called by the timer, so read failures are reported through ErrorManager.
        /// </summary>
        public override void OnUpdateTimer(ITerminal term)
        {
            UpdateData((TerminalBase)term, true);
        }
        /// <summary>
        /// Обновление данных из памяти устройства
        /// </summary>
        /// <param name="term">Терминал устройства</param>
        /// <param name="hasErrorManagerLogging">Выводить ли ошибку через <see cref="ErrorManager"/></param>
        /// <returns>Результат выполнения метода</returns>
        public bool UpdateData(TerminalBase term, bool hasErrorManagerLogging= false)
        {
            MemoryBlock memoryBlock = ((T200)term).MemoryMap.DspStates;
            if (!term.Connection.ReadMemoryWithSize(memoryBlock, _countWords))
            {
                if (hasErrorManagerLogging)
                    ErrorManager.ErrorReadReadMemoryWithSizeUpdateTimer(memoryBlock, _countWords);
                return false;
            }

            foreach (var item in Signals)
                item.UpdateValue(memoryBlock);
            return true;
        }
        #endregion

        #region Dispose
        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _t200 = null;
        }
        #endregion
    }
}
