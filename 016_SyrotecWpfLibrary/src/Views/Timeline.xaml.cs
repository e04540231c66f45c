/*
 * The main timeline window. Its server-list constructor creates the TimelineViewModel and routes
 * the model's ChangePeriod, Refresh, Open and Save events to dialogs here. Event loading runs
 * through LongTimeAction, which shows a WaitView, runs the work on a pool task and returns to the
 * UI thread to close the wait window and update the tab. Selecting a tab whose EventDates is still
 * null first loads common data and then asks for a period.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using Syrotec.WpfLibrary.Properties;
using Syrotec.WpfLibrary.ViewModels;

namespace Syrotec.WpfLibrary.Views
{
  /// <summary>
  ///   Interaction logic for Timeline.xaml
  /// </summary>
  public partial class Timeline : Window
  {
    /// <summary>
    /// Assigned only by the (serverList, port) constructor; the parameterless constructor leaves it
    /// null.
    /// </summary>
    public readonly TimelineViewModel
      ViewModel;

    public Timeline()
    {
      InitializeComponent();
    }

    public Timeline(string serverList, int port)
    {
      InitializeComponent();
      ViewModel = new TimelineViewModel(serverList, port);
      DataContext = ViewModel;
      ViewModel.ChangePeriod += OnChangePeriod;
      ViewModel.Refresh += OnRefresh;
      ViewModel.Open += OnOpen;
      ViewModel.Save += OnSave;
    }

    /// <summary>
    /// Reloads events for the selected tab's current DateStart to DateEnd range.
    /// </summary>
    private void OnRefresh(object sender, EventArgs e)
    {
      LongTimeAction(
        () => ViewModel.SelectedTab.GetEvents(ViewModel.SelectedTab.DateStart, ViewModel.SelectedTab.DateEnd),
        () => ViewModel.SelectedTab.UpdateEventList(null));
    }

    private void OnChangePeriod(object sender, EventArgs e)
    {
      ChangePeriod();
    }

    public void ChangePeriod()
    {
      // Common data is refreshed before the dialog so UpdateEventDates gets the tab's current
      // dates.
      ViewModel.SelectedTab.UpdateCommonData();
      var selectPeriodView = new SelectPeriodView {Owner = this};
      selectPeriodView.ViewModel.UpdateEventDates(ViewModel.SelectedTab);
      var dialogResult = selectPeriodView.ShowDialog();
      // A cancelled or closed dialog leaves the tab's period and events as they were.
      if (dialogResult != true) return;
      // The chosen dates are copied into locals so the background lambda uses the values from the
      // moment the dialog closed.
      DateTime dateStart = selectPeriodView.ViewModel.DateStart;
      DateTime dateEnd = selectPeriodView.ViewModel.DateEnd;
      LongTimeAction(
        () => ViewModel.SelectedTab.GetEvents(dateStart, dateEnd),
        () => ViewModel.SelectedTab.UpdateEventList(null));
    }

    private void LongTimeAction(Action action, Action continueAction = null)
    {
      // A no-op default lets the final continuation invoke a delegate even when none is passed.
      Action _continueAction = continueAction ?? (() => { });
      var waitView = new WaitView {Owner = this};
      waitView.Show();
      var source = new CancellationTokenSource();
      // The work runs on a pool thread, so action must not touch UI elements directly;
      // continueAction is marshalled back through the Dispatcher.
      Task.Factory.StartNew(() =>
                              {
                                try
                                {
                                  action.Invoke();
                                }
                                catch (Exception ex)
                                {
                                  // The message box must be shown on the UI thread;
                                  // Dispatcher.Invoke blocks this worker until the user dismisses
                                  // it.
                                  Dispatcher.Invoke(new Action(() =>
                                                            MessageBox.Show(this,
                                                                            Properties.Resources.Timeline_LongTimeAction_ErrorText +
                                                                            ": " + ex.Message,
                                                                            Properties.Resources.Timeline_LongTimeAction_ErrorCaption,
                                                                            MessageBoxButton.OK,
                                                                            MessageBoxImage.Hand)));
                                  // The exception is caught, so the task itself still completes.
                                  // Cancelling the token skips only the last continuation, which
                                  // was given the token, so a failed load never calls
                                  // continueAction, while the WaitView close step still runs.
                                  source.Cancel();
                                }
                              }, source.Token
                )
        .ContinueWith(antecedent => Dispatcher.Invoke(new Action(waitView.Close)))
        .ContinueWith(antecedent => Dispatcher.Invoke(_continueAction), source.Token);
    }

    private void Window_Closing(object sender, CancelEventArgs e)
    {
      // Closing is refused while the window is disabled.
      e.Cancel = !IsEnabled;
    }

    private void TabControlServers_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Runs only on the first visit to a tab whose EventDates is null: GetCommonData runs in the
      // background, then ChangePeriod opens the period dialog on the UI thread.
      if (ViewModel.SelectedTab.EventDates == null)
        LongTimeAction(() => ViewModel.SelectedTab.GetCommonData(), ChangePeriod);
    }

    private void OnSave(object sender, EventArgs e)
    {
      var saveFileDialog = new SaveFileDialog()
                             {FileName = Properties.Resources.TimelineDefaultFileName, DefaultExt = ".regx",
                              Filter = Properties.Resources.TimelineFileFilterText};
      var res = saveFileDialog.ShowDialog();
      if (res == true)
      {
        var fileName = saveFileDialog.FileName;
        // Saving happens only after an explicit true from the dialog, and the file is written
        // synchronously on the UI thread.
        ViewModel.SelectedTab.SaveToFile(fileName);
      }
    }

    private void OnOpen(object sender, EventArgs e)
    {
      var openFileDialog = new OpenFileDialog()
                             {DefaultExt = ".regx",
                              Filter = Properties.Resources.TimelineFileFilterText};
      var res = openFileDialog.ShowDialog();
      if (res == true)
      {
        var fileName = openFileDialog.FileName;
        // Each opened file becomes a new tab built from that file, added after the existing tabs.
        ViewModel.Tabs.Add(new TimelineTabViewModel(ViewModel, fileName));
        // Selecting the last item shows the new tab; changing SelectedIndex raises
        // SelectionChanged, so the EventDates check in TabControlServers_SelectionChanged runs for
        // it.
        TabControlServers.SelectedIndex = TabControlServers.Items.Count - 1;
      }
    }
  }
}
