/*
 * Builds the difference settings screen and keeps its grid in step with the configuration's number
 * of settings groups. CreateViewModel stores the configuration, creates the view model, hooks the
 * group count event and rebuilds the columns once straight away. Each rebuild removes every column
 * between the first column and UnitsColumn. It then inserts one DiffGroupsViewColumn per group,
 * and each new column takes its header from the matching entry in the view model's ColumnNames.
 * Unitializing removes the event handler again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGWpfPresentation.Services;
using Melrevio.CZGWpfPresentation.Services.Interfaces;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views
{
    public partial class DifferenceSettingsView
    {
        private DifferenceSettingsViewModel _differenceSettingsViewModel;

        /// <summary>
        /// Set by the first rebuild, so that dropping later to one group still clears the old group
        /// columns.
        /// </summary>
        private bool _groupColumnsBuilt;

        private CzgConfig2 czgConfig { get; set; }

        public DifferenceSettingsView()
        {
            InitializeComponent();
        }

        protected override IViewModel CreateViewModel(CzgConfig2 config)
        {
            czgConfig = config;

            _differenceSettingsViewModel = new DifferenceSettingsViewModel(config);

            // Removing the handler before adding it keeps a repeated CreateViewModel on the same
            // config from attaching it twice.
            config.SettingsGroupCountChanged -= ConfigOnSettingsGroupCountChanged;
            config.SettingsGroupCountChanged += ConfigOnSettingsGroupCountChanged;
            ConfigOnSettingsGroupCountChanged(this, null);
            return _differenceSettingsViewModel;
        }

        private void ConfigOnSettingsGroupCountChanged(object sender, EventArgs eventArgs)
        {
            var czgConfig2 = _differenceSettingsViewModel.CzgConfig;

            // With zero or one settings group the columns from the XAML stay as they are, unless
            // group columns were built earlier.
            if (czgConfig2 == null || (czgConfig2.SettingsGroupCount <= 1 && !_groupColumnsBuilt))
                return;

            // Walks down from the column just before Units to index 1, so column 0 stays. For
            // example, with Units at display index 4, columns 3, 2 and 1 are removed.
            for (int i = UnitsColumn.DisplayIndex - 1; i > 0; i--)
            {
                BindingOperations.ClearBinding(
                    DifferenceSettingsDataGrid.Columns[i],
                    TextBox.TextProperty);
                DifferenceSettingsDataGrid.Columns.RemoveAt(i);
            }

            _groupColumnsBuilt = true;

            // Inserting at 1 + i keeps the groups in order right after column 0. With three groups
            // they take positions 1 to 3, and Units moves to 4.
            for (int i = 0; i < czgConfig2.SettingsGroupCount; i++)
            {
                var difGroupSettings = new DiffGroupsViewColumn(i);
                DifferenceSettingsDataGrid.Columns.Insert(1 + i,
                    difGroupSettings);

                var binding = new System.Windows.Data.Binding(
                    $"[{i}]")
                {
                    Source = _differenceSettingsViewModel.ColumnNames,
                    Mode = System.Windows.Data.BindingMode.OneWay
                };

                BindingOperations.SetBinding(difGroupSettings, DataGridColumn.HeaderProperty, binding);
            }
        }

        protected override void Unitializing()
        {
            base.Unitializing();
            // Without this the config would keep the handler, and the view with it, after the view
            // is torn down.
            _differenceSettingsViewModel.CzgConfig.SettingsGroupCountChanged -= ConfigOnSettingsGroupCountChanged;

        }
    }
}
