/*
 * Lets the user pick a network interface, scan it for terminals and choose one or several of them.
 * Picking an interface, including the one selected automatically on load, or pressing refresh
 * clears the list and runs a scan under a progress window. The new results go into Terminals,
 * skipping IPs already listed or already added. Each result is wrapped in TermSearchInfoViewmodel,
 * which adds a tick flag and a name decoded with a selectable fallback code page. The dialog
 * closes with true only when a terminal is ticked or selected, depending on the mode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Controls;
using Arm4.Model;
using Cfg;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    public class TermSearchInfoViewmodel : ViewModelBase
    {
        bool _isSelect;
        public TermSearchInfo TermSearchInfo { get; }
        public string IP => TermSearchInfo.IP.ToString();

        public int AddrModbus => TermSearchInfo.AddrModbus;
        public string Name => TermSearchInfo.Name;

        public int Port => TermSearchInfo.Port;

        /// <summary>
        /// Member values are the code page numbers passed to Encoding.GetEncoding. Auto is not a
        /// code page and is handled on its own.
        /// </summary>
        public enum AlternativeEncoding
        {
            CP1251 = 1251,
            CP866 = 866,
            Auto = -1
        }

        /// <summary>
        /// The raw name is decoded as strict UTF-8, which throws on invalid byte sequences. The
        /// catch then falls back to the code page in AltEncoding. In Auto, both 1251 and 866 are
        /// tried and the result with more letters and digits wins; ties go to 1251.
        /// </summary>
        public string NameDecodedFromRaw
        {
            get
            {
                var strictEncoding = new System.Text.UTF8Encoding(false, true);
                var raw = TermSearchInfo.NameRaw;
                var utf8 = string.Empty;
                try
                {
                    utf8 = strictEncoding.GetString(raw);
                }
                catch
                {
                    if (AltEncoding == AlternativeEncoding.Auto)
                    {
                        var strCp1251 = System.Text.Encoding.GetEncoding((int)AlternativeEncoding.CP1251).GetString(raw);
                        var strCp866 = System.Text.Encoding.GetEncoding((int)AlternativeEncoding.CP866).GetString(raw);
                        utf8 = strCp1251.Count(char.IsLetterOrDigit) >= strCp866.Count(char.IsLetterOrDigit)
                            ? strCp1251
                            : strCp866;
                    }
                    else
                        utf8 = System.Text.Encoding.GetEncoding((int)AltEncoding).GetString(raw);
                }

                return utf8;
            }
        }

        public bool IsSelect
        {
            get { return _isSelect; }
            set
            {
                _isSelect = value;
                OnPropertyChanged("IsSelect");
            }
        }

        private AlternativeEncoding _altEncoding = AlternativeEncoding.Auto;
        /// <summary>
        /// Setting the same value does nothing. A real change also announces NameDecodedFromRaw,
        /// because that value is computed from AltEncoding on every read.
        /// </summary>
        public AlternativeEncoding AltEncoding
        {
            get => _altEncoding;
            set
            {
                if (AltEncoding == value)
                    return;
                _altEncoding = value;
                OnPropertyChanged("AltEncoding");
                OnPropertyChanged("NameDecodedFromRaw");
            }
        }

        /// <summary>
        /// Lists every enum value, including Auto, as a choice.
        /// </summary>
        public IEnumerable<AlternativeEncoding> AllEncodings
        {
            get { return Enum.GetValues(typeof(AlternativeEncoding)).Cast<AlternativeEncoding>(); }
        }

        public TermSearchInfoViewmodel(Cfg.TermSearchInfo termSearchInfo)
        {
            TermSearchInfo = termSearchInfo;
        }
    }

    /// <summary>
    /// Окно поиска подключения
    /// </summary>
    public partial class SearchDialog
    {
        public ObservableCollection<TermSearchInfoViewmodel> Terminals { get; } = new ObservableCollection<TermSearchInfoViewmodel>();

        /// <summary>
        /// _multiAddingMode switches between ticking several terminals and picking a single row.
        /// _addedTerm lists terminals to hide from scan results and is never null after
        /// construction.
        /// </summary>
        private bool _multiAddingMode;
        private List<TermDescription> _addedTerm;

        public SearchDialog(bool multiAddingMode = false, List<TermDescription> addedTerminals = null)
        {
            InitializeComponent();
            Width *= BaseUserSettings.Instance.MainScale;
            Height *= BaseUserSettings.Instance.MainScale;
            RefreshImage.Source = Utility.CreateResourceBitmapImage("refresh-24.png");
            Icon = Utility.CreateResourceBitmapImage("app.ico");
            btnConnect.IsEnabled = false;
            _multiAddingMode = multiAddingMode;
            TermList.ItemsSource = Terminals;
            SelectColumn.IsVisible = multiAddingMode;
            _addedTerm = addedTerminals ?? new List<TermDescription>();
            // In multi-adding mode the button becomes Add and is enabled from the start, because
            // the choice is made by ticks rather than by row selection.
            if (multiAddingMode)
            {
                ClipboardRadGridViewSettings.Attach(TermList);
                btnConnect.Content = Cfg.Properties.Resources.Add;
                btnConnect.IsEnabled = true;
            }
        }

        private void RadWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Errors while listing interfaces are logged instead of thrown.
            var inter = TerminalIPScaner.GetNetworkInterfaces((msg, ex) =>
            {
                Logging.Error(msg, ex);
            });
            InterfacesComboBox.ItemsSource = inter;

            // Selecting the first interface raises SelectionChanged, which starts the first scan.
            if (inter.Any())
                InterfacesComboBox.SelectedItem = inter.First();
        }

        private void ConnectClick(object sender, RoutedEventArgs e)
        {
            if (_multiAddingMode)
            {
                // Multi-adding needs at least one ticked terminal; single mode needs a selected
                // row. Otherwise the dialog stays open.
                if (!Terminals.Any(t => t.IsSelect))
                {
                    Message.Info(Cfg.Properties.Resources.YouMustSelectOneTerminal, this);
                    return;
                }
            }
            else
            {
                var select = TermList.SelectedItem as TermSearchInfoViewmodel;
                if (select == null) return;
            }
            DialogResult = true;
            Close();
        }

        private void TermList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left) return;
            if (_multiAddingMode) return;
            // Double-click confirms a row only in single mode. ConnectClick does not read its
            // arguments, so nulls are passed.
            ConnectClick(null, null);
        }

        private void InterfacesComboBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateInterface();
        }

        private void RefreshClick(object sender, RoutedEventArgs e)
        {
            UpdateInterface();
        }

        private void UpdateInterface()
        {
            // The list is cleared before the null check, so having no interface selected leaves it
            // empty.
            Terminals.Clear();
            if (InterfacesComboBox.SelectedValue == null)
                return;

            // The scanner is disposed once its results have been copied into Terminals.
            using (var scan = new TerminalIPScaner(InterfacesComboBox.SelectedValue as NetworkInterface,
                (msg, e) => Logging.Error(msg, e)))
            {
                ProgressView.Execute("Идёт поиск терминалов",
                                     scan.Search, true, false, this);

                foreach (var ip in scan.FindedTerminalIPs)
                {
                    // Duplicates are matched by IP text. A found IP is skipped if a listed
                    // terminal already has it or if it equals the Address of an already added
                    // terminal.
                    if (!Terminals.Select(x => x.IP).ToList().Contains(ip.IP.ToString())
                        && !_addedTerm.Select(x => x.Address).ToList().Contains(ip.IP.ToString()))
                        Terminals.Add(new TermSearchInfoViewmodel(ip));
                }
            }
        }

        private void TermList_SelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e)
        {
            // Multi mode keeps the button enabled regardless of selection; single mode needs a
            // row.
            btnConnect.IsEnabled = _multiAddingMode || TermList.SelectedItem != null;
        }
    }
}
