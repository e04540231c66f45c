/*
 * Loads a terminal's registrator events from an XML file and shows a filtered, sorted subset of
 * them in a Telerik grid. OnUpdate asks the terminal to load events and checks that the
 * destination file exists. It then parses register groups, then signals that refer to those
 * groups, then events that refer to those signals, into RegEventViewModel objects. ResetFilter
 * rebuilds the type and group choices, and FilterUpdate derives FilterEvents from Events using the
 * text, date window, type, group and sort order. Each event reads its owner's ValueTypeCurrent to
 * choose a primary or secondary value, so switching value type only needs change notifications.
 */
using Arm4.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using Telerik.Windows;
using Telerik.Windows.Controls;


namespace Arm4.View.Mini
{
	/// <summary>
	/// Interaction logic for RegistratorView.xaml
	/// </summary>
	public partial class RegistratorView : UserControl
	{
		#region Properties

		/// <summary>
		/// Every handler below depends on this cast, so DataContext must be a RegistratorViewModel
		/// before any of them runs.
		/// </summary>
		private RegistratorViewModel ViewModel => (RegistratorViewModel)DataContext;

		#endregion Properties

		public RegistratorView()
		{
			InitializeComponent();

			// Subscribes the grid to the static key handler declared on the RegistratorView class
			// in the parent Arm4.View namespace, not on this class.
			DataGridEvents.PreviewKeyDown += Arm4.View.RegistratorView.DataGridHomeEnd_KeyDown;
		}
		#region Event handlers
		/// <summary>
		/// Экспорт в excel
		/// </summary>
		private void ExportExcelClick(object sender, RadRoutedEventArgs e)
		{
			// Queued at ContextIdle so the export runs only after pending higher-priority
			// dispatcher work such as input and rendering, and the click handler returns first.
			Dispatcher.BeginInvoke(new Action(() => UtilityExports.ExportGridViewDataToExcel(DataGridEvents, null)),
				System.Windows.Threading.DispatcherPriority.ContextIdle);
		}

		/// <summary>
		/// Экспорт в html
		/// </summary>
		private void ExportHtmlClick(object sender, RadRoutedEventArgs e)
		{
			// Deferred the same way as the Excel export.
			Dispatcher.BeginInvoke(new Action(() => UtilityExports.ExportGridViewDataToHtml(DataGridEvents, null)),
				System.Windows.Threading.DispatcherPriority.ContextIdle);
		}

		/// <summary>
		/// Сброс примененных фильтров времени
		/// </summary>
		private void ResetFilter(object sender, RoutedEventArgs e)
		{
			ViewModel.ResetFilter();
		}

		/// <summary>
		/// Применение текста поиска по нажатию Enter
		/// </summary>
		private void SearchTextBox_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// On Enter, pushes the box's current text into its bound source right away; the
			// null-conditional does nothing when Text has no binding.
			if (e.Key == System.Windows.Input.Key.Return)
			{
				((TextBox)sender).GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
			}
		}

		/// <summary>
		/// Установить начало отсчета времени (относительное время)
		/// </summary>
		private void SetTimeOriginClick(object sender, RadRoutedEventArgs e)
		{
			// With no row selected (or a selected item of another type) the origin is left
			// unchanged.
			var selected = DataGridEvents.SelectedItem as RegEventViewModel;
			if (selected == null)
				return;

			DateTime origin = selected.Time;

			foreach (RegEventViewModel ev in ViewModel.Events)
			{
				// Covers every loaded event, not only the filtered ones. The "G" format gives
				// d:hh:mm:ss.fffffff, so an event 2 s after the origin gives "0:00:00:02.0000000"
				// and is prefixed "+". An event 2 s before already starts with "-", and the origin
				// itself stays unsigned.
				string diff = (ev.Time - origin).ToString("G");
				if (diff[0] != '-' && ev.Time != origin)
					ev.RelTime = '+' + diff;
				else
					ev.RelTime = diff;
			}

			ViewModel.RelTimeColumnVisible = true;
		}

		/// <summary>
		/// Сбросить начало отсчета времени (показывать абсолютное время)
		/// </summary>
		private void ResetTimeOriginClick(object sender, RadRoutedEventArgs e)
		{
			// Only hides the column; the RelTime strings computed earlier stay on the events.
			ViewModel.RelTimeColumnVisible = false;
		}

		private void ValueTypeClick(object sender, RadRoutedEventArgs e)
		{
			// The menu item's DataContext must be a DropDownItemViewModel, whose Action carries
			// out the chosen value type.
			RadMenuItem button = (RadMenuItem)sender;
			DropDownItemViewModel vm = (DropDownItemViewModel)button.DataContext;
			vm.Action();
		}
		#endregion
	}

	/// <summary>
	/// View модель раздела регистратор
	/// </summary>
	internal class RegistratorViewModel : PageViewModelBase
	{

		#region Fields

		private bool _relTimeColumnVisible;				   // Флаг, по которому определяется, отображается ли столбец относительного времени
		/// <summary>
		/// Starts at DateTime(0), which OnUpdate treats as "start not set".
		/// </summary>
		private DateTime _dateStart;					   // Дата начала
		/// <summary>
		/// MaxValue leaves the upper date bound open until the user sets one.
		/// </summary>
		private DateTime _dateEnd = DateTime.MaxValue;	   // Дата окончания
		private string _filterText;						   // Текст, содержащийся в наименовании события
		public RegistratorValueType _valueTypeCurrent;     // Тип показываемых значений
		public TimeSortingType _timeSortingCurrent;        // Сортировка по времени
		private string _selectedType;					   // Выбранный тип события
		private string _selectedGroup;					   // Выбранная группа события

		#endregion Fields

		#region Properties

		/// <summary>
		/// Events holds every parsed event; FilterEvents is rebuilt as a new list each time
		/// FilterUpdate runs.
		/// </summary>
		public List<RegEventViewModel> Events { get; private set; }			   // Список событий
		public List<RegEventViewModel> FilterEvents { get; private set; }	   // Отфильтрованный список событий

		/// <summary>
		/// Отображать ли относительное время
		/// </summary>
		public bool RelTimeColumnVisible
		{
			get { return _relTimeColumnVisible; }
			set
			{
				_relTimeColumnVisible = value;
				OnPropertyChanged(() => RelTimeColumnVisible);
			}
		}

		/// <summary>
		/// Дата начала
		/// </summary>
		public DateTime DateStart
		{
			get { return _dateStart; }
			set
			{
				// Keeps the start strictly before the end. With the end at 10:00:00, setting
				// 10:00:05 stores 09:59:59.
				_dateStart = value < _dateEnd ? value : _dateEnd.AddSeconds(-1);
				OnPropertyChanged(() => DateStart);
				FilterUpdate();
			}
		}

		/// <summary>
		/// Дата окончания
		/// </summary>
		public DateTime DateEnd
		{
			get { return _dateEnd; }
			set
			{
				// Keeps the end strictly after the start. With the start at 10:00:00, setting
				// 09:00:00 stores 10:00:01.
				_dateEnd = value > _dateStart ? value : _dateStart.AddSeconds(1);
				OnPropertyChanged(() => DateEnd);
				FilterUpdate();
			}
		}

		/// <summary>
		/// Текст, содержащийся в наименовании события
		/// </summary>
		public string FilterText
		{
			get { return _filterText; }
			set
			{
				_filterText = value;
				// The list is refiltered before the text change is announced.
				FilterUpdate();
				OnPropertyChanged(() => FilterText);
			}
		}

		/// <summary>
		/// Needs FilterEvents to be non-null; OnUpdate assigns it before raising this property.
		/// </summary>
		public string NumEvents => string.Format(Cfg.Properties.Resources.NumEvents0, FilterEvents.Count);

		/// <summary>
		/// Тип показываемых значений
		/// (первичные или вторичные)
		/// </summary>
		public RegistratorValueType ValueTypeCurrent
		{
			get => _valueTypeCurrent;
			set
			{
				if (_valueTypeCurrent != value)
				{
					_valueTypeCurrent = value;
					OnPropertyChanged("ValueTypeCurrent");
					OnPropertyChanged("ValueTypeCurrentName");
					// Value and Diff read ValueTypeCurrent when they are read, so only the visible
					// filtered rows need to be told to re-read.
					FilterEvents.ForEach(e => e.Update());
				}
			}
		}

		/// <summary>
		/// Сортировка: новые сверху или старые сверху
		/// </summary>
		public TimeSortingType TimeSortingCurrent
		{
			get => _timeSortingCurrent;
			set
			{
				if (_timeSortingCurrent != value)
				{
					_timeSortingCurrent = value;
					OnPropertyChanged("TimeSortingCurrent");
					OnPropertyChanged("TimeSortingCurrentName");
					FilterUpdate();
				}
			}
		}

		/// <summary>
		/// Наименование типа показываемых значений
		/// </summary>
		public string ValueTypeCurrentName => ValueTypeCurrent == RegistratorValueType.Primari ?
			Cfg.Properties.Resources.Primary
			: Cfg.Properties.Resources.Secondary;

		/// <summary>
		/// Наименование текущего режима выборки по времени
		/// </summary>
		public string TimeSortingCurrentName => TimeSortingCurrent == TimeSortingType.New ?
			Cfg.Properties.Resources.FirstNew
			: Cfg.Properties.Resources.FirstOld;

		#region Фильтр
		public List<string> Types { get; set; }			// Возможные типы событий
		/// <summary>
		/// FilterUpdate compares this with Types[0], so Types must already be built by ResetFilter.
		/// </summary>
		public string SelectedType
		{
			get => _selectedType;
			set
			{
				if (_selectedType != value)
				{
					_selectedType = value;
					OnPropertyChanged("SelectedType");
					FilterUpdate();
				}
			}
		}

		public List<string> Groups { get; set; }        // Возможные группы событий
		public string SelectedGroup
		{
			get => _selectedGroup;
			set
			{
				if (_selectedGroup != value)
				{
					_selectedGroup = value;
					OnPropertyChanged("SelectedGroup");
					FilterUpdate();
				}
			}
		}
		#endregion Фильтр


		// Количество событий, которое показывается на одной странице
		public List<int> PageSizeList { get; set; }

		public int _pageSize;
		/// <summary>
		/// Changing the page size only notifies bindings; it does not refilter.
		/// </summary>
		public int PageSize
		{
			get => _pageSize;
			set
			{
				_pageSize = value;
				OnPropertyChanged("PageSize");
			}
		}

		#endregion Properties

		#region Init and Load
		protected override void OnUpdate()
		{
			// Both properties point at the same list until FilterUpdate assigns FilterEvents a new
			// one, so parsed events also appear in FilterEvents meanwhile.
			FilterEvents = Events = new List<RegEventViewModel>();
			OnPropertyChanged("FilterEvents");
			OnPropertyChanged("NumEvents");

			#region 1. Получение списка событий

			// Fixed page-size choices; a larger entry may be appended once the events are counted.
			PageSizeList = new List<int> { 100, 500, 1000 };

			var term = (TerminalMini)MainViewModel.Instance.ITerminal;
			try
			{
				// A failure while loading is logged and shown to the user, and the page stays
				// empty.
				ProgressView.Execute(Cfg.Properties.Resources.LoadEventsProgress,
					() => term.LoadEvents()
					, true, true);
			}
			catch (Exception e)
			{
				Logging.ErrorVisible(e.Message, e);
				Message.Error(e.Message);
				return;
			}

			// The loader must leave the event file at EventDstFileName, and nothing is parsed
			// without it.
			if (!System.IO.File.Exists(term.EventDstFileName))
			{
				Message.Error(Cfg.Properties.Resources.ErrorLoadEventFile);
				return;
			}
			#endregion 1. Получение списка событий


			#region 2. Построениие  списка событий из xml файла
			try
			{
				var doc = new System.Xml.XmlDocument();
				doc.Load(term.EventDstFileName);
				
				List<RegGroupsXml> regGroups = new List<RegGroupsXml>();
				List<SignalXml> signals = new List<SignalXml>();

				#region RegGroups

				// Without a top-level "Events" element nothing is parsed and the list stays empty.
				var events = doc.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.Name == "Events");

				if (events != null)
				{
					var reggroupList = events.SelectNodes("child::RegGroups").Cast<XmlElement>().FirstOrDefault();
					if (reggroupList != null)
					{
						var regGroupListRegGroup = reggroupList.SelectNodes("child::RegGroup").Cast<XmlElement>();

						foreach (var reggroup in regGroupListRegGroup)
						{
							// A RegGroup missing "id" or "name" throws, and the outer catch
							// abandons the whole load.
							regGroups.Add(new RegGroupsXml
							{
								Id = reggroup.Attributes["id"].Value,
								Name = reggroup.Attributes["name"].Value
							});
						}
					}

					// Ид сигнала ищется в этом списке
					var signalList = events.SelectNodes("child::Signals").Cast<XmlElement>().FirstOrDefault();
					
					if (signalList != null)
					{
                        var signalListSlignalList = signalList.SelectNodes("child::SignalList").Cast<XmlElement>();

                        //Ищем список SlignalList (DigitalSignalList или AnalogSignalList)
                        foreach (var signalListSig in signalListSlignalList)
                        {
							string signalLstType = signalListSig.Attributes["type"].Value;

                            //Ищем список сигналов (список signal)
                            var signaleSignal = signalListSig.SelectNodes("child::signal").Cast<XmlElement>();
									
							foreach(var signalXml in signaleSignal)
                            {
								// The group is matched by regGroupId and stays null when no group
								// has that id. MeasUnit is optional and defaults to an empty
								// string.
								signals.Add(new SignalXml
								{
									Type = signalLstType,
									Id = signalXml.Attributes["signalId"].Value,
									RegGroup = regGroups.FirstOrDefault(r => r.Id == signalXml.Attributes["regGroupId"].Value),
                                    Name = signalXml.Attributes["name"].Value,
									MeasUnit = signalXml.Attributes["measUnit"]?.Value ?? string.Empty
                                });
							}
                        }
                    }
#endregion

#region Events

					var eventList = events.SelectNodes("child::EventList").Cast<XmlElement>().FirstOrDefault();

					if (eventList != null)
					{
						var eventListEvent = eventList.SelectNodes("child::event").Cast<XmlElement>();

						foreach (var evnt in eventListEvent)
						{
							string signalId = evnt.Attributes["signalId"].Value;
							// Signal ids are searched across all signal lists, and the first match
							// wins. An unknown id throws, and the outer catch stops the load with
							// the events already added left in place.
							SignalXml signalXml = signals.FirstOrDefault(s => s.Id == signalId);
							if (signalXml == null)
								throw new InfoException(string.Format(Cfg.Properties.Resources.NoFoundSignalWitchId0, signalId));

							// FromBinary decodes timeTicks, including its DateTimeKind, and an
							// event without that attribute gets the current time. For "vector"
							// signals the magnitude and angle are joined, so mag 5 and ang 30
							// become "5 ⦟ 30 °". Other signal types use "val", and the diff and
							// primary attributes fall back to empty strings.
							Events.Add(new RegEventViewModel(this)
							{
								Index = int.Parse(evnt.Attributes["num"].Value),
								Time = evnt.Attributes["timeTicks"] != null ? DateTime.FromBinary(long.Parse(evnt.Attributes["timeTicks"].Value)) : DateTime.Now,
								Name = evnt.Attributes["name"].Value,
								Type = signalXml.Type,
								SecondaryValue = signalXml.Type == "vector" ? $"{evnt.Attributes["mag"].Value} ⦟ {evnt.Attributes["ang"].Value} °" : evnt.Attributes["val"].Value,
								SecondaryDiff = evnt.Attributes["diff"] != null ? evnt.Attributes["diff"].Value : String.Empty,
								PrimaryValue = evnt.Attributes["primaryVal"] != null ? evnt.Attributes["primaryVal"].Value : String.Empty,
								PrimaryDiff = evnt.Attributes["primaryDiff"] != null ? evnt.Attributes["primaryDiff"].Value : String.Empty,
								SignalXml = signalXml
							});
						}
					}

#endregion
				}
            }
			catch (Exception e)
			{
				// On any parse error ResetFilter is skipped, so Types, Groups and the filtered
				// list are not rebuilt for this load.
				Message.Error(Cfg.Properties.Resources.FatalErrorLoadingEvents, e);
				return;
			}
			#endregion 2. Построениие  списка событий из xml файла


			// Если дата начала не указана, делается 00 часов 00 минут текущего дня
			if (_dateStart.Equals(new DateTime(0)))
				_dateStart = Events.Any() ? Events.First().Time.Date : DateTime.Now.Date;

			// Если список больше чем максимальный, то выставляем размер страницы равным 
			// кол-ву событий списка
			if (Events.Count > PageSizeList.Last())
				PageSizeList.Add(Events.Count);

			// Must run before any FilterUpdate in this load, because FilterUpdate indexes Types[0]
			// and Groups[0]. The value-type setter after it refreshes rows only if the value
			// actually changes.
			ResetFilter();

			// Показываем вторичные значения по умолчанию
			ValueTypeCurrent = RegistratorValueType.Secondary;
		}
		#endregion

		#region Methods

		// Обновление списка событий в соответствии с параметрами фильтра.
		private void FilterUpdate()
		{
			
            // The text match is case-sensitive. Both date bounds are exclusive, so an event
            // stamped exactly at the start or end is left out.
            FilterEvents =  Events.Where(e => (string.IsNullOrEmpty(_filterText) || e.Name.Contains(_filterText))&&
					e.Time > _dateStart && e.Time < _dateEnd).ToList();

            // Index 0 is the "All" entry, so type filtering applies only to a specific selection.
            if (SelectedType != Types[0])
				FilterEvents = FilterEvents.Where(e => e.Type == SelectedType).ToList();

			// Events whose signal has no group never match a specific group name.
			if (SelectedGroup != Groups[0])
				FilterEvents = FilterEvents.Where(e => e?.SignalXml?.RegGroup?.Name == SelectedGroup).ToList();

			// "Old" sorts oldest first; any other value sorts newest first.
			FilterEvents = TimeSortingCurrent == TimeSortingType.Old ?
				FilterEvents.OrderBy(e => e.Time).ToList()
				: FilterEvents.OrderByDescending(e => e.Time).ToList();

			OnPropertyChanged("FilterEvents");
			OnPropertyChanged("NumEvents");
			// Raised because ResetFilter writes _dateStart directly, bypassing the DateStart
			// setter.
			OnPropertyChanged("DateStart");
			OnPropertyChanged("DateStart");
			OnPropertyChanged("SelectedType");
			OnPropertyChanged("SelectedGroup");
		}

		// Возвращение режимов поиска по умолчанию
		public void ResetFilter()
		{
			// Uses the first event in file order, not the earliest. An event at 14:32 gives
			// midnight of that day.
			_dateStart = Events.Any() ? Events.First().Time.Date : DateTime.Now.Date;
			// The backing fields are set directly so each change doesn't trigger its own refilter.
			// Types keeps first-appearance order, with "All" placed first.
			Types = Events.Select(e => e.Type).Distinct().ToList();
			Types.Insert(0, Cfg.Properties.Resources.All);
			_selectedType = Types[0];

			// Events with no register group add no name, so Groups lists only real group names
			// after "All".
			Groups 
				= Events.Select(e => e?.SignalXml?.RegGroup?.Name).Where(name => name != null).Distinct().ToList();
			Groups.Insert(0, Cfg.Properties.Resources.All);
			_selectedGroup = Groups[0];

			// Goes through the setter, which clears the text filter and notifies the search box.
			FilterText = null;
			FilterUpdate();
		}
		#endregion Methods
		#region Command

		/// <summary>
		/// Each read creates a new command, and each command just assigns the matching mode through
		/// its property setter.
		/// </summary>
		public ICommand PrimariCommand
			=> new DelegateCommand(o => ValueTypeCurrent = RegistratorValueType.Primari);

		public ICommand SecondaryCommand
			=> new DelegateCommand(o => ValueTypeCurrent = RegistratorValueType.Secondary);

		public ICommand NewTimeSortingCommand
			=> new DelegateCommand(o => TimeSortingCurrent = TimeSortingType.New);
		public ICommand OldTimeSortingCommand
			=> new DelegateCommand(o => TimeSortingCurrent = TimeSortingType.Old);
		#endregion
	}

	/// <summary>
	/// Реализует модель представления для одного события регистратора
	/// </summary>
	internal class RegEventViewModel : ViewModelBase<RegistratorViewModel>
	{
		public int Index { get; set; }						// Номер события
		public DateTime Time { get; set; }					// Время события
		private string _relTime;
		/// <summary>
		/// Raises a notification because SetTimeOriginClick writes this after the row is already
		/// bound.
		/// </summary>
		public string RelTime								// Относительное время события
		{
			get => _relTime;
			set
			{
				_relTime = value;
				OnPropertyChanged("RelTime");
			}
		}
		public string Name { get; set; }					// Наименование события
		public string Type { get; set; }					// Тип события
		public string SecondaryValue { get; set; }			// Вторичное значение
		public string PrimaryValue { get; set; }			// Первичное значение
		public string SecondaryDiff { get; set; }			// Рассогласование вторичного значения
		public string PrimaryDiff { get; set; }				// Рассогласование первичного значения
		public bool AltColor { get; set; }					// Флаг альтернативного цвета строки

		public SignalXml SignalXml { get; set; }		// Ссылка на тип сигнала

		/// <summary>
		/// Значение события (Primari - первичное, иначе - вторичное)
		/// </summary>
		public string Value => Owner.ValueTypeCurrent == RegistratorValueType.Primari ?
			PrimaryValue : SecondaryValue;

		/// <summary>
		/// Рассогласование события (Primari - первичное, иначе - вторичное)
		/// </summary>
		public string Diff => Owner.ValueTypeCurrent == RegistratorValueType.Primari ?
			PrimaryDiff : SecondaryDiff;

		/// <summary>
		/// Название единицы измерений
		/// </summary>
		public string Unit => SignalXml?.MeasUnit ?? string.Empty;

		/// <summary>
		/// The owner supplies ValueTypeCurrent for Value and Diff.
		/// </summary>
		public RegEventViewModel(RegistratorViewModel owner) : base(owner)
		{
		}

		/// <summary>
		/// Обновить данные
		/// </summary>
		public void Update()
		{
			// Makes bound cells re-read Value and Diff after the owner's value type has changed.
			OnPropertyChanged("Value");
			OnPropertyChanged("Diff");
		}
	}

	/// <summary>
	/// A register group parsed from a RegGroup element; signals link to it by matching Id.
	/// </summary>
	internal class RegGroupsXml
	{
		public string Id { get; set; }                   // Ид группы
		public string Name { get; set; }                 // Наименование группы
	}


	/// <summary>
	/// Type holds the SignalList "type" attribute, and the value "vector" switches event values to
	/// the magnitude-angle format.
	/// </summary>
	internal class SignalXml
	{
		public string Type { get; set; }                 // Тип списка сигналов
		public string Id { get; set; }                   // Ид сигнала
		public RegGroupsXml RegGroup { get; set; }       // Группа регистрации
		public string Name { get; set; }                 // Наименование сигнала
		
		public string MeasUnit { get; set; }			 // Единица измерения
	}

}
