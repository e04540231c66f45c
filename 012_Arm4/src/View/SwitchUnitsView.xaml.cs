/*
 * Code-behind for the switch-unit list and its events. On load it caches the DataContext as
 * SwitchUnitsViewModel and scrolls EventsList to the selected switch, and each later selection
 * change scrolls again. The reset button requires a logged-in user and asks for confirmation in a
 * dialog. It then runs the reset under a progress view and reports the outcome.
 */
namespace Arm4.View
{
    using System.Windows;
    using System.Windows.Controls;

    using Cfg.Properties;
    using Telerik.Windows.Controls;
    using Arm4.ViewModel;

    /// <summary>
    /// Interaction logic for SwitchUnitsView.xaml
    /// </summary>
    public partial class SwitchUnitsView
    {
        /// <summary>
        /// ViewModel
        /// </summary>
        private SwitchUnitsViewModel _viewModel;

        public SwitchUnitsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Обработка события загрузки формы
        /// </summary>
        /// <param name="sender">объект - источник события</param>
        /// <param name="e">аргумент события</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast throws if DataContext is another type; a null DataContext leaves _viewModel
            // null, which ScrollToEvent tolerates.
            _viewModel = (SwitchUnitsViewModel)this.DataContext;
            this.ScrollToEvent();
        }

        /// <summary>
        /// Скролл таблицы событий к требуемому событию
        /// </summary>
        private void ScrollToEvent()
        {
            var selectedSwitch = _viewModel?.SelectedItem?.SelectedItem;
            if (selectedSwitch == null || EventsList.Items.Count <= 0)
                return;

            // Index is treated as one-based, so a switch with Index 5 scrolls to row 4.
            this.EventsList.ScrollIndexIntoView(selectedSwitch.Index - 1);
        }

        private void SwList_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            this.ScrollToEvent();
        }

        private void SwitchReset_OnClick(object sender, RoutedEventArgs e)
        {
            if (!MainViewModel.Instance.HasUser)
            {
                Message.Error(Cfg.Properties.Resources.LoginRequired);
                return;
            }

            var view = new SwitchResetView();
            // The dialog counts as confirmed only when ShowDialog returns true; false or null
            // cancels.
            var viewModel = new SwitchResetViewModel(MainViewModel.T200Static.Config.SwitchControls);
            view.DataContext = viewModel;
            if (DialogService.ShowDialog(view) != true)
                return;

            // The lambda sets this flag, and it is read only when Execute returns true; otherwise
            // no message is shown.
            var resetSuccess = false;
            // попытка снять коммутацию
            if (ProgressView.Execute(Cfg.Properties.Resources.ExecuteCommandProgress,
                () =>
                {
                    resetSuccess = viewModel.Reset(MainViewModel.T200Static);
                }))
            {
                if (resetSuccess)
                    Message.Info(Cfg.Properties.Resources.CommandCompletedSuccess);
                else
                    Message.Info(Cfg.Properties.Resources.CommandExecutionError);
            }

        }

    }
}
