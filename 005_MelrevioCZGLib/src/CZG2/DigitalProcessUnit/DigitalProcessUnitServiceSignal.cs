namespace Melrevio.CZGLib.CZG2.DigitalProcessUnit {
    using System;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.LZG2;
    using System.Collections.Generic;

    /// <summary>
    /// Служебный сигнал
    /// </summary>
    /// Дата создания: 09.11.2014<br/>
    [Serializable]
    public class DigitalProcessUnitServiceSignal : CZGElement<DigitalProcessUnitServiceSignalList> {
        #region Constructors and Destructors
        /// <summary>
        /// Конструктор служебного сигнала
        /// </summary>
        public DigitalProcessUnitServiceSignal(LangStringParameter param, string address, bool enable) {
            _enabled = enable;
            FSAddress = address;
            // Copies the three language strings into a new parameter and does not keep a reference
            // to the one passed in.
            SignalName_Param = new LangStringParameter(param.Ru, param.En, param.Es, null);
        }

        /// <summary>
        /// Конструктор служебного сигнала
        /// </summary>
        public DigitalProcessUnitServiceSignal(LZGLangStringParameter param, string address, bool enable) {
            _enabled = enable;
            FSAddress = address;
            // Copies the strings from an LZG parameter, so signals from both parameter kinds are
            // stored the same way.
            SignalName_Param = new LangStringParameter(param.Ru, param.En, param.Es, null);
        }

        #endregion


        #region Fields
        private bool _enabled;
        private LangStringParameter SignalName_Param;
        /// <summary>
        /// Public mutable fields, set directly by callers.
        /// </summary>
        public string FSAddress;
        public string Name;
        private IList<DigitalProcessUnitServiceSignal> _owner;
        #endregion

        #region Public properties
        /// <summary>
        /// Признак того, включен ли сигнал в алгоритм
        /// </summary>
        public bool Enabled { get { return _enabled; } }

        public string SignalName {
            get { return GetCzgParameterValue(SignalName_Param); }
        }
        /// <summary>
        /// индекс элемента
        /// </summary>
        /// Дата создания: 24.05.2016<br/>
        /// Дата модификации: 24.05.2016<br/>
        public int Index { get { return _owner.IndexOf(this); } }
        #endregion
    }
}
