/*
 * Attaches a context menu to a tree view for expanding, collapsing, opening the selected node in a
 * new application window, and toggling its bookmark. The menu's Tag holds the tree control, and
 * the click handlers read the tree from there and the selected node from MainViewModel.Instance.
 * Each time the menu opens, the clicked tree item becomes selected, the new-window item is enabled
 * only for serial connections, and the bookmark item's header is refreshed.
 */
using Melrevio.Base;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;

#nullable disable
namespace Arm4.View
{
  internal static class TreeMenu
  {
    private const string OpenNewWindowTagName = "OpenNewWindowTag";

    /// <summary>
    /// Casts the menu's Tag to RadTreeView, so the control passed to Attach must be a RadTreeView.
    /// </summary>
    private static void XpandOnClick(object sender, RadRoutedEventArgs radRoutedEventArgs)
    {
      ((RadTreeView) ((FrameworkElement) ((RadMenuItem) sender).Menu).Tag).ExpandAll();
    }


    // Handler for "Expand Subnode"
    private static void XpandItemOnClick(object sender, RadRoutedEventArgs radRoutedEventArgs)
    {
      MainViewModel.Instance.SelectedMenuItem?.ExpandSubtree();
      
    }

    private static void ChangeBookmarksOnClick(object sender, RadRoutedEventArgs radRoutedEventArgs)
    {
      var instance = MainViewModel.Instance;
      if (instance.SelectedMenuItem != null)
      {
        // Toggle the bookmark flag.
        instance.SelectedMenuItem.ChangeIsFavoriteFlag();
      }
    }

    private static void CollapseOnClick(object sender, RadRoutedEventArgs radRoutedEventArgs)
    {
      ((RadTreeView) ((FrameworkElement) ((RadMenuItem) sender).Menu).Tag).CollapseAll();
    }

    /// <summary>
    /// Does nothing unless the right-click landed on a tree item. Otherwise it makes that item the
    /// tree's selection before the menu is shown.
    /// </summary>
    private static void MenuOnOpened(object sender, RoutedEventArgs routedEventArgs) {
        RadContextMenu contextMenu = (RadContextMenu) sender;
        RadTreeViewItem clickedElement = contextMenu.GetClickedElement<RadTreeViewItem>();
        if (clickedElement == null)
            return;
        RadTreeView tag = (RadTreeView) contextMenu.Tag;
        tag.SelectedItem = clickedElement.DataContext;

        // Finds the new-window item by the tag string set in Attach, so that tag and this literal
        // must match.
        RadMenuItem radMenuItem = contextMenu
            .Items.OfType<RadMenuItem>()
            .FirstOrDefault(i => i.Tag != null && (string) i.Tag == "OpenNewWindowTag");

        if (radMenuItem != null)
            radMenuItem.IsEnabled = tag.DataContext is MainViewModel
                                    && ((MainViewModel)tag.DataContext).TerminalBase?.Connection?.Description.ConnectionType == ConnectionType.Serial;
    }

    public static void Attach(FrameworkElement control)
    {
      RadContextMenu radContextMenu = new RadContextMenu()
      {
        Tag = (object) control
      };
      TemplateFactory.AttachScaleControl(radContextMenu);
      RadMenuItem radMenuItem1 = new RadMenuItem()
      {
        Header = (object) Cfg.Properties.Resources.Expand_Submenu
      };
      radMenuItem1.Click += new RadRoutedEventHandler(TreeMenu.XpandItemOnClick);
      radContextMenu.Items.Add((object) radMenuItem1);
      RadMenuItem radMenuItem2 = new RadMenuItem()
      {
        Header = (object) Cfg.Properties.Resources.ExpandAll
      };
      radMenuItem2.Click += new RadRoutedEventHandler(TreeMenu.XpandOnClick);
      radContextMenu.Items.Add((object) radMenuItem2);
      RadMenuItem radMenuItem3 = new RadMenuItem()
      {
        Header = (object) Cfg.Properties.Resources.CollapseAll
      };
      radMenuItem3.Click += new RadRoutedEventHandler(TreeMenu.CollapseOnClick);
      radContextMenu.Items.Add((object) radMenuItem3);
      RadMenuItem radMenuItem4 = new RadMenuItem()
      {
        Header = (object) Cfg.Properties.Resources.OpenInNewWindow
      };
      radMenuItem4.Click += new RadRoutedEventHandler(TreeMenu.OpenNewWindowOnClick);
      radMenuItem4.Tag = (object) "OpenNewWindowTag";
      radContextMenu.Items.Add((object) radMenuItem4);
      // MenuOnOpened is subscribed before the bookmark-header handler below, so the clicked item
      // is selected before the header text is worked out.
      radContextMenu.Opened += new RadRoutedEventHandler(TreeMenu.MenuOnOpened);

      RadMenuItem bookmarkItem = new RadMenuItem();
      bookmarkItem.Click += (sender, args) =>
      {
        TreeMenu.ChangeBookmarksOnClick(sender, args);
        // The header is refreshed right after the toggle, so it shows the new state without
        // reopening the menu.
        TreeMenu.UpdateBookmarkMenuItemText(bookmarkItem, control);
      };
      radContextMenu.Items.Add((object) bookmarkItem);

      radContextMenu.Opened += (sender, args) => TreeMenu.UpdateBookmarkMenuItemText(bookmarkItem, control);


      RadContextMenu.SetContextMenu((DependencyObject) control, (RadContextMenu) radContextMenu);
    }

    private static void UpdateBookmarkMenuItemText(RadMenuItem menuItem, FrameworkElement control)
    {
      menuItem.Header = TreeMenu.IsBookmarked(control) ? Cfg.Properties.Resources.RemoveFromBookmarks : Cfg.Properties.Resources.AddToBookmarks;
    }

    private static bool IsBookmarked(FrameworkElement control)
    {
      // Gives false when no menu item is selected, so the header then offers "add".
      return MainViewModel.Instance.SelectedMenuItem?.IsFavorite ?? false;
    }

    /// <summary>
    /// Обработчик нажатия на пункт "Открыть в новом окне"
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private static void OpenNewWindowOnClick(object sender, RadRoutedEventArgs e) {
      // Settings are written before launching, so they are on disk when the second instance
      // starts. The new process runs the entry assembly again, with an argument built from the
      // connection description and the selected item's index path.
      if (MainViewModel.Instance.TerminalBase?.Connection == null || MainViewModel.Instance.SelectedMenuItem == null)
        return;
      BaseUserSettings.Save();

      ProcessStartInfo startInfo = new ProcessStartInfo();
      startInfo.FileName = Assembly.GetEntryAssembly().Location;
      startInfo.Arguments = PathCmdParam.CreatePathParam(MainViewModel.Instance.TerminalBase.Connection.Description, MainViewModel.Instance.SelectedMenuItem.GetPathFromIndex());
      System.Diagnostics.Process.Start(startInfo);
    }
  }
}
