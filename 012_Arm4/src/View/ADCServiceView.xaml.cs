/*
 * Code-behind for a grid of ADC calibration channels: every action forwards to the view model
 * taken from DataContext. On load, when no channel has IsEnabledR, the grouped columns collapse to
 * a flat layout. Export and import use WinForms file dialogs and report any exception through
 * Message.Error. Undo, write and the two calculations first log the user action, then run the view
 * model method through ProgressView.Execute. Coefficient calculation can ask the user questions;
 * these are marshalled onto the progress window's dispatcher.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Cfg.Properties;
using Melrevio.CZGLib;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Arm4.Model;
using Arm4.View.Classes;
using Message = Arm4.View.Message;

namespace Arm4.View
{
  public partial class ADCServiceView : System.Windows.Controls.UserControl
  {
    /// <summary>
    /// Cast on each access; it throws if DataContext holds a different type.
    /// </summary>
    ADCServiceViewModel ViewModel { get { return (ADCServiceViewModel)DataContext; } }

    public ADCServiceView()
    {
      InitializeComponent();
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      // C1 and C3 are hidden and the two group headers move onto C2 and C4 before the groups are
      // cleared, so the remaining columns keep their captions.
      if (!ViewModel.Channels.Any(c => c.IsEnabledR))
      {
        C1.IsVisible = false;
        C2.Header = ChannelsList.ColumnGroups[0].Header;
        C3.IsVisible = false;
        C4.Header = ChannelsList.ColumnGroups[1].Header;
        ChannelsList.ColumnGroups.Clear();
      }
    }

    void ChannelsList_OnPreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
    {
      // Committing at once makes a checkbox click in the selection column take effect without
      // leaving the cell.
      if (Equals(e.Column, SelColumn))
        ((RadGridView)sender).CommitEdit();
    }

    private void CheckAll(object sender, RoutedEventArgs e)
    {
      // Disabled channels are ignored. Example: three enabled channels with two selected gives v
      // false, so all three become selected; clicking again gives v true and clears them.
      var v = ViewModel.Channels.All(c => !c.IsEnabled || c.IsSelected);
      foreach (var channel in ViewModel.Channels.Where(c => c.IsEnabled))
        channel.IsSelected = !v;
    }

    private void ResetToDefaults(object sender, RoutedEventArgs e)
    {
      foreach (var channel in ViewModel.Channels)
        channel.Reset();
    }

    private void ExportClick(object sender, RoutedEventArgs e)
    {
      try
      {
        using (var fd = new SaveFileDialog()
                        {
                          Filter = Features.StringTxtFilter,
                          FileName = Cfg.Properties.Resources.AdcCalibration + MainViewModel.T200Static.Connection.Description.Caption
                        })
        {
#pragma warning disable 612
          fd.FileOk += ExtendedPath.OpenSaveDialogFileOk;
#pragma warning restore 612
          var r = DialogService.ShowDialog(fd);
          // Cancelling the dialog returns without exporting.
          if (r != DialogResult.OK)
            return;
          ViewModel.Export(fd.FileName);
        }
      }
      catch (Exception ex)
      {
        Message.Error(ex);
      }
    }

    private void ImportClick(object sender, RoutedEventArgs e)
    {
      try
      {
        using (var fd = new OpenFileDialog() { Filter = Features.StringTxtFilter })
        {
#pragma warning disable 612
          fd.FileOk += ExtendedPath.OpenSaveDialogFileOk;
#pragma warning restore 612
          var r = DialogService.ShowDialog(fd);
          // Import runs only for a confirmed dialog and an existing file.
          if (r != DialogResult.OK || !System.IO.File.Exists(fd.FileName))
            return;
          ViewModel.Import(fd.FileName);
        }
      }
      catch (Exception ex)
      {
        Message.Error(ex);
      }
    }

    private void UndoClick(object sender, RoutedEventArgs e)
    {
      MainViewModel.WriteUserAction(Cfg.Properties.Resources.ReturnPreviousValues);
      ProgressView.Execute(Cfg.Properties.Resources.ReturnPreviousValuesProcess, ViewModel.Undo);
    }

    private void WriteClick(object sender, RoutedEventArgs e)
    {
      MainViewModel.WriteUserAction(Cfg.Properties.Resources.WriteCoefficients);
      ProgressView.Execute(Cfg.Properties.Resources.WriteCoefficientsProcess, ViewModel.Write);
    }

    private void CalcZeroOffsetsClick(object sender, RadRoutedEventArgs e)
    {
      // Closes the drop-down before the long operation starts.
      CalcButton.IsOpen = false;
      MainViewModel.WriteUserAction(Cfg.Properties.Resources.CalculationOfZeroOffsets);
      ProgressView.Execute(string.Format("{0}...", Cfg.Properties.Resources.CalculationOfZeroOffsets), ViewModel.CalcOffsets);
    }

    private void CalcCoeffsClick(object sender, RadRoutedEventArgs e)
    {
      CalcButton.IsOpen = false;
      MainViewModel.WriteUserAction(Cfg.Properties.Resources.CalculationOfAdcCoefficients);
      // Removing first keeps exactly one subscription across repeated clicks, so each question is
      // asked once.
      ViewModel.OnQuestion -= ViewModelOnQuestion;
      ViewModel.OnQuestion += ViewModelOnQuestion;
      ProgressView.Execute(Cfg.Properties.Resources.CalculationOfAdcCoefficientsProgress, ViewModel.CalcCoeffs);
    }

    bool ViewModelOnQuestion(string msg)
    {
      bool res = false;
      // Dispatcher.Invoke blocks the caller until the user answers on the progress window's
      // thread, so res is set before it is returned.
      ProgressView.TopExecuteInstance.Dispatcher.Invoke(new Action(
                                                                   () => { res = Message.Question(msg, ProgressView.TopExecuteInstance); }));
      return res;
    }
  }
}
