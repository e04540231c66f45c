/*
 * Adds a scaled context menu to a grid with two items, one that collapses all groups and one that
 * expands them. The menu keeps the grid in its Tag, and each click handler casts Tag back to
 * RadGridView.
 */
using System.Windows;
using Cfg.Properties;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    internal static class CollapseMenu
    {
        /// <summary>
        /// Развернуть все группы в таблице
        /// </summary>
        private static void XpandOnClick(object sender, RadRoutedEventArgs radRoutedEventArgs)
        {
            ((RadGridView)((RadMenuItem)sender).Menu.Tag).ExpandAllGroups();
        }

        /// <summary>
        /// Свернуть все группы в таблице
        /// </summary>
        private static void CollapseOnClick(object sender, RadRoutedEventArgs radRoutedEventArgs)
        {
            // The cast means Attach must be given a RadGridView; any other element throws
            // InvalidCastException when an item is clicked.
            var res = (RadGridView)((RadMenuItem)sender).Menu.Tag;
            // Any edit in progress is cancelled before its group is collapsed out of view.
            res.CancelEdit();
            res.CollapseAllGroups();
        }

        /// <summary>
        /// Добавляет меню для свертывания и развертывания групп таблицы
        /// </summary>
        public static void Attach(FrameworkElement control)
        {
            var contextMenu = new RadContextMenu {Tag = control};
            // The menu follows the user's table scale, so BaseUserSettings.Instance must already
            // be loaded.
            TemplateFactory.AttachScaleControl(contextMenu);

            // The item with the collapse-all header runs CollapseOnClick.
            var xpand = new RadMenuItem { Header = Resources.CollapseMenu_CollapseAll };
            xpand.Click += CollapseOnClick;
            contextMenu.Items.Add(xpand);

            var collapse = new RadMenuItem { Header = Resources.CollapseMenu_ExpandAll };
            collapse.Click += XpandOnClick;
            contextMenu.Items.Add(collapse);

            RadContextMenu.SetContextMenu(control, contextMenu);
        }
    }
}
