/*
 * Holds one SFP module measurement for one line interface and turns raw memory bytes into display
 * text. The owning page builds each item with a byte offset and a converter, then calls
 * UpdateValue on every timer tick. The item reads its own offset, formats the result by its format
 * key and raises a change for Value.
 */
using Arm4.Model;
using System;
using System.Globalization;
using Telerik.Windows.Controls;

namespace Arm4.View.DigitalInterfaceUnit
{
    class LineInterfaceSfpModuleStateItemViewModel : ViewModelBase
    {
        private readonly int _startIndex;
        private readonly Func<byte[], int, double> _convertFunc;
        private readonly string _stringFormat;
        /// <summary>
        /// With this format key the item shows ReasonDisabled instead of a number, while an empty
        /// key shows nothing.
        /// </summary>
        public const string DisabledFormat = "Disabled";
        public const string EmptyFormat = "";
        public string Name { get; }
        public string Unit { get; }
        public string Value { get; private set; }
        public string LineInterface { get; }
        public int LineInterfaceIndex { get; }
        public string ReasonDisabled { get; }

        public LineInterfaceSfpModuleStateItemViewModel(string name,
                                                        string unit,
                                                        int startIndex,
                                                        Func<byte[], int, double> convertFunc,
                                                        int lineInterface,
                                                        string stringFormat = null,
                                                        string reason = null)
        {
            Name = name;
            Unit = unit;
            _startIndex = startIndex;
            _convertFunc = convertFunc;
            _stringFormat = stringFormat;
            // The displayed interface number is one-based, so index 0 is formatted into the label
            // as 1.
            LineInterface = string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.LineInterface, lineInterface + 1);
            LineInterfaceIndex = lineInterface;
            ReasonDisabled = reason;
        }

        public void UpdateValue(MemoryBlock memoryBlock)
        {
            // Only the start offset is compared with the buffer length; when the block is shorter,
            // the value falls back to 0.
            double value = memoryBlock.Data.Length > _startIndex ? _convertFunc.Invoke(memoryBlock.Data, _startIndex) : 0;
            switch (_stringFormat)
            {
                case "N1":
                case "N2":
                    Value = value.ToString(_stringFormat);
                    break;
                case DisabledFormat:
                    Value = ReasonDisabled;
                    break;
                case EmptyFormat:
                    Value = string.Empty;
                    break;
                // A null format also lands here, because null matches no case, and ToString(null)
                // gives the general numeric format.
                default:
                    Value = value.ToString(_stringFormat);
                    break;
            }
            OnPropertyChanged("Value");
        }
    }
}
