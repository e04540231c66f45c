/*
 * Adds spreadsheet-style copy and paste to a RadGridView, plus bulk editing for its check-box
 * columns. Attach appends Copy and Paste items to the grid's context menu and switches the grid to
 * extended cell selection. It also replaces each check-box column header with a drop-down offering
 * Select All and Remove All. BeginningEdit stores the edited cell's binding and row in static
 * fields, which every attached grid shares. PreparingCellForEdit then hooks the editor check box.
 * When the box is toggled while Ctrl alone is held, the change is passed to MultipleEdit along
 * with the binding and row stored earlier.
 */
using Cfg.Properties;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Arm4.View
{
    /// <summary>
    /// Позволяет работать с радгридом, аналогично как с экселем, с использованием копику-пасты и т.д.
    /// </summary>
    public static class ClipboardRadGridViewSettings
    {
        /// <summary>
        /// Binding of the cell whose edit began most recently; CheckBoxOnChecked reads it later, so
        /// it relies on BeginningEdit having run first.
        /// </summary>
        private static Binding editCellBinding;
        private static object editCellDataContext;
        public static void Attach(RadGridView control)
        {
            // Reuses a context menu the grid already has and only creates one when there is none,
            // so each call to Attach appends two more items to the same menu.
            var menu = RadContextMenu.GetContextMenu(control) ?? new RadContextMenu { Tag = control };
            var contextMenu = menu;
            contextMenu.Items.Add(new RadMenuItem()
            {
                Header = Resources.MultipleEdit_Copy,
                Command = RadGridViewCommands.Copy
            });

            contextMenu.Items.Add(new RadMenuItem()
            {
                Header = Resources.MultipleEdit_Paste,
                Command = RadGridViewCommands.Paste
            });
            RadContextMenu.SetContextMenu(control, contextMenu);
            TemplateFactory.AttachScaleControl(contextMenu);
            // Header drop-downs are built here, once, from the columns that exist at this moment;
            // check-box columns added later get no drop-down.
            AttachCorrectionHeaderCheckboxColumn(control);
            control.SelectionMode = SelectionMode.Extended;
            control.SelectionUnit = GridViewSelectionUnit.Cell;
            // Pasting may add rows past the end of the grid and write into read-only cells.
            control.ClipboardPasteMode = GridViewClipboardPasteMode.Cells
                                         | GridViewClipboardPasteMode.InsertNewRows
                                         | GridViewClipboardPasteMode.AllowPasteToReadOnlyCell;

            control.EditTriggers = GridViewEditTriggers.CurrentCellClick | GridViewEditTriggers.F2 | GridViewEditTriggers.TextInput;
            control.BeginningEdit += ControlOnBeginningEdit;
            control.PreparingCellForEdit += ControlOnPreparingCellForEdit;
        }

        /// <summary>
        /// Wraps each check-box column header in a drop-down button and takes the button caption
        /// from the old header. A TextBlock gives its text and a StackPanel gives its TextBlocks
        /// joined by new lines. A Grid is passed on unchanged. Any other header is converted to a
        /// string.
        /// </summary>
        public static void AttachCorrectionHeaderCheckboxColumn(RadGridView control)
        {
            var columns = control.Columns.OfType<GridViewCheckBoxColumn>();
            foreach (var c in columns)
            {
                object name = string.Empty;
                string toolTip = string.Empty;
                switch (c.Header)
                {
                    case TextBlock tb:
                        name = tb.Text;
                        toolTip = tb.ToolTip?.ToString();
                        break;
                    case StackPanel sp:
                    {
                        var tbs = sp.ChildrenOfType<TextBlock>().ToList();
                        for (int i = 0; i < tbs.Count; i++)
                        {
                            // name starts as an empty string, so += concatenates strings:
                            // TextBlocks "A" and "B" give "A" + NewLine + "B", with no line break
                            // after the last one.
                            name += i == tbs.Count - 1 ? tbs[i].Text : tbs[i].Text + Environment.NewLine;
                        }

                        toolTip = sp.ToolTip?.ToString();
                        break;
                    }
                    case Grid grid:
                        name = grid;
                        break;
                    default:
                        // Only this branch takes the tooltip from the column; the TextBlock and
                        // StackPanel branches take it from the header element, and the Grid branch
                        // leaves it empty.
                        name = c.Header.ToString();
                        toolTip = c.ToolTip?.ToString();
                        break;
                }

                // Clearing the header first detaches the old header element, which the Grid case
                // reuses either as the button content or as the returned header.
                c.Header = null;
                c.Header = GenerateDropDownHeader(name, toolTip, control, c);
                // Selecting the cell on edit lets a single click toggle the check box.
                c.AutoSelectOnEdit = true;
            }
        }

        /// <summary>
        /// Hooks the same edit handlers as Attach but leaves headers, the menu and the selection
        /// settings alone.
        /// </summary>
        public static void AttachCorrectionCheckboxColumn(RadGridView control)
        {
            var columns = control.Columns.OfType<GridViewCheckBoxColumn>();
            foreach (var c in columns)
            {
                c.AutoSelectOnEdit = true;
            }

            control.BeginningEdit += ControlOnBeginningEdit;
            control.PreparingCellForEdit += ControlOnPreparingCellForEdit;
        }

        private static void ControlOnBeginningEdit(object sender, GridViewBeginningEditRoutedEventArgs e)
        {
            // Saved here because the Checked handler receives only the CheckBox and has no other
            // way to learn the column binding or the row.
            editCellBinding = e.Cell.DataColumn.DataMemberBinding;
            editCellDataContext = e.Cell.DataContext;
        }

        public static void ControlOnPreparingCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            if (e.Column is GridViewCheckBoxColumn column && e.EditingElement is CheckBox checkBox)
            {
                // The CheckboxMargin resource must be an int; a value of any other type makes this
                // cast throw.
                int margin = (int)Application.Current.FindResource("CheckboxMargin");
                checkBox.Margin = new Thickness(4, 0, margin, 0);
                // Binds the editor directly to the column's member, so the row object is updated
                // as soon as the box changes.
                checkBox.SetBinding(ToggleButton.IsCheckedProperty, column.DataMemberBinding);
                checkBox.Checked += CheckBoxOnChecked;
                // Checking and unchecking share one handler, so bulk editing works in both
                // directions.
                checkBox.Unchecked += CheckBoxOnChecked;
            }
        }

        private static void CheckBoxOnChecked(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            // Multi-edit needs Ctrl and nothing else held; with Ctrl+Shift the equality fails and
            // only the clicked cell changes.
            bool multieditOn = checkBox != null && System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Control;
            if (multieditOn)
            {
                var gridView = checkBox.Parent.GetVisualParent<RadGridView>();
                if (gridView != null)
                    MultipleEdit.HandleMultiEdit(checkBox.IsChecked, editCellBinding, editCellDataContext, gridView);
            }
        }

        public static FrameworkElement GenerateDropDownHeader(object name, string toolTip, RadGridView gridView, GridViewCheckBoxColumn column)
        {
            // A Grid that already holds a drop-down button is returned as is, so building the
            // header a second time does not nest buttons.
            if (name is Grid grid && grid.Children.OfType<RadRibbonDropDownButton>().Any()) return grid;

            Grid parentTextBlock = new Grid();

            RadRibbonDropDownButton dropDownButton = new RadRibbonDropDownButton();
            parentTextBlock.Children.Add(dropDownButton);
            dropDownButton.HorizontalAlignment = HorizontalAlignment.Stretch;
            dropDownButton.Content = name;
            if (!string.IsNullOrEmpty(toolTip))
                dropDownButton.ToolTip = toolTip;

            RadContextMenu contextMenu = new RadContextMenu();
            contextMenu.Items.Add(new RadMenuItem
            {
                Header = Resources.MultipleEdit_SelectAll,
                Command = new DelegateCommand(o => SelectAllChecked(gridView, column, true))
            });
            contextMenu.Items.Add(new RadMenuItem
            {
                Header = Resources.MultipleEdit_RemoveAll,
                Command = new DelegateCommand(o => SelectAllChecked(gridView, column, false))
            });

            dropDownButton.DropDownContent = contextMenu;
            return parentTextBlock;
        }

        /// <summary>
        /// Sets one bool property on every item in ItemsSource through reflection, without going
        /// through the column binding. A path with brackets is treated as an indexer: for
        /// "Flags[3]", index becomes {3}, path becomes "Flags", and each item's Flags[3] is set.
        /// </summary>
        private static void SelectAllChecked(RadGridView grid, GridViewCheckBoxColumn column, bool data)
        {
            var collection = (System.Collections.IEnumerable)grid.ItemsSource;
            if (collection == null) return;
            var path = column.DataMemberBinding.Path.Path;
            var multi = path.Contains('[') && path.Contains(']');
            object[] index = null;
            if (multi)
            {
                index = new object[1];
                // Only the first bracket pair is read, and the text between the brackets must be
                // an integer or Convert.ToInt32 throws.
                index[0] = Convert.ToInt32(path.Split('[')[1].Split(']')[0]);
                path = path.Split('[')[0];
            }

            foreach (var obj in collection)
            {
                var item = obj.GetType().GetProperty(path);
                if (item == null)
                {
                    // The loop stops at the first item that has no such property, so items after
                    // it are left unchanged.
                    break;
                }

                if (multi)
                {
                    var boolCollection = item.GetValue(obj, null);
                    // The indexer is set through its reflected "Item" property; a null collection
                    // or a type with no indexer is skipped silently.
                    boolCollection?.GetType().GetProperty("Item")?.SetValue(boolCollection, data, index);
                }
                else item.SetValue(obj, data, null);
            }
        }
    }
}
