/*
 * Holds one device tag's current value beside a saved copy, along with descriptive metadata, so
 * edits can be detected with IsChanged, committed with Save or undone with Restore. Two small
 * event-argument classes carry update and settings-write status codes.
 */
using System;
using static Melrevio.Common.Types;

namespace Melrevio.ARM
{
    public class TermTagInfo<T>
    {
        public string ID = String.Empty;
        public uint Category;
        public int Index;
        public T OldValue;
        public DateTime Date = new DateTime(0);
        public byte TagType;
        public String MeasureUnit = String.Empty;
        public bool IsReadOnly = false;

        public T Value;

        public object Maximum = null;
        public object Minimum = null;
        public string Range = String.Empty;



        public TermTagInfo(string id, int index, T value)
        {
            this.ID = id;
            this.Index = index;
            this.Value = value;
            this.OldValue = value;
        }

        /// <summary>
        /// Group tags compare as strings. Other tags compare as decimals when both values parse,
        /// and differences up to 0.0001 count as unchanged (1.00001 against 1.00005 is unchanged).
        /// A value that parses on one side only counts as changed, and values that parse on neither
        /// side fall back to Equals. Parsing uses the current culture.
        /// </summary>
        public bool IsChanged()
        {
            decimal value;
            decimal oldValue;
            const double Err = 0.0001;


            if (TagType == (byte)TagsTypes.Group || TagType == (byte)TagsTypes.UnWatchedGroup)
                return !Value.ToString().Equals(OldValue.ToString());
            else
            {
                bool _isValueParsing = Decimal.TryParse(Value.ToString(), out value);
                bool _isOldValue = Decimal.TryParse(OldValue.ToString(), out oldValue);
                if (_isValueParsing != _isOldValue)
                    return true;
                else if (_isValueParsing)
                    return Convert.ToDouble(Math.Abs(oldValue - value)) > Err;
                return !Value.Equals(OldValue);
            }

        }

        public void Save()
        {
            // A group tag with an empty value is not saved, so OldValue keeps the last non-empty
            // group value.
            if ((TagType == (byte)TagsTypes.Group ||
                 TagType == (byte)TagsTypes.UnWatchedGroup) && String.IsNullOrEmpty(Value.ToString()))
            {
            }
            else
            {
                OldValue = Value;
            }
        }

        public void Restore()
        {
            Value = OldValue;
        }
    }

    public class UpdateTagsEventArgs : EventArgs
    {
        public UpdateStatusCode Status = UpdateStatusCode.Ok;

        public UpdateTagsEventArgs(UpdateStatusCode status)
        {
            this.Status = status;
        }
    }

    public class WriteTagsEventArgs : EventArgs
    {
        public SettingsWriteStatusCode Status = SettingsWriteStatusCode.Ok;

        public WriteTagsEventArgs(SettingsWriteStatusCode status)
        {
            this.Status = status;
        }
    }
}
