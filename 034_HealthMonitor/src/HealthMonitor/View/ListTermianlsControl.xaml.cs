/*
 * Code-behind for a user control that lists terminal connections, with a ListTerminal view model
 * as its DataContext. The two button handlers take the DataTerminal bound to the clicked button
 * and queue their work on the dispatcher. One removes the terminal from the view model after a
 * yes/no question. The other opens a modal editor and applies the new line settings only when the
 * dialog returns true. Clicking a terminal's state text calls its Autorization at once, with no
 * deferral.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Arm4.Model;
using Arm4.View;
using Cfg.Properties;
using Microsoft.Win32;
using Telerik.Windows.Controls;

namespace HealthMonitor.View
{
    /// <summary>
    /// Логика взаимодействи для ListTermianlsControl.xaml
    /// </summary>
    public partial class ListTermianlsControl : UserControl
    {
        /// <summary>
        /// Модель вида
        /// </summary>
        private ListTerminal ViewModel
        {
            // A DataContext of another type makes this cast throw; a null DataContext yields null.
            get { return (ListTerminal)this.DataContext; }
        }

        public ListTermianlsControl()
            : base()
        {
            this.InitializeComponent();
        }

        #region BtnClick

        /// <summary>
        /// Удалить подключение к терминалу
        /// </summary>
        private void DeleteTerminalConnction_OnClick(object sender, RoutedEventArgs e)
        {
            // The lambda runs only after this click handler has returned, once the dispatcher
            // reaches ContextIdle priority.
            this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var terminal = (DataTerminal)((RadButton)sender).DataContext;
                    if (Message.Question(Cfg.Properties.Resources.RequestDeleteСonnection))
                    {
                        // Runs only when Message.Question returns true.
                        ViewModel.Remove(terminal);
                    }
                }), System.Windows.Threading.DispatcherPriority.ContextIdle);
        }

        /// <summary>
        /// Изменить настройки подключения
        /// </summary>
        private void ChangeSettings_OnClick(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var dataTerminal = (DataTerminal)((RadButton)sender).DataContext;
                    var editView = new EditConnectionView(dataTerminal.LineSettings) { Owner = Application.Current?.MainWindow };
                    // The edit dialog calls this to check the candidate settings against the
                    // stored connections, passing the terminal's current LineSettings as the entry
                    // being replaced.
                    editView.ValidationFunc += (newLineSettings) => HealthMonitorUserSettings.Inst.Connections.ValidationEdit(dataTerminal.LineSettings, newLineSettings);

                    var dialogResult = DialogService.ShowDialog(editView);
                    // False and null (window closed without a result) both leave the terminal
                    // unchanged.
                    if (dialogResult != true) return;

                    dataTerminal.UpdateLineSettings(editView.GenerateNewLineSettings());
                }), System.Windows.Threading.DispatcherPriority.ContextIdle);
        }

        private void State_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var terminal = (DataTerminal)((TextBlock)sender).DataContext;
            terminal.Autorization();
        }

        #endregion
    }
}
