/*
 * Page view model for the device's logic output signals. OnUpdate rebuilds the rows from the
 * configuration's IMOS list, skipping CP signals and numbering the rest from 1, then filters out
 * the visible rows. On each timer tick the LogicOut memory block is read, sized from the full row
 * count, and the visible rows refresh their bits. Each row reads bit Index - 1, so the numbering
 * must follow the bit order in that block.
 */
using Arm4.View;
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Melrevio.Base;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Telerik.Windows.Controls;

namespace Arm4.ViewModel
{
    /// <summary>
    /// ViewModel логических сигналов
    /// </summary>
    internal class LogicSignalsViewModel : PageViewModelBase
    {
        #region Собственные поля

        T200 _t200;

        #endregion

        #region Свойства
        /// <summary>
        /// Коллекция сигналов
        /// </summary>
        public List<LogicSignalViewModel> Signals { get; private set; }
        /// <summary>
        /// Коллекция отображаемых сигналов
        /// </summary>
        public List<LogicSignalViewModel> VisibleSignals { get; private set; }
        /// <inheritdoc />
        public override bool HasSignalizatioColumn => true;
        #endregion

        #region Конструктор
        public LogicSignalsViewModel(T200 t200) 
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
            int logicSignalIndex = 0;
            // During a matrix batch change the list stays empty, so the timer reads nothing until
            // the next rebuild. The counter is pre-incremented, so the first non-CP IMOS gets
            // Index 1 and reads bit 0.
            Signals = !config.Matrix.InBatchChanging ? config.Matrix.ImosList.Where(x => !x.IsCPSignal)
                .Select(imos => new LogicSignalViewModel(imos, ++logicSignalIndex)).ToList()
                : new List<LogicSignalViewModel>();
            VisibleSignals = Signals.Where(x => x.Imos.IsVisibleOutput).ToList();
            OnPropertyChanged(nameof(Signals));
            OnPropertyChanged(nameof(VisibleSignals));
        }

        public override void OnUpdateTimer(ITerminal term)
        {
            // This covers a tick before the first OnUpdate, when Signals is null, and an empty
            // list.
            if (Signals?.Any() != true)
                return;

            T200 t200 = (T200)term;
            MemoryBlock memoryBlock = t200.MemoryMap.LogicOut;
            // Words are counted over all rows, not only the visible ones, because hidden rows
            // still hold their bits before the visible ones.
            if (!t200.Connection.ReadMemoryWithSize(memoryBlock, WordsCount(Signals.Count)))
                ErrorManager.ErrorReadReadMemoryWithSizeUpdateTimer(memoryBlock, WordsCount(Signals.Count));
            else
            {
                foreach (var item in Signals.Where(x => x.Imos.IsVisibleOutput))
                    item.UpdateValue(memoryBlock);
            }
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _t200 = null;
        }
        #endregion
    }
}
