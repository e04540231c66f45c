/*
 * Keeps the service signals of the digital processing unit as a configuration component with the
 * fixed name "DPUServiceSignals". Its public Add, Remove and Clear only forward to the base list
 * and add no checks of their own.
 */
namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit {
    /// <summary>
    /// Список служебных сигналов
    /// </summary>
    /// Дата создания: 09.11.2014<br/>
    public class DigitalProcessUnitServiceSignalList : CzgElementListComponent2<DigitalProcessUnitServiceSignal> {
        public DigitalProcessUnitServiceSignalList(CzgConfig2 owner) : base(owner) { }

        #region Properties

        /// <summary>
        /// Имя компонента
        /// </summary>
        public override string ComponentName {
            get {
                return "DPUServiceSignals";
            }
        }
        #endregion
        #region Public overrides Methods

        public void Add(DigitalProcessUnitServiceSignal item) { base.Add(item); }

        public void Remove(DigitalProcessUnitServiceSignal item) { base.Remove(item); }

        public void Clear() { base.Clear(); }
        #endregion
    }
}
