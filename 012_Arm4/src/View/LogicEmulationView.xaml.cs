namespace Arm4.View
{
    using System.Windows;

    using Telerik.Windows.Controls;

    /// <summary>
    /// Логика взаимодействия для LogicEmulationView.xaml
    /// </summary>
    public partial class LogicEmulationView
    {
        #region Конструкторы

        /// <summary>
        /// Initializes a new instance of the <see cref="LogicEmulationView"/> class.
        /// </summary>
        public LogicEmulationView()
        {
            this.InitializeComponent();
            // Both helpers attach to the signal grid so it gets the shared collapse menu and
            // multi-row editing.
            CollapseMenu.Attach(this.SignalsList);
            MultipleEdit.Attach(this.SignalsList);
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Gets the view model.
        /// </summary>
        private LogicEmulationViewModel ViewModel
        {
            get
            {
                return (LogicEmulationViewModel)this.DataContext;
            }
        }

        #endregion

        private void SignalsList_OnPreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            // Commits as soon as a check box cell enters edit mode, so one click toggles the
            // signal at once instead of waiting for the cell to lose focus.
            if (e.Column is GridViewCheckBoxColumn)
            {
                ((RadGridView)sender).CommitEdit();
            }
        }

        #region Обработчики событий

        /// <summary>
        /// The button_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Toggles logic emulation on the terminal through the view model.
            this.ViewModel.ChangeTestMode();
        }

        private void ButtonOffEmulation_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.OffEmulation();
        }

        #endregion
    }
}
