/*
 * Holds the nodes of a profile's menu tree and their child collections. Each
 * TreeMenuCollectionViewModel sets the Parent of every item it inserts or replaces to its owning
 * node (null for root and drop lists) and clears Parent on Clear, but leaves Parent unchanged on
 * Remove. Each node creates its own child collection with itself as owner. A node is either a
 * folder (IsCategory) or a page backed by a MenuNodeViewModel built from its MenuXmlItem type.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Arm4.Model;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class TreeMenuCollectionViewModel : ObservableCollection<TreeMenuItemViewModel>
    {
        #region Public properties

        /// <summary>
        /// The node whose children this collection holds; null for top-level and drop collections.
        /// </summary>
        private TreeMenuItemViewModel Owner { get;  }
        #endregion

        #region Creation and Load and store
        public TreeMenuCollectionViewModel(TreeMenuItemViewModel owner) : base()
        {
            Owner = owner;
        }
        #endregion

        #region ObservableCollection<TreeMenuItemViewModel> overrides
        protected override void SetItem(int index, TreeMenuItemViewModel item)
        {
            item.Parent = Owner;
            base.SetItem(index, item);
        }

        protected override void ClearItems()
        {
            // Parents are reset before the base clear, while the items can still be enumerated.
            foreach (var item in this)
            {
                item.Parent = null;
            }

            base.ClearItems();
        }

        

        protected override void InsertItem(int index, TreeMenuItemViewModel item)
        {
            item.Parent = Owner;
            base.InsertItem(index, item);
        }


        #endregion
    }

    internal class TreeMenuItemViewModel : ViewModelBase
    {
        #region Data

        private string _text;
        private bool _isNew;

        #endregion

        public MenuNodeViewModel Page { get; private set; }
        public TreeMenuItemViewModel Parent { get; set; }
        public TreeMenuCollectionViewModel Items { get;  }
        public bool IsCategory { get; set; }
        public MenuXmlItem MenuXmlItem { get; set; }

        public bool IsInEditMode { get; set; }

        public bool IsNew
        {
            get => _isNew;
            set
            {
                _isNew = value;
                OnPropertyChanged("IsNew");
            }
        }
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        public string Desc => Page?.Desc ?? string.Empty;

        /// <summary>
        /// Every node returns the same folder icon path inside the application's resources.
        /// </summary>
        public string ImageUrl => $"/{Utility.AppName};component/Images/folder16.png";
      
        #region Creation and Load and store

        private TreeMenuItemViewModel()
        {
            // Passing this as owner means items added to Items get this node as Parent.
            Items = new TreeMenuCollectionViewModel(this);
        }

        public static TreeMenuItemViewModel CreateFolder(string folderName)
        {
            // Folders created here have no Page and no MenuXmlItem, so Desc is empty.
            return new TreeMenuItemViewModel { Text = folderName, IsCategory = true};
        }

        public static TreeMenuItemViewModel CreateFromMenuXmlItem(MenuXmlItem menuXmlItem, bool isNew = false)
        {
            var treeItem = new TreeMenuItemViewModel();
            treeItem.IsNew = isNew;
            treeItem.Page = MenuViewModel.CreateMenuNode(menuXmlItem.MenuItemType);
            // A null result tells callers to skip this XML item.
            if (treeItem.Page == null) return null;
            // Folders keep their saved title, while pages take the title of their menu node.
            var itemText = menuXmlItem.MenuItemType == MenuItemType.CategoryPageKey ? menuXmlItem.Title : treeItem.Page.Title;
            treeItem.Text = itemText;
            if (menuXmlItem.MenuItemType == MenuItemType.CategoryPageKey)
                treeItem.IsCategory = true;
            treeItem.MenuXmlItem = menuXmlItem;
            return treeItem;
        }

       
        #endregion
    }
}
