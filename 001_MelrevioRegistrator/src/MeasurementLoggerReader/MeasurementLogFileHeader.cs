namespace Melrevio.Registrator.MeasurementLoggerReader
{
    /// <summary>
    /// Counts come straight from the file and set every offset in MeasurementLogFile.
    /// </summary>
    public class MeasurementLogFileHeader
    {
        /// <summary>
        /// Описание формата
        /// </summary>
        public string Format { get; }
        /// <summary>
        /// Версия формата
        /// </summary>
        public string Version { get; }
        /// <summary>
        /// Количество таблиц в триггерах
        /// </summary>
        public int TriggerCount { get; }
        /// <summary>
        /// Количество таблиц в настройках записи измерений
        /// </summary>
        public int MeasurementCount { get; }

        public MeasurementLogFileHeader(string format, string version, int triggerCount, int measurementCount)
        {
            Format = format;
            Version = version;
            TriggerCount = triggerCount;
            MeasurementCount = measurementCount;
        }
    }
}
