using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views
{
    /// <summary>
    /// Interaction logic for IndicationMeasuringsView.xaml
    /// </summary>
    public partial class IndicationMeasuringsView
    {
        /// <summary>
        /// Set only in CreateViewModel; the drag-target, selection and keyboard handlers below read
        /// it, so they rely on that having run first.
        /// </summary>
        private IndicationMeasuringsViewModel _viewModel;

        /// <summary>
        /// Tag of the text item pressed in the library tree; null means no drag may start.
        /// </summary>
        private object _draggedData;
        /// <summary>
        /// Press position, taken in the same coordinates as the move check so the two can be
        /// subtracted.
        /// </summary>
        private Point _startDragPoint;

        public IndicationMeasuringsView()
        {
            InitializeComponent();
        }

        protected override IViewModel CreateViewModel(CZGLib.CZG2.CzgConfig2 config)
        {
            if (config.CzgVersion < (CZGVersion)"4.5.0.8")
            {
                ButtonDockPanel.Visibility = Visibility.Collapsed;
                ButtonColumnDefinition.Width = new GridLength(0);
                ButtonColumnDefinition.MinWidth = 0;
                ButtonGridSplitter.IsEnabled = false;
            }
            return _viewModel = new IndicationMeasuringsViewModel();
        }

        #region Обработка перетаскивания в дереве из библиотеки и в дерево самой кнопки

        private void TreeView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a press on a TextBlock arms a drag; pressing anywhere else clears any earlier
            // item.
            if (e.OriginalSource is TextBlock)
            {
                _draggedData = ((TextBlock)e.OriginalSource).Tag;
                _startDragPoint = e.GetPosition(null);
            }
            else
                _draggedData = null;
        }

        private void TreeView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed) return;
            if (_draggedData == null) return;
            Point mousePos = e.GetPosition(null);
            // No drag until the pointer leaves the system dead zone on at least one axis; if both
            // minimums were 4, a move of 3 right and 2 down is ignored while 5 right starts the
            // drag.
            if (Math.Abs(mousePos.X - _startDragPoint.X) <= SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(mousePos.Y - _startDragPoint.Y) <= SystemParameters.MinimumVerticalDragDistance) return;
            var shortCut = _draggedData;
            if (shortCut is AnalogInputMeasuringTreeNode
                || shortCut is ProtectAnalogInputMeasuringTreeNode
                || shortCut is ProtectOutputMeasuringTreeNode
                || shortCut is ProtectVectorMeasuringTreeNode
                || shortCut is ProtectCalculatedMeasureTreeNode
                || shortCut is CalculatedMeasuringTreeNode
                || shortCut is MnemoschemeMeasuringTreeNode
                || shortCut is ECKMenuItemMeasuringTreeNode
                || shortCut is ECKCommandMeasuringTreeNode
                )
            {
                // Only the nine listed node types are draggable; DoDragDrop runs until the drop
                // ends.
                DragDrop.DoDragDrop(trVwAllMeasurings, shortCut, DragDropEffects.Copy);
            }
        }

        private void trVwIndicationMeasurings_DragEnter(object sender, DragEventArgs e)
        {
            // The payload is read in the first format the data reports.
            object format = e.Data.GetData(e.Data.GetFormats()[0]);
            if (
                (_viewModel.CzgConfig.CzgVersion < (CZGVersion)"4.5.0.8" || _viewModel.SelectedItems.Count == 1) && (format is AnalogInputMeasuringTreeNode ||
                format is ProtectAnalogInputMeasuringTreeNode ||
                format is ProtectOutputMeasuringTreeNode ||
                format is ProtectVectorMeasuringTreeNode ||
                format is ProtectCalculatedMeasureTreeNode ||
                format is CalculatedMeasuringTreeNode ||
                format is MnemoschemeMeasuringTreeNode ||
                format is ECKMenuItemMeasuringTreeNode ||
                format is ECKCommandMeasuringTreeNode))
            {
                e.Effects = DragDropEffects.Copy;
                return;
            }
            e.Effects = DragDropEffects.None;
        }

        private bool CheckEckButton(MeasuringTreeNode measuringTreeNode)
        {
            // Passes when no removable button is selected; otherwise the view model decides
            // whether the node may go to that button.
            return !_viewModel.IsRemovableButtonSelect || _viewModel.AllowedAddToEckMeasuring(measuringTreeNode);
        }
        private void trVwIndicationMeasurings_Drop(object sender, DragEventArgs e)
        {
            object format = e.Data.GetData(e.Data.GetFormats()[0]);
            // A rejected node shows a warning naming the selected button and adds nothing.
            if (!CheckEckButton(format as MeasuringTreeNode))
            {
                Common.Common.ShowWarning(string.Format(Properties.Resources.IndicationMeasuringsView_EckErrorMessage, _viewModel.ButtonSelectedItem.Name));
                _draggedData = null;
                return;
            }
            // Each node type goes to its own add method; calculated measurings, mnemoschemes and
            // ECK menu items are skipped when already present, while the other types get no
            // duplicate check here.
            if (format is AnalogInputMeasuringTreeNode)
            {
                _viewModel.AddAnalogInputToIndication((AnalogInputMeasuringTreeNode)format);
            }
            else if (format is ProtectAnalogInputMeasuringTreeNode)
            {
                _viewModel.AddProtectAnalogInputToIndication((ProtectAnalogInputMeasuringTreeNode)format);
            }
            else if (format is ProtectOutputMeasuringTreeNode)
            {
                _viewModel.AddProtectOutputToIndication((ProtectOutputMeasuringTreeNode)format);
            }
            //Векторные 
            else if (format is ProtectVectorMeasuringTreeNode)
            {
                _viewModel.AddProtectVectorToIndication((ProtectVectorMeasuringTreeNode)format);
            }
            else if (format is ProtectCalculatedMeasureTreeNode)
            {
                _viewModel.AddProtectCmToIndication((ProtectCalculatedMeasureTreeNode)format);
            }
            else if ((format is CalculatedMeasuringTreeNode))
            {
                if (!_viewModel.HasCalculatedMeasuring(((CalculatedMeasuringTreeNode)format).CalculatedMeasuring))
                {
                    _viewModel.AddCalculatedMeasuringToIndication((CalculatedMeasuringTreeNode)format);
                }
            }
            else if (
                (format is MnemoschemeMeasuringTreeNode)) //если мнемосхема еще не включена в индиакацию, то добавляем
            {
                if (!_viewModel.HasMnemoIndication((MnemoschemeMeasuringTreeNode)format))
                    _viewModel.AddMnenoSchemeToIndication((MnemoschemeMeasuringTreeNode)format);
            }
            else if (
                (format is ECKMenuItemMeasuringTreeNode))
            {
                if (!_viewModel.HasECKMenuItemsMeasuring((ECKMenuItemMeasuringTreeNode)format))
                {                    
                    // When the selected button is not removable, the menu item must allow being
                    // called by a button click, or the drop is refused with a warning.
                    if (!_viewModel.IsRemovableButtonSelect && !((ECKMenuItemMeasuringTreeNode)format).EckMenuItemMeasuring.MenuItemMeasuring.AllowClickCallButton)
                    {
                        Common.Common.ShowWarning(Properties.Resources.IndicationMeasuringsView_CanNotCallButton);
                        _draggedData = null;
                        return;
                    }
                    _viewModel.AddECKMenuItemToIndication((ECKMenuItemMeasuringTreeNode)format);
                }
            }
            else if (format is ECKCommandMeasuringTreeNode)
            {
                // Commands follow the same button-click rule as menu items but have no duplicate
                // check.
                if (!_viewModel.IsRemovableButtonSelect && !((ECKCommandMeasuringTreeNode)format).EckCommandMeasuring.CommandMeasuring.AllowClickCallButton)
                {
                    Common.Common.ShowWarning(Properties.Resources.IndicationMeasuringsView_CommandCallButton);
                    _draggedData = null;
                    return;
                }
                _viewModel.AddECKCommandToIndication((ECKCommandMeasuringTreeNode)format);
            }
            // Cleared after the drop so the next mouse move cannot restart a drag with the old
            // item.
            _draggedData = null;
        }
        /// <summary>
        /// Измененя выбор в списке кнопки
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trVwIndicationMeasurings_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
        {
            // A selection that is not a measuring node sets the view model's selection to null.
            _viewModel.SelectedInidcationMeasuring = e.NewValue as MeasuringTreeNode;
        }

        /// <summary>
        /// Отработка ухода мышки после перетаскивания
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trVwAllMeasurings_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _draggedData = null;
        }

        private void trVwIndicationMeasurings_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A press in the indication tree disarms any drag armed in the library tree.
            _draggedData = null;
        }
        #endregion

        private void LoadedTextBoxHeader(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (_viewModel.CzgConfig.CzgVersion < (CZGVersion) "4.5.0.8" && textBox != null )
                textBox.IsReadOnly = true;
        }

        private void GridKeyDown(object sender, KeyEventArgs e)
        {
            var grid = sender as Grid;
            var selected = e.OriginalSource as UIElement;
            if (grid == null || selected == null || e.Key != Key.Tab || _viewModel.CzgConfig.CzgVersion < (CZGVersion)"4.5.0.8") return;
            // Column-1 children sorted by row form the Tab order.
            var elements = grid.Children.OfType<UIElement>().Where(a => Grid.GetColumn(a).Equals(1)).ToList().OrderBy(Grid.GetRow).ToList();
            var index = elements.IndexOf(selected);
            // Moves to the next element, holding at the last row: with 3 rows, Tab from row 0 goes
            // to row 1 and from row 2 stays on row 2. A source outside column 1 has index -1 and
            // goes to the first element.
            var focus = elements[index + 1 < grid.RowDefinitions.Count ? index + 1 : grid.RowDefinitions.Count - 1];
            // In grids with a third column, Tab from the last row or while a column-2 element has
            // focus goes to the first column-2 element, or to the last-row element if column 2 is
            // empty.
            if (grid.ColumnDefinitions.Count > 2
                && ((index + 1).Equals(grid.RowDefinitions.Count) || grid.Children.OfType<UIElement>().FirstOrDefault(a => Grid.GetColumn(a).Equals(2) && a.IsFocused) != null))
            {
                var postition = grid.Children.OfType<UIElement>().FirstOrDefault(a => Grid.GetColumn(a).Equals(2));
                focus = postition ?? elements[grid.RowDefinitions.Count - 1];
            }
            focus.Focus();            
        }
        
        private void ButtonNameListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The view model gets a fresh list of the selected buttons; the drag-enter check
            // counts it.
            _viewModel.SelectedItems = ButtonNameListView.SelectedItems.Cast<ButtonViewModel>().ToList();
        }
    }
}
