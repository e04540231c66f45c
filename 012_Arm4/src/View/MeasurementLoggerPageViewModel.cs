/*
 * Shows the terminal's measurement logger journals as a filterable table and exports that table to
 * XML or CSV. OnUpdate downloads the log files from the terminal, parses them with
 * MeasurementLoggerReader and turns each journal into a JournalViewModel, matching it to the
 * registrator log with the same index in the configuration. Table builds a new DataTable on every
 * read from the selected journal, the text filter and the date range, so the filter, date and
 * selection setters only need to raise a change for Table.
 */
using Arm4.Utilites;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MeasurementLogger;
using Melrevio.CZGLib.CZG2.MeasurementLogger.Settings;
using Melrevio.Registrator.MeasurementLoggerReader;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.Common;
using System.Windows.Forms;
using Telerik.Windows.Controls;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Arm4.View
{
    /// <summary>
    /// Модель представления регистратора измерений.
    /// </summary>
    class MeasurementLoggerPageViewModel : PageViewModel
    {
        /// <summary>
        /// Caps the rows in Table. Records are sorted by date before the cap, so the earliest 9999
        /// matching records are kept.
        /// </summary>
        private const int MaxRecordsCount = 9999;
        private List<JournalViewModel> _journals;
        private string _filteredText;
        /// <summary>
        /// By default the range covers today, from midnight to the next midnight.
        /// </summary>
        private DateTime _dateStart = DateTime.Now.Date;
        private DateTime _dateEnd = DateTime.Now.Date.AddDays(1);
        private JournalViewModel _selectedJournal;

        public ICommand ExportToXml
        {
            get
            {
                // The command reads Table when it runs, so the file holds the rows that match the
                // current filter and date range.
                return new DelegateCommand(new Action<object>((o) => new SaveFileDialog { Filter = Features.StringFullXmlFilter }.Using((saveFileDialog) =>
                    {
                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                            Table.WriteXml(saveFileDialog.FileName);
                    })));
            }
        }

        public ICommand ExportToCsv
        {
            get
            {
                return new DelegateCommand(new Action<object>((o) => new SaveFileDialog { Filter = Features.StringFullCsvFilter }.Using((saveFileDialog) =>
                {
                    if (saveFileDialog.ShowDialog() != DialogResult.OK) return;
                    StringBuilder sb = new StringBuilder();
                    // The CSV has a header line of column names, then one line per row, separated
                    // by semicolons. Semicolons inside values become commas so columns don't
                    // shift: "a;b" is written as "a,b".
                    string[] columnNames = Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
                    sb.AppendLine(string.Join(";", columnNames));
                    foreach (DataRow row in Table.Rows)
                    {
                        string[] fields = row.ItemArray.Select(f => f.ToString().Replace(";", ",")).ToArray();
                        sb.AppendLine(string.Join(";", fields));
                    }
                    File.WriteAllText(saveFileDialog.FileName, sb.ToString(), Encoding.UTF8);
                })));
            }
        }

        public bool PanelEnabled { get { return SelectedJournal != null; } }

        /// <summary>
        /// Значение свойства <see cref="Journals"/> модели представления
        /// регистратора измерений.
        /// </summary>
        public List<JournalViewModel> Journals
        {
            get { return _journals; }
            private set { _journals = value; OnPropertyChanged(() => Journals); }
        }

        /// <summary>
        /// Значение свойства <see cref="FilteredText"/> модели представления
        /// регистратора измерений.
        /// </summary>
        public string FilteredText
        {
            get { return _filteredText; }
            set
            {
                // Only Table is notified, so the view rebuilds the grid with the new filter.
                if (_filteredText == value) return;
                _filteredText = value;
                OnPropertyChanged(() => Table);
            }
        }

        /// <summary>
        /// Значение свойства <see cref="DateStart"/> модели представления
        /// регистратора измерений.
        /// </summary>
        public DateTime DateStart
        {
            get { return _dateStart; }
            set
            {
                if (_dateStart == value) return;
                // A start at or after the end is clamped to one second before the end: with the
                // end at 00:00, the start becomes 23:59:59 of the day before.
                _dateStart = (value < _dateEnd) ? value : _dateEnd.AddSeconds(-1);
                OnPropertyChanged(() => DateStart);
                OnPropertyChanged(() => Table);
            }
        }

        /// <summary>
        /// Значение свойства <see cref="DateEnd"/> модели представления
        /// регистратора измерений.
        /// </summary>
        public DateTime DateEnd
        {
            get { return _dateEnd; }
            set
            {
                if (_dateEnd == value) return;
                // An end at or before the start is pushed to one minute after the start.
                _dateEnd = value > _dateStart ? value : _dateStart.AddMinutes(1);
                OnPropertyChanged(() => DateEnd);
                OnPropertyChanged(() => Table);
            }
        }

        /// <summary>
        /// Значение свойства <see cref="SelectedJournal"/> модели представления
        /// регистратора измерений.
        /// </summary>
        public JournalViewModel SelectedJournal
        {
            get { return _selectedJournal; }
            set
            {
                if (_selectedJournal == value) return;
                _selectedJournal = value;
                OnPropertyChanged(() => SelectedJournal);
                // PanelEnabled depends on the selection, so it is notified along with Table.
                OnPropertyChanged(() => PanelEnabled);
                OnPropertyChanged(() => Table);
            }
        }

        /// <summary>
        /// Таблица выбранного журнала.
        /// </summary>
        public DataTable Table
        {
            get
            {
                // With no journal selected, the table is null.
                if (SelectedJournal == null)
                    return null;

                // Four fixed columns come first, then one string column for each header of the
                // journal's first record. Each row fills the columns after the fourth in the order
                // of its Values.
                DataTable table = new DataTable(SelectedJournal.Name);
                table.Columns.Add(Resources.Index, typeof(int));
                table.Columns.Add(Resources.Date, typeof(string));
                table.Columns.Add(Resources.Time, typeof(string));
                table.Columns.Add(Resources.EventName, typeof(string));
                LogRecordViewModel record = SelectedJournal.Records.FirstOrDefault();
                if (record != null)
                {
                    record.Headers.Each(h => table.Columns.Add(h, typeof(string)));
                }

                // An empty filter matches every event. Otherwise the filter is a case-insensitive
                // substring of EventName. Dates must lie strictly between start and end, so
                // records exactly at either bound are left out.
                IEnumerable<LogRecordViewModel> items =
                    SelectedJournal.Records.Where(r => (string.IsNullOrEmpty(FilteredText)
                                                        || r.EventName.IndexOf(FilteredText, StringComparison.OrdinalIgnoreCase) >= 0)
                                                        && r.Date > _dateStart && r.Date < _dateEnd)
                    .OrderBy(r => r.Date)
                    .Take(MaxRecordsCount);

                foreach (LogRecordViewModel r in items)
                {
                    int i = 0;
                    DataRow row = table.NewRow();
                    row[i++] = r.Index;
                    row[i++] = r.OnlyDate;
                    row[i++] = r.OnlyTime;
                    row[i++] = r.EventName;
                    // Values are formatted with the pattern "000.0000": 3.5 becomes "003.5000".
                    r.Values.Each(v => row[i++] = v.ToString("000.0000"));
                    table.Rows.Add(row);
                }

                return table;
            }
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            // Journals are rebuilt as new objects, so the selection is remembered by position and
            // restored after reload if that position still exists.
            int selectedIndex = SelectedJournal != null ? Journals.IndexOf(SelectedJournal) : -1;
            // Offline, the page keeps the journals it already has.
            if (MainViewModel.Instance.IsOffline)
            {
                return;
            }

            // A missing terminal throws instead of continuing.
            T200 term = MainViewModel.T200Static ?? throw new ArgumentNullException("T200Static");
            IList<string> files = LoadLogFiles(term, out string regDstFileName);
            // When there are no files, the earlier journals and selection stay as they were.
            if (files.IsEmpty()) return;

            MeasurementLoggerReader reader = ReadFiles(files, regDstFileName);
            if (reader == null) return;
            LoadModels(config, reader);
            SelectedJournal = (selectedIndex >= 0 && selectedIndex < Journals.Count) ? Journals[selectedIndex] : null;
        }

        /// <summary>
        /// Загрузка файлов журналов параметров.
        /// </summary>
        /// <param name="term">Обрабатываемый термотнал.</param>
        /// <param name="regDstFileName">Полное имя выгружаемого файла.</param>
        /// <returns>Список имен загруженных файлов.</returns>
        private IList<string> LoadLogFiles(T200 term, out string regDstFileName)
        {
            // After the loop this holds the local destination path of the last listed file. It
            // stays empty when the list is empty.
            regDstFileName = string.Empty;
            List<string> files = MainViewModel.Instance.TerminalBase.Connection.Client.GetFilesList(term.FullMeasurementLoggerPath)
                                 ?? new List<string>();
            // A failed download is reported and the loop goes on. The returned list still holds
            // every name as listed by the terminal, not the combined remote paths.
            foreach (string file in files.Select(file => Path.Combine(term.FullMeasurementLoggerPath, file)))
            {
                regDstFileName = term.Connection.Description.GetDataPath(Path.GetFileName(file));
                if (!ProgressView.LoadFile(term.Connection, file, regDstFileName, false, false))
                    ErrorManager.ErrorUpdate(String.Format(Resources.MeasLogFileDownloadError, file));
            }

            return files;
        }

        /// <summary>
        /// Чтение файлов журнала параметров
        /// </summary>
        /// <param name="files">Список файлов журнала.</param>
        /// <param name="regDstFileName">Полное имя выгружаемого файла.</param>
        /// <returns>Объект класса <see cref="MeasurementLoggerReader"/>.</returns>
        private static MeasurementLoggerReader ReadFiles(IList<string> files, string regDstFileName)
        {
            MeasurementLoggerReader reader = new MeasurementLoggerReader(files, regDstFileName);
            try
            {
                // Any exception from parsing is shown to the user and sent to the server, and null
                // makes OnUpdate stop before building models.
                ProgressView.Execute(Resources.MeasLogDownload, () => reader.LoadJournals(), false, true, null);
            }
            catch (Exception ex)
            {
                Message.Error(Resources.MeasLogParseError, ex);
                SendServer.Send(ex, false, null);
                return null;
            }

            return reader;
        }

        private void LoadModels(CzgConfig2 config, MeasurementLoggerReader reader)
        {
            // Triggers of all logs are flattened in configuration order; each entry's TriggerIndex
            // is an index into this flat list.
            List<TriggerSetting> allTriggers =
                config.RegistratorLogList.SelectMany(rl => rl.TriggerSettingList)
                      .ToList();
            // Journal i is paired with the log whose Index equals i. A missing index throws inside
            // Parallel.For, which surfaces wrapped in an AggregateException. Duplicate Index
            // values make ToDictionary throw.
            var logDictionary = config.RegistratorLogList.ToDictionary(rl => rl.Index);
            // Nested lookup: log Index, then measurement Index, then the measurement setting.
            var measurementSettingDictionary = config.RegistratorLogList.ToDictionary(rl => rl.Index,
                rl => rl.MeasurementSettingList.ToDictionary(m => m.Index));
            // The array is allocated in advance, so each parallel iteration writes only its own
            // slot and journal order follows reader order.
            JournalViewModel[] journalsArray = new JournalViewModel[reader.Journals.Length];
            Parallel.For(0, reader.Journals.Length, i =>
            {
                MeasurementLogFile readerFile = reader.Journals[i];

                if (!logDictionary.TryGetValue(i, out var log))
                    throw new ArgumentOutOfRangeException(Resources.MeasLogLogNotFind);
                JournalViewModel journal = new JournalViewModel(log.Name);
                // Entries are parsed in parallel into a concurrent dictionary keyed by their
                // position, then sorted by that key so that record order matches the file.
                var records = new ConcurrentDictionary<int, LogRecordViewModel>();
                Parallel.For(0, readerFile.LogEntries.Count, j =>
                                                    {
                                                        MeasurementLogFileData entry = readerFile.LogEntries[j];
                                                        string trigger = allTriggers[entry.TriggerIndex].Name;
                                                        // Each value is keyed by a column label: "Name,
                                                        // Unit" when the unit name is non-empty, such as
                                                        // "Ua, V", otherwise just Name. A measurement index
                                                        // that isn't in the log gets an empty label. When
                                                        // labels repeat, only the first value is kept.
                                                        Dictionary<string, float> values =
                                                            entry.Data.GroupBy(
                                                                x => measurementSettingDictionary[i]
                                                                         .TryGetValue(x.MeasIndex,out MeasurementSetting temp) 
                                                                    ? temp
                                                                    .Unit?.Name.IsNullOrEmpty() == false 
                                                                    ? $"{temp.Name}, {temp.Unit.Name}"
                                                                    : temp.Name
                                                                    : string.Empty,
                                                                x => x.EntryData)
                                                            .ToDictionary(g => g.Key, g => g.First());
                                                        // The record index is the entry's zero-based
                                                        // position in the file.
                                                        records[j] = new LogRecordViewModel(j, entry.Date, trigger, values);
                                                    });
                journal.Records = records.OrderBy(r => r.Key).Select(r => r.Value).ToList();
                journalsArray[i] = journal;
            });
            // Setting Journals raises its change notification, so the journal list in the view
            // refreshes.
            Journals = journalsArray.ToList();
        }
    }
}
