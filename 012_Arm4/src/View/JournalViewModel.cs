/*
 * Holds journal data for display: a named journal with a list of records, each with an index, a
 * timestamp shown as separate date and time strings, an event name, and matching lists of value
 * headers and values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Arm4.View
{
    public class JournalViewModel
    {
        public string Name { get; }

        public List<LogRecordViewModel> Records { get; set; }

        public JournalViewModel(string name) => Name = name;
    }

    public class LogRecordViewModel
    {
        public int Index { get; }
        public DateTime Date { get; }
        public string OnlyDate => Date.ToString("dd.MM.yyyy");
        public string OnlyTime => Date.ToString("HH:mm:ss");
        public string EventName { get; }
        public List<string> Headers { get; }
        public List<float> Values { get; }

        public LogRecordViewModel(int index, DateTime date, string eventName, Dictionary<string, float> values)
        {
            Index = index;
            Date = date;
            EventName = eventName;
            // Keys and Values of one dictionary enumerate in the same order, so Headers[i] labels
            // Values[i].
            Headers = values.Keys.ToList();
            Values = values.Values.ToList();
        }
    }
}
