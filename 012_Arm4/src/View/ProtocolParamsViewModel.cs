/*
 * Builds the editable parameter rows shown for a serial or Ethernet protocol. Both subclasses
 * rebuild Settings from scratch in OnUpdate. The rows are a read-only protocol name, version-gated
 * Enabled and WriteEnabled check boxes, then one row per additional parameter, with the shared
 * CreateParameter factory picking an editor from each parameter's limit type. The Ethernet variant
 * also regroups, locks and validates rows by protocol kind and user permission before it raises
 * the Settings change notice. ClientProtocolParamViewModel is a separate row that reads and writes
 * one boolean slot of its owner by index.
 */
using System.Collections.Generic;
using System.Linq;
using Cfg.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.ConvertToComtrade;

namespace Arm4.View
{
    class ProtocolParamsViewModel : ParametersViewModelBase
    {
        /// <summary>
        /// Chooses an editor view model from the limit's type, and the limit also supplies the
        /// display name. Limit types not listed here yield null.
        /// </summary>
        protected ParameterViewModelBase CreateParameter(Melrevio.CZGLib.CZG.ICzgParameter<object> param,
            Melrevio.CZGLib.LZG2.LzgLimitBase limit, string group, bool enabled = true)
        {
            switch (limit.LimitType)
            {
                // Enum and string limits both fall back to the generic object editor, which has no
                // choice list.
                case Melrevio.CZGLib.LZG2.LzgLimitType.Enum:
                case Melrevio.CZGLib.LZG2.LzgLimitType.Str:
                    return new ParameterViewModel<object>(param, group, limit.ParamName, null, "") { Enabled = enabled };
                case Melrevio.CZGLib.LZG2.LzgLimitType.MacAddress:
                    return new MacAddrParameterViewModel<object>(param, group, limit.ParamName, null, "") { Enabled = enabled };
                case Melrevio.CZGLib.LZG2.LzgLimitType.IpAddr:
                    return new IpAddrParameterViewModel<object>(param, group, limit.ParamName, null, "") { Enabled = enabled };
                case Melrevio.CZGLib.LZG2.LzgLimitType.Range:
                    // The range editor needs the concrete range limit for its bounds, so this cast
                    // relies on LimitType and the limit's class agreeing.
                    return new ParameterRangeObjectToDoubleViewModel(param, (Melrevio.CZGLib.LZG2.LzgLimitRange)limit, group) { Enabled = enabled };
                case Melrevio.CZGLib.LZG2.LzgLimitType.EnableBool:
                    // This EnableBool case and the EnumBool case below pass enabled on to the
                    // editor.
                    return new BoolObjParamCheckBoxViewModel(param, group, limit.ParamName) { Enabled = enabled };
                case Melrevio.CZGLib.LZG2.LzgLimitType.EnumWithValue:
                    ParameterViewModel<object> p;
                    // A locked enum-with-value is shown as a plain read-only value rather than a
                    // combo box. When it is editable, each choice uses its Name as both value and
                    // label.
                    if (!enabled)
                    {
                        p = new ParameterViewModel<object>(param, group, limit.ParamName, null, "");
                        p.Enabled = enabled;
                        return p;
                    }
                    else
                        return new ParameterComboBoxViewModel<object>(param,
                            ((Melrevio.CZGLib.LZG2.LzgLimitEnumWithValue)limit).Values.Select(v => new { Value = v.Name, Name = v.Name }).ToList(),
                            group, limit.ParamName, null, "");
                case Melrevio.CZGLib.LZG2.LzgLimitType.FlagsSet:
                    // The special flags editor, which also receives the global configuration, is
                    // used only for a serial protocol whose program protocol is an IEC 103 master.
                    // Every other case gets the plain flags-set combo box.
                    var t = this as SerialProtocolParamsViewModel;
                    if (t != null && t.Protocol.LzgProgramProtocol.IsIec103Master)
                        return new ParameterIec103MasterFlagsSetComboBoxViewModel(MainViewModel.T200Static.Config, param, limit as Melrevio.CZGLib.LZG2.LzgLimitFlagsSet, group, null, "");
                    else
                        return new ParameterFlagsSetComboBoxViewModel(param, limit as Melrevio.CZGLib.LZG2.LzgLimitFlagsSet, group, null, "") { Enabled = enabled };
                case Melrevio.CZGLib.LZG2.LzgLimitType.EnumBool:
                    return new BoolObectRadioButtonViewModel(param, group, limit.ParamName) { Enabled = enabled };

                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Serial protocol page that holds the protocol it edits and drops the reference on dispose.
    /// </summary>
    class SerialProtocolParamsViewModel : ProtocolParamsViewModel
    {
        public CzgSerialProtocol Protocol
        {
            get { return _protocol; }
        }
        private CzgSerialProtocol _protocol;

        public SerialProtocolParamsViewModel(CzgSerialProtocol serialProtocol)
        {
            _protocol = serialProtocol;
        }

        protected override void  OnUpdate(CzgConfig2 config)
        {
            Settings = new List<ParameterViewModelBase>();
            string group = _protocol.ToString();

            Settings.Add(new ParameterViewModel(group, Resources.ProtocolName, _protocol.ToString(), null, "") { Enabled = false });
            if (config.CzgVersion < "4.5.0.2") Settings.Add(new BoolParameterCheckBoxViewModel(_protocol.Enabled_Param, group, Resources.ProtocolEnabled, ""));
            if (config.CzgVersion < "4.5.0.3") Settings.Add(new BoolParameterCheckBoxViewModel(_protocol.WriteEnabled_Param, group, Resources.WriteEnabled, ""));
            // Modbus RTU client protocols show no additional parameters. For other protocols,
            // parameters with a limit get a typed editor, and those without one get a read-only
            // text row from the value's ToString.
            if (!_protocol.LzgProgramProtocol.IsModbusRTUClient)
            {
                foreach (var additionalParam in _protocol.AdditionalParameters)
                    Settings.Add(additionalParam.Limit != null ? CreateParameter(additionalParam.Value_Param, additionalParam.Limit, group) :
                        new ParameterViewModel(group, additionalParam.Name, additionalParam.Value.ToString(), null, ""));
            }

            // Bindings are notified once, after the whole list is built.
            OnPropertyChanged(() => Settings);
        }

        /// <summary>
        /// Base disposal runs first, and then the protocol reference is cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            this._protocol = null;
        }
    }

    internal class EthernetProtocolParamsViewModel : ProtocolParamsViewModel
    {
        private CzgEthernetProtocol _protocol;

        protected CzgEthernetProtocol Protocol { get { return _protocol; } }

        public EthernetProtocolParamsViewModel(CzgEthernetProtocol protocol)
        {
            _protocol = protocol;
        }

        /// <summary>
        /// Builds the Ethernet rows in this order: name, enabled box, version-gated write flag,
        /// then the additional parameters with their grouping, locking and validation, and finally
        /// the permission lock over every row.
        /// </summary>
        protected override void OnUpdate(CzgConfig2 config)
        {
            Settings = new List<ParameterViewModelBase>();
            string group = _protocol.ToString();

            var terminalMng = MainViewModel.Instance;

            // IEC 61850 rows need MmsControl, SNTP and PTP rows need S_Sync, and other protocols
            // need no permission. The result is ANDed into every row at the end.
            bool settingEnabled = _protocol.IsIec61850 
                ? MainViewModel.AllowUserPermission(Model.Terminal200Permissions.MmsControl) 
                : (_protocol.IsSntp || _protocol.IsPTP)
                    ? MainViewModel.AllowUserPermission(Model.Terminal200Permissions.S_Sync)
                    : true;
            // Syslog is read-only only while a connection exists and the current user lacks
            // S_Link. A null user also counts as lacking it, because the null-conditional result
            // is then not true.
            bool syslogReadOnly = _protocol.LzgProgramProtocol.IsSyslog && terminalMng.ITerminal.IConnection != null
                   && terminalMng.TerminalBase.User?.HasPermission(Model.Terminal200Permissions.S_Link) != true;

            Settings.Add(new ParameterViewModel(group, Resources.ProtocolName, _protocol.ToString(), null, "") { Enabled = false });
            Settings.Add(new BoolParameterCheckBoxViewModel(_protocol.Enabled_Param, group, Resources.ProtocolEnabled, "")
            {
                Enabled = config.LzgVersion > "4.0.2.1"
                    && !_protocol.IsIec61850
                    && !syslogReadOnly
            });
            if (config.CzgVersion < "4.5.0.3") Settings.Add(new BoolParameterCheckBoxViewModel(_protocol.WriteEnabled_Param, group, Resources.WriteEnabled, ""));

            // Numbers the SNTP server headings, starting at 1.
            int counter = 1;
            IEnumerable<CzgEthernetProtocolAdditionalParameter> collection = _protocol.AdditionalParameters;

            if (_protocol.IsIec61850 && config.CzgVersion >= "4.5.1.1") collection = Iec61850AdditionalParameters.From(_protocol).GetUserVisibleParameters();

            foreach (var additionalParam in collection)
            {
                if (additionalParam.Limit != null)
                {
                    if (!additionalParam.Limit.IsVisible) continue;
                    // For SNTP, each EnableBool starts a new heading. Because group is never
                    // reset, that row and all rows after it fall under the heading until the next
                    // EnableBool. Example: the first EnableBool uses counter 1, the second uses 2.
                    if (additionalParam.Limit.LimitType == Melrevio.CZGLib.LZG2.LzgLimitType.EnableBool && _protocol.IsSntp)
                        group = string.Format(Resources.Server0, counter++);

                    // Later rules override earlier ones. A Modbus TCP client locks only the
                    // parameter at index 0 of AdditionalParameters, while Modbus TCP and read-only
                    // syslog lock every parameter.
                    bool editable = additionalParam.Limit.IsEditable;
                    if (_protocol.LzgProgramProtocol.IsModbusTcpClient) editable = _protocol.AdditionalParameters.IndexOf(additionalParam) != 0;
                    if (_protocol.LzgProgramProtocol.IsModbusTcp) editable = false;
                    if (syslogReadOnly) editable = false;

                    string addParamName = additionalParam.Limit.Name.Trim();
                    ParameterViewModelBase parameter = null;
                    Melrevio.CZGLib.LZG2.LzgLimitEnumWithValue enumWithValue;
                    // For this one limit name, when the limit is an enum-with-value, the combo box
                    // lists interface names minus those whose Ethernet interface is disabled. When
                    // it is not editable, it falls through to CreateParameter.
                    if (addParamName == "EthernetProtocols_Syslog_2"
                        && (enumWithValue = additionalParam.Limit as Melrevio.CZGLib.LZG2.LzgLimitEnumWithValue) != null)
                    {
                        var deleteInterfaces = MainViewModel.T200Static.Config.InterfaceList.GetEthernetInterfaces().Where(e => !e.Enable).Select(e => e.Name);
                        // Disabled interfaces are left out of the choices shown, while the shared
                        // limit keeps them, so they return once enabled again.
                        if (editable)
                            parameter = new ParameterComboBoxViewModel<object>(additionalParam.Value_Param,
                                enumWithValue.Values.Where(x => !deleteInterfaces.Contains(x.Name)).Select(v => new { Value = v.Name, Name = v.Name }).ToList(),
                                group, additionalParam.Limit.ParamName, null, "");
                    }

                    // Any row not built above comes from the shared factory with the computed
                    // editable flag.
                    if (parameter == null)
                        parameter = CreateParameter(additionalParam.Value_Param, additionalParam.Limit, group, editable);

                    ParameterViewModel<object> p;
                    // For this limit name, the generic editor gets a check that runs before a
                    // change and rejects the value by throwing ValidationException. Invalid
                    // characters or length are reported first, then an empty or blank name.
                    if (addParamName == "EthernetProtocols_61850_5"
                        && (p = parameter as ParameterViewModel<object>) != null)
                    {
                        p.BeforeChange = (val) =>
                    {
                        if (!Iec61850Helper.GooseNameIsValid(val.ToString(), config))
                        {
                            throw new System.ComponentModel.DataAnnotations.ValidationException(Resources.InvalidCharOfStringOrLongLength);
                        }

                        if (string.IsNullOrWhiteSpace(val.ToString()))
                        {
                            throw new System.ComponentModel.DataAnnotations.ValidationException(Resources.DeviceNameCanNotBeEmpty);
                        }
                    };
                    }
                    Settings.Add(parameter);
                }
                else
                    Settings.Add(new ParameterViewModel(group, additionalParam.Name, additionalParam.Value.ToString(), null, ""));
            }

            // The non-short-circuit & keeps each row's own state and also locks the row when the
            // protocol permission is missing.
            Settings.ForEach(x => x.Enabled = x.Enabled & settingEnabled);

            OnPropertyChanged(() => Settings);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            this._protocol = null;
        }
    }

    /// <summary>
    /// Row bound to one boolean slot of an IClientProtocol. It stores no value itself, so Value and
    /// ValueEnabled always read through the owner at _index.
    /// </summary>
    class ClientProtocolParamViewModel : ViewModelBase<IClientProtocol>
    {
        readonly int _index;
        public string Name { get; }

        public bool Value
        {
            get { return Owner.GetValue(_index); }
            set { Owner.SetValue(_index, value); }
        }

        public bool ValueEnabled
        {
            get { return Owner.GetValueEnabled(_index); }
        }

        public ClientProtocolParamViewModel(IClientProtocol owner, int index, string name)
             : base(owner)
        {
            _index = index;
            Name = name;
        }

        /// <summary>
        /// Raises change notices for both properties, so bindings re-read them after the owner's
        /// data has changed.
        /// </summary>
        public void Update()
        {
            OnPropertyChanged("Value");
            OnPropertyChanged("ValueEnabled");
        }
    }
}
