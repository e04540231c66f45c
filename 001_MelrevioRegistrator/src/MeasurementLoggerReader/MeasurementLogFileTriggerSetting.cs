namespace Melrevio.Registrator.MeasurementLoggerReader
{
    /// <summary>
    /// Настройка триггерa записи в лог реального времени 
    /// </summary>
    public class MeasurementLogFileTriggerSetting
    {
        /// <summary>
        /// Индекс журнала
        /// </summary>
        public int JournalIndex { get; }
        /// <summary>
        /// Вид триггера
        /// </summary>
        public int TriggerType { get; }
        /// <summary>
        /// Группа Имоса
        /// </summary>
        public int ImosGroup { get; set; }
        /// <summary>
        /// Индекс Имоса
        /// </summary>
        public int ImosIndex { get; }
        /// <summary>
        /// Условие Имоса
        /// </summary>
        public int TriggerCondition { get; }
        /// <summary>
        /// Период срабатывания триггера
        /// </summary>
        public uint Period { get; }

        /// <summary>
        /// ImosIndex is read as Int16 and the other small fields as bytes; Period is a UInt32.
        /// </summary>
        public MeasurementLogFileTriggerSetting(int journalIndex,
                                                int triggerType,
                                                int imosGroup,
                                                int imosIndex,
                                                int triggerCondition,
                                                uint period)
        {
            JournalIndex = journalIndex;
            TriggerType = triggerType;
            ImosGroup = imosGroup;
            ImosIndex = imosIndex;
            TriggerCondition = triggerCondition;
            Period = period;
        }
    }
}
