/*
 * Code-behind for a grid of incoming GOOSE packets that handles adding, deleting, importing from a
 * file, copying and pasting packets with their signals, and showing the selected packet's details
 * after a short delay. Most edits go through the Iec61850InGooseViewModel taken from DataContext.
 * Import and paste write into the shared configuration at MainViewModel.T200Static.Config and then
 * ask the view model to refresh. The view model's copy list links the copy commands to the paste
 * commands and to the context menu, which the Loaded handler builds once.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Arm4.Model;
using Arm4.View.Classes;
using Melrevio.CZGLib.Export;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для Iec61850InGooseItemsView.xaml
    /// </summary>
    public partial class Iec61850InGooseItemsView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// One-shot delay timer for showing the selected item. The one-argument constructor leaves
        /// it stopped until SwList_OnSelectionChanged arms it, and its callback runs on a
        /// thread-pool thread.
        /// </summary>
        private readonly Timer _selPageTimer;
        /// <summary>
        /// The three menu items are created together in the Loaded handler, and Menu_Opening
        /// updates their IsEnabled each time the menu opens.
        /// </summary>
        private RadMenuItem _copyGooseRadMenuItem;
        private RadMenuItem _pasteGooseRadMenuItem;
        private RadMenuItem _replaceRadMenuItem;

        public Iec61850InGooseItemsView()
        {
            InitializeComponent();
            _selPageTimer = new Timer(OnSelPageTimer);
        }

        /// <summary>
        /// A direct cast, so it yields null when DataContext is null and throws if DataContext
        /// holds another type.
        /// </summary>
        private Iec61850InGooseViewModel ViewModel { get { return (Iec61850InGooseViewModel)DataContext; } }
        private void AddClick(object sender, RoutedEventArgs e)
        {
            // Full-row selection is restored before adding, so the new row is selected as a row
            // rather than as cells.
            InGooseList.SelectionUnit = GridViewSelectionUnit.FullRow;
            ViewModel.Add(null);
            ViewModel.AfterAdd();
        }

        private void DeleteClick(object sender, RoutedEventArgs e)
        {
            // Deferred query over the selected rows' packets, used only for the guard below.
            var list = InGooseList.SelectedItems.OfType<Iec61850InGoosePacketViewModel>().Select(g => g.Packet);
            // If any selected packet has IsGooseSignalIncomingSignalMap set, the whole delete is
            // refused and nothing is removed.
            if (list.Any(inGoose => inGoose.IsGooseSignalIncomingSignalMap))
            {
                Message.Error(Cfg.Properties.Resources.TheGooseMessageSignalIsUsedInTheIncomingSignalMap);
                return;
            }
            ViewModel.Delete(InGooseList.SelectedItems.OfType<ItemViewModel>().ToList());
            ViewModel.AfterDelete();
        }

        private void ImportClick(object sender, RoutedEventArgs e)
        {
            // Declared outside the try so the catch block can name the file. If the failure
            // happens before a file is chosen, the name is empty.
            string fileName = string.Empty;
            try
            {
                var config = MainViewModel.T200Static.Config;
                using (var dlg = new System.Windows.Forms.OpenFileDialog
                {
                    Filter = Cfg.Properties.Resources.FileCidIcd
                })
                {
                    dlg.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                    if (DialogService.ShowDialog(dlg) != System.Windows.Forms.DialogResult.OK) return;
                    fileName = dlg.FileName;
                }
                
                // The configured name is the value at position 5 of the Iec61850
                // AdditionalParameters, read only when that list has more than five entries.
                // Otherwise the name is empty.
                var iedName = config.EthernetProtocols.Iec61850 != null && config.EthernetProtocols.Iec61850.AdditionalParameters.Count > 5 ? config.EthernetProtocols.Iec61850.AdditionalParameters[5].Value.ToString() : string.Empty;
                var icdIedName = IcdParser.GetIedName(fileName);
                // The names count as the same only when both are non-empty and equal under an
                // ordinal comparison. Two empty names therefore take the other-IED path.
                var isSameIed = !string.IsNullOrEmpty(iedName) && !string.IsNullOrEmpty(icdIedName) && string.Equals(iedName, icdIedName);

                Logging.InfoVisible(string.Format(Cfg.Properties.Resources.IEC61850DataImporter_ImportStartedMessage, isSameIed ? iedName : icdIedName));

                // A file from the same IED goes through ImportYourFile, and any other file goes
                // through Import.
                var packetSettingsList = isSameIed ? IEC61850DataImporter.ImportYourFile(config, fileName, true, true) : IEC61850DataImporter.Import(config, fileName, true);

                var validator = new Iec61850DataImporterValid(config);
                if (!packetSettingsList.Any())
                {
                    Message.Error(Cfg.Properties.Resources.GooseImportMessagesNotFound);
                    return;
                }
                
                foreach (var packetSettingse in packetSettingsList)
                {
                    // Packets that pass the check keep their VLAN ID. A packet that fails gets its
                    // VLAN ID reset to 0 and raises its own error message quoting the range 2 to
                    // 4094, so several bad packets raise several messages.
                    if (!validator.CheckVlanIdDiapason(packetSettingse.VLanID)) continue;
                    packetSettingse.VLanID = 0;
                    Message.Error(String.Format(Cfg.Properties.Resources.IdVlanError, 2, 4094));
                }

                // For a same-IED import, the validator can block the import here, before the
                // selection dialog is ever shown.
                if (isSameIed && validator.AnyInputGooseOnDelete())
                {
                    Message.Error(Cfg.Properties.Resources.ToContinueYouMustDeleteAllIncomingGooseMessages);
                    return;
                }
                var packetImportDialog = new PacketImportDialog();
                // Every candidate packet is wrapped in a view model with a null parent, so the
                // dialog can show it and track its Selected flag.
                var list = packetSettingsList.Select((p, i) => new Iec61850InGoosePacketViewModel(null, p, packetSettingsList, true)).ToArray();
                packetImportDialog.PacketList.ItemsSource = list;
                packetImportDialog.Owner = Application.Current.MainWindow;
                var result = DialogService.ShowDialog(packetImportDialog);
                if (result != true) return;
                // Selected != false also keeps rows whose Selected is null, so only rows
                // explicitly cleared to false are dropped.
                var selectedPackets = list.Where(g => g.Selected != false).Select(g => g.Packet).ToList();
                if (!selectedPackets.Any()) return;
                // Existing packets count only for another IED, because a same-IED import clears
                // them below. For example, with 10 existing packets and 5 selected, another IED
                // compares 15 with MaxGooseInCount, while the same IED compares 5.
                if ((selectedPackets.Count + (isSameIed ? 0 : config.Iec61850Settings.InGooseSettings.PacketSettings.Count)) > config.Iec61850Settings.InGooseSettings.PacketSettings.MaxGooseInCount)
                {
                    Message.Error(string.Format(Cfg.Properties.Resources.MaximumGooseMessagesColut0, config.Iec61850Settings.InGooseSettings.PacketSettings.MaxGooseInCount));
                    return;
                }
                // The message only informs the user. The existing packets are cleared right after
                // it, without asking.
                if (isSameIed && config.Iec61850Settings.InGooseSettings.PacketSettings.Any())
                {
                    Message.Error(Cfg.Properties.Resources.CurrentGooseMessagesWillBeDeleted);
                    config.Iec61850Settings.InGooseSettings.PacketSettings.Clear();
                }
                
                if (selectedPackets.Any())
                {
                    Logging.TraceUser(Cfg.Properties.Resources.Iec61850InGooseItemsView_GooseInImportList);
                    // Each selected packet is logged as MAC,AppID,GoID, and an empty MAC is
                    // written as "-".
                    foreach (var item in selectedPackets)
                        Logging.TraceUser(string.Format("{0},{1},{2}",
                            string.IsNullOrEmpty(item.MulticastMacAddress) ? "-" : item.MulticastMacAddress,
                            item.ApplicationId, item.GooseId));
                }

                // The packets are written into the configuration, and only then is the view model
                // told to rebuild its items and refresh whether adding is allowed.
                IEC61850DataImporter.AddPacketSettingsList(config, selectedPackets, false, null);
                ViewModel.ForceUpdate();
                ViewModel.UpdateAddEnabled();
            }
            catch (Exception ex)
            {
                // Any exception in the import shows a short error naming the file, while the
                // exception message goes only to the log.
                var msgHeader = string.Format(Cfg.Properties.Resources.Iec61850InGooseItemsView_ErrorFileImport, System.IO.Path.GetFileName(fileName));
                Message.Error(msgHeader + string.Format("({0}).", Cfg.Properties.Resources.Iec61850InGooseItemsView_DetailsInLog));
                Logging.Error(msgHeader + ". " + ex.Message);
            }
        }

        private void SwList_OnSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // Re-arming the timer for 100 ms with no period restarts the countdown on every
            // selection change, so a quick series of changes shows only the last selection.
            _selPageTimer.Change(100, 0);
            // The old details are cleared at once, so they do not stay visible while the timer
            // waits.
            ContentControl.Content = null;
        }
        private void OnSelPageTimer(object state)
        {
            // The timer fires off the UI thread, so the content is set through the Dispatcher.
            // ContextIdle priority lets pending layout and input run first.
            Dispatcher.Invoke(new Action(() =>
            {
                if (ViewModel == null || ViewModel.SelectedItem == null) return;
                ContentControl.Content = ViewModel.SelectedItem;
            }), DispatcherPriority.ContextIdle);
        }

        private void CtrlCCopyGooseWithSignalsCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = InGooseList.SelectedItems.Any();
        }

        private void CtrlVPasteGooseWithSignalsCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Ctrl+V depends only on AddEnabled. The context-menu paste item applies stricter
            // rules in Menu_Opening.
            e.CanExecute = ViewModel.AddEnabled;
        }
        private void CtrlCCopyGooseWithSignals(object sender, ExecutedRoutedEventArgs e)
        {
            CopyGooseWithSignals();
        }

        private void CtrlVPasteGooseWithSignals(object sender, ExecutedRoutedEventArgs e)
        {
            PasteGooseWithSignals();
        }

        private void CopyGooseWithSignals()
        {
            // Every copy replaces the earlier list, which then holds the packet objects of the
            // selected rows.
            ViewModel.InGoosePacketSettingsCopyList.Clear();
            foreach (var itemCopy in InGooseList.SelectedItems.OfType<Iec61850InGoosePacketViewModel>())
            {
                ViewModel.InGoosePacketSettingsCopyList.Add(itemCopy.Packet);
            }
        }

        private void PasteGooseWithSignals()
        {
            var config = MainViewModel.T200Static.Config;

            // The check counts every copied packet. For example, 30 existing plus 5 copied is
            // refused when MaxGooseInCount is 32.
            if (config.Iec61850Settings.InGooseSettings.PacketSettings.Count +
                ViewModel.InGoosePacketSettingsCopyList.Count > config.Iec61850Settings.InGooseSettings.PacketSettings.MaxGooseInCount)
            {
                Message.Error(string.Format(Cfg.Properties.Resources.MaximumGooseMessagesColut0, config.Iec61850Settings.InGooseSettings.PacketSettings.MaxGooseInCount));
                return;
            }
            var selectedPacket = InGooseList.SelectedItem as Iec61850InGoosePacketViewModel;
            // With no selected packet, pasting starts at position 0. Otherwise it starts at the
            // selected packet's Index.
            var index = selectedPacket == null ? 0 : selectedPacket.Packet.Index;

            var newList = MainViewModel.T200Static.Config.Iec61850Settings.InGooseSettings.PasteData(ViewModel.InGoosePacketSettingsCopyList, index);

            InGooseList.SelectedItems.Clear();
            // Each new packet is wrapped and inserted at consecutive positions starting at that
            // index, and the pasted rows become the new selection.
            foreach (var t in newList)
            {
                ItemViewModel itemViewModel = new Iec61850InGoosePacketViewModel(ViewModel, t);
                ViewModel.Items.Insert(index++, itemViewModel);
                InGooseList.SelectedItems.Add(itemViewModel);
            }
            ViewModel.UpdateAddEnabled();
            ViewModel.UpdateNames();
        }
        private void Iec61850InGooseItemsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (MainViewModel.T200Static.Config.CzgVersion < "4.5.0.7")
            {
                NoDataBehaviourColumn.IsVisible = false;
                FixedEncodingColumn.IsVisible = false;
                if (MainViewModel.T200Static.Config.CzgVersion < "4.5.0.2")
                {
                    VLANEnableColumn.IsVisible = false;
                    VLANIDColumn.IsVisible = false;
                }
            }
            // Loaded can fire more than once. Checking the Replace item for null builds the
            // behaviors, the clipboard handlers and the context menu only on the first load.
            if (_replaceRadMenuItem == null)
            {
                ScrollToNewItemBehavior.Attach(InGooseList);
                ClipboardRadGridViewSettings.Attach(InGooseList);
                InGooseList.PreparingCellForEdit += ClipboardRadGridViewSettings.ControlOnPreparingCellForEdit;

                // A context menu already set on the grid is reused, and the three items are added
                // to it.
                RadContextMenu radMenu = RadContextMenu.GetContextMenu(InGooseList) ?? new RadContextMenu { Tag = InGooseList };
                TemplateFactory.AttachScaleControl(radMenu);

                _replaceRadMenuItem = new RadMenuItem
                {
                    Header = Cfg.Properties.Resources.Replace,
                    Command = RadGridViewCommands.Paste,
                };
                _copyGooseRadMenuItem = new RadMenuItem
                {
                    Header = Cfg.Properties.Resources.CopyGooseWithSignals,
                    Command = new DelegateCommand(o => CopyGooseWithSignals())
                };
                _pasteGooseRadMenuItem = new RadMenuItem
                {
                    Header = Cfg.Properties.Resources.PasteGooseWithSignals,
                    Command = new DelegateCommand(o => PasteGooseWithSignals())
                };

                radMenu.Items.Add(_replaceRadMenuItem);
                radMenu.Items.Add(_copyGooseRadMenuItem);
                radMenu.Items.Add(_pasteGooseRadMenuItem);

                RadContextMenu.SetContextMenu(InGooseList, radMenu);
                radMenu.Opening += Menu_Opening;
            }

            InGooseList.SelectionUnit = GridViewSelectionUnit.FullRow;
            // After each load, the first item is selected if there is one.
            if (ViewModel.Items.Any()) ViewModel.SelectedItem = ViewModel.Items.First();
        }

        private void Menu_Opening(object sender, RadRoutedEventArgs e)
        {
            _copyGooseRadMenuItem.IsEnabled = InGooseList.SelectedItems.Any();
            // Pasting from the menu needs exactly one selected row, a non-empty copy list and a
            // logged-in user.
            _pasteGooseRadMenuItem.IsEnabled = InGooseList.SelectedItems.Count == 1 && ViewModel.InGoosePacketSettingsCopyList.Any() && MainViewModel.Instance.HasUser;
            _replaceRadMenuItem.IsEnabled = ViewModel.Items.Any();
        }

        private void SwList_OnPreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var originalSource = e.OriginalSource as DependencyObject;
            if (originalSource == null) return;
            var clickedTheCell = originalSource.FindVisualParent<GridViewRow>();
            // Clicks outside any row, such as on headers or empty space, leave the selection modes
            // unchanged.
            if (clickedTheCell == null) return;
            var grid = (RadGridView)sender;
            grid.SelectionUnit = GridViewSelectionUnit.FullRow;
            grid.SelectionMode = System.Windows.Controls.SelectionMode.Extended;
        }

        private void InGooseList_OnSelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
        {
            // The parameters grid is shown only when exactly one row is selected. Hidden keeps its
            // layout space so the view does not jump.
            ParametersGrid.Visibility = InGooseList.SelectedItems.Count != 1 ? Visibility.Hidden : Visibility.Visible;
        }
    }
}
