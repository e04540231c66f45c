namespace Arm4.View
{
    using System.Windows;
    using System.Windows.Controls;


    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Логика взаимодействия для ImosEmulationView.xaml
    /// </summary>
    public partial class ImosEmulationView
    {
        #region Конструкторы

        /// <summary>
        /// Initializes a new instance of the <see cref="ImosEmulationView"/> class.
        /// </summary>
        public ImosEmulationView()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Gets the view model.
        /// </summary>
        private ImosEmulationViewModel ViewModel
        {
            get
            {
                return (ImosEmulationViewModel)this.DataContext;
            }
        }

        #endregion

        #region Обработчики событий

        private void SignalsList_OnPreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            // Commits at once on a check box cell, so a single click writes the matrix input
            // without a separate commit step.
            if (e.Column is GridViewCheckBoxColumn)
            {
                ((RadGridView)sender).CommitEdit();
            }
        }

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
            this.ViewModel.ChangeTestMode();
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            // Set and Reset share this handler: the Set button drives every input to 1 and the
            // Reset button drives every input to 0.
            this.ViewModel.Reset(sender == this.SetBtn);
        }

        private void Start_Click(object sender, RoutedEventArgs e)
        {
            // Starts stepping through the inputs one at a time; each tick of the update timer
            // advances the stepping.
            this.ViewModel.Start();
        }

        private void Stop_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.Stop();
        }

        private void ButtonOffEmulation_Click(object sender, RoutedEventArgs e)
        {
            this.ViewModel.OffEmulation();
        }

        #endregion
    }
}
