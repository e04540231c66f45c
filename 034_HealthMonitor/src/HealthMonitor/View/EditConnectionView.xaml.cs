/*
 * Runs a modal dialog for adding or editing one connection line. The window gets its view model
 * from DataContext and starts it in add or edit mode. On OK it checks the connection, the
 * auto-oscill settings and an optional caller check, then closes with a true result. Choosing a
 * connection type swaps in an Ethernet, USB or COM view model, which reads from and writes to
 * TermConnectionData; AutoOscillSettingsViewModel does the same for TermConnectionOscillSettings.
 * GenerateNewLineSettings joins both parts into a LineSettings and needs a connection type to be
 * chosen first.
 */
namespace HealthMonitor.View
{
  using System;
  using System.Collections.Generic;
  using System.IO.Ports;
  using System.Linq;
  using System.Windows;
  using System.Windows.Input;

  using Arm4.Model;
  using Arm4.View;

  using Cfg.Modbus;
  using Cfg.Properties;

  using Message = Arm4.View.Message;

  /// <summary>
  /// Interaction logic for EditConnectionView.xaml
  /// </summary>
  public partial class EditConnectionView
  {
    /// <summary>
    /// Casts whatever DataContext holds on every read, so that context must be an
    /// EditConncetionViewModel by the time the constructors call Init.
    /// </summary>
    private EditConncetionViewModel ViewModel
    {
      get { return (EditConncetionViewModel)DataContext; }
    }

    /// <summary>
    /// Builds a new TermConnectionData from the current inputs on each read, so it reflects edits
    /// made after the dialog opened.
    /// </summary>
    public TermConnectionData TermConnectionData
    {
      get { return ViewModel.BaseConnection.GetTermConnection(); }
    }

    /// <summary>
    /// Optional extra check run by OkClick on the proposed LineSettings: a non-null string is shown
    /// as the error and keeps the dialog open, while null (or no function set) lets it close.
    /// </summary>
    public Func<LineSettings, string> ValidationFunc { get; set; }

    public EditConnectionView(LineSettings lineSettings)
    {
      InitializeComponent();
      Icon = Utility.CreateResourceBitmapImage("app.ico");
      ViewModel.Init(lineSettings);
      Title = Cfg.Properties.Resources.Editing;
    }

    public EditConnectionView(string createConncectionName)
    {
      InitializeComponent();
      Icon = Utility.CreateResourceBitmapImage("app.ico");
      ViewModel.Init(createConncectionName);
      Title = Cfg.Properties.Resources.Adding;
    }

    /// <summary>
    /// Checks run in a fixed order and stop at the first failure: a type must be chosen, then the
    /// connection fields, then the auto-oscill settings, then ValidationFunc. The null check must
    /// come first because GenerateNewLineSettings reads BaseConnection.
    /// </summary>
    private void OkClick(object sender, RoutedEventArgs e)
    {
      if (ViewModel.BaseConnection == null)
      {
        Message.Error(Cfg.Properties.Resources.SelectTypeConnection, this);
        return;
      }

      string errorMsg;
      // Short-circuit means the auto-oscill settings are checked only once the connection is
      // valid, so errorMsg always holds the first failure.
      if (!ViewModel.BaseConnection.IsValid(out errorMsg) || !ViewModel.AutoOscillSettings.IsValid(out errorMsg))
      {
        Message.Error(errorMsg, this);
        return;
      }

      var oscMsg = ValidationFunc?.Invoke(GenerateNewLineSettings());

      if (oscMsg != null)
      {
        Message.Error(oscMsg, this);
        return;
      }

      // In WPF, setting DialogResult on a window shown modally closes it and hands true back to
      // the caller of ShowDialog.
      DialogResult = true;
    }

    /// <summary>
    /// Fills in the IP of the terminal picked in the search dialog. This only works while an
    /// Ethernet connection is selected; for USB, COM or no type, the `as` cast gives null and the
    /// choice is dropped.
    /// </summary>
    private void SearchTerminalMouseDown(object sender, MouseButtonEventArgs e)
    {
      var searchDialog = new SearchDialog(false, null) { Owner = this };
      var result = DialogService.ShowDialog(searchDialog);
      if (result != true)
        return;

      var searchInfo = (TermSearchInfoViewmodel)searchDialog.TermList.SelectedItem;

      var cnViewModel = ViewModel.BaseConnection as EthernetConnectionViewModel;

      if (cnViewModel != null)
        cnViewModel.IpAddress.Value = searchInfo.IP;
    }

    /// <summary>
    /// Edits the mail settings in a child dialog and copies the result back only when that dialog
    /// returns true, so cancelling leaves the current settings as they were.
    /// </summary>
    private void OscMailSettings_OnClick(object sender, RoutedEventArgs e)
    {
      var oscMailSettingsView = new OscMailSettingsView(ViewModel.AutoOscillSettings.OscMailSettings) { Owner = this };
      var result = DialogService.ShowDialog(oscMailSettingsView);
      if (result != true)
        return;

      ViewModel.AutoOscillSettings.OscMailSettings.Update(oscMailSettingsView.GetOscMailSettingsResult());
    }

    /// <summary>
    /// Dereferences BaseConnection without a check, so callers must make sure a type is selected,
    /// as OkClick does.
    /// </summary>
    public LineSettings GenerateNewLineSettings()
    {
      var newLineSetting = new LineSettings
      {
        TermConnectionData = ViewModel.BaseConnection.GetTermConnection(),
        OscillSettings = ViewModel.AutoOscillSettings.GetAutoOscillSettings()
      };
      return newLineSetting;
    }
  }

  /// <summary>
  /// Holds the dialog state: the selected connection type, the connection view model built for it,
  /// and the auto-oscill settings, which survive type changes.
  /// </summary>
  class EditConncetionViewModel : Telerik.Windows.Controls.ViewModelBase
  {
    public ConnectionTypeItem Type
    {
      get { return _type; }
      // Each selection builds a fresh connection view model, so values typed for the previous type
      // are dropped. In add mode the name passed to Init(string) is copied into the new
      // connection.
      set
      {
        _type = value;
        switch (value.ConnectionType)
        {
          case Melrevio.Base.ConnectionType.Ethernet:
            BaseConnection = new EthernetConnectionViewModel();
            break;
          case Melrevio.Base.ConnectionType.USB:
            BaseConnection = new UsbConnectionViewModel();
            break;
          case Melrevio.Base.ConnectionType.COM:
            BaseConnection = new ComConnectionViewModel();
            break;
        }
        if (IsAdd)
          BaseConnection.Name = _createConncectionName;
        OnPropertyChanged(nameof(Type));
        OnPropertyChanged(nameof(BaseConnection));
      }
    }

    public List<ConnectionTypeItem> Types { get; }

    public BaseConnectionViewModel BaseConnection { get; private set; }
    public bool IsAdd { get; set; }

    public AutoOscillSettingsViewModel AutoOscillSettings { get; set; }
    private string _createConncectionName;
    private ConnectionTypeItem _type;

    public EditConncetionViewModel()
    {
      Types = new List<ConnectionTypeItem>
      {
        new ConnectionTypeItem(Melrevio.Base.ConnectionType.Ethernet, "TCP/IP"),
        new ConnectionTypeItem(Melrevio.Base.ConnectionType.USB, "USB"),
        new ConnectionTypeItem(Melrevio.Base.ConnectionType.COM, "COM")
      };
      AutoOscillSettings = new AutoOscillSettingsViewModel();
    }

    /// <summary>
    /// Edit mode: setting Type first creates the matching connection view model, which SetData then
    /// fills. Reversing the order would fill a view model that is then replaced. First throws if
    /// the stored type is not among Types. With null settings no type is selected, and OK reports
    /// SelectTypeConnection.
    /// </summary>
    public void Init(LineSettings lineSettings)
    {
      IsAdd = false;
      OnPropertyChanged(nameof(IsAdd));
      if (lineSettings != null)
      {
        Type = Types.First(t => t.ConnectionType == lineSettings.TermConnectionData.ConnectionType);
        BaseConnection.SetData(lineSettings.TermConnectionData);
        AutoOscillSettings.SetData(lineSettings.OscillSettings);
      }
    }

    /// <summary>
    /// Add mode selects no type, so BaseConnection stays null until the user picks one; the stored
    /// name is applied then by the Type setter.
    /// </summary>
    public void Init(string createConncectionName)
    {
      IsAdd = true;
      OnPropertyChanged(nameof(IsAdd));
      _createConncectionName = createConncectionName;
    }
  }

  class ConnectionTypeItem : Telerik.Windows.Controls.ViewModelBase
  {
    public string Name { get; }
    public Melrevio.Base.ConnectionType ConnectionType { get; }
    public bool IsEthernet => ConnectionType == Melrevio.Base.ConnectionType.Ethernet;
    public bool IsUSB => ConnectionType == Melrevio.Base.ConnectionType.USB;
    public bool IsCOM => ConnectionType == Melrevio.Base.ConnectionType.COM;

    public ConnectionTypeItem(Melrevio.Base.ConnectionType conncetionType, string name)
    {
      ConnectionType = conncetionType;
      Name = name;
    }
  }

  /// <summary>
  /// Shared name handling for all connection kinds. GetTermConnection, SetData and IsValid are
  /// overridden, and each override builds on the base for the name fields.
  /// </summary>
  abstract class BaseConnectionViewModel : Telerik.Windows.Controls.ViewModelBase
  {
    public bool HasName
    {
      get { return _hasName; }
      set
      {
        _hasName = value;
        OnPropertyChanged(nameof(HasName));
      }
    }

    public string Name
    {
      get { return _name; }
      set
      {
        _name = value;
        OnPropertyChanged(nameof(Name));
      }
    }

    public TermAddressViewModel ModbusAddress { get; set; }
    private bool _hasName;
    private string _name;
    protected BaseConnectionViewModel()
    {
      // Defaults the Modbus address to "1". Of the shown subclasses, only the COM one writes
      // ModbusAddress into TermConnectionData.
      ModbusAddress = new TermAddressViewModel { Value = "1" };
    }

    public virtual TermConnectionData GetTermConnection()
    {
      return new TermConnectionData();
    }

    public virtual void SetData(TermConnectionData termConnectionData)
    {
      HasName = termConnectionData.HasName;
      // Trims the stored name, so " Line1 " loads as "Line1"; a null name stays null.
      Name = termConnectionData.Name?.Trim();
      OnPropertyChanged(nameof(Name));
    }

    public virtual bool IsValid(out string errorMessage)
    {
      // A name is required only when HasName is set, and whitespace alone counts as empty.
      if (HasName && string.IsNullOrWhiteSpace(Name))
      {
        errorMessage = Resources.NameSelectCannotBeEmpty;
        return false;
      }
      errorMessage = string.Empty;
      return true;
    }
  }

  class EthernetConnectionViewModel : BaseConnectionViewModel
  {
    public IpAddressViewModel IpAddress { get; private set; }
    public TcpPortViewModel Port { get; set; }
    public bool HasGate { get; set; }

    public IpAddressViewModel GateIpAddress { get; private set; }
    public TcpPortViewModel GatePort { get; set; }

    public EthernetConnectionViewModel()
    {
      IpAddress = new IpAddressViewModel();
      // Both ports default to 502 and are stored as strings in the port view models.
      Port = new TcpPortViewModel { Value = 502.ToString() };

      GateIpAddress = new IpAddressViewModel();
      GatePort = new TcpPortViewModel { Value = 502.ToString() };
    }

    /// <summary>
    /// Fields that are switched off are written as neutral values: with HasName false the name
    /// becomes empty, and with HasGate false the gate IP becomes empty and the gate port 502,
    /// whatever the inputs hold.
    /// </summary>
    public override TermConnectionData GetTermConnection()
    {
      return new TermConnectionData
      {
        HasName = HasName,
        Name = HasName ? Name : string.Empty,
        ConnectionType = Melrevio.Base.ConnectionType.Ethernet,
        Address = IpAddress.Value,
        Port = Port.ValueToUshort,
        HasGate = HasGate,
        GateIpAddress = HasGate ? GateIpAddress.Value : string.Empty,

        GatePort = HasGate ? GatePort.ValueToUshort : 502,
      };
    }

    public override void SetData(TermConnectionData termConnectionData)
    {
      base.SetData(termConnectionData);
      IpAddress.Value = termConnectionData.Address;
      Port.Value = termConnectionData.Port.ToString();
      HasGate = termConnectionData.HasGate;
      GateIpAddress.Value = termConnectionData.GateIpAddress;
      GatePort.Value = termConnectionData.GatePort.ToString();
      // HasGate is an auto-property that raises no change event, so the notification is sent here
      // after loading.
      OnPropertyChanged(nameof(HasGate));
    }

    /// <summary>
    /// Checks the name first, then the IP and port; the gate IP and port are checked only when
    /// HasGate is set. Each failure reports that input's own Error text.
    /// </summary>
    public override bool IsValid(out string errorMessage)
    {
      if (!base.IsValid(out errorMessage))
        return false;
      if (!IpAddress.IsValid)
      {
        errorMessage = IpAddress.Error;
        return false;
      }
      if (!Port.IsValid)
      {
        errorMessage = Port.Error;
        return false;
      }
      if (HasGate)
      {
        if (!GateIpAddress.IsValid)
        {
          errorMessage = GateIpAddress.Error;
          return false;
        }
        if (!GatePort.IsValid)
        {
          errorMessage = GatePort.Error;
          return false;
        }
      }
      errorMessage = null;
      return true;
    }
  }

  class UsbConnectionViewModel : BaseConnectionViewModel
  {
    public List<string> UsbItems { get; private set; }
    public string UsbAddress { get; set; }

    public UsbConnectionViewModel()
    {
      UpdateUsbItems();
    }

    /// <summary>
    /// Reloads the device list and preselects its first entry. With no devices UsbAddress is not
    /// set, so on a new instance it stays null and IsValid fails.
    /// </summary>
    public void UpdateUsbItems()
    {
      UsbItems = ModbusRtuClient.GetUSBSettingsMC(null).ToList();
      if (UsbItems.Any())
        UsbAddress = UsbItems.First();
    }

    public override TermConnectionData GetTermConnection()
    {
      return new TermConnectionData
      {
        HasName = HasName,
        Name = HasName ? Name : string.Empty,
        ConnectionType = Melrevio.Base.ConnectionType.USB,
        Address = UsbAddress
      };
    }

    public override void SetData(TermConnectionData termConnectionData)
    {
      base.SetData(termConnectionData);
      // A stored address that is not in the current device list is ignored, so the preselected
      // first device stays chosen; for example, an unplugged device loads as whichever device is
      // listed first.
      if (UsbItems.Contains(termConnectionData.Address))
        UsbAddress = termConnectionData.Address;
      OnPropertyChanged(nameof(UsbAddress));
    }

    public override bool IsValid(out string errorMessage)
    {
      if (!base.IsValid(out errorMessage))
        return false;
      if (string.IsNullOrEmpty(UsbAddress))
      {
        errorMessage = Resources.SelectUsbDevice;
        return false;
      }
      errorMessage = string.Empty;
      return true;
    }
  }

  class ComConnectionViewModel : BaseConnectionViewModel
  {
    public List<string> ComItems { get; private set; }
    public List<int> ComSpeedItems { get; }
    public string ComAddress { get; set; }
    /// <summary>
    /// This setter raises no change event, so SetData has to raise ComSpeed itself.
    /// </summary>
    public int ComSpeed
    {
      get { return _comSpeed; }
      set { _comSpeed = value; }
    }
    /// <summary>
    /// 115200 is the speed used when no stored data is loaded.
    /// </summary>
    private int _comSpeed = 115200;

    public ComConnectionViewModel()
    {
      UpdateComItems();
      ComSpeedItems = ModbusRtuClient.GetComPortSpeeds().ToList();
    }

    /// <summary>
    /// Lists the serial port names present on this machine and preselects the first one, following
    /// the same rule as the USB list.
    /// </summary>
    public void UpdateComItems()
    {
      ComItems = SerialPort.GetPortNames().ToList();
      if (ComItems.Any())
        ComAddress = ComItems.First();
    }

    public override TermConnectionData GetTermConnection()
    {
      return new TermConnectionData
      {
        HasName = HasName,
        Name = HasName ? Name : string.Empty,
        ConnectionType = Melrevio.Base.ConnectionType.COM,
        Address = ComAddress,
        ComSpeed = ComSpeed,
        ModbusAddress = ModbusAddress.ValueToUshort
      };
    }

    public override void SetData(TermConnectionData termConnectionData)
    {
      base.SetData(termConnectionData);
      // A stored port that is not currently present is ignored, while the stored speed is taken as
      // it is, even if it is not in ComSpeedItems.
      if (ComItems.Contains(termConnectionData.Address))
        ComAddress = termConnectionData.Address;
      ComSpeed = termConnectionData.ComSpeed;
      OnPropertyChanged(nameof(ComAddress));
      OnPropertyChanged(nameof(ComSpeed));
    }

    public override bool IsValid(out string errorMessage)
    {
      if (!base.IsValid(out errorMessage))
        return false;
      if (string.IsNullOrEmpty(ComAddress))
      {
        errorMessage = Resources.SelectComPort;
        return false;
      }

      errorMessage = string.Empty;
      return true;
    }
  }

  /// <summary>
  /// Edits the automatic load, naming, mail and logging options for one connection, and converts
  /// them to and from TermConnectionOscillSettings.
  /// </summary>
  class AutoOscillSettingsViewModel : Telerik.Windows.Controls.ViewModelBase
  {
    public bool OscLoadEnable
    {
      get { return _oscLoadEnable; }
      set
      {
        _oscLoadEnable = value;
        OnPropertyChanged(nameof(OscLoadEnable));
      }
    }
    private bool _oscLoadEnable;
    private OscNameFormatItem _oscNameFormatItem;
    private OscFileFormatItem _oscFileFormatItem;
    private string _oscNamePrefix;

    public int OscLoadUpdatesPeriod { get; set; }
    public List<OscNameFormatItem> OscNameFormats { get; }
    public OscNameFormatItem OscNameFormatItem
    {
      get { return _oscNameFormatItem; }
      set
      {
        _oscNameFormatItem = value;
        OnPropertyChanged(nameof(OscNameFormatItem));
        // IsOscNameFormatCustom is derived from this selection, so its change is raised too.
        OnPropertyChanged(nameof(IsOscNameFormatCustom));
      }
    }

    public List<OscFileFormatItem> OscFileFormats { get; }

    public OscFileFormatItem OscFileFormatItem
    {
      get { return _oscFileFormatItem; }
      set
      {
        _oscFileFormatItem = value;
        OnPropertyChanged(nameof(OscFileFormatItem));
      }
    }

    /// <summary>
    /// Stores the value and notifies listeners before validating, so an invalid prefix stays in the
    /// field when the ValidationException is thrown. SetData writes the field directly, so loading
    /// a stored prefix never throws.
    /// </summary>
    public string OscNamePrefix
    {
      get { return _oscNamePrefix; }
      set
      {
        _oscNamePrefix = value;
        OnPropertyChanged(nameof(OscNamePrefix));
        string errorMsg;
        if (!TermConnectionOscillSettings.ValidateOscNamePrefix(value, out errorMsg))
          throw new System.ComponentModel.DataAnnotations.ValidationException(errorMsg);
      }
    }

    public bool IsOscNameFormatCustom => OscNameFormatItem.OscNameFormat == OscNameFormat.Custom;
    public OscMailSettings OscMailSettings { get; set; }

    /// <summary>
    /// Forwards to the OscMailSettings object, so replacing that object in SetData requires this
    /// property to be raised again.
    /// </summary>
    public bool OscMailEnable
    {
      get { return OscMailSettings.OscMailEnable; }
      set
      {
        OscMailSettings.OscMailEnable = value;
        OnPropertyChanged(nameof(OscMailEnable));
      }
    }

    public bool OscLoggingEnable
    {
      get { return _oscLoggingEnable; }
      set
      {
        _oscLoggingEnable = value;
        OnPropertyChanged(nameof(OscLoggingEnable));
      }
    }
    private bool _oscLoggingEnable = true;

    public List<OscLoggingMsgTypeItem> OscLoggingMsgTypes { get; }
    public OscLoggingMsgTypeItem OscLoggingMsgTypeItem { get; set; }

    /// <summary>
    /// Defaults: the first file format, the Default naming format, an update period of 30000, and
    /// the Default logging level chosen by value rather than by its position in the list.
    /// </summary>
    public AutoOscillSettingsViewModel()
    {
      OscFileFormats = new List<OscFileFormatItem>
      {
        new OscFileFormatItem(OscFileFormat.CfgDarHdrInf, Resources.CfgDatHdrInfFormat),
        new OscFileFormatItem(OscFileFormat.Cff, Resources.CffFormat)
      };
      OscFileFormatItem = OscFileFormats.First();

      OscNameFormats = new List<OscNameFormatItem>
      {
        new OscNameFormatItem(OscNameFormat.Default, Resources.Default),
        new OscNameFormatItem(OscNameFormat.Name_RAS, Resources.OscNameFormatNameRas),
        new OscNameFormatItem(OscNameFormat.Custom, Resources.SetManually)
      };

      OscNameFormatItem = OscNameFormats.First();
      OscLoadUpdatesPeriod = 30000;

      OscMailSettings = new OscMailSettings();

      OscLoggingMsgTypes = new List<OscLoggingMsgTypeItem>
      {
        new OscLoggingMsgTypeItem(OscLoggingMsgType.Error, Resources.ErrorOnly),
        new OscLoggingMsgTypeItem(OscLoggingMsgType.Default, Resources.Default),
        new OscLoggingMsgTypeItem(OscLoggingMsgType.Extended, Resources.Extended)
      };

      OscLoggingMsgTypeItem = OscLoggingMsgTypes.First(o => o.OscLoggingMsgType == OscLoggingMsgType.Default);
    }

    /// <summary>
    /// Each First call throws if the stored enum value has no entry in the matching list. Raises
    /// OscNamePrefix and OscLoadUpdatesPeriod by hand because those values were set without going
    /// through a notifying setter.
    /// </summary>
    public void SetData(TermConnectionOscillSettings lineSettingsOscillSettings)
    {
      OscLoadEnable = lineSettingsOscillSettings.OscLoadEnable;
      OscFileFormatItem = OscFileFormats.First(f => f.OscFileFormat == lineSettingsOscillSettings.OscFileFormat);
      OscNameFormatItem = OscNameFormats.First(f => f.OscNameFormat == lineSettingsOscillSettings.OscNameFormat);
      _oscNamePrefix = lineSettingsOscillSettings.OscNamePrefix;
      OscLoadUpdatesPeriod = lineSettingsOscillSettings.OscLoadUpdatesPeriod;
      OnPropertyChanged(nameof(OscLoadEnable));
      OnPropertyChanged(nameof(OscNamePrefix));
      OnPropertyChanged(nameof(OscLoadUpdatesPeriod));

      OscMailSettings = (OscMailSettings)lineSettingsOscillSettings.OscMailSettings.Clone();

      OnPropertyChanged(nameof(OscMailEnable));
      OscLoggingEnable = lineSettingsOscillSettings.OscLoggingEnable;

      OscLoggingMsgTypeItem = OscLoggingMsgTypes.First(f =>
        f.OscLoggingMsgType == lineSettingsOscillSettings.OscLoggingMsgType);
      OnPropertyChanged(nameof(OscLoggingMsgTypeItem));
    }

    public TermConnectionOscillSettings GetAutoOscillSettings()
    {
      return new TermConnectionOscillSettings
      {
        OscLoadEnable = OscLoadEnable,
        OscFileFormat = OscFileFormatItem.OscFileFormat,
        OscNameFormat = OscNameFormatItem.OscNameFormat,
        OscNamePrefix = OscNamePrefix,
        OscLoadUpdatesPeriod = OscLoadUpdatesPeriod,
        OscMailSettings = OscMailSettings,
        OscLoggingEnable = OscLoggingEnable,
        OscLoggingMsgType = OscLoggingMsgTypeItem.OscLoggingMsgType
      };
    }

    /// <summary>
    /// Checks only what matters for the enabled features. With OscLoadEnable false it always
    /// passes. The prefix is checked only for Custom naming, and the mail settings only when mail
    /// is also enabled.
    /// </summary>
    public bool IsValid(out string errorMsg)
    {
      if (OscLoadEnable && OscNameFormatItem.OscNameFormat == OscNameFormat.Custom &&
          !TermConnectionOscillSettings.ValidateOscNamePrefix(OscNamePrefix, out errorMsg))
        return false;

      if (OscLoadEnable && OscMailEnable && !OscMailSettings.CheckNotEmptyProperties())
      {
        errorMsg = Resources.TheMailClientIsNotConfigured;
        return false;
      }
      errorMsg = string.Empty;
      return true;
    }
  }

  /// <summary>
  /// Pairs a naming format with its display name for list selection; the two item classes below
  /// follow the same pattern for file formats and logging levels.
  /// </summary>
  class OscNameFormatItem : Telerik.Windows.Controls.ViewModelBase
  {
    public string Name { get; }
    public OscNameFormat OscNameFormat { get; }
    public OscNameFormatItem(OscNameFormat oscNameFormat, string name)
    {
      OscNameFormat = oscNameFormat;
      Name = name;
    }
  }

  class OscFileFormatItem : Telerik.Windows.Controls.ViewModelBase
  {
    public string Name { get; }
    public OscFileFormat OscFileFormat { get; }
    public OscFileFormatItem(OscFileFormat oscFileFormat, string name)
    {
      OscFileFormat = oscFileFormat;
      Name = name;
    }
  }

  class OscLoggingMsgTypeItem : Telerik.Windows.Controls.ViewModelBase
  {
    public string Name { get; }
    public OscLoggingMsgType OscLoggingMsgType { get; }

    public OscLoggingMsgTypeItem(OscLoggingMsgType oscLoggingMsgType, string name)
    {
      OscLoggingMsgType = oscLoggingMsgType;
      Name = name;
    }
  }
}
