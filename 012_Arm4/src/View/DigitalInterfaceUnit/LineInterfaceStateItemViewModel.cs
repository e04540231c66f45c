/*
 * Formats one numeric field of a line-interface state block for display. The constructor fixes
 * where the field sits, how its bytes become a double and which format to apply. Each UpdateValue
 * call reads the block, renders the text and raises the change notice for Value.
 */
using System;
using System.Globalization;
using Melrevio.Common;
using Telerik.Windows.Controls;
using Cfg.Properties;

namespace Arm4.View.DigitalInterfaceUnit
{
    internal class LineInterfaceStateItemViewModel : ViewModelBase
    {
        private readonly int _startIndex;
        private readonly Func<byte[], int, double> _convertFunc;
        private readonly string _stringFormat;

        public const string DisabledFormat = "Disabled";
        public const string EmptyFormat = "";

        public string Name { get; }
        public string Value { get; private set; }
        public string LineInterface { get; }
        public int LineInterfaceIndex { get; }

        public LineInterfaceStateItemViewModel(string name, int startIndex, Func<byte[], int, double> convertFunc, int lineInterface, string stringFormat = null)
        {
            Name = name;
            _startIndex = startIndex;
            _convertFunc = convertFunc;
            _stringFormat = stringFormat;
            // The label numbers interfaces from one, so index 0 appears as 1.
            LineInterface = string.Format(CultureInfo.CurrentCulture, Resources.LineInterface, lineInterface + 1);
            LineInterfaceIndex = lineInterface;
        }

        public void UpdateValue(Arm4.Model.MemoryBlock memoryBlock)
        {
            // A block too short to reach the start offset yields 0 instead of calling the
            // converter.
            double val = memoryBlock.Data.Length > _startIndex ? _convertFunc(memoryBlock.Data, _startIndex) : 0d;

            switch (_stringFormat)
            {
                case "N0":
                    Value = val.ToString(_stringFormat);
                    break;
                case "E":
                {
                    if (val > 0)
                    {
                        // For 12345 the order is 4 and the mantissa 1.2345, giving "1.235 × 10^4".
                        // Zero and negative values skip the logarithm and show "0".
                        int order = (int)Math.Floor(Math.Log10(Math.Abs(val)));
                        double mantis = val / Math.Pow(10, order);
                        Value = $"{mantis:F3} × 10^{order}";
                    }
                    else
                        Value = "0";
                    break;
                }
                case DisabledFormat:
                    Value = Melrevio.Common.Properties.Resources.LineInterfaceDisable;
                    break;
                case EmptyFormat:
                    Value = string.Empty;
                    break;
                default:
                    Value = val.ToString(_stringFormat);
                    break;
            }

            // Value's setter is private and raises nothing itself, so bindings refresh only
            // through this call.
            OnPropertyChanged("Value");
        }
    }
}
