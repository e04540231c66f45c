/*
 * Drives the incoming GOOSE settings screen. CreateViewModel builds the view model, shows the
 * parameters grid only when the configuration has packet settings, and collapses list columns that
 * the configuration's device version does not support. Copy always runs against the view model.
 * Paste is allowed only when copied packets exist and exactly one packet is current. After a
 * paste, the first newly added packet is selected in the list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views
{
    public partial class Iec61850InGooseSettingsView
    {
        private Iec61850InGooseSettingsViewModel _iec61850InGooseSettingsViewModel;

        public Iec61850InGooseSettingsView()
        {
            InitializeComponent();
        }

        protected override IViewModel CreateViewModel(CzgConfig2 config)
        {
            _iec61850InGooseSettingsViewModel = new Iec61850InGooseSettingsViewModel(config);
            InitParametersGridVisible(config);
            InitColumsGridVisible(config);
            return _iec61850InGooseSettingsViewModel;
        }
        
        private void InitParametersGridVisible(CzgConfig2 config)
        {
            // Hidden rather than Collapsed keeps the grid's layout space while it is empty.
            ParametersGrid.Visibility = config.Iec61850Settings.InGooseSettings.PacketSettings.Any() ? Visibility.Visible : Visibility.Hidden;
        }

        private void InitColumsGridVisible(CzgConfig2 config)
        {
            if (((CzgConfigBase)config).CzgVersion < (CZGVersion)"4.5.0.7")
            {
                NoDataBehaviourColumn.Visibility = Visibility.Collapsed;
                FixedEncodingColumn.Visibility = Visibility.Collapsed;

                if (((CzgConfigBase)config).CzgVersion < (CZGVersion)"4.5.0.2")
                {
                    VLANEnableColumn.Visibility = Visibility.Collapsed;
                    VLANIDColumn.Visibility = Visibility.Collapsed;
                }
            }
        }
 
        private void InGooseCopyCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
           e.CanExecute = true;
        }

        private void InGooseCopyCmdExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (_iec61850InGooseSettingsViewModel != null) _iec61850InGooseSettingsViewModel.SaveCopyInGoose();
        }

        private void InGoosePasteCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Both the copied list and the current selection must be in place, or the paste target
            // would be ambiguous or empty.
            e.CanExecute = _iec61850InGooseSettingsViewModel != null && _iec61850InGooseSettingsViewModel.InGoosePacketSettingsCopyList.Any() &&
                _iec61850InGooseSettingsViewModel.CurrentInGoosePacketSettingsViewModelList.Count == 1;
        }

        private void InGoosePasteCmdExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (_iec61850InGooseSettingsViewModel != null)
            {
                List<InGoosePacketSettings> addInGoose = _iec61850InGooseSettingsViewModel.PasteCopiedInGoose();

                // Focus is moved to the list before the selection is reset, so the new selection
                // belongs to the focused grid.
                InputGooseListGrid.Focus();
                InputGooseListGrid.SelectedItems.Clear();

                // Picks the view models whose packet settings compare equal by == to one of the
                // pasted packets. Only the first match gets selected.
                List<InGoosePacketSettingsViewModel> selectedInGooseViewModelList = _iec61850InGooseSettingsViewModel.InGoosePacketSettingsList
                                    .Where(inGooseVM => addInGoose.Any(g => inGooseVM.GoosePacketSettings == g))
                                    .ToList();

                if (selectedInGooseViewModelList.Any())
                    InputGooseListGrid.SelectedItems.Add(selectedInGooseViewModelList[0]);
            }
        }

    }
}
