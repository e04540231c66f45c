/*
 * Exposes an outgoing GOOSE packet's VLAN flag, VLAN ID, VLAN priority and network interface as
 * bindable properties, each backed by an editor model that the constructor appends to
 * PropertyItems. Each setter first returns silently when the config or its Iec61850Settings is
 * missing, then range-checks the value, then writes to GoosePacketSettings through ExecuteCommand
 * only when FromUser is set, and finally raises change notifications. UpdateProperties refreshes
 * read-only flags, rebuilds the interface choices from the current config and reloads the selected
 * interface index from the packet settings.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGWpfPresentation.ViewModels;

public class OutGoosePacketSettingsViewModel_4502: OutGoosePacketSettingsViewModel
{
    private readonly CheckboxPropertyViewModel<OutGoosePacketSettingsViewModel_4502> _vlanEnabledPropertyModel;
    private readonly PropertyViewModel<OutGoosePacketSettingsViewModel_4502, string> _vlanIDPropertyModel;
    private readonly PropertyViewModel<OutGoosePacketSettingsViewModel_4502, int> _vlanPriorityPropertyModel;
    protected ComboboxPropertyViewModel<OutGoosePacketSettingsViewModel_4502, int> _networkInterfacePropertyModel;

    private int _networkInterface;

    public OutGoosePacketSettingsViewModel_4502(CzgConfig2 config)
        : base(config)
    {           
        {
            _vlanEnabledPropertyModel = CheckboxPropertyViewModel.From(this,
                x => x.VLanEnabled,
                Properties.Resources.VLANEnable);

            _vlanIDPropertyModel = PropertyViewModel.From(this,
                x => x.VLanID,
                title: Properties.Resources.VLANID + " (" + "VlanID" + ")");

            _vlanPriorityPropertyModel = PropertyViewModel.From(this,
                x => x.VLanPriority,
                Properties.Resources.VLANPriority);

            // The interface list is filtered once and kept so that the combobox Value below is the
            // position within all Ethernet interfaces, not within the enabled ones. For Ethernet
            // interfaces A (enabled), B (disabled) and C (enabled), the items are A=0 and C=2.
            var ethernetInterfaces = config.InterfaceList.Where(i => i.IsEthernet).ToList();
            _networkInterfacePropertyModel = ComboboxPropertyViewModel.From(this,
                x => x.NetworkInterface,
                Properties.Resources.LANIndex,
                ethernetInterfaces.Where(intrf => intrf.Enable)
                    .Select(item => new ComboboxItemModel<int>
                    {
                        Title = item.Name,
                        Value = ethernetInterfaces.IndexOf(item),
                    }));
        }

        // The base constructor has already run, so these four editors are appended after any items
        // it added, in this order.
        PropertyItems.Add(_vlanEnabledPropertyModel);
        PropertyItems.Add(_vlanIDPropertyModel);
        PropertyItems.Add(_vlanPriorityPropertyModel);
        PropertyItems.Add(_networkInterfacePropertyModel);
    }

    public bool VLanEnabled
    {
        // Reads straight from the packet settings and reports false when there are none.
        get { return GoosePacketSettings?.VLanEnabled ?? false; }
        set
        {
            if (CzgConfig is null || CzgConfig.Iec61850Settings is null)
                return;

            if (FromUser)
            {
                ExecuteCommand(Properties.Resources.VLanEnabledEditing)
                    .WithArguments(new { outGooseSettings = GoosePacketSettings, vlanEnabled = value })
                    .Action(args => { args.outGooseSettings.VLanEnabled = args.vlanEnabled; });
            }

            // Runs for programmatic sets too, so ID and priority stay locked whenever VLAN is off.
            _vlanIDPropertyModel.ReadOnly = _vlanPriorityPropertyModel.ReadOnly = !value;

            NotifyPropertyChanged(nameof(VLanEnabled));
            NotifyPropertyChanged(nameof(VLanID));
        }
    }

    public string VLanID
    {
        get { return GoosePacketSettings?.VLanID.ToString() ?? "0"; }
        set
        {
            if (CzgConfig is null || CzgConfig.Iec61850Settings is null)
                return;

            // Text that does not parse is dropped without an exception or a notification, so the
            // bound field keeps its last valid value.
            if (!Int32.TryParse(value, out int val))
                return;

            // The accepted range is 2 to 4094 inclusive. "1" and "4095" both throw before any
            // command runs, while "100" passes.
            if (val < 0x002 || val > 0xFFE)
                throw new ValidationException(string.Format(Properties.Resources.ValueMustBeInRange, 0x002, 0xFFE));

            if (FromUser)
            {
                ExecuteCommand(Properties.Resources.VLanIDEditing)
                    .WithArguments(new {outGoosePacketSettings = GoosePacketSettings, vlanID = val})
                    .Action(args => { args.outGoosePacketSettings.VLanID = args.vlanID; });
            }

            NotifyPropertyChanged(nameof(VLanID));
        }
    }

    public int VLanPriority
    {
        get
        {
            return GoosePacketSettings?.VLanPriority ?? 0;
        }
        set
        {
            if (CzgConfig is null || CzgConfig.Iec61850Settings is null)
                return;

            // Only 0 to 7 is accepted. For example, 8 throws ValidationException and leaves the
            // settings unchanged.
            if (value < 0 || value > 7)
                throw new ValidationException(string.Format(Properties.Resources.ValueMustBeInRange, 0, 7));

            if (FromUser)
            {
                ExecuteCommand(Properties.Resources.VLANPriorityEditing)
                    .WithArguments(new {outGoosePacketSettings = GoosePacketSettings, vlanPriority = value})
                    .Action(args => { args.outGoosePacketSettings.VLanPriority = args.vlanPriority; });
            }

            NotifyPropertyChanged(nameof(VLanPriority));
        }
    }

    public int NetworkInterface
    {
        get
        {
            // Returns the local copy rather than reading the packet settings. The copy is filled
            // by the setter, including the call from UpdateProperties.
            return _networkInterface;
        }
        set
        {
            if (CzgConfig is null || CzgConfig.Iec61850Settings is null)
                return;

            // The local value is stored before the command, so the getter reflects the new choice
            // even when FromUser is false and nothing is written to the settings.
            _networkInterface = value;
            
            if (FromUser)
            {
                ExecuteCommand(Properties.Resources.LANIndexEditing)
                    .WithArguments(new {outGooseSettings = GoosePacketSettings, networkInterfaceIndex = value})
                    .Action(args => { args.outGooseSettings.NetworkInterfaceIndex = args.networkInterfaceIndex; });
            }
            NotifyPropertyChanged(nameof(NetworkInterface));
        }
    }

    protected override void UpdateProperties()
    {
        base.UpdateProperties();
        var goose = GoosePacketSettings;

        if (GoosePacketSettings is null)
            return;

        // Reapplies the lock rule from the VLanEnabled setter, because loading settings does not
        // go through that setter.
        _vlanIDPropertyModel.ReadOnly = _vlanPriorityPropertyModel.ReadOnly = !VLanEnabled;

        var ethernetInterfaces = CzgConfig.InterfaceList.Where(i => i.IsEthernet).ToList();

        // Finds the last combobox of exactly this generic type in PropertyItems and replaces its
        // choices with a fresh list built the same way as in the constructor.
        var networkInterfacePropertyViewModel = PropertyItems.OfType<ComboboxPropertyViewModel<OutGoosePacketSettingsViewModel_4502, int>>().LastOrDefault();
        if (networkInterfacePropertyViewModel is not null)
        {
            networkInterfacePropertyViewModel.ItemsSource = ethernetInterfaces.Where(intrf => intrf.Enable)
                .Select(item => new ComboboxItemModel<int>
                {
                    Title = item.Name,
                    Value = ethernetInterfaces.IndexOf(item),
                })
                .ToList();
        }
        // Bounds-checks the stored index against EthernetInterfaceList. If the list has 2 entries
        // and the index is 3, the selection falls back to 0.
        if (CzgConfig.LZGConfig.EthernetInterfaceList.Count > goose.NetworkInterfaceIndex)
            NetworkInterface = goose.NetworkInterfaceIndex;
        else
            NetworkInterface = 0;
    }
}
