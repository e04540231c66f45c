/*
 * Represents one log entry: its timestamp and trigger index, plus a Data list that starts empty
 * and is filled by the file reader with one value per measurement.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.Registrator.MeasurementLoggerReader
{
    public class MeasurementLogFileData
    {
        public readonly List<LogEntryData> Data;

        public DateTime Date { get; }
        public int TriggerIndex { get; }

        public MeasurementLogFileData(DateTime date, int triggerIndex)
        {
            Date = date;
            TriggerIndex = triggerIndex;
            Data = new List<LogEntryData>();
        }
    }
}
