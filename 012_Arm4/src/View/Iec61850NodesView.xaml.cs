/*
 * Code-behind for the IEC 61850 node tree: handlers pass context-menu clicks and key presses to
 * the view model taken from DataContext, which must be an Iec61850NodesViewModel for the cast to
 * succeed.
 */
namespace Arm4.View
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using System.Windows.Input;
  using Cfg.Properties;
  using Melrevio.CZGLib.LIB61850;
  using Telerik.Windows;
  using Telerik.Windows.Controls;

  /// <summary>
  /// Логика взаимодействия для Iec61850NodesView.xaml
  /// </summary>
  public partial class Iec61850NodesView
  {
    public Iec61850NodesView()
    {
      InitializeComponent();
    }

    private Iec61850NodesViewModel ViewModel => (Iec61850NodesViewModel)DataContext;

    private void AddClick(object sender, RoutedEventArgs e)
    {
      // The clicked menu item's DataContext is the thing to add, and it goes to the node currently
      // selected in the tree.
      ViewModel.SelectedNode.AddNode(((RadMenuItem)sender).DataContext);
    }

    private void DeleteNodeClick(object sender, RoutedEventArgs e)
    {
      ViewModel.Delete();
    }

    private void RadContextMenu_OnOpened(object sender, RoutedEventArgs e)
    {
      ControlUtils.RadTreeContextMenuOpened(sender);
    }

    private void AddLibNodeClick(object sender, RadRoutedEventArgs e)
    {
      ViewModel.AddLNode((((RadMenuItem)e.OriginalSource).DataContext as Lib61850LNodeType));
    }

    private void TextBoxKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key != Key.Return)
      {
        return;
      }
      // Return commits the typed text to the bound source at once instead of waiting for the
      // binding's normal update trigger.
      var expression = BindingOperations.GetBindingExpression((TextBox)sender, TextBox.TextProperty);
      expression?.UpdateSource();
    }
  }
}
