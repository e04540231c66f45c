/*
 * Adds a fixed-encoding checkbox to the outgoing GOOSE settings editor. Its value lives in a local
 * field that UpdateProperties loads from the packet settings after the base refresh, and user
 * edits are written back through a command.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGWpfPresentation.ViewModels;

public class OutGoosePacketSettingsViewModel_4507: OutGoosePacketSettingsViewModel_4502
{
    protected readonly CheckboxPropertyViewModel<OutGoosePacketSettingsViewModel_4507> _fixedEncodingPropertyModel;

    private bool _fixedEncoding;

    public OutGoosePacketSettingsViewModel_4507(CzgConfig2 config)
        : base(config)
    {
        _fixedEncodingPropertyModel = CheckboxPropertyViewModel.From(this,
            x => x.FixedEncoding,
            Properties.Resources.InGoosePacketSettings_FixedEncodingFlag);

        // Appended after all editors added by the base constructors.
        PropertyItems.Add(_fixedEncodingPropertyModel);
    }

    public bool FixedEncoding
    {
        get => _fixedEncoding;
        set
        {
            if (CzgConfig?.Iec61850Settings is null)
                return;

            // Stored before the FromUser check, so the loads from UpdateProperties update the
            // checkbox without issuing a command.
            _fixedEncoding = value;

            if (FromUser)
            {
                ExecuteCommand(Properties.Resources.InGoosePacketSettings_ChangingFixedEncodingFlag)
                    .WithArguments(new { outGoosePacketSettings = GoosePacketSettings, fixedEncoding = value })
                    .Action(args => { args.outGoosePacketSettings.FixedEncoding = args.fixedEncoding; });
            }

            NotifyPropertyChanged(nameof(FixedEncoding));
        }
    }

    protected override void UpdateProperties()
    {
        base.UpdateProperties();
        var goose = GoosePacketSettings;

        if (GoosePacketSettings is null)
            return;

        // Copies the packet value through the setter so that listeners receive a FixedEncoding
        // notification.
        FixedEncoding = goose.FixedEncoding;
    }
}
