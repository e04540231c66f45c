/*
 * Shows a logging window for one connection, with the connection name appended to the title; its
 * DataContextChanged handler scrolls the view to the bottom.
 */
namespace HealthMonitor.View
{
  using System.Windows;

  /// <summary>
  /// Interaction logic for OscLoggingView.xaml
  /// </summary>
  public partial class OscLoggingView
  {
    public OscLoggingView(string connectionName)
    {
      InitializeComponent();
      Title += connectionName;
    }

    private void OscLoggingView_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      MainScrollViewer?.ScrollToEnd();
    }
  }
}
