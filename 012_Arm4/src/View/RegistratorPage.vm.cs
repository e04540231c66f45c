/*
 * Backs a page that shows events read from a terminal's registrator file, both as a paged table
 * and as a time diagram of signals. OnUpdate downloads the register file, and any journal files,
 * when online. It then parses the file, builds the group, journal, signal and event lists and
 * calls FilterUpdate. FilterUpdate is the single place where the text, date-range, group,
 * display-only and journal filters are applied: it yields FilterEvents, the page shown in the
 * table, and, while the diagram is visible, a redraw through UpdateDiagram. The diagram's pixel
 * width comes from the date range times the chosen ScaleItem, and Marker is an x position in those
 * pixels that maps back to a time and to per-signal values.
 */
using TermainalRegistratorReader = Melrevio.Registrator.TermainalRegistratorReader;
using Arm4.Utilites;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Collections;
using System.Windows.Controls;
using Melrevio.Common;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.Registrator;
using Melrevio.Registrator.TermainalRegistratorReader;
using System.Linq;
using Arm4.Model;
using Syrotec.AltFXtension;
using Telerik.Windows.Controls;
using Cfg.Properties;
using System.Windows.Documents;

namespace Arm4.View
{
    internal class RegistratorPageViewModel : PageViewModelBase
    {
        /// <summary>
        /// Page size: the table starts with this many filtered events, and AddNextEvents grows it
        /// by the same step.
        /// </summary>
        private const int Next100 = 100;
        private List<RegEventViewModel> _displayedFilterEvents = new List<RegEventViewModel>();
        private bool _firstUpdateFlag;
        private bool _relTimeColumnVisible;
        private string _timeMeasurementFormat = "dd.MM.yyyy - HH:mm:ss.fff";
        private double _marker;
        private DateTime _dateStart;
        private DateTime _dateEnd;
        /// <summary>
        /// FilterUpdate drops events stamped exactly with this time.
        /// </summary>
        private DateTime _defaultDataTime = DateTime.Parse("01.01.2000 0:00:00");

        private string _filterText;
        private bool _enableButtonNext100;

        /// <summary>
        /// Display mode shared by the three radio-style properties below: 1 is table only, 2 is
        /// diagram only and 3 is both. FilterUpdate redraws the diagram for any value above 1.
        /// </summary>
        public byte Visibility = 1;
        public bool IsVisibleTableChecked
        {
            get => Visibility == 1;
            // Any assignment selects mode 1, whatever value arrives. The getter then reports true
            // only for the current mode, so the three properties behave as one three-way choice.
            set
            {
                Visibility = 1;
                VisibilityChanged();
            }
        }
        public bool IsVisibleDiagramChecked
        {
            get => Visibility == 2;
            set
            {
                Visibility = 2;
                VisibilityChanged();
                // Switching to a mode that includes the diagram rebuilds it at once, because
                // FilterUpdate only redraws while the diagram is already visible.
                UpdateDiagram();
            }
        }
        public bool IsAllVisibleChecked
        {
            get => Visibility == 3;
            set
            {
                Visibility = 3;
                VisibilityChanged();
                UpdateDiagram();
            }
        }

        public bool RelTimeColumnVisible
        {
            get => _relTimeColumnVisible;
            set
            {
                _relTimeColumnVisible = value; OnPropertyChanged(() => RelTimeColumnVisible);
            }
        }

        public Visibility IsWine
        {
            // Hidden, which keeps its layout space, when Common.IsWineSystem reports true.
            get => Common.IsWineSystem ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Makes the given event the zero point: every loaded event, filtered out or not, gets its
        /// offset from it. With the origin at 10:00:05, an event at 10:00:07 gets +2 s and one at
        /// 10:00:01 gets -4 s. OnUpdate hides the column again because a reload replaces the
        /// events.
        /// </summary>
        public void SetTimeOriginClick(RegEventViewModel item)
        {
            foreach (var eventViewModel in Events)
            {
                eventViewModel.RelTimeTS = eventViewModel.Time - item.Time;
            }
            RelTimeColumnVisible = true;
        }

        /// <summary>
        /// Events passing the current filters, in reverse of load order; each FilterUpdate rebuilds
        /// it.
        /// </summary>
        public List<RegEventViewModel> FilterEvents { get; private set; } = new List<RegEventViewModel>();

        /// <summary>
        /// All events from the last successful load, with duplicates and unconfigured bits left
        /// out.
        /// </summary>
        public List<RegEventViewModel> Events { get; private set; }

        /// <summary>
        /// The part of FilterEvents the table shows: its first TakeDisplayedEventsCount items.
        /// </summary>
        public List<RegEventViewModel> DisplayedFilterEvents
        {
            get => _displayedFilterEvents;
            private set
            {
                _displayedFilterEvents = value;

                // The button state and the count text derive from this list and the take count, so
                // they are refreshed with it.
                OnPropertyChanged("DisplayedFilterEvents");
                OnPropertyChanged("EnableButtonNext100");
                OnPropertyChanged("NumEvents");
            }
        }
        public List<RegSignalViewModel> Signals { get; private set; }

        public List<RegSignalViewModel> SignalsAll { get; private set; } = new List<RegSignalViewModel>();

        public List<RegCatViewModel> Groups { get; private set; }

        public List<RegJournalSettingsViewModel> RegJournals { get; private set; }

        public RegEventViewModel CurrentDisplayedEvent { get; set; }
        public bool ScrollChangedProperty { get; set; }

        public DateTime DateStart
        {
            get => _dateStart;
            set
            {
                // Keeps start strictly before end: with end at 12:00:00, asking for 12:30:00
                // stores 11:59:59. Every change reruns the filter.
                _dateStart = value < _dateEnd ? value : _dateEnd.AddSeconds(-1);
                OnPropertyChanged(() => DateStart);
                FilterUpdate();
            }
        }

        public DateTime DateEnd
        {
            get => _dateEnd;
            set
            {
                // Mirror of DateStart: a value not after start becomes start plus one second.
                _dateEnd = value > _dateStart ? value : _dateStart.AddSeconds(1);
                OnPropertyChanged(() => DateEnd);
                FilterUpdate();
            }
        }

        private bool _measureTimeInMicroSeconds;
        public bool MeasureTimeInMicroSeconds
        {
            get => _measureTimeInMicroSeconds;
            set
            {
                _measureTimeInMicroSeconds = value;
                // Only the fraction digits differ, three for milliseconds and six for
                // microseconds. FilterUpdate raises the change notifications for this property and
                // for the format.
                _timeMeasurementFormat = _measureTimeInMicroSeconds ? "dd.MM.yyyy - HH:mm:ss.ffffff" : "dd.MM.yyyy - HH:mm:ss.fff";
                FilterUpdate();
            }
        }

        public string TimeMeasurementFormat
        {
            get => _timeMeasurementFormat;
            set
            {
                _timeMeasurementFormat = value;
                FilterUpdate();
            }
        }

        public bool EnableButtonNext100
        {
            // True while the filtered list holds more events than are taken, e.g. 100 taken of 250
            // filtered.
            get => TakeDisplayedEventsCount < FilterEvents.Count;
        }

        /// <summary>
        /// Uppercase F drops trailing zero fraction digits, so 12:00:00.500 prints as 12:00:00.5.
        /// The period and marker texts use this format.
        /// </summary>
        public const string TimeFormat = "dd.MM.yyyy HH:mm:ss.FFF";
        /// <summary>
        /// How many filtered events the table takes. It is reset to Next100 on each load and raised
        /// by the paging commands.
        /// </summary>
        public int TakeDisplayedEventsCount;

        private bool _registratorEventDisplayQualityBitsValues;
        private bool _registratorEventDisplayQualityBits;

        /// <summary>
        /// This flag and RegistratorEvent_DisplayQualityBitsValues are exclusive: turning one on
        /// clears the other. Both getters also return false while IsGooseDisplayQualityEnabled is
        /// off. The gated pair, not the stored fields, is pushed to the events picked by the
        /// group-index test.
        /// </summary>
        public bool RegistratorEvent_DisplayQualityBits
        {
            get => _registratorEventDisplayQualityBits && IsGooseDisplayQualityEnabled;
            set
            {
                _registratorEventDisplayQualityBits = value;
                if (value == true) _registratorEventDisplayQualityBitsValues = false;
                // Both notifications are raised because setting one flag can clear the other.
                OnPropertyChanged("RegistratorEvent_DisplayQualityBits");
                OnPropertyChanged("RegistratorEvent_DisplayQualityBitsValues");
                Events.Where(x => x.GroupIndex.In(15, 7)).Each(x => x.UpdateProperty(RegistratorEvent_DisplayQualityBits, RegistratorEvent_DisplayQualityBitsValues));
            }
        }

        public bool RegistratorEvent_DisplayQualityBitsValues
        {
            get => _registratorEventDisplayQualityBitsValues && IsGooseDisplayQualityEnabled;
            set
            {
                _registratorEventDisplayQualityBitsValues = value;
                if (value == true) _registratorEventDisplayQualityBits = false;
                OnPropertyChanged("RegistratorEvent_DisplayQualityBits");
                OnPropertyChanged("RegistratorEvent_DisplayQualityBitsValues");
                Events.Where(x => x.GroupIndex.In(15, 7)).Each(x => x.UpdateProperty(RegistratorEvent_DisplayQualityBits, RegistratorEvent_DisplayQualityBitsValues));
            }
        }

        public bool isVisDisplQuality
        {
            get => MainViewModel.Instance.T200.Config.IsRegEventDisplayBits();
        }

        private bool _isGooseDisplayQualityEnabled = false;

        public bool IsGooseDisplayQualityEnabled
        {
            get => _isGooseDisplayQualityEnabled;
            set
            {
                _isGooseDisplayQualityEnabled = value;
                // Disabling clears both stored flags, so enabling again starts with both off
                // rather than restoring the earlier choice. Both getters depend on this flag,
                // hence their notifications.
                if (!value) _registratorEventDisplayQualityBitsValues = _registratorEventDisplayQualityBits = false;
                OnPropertyChanged("RegistratorEvent_DisplayQualityBits");
                OnPropertyChanged("RegistratorEvent_DisplayQualityBitsValues");
                OnPropertyChanged("IsGooseDisplayQualityEnabled");
            }
        }

        public List<Stride> Strides { get; private set; }

        public IEnumerable StrideLines
        {
            // One line per stride boundary, with none after the last stride: n strides give n - 1
            // lines. An empty list gives none, since Take with a non-positive count yields
            // nothing.
            get => Strides.Take(Strides.Count - 1);
        }
        /// <summary>
        /// Diagram width in pixels, set by UpdateStrides.
        /// </summary>
        public double Width { get; private set; }

        /// <summary>
        /// Current zoom. UpdateStrides and CanScale treat Value as pixels per minute of the period.
        /// </summary>
        public ScaleItem Scale { get; private set; }

        public List<ScaleItem> ScaleItems { get; }

        public DelegateCommand AddNextEventsCommand { get; set; }

        public DelegateCommand TakeAllEventsCommand { get; set; }

        public DelegateCommand TakeNEventsCommand { get; set; }

        public string PeriodString
        {
            get => string.Format(Resources.Period01, DateStart.ToString(TimeFormat), DateEnd.ToString(TimeFormat));
        }

        public string NumEvents
        {
            get => string.Format(Resources.NumEvents0, DisplayedFilterEvents.Count);
        }

        public string ScaleString
        {
            get
            {
                var t0 = new DateTime();
                // Time covered by one pixel: 60,000 ms divided by pixels per minute, so a Value of
                // 600 gives 100 ms.
                var t1 = t0.AddMilliseconds(60 * 1000 / Scale.Value);
                return string.Format(Resources.ScalePx0Sec, (t1 - t0));
            }
        }

        /// <summary>
        /// Horizontal marker position in diagram pixels. Setting it refreshes the marker text and
        /// recomputes each signal's value under the marker.
        /// </summary>
        public double Marker
        {
            get => _marker;
            set
            {
                _marker = value;
                OnPropertyChanged(() => Marker);
                OnPropertyChanged(() => MarkerTime);
                UpdateValues();
            }
        }

        public string MarkerTime
        {
            get => string.Format(Resources.Marker0, MarkerTimeValue.ToString(TimeFormat));
        }

        public DateTime MarkerTimeValue
        {
            get
            {
                // Linear map from pixels to time. A 24 h period (86,400,000 ms) drawn 14,400 px
                // wide, with the marker at 7,200, gives 43,200,000 ms, which is noon of the start
                // day. While Width is 0 the result is DateStart.
                var totalMs = (DateEnd - DateStart).TotalMilliseconds;
                var spanMs = Width > 0 ? Marker / Width * totalMs : 0;
                return DateStart.AddMilliseconds(spanMs);
            }
        }

        public string FilterText
        {
            get => _filterText;
            set
            {
                _filterText = value;
                FilterUpdate();
                OnPropertyChanged(() => FilterText);
            }
        }

        public bool? AllGroups
        {
            // Null before Groups exist, true when every group is checked, false when any group is
            // not.
            get => Groups?.All(g => g.Checked);
            set
            {
                // Each group is set without its own update, and the filter then runs once for the
                // whole batch.
                foreach (var g in Groups)
                    g.SetCheckedWithoutUpdate(value);
                FilterUpdate();
            }
        }
        public bool? AllJournals
        {
            get => RegJournals?.All(g => g.Checked);
            set
            {
                foreach (var g in RegJournals)
                    g.SetCheckedWithoutUpdate(value);
                FilterUpdate();
            }
        }

        public bool ShowJournals
        {
            // Journals are listed and filtered only when the config enables them and more than one
            // journal item is enabled. With a single enabled journal, none are shown.
            get => MainViewModel.Instance.T200.Config.IsRegJournalEnabled() && (MainViewModel.Instance.T200.Config.RegistratorParameters.JournalItems.Count(x => x.EnabledJournal) > 1);
        }

        public bool SignalDisplayOnly
        {
            get => MainViewModel.Instance.UserSettings.RegSignalDisplayOnly;
            set
            {
                MainViewModel.Instance.UserSettings.RegSignalDisplayOnly = value;
                OnPropertyChanged("SignalDisplayOnly");
                FilterUpdate();
            }
        }

        public RegistratorPageViewModel()
        {
            TakeDisplayedEventsCount = Next100;
            // The default period is the whole current day, from midnight to one tick before the
            // next midnight. The fields are assigned directly because the property setters run
            // FilterUpdate, which needs Events, and Events is not yet created here.
            _dateStart = DateTime.Now.Date;
            _dateEnd = DateTime.Now.Date.AddDays(1).AddTicks(-1);
            ScaleItems = ScaleItem.CreateList();
            // First throws unless the list contains an item with Checked set.
            Scale = ScaleItems.First(i => i.Checked);
            Events = new List<RegEventViewModel>();
            _enableButtonNext100 = true;

            AddNextEventsCommand = new DelegateCommand(AddNextEvents);
            TakeAllEventsCommand = new DelegateCommand(TakeAllEvents);

            // Set through the property so the button state and event count are notified from the
            // start.
            DisplayedFilterEvents = new List<RegEventViewModel>();

            TakeNEventsCommand = new DelegateCommand(TakeNEvents);
        }

        protected override void OnUpdate()
        {
            // Online, the register file and, when enabled, each journal file are loaded into the
            // connection's data path. The first failed load reports an error and ends the update,
            // leaving the old data in place. Offline, the stored offline file name is used
            // instead.
            var term = MainViewModel.T200Static;
            var regDstFileName = string.Empty;
            var listJornalsDstFileNames = new List<string>();
            if (!MainViewModel.Instance.IsOffline)
            {
                var td = term.Connection.Description;
                regDstFileName = td.GetDataPath(System.IO.Path.GetFileName(term.FullRegName));
                if (!ProgressView.LoadFile(MainViewModel.T200Static.Connection, term.FullRegName, regDstFileName, false, false))
                {
                    ErrorManager.ErrorUpdate(Resources.ErrorLoadingEventFile);
                    return;
                }

                if (term.Config.IsRegJournalEnabled())
                {
                    foreach (var regJournalFile in term.RegistarJournalsFiles)
                    {
                        var regJournalsDstFileName = td.GetDataPath(System.IO.Path.GetFileName(regJournalFile));
                        if (!ProgressView.LoadFile(MainViewModel.T200Static.Connection, regJournalFile, regJournalsDstFileName, false, false))
                        {
                            ErrorManager.ErrorUpdate($"{Resources.ErrorLoadingEventFile}: {regJournalFile}");
                            return;
                        }

                        listJornalsDstFileNames.Add(regJournalsDstFileName);
                    }
                }
            }
            else
                regDstFileName = term.RegOfflineFileName;

            // The reader is created from the local data path of the register file, falling back to
            // the offline file name when there is no connection. Load then parses the downloaded
            // or offline file with the terminal config.
            var termRegistrator = TermainalRegistratorReader.Registrator_3_0_x_x.CreateRegistrator(term.Connection?.Description.GetDataPath(System.IO.Path.GetFileName(term?.FullRegName ?? term.RegOfflineFileName)) ?? term.RegOfflineFileName);

            try
            {
                ProgressView.Execute(Resources.LoadingListEventsProgress,
                    () => { termRegistrator.Load(regDstFileName, term.Config);}, false, true);
            }
            catch (Exception ex)
            {
                // A parse error is shown and the exception is sent through SendServer. The update
                // ends before Events is replaced, so the previous list remains.
                Message.Error(Resources.ErrorparsingEventFile, ex);
                SendServer.Send(ex);
                return;
            }

            // Groups are built only once, so their check states survive reloads; ResetFilter
            // clears them to force a rebuild. A group's list position is the index events use to
            // find it.
            if (Groups == null)
                Groups = Cfg.TermRegGroups.GetGroups(term.Config.CzgVersion).Select((g, i) => new RegCatViewModel(this, g, i)).ToList();

            // Journal entries are kept one below the configured Index and are matched against each
            // slice's JournalIndex.
            if (ShowJournals)
            RegJournals = term.Config.RegistratorParameters.JournalItems.Where(j=>j.EnabledJournal).Select(g => new RegJournalSettingsViewModel(this, g.Name, g.Index-1)).ToList();
            OnPropertyChanged("RegJournals");
            OnPropertyChanged("ShowJournals");
            SignalsAll = new List<RegSignalViewModel>();
            Events = new List<RegEventViewModel>();
            // Stripe state for alternating row colors. It starts as if a previous row existed at
            // DateTime's default value.
            var prevTime = new DateTime();
            var prevAlt = true;
            // Builds one diagram signal per bit of every group, labeled with its 1-based number.
            // OnOff bits get a second entry: bit 2 named Q1 yields "3. Q1 (off)" and an indented
            // "Q1 (on)", and events of that bit are later added to both.
            for (var gi = 0; gi < termRegistrator.Groups.Count; gi++)
            {
                var group = termRegistrator.Groups[gi];
                for (var bitIndex = 0; bitIndex < group.BitNames.Count; bitIndex++)
                {
                    var onOff = group.SliceTypes[bitIndex] == SliceType.OnOff;
                    SignalsAll.Add(new RegSignalViewModel(this,
                                                        bitIndex, $"{bitIndex + 1}. {group.BitNames[bitIndex]}" + (onOff ? " (off)" : string.Empty),
                                                        gi));
                    if (onOff)
                        SignalsAll.Add(new RegSignalViewModel(this, bitIndex,
                            $"    {group.BitNames[bitIndex]} (on)",
                            gi, false));
                }
            }
            ProgressView.Execute(Resources.LoadingListEventsProgress, () =>
            {
                for (var ei = 0; ei < termRegistrator.Slices.Count; ei++)
                {
                    var eventSlice = termRegistrator.Slices[ei];

                    // A slice whose bit has no configured event in its group is skipped.
                    var registratorEvent = term.Config.Registrator[(int)eventSlice.GroupType].GetRegistratorEventByBitIndex(eventSlice.BitIndex);
                    if (registratorEvent == null)
                        continue;

                    int iEventNumber = 0; //iEventNumber > 0 если нумеруем события для ИМО
                    // Only events in the ImosRegistratorGroup get a name prefix. The prefix is the
                    // slice's bit index plus one, so bit 4 gives "5.Name".
                    if (term.Config.Registrator[(int)eventSlice.GroupType] == term.Config.Registrator.ImosRegistratorGroup)
                        iEventNumber = term.Config.Registrator[(int)eventSlice.GroupType].ToList().IndexOf(registratorEvent) + 1;
                    var eventNameWithPrefix = (iEventNumber > 0 ? $"{eventSlice.BitIndex + 1}." : string.Empty) + registratorEvent.Name;
                    var node = new RegistratorNodeBase(registratorEvent);
                    var sliceType = termRegistrator.Groups[(int)eventSlice.GroupType].SliceTypes[(int)eventSlice.BitIndex];
                    // The journal name is empty when journals are hidden, and null when no journal
                    // has the slice's index.
                    var jname = ShowJournals ? RegJournals.FirstOrDefault(j => j.Index == eventSlice.JournalIndex)?.Name : "";
                    // The row number is the slice's 1-based position in the file, so skipped
                    // slices leave gaps. An event with no Display setting counts as displayable
                    // for SignalDisplayOnly.
                    var eventR = new RegEventViewModel(ei + 1, eventSlice.BitIndex, eventNameWithPrefix, eventSlice.Value, sliceType, termRegistrator.GetState(eventSlice),
                                                       eventSlice.DspDateTime, (int)eventSlice.GroupType, Groups[(int)eventSlice.GroupType].Name,
                                                       RegistratorEvent_DisplayQualityBitsValues, RegistratorEvent_DisplayQualityBits, node.Display ?? true, eventSlice.JournalIndex,jname)
                                                       {QualityValue = eventSlice.EventQuality };

                    // Rows sharing a timestamp keep one color, and each new timestamp flips it:
                    // times A, A, B, C give false, false, true, false. This runs before the
                    // duplicate check, but a dropped duplicate repeats the time, so the stripe is
                    // unchanged.
                    eventR.AltColor = eventR.Time == prevTime ? prevAlt : !prevAlt;
                    prevTime = eventR.Time;
                    prevAlt = eventR.AltColor;

                    // An event equal to an already accepted one in time, name, group, value and
                    // journal is dropped. The check scans all events accepted so far.
                    if (Events.Any(x =>  x.Time.Equals(eventR.Time) && x.Name.Equals(eventR.Name) && x.Group.Equals(eventR.Group) && x.Value.Equals(eventR.Value) && x.JournalIndex.Equals(eventR.JournalIndex)))
                        continue;

                    Events.Add(eventR);
                    // First throws if no signal matches, so every accepted slice must belong to a
                    // group and bit listed in termRegistrator.Groups.
                    SignalsAll.First(s => s.Id == eventSlice.BitIndex && s.GroupType == eventSlice.GroupType && s.IsLowBite).EventsAll.Add(eventR);
                    if (sliceType == SliceType.OnOff)
                        SignalsAll.First(s => s.Id == eventSlice.BitIndex && s.GroupType == eventSlice.GroupType && !s.IsLowBite).EventsAll.Add(eventR);
                }
            }, false, false);
            

            // Only the first load moves the start: to today's midnight when events exist,
            // otherwise to the present moment. It goes through the setter, so it is clamped and
            // filtered. Later loads keep the user's period.
            if (!_firstUpdateFlag)
                DateStart = Events.Any() ? DateTime.Now.Date : DateTime.Now;
            TakeDisplayedEventsCount = Next100;
            FilterUpdate();

            _firstUpdateFlag = true;
            // The flag is flipped rather than set, so anything bound to it sees each reload as a
            // change.
            ScrollChangedProperty = !ScrollChangedProperty;
            OnPropertyChanged("ScrollChangedProperty");
            // Relative times were computed for the replaced events, so the column is hidden.
            RelTimeColumnVisible = false;
        }

        public void FilterUpdate()
        {
            // Both date bounds are exclusive, so an event exactly at DateStart or DateEnd is left
            // out. With journals shown, an event passes only if a journal with its index exists
            // and is checked. The result is reversed from load order.
            FilterEvents = Events.Where(e =>
                                                (string.IsNullOrWhiteSpace(_filterText) ||
                                                 e.Name.IndexOf(_filterText,
                                                     StringComparison.CurrentCultureIgnoreCase) != -1) &&
                                                e.Time > _dateStart &&
                                                e.Time < _dateEnd &&
                                                e.Time != _defaultDataTime &&
                                                Groups[e.GroupIndex].Checked 
                                                && (!SignalDisplayOnly || e.IsDisplay)
                                                && (!ShowJournals || RegJournals.FirstOrDefault(j => j.Index == e.JournalIndex)?.Checked == true)
                                                ).Reverse().ToList();

            DisplayedFilterEvents.Clear();
            DisplayedFilterEvents = FilterEvents.Take(TakeDisplayedEventsCount).ToList();
            
            // The diagram is rebuilt only while visible; the mode setters rebuild it when it
            // becomes visible.
            if (Visibility > 1)
                UpdateDiagram();

            OnPropertyChanged("DisplayedFilterEvents");
            OnPropertyChanged("NumEvents");
            OnPropertyChanged("Groups");
            OnPropertyChanged("RegJournals");
            OnPropertyChanged("AllGroups");
            OnPropertyChanged("DateStart");
            OnPropertyChanged("MeasureTimeInMicroSeconds");
            OnPropertyChanged("TimeMeasurementFormat");
        }

        public void ClearSignals()
        {
            Signals = new List<RegSignalViewModel>();
            OnPropertyChanged(() => Signals);
        }

        public bool CanScale(ScaleItem scaleItem)
        {
            // Keeps the diagram under 50,000 px. A 24 h period is 1,440 minutes, so a Value of 40
            // (57,600 px) is refused while 30 (43,200 px) is allowed.
            return (DateEnd - DateStart).TotalMinutes * scaleItem.Value < 50000; // не более 50_000 пикселей в записи
        }

        public void UpdateDiagram()
        {
            ProgressView.Execute(Resources.LoadingData, () =>
            {
                // Signals come from checked groups only and are fed FilterEvents, so the text,
                // date, journal and display filters also apply to the diagram.
                Signals = SignalsAll.Where(s => Groups[(int)s.GroupType].Checked).ToList();
                foreach (var s in Signals)
                {
                    s.FilteringEvent(FilterEvents);
                }

                OnPropertyChanged(() => Signals);
                // Strides are recomputed before the marker clamp below because this call sets
                // Width, which the clamp reads.
                UpdateStrides();
                foreach (var s in Signals)
                {
                    s.UpdateRects();
                }
                // Assigning through the setter also recomputes the signal values at the marker.
                Marker = Marker > Width ? Width : Marker;
            });
        }

        public void UpdateValues()
        {
            // A signal reads 1 when the marker lies inside any of its rectangles, edges included,
            // and 0 otherwise.
            foreach (var s in Signals)
                s.Value = s.Rects.Any(r => r.Left <= Marker && r.Right >= Marker) ? (byte)1 : (byte)0;
        }

        private void VisibilityChanged()
        {
            OnPropertyChanged(() => IsVisibleTableChecked);
            OnPropertyChanged(() => IsVisibleDiagramChecked);
            OnPropertyChanged(() => IsAllVisibleChecked);
        }

        public void UpdateStrides()
        {
            var totalMs = (DateEnd - DateStart).TotalMilliseconds;
            Width = totalMs * Scale.Value / 60000; //Количество пикселей в записи
            // A stride is one 120th of the width but never under 120 px, so long diagrams get
            // about 120 strides and short ones get strides of 120 px. For 24 h at 10 px/min: Width
            // 14,400, stride 120 px, interval 720,000 ms (12 min), 120 strides. For 1 h at the
            // same scale: Width 600, stride 120 px, 5 strides.
            var sSC = Width / 120;
            if (sSC < 120) sSC = 120;
            var scaleInterval = sSC * 60000 / Scale.Value; //Интервал шкалы в ms
            // Ceiling adds a partial last stride; a zero width yields none.
            int nStrides = (int)Math.Ceiling(Width / sSC);

            Strides = new List<Stride>();
            for (var i = 0; i < nStrides; i++)
            {
                // Each stride is labeled with the time at its left edge.
                var time = DateStart.AddMilliseconds(i * scaleInterval);
                Strides.Add(new Stride { Time = time, Width = sSC, X = i * sSC });
            }

            OnPropertyChanged(() => Strides);
            OnPropertyChanged(() => StrideLines);
            OnPropertyChanged(() => Width);
        }

        public double SetScale(ScaleItem scaleItem)
        {
            // A null item leaves everything unchanged and reports a ratio of 1.
            if (scaleItem == null)
                return 1;
            // Ratio of the new scale to the old one. The marker is multiplied by it before the
            // diagram is redrawn, so the clamp to the new width keeps it at the same time.
            var coeff = scaleItem.Value / Scale.Value;
            Scale.Checked = false;
            Scale = scaleItem;
            OnPropertyChanged(() => ScaleString);
            // Going from 10 to 20 px/min gives a ratio of 2 and moves a marker at 300 px to 600
            // px. The old item is unchecked before the switch, and the new one is checked only
            // after the redraw.
            Marker *= coeff;
            UpdateDiagram();

            Scale.Checked = true;

            return coeff;
        }

        public double ScaleDown()
        {
            // Moves to the previous item of ScaleItems. At the first item nothing changes and 1 is
            // returned.
            var index = ScaleItems.IndexOf(Scale);
            return index > 0 ? SetScale(ScaleItems[index - 1]) : 1;
        }

        public double ScaleUp()
        {
            var index = ScaleItems.IndexOf(Scale);
            // At the last item, or when the next item would exceed CanScale's limit, the scale
            // stays and 1 is returned. In the second case the user is told to shorten the period.
            if (index == ScaleItems.Count - 1) return 1;
            if (!CanScale(ScaleItems[index + 1]))
            {
                Message.Info(Resources.ToFurtherZoomInReduceTheTimePeriod);
                return 1;
            }
            return SetScale(ScaleItems[index + 1]);
        }

        public void ResetFilter()
        {
            // All saved group checks are set back to true, and Groups is discarded so OnUpdate
            // rebuilds it. OnUpdate also reloads the files.
            for (int i = 0; i < MainViewModel.Instance.UserSettings.RegGroupsChecks.Count; i++)
                MainViewModel.Instance.UserSettings.RegGroupsChecks[i] = true;
            Groups = null;
            OnUpdate();
        }

        public void AddNextEvents(object obj)
        {
            TakeDisplayedEventsCount += Next100;
            // The new count is compared with the unfiltered total. When it exceeds that total the
            // whole filtered list is shown; otherwise the table shows the first
            // TakeDisplayedEventsCount filtered events.
            DisplayedFilterEvents = TakeDisplayedEventsCount > Events.Count ? FilterEvents : FilterEvents.Take(TakeDisplayedEventsCount).ToList();
        }

        public void TakeAllEvents(object obj)
        {
            // Takes every filtered event, sharing the FilterEvents list itself.
            TakeDisplayedEventsCount = FilterEvents.Count;
            DisplayedFilterEvents = FilterEvents;
        }

        public void TakeNEvents(object obj)
        {
            // Asks for a count in a modal dialog, from 0 to 999,999,999.
            var model = new RadWindowsCustomModel()
            {
                InputInt = Next100,
                Header = Resources.NextN,
                TextContent = Resources.NumberOfLoadEvents,
                ContentUiElement = new RadNumericUpDown() { IsInteger = true, Minimum = 0, Maximum = 999999999, ValueFormat = Telerik.Windows.Controls.ValueFormat.Numeric }
            };

            var dlg = new Models.RadWindowsCustom(model);

            if (dlg.ViewModel.RadWindows.ContentUiElement is RadNumericUpDown ip)
            {
                // An implicit TextBox style in the control's resources limits typed input to nine
                // digits, matching the maximum.
                var textBoxStyle = new Style { TargetType = typeof(TextBox) };
                textBoxStyle.Setters.Add(new Setter(TextBox.MaxLengthProperty, 9));
                textBoxStyle.BasedOn = new Style(typeof(TextBox));
                ip.Resources.Add(typeof(TextBox), textBoxStyle);
            }

            dlg.ViewModel.RadWindows.ButtonOkEvent = new EventHandler((sender, args) =>
            {
                if (dlg.ViewModel.RadWindows.InputInt != 0)
                {
                    // The whole conditional is added. The step is the entered number unless that
                    // would pass the filtered total; in that case the step reaches the total
                    // exactly. With 100 taken of 250, entering 500 adds 150 to reach 250, while
                    // entering 50 gives 150. Zero changes nothing but still closes the dialog.
                    TakeDisplayedEventsCount += dlg.ViewModel.RadWindows.InputInt + TakeDisplayedEventsCount > FilterEvents.Count ? FilterEvents.Count - TakeDisplayedEventsCount : dlg.ViewModel.RadWindows.InputInt;
                    DisplayedFilterEvents = TakeDisplayedEventsCount > Events.Count ? FilterEvents : FilterEvents.Take(TakeDisplayedEventsCount).ToList();
                }
                dlg.DialogResult = true;
                dlg.Close();
            });

            dlg.ShowDialog();
        }
    }
}
