/*
 * Sets up the discrete-input grid: register and journal columns, a collapse menu and multi-cell
 * edit at construction, then on Loaded clipboard support, a context menu and column visibility
 * taken from the view model. The context menu adds scaling and an apply-to-all item, which copies
 * the current cell's work or return time to every input through the view model.
 */
using System;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib.CZG;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Arm4.View
{
    /// <summary>
    /// Представление для настройки дискретных входов
    /// </summary>
    public partial class DiscreteInputsSettingsView 
    {
        /// <summary>
        /// Casts DataContext directly, so this throws if the DataContext is of another type. The
        /// Loaded handler uses it for apply-to-all and column visibility.
        /// </summary>
        private DiscreteInputsViewModelBase ViewModel { get { return (DiscreteInputsViewModelBase) this.DataContext; } }
        public DiscreteInputsSettingsView()
        {
            InitializeComponent();

	        RegColumn.AddRegInterfaceColumnToDataGrid(SignalsList, MainViewModel.T200Static.Config);
            RegColumn.AddRegJournalsColumnToDataGrid(SignalsList, MainViewModel.T200Static.Config);
            CollapseMenu.Attach(SignalsList);
            MultipleEdit.Attach(SignalsList);
        }

        /// <summary>
        /// Настройка пользовательского интефрейса
        /// </summary>
        private void DiscreteInputsSettingsView_OnLoaded(object sender, RoutedEventArgs e)
        {
            //настройки копирования и вставки 
            var viewModel = DataContext as PageViewModelBase;
            // Clipboard support is attached only when the page view model reports HasClipboard.
            if (viewModel != null && viewModel.HasClipboard) 
                ClipboardRadGridViewSettings.Attach(SignalsList);

            //контекстное меню доступа ко множественному редактированию и к быстрому редактированию
            RadContextMenu contextMenu = RadContextMenu.GetContextMenu(SignalsList);
            // An existing menu on the grid is reused and extended. Otherwise a new one is created
            // with the grid as its Tag.
            if (contextMenu == null)
            {
                contextMenu = new RadContextMenu();
                contextMenu.Tag = SignalsList;
            }   
            //добавление в контекстное меню масштабирования
            TemplateFactory.AttachScaleControl(contextMenu);

            RadMenuItem applyAll = new RadMenuItem { Header = Cfg.Properties.Resources.DiscreteInputsSettingsView_ApplyToAll };
            applyAll.Click += (object o, RadRoutedEventArgs args) =>
                                  {
                                      // The current cell must hold a value whose text parses as an
                                      // integer; otherwise the click does nothing.
                                      if (SignalsList?.CurrentCell?.Value == null) return;
                                      int workDT;
                                      if (!int.TryParse((SignalsList.CurrentCell.Value).ToString(), out workDT))
                                          return;
                                      // Any column other than the work-time one is treated as
                                      // return time. The Opened handler keeps the item disabled
                                      // outside those two columns.
                                      if (SignalsList.CurrentCell.Column.Equals(ColumnWorkDt))
                                          ViewModel.ApplyAllWorkDt((int)(SignalsList.CurrentCell.Value));
                                      else
                                          ViewModel.ApplyAllReturnDt((int)(SignalsList.CurrentCell.Value));
                                  };

            contextMenu.Items.Add(applyAll);
            RadContextMenu.SetContextMenu(SignalsList, contextMenu);

            contextMenu.Opened += (o, args) =>
                                  {
                                      // Re-evaluated each time the menu opens, so apply-to-all is
                                      // enabled only on the work-time or return-time column.
                                      applyAll.IsEnabled = SignalsList.CurrentCell?.Column.Equals(ColumnWorkDt)==true ||
                                                           SignalsList.CurrentCell?.Column.Equals(ColumnReturnDt) == true;
                                  };

			//настройка видимости колонок
			DisplayColumn.IsVisible = ViewModel.HasDisplay;
			clmnDisableAllowed.IsVisible = ViewModel.DisableAllowedVisible;
			// In register-and-display mode the entered, deactivate-value, work-time and
			// return-time columns are hidden.
			clmnDiscreteInputEntered.IsVisible = !ViewModel.IsRegAndDisplayMode;
			clmnValueOnDeactivate.IsVisible = !ViewModel.IsRegAndDisplayMode;
			clmnInvert.IsVisible = ViewModel.InverseVisible;
			ColumnWorkDt.IsVisible = !ViewModel.IsRegAndDisplayMode;
			ColumnReturnDt.IsVisible = !ViewModel.IsRegAndDisplayMode;
        }
    }
}
