/*
 * Adds a GOOSE class selector at the top of the property list, with options taken from the limits
 * list and converted to integers. A user change of class applies the class to the packet inside a
 * command. It then adjusts the double-interval flag, locks the min-period field and re-notifies
 * the dependent properties. UpdateProperties ties the editability of several editors to
 * AllowedToEditOrRemove.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGWpfPresentation.ViewModels;

public class OutGoosePacketSettingsViewModel_4511 : OutGoosePacketSettingsViewModel_4509
{
    protected readonly ComboboxPropertyViewModel<OutGoosePacketSettingsViewModel_4511, int> _classGoosePropertyModel;

    private PropertyViewModel _messageGooseMinPeriodProperty;

    public OutGoosePacketSettingsViewModel_4511(CzgConfig2 config)
        : base(config)
    {
        _classGoosePropertyModel = ComboboxPropertyViewModel.From(this,
            x => x.GooseClass,
            Properties.Resources.Iec61850OutGooseSettingsViewModel_GooseClass,
            config.LZGConfig.LimitsList.Iec61850GooseOutParams8.Values.Select(item => new ComboboxItemModel<int>
            {
                Title = item.Name,
                Value = Convert.ToInt32(item.Value)
            }));

        // Index 0 places the class selector ahead of every editor added by the base classes.
        PropertyItems.Insert(0, _classGoosePropertyModel);

        // This row is the min-period property model created by the base class.
        _messageGooseMinPeriodProperty = _messageGooseMinPeriodPropertyModel;
    }

    public int GooseClass
    {
        // Reports None as an integer when there are no packet settings.
        get => (int)(GoosePacketSettings?.GooseClass ?? GooseClassType.None);
        set
        {
            if (CzgConfig?.Iec61850Settings is null)
                return;

            if (FromUser)
            {
                ExecuteCommand(Properties.Resources.Iec61850OutGooseSettingsViewModel_ChangingGooseClass)
                    .WithArguments(new { outGooseSettings = GoosePacketSettings, classIndex = value })
                    .Action(args =>
                    {
                        args.outGooseSettings.SetClass((GooseClassType)args.classIndex);

                        //Если класс не равен ClassType3 - "дребезг", отключаем двойной интервал передачи
                        //Если класс равен ClassType0 - "только дребезг", включаем двойной интервал передачи
                        if (GooseClass != (int)GooseClassType.III_Type1B)
                            DoubleIncreasePeriodEnabled = false;
                        if (GooseClass == (int)GooseClassType.None)
                            DoubleIncreasePeriodEnabled = true;
                    });

                // Applied on every user change, but UpdateProperties later sets this flag from
                // AllowedToEditOrRemove, which can unlock the field again.
                _messageGooseMinPeriodProperty.ReadOnly = true;//Для любого класса выводим в ReadOnly
                // The period-count field is locked while double-increase is enabled. After a
                // switch to None, the flag is true and the field becomes read-only.
                _messageDoubleIncreasePeriodPropertyModel.ReadOnly = DoubleIncreasePeriodEnabled;

                // These notifications are raised only for user changes, since only those run
                // SetClass.
                NotifyPropertyChanged(nameof(ApplicationId));
                NotifyPropertyChanged(nameof(ApplicationIdDec));
                NotifyPropertyChanged(nameof(GooseSendingPeriod));
                NotifyPropertyChanged(nameof(GooseSendingMinPeriod));
                NotifyPropertyChanged(nameof(MessageGooseMinPeriodCount));
                NotifyPropertyChanged(nameof(MessageGooseDoubleIncreasePeriodCount));
                NotifyPropertyChanged(nameof(DoubleIncreasePeriodEnabled));
                NotifyPropertyChanged(nameof(MulticastMacAddress));
            }
            NotifyPropertyChanged(nameof(GooseClass));
        }
    }

    protected override void UpdateProperties()
    {
        base.UpdateProperties();

        if (GoosePacketSettings is null)
            return;

        // Locked only when editing is not allowed and no settlement-cycle signal uses this packet
        // as its status or inauthenticity GOOSE. If any signal references it, the checkbox stays
        // editable.
        _fixedEncodingPropertyModel.ReadOnly = !AllowedToEditOrRemove && CzgConfig.SettlementCycle.SettlementCycleSignals.All(x => x.StatusOutGoose != GoosePacketSettings && x.InauthenticityOutGoose != GoosePacketSettings);
        _networkInterfacePropertyModel.ReadOnly = !AllowedToEditOrRemove;
        _messageGooseMinPeriodPropertyModel.ReadOnly = !AllowedToEditOrRemove;
        _doubleIncreasePeriodEnabledPropertyModel.ReadOnly = !AllowedToEditOrRemove;
        // Stays locked while double-increase is enabled, even when editing is allowed, matching
        // the rule in the GooseClass setter.
        _messageDoubleIncreasePeriodPropertyModel.ReadOnly = !AllowedToEditOrRemove || DoubleIncreasePeriodEnabled;
    }
}
