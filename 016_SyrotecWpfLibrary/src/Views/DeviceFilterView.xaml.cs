/*
 * A window bound to a TimelineTabViewModel that lets the user edit each device's offset through a
 * modal OffsetInputDialog and set or clear Checked on every device in the tab at once.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Syrotec.WpfLibrary.ViewModels;

namespace Syrotec.WpfLibrary.Views
{
  /// <summary>
  ///   Interaction logic for DeviceFilterView.xaml
  /// </summary>
  public partial class DeviceFilterView : Window
  {
    /// <summary>
    /// Casts DataContext on each access, so a DataContext of another type throws
    /// InvalidCastException here.
    /// </summary>
    private TimelineTabViewModel ViewModel
    {
      get { return ((TimelineTabViewModel)DataContext); }
    }

    public DeviceFilterView()
    {
      InitializeComponent();
    }

    private void OffsetClick(object sender, MouseButtonEventArgs e)
    {
      var device = ((TextBlock)sender).DataContext as RegDeviceViewModel;
      if (device == null) return;
      var dialog = new OffsetInputDialog {Owner = this};
      dialog.OffsetText.Text = device.OffsetValue.ToString();
      var result = dialog.ShowDialog();
      // ShowDialog returns a nullable bool; only an explicit true applies the value, so closing or
      // cancelling the dialog leaves the offset unchanged.
      if (result == true)
      {
        // Parse cannot fail here because OffsetInputDialog sets DialogResult to true only after
        // the same text passed int.TryParse.
        int newOffset = int.Parse(dialog.OffsetText.Text);
        device.OffsetValue = newOffset;
        // After the value is stored, change notification is raised under the name "Offset" so
        // bindings on that name refresh.
        device.NotifyPropertyChanged("Offset");
      }
    }

    private void CheckAllClick(object sender, RoutedEventArgs e)
    {
      foreach (RegDeviceViewModel device in ViewModel.Devices)
      {
        device.Checked = true;
      }
    }

    private void UnCheckAllClick(object sender, RoutedEventArgs e)
    {
      foreach (RegDeviceViewModel device in ViewModel.Devices)
      {
        device.Checked = false;
      }
    }
  }
}
