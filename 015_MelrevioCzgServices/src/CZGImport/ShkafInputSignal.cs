using System.Diagnostics;

namespace Melrevio.CzgServices.CZGImport
{
    /// <summary>
    /// Сигнал с входных клемм шкафа. Каждый подобный сигнал затем подключается на вход 
    /// какой-либо дискретной цепи микропроцессорной защиты.
    /// </summary>
    public class ShkafInputSignal
    {
        #region public properties

        /// <summary>
        /// Registration and oscillography flags as read from the signal table; plain public fields,
        /// default false.
        /// </summary>
        public bool Registration;
        public bool Oscillography;
        public bool OscillographyStarting;
        public bool AsuRegistration_All;
        public bool AsuRegistration_Signalization;

        /// <summary>
        /// Указывает, можно ли подключать этот входной сигнал шкафа на вечный вход 
        /// микропроцессорной защиты.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsProtectSignal { get; set; }
        /// <summary>
        /// Имя выходного сигнала микропроцессорной защиты, к которому подключены
        /// клеммы этого сигнала шкафа.
        /// </summary>
        public string ProtectSignalName = string.Empty;

        /// <summary>
        /// Для сигналов, соединенных с защитой, этот параметр задает выходной контакт
        /// защиты, причем отсчет выходных контактов в ПО МП "Защита" начинается с 1 - для совместимости
        /// с МП "Защита" V3.
        /// </summary>
        public int LzgProtectOutputNumber;
        /// <summary>
        /// The auto-properties FSAddress, Protect and ProtectName have no initializer and stay null
        /// until the importer sets them.
        /// </summary>
        public string FSAddress { get; set; }
        public ProtectData Protect { get; set; }
        public string ProtectName { get; set; }
        public bool TransferingToAsu { get; set; }
        public bool FixingInAsu { get; set; }
        /// <summary>
        /// Name and AnsiCode start empty rather than null, so callers may use them without a null
        /// check.
        /// </summary>
        public string Name = string.Empty;
        public string AnsiCode = string.Empty;

        #region свойства - сигнализация

        /// <summary>
        /// Вид сигнала.
        /// </summary>
        public ShkafInputSignalType SignalType { get; set; }
        /// <summary>
        /// Свойства свечения светодиода сигнализатора.
        /// </summary>
        public bool WarningSignalization { get; set; }
        /// <summary>
        /// Свойства свечения светодиода муляжа на мнемосхеме.
        /// </summary>
        public bool ExternalSignalization { get; set; }

        #endregion

        #endregion
    }

}
