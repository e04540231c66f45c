/*
 * Lets the user build an indication list by dragging or double-clicking measuring nodes from the
 * trvwAllMeasurings tree into the indication tree, and handles Tab focus movement and a few
 * selection events. A left press records the pressed node's Tag in _draggedData and the press
 * point. A later mouse move past the system drag distance starts a copy drag. A drop or
 * double-click sends the node to AddToIndication, which picks the view model method for its node
 * type. _draggedData is cleared on release, on a press in the indication tree and after each add
 * attempt.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Arm4.View
{
    /// <summary>
    /// Interaction logic for IndicationMeasuringsView.xaml
    /// </summary>
    public partial class IndicationMeasuringsView : UserControl
    {
        /// <summary>
        /// Casts DataContext on every access, so it throws InvalidCastException if the DataContext
        /// is another type and gives null if DataContext is null.
        /// </summary>
        private IndicationMeasuringsViewModel ViewModel => (IndicationMeasuringsViewModel)DataContext;

        /// <summary>
        /// Tag of the TextBlock under the last left press in the source tree; a non-null value is
        /// what lets a mouse move start a drag.
        /// </summary>
        private object _draggedData = null;

        /// <summary>
        /// Press point taken with GetPosition(null), the same reference used for moves, so the two
        /// can be subtracted directly.
        /// </summary>
        private Point _startDragPoint;

        public IndicationMeasuringsView()
        {
            InitializeComponent();
        }

        private void TreeView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A press on an item's Grid area is treated like a press on the first TextBlock inside
            // it, so the whole row can start a drag.
            var item = e.OriginalSource as Grid;
            if (item!=null)
            {
                var textBox = item.FindVisualChild<TextBlock>();
                if (textBox!=null)
                {
                    _draggedData = textBox.Tag;
                    _startDragPoint = e.GetPosition(null);
                }
            }
            else
            {
                if (e.OriginalSource is TextBlock)
                {
                     _draggedData = ((TextBlock)e.OriginalSource).Tag;
                    _startDragPoint = e.GetPosition(null);
                }
                else
                {
                    // A press on anything other than a Grid or TextBlock clears the candidate, so
                    // no drag starts from it.
                    _draggedData = null;
                }                
            }
        }

        private void TreeView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if(_draggedData ==null)
                    return;

                Point mousePos = e.GetPosition(null);

                // Dragging starts only when movement exceeds the system minimum on either axis;
                // with a minimum of 4, a move of (3, 5) starts a drag because Y exceeds it, while
                // (3, 3) does not.
                if (Math.Abs(mousePos.X - _startDragPoint.X) > SystemParameters.MinimumHorizontalDragDistance
                    || Math.Abs(mousePos.Y - _startDragPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // Only these nine node types can be dragged; any other Tag is ignored and the
                    // candidate is kept for the next move.
                    switch (_draggedData)
                    {
                        case AnalogInputMeasuringTreeNode _:
                        case ProtectAnalogInputMeasuringTreeNode _:
                        case ProtectOutputMeasuringTreeNode _ :
                        case ProtectVectorMeasuringTreeNode _:
                        case ProtectCalculatedMeasureTreeNode _:
                        case CalculatedMeasuringTreeNode _ :
                        case MnemoschemeMeasuringTreeNode _:
                        case ECKMenuItemMeasuringTreeNode _ :
                        case ECKCommandMeasuringTreeNode _:
                            DragDrop.DoDragDrop(trVwAllMeasurings, _draggedData, DragDropEffects.Copy);
                            break;
                        default:
                            break;
                    }                    
                }
            }
        }

        private void TreeView_PreviewMouseDoubleClick(object sender, MouseEventArgs e)
        {
            var item = trVwAllMeasurings.SelectedItem;
            if(ViewModel.CzgConfig.CzgVersion < "4.5.0.8" || ViewModel.SelectedItems.Count == 1)
            {
                switch (item)
                {
                    case AnalogInputMeasuringTreeNode _:
                    case ProtectAnalogInputMeasuringTreeNode _:
                    case ProtectOutputMeasuringTreeNode _:
                    case ProtectVectorMeasuringTreeNode _:
                    case ProtectCalculatedMeasureTreeNode _:
                    case CalculatedMeasuringTreeNode _:
                    case MnemoschemeMeasuringTreeNode _:
                    case ECKMenuItemMeasuringTreeNode _:
                    case ECKCommandMeasuringTreeNode _:
                        AddToIndication(item);
                        break;
                }
            }
        }

        private void trVwAllMeasurings_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _draggedData = null;
        }
        /// <summary>
        /// On Tab, moves focus to the next column-1 element by row order. With three rows and focus
        /// on row 0, the next index is 1. On row 2, the next index 3 is not below the row count, so
        /// focus stays on the last row. If the source is not found, IndexOf gives -1 and focus goes
        /// to the first element.
        /// </summary>
        void GridKeyDown(object sender, KeyEventArgs e)
        {
            var grid = sender as Grid;
            var textBox = e.OriginalSource as UIElement;

            // Does nothing for keys other than Tab, for senders that are not a Grid, or when the
            // configured version is below 4.5.0.8.
            if (grid == null || textBox == null || !(e.Key == Key.Tab) || MainViewModel.T200Static.Config.CzgVersion < "4.5.0.8")
                return;

            var arm4Views = grid.Children
                                .OfType<UIElement>()
                                .Where(a => Grid.GetColumn(a).Equals(1))
                                .ToList().OrderBy(Grid.GetRow)
                                .ToList();

            var nextItemIndex = arm4Views.IndexOf(textBox) + 1;
            
            var focusElement = arm4Views[nextItemIndex < grid.RowDefinitions.Count ? nextItemIndex : grid.RowDefinitions.Count - 1];
            
            // Grids with a third column send focus to the first column-2 element when Tab passes
            // the last row or when a column-2 element already has focus. If no such element
            // exists, focus goes to the last column-1 element.
            if (grid.ColumnDefinitions.Count > 2 )
            {
                if (nextItemIndex.Equals(grid.RowDefinitions.Count) || grid.Children.OfType<UIElement>().FirstOrDefault(a => Grid.GetColumn(a).Equals(2) && a.IsFocused) != null)
                {
                    var thirdElement = grid.Children.OfType<UIElement>().FirstOrDefault(a => Grid.GetColumn(a).Equals(2));
                    focusElement = thirdElement ?? arm4Views[grid.RowDefinitions.Count - 1];
                }
            }
            focusElement.Focus();
        }

        /// <summary>
        /// Header text boxes become read-only when the static configuration reports a version below
        /// 4.5.0.8.
        /// </summary>
        private void LoadedTextBoxHeader(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
           
            if (MainViewModel.T200Static.Config.CzgVersion < "4.5.0.8" && textBox != null)
            {
                textBox.IsReadOnly = true;
            }
        }

        private void trVwIndicationMeasurings_DragEnter(object sender, DragEventArgs e)
        {
            // Reads the payload in the first format the data object offers, which is the node
            // object passed to DoDragDrop.
            var data = e.Data.GetData(e.Data.GetFormats()[0]);

            // A copy is accepted only for the nine node types and only under the same version or
            // single-selection gate as double-click; otherwise the cursor shows None.
            if(ViewModel.CzgConfig.CzgVersion < "4.5.0.8" || ViewModel.SelectedItems.Count == 1)
            {
                switch (data)
                {
                    case AnalogInputMeasuringTreeNode _ :
                    case ProtectAnalogInputMeasuringTreeNode _ :
                    case ProtectOutputMeasuringTreeNode _:
                    case ProtectVectorMeasuringTreeNode _ :
                    case ProtectCalculatedMeasureTreeNode _:
                    case CalculatedMeasuringTreeNode _ :
                    case MnemoschemeMeasuringTreeNode _:
                    case ECKMenuItemMeasuringTreeNode _ :
                    case ECKCommandMeasuringTreeNode _:
                        e.Effects = DragDropEffects.Copy;
                        break;
                    default:
                        e.Effects = DragDropEffects.None;
                        break;
                }
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Passes when no removable button is selected; otherwise the view model decides. A null
        /// node, from data that is not a MeasuringTreeNode, is passed straight to
        /// AllowedAddToEckMeasuring.
        /// </summary>
        private bool CheckEckButton(MeasuringTreeNode measuringTreeNode)
        {
            return !ViewModel.IsRemovableButtonSelect || ViewModel.AllowedAddToEckMeasuring(measuringTreeNode);
        }

        private void trVwIndicationMeasurings_Drop(object sender, DragEventArgs e)
        {
            var data = e.Data.GetData(e.Data.GetFormats()[0]);
            AddToIndication(data);
        }

        /// <summary>
        /// Single entry point for drops and double-clicks. It dispatches on node type to the
        /// matching view model add method. Every path ends with _draggedData cleared.
        /// </summary>
        private void AddToIndication(object data)
        {
            if (!CheckEckButton(data as MeasuringTreeNode))
            {
                Message.Warning(string.Format(Cfg.Properties.Resources.OnlyOneMenuItemOrOneCommandOrMeasurementListCanBeAssignedTo, ViewModel.SelectedItemButton.Name), null);
                _draggedData = null;
            }
            else
            {
                switch (data)
                {
                    case AnalogInputMeasuringTreeNode _:
                        ViewModel.AddAnalogInputToIndication((AnalogInputMeasuringTreeNode)data);
                        break;

                    case ProtectAnalogInputMeasuringTreeNode _:
                        ViewModel.AddProtectAnalogInputToIndication((ProtectAnalogInputMeasuringTreeNode)data);
                        break;

                    case ProtectOutputMeasuringTreeNode _:
                        ViewModel.AddProtectOutputToIndication((ProtectOutputMeasuringTreeNode)data);
                        break;

                    case ProtectVectorMeasuringTreeNode _:
                        ViewModel.AddProtectVectorToIndication((ProtectVectorMeasuringTreeNode)data);
                        break;

                    case ProtectCalculatedMeasureTreeNode _:
                        ViewModel.AddProtectCmToIndication((ProtectCalculatedMeasureTreeNode)data);
                        break;

                    // Calculated, mnemoscheme and ECK menu item nodes already present fail their
                    // when-guard, match no case and are silently skipped.
                    case CalculatedMeasuringTreeNode _ when !this.ViewModel.HasCalculatedMeasuring(((CalculatedMeasuringTreeNode)data).CalculatedMeasuring):
                        ViewModel.AddCalculatedMeasuringToIndication((CalculatedMeasuringTreeNode)data);
                        break;

                    case MnemoschemeMeasuringTreeNode _ when !this.ViewModel.HasMnemoIndication((MnemoschemeMeasuringTreeNode)data):
                        ViewModel.AddMnenoSchemeToIndication((MnemoschemeMeasuringTreeNode)data);
                        break;

                    case ECKMenuItemMeasuringTreeNode _ when !this.ViewModel.HasECKMenuItemsMeasuring((ECKMenuItemMeasuringTreeNode)data):
                        // When the call button is targeted rather than a removable button, menu
                        // items and commands must allow the call button; otherwise a warning is
                        // shown and nothing is added.
                        if (!ViewModel.IsRemovableButtonSelect && !((ECKMenuItemMeasuringTreeNode)data).EckMenuItemMeasuring.MenuItemMeasuring.AllowClickCallButton)
                        {
                            Message.Warning(Cfg.Properties.Resources.CannotBeAssignedToTheCallButton, null);
                            _draggedData = null;
                            return;
                        }
                        ViewModel.AddECKMenuItemToIndication((ECKMenuItemMeasuringTreeNode)data);
                        break;

                    case ECKCommandMeasuringTreeNode _:
                        if (!ViewModel.IsRemovableButtonSelect && !((ECKCommandMeasuringTreeNode)data).EckCommandMeasuring.CommandMeasuring.AllowClickCallButton)
                        {
                            Message.Warning(Cfg.Properties.Resources.ACommandCannotBeAssignedToTheCallButton, null);
                            _draggedData = null;
                            return;
                        }
                        ViewModel.AddECKCommandToIndication((ECKCommandMeasuringTreeNode)data);
                        break; 
                }

                _draggedData = null;
            }
        }

        /// <summary>
        /// A press in the indication tree clears any leftover candidate from the source tree, so a
        /// move here cannot start a stale drag.
        /// </summary>
        private void trVwIndicationMeasurings_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            _draggedData = null;
        }

        private void trVwIndicationMeasurings_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A null new value is ignored, so the view model keeps its last selection; a
            // non-MeasuringTreeNode value sets it to null.
            if(e.NewValue != null) ViewModel.SelectedInidcationMeasuring =  e.NewValue as MeasuringTreeNode;
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // The dialog shares this view's view model, so its selections act on the same state;
            // its owner is the main window when an application object exists.
            var view = new SelectIndicationMeasuringsView(ViewModel) { Owner = Application.Current?.MainWindow };
            DialogService.ShowDialog(view);
        }

        private void ButtonNameListBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Rebuilds the indication tree and refreshes the delete button state for the newly
            // selected button names.
            this.ViewModel?.UpdateIndicationMeasuringTree();
            this.ViewModel?.UpdateDeleteButtonEnabled();
        }

        private void ButtonNameListBox_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Ctrl alone with A selects all buttons; Ctrl+Shift+A does not match because
            // Modifiers must equal Control exactly.
            if (e.Key == Key.A && Keyboard.Modifiers == ModifierKeys.Control) this.ViewModel?.SelectButtonAllCommand.Execute(null);
        }
    }
}
