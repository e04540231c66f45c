/*
 * Wraps one registrator event record in a bindable view model. Every data property reads and
 * writes straight through to the RegEventModel held in _model, and a few read-only properties
 * derive display text from it. ValueString turns State into a localized label. Quality turns
 * QualityValue into text only for groups 7 and 15, and only when the matching display flag is set.
 * The two display flags live on the model and are changed together through UpdateProperty, which
 * also raises the notification that makes bound Quality cells recompute.
 */
using TermainalRegistratorReader = Melrevio.Registrator.TermainalRegistratorReader;
using System;
using Arm4.Model;
using Melrevio.Common;
using Melrevio.Registrator;
using Melrevio.Registrator.Properties;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    class RegEventViewModel : ViewModelBase
    {
        /// <summary>
        /// Bit in QualityValue that adds TestStr to the group 7 quality text.
        /// </summary>
        private const int FlatTest = 0x10;
        /// <summary>
        /// Width, 13 (0x0d), to which the group 15 binary quality string is left-padded with zeros;
        /// 13 bits is what remains of a 16-bit value after the shift by 3.
        /// </summary>
        private const int LeftPadQuality = 0x0d;
        private const string TestStr = ", TEST";

        private readonly bool _registratorEventDisplayQualityBits;

        /// <summary>
        /// Backing store for every data property; the setters write to it without raising
        /// PropertyChanged, so among the shown members only UpdateProperty notifies bound views.
        /// </summary>
        private RegEventModel _model;

        public int Index
        {
            get { return _model.Index; }
            set { _model.Index = value; }
        }

        public int BitIndex
        {
            get { return _model.BitIndex; }
            set { _model.BitIndex = value; }
        }

        public DateTime Time
        {
            get { return _model.Time; }
            set { _model.Time = value; }
        }

        public string RelTime
        {
            get { return _model.RelTime; }
            set { _model.RelTime = value; }
        }

        public TimeSpan RelTimeTS
        {
            get { return _model.RelTimeTS; }
            set { _model.RelTimeTS = value; }
        }

        public string Group
        {
            get { return _model.Group; }
            set { _model.Group = value; }
        }

        public string Name
        {
            get { return _model.Name; }
            set { _model.Name = value; }
        }

        public uint Value
        {
            get { return _model.Value; }
            set { _model.Value = value; }
        }

        public TermainalRegistratorReader.SliceType SliceType
        {
            get { return _model.SliceType; }
            set { _model.SliceType = value; }
        }

        public TermainalRegistratorReader.EventState State
        {
            get { return _model.State; }
            set { _model.State = value; }
        }

        public bool BValueLow
        {
            // Bit 0 of Value, while BValueHi reads bit 1, so Value 3 gives true for both and Value
            // 2 gives true only for BValueHi.
            get { return (Value & 0x01) != 0; }
        }

        public bool BValueHi
        {
            get { return (Value & 0x02) != 0; }
        }

        public int GroupIndex
        {
            get { return _model.GroupIndex; }
            set { _model.GroupIndex = value; }
        }

        public int Terminal
        {
            get { return _model.Terminal; }
            set { _model.Terminal = value; }
        }

        public bool AltColor
        {
            get { return _model.AltColor; }
            set { _model.AltColor = value; }
        }

        public bool IsDisplay
        {
            get { return _model.IsDisplay; }
            set { _model.IsDisplay = value; }
        }

        public string Journal
        {
            get { return _model.Journal; }
            set { _model.Journal = value; }
        }

        public int JournalIndex
        {
            get { return _model.JournalIndex; }
            set { _model.JournalIndex = value; }
        }

        public bool IsQualityVis
        {
            get { return _model.IsQualityVis; }
            set { _model.IsQualityVis = value; }
        }

        public TermainalRegistratorReader.QualityType QualityValueType
        {
            // Takes the top two bits of the 16-bit quality word, shifted down: 0xC005 >> 14 is 3,
            // masked with 3 it stays 3, giving the QualityType member with value 3.
            get { return (TermainalRegistratorReader.QualityType)((_model.QualityValue >> 14) & 0x0003); }
        }

        public ushort QualityValue
        {
            get { return _model.QualityValue; }
            set { _model.QualityValue = value; }
        }

        public bool RegistratorEvent_DisplayQualityBits
        {
            get { return _model.RegistratorEvent_DisplayQualityBits; }
        }

        public bool RegistratorEvent_DisplayQualityBitsValues
        {
            get { return _model.RegistratorEvent_DisplayQualityBitsValues; }
        }

        public string ValueString
        {
            get
            {
                // Only these four states are handled; any other EventState value throws
                // ArgumentOutOfRangeException, so a binding to ValueString fails for it.
                switch (State)
                {
                    case TermainalRegistratorReader.EventState.Intermediate:
                        return Resources.RegistratorState_Intermediate;
                    case TermainalRegistratorReader.EventState.Off:
                        return Resources.RegistratorState_Off;
                    case TermainalRegistratorReader.EventState.On:
                        return Resources.RegistratorState_On;
                    case TermainalRegistratorReader.EventState.Bad:
                        return Resources.RegistratorState_Bad;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public string Quality
        {
            get
            {
                // Only groups 7 and 15 carry quality text, and only while at least one display
                // flag is on; every other case falls through to an empty string.
                if ((GroupIndex == 15 || GroupIndex == 7) &&
                    (RegistratorEvent_DisplayQualityBits || RegistratorEvent_DisplayQualityBitsValues))
                {
                    // Group 7 shows the QualityType name taken from the top two bits, plus TestStr
                    // when bit 0x10 is set; for QualityValue 0x4010 that is the name of member 1
                    // followed by ", TEST".
                    if (RegistratorEvent_DisplayQualityBitsValues && GroupIndex == 7)
                        return $"{Enum.GetName(typeof(TermainalRegistratorReader.QualityType), QualityValueType)}{((QualityValue & FlatTest) != 0 ? TestStr : string.Empty)}";
                    // Group 15 shows bits 3 to 15 as zero-padded binary, for example 0x0028 >> 3
                    // is 5, printed as 0000000000101. Values from 0xFFF8 up, whose shifted value
                    // would be all ones (0x1FFF), skip this branch and return an empty string.
                    if (RegistratorEvent_DisplayQualityBits && GroupIndex == 15 && QualityValue < 0xfff8)
                        return Convert.ToString((QualityValue >> 3), 2).PadLeft(LeftPadQuality, '0');
                }
                return string.Empty;
           }
        }

        /// <summary>
        /// Builds a fresh model from the arguments, storing both display flags on it for Quality;
        /// isDisplay defaults to true and the journal fields default to index 0 and an empty name.
        /// </summary>
        public RegEventViewModel(int index, int bitIndex, string name, uint value, TermainalRegistratorReader.SliceType sliceType, TermainalRegistratorReader.EventState state, DateTime time, int groupIndex, string group, bool registratorEventDisplayQualityBits, bool registratorEventDisplayQualityBitsValues, bool isDisplay = true, int journalIndex = 0, string journal = "")
        {
            _registratorEventDisplayQualityBits = registratorEventDisplayQualityBits;
            _model = new RegEventModel
            {
                Index = index,
                BitIndex = bitIndex,
                Name = name,
                Value = value,
                SliceType = sliceType,
                State = state,
                Time = time,
                GroupIndex = groupIndex,
                Group = @group,
                IsDisplay = isDisplay,
                Journal = journal,
                JournalIndex = journalIndex,
                RegistratorEvent_DisplayQualityBits = registratorEventDisplayQualityBits,
                RegistratorEvent_DisplayQualityBitsValues = registratorEventDisplayQualityBitsValues
            };
        }

        /// <summary>
        /// Uses the given model as the backing store, so all data and both display flags come from
        /// it as they are.
        /// </summary>
        public RegEventViewModel(RegEventModel model)
        {
            _model = model;
        }

        /// <summary>
        /// The values flag comes first here and the bits flag second, the reverse of the
        /// constructor. Quality is notified too because its text depends on both flags; without
        /// that the grid would keep showing the old quality text.
        /// </summary>
        public void UpdateProperty(bool registratorEvent_DisplayQualityBitsValues, bool registratorEvent_DisplayQualityBits)
        {
            _model.RegistratorEvent_DisplayQualityBitsValues = registratorEvent_DisplayQualityBitsValues;
            _model.RegistratorEvent_DisplayQualityBits = registratorEvent_DisplayQualityBits;

            OnPropertyChanged("RegistratorEvent_DisplayQualityBitsValues");
            OnPropertyChanged("RegistratorEvent_DisplayQualityBits");
            OnPropertyChanged("Quality");
        }

    }
}
