/*
 * Displays memory ranges of a connected device as formatted text pieces and flags pieces whose
 * content changed. Each MemBlockViewModel holds one range. UpdateValue reads the range through the
 * connection, checks the byte count and formats it with one of three parsers chosen by Mode. It
 * then passes the list through CheckChanged, so entries that differ from FixedValue carry a true
 * flag until ResetBoldString clears them. The MemoryMapView code-behind forwards button clicks to
 * the MemoryMapViewModel in DataContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    class MemBlockViewModel : Telerik.Windows.Controls.ViewModelBase
    {
        public uint Address { get; set; }
        public ushort Size { get; set; }
        public MemMapMode Mode { get; set; }

        /// <summary>
        /// The bool in each pair is the change flag. FixedValue is the reference list that
        /// CheckChanged compares against; CheckChanged only replaces it when it is already
        /// non-null.
        /// </summary>
        public List<KeyValuePair<string, bool>> Value { get; set; }
        public List<KeyValuePair<string, bool>> FixedValue { get; set; }

        public MemBlockViewModel()
        { }

        public MemBlockViewModel(MemoryItem item)
        {
            Address = item.Address;
            Size = item.Size;
            Mode = item.Mode;
        }

        public void UpdateValue(TermConnection connection)
        {
            // Lengths count 16-bit words, and Word32 doubles Size. For example, Size 4 in Word32
            // requests 8 words, and the check below expects 16 bytes.
            var wordSize = (ushort)(Size * (Mode == MemMapMode.Word32 ? 2 : 1));
            var bytes = connection.Client.ReadMemoryLongAddr(Address, (int)wordSize, 1);

            // A null result or a wrong length replaces the whole display with a single unflagged
            // read-error entry, and change tracking is skipped.
            if (bytes?.Length != (wordSize << 1))
            {
                Value = new List<KeyValuePair<string, bool>> { new KeyValuePair<string, bool>(Cfg.Properties.Resources.ReadError, false) };
                OnPropertyChanged("Value");
                return;
            }

            switch (Mode)
            {
                case MemMapMode.Word16:
                case MemMapMode.Word32:
                    Value = CheckChanged(WordParser(bytes));
                    break;
                case MemMapMode.Float:
                case MemMapMode.InvFloat:
                    // Float modes pass the buffer through TermConnection.SwapBytes before parsing.
                    // InvFloat additionally reverses each 4-byte group inside FloatParser.
                    TermConnection.SwapBytes(bytes);
                    Value = CheckChanged(FloatParser(bytes));
                    break;
                case MemMapMode.Word16Bin:
                    Value = CheckChanged(WordParserBin(bytes));
                    break;
            }
            // A mode not listed in the switch keeps the previous Value, but the change notice is
            // still raised.
            OnPropertyChanged("Value");
            
        }

        /// <summary>
        /// Flags are sticky. An entry is flagged when its text differs from FixedValue at the same
        /// index, or when it was flagged before; both lists then get the new text with a true flag.
        /// Example: FixedValue has "0102" at index 2 and the new read gives "0103". Index 2 is
        /// flagged and stays flagged on later reads, even if the text returns to "0102".
        /// </summary>
        private List<KeyValuePair<string, bool>> CheckChanged(List<KeyValuePair<string, bool>> value)
        {
            // When the layout changes length, the new list itself becomes the reference. Its keys
            // then match themselves, so nothing is flagged in this pass.
            if (FixedValue != null && FixedValue.Count != value.Count)
                FixedValue = value;

            // Comparison needs the new list to have as many entries as the current Value. The
            // first read, when Value is null, is therefore shown without flags.
            if (FixedValue != null && value.Count == Value?.Count)
            {
                for (int i = 0; i < value.Count; i++)
                    if (value[i].Key != FixedValue[i].Key || FixedValue[i].Value)
                    {
                        value[i] = new KeyValuePair<string, bool>(value[i].Key, true);
                        FixedValue[i] = new KeyValuePair<string, bool>(value[i].Key, true);
                    }
            }
            else
            {
                // Without a reference list, any incoming flags are cleared.
                if (FixedValue == null && value.Any(x => x.Value))
                {
                    for (int i = 0; i < value.Count; i++)
                        value[i] = new KeyValuePair<string, bool>(value[i].Key, false);
                }
            }

            return value;
        }

        private List<KeyValuePair<string, bool>> WordParser(byte[] bytes)
        {
            var result = new List<KeyValuePair<string, bool>>();
            // Each row covers 32 bytes, which is 16 words, so the row label advances the address
            // by 16. The row count comes from PageViewModelBase.WordsCount.
            for (var j = 0; j < PageViewModelBase.WordsCount(bytes.Length, 32); j++)
            {
                var str = new System.Text.StringBuilder(); //Строка с добавочными пробелами
                result.Add(new KeyValuePair<string, bool>((Address + (j << 4)).ToString("X8") + ":", false));
                for (var i = 0; i < 32; i++)
                {
                    var index = (j << 5) + i;
                    // The last row may be partial; the loop stops at the end of the buffer.
                    if (index >= bytes.Length) break;

                    // When Mode's underlying value is 0, two spaces go before every 2 bytes,
                    // otherwise before every 4 bytes. Splitting on single spaces gives one token
                    // per group plus empty tokens: "  0102  0304" becomes "", "", "0102", "",
                    // "0304".
                    str.Append(i % ((int)Mode == 0 ? 2 : 4) == 0 ? "  " : ""); //Доп. пробелы

                    str.Append(bytes[index].ToString("X2")); //Байт
                }
                var split = str.ToString().Split(' ');
                result.AddRange(split.Select(s => new KeyValuePair<string, bool>(s, false)));
                result.Add(new KeyValuePair<string, bool>(Environment.NewLine, false));
            }

            return result;
        }

        private List<KeyValuePair<string, bool>> WordParserBin(byte[] bytes)
        {
            var result = new List<KeyValuePair<string, bool>>();
            // Rows of 8 bytes (4 words) advance the label by 4. Each byte becomes an 8-digit
            // binary string, for example 5 becomes 00000101, with two spaces before every
            // even-indexed byte.
            for (var j = 0; j < PageViewModelBase.WordsCount(bytes.Length, 8); j++)
            {
                result.Add(new KeyValuePair<string, bool>((Address + (j << 2)).ToString("X8") + ":", false));
                for (var i = 0; i < 8; i++)
                {
                    var index = (j << 3) + i;
                    if (index >= bytes.Length) break;

                    result.Add(new KeyValuePair<string, bool>(
                                (i % 2 == 0 ? "  " : string.Empty) + //Доп. пробел
                                Convert.ToString(bytes[index], 2).PadLeft(8, '0'), false)); //Байт
                }
                result.Add(new KeyValuePair<string, bool>(Environment.NewLine, false));
            }
            return result;
        }

        private List<KeyValuePair<string, bool>> FloatParser(byte[] bytes)
        {
            // Rows of 16 bytes hold four 4-byte floats and advance the label by 8 words.
            var wordCount = PageViewModelBase.WordsCount(bytes.Length, 16);
            var result = new List<KeyValuePair<string, bool>>();
            for (var j = 0; j < wordCount; j++)
            {
                result.Add(new KeyValuePair<string, bool>((Address + (j << 3)).ToString("X8") + ":", false));
                for (var i = 0; i < 4; i++)
                {
                    var index = (j << 4) + (i << 2);
                    // A trailing group shorter than 4 bytes is dropped.
                    if (index + 3 >= bytes.Length) break;
                    var arr = bytes.Skip(index).Take(4).ToArray();
                    if (Mode == MemMapMode.InvFloat)
                        arr = Enumerable.Reverse(arr).ToArray();
                    var data = BitConverter.ToSingle(arr, 0);
                    // Each number is right-aligned in 16 characters so the columns line up.
                    result.Add(new KeyValuePair<string, bool>(data.ToString("G").PadLeft(16), false)); //Float
                }
                result.Add(new KeyValuePair<string, bool>(Environment.NewLine, false));
            }

            return result;
        }

        public bool Intersect(MemBlockViewModel block)
        {
            // Ranges are half-open. A block at 0x100 of size 0x10 overlaps one starting at 0x10F
            // but not one at 0x110. Size is used as stored, without the Word32 doubling.
            return block.Address < Address + Size && block.Address + block.Size > Address;
        }

        public void ResetBoldString()
        {
            // Value must already be set. Every entry keeps its text and loses its flag.
            for (int i = 0; i < Value.Count; i++)
                Value[i] = new KeyValuePair<string, bool>(Value[i].Key, false);
            OnPropertyChanged("Value");
        }
    }

    /// <summary>
    /// Логика взаимодействия для MemoryMapView.xaml
    /// </summary>
    public partial class MemoryMapView
    {
        /// <summary>
        /// The cast throws if DataContext is not a MemoryMapViewModel.
        /// </summary>
        private MemoryMapViewModel ViewModel => (MemoryMapViewModel)DataContext;

        public MemoryMapView()
        {            
            InitializeComponent();
        }

        private void UpdateClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Set();
        }

        private void AddClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Add();
        }

        /// <summary>
        /// Focusing a text box inside a list row selects that row, so the selection follows the
        /// block being edited.
        /// </summary>
        private void TextBox_GotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            ((Telerik.Windows.Controls.RadListBoxItem)((TextBox)sender).GetVisualParent<Telerik.Windows.Controls.RadListBoxItem>()).IsSelected = true;
        }

        /// <summary>
        /// Removes the block bound to the clicked button's row and saves the settings at once.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var viewModel = (MemBlockViewModel)((FrameworkElement)((Button)sender).GetVisualParent<Telerik.Windows.Controls.RadListBoxItem>()).DataContext;
            ViewModel.Blocks.Remove(viewModel);
            ViewModel.SaveSettings();
        }
    }
}
