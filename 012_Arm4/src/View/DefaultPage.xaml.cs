/*
 * Default page whose text entries act as links: clicking one selects, in the main window, the page
 * that entry is bound to.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Arm4.View
{
  /// <summary>
  /// Заглушка
  /// </summary>
  public partial class DefaultPage : UserControl
  {
    /// <summary>
    /// Заглушка
    /// </summary>
    public DefaultPage()
    {
      InitializeComponent();
    }

    private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // The clicked text's bound data is the target page; a binding to anything other than a page
      // is ignored.
      var page = ((TextBlock)sender).DataContext as PageViewModelBase;
      if (page != null)
        MainWindow.Instance.SelectPage(page);
    }
  }
}
