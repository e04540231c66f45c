/*
 * Handles drag and drop and the tree interactions for the IEC 61850 logical node editor. A library
 * node selected in a list box is dragged, as a Copy, onto the tree, and the tree's drop handler
 * passes it to the view model's AddLNode. Right-clicking focuses the tree item under the cursor,
 * and selection changes are forwarded to the view model's SelectedNode. The delete and add menu
 * items and the Enter key in text boxes then act on that node.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LIB61850;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Interaction logic for Iec61850NodesView.xaml
    /// </summary>
    public partial class Iec61850NodesView
    {
        /// <summary>
        /// Cleared on each left button press and set once a drag has run. This stops the mouse
        /// moves that follow while the button is still held from starting another drag.
        /// </summary>
        private bool _dragging;

        private Iec61850NodesViewModel ViewModel
        {
            get
            {
                // The cast throws if DataContext is anything other than Iec61850NodesViewModel.
                return (Iec61850NodesViewModel)DataContext;
            }
        }
        public Iec61850NodesView()
        {
            InitializeComponent();
        }

        protected override IViewModel CreateViewModel(CzgConfig2 config)
        {
            return new Iec61850NodesViewModel(config);
        }

       

        private void ListBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragging = false;

        }

        private void ListBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (_dragging) return;
            var listBox = sender as ListBox;
            if (listBox != null && ViewModel.LibNodeSelected != null && e.LeftButton == MouseButtonState.Pressed)
            {
                // DragDrop.DoDragDrop does not return until the drag ends, so the flag is set only
                // after the drop or the cancel.
                DragDrop.DoDragDrop(listBox, ViewModel.LibNodeSelected, DragDropEffects.Copy);
                _dragging = true;
            }
        }

      

        private void TreeView_DragOver(object sender, DragEventArgs e)
        {
            var lib = e.Data.GetData(typeof(Lib61850LNodeType)) as Lib61850LNodeType;
            // Only Lib61850LNodeType data is accepted. Anything else shows the no-drop cursor.
            e.Effects = lib == null ? DragDropEffects.None : DragDropEffects.Copy;
        }

        private void TreeView_Drop(object sender, DragEventArgs e)
        {
            var lib = e.Data.GetData(typeof(Lib61850LNodeType)) as Lib61850LNodeType;
            if (lib == null) return;
            ViewModel.AddLNode(lib);
        }

        private void OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem treeViewItem = VisualUpwardSearch(e.OriginalSource as DependencyObject);

            if (treeViewItem != null)
            {
                // In WPF, focusing a TreeViewItem selects it, so the right-clicked node becomes
                // SelectedNode before its context menu acts on it.
                treeViewItem.Focus();
                e.Handled = true;
            }
        }

        static TreeViewItem VisualUpwardSearch(DependencyObject source)
        {
            // Climbs visual parents from the clicked element until it reaches a TreeViewItem or
            // the root, and returns null in the latter case.
            while (source != null && !(source is TreeViewItem))
                source = VisualTreeHelper.GetParent(source);

            return source as TreeViewItem;
        }

       // Выделение узла в модели

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Guards against selection events that arrive before or after this view model is the
            // DataContext.
            if (!(DataContext is Iec61850NodesViewModel)) return;
            ViewModel.SelectedNode = e.NewValue as IeNodeVm;
        }

      // Удаление в модель

        private void DeleteNodeClick(object sender, RoutedEventArgs e)
        {
            ViewModel.Delete();
        }

        // Добавление в модель
        private void AddClick(object sender, RoutedEventArgs e)
        {
            // The menu item's DataContext is the thing to add, and it is passed as is to the
            // selected node.
            ViewModel.SelectedNode.AddNode(((MenuItem)sender).DataContext);
        } 

        // Обновление значения в модели
        private void TextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter pushes the typed text into the bound source. Other keys leave the update
            // to the binding's own trigger.
            if (e.Key != Key.Return) return;
            var box = (TextBox) sender;
            var exp = BindingOperations.GetBindingExpression(box, TextBox.TextProperty);
            exp?.UpdateSource();
        }
    }

}
