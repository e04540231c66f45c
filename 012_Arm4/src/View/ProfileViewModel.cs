/*
 * Edits one named menu profile as a tree of folders and pages, plus a list of removed pages
 * (DropItems). The constructor builds the tree from saved XML items and fills DropItems with the
 * saved deleted pages and with default-menu pages that appear in neither list. The selection
 * drives the up, down and outdent commands, whose enabled flags are re-raised on each selection
 * change. Deleting a node sends its pages to DropItems, and the two Generate methods turn the tree
 * and DropItems back into XML items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Arm4.Model;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class ProfileViewModel : ViewModelBase<ProfilesViewModel>
    {
        #region Data

        public string _name;
        public TreeMenuItemViewModel _selectedItem;

        #endregion

        #region Public properties

        public TreeMenuCollectionViewModel Items { get; }

        public string Name
        {
            get => _name;
            set
            {
                // The length limit is 30 characters, and the uniqueness check compares against
                // every name in the owner's ProfileItems list.
                if (string.IsNullOrWhiteSpace(value)) throw new ArgumentException(Cfg.Properties.Resources.NameCannotBeEmpty);
                if (value.Length > 30) throw new ArgumentException(string.Format(Cfg.Properties.Resources.NameLengthCannotBeMoreThan0Characters, 30));
                if (Owner.ProfileItems.Any(m => m.Name == value))
                    throw new ArgumentException(Cfg.Properties.Resources.NameMustBeUnique);
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public TreeMenuItemViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                // The three enabled flags depend on the selection, so they are re-raised here.
                _selectedItem = value; 
                OnPropertyChanged("SelectedItem");
                OnPropertyChanged("UpCommandEnabled");
                OnPropertyChanged("DownCommandEnabled");
                OnPropertyChanged("LeftCommandEnabled");
            }
        }
        
        public bool HasData => Items.Any();
        
        public bool HasDropItems => DropItems.Any();

        public bool UpCommandEnabled
        {
            get
            {
                if (SelectedItem == null) return false;
                // Siblings are the parent's children, or the root Items for a top-level node.
                var items = SelectedItem.Parent != null ? SelectedItem.Parent.Items : Items;
                var index = items.IndexOf(SelectedItem);
                return index > 0;
            }
        }

        public ICommand UpCommand
        {
            get
            {
                return new DelegateCommand(o =>
                {
                    var items = SelectedItem.Parent != null ? SelectedItem.Parent.Items : Items;
                    var item = SelectedItem;
                    int index = items.IndexOf(item);
                    // The first sibling cannot move up, so the command does nothing when index is
                    // 0.
                    if (index <= 0) return;
                    items.Remove(item);
                    // After the removal the list is one shorter, so inserting at index - 1 places
                    // the item before its former predecessor; for example, index 2 becomes 1.
                    items.Insert(index - 1, item);
                    // Reassigning the same item re-raises the enabled flags for its new position.
                    SelectedItem = item;
                });
            }
        }
        
        public bool DownCommandEnabled
        {
            get
            {
                if (SelectedItem == null) return false;
                var items = SelectedItem.Parent != null ? SelectedItem.Parent.Items : Items;
                var index = items.IndexOf(SelectedItem);
                return index < items.Count - 1;
            }
        }
        
        public ICommand DownCommand
        {
            get
            {
                return new DelegateCommand(o =>
                {
                    var items = SelectedItem.Parent != null ? SelectedItem.Parent.Items : Items;
                    var item = SelectedItem;
                    int index = items.IndexOf(item);
                    // The last sibling cannot move down; after the removal, inserting at index + 1
                    // places it after its former successor.
                    if (index >= items.Count - 1) return;
                    items.Remove(item);
                    items.Insert(index + 1, item);
                    SelectedItem = item;
                });
            }
        }
        
        public bool LeftCommandEnabled => SelectedItem?.Parent != null;
        
        public ICommand LeftCommand
        {
            get
            {
                return new DelegateCommand(o =>
                {
                    var removedItem = SelectedItem;
                    var removedItemsOwner = SelectedItem.Parent != null ? SelectedItem.Parent.Items : Items;
                    // Remove does not reset Parent, so removedItem.Parent still points to the old
                    // parent when the next lines run.
                    removedItemsOwner.Remove(removedItem);

                    var containingItems = removedItem.Parent.Parent != null ? removedItem.Parent.Parent.Items : Items;
                    var index = containingItems.IndexOf(removedItem.Parent);
                    // The item becomes the sibling right after its old parent, one level up, and
                    // the insert sets its Parent to the new owner.
                    containingItems.Insert(index + 1, removedItem);
                    SelectedItem = removedItem;
                });
            }
        }
        
        /// <summary>
        /// DropItems has no owning node, so items added here get a null Parent.
        /// </summary>
        public TreeMenuCollectionViewModel DropItems { get; } = new TreeMenuCollectionViewModel(null);

        #endregion

        #region Creation and Load and store

        public ProfileViewModel(ProfilesViewModel profiles, string name, List<MenuXmlItem> menuItemXml, List<MenuXmlItem> deleteItemXmls) : base(profiles)
        {
            _name = name;
            Items = new TreeMenuCollectionViewModel(null);
            // Pages whose type gives no menu node are skipped.
            GenerateMenuFromMenuItems(menuItemXml, Items);
            if (deleteItemXmls != null)
            {
                foreach (var deleteItemXml in deleteItemXmls)
                {
                    var item = TreeMenuItemViewModel.CreateFromMenuXmlItem(deleteItemXml);
                    if (item != null) DropItems.Add(item);
                }
            }

            // Both lists are flattened so that nested pages count; folders are left out because
            // only page types are compared.
            var allItems =
                GenerateLineList(MenuViewModel.DefaultMenu).Where(m=>m.MenuItemType != MenuItemType.CategoryPageKey);
            var currentItems = GenerateLineList(menuItemXml).Where(m => m.MenuItemType != MenuItemType.CategoryPageKey);
            // A default page type that is in neither the saved tree nor the saved deleted list is
            // offered as new; for example, defaults A, B, C with A in the tree and B deleted add
            // only C.
            var addIEms = allItems
                .Where(dItem => currentItems.All(i => i.MenuItemType != dItem.MenuItemType) &&
                                DropItems.All(i => i.MenuXmlItem.MenuItemType != dItem.MenuItemType));
            foreach (var addIEm in addIEms)
            {
                var item = TreeMenuItemViewModel.CreateFromMenuXmlItem(addIEm, true);
                if (item != null) DropItems.Add(item);
            }
            // This handler is attached after the initial fill, so only later changes raise
            // HasDropItems.
            DropItems.CollectionChanged += (sender, args) =>
                OnPropertyChanged("HasDropItems");
        }

        private static void GenerateMenuFromMenuItems(List<MenuXmlItem> menuItems, TreeMenuCollectionViewModel parentItems)
        {
            if (menuItems == null) return;
            foreach (var menuItem in menuItems)
            {
                var parentItem = TreeMenuItemViewModel.CreateFromMenuXmlItem(menuItem);
                // A skipped item also drops its whole subtree, because the recursion below is
                // never reached.
                if (parentItem == null) continue;
                parentItems.Add(parentItem);
                GenerateMenuFromMenuItems(menuItem.Items, parentItem.Items);
            }
        }

        /// <summary>
        /// Flattens the tree in pre-order; for example, [A[B, C], D] becomes A, B, C, D.
        /// </summary>
        private static List<MenuXmlItem> GenerateLineList(List<MenuXmlItem> menuItems)
        {
            var list = new List<MenuXmlItem>();
            if (menuItems == null) return list;
            foreach (var menuItem in menuItems)
            {
                list.Add(menuItem);
                list.AddRange(GenerateLineList(menuItem.Items));
            }
            return list;
        }
        #endregion

        #region Store in Xml
        public List<MenuXmlItem> GenerateMenuItemXml(TreeMenuCollectionViewModel parentItems)
        {
            // Returns null only for a null collection; a node with no children gives an empty
            // list.
            if (parentItems == null) return null;
            var list = new List<MenuXmlItem>();

            foreach (var parentItem in parentItems)
            {
                // Folders made by CreateFolder have no MenuXmlItem, so IsCategory is checked first
                // and only pages read the item type.
                var menuItemXml = new MenuXmlItem(parentItem.IsCategory ? MenuItemType.CategoryPageKey : parentItem.MenuXmlItem.MenuItemType);
                
                menuItemXml.Title = parentItem.Text;
                
                menuItemXml.Items = GenerateMenuItemXml(parentItem.Items);
                
                list.Add(menuItemXml);
            }
            return list;
        }

        public List<MenuXmlItem> GenerateDeleteItemsXml()
        {
            var list = new List<MenuXmlItem>();
            // New drop items are left out because the constructor rebuilds them from the default
            // menu on the next load; only the type is stored.
            foreach (var dropItem in DropItems.Where(i=>!i.IsNew))
            {
                var menuItemXml = new MenuXmlItem(dropItem.MenuXmlItem.MenuItemType);
                list.Add(menuItemXml);
            }
            return list;
        }
        #endregion

        #region View commands
        public TreeMenuItemViewModel CreateCategory(TreeMenuItemViewModel treeMenuItem)
        {
            var item = TreeMenuItemViewModel.CreateFolder(Cfg.Properties.Resources.NewFolder);
            // With no item given, or a top-level item, the folder goes at the root; otherwise it
            // is added as a sibling of the given item.
            if (treeMenuItem?.Parent == null)
                Items.Add(item);
            else
                treeMenuItem.Parent.Items.Add(item);
            return item;
        }

        public void DeleteItem(TreeMenuItemViewModel treeMenuItem)
        {
            // Children are deleted first, and ToList takes a snapshot because each recursive call
            // removes the child from this Items collection.
            foreach (var item in treeMenuItem.Items.ToList())
                DeleteItem(item);
            if (treeMenuItem.Parent != null) 
                treeMenuItem.Parent.Items.Remove(treeMenuItem);
            else
                Items.Remove(treeMenuItem);
            // Folders are discarded, while pages move to DropItems, where their Parent becomes
            // null.
            if (!treeMenuItem.IsCategory)
                DropItems.Add(treeMenuItem);
        }
        #endregion
    }
}
