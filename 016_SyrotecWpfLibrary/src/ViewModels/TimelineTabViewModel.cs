/*
 * Holds one timeline tab: a set of recorded events with their devices, categories and dates,
 * loaded from a saved file or fetched from an event service, and turns them into a filtered event
 * table and a scaled signal diagram. Loading fills the raw arrays; UpdateCommonData builds device
 * and category view models once; UpdateEventList filters the raw events into Events and per-signal
 * lists. UpdateEventList then settles the scale and redraws through SetScale and UpdateDiagram.
 * The diagram width, stride labels and marker position all derive from DateStart, DateEnd and
 * Scale.Value, so changing any of them needs a redraw to stay consistent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel.Configuration;
using System.Windows;
using Melrevio.CZGWpfPresentation.ViewModels;
using Syrotec.WpfLibrary.EventService;
using Syrotec.WpfLibrary.Properties;

namespace Syrotec.WpfLibrary.ViewModels
{
  public class TimelineTabViewModel: ViewModelBase
  {
    /// <summary>
    /// Raised directly by the three layout setters with the new visibility byte as sender; the full
    /// constructors subscribe OnLayoutChanged so all three checkbox properties refresh together.
    /// </summary>
    public EventHandler LayoutChanged;

    private readonly ECServiceClient _eventService;
    /// <summary>
    /// Raw events for the whole loaded range; UpdateEventList filters these by period, device,
    /// category, signal and name without changing them.
    /// </summary>
    private Event[] _events;

    public const string TimeFormat = "dd.MM.yyyy HH:mm:ss.FFF";
    private double _marker;

    private readonly string _filePath;

    public TimelineViewModel Owner
    {
      get;
      private set;
    }

    public string Title { get; set; }

    /// <summary>
    /// Layout mode: 1 shows only the table, 2 only the diagram, 3 both. The three properties below
    /// read it, and each setter selects its own mode.
    /// </summary>
    private byte _visibility = 3;

    public bool IsVisibleTableChecked
    {
      get
      {
        return _visibility == 1;
      }
      set
      {
        // Setting false is ignored, so the three properties act like radio buttons: only selecting
        // another mode clears this one.
        if (!value) return;
        _visibility = 1;
        LayoutChanged(_visibility, null);
      }
    }

    public bool IsVisibleDiagramChecked
    {
      get
      {
        return _visibility == 2;
      }
      set
      {
        if (!value) return;
        _visibility = 2;
        LayoutChanged(_visibility, null);
      }
    }

    public bool IsAllVisibleChecked
    {
      get
      {
        return _visibility == 3;
      }
      set
      {
        if (!value) return;
        _visibility = 3;
        LayoutChanged(_visibility, null);
      }
    }

    /// <summary>
    /// Refreshes all three layout properties because any change of _visibility flips two of them at
    /// once.
    /// </summary>
    private void OnLayoutChanged(object sender, System.EventArgs e)
    {
      RaisePropertyChanged(()=>IsVisibleTableChecked);
      RaisePropertyChanged(()=>IsVisibleDiagramChecked);
      RaisePropertyChanged(()=>IsAllVisibleChecked);
    }

    public bool _numColumnVisible = true;
    public bool NumColumnVisible
    {
      get
      {
        return _numColumnVisible;
      }
      set
      {
          _numColumnVisible = value;
          RaisePropertyChanged(() => NumColumnVisible);
      }
    }
    public bool _dateColumnVisible = true;
    public bool DateColumnVisible
    {
      get
      {
        return _dateColumnVisible;
      }
      set
      {
          _dateColumnVisible = value;
          RaisePropertyChanged(() => DateColumnVisible);
      }
    }
    public bool _timeColumnVisible = true;
    public bool TimeColumnVisible
    {
      get
      {
        return _timeColumnVisible;
      }
      set
      {
          _timeColumnVisible = value;
          RaisePropertyChanged(() => TimeColumnVisible);
      }
    }
    public bool _catColumnVisible = true;
    public bool CatColumnVisible
    {
      get
      {
        return _catColumnVisible;
      }
      set
      {
          _catColumnVisible = value;
          RaisePropertyChanged(() => CatColumnVisible);
      }
    }
    public bool _nameColumnVisible = true;
    public bool NameColumnVisible
    {
      get
      {
        return _nameColumnVisible;
      }
      set
      {
          _nameColumnVisible = value;
          RaisePropertyChanged(() => NameColumnVisible);
      }
    }
    public bool _valueColumnVisible = true;
    public bool ValueColumnVisible
    {
      get
      {
        return _valueColumnVisible;
      }
      set
      {
          _valueColumnVisible = value;
          RaisePropertyChanged(() => ValueColumnVisible);
      }
    }
    public bool _deviceColumnVisible = true;
    public bool DeviceColumnVisible
    {
      get
      {
        return _deviceColumnVisible;
      }
      set
      {
          _deviceColumnVisible = value;
          RaisePropertyChanged(() => DeviceColumnVisible);
      }
    }
    public bool _locColumnVisible = true;
    public bool LocColumnVisible
    {
      get
      {
        return _locColumnVisible;
      }
      set
      {
          _locColumnVisible = value;
          RaisePropertyChanged(() => LocColumnVisible);
      }
    }
    public bool _descrColumnVisible = true;
    public bool DescrColumnVisible
    {
      get
      {
        return _descrColumnVisible;
      }
      set
      {
          _descrColumnVisible = value;
          RaisePropertyChanged(() => DescrColumnVisible);
      }
    }
    public bool _relTimeColumnVisible = false;
    public bool RelTimeColumnVisible
    {
        get
        {
            return _relTimeColumnVisible;
        }
        set
        {
            _relTimeColumnVisible = value;
            RaisePropertyChanged(() => RelTimeColumnVisible);
        }
    }
    
    
    public ObservableCollection<RegEventViewModel> Events { get; private set; }
    public ObservableCollection<RegSignalViewModel> Signals { get; private set; }
    public ObservableCollection<RegCatViewModel> Categories { get; private set; }
    public List<RegDeviceViewModel> Devices { get; private set; }
    


    public DateTime DateStart { get; private set; }
    public DateTime DateEnd { get; private set; }

    public Device[] EventDevices { get; private set; }

    public DateTime[] EventDates { get; private set; }

    public Category[] EventCategories { get; private set; }

    public double StrideWidth { get; private set; }
    public List<DateTime> Strides { get; private set; }

    public System.Collections.IEnumerable StrideLines
    {
        get
        {
            // Every stride except the last, so one fewer line than labels is drawn. For example, 9
            // strides give 8 lines.
            return Strides.Take(Strides.Count - 1);
        }
    }

    public double Width { get; private set; }
    public ScaleItem Scale { get; private set; }
    public List<ScaleItem> ScaleItems { get; private set; }

    public string PeriodString
    {
        get
        {
            
        return Resources.TimelineTabViewModel_PeriodString + DateStart.ToString(TimeFormat) + " - " + DateEnd.ToString(TimeFormat);
        }
    }

    public string ScaleString
    {
      get
      {
        var dtbegin = new DateTime();
        // Scale.Value is diagram units per minute, so one unit lasts 60000 / Value ms. For
        // example, Value 2 gives 30000 ms, shown as 00:00:30.
        var dtend = dtbegin.AddMilliseconds(60000.0 / Scale.Value);
        return String.Format(Resources.TimelineTabViewModel_ScaleString, (dtend - dtbegin).ToString());
      }
    }

    public double Marker
    {
      get
      {
        return _marker;
      }
      set
      {
        _marker = value;
        RaisePropertyChanged(() => Marker);
        RaisePropertyChanged(() => MarkerTime);

        // Signal values depend on the marker position, so every move re-evaluates them.
        UpdateValues();
      }
    }

    public string MarkerTime
    {
      get
      {
        return "Маркер: " + MarkerTimeValue.ToString(TimeFormat);
      }
    }

    public DateTime MarkerTimeValue
    {
      get
      {
        // Maps the marker's position on the diagram to a time by its fraction of Width. For
        // example, Width 1440 and Marker 720 give the midpoint of the period. A zero Width yields
        // DateStart.
        var dt = (DateEnd - DateStart).TotalMilliseconds;
        var m = Width > 0 ? Marker / Width * dt : 0;
        return DateStart.AddMilliseconds(m);
      }
    }

    private bool IsEventsFromFile
    {
      get
      {
        return _filePath != null;
      }
    }

    /// <summary>
    /// Leaves Events, Signals, Categories, Scale and the raw arrays unset, with a single default
    /// device entry.
    /// </summary>
    public TimelineTabViewModel()
    {
      Devices = new List<RegDeviceViewModel> { new RegDeviceViewModel() };
    }

    /// <summary>
    /// Loads a saved timeline file and builds the table at once. The file fixes the period, so
    /// GetEvents later only narrows the window over these events.
    /// </summary>
    public TimelineTabViewModel(TimelineViewModel owner, string filepath)
    {
      Owner = owner;
      _filePath = filepath;

      LayoutChanged += OnLayoutChanged;
      
      Title = Path.GetFileName(_filePath);

      Events = new ObservableCollection<RegEventViewModel>();
      Signals = new ObservableCollection<RegSignalViewModel>();
      Categories = new ObservableCollection<RegCatViewModel>();
      Devices = new List<RegDeviceViewModel>();

      using(var fs = new FileStream(_filePath, FileMode.Open, FileAccess.Read))
      {
        // The binder restricts deserialization to the container and its element types; anything
        // else aborts with a SerializationException.
        var bf = new BinaryFormatter { Binder = new EventContainerBinder() };
        var container = (EventContainer)bf.Deserialize(fs);
        EventDates = container.EventDates;
        _events = container.Events;
        EventCategories = container.EventCategories;
        EventDevices = container.EventDevices;
        DateStart = container.StartDate;
        DateEnd = container.EndDate;
      }
      
      ScaleItems = ScaleItem.CreateList();
      // Throws if no scale item is marked Checked, because First has no fallback.
      Scale = ScaleItems.First(i => i.Checked);

      Strides = new List<DateTime>();

      UpdateCommonData();
      UpdateEventList();
    }

    /// <summary>
    /// Connects to an event service on the given server but loads nothing; data arrives through
    /// GetCommonData and GetEvents. A non-zero testcount skips the service client and fills Events
    /// with sample rows instead.
    /// </summary>
    public TimelineTabViewModel(TimelineViewModel owner, string server, int port, int testcount = 0)
    {
      Owner = owner;
      

      LayoutChanged += OnLayoutChanged;
      // Keeps only the host part of "host:port"; the loopback address gets a fixed local title.
      var serverAddress = server.Split(':').First();
      Title = server.Contains("127.0.0.1") ? "Этот компьютер" : serverAddress;
        
      if (testcount == 0)
      {
          // Создание клиентского интерфейса
          var section = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
          // Takes the first client endpoint from the application configuration and swaps its
          // "localhost:7499" part for the target host and port.
          var endpoint = section.Endpoints[0].Address.ToString().Replace("localhost:7499", string.Format("{0}:{1}", serverAddress, port));
          // Конструктор клиента служебных команд ECService
          _eventService = new ECServiceClient("BasicHttpBinding_IECService", endpoint);
      }
      

      Events = new ObservableCollection<RegEventViewModel>();
      Signals = new ObservableCollection<RegSignalViewModel>();
      Categories = new ObservableCollection<RegCatViewModel>();
      Devices = new List<RegDeviceViewModel>();

      // Adds two sample events per iteration, so testcount 3 gives six rows.
      for (int i = 0; i < testcount; i++)
      {
          Events.Add(new RegEventViewModel
          {
              Index = 1,
              Time = new DateTime(2015, 2, 9, 11, 54, 33, 888),
              Category = "Д",
              Name = "073 Съем сигнализации",
              Value = 1,
              DeviceName = "[15334] БЭ2704 021 (АТ-1)",
              DeviceLocation = @"Присоединение 110кВ",
              DeviceDescription = @"ЭКРА БЭ2704 021",
          });
          Events.Add(new RegEventViewModel
          {
              Index = 2,
              Time = new DateTime(2015, 2, 9, 11, 54, 35, 777),
              Category = "Д",
              Name = "065 Пуск УРОВ от внешних защит",
              Value = 0,
              DeviceName = "[15345] БЭ2704 019 (АТ-1)",
              DeviceLocation = @"Присоединение 110кВ",
              DeviceDescription = @"ЭКРА БЭ2704 019",
          });
      }

      // Defaults the period to today, from midnight to the last tick before the next midnight.
      DateStart = DateTime.Now.Date;
      DateEnd = DateTime.Now.Date.AddDays(1).AddTicks(-1);
      ScaleItems = ScaleItem.CreateList();
      Scale = ScaleItems.First(i => i.Checked);

      Strides = new List<DateTime>();

    }

    public void GetCommonData()
    {
        // Cleared first, so EventDates is empty rather than stale if the service call fails part
        // way.
        EventDates = new DateTime[0];
        _eventService.Open();
        EventDevices = _eventService.GetDevices();
        EventDates = _eventService.GetEventDates();
        EventCategories = _eventService.GetCategories();
        _eventService.Close();
    }

    public void UpdateCommonData()
    {
      // Runs only while Devices is still empty and device data exists, so the device and category
      // view models are built once and later calls keep their Checked states.
      if (!Devices.Any() && EventDevices != null)
      {
        Devices = EventDevices.Select(d => new RegDeviceViewModel(this, d)).ToList();

        Categories.Clear();
        foreach (var cat in EventCategories.Select(c => new RegCatViewModel(this, c)).ToList())
          Categories.Add(cat);
      }
    }

    /// <summary>
    /// Sets the period before the source check, so for a file source this only changes the window
    /// UpdateEventList filters by. Call UpdateEventList afterwards to see the result.
    /// </summary>
    public void GetEvents(DateTime start, DateTime end)
    {
      DateStart = start;
      DateEnd = end;
      if (IsEventsFromFile) return;
      _eventService.Open();
      _events = _eventService.GetEvents(start, end);
    }

    public void UpdateEventList(string filter = null)
    {
      // Without device data nothing is cleared or redrawn. A null _events clears the table and
      // signal lists but returns before rescaling.
      if (EventDevices == null) return;
      RaisePropertyChanged(() => PeriodString);
      Events.Clear();

      
      var regEvents = new List<RegEventViewModel>();

      var needSort = false;
      // Signals themselves are kept across calls so their Checked states persist; only their event
      // lists are rebuilt.
      foreach (var s in Signals) s.Events.Clear();
      if (_events == null) return;
      for (int i = 0; i < _events.Length; i++)
      {
          Event e = _events[i];
          if (e.Time < DateStart || e.Time > DateEnd) continue;
          // The event name is lowercased, but the filter is compared as given.
          if (!String.IsNullOrEmpty(filter) && !e.Name.ToLower().Contains(filter)) continue;
          // First throws if an event refers to a device or category id that is not in Devices or
          // Categories.
          var device = Devices.First(d => d.Id == e.DeviceId);
          if (!device.Checked) continue;
          // Set for any matching device with a non-zero offset, even if the event is later dropped
          // by category or signal; only then is the list re-sorted by Time.
          if (device.OffsetValue != 0) needSort = true;
          var cat = Categories.First(c => c.Id == e.CatId);
          if (!cat.Checked) continue;
          
          var signal = Signals.FirstOrDefault(s => s.Id == e.SignalId);
          // A signal not yet seen is allowed through and created below; an existing unchecked
          // signal hides all its events.
          if (signal != null && !signal.Checked) continue;

          // Index is the position in the raw array plus one, so numbering stays stable while
          // filters hide rows.
          var de = new RegEventViewModel(i + 1, e, device, cat.CategoryInfo);
          regEvents.Add(de);
          if (signal == null)
          {
              signal = new RegSignalViewModel(this, e.SignalId, e.Name, e.CatId, device);
              Signals.Add(signal);
          }
          signal.Events.Add(de);

      }

      if (needSort) regEvents.Sort((x, y) => x.Time.CompareTo(y.Time));

      foreach (var e in regEvents)
      {
          Events.Add(e);
      }
      // попытка уменьшить масштаб
      while (ScaleItems.IndexOf(Scale) > 0 && !CanScale(Scale))
      {
        Scale.Checked = false;
        Scale = ScaleItems[ScaleItems.IndexOf(Scale) - 1];
        Scale.Checked = true;
      }
      SetScale(Scale);
    }

    public bool CanScale(ScaleItem scaleItem)
    {
      // Width equals minutes times Scale.Value, so this caps the diagram below 50000 units. A
      // one-day period (1440 minutes) allows Value 30 (43200) but not 40 (57600).
      var dt = (DateEnd - DateStart).TotalMinutes;

      return dt*scaleItem.Value < 50000;
    }

    public void UpdateDiagram()
    {
      UpdateStrides();
      foreach (var s in Signals)
      {
        s.UpdateRects();
      }

      // Keeps the marker inside the new diagram width. Assigning it also re-evaluates signal
      // values through the setter.
      Marker = Marker > Width ? Width : Marker;
    }

    public void UpdateValues()
    {
      foreach (var s in Signals)
      {
        // A signal reads 1 when the marker falls inside any of its rectangles, edges included.
        s.Value = s.Rects.Any(r => r.Left <= Marker && r.Right >= Marker) ? 1 : 0;
      }
    }

    public void UpdateStrides()
    {
      var msDelta = (DateEnd - DateStart).TotalMilliseconds;

      // For example, one hour (3600000 ms) at Value 2 gives Width 120.
      Width = msDelta * Scale.Value / 60000;

      StrideWidth = 120;
      // Time covered by one 120-unit stride: 120 × 60000 / Value ms. At Value 2 that is one hour
      // per stride.
      var scaleStride = 7200000 / Scale.Value;
      // Rounded up so the last partial stride still gets a label. For example, Width 1000 gives 9
      // strides.
      var count = (int)Math.Ceiling(Width / StrideWidth);
      Strides = new List<DateTime>();
      for (int i = 0; i < count; i++)
      {
        var dt = DateStart.AddMilliseconds(i * scaleStride);

        Strides.Add(dt);
      }

      RaisePropertyChanged(() => Strides);
      RaisePropertyChanged(() => StrideLines);

      RaisePropertyChanged(() => Width);
    }

    public double SetScale(ScaleItem scaleItem)
    {
        // Returns 1 for a null item without changing anything.
        if (scaleItem == null) return 1;
      // Ratio of new to old units per minute; multiplying Marker by it keeps the marker on the
      // same time.
      var coef = scaleItem.Value / Scale.Value;

      Scale.Checked = false;
      // Scale must be replaced before UpdateDiagram so Width and the strides use the new value.
      // The marker clamp there still works on the old-scale position before it is multiplied by
      // coef.
      Scale = scaleItem;
      RaisePropertyChanged(() => ScaleString);
      UpdateDiagram();
      Scale.Checked = true;

      Marker *= coef;

      return coef;
    }

    public double ScaleDown()
    {
      // Moves one item toward the start of ScaleItems. Returns 1 at the first item, otherwise the
      // coefficient from SetScale.
      var i = ScaleItems.IndexOf(Scale);
      if (i > 0)
      {
        return SetScale(ScaleItems[i - 1]);
      }

      return 1;
    }

    public double ScaleUp()
    {
      var i = ScaleItems.IndexOf(Scale);

      // At the last item, or when the next item would exceed the CanScale limit, nothing changes
      // and 1 is returned; the latter case also shows a warning.
      if (i == ScaleItems.Count-1)
        return 1;
      if (!CanScale(ScaleItems[i + 1]))
      {
        MessageBox.Show(Resources.TimelineTabViewModel_ScaleUp_CannotScale, Melrevio.Common.Properties.Resources.Melrevio_ARM_Warning, MessageBoxButton.OK, MessageBoxImage.Warning);
        return 1;
      }
      return SetScale(ScaleItems[i + 1]);
    }



    private EventContainer GetEventContainer()
    {
      var container = new EventContainer();
      // Packs the same fields the file constructor reads back, including the current period, so a
      // saved file reopens on the same window.
      container.Events = _events;
      container.EventDevices = EventDevices;
      container.EventCategories = EventCategories;
      container.EventDates = EventDates;
      container.StartDate = DateStart;
      container.EndDate = DateEnd;
      return container;
    }

    public void SaveToFile(string filename)
    {
      using(var fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
      {
        var container = GetEventContainer();
        var bf = new BinaryFormatter();
        // Writes with the default binder; reading uses EventContainerBinder, which accepts exactly
        // the types written here.
        bf.Serialize(fs, container);
      }
    }

    /// <summary>
    /// Lets a timeline file bind only to the types SaveToFile writes: EventContainer and its arrays of
    /// devices, categories and events (its dates are DateTime).
    /// </summary>
    private sealed class EventContainerBinder : SerializationBinder
    {
      public override Type BindToType(string assemblyName, string typeName)
      {
        // With throwOnError false an unknown name gives null, which fails the check below and
        // throws.
        var type = Type.GetType(typeName + ", " + assemblyName, false);
        var elementType = type;
        // Unwraps arrays (and other element-bearing types) so that, for example, Event[] is judged
        // by Event.
        while (elementType != null && elementType.HasElementType)
          elementType = elementType.GetElementType();
        if (elementType != typeof(EventContainer) && elementType != typeof(Device) &&
            elementType != typeof(Category) && elementType != typeof(Event))
          throw new SerializationException("Type is not allowed: " + typeName);
        return type;
      }
    }

  }
}
