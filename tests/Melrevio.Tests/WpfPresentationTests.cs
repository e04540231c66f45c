/*
 * Each test builds view models, commands and tree nodes directly, with no window, and checks the
 * state a dialog or grid would bind to. Between them they cover string command parameters
 * converted to the command's type, a device clock offset added to an event time, check states
 * passing from a root node to its children and back, and the entry types offered when a GOOSE data
 * entry is added.
 */
using System;
using Melrevio.CZGWpfPresentation.Commands;
using Xunit;

namespace Melrevio.Tests
{
    /// <summary>
    /// Non-UI logic of the WPF libraries (010): the commands' CanExecute/Execute flow.
    /// </summary>
    public class WpfPresentationTests
    {
        [Fact]
        public void GenericDelegateCommand_TakesXamlStringParameterAsInt()
        {
            // A CommandParameter written in XAML arrives as a string.
            var added = -1;
            // The command stores each executed parameter in added and allows only positive values,
            // so CanExecute("0") converts the string to 0 and fails the predicate, while "2"
            // converts to 2 and passes.
            var command = new DelegateCommand<int>(type => added = type, type => type > 0);

            Assert.False(command.CanExecute("0"));
            Assert.True(command.CanExecute("2"));
            command.Execute("2");
            Assert.Equal(2, added);
            // A null parameter reaches the action as the default int, 0, and overwrites the 2
            // stored by the previous call.
            command.Execute(null);
            Assert.Equal(0, added);
        }

        [Fact]
        public void TimelineEvent_TakesItsDeviceOffset_AndSystemCategoryShowsNoValue()
        {
            // 016 event timeline: an event of a device whose clock is set 1.5 s off in the device
            // filter, in the system category (22) that has no value column.
            var device = new Syrotec.WpfLibrary.ViewModels.RegDeviceViewModel(null,
                new Syrotec.WpfLibrary.EventService.Device { Id = 3, Name = "T3", Location = "Bay 3" }) { OffsetValue = 1500 };
            var e = new Syrotec.WpfLibrary.EventService.Event { DeviceId = 3, SignalId = 7, CatId = 22, Name = "Trip", Value = true, Time = new DateTime(2024, 5, 1, 10, 0, 0) };

            // The row combines the event with its device view model and category: name and
            // location come from the device, and the time is shifted by the device's OffsetValue.
            var row = new Syrotec.WpfLibrary.ViewModels.RegEventViewModel(1, e, device,
                new Syrotec.WpfLibrary.EventService.Category { Id = 22, Name = "System" });

            // 10:00:00 plus the 1500 ms offset gives 10:00:01.500.
            Assert.Equal(new DateTime(2024, 5, 1, 10, 0, 1, 500), row.Time);
            Assert.Equal("T3", row.DeviceName);
            Assert.Equal("Bay 3", row.DeviceLocation);
            // ValueStr shows "-" for category 22, but BValue still carries the event's true value.
            Assert.Equal("-", row.ValueStr);
            Assert.True(row.BValue);
        }

        [Fact]
        public void SelectButtonsTree_RootCheckReachesEveryButton_MixedShowsNull_StoredStateWaits()
        {
            // 010 display output: the "select buttons" dialog's tree as UpdateSourceTree builds it
            // (ECK root -> one node per button); the dialog edits EnabledTemp and Enabled is only
            // written by the command after OK.
            var b1 = new Melrevio.CZGWpfPresentation.ViewModels.ButtonViewModel { Name = "F1" };
            var b2 = new Melrevio.CZGWpfPresentation.ViewModels.ButtonViewModel { Name = "F2" };
            var root = new Melrevio.CZGWpfPresentation.ViewModels.ButtonRootTreeNode { Header = "ECK" };
            // Each node wraps one button under the root and takes its header from the button's
            // name, as the F1 check below shows.
            var n1 = new Melrevio.CZGWpfPresentation.ViewModels.ButtonTreeNode(b1, root);
            var n2 = new Melrevio.CZGWpfPresentation.ViewModels.ButtonTreeNode(b2, root);
            root.ChildItems = new System.Collections.ObjectModel.ObservableCollection<Melrevio.CZGWpfPresentation.ViewModels.MeasuringTreeNode> { n1, n2 };

            Assert.Equal("F1", n1.Header);
            // Checking the root sets EnabledTemp on every child button; Enabled stays false until
            // the dialog's command copies it after OK.
            root.Enabled = true;
            Assert.True(b1.EnabledTemp && b2.EnabledTemp);
            Assert.False(b1.Enabled);

            n2.Enabled = false;
            // With n1 on and n2 off the children disagree, so the root reports null, the tri-state
            // mixed value.
            Assert.Null(root.Enabled);
            root.Enabled = false;
            Assert.False(b1.EnabledTemp);
        }
            [Fact]
        public void SignalTypeFilterDialog_NestsSlowLogicKindsUnderTheirHeader_AndOkReturnsTheCheckedTypes()
        {
            // 010 data-set editor: "filter by signal type" dialog as DataSetSettingsViewModel opens it.
            var offered = new[] { IEC61850.CidEnums.ObjectTypesEnum.Imos, IEC61850.CidEnums.ObjectTypesEnum.SlowLogicHeader, IEC61850.CidEnums.ObjectTypesEnum.SlowLogicBool, IEC61850.CidEnums.ObjectTypesEnum.Switch };
            var chosen = new System.Collections.Generic.List<IEC61850.CidEnums.ObjectTypesEnum> { IEC61850.CidEnums.ObjectTypesEnum.Switch };
            var closed = false;
            // The dialog receives the offered types, a close callback, and the list it reads its
            // initial checks from and writes its result back to.
            var dialog = new Melrevio.CZGWpfPresentation.ViewModels.SignalTypeDialogWindowViewModels.SignalTypeDialogWindowViewModel(offered, () => closed = true, chosen);

            var root = Assert.Single(dialog.MainNodes);
            // Four offered types give three top-level nodes, because SlowLogicBool sits under the
            // SlowLogicHeader node instead of at the top level.
            Assert.Equal(3, root.Node.Count);
            var header = root.Node[1];
            Assert.Equal(IEC61850.CidEnums.ObjectTypesEnum.SlowLogicBool, Assert.Single(header.Node).TypeSourceSignal);
            Assert.EndsWith("Slow.png", header.ImageSource);

            header.IsChecked = true;    // reaches the slow-logic kind under it
            // OK calls the close callback and refills chosen: the two slow-logic types are now
            // checked, and Switch stays checked from the initial list.
            dialog.OkCommand.Execute(null);
            Assert.True(closed);
            Assert.Equal(new[] { IEC61850.CidEnums.ObjectTypesEnum.SlowLogicBool, IEC61850.CidEnums.ObjectTypesEnum.SlowLogicHeader, IEC61850.CidEnums.ObjectTypesEnum.Switch }, chosen.ToArray());
        }

        [Fact]
        public void InGooseEntryAddition_OffersTheCurrentEntryKinds_NoneOnlyWithoutFixedEncoding()
        {
            var config = ReportsTests.CreateConfig();
            // The third argument decides whether none is offered; the false instance stands for an
            // entry with fixed encoding.
            var open = new Melrevio.CZGWpfPresentation.ViewModels.InGooseDataEntryAdditionViewModel(config, 8, true);
            var fixedEncoding = new Melrevio.CZGWpfPresentation.ViewModels.InGooseDataEntryAdditionViewModel(config, 8, false);

            // int and bitstring are only read from old files; they are never added by hand
            Assert.DoesNotContain(Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntryType.@int, open.AvailableDataTypes);
            Assert.DoesNotContain(Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntryType.bitstring, open.AvailableDataTypes);
            Assert.Contains(Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntryType.@float, open.AvailableDataTypes);
            Assert.Contains(Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntryType.none, open.AvailableDataTypes);
            Assert.DoesNotContain(Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntryType.none, fixedEncoding.AvailableDataTypes);
            Assert.Equal(config.CzgVersion < "4.5.0.2" ? Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntryType.@bool : Melrevio.CZGLib.CZG2.Iec61850.InGoosePacketDataEntryType.sps, open.DataType);
        }
    }
}
