/*
 * A window bound to a TimelineTabViewModel whose buttons set or clear Checked on every signal in
 * the tab.
 */
using System.Windows;
using Syrotec.WpfLibrary.ViewModels;

namespace Syrotec.WpfLibrary.Views
{
  /// <summary>
  ///   Interaction logic for SignalsFilterView.xaml
  /// </summary>
  public partial class SignalsFilterView : Window
  {
    /// <summary>
    /// Casts DataContext on each access, so a DataContext of another type throws
    /// InvalidCastException here.
    /// </summary>
    private TimelineTabViewModel ViewModel
    {
      get { return ((TimelineTabViewModel)DataContext); }
    }

    public SignalsFilterView()
    {
      InitializeComponent();
    }

    private void CheckAllClick(object sender, RoutedEventArgs e)
    {
      foreach (RegSignalViewModel signal in ViewModel.Signals)
      {
        signal.Checked = true;
      }
    }

    private void UnCheckAllClick(object sender, RoutedEventArgs e)
    {
      foreach (RegSignalViewModel signal in ViewModel.Signals)
      {
        signal.Checked = false;
      }
    }
  }
}
