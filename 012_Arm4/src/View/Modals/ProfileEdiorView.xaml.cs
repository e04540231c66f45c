/*
 * Edits the profile tree loaded from ProfileSettings.Instance.ProfileItems through a
 * ProfilesViewModel, and writes it back only when OK is pressed. Each context menu's Opened
 * handler enables items according to the element under the click, and its Click handler then acts
 * on that same element.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Arm4.Model;
using Telerik.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows;

namespace Arm4.View.Modals
{
    public partial class ProfileEdiorView : Window
    {
        private ProfilesViewModel ViewModel => (ProfilesViewModel)DataContext;

        public ProfileEdiorView()
        {
            InitializeComponent();
            DataContext = new ProfilesViewModel(ProfileSettings.Instance.ProfileItems);
        }

        private void TreeContextMenuClick(object sender, RadRoutedEventArgs e)
        {
            // model is null when no tree item was clicked or the item's DataContext is not a
            // TreeMenuItemViewModel.
            var model = (ClickedTreeViewItem)?.DataContext as TreeMenuItemViewModel;

            // The action is picked from the Tag of the clicked menu item; other tags do nothing.
            switch (((((RoutedEventArgs)e).OriginalSource as RadMenuItem)).Tag)
            {
                case "Edit":
                    if (ClickedTreeViewItem != null)
                        ClickedTreeViewItem.IsInEditMode = true;
                    break;
                case "NewFolder":
                    // The clicked item's view model, which may be null, is passed on; the new
                    // category is put in edit mode and selected so its name can be typed at once.
                    var category = ViewModel.SelectedProfile?.CreateCategory(model);
                    if (category != null)
                    {
                        category.IsInEditMode = true;
                        ViewModel.SelectedProfile.SelectedItem = category;
                    }
                    break;
                case "Delete":
                    if (model != null)
                    {
                        ViewModel.SelectedProfile?.DeleteItem(model);
                    }
                    break;
            }
        }

        /// <summary>
        /// The clicked element is looked up again on each access rather than stored.
        /// </summary>
        private RadTreeViewItem ClickedTreeViewItem => TreeContextMenu.GetClickedElement<RadTreeViewItem>();

        private void TreeContextMenuOpened(object sender, RoutedEventArgs e)
        {
            // Edit is enabled only for categories, while Delete is enabled for any clicked tree
            // item.
            EditRadMenuItem.IsEnabled = ClickedTreeViewItem != null && ((FrameworkElement)ClickedTreeViewItem).DataContext is TreeMenuItemViewModel model && model.IsCategory;
            DeleteRadMenuItem.IsEnabled = ClickedTreeViewItem != null;
        }

        private void Collapse_OnClick(object sender, RoutedEventArgs e) => MainRadTreeView.CollapseAll();
        private void Expand_OnClick(object sender, RoutedEventArgs e) => MainRadTreeView.ExpandAll();
        private void ItemsControlSelector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The context is cleared first so that bindings refresh even when the same profile is
            // set again. It is then restored at ContextIdle priority, after the selection change
            // has been handled.
            SelectedEditMenuGrid.DataContext = null;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                SelectedEditMenuGrid.DataContext = ViewModel?.SelectedProfile;
            }), System.Windows.Threading.DispatcherPriority.ContextIdle);
        }

        private void OkCkick(object sender, RoutedEventArgs e)
        {

            // The saved list replaces the settings in memory before they are written out, and
            // setting DialogResult then closes the window.
            ProfileSettings.Instance.ProfileItems = ViewModel.GenerateProfileXmlList();
            ProfileSettings.Save();
            DialogResult = true;
        }

        // удаление на устройстве

        private ListBoxItem ClickedListBoxItem => DeleteItemsContextMenu.GetClickedElement<ListBoxItem>();

        private void DeleteItemsContextMenuOpened(object sender, RoutedEventArgs e)
        {
            // Mark is enabled only for items whose IsNew is set; clicking it clears that flag.
            MarkDeleteRadMenuItem.IsEnabled = ClickedListBoxItem != null && ClickedListBoxItem.DataContext is TreeMenuItemViewModel model && model.IsNew;
        }

        private void DeleteItemsContextMenuClick(object sender, RadRoutedEventArgs e)
        {
            ((TreeMenuItemViewModel)ClickedListBoxItem.DataContext).IsNew = false;
        }
    }
}
