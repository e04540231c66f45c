/*
 * Holds one float value read from a log entry, with MeasIndex giving its position among that
 * entry's measurement values.
 */
using Melrevio.Registrator.TermainalRegistratorReader;

namespace Melrevio.Registrator.MeasurementLoggerReader
{
    public class LogEntryData
    {
	    public int MeasIndex { get; }
	    public float EntryData { get; }

        public LogEntryData(int measIndex, float entryData)
        {
            MeasIndex = measIndex;
            EntryData = entryData;
        }
    }
}
