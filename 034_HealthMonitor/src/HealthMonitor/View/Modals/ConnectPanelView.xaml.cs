/*
 * Code-behind for the connection dialog. It creates a view model over a new connection-panel
 * model, passing the view itself, and binds it as data context; disposing the view disposes that
 * view model.
 */
namespace HealthMonitor.View.Modals
{
    using System;
    using ViewModel;

    /// <summary>
    /// Интерфейсная логика для ConnectPanelView.xaml
    /// </summary>
    public partial class ConnectPanelView : IDisposable
    {
        #region Внешние связывающие свойства

        public ConnectPanelViewModel ViewModel;

        #endregion

        #region Конструкторы

        public ConnectPanelView()
        {
            InitializeComponent();
            ViewModel = new ConnectPanelViewModel(new Model.ConnectPanelModel(), this);
            DataContext = ViewModel;
        }

        #region Методы

        public void Dispose()
        {
            ViewModel.Dispose();
        }
        #endregion //Методы
        #endregion //Конструкторы
    }
} //ConnectPanelView
