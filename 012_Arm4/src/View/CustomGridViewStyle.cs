/*
 * Registers application-wide implicit styles for Telerik grid rows, cells and the RadGridView
 * itself, and exposes a static event raised when the mouse moves over any styled grid. Each style
 * is derived from a base style read by key from Application.Current.Resources. Setup should
 * therefore run after those keys are loaded; a missing key leaves BasedOn null rather than
 * throwing. Storing each style under its type as the key makes it implicit, so it applies to every
 * element of that type. It also replaces any style stored earlier under the same key.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows;
using System;
using System.Windows.Input;
using System.Windows.Controls;

namespace Arm4.View
{
    internal static class CustomGridViewStyle
    {
        /// <summary>
        /// С именем типа - применяется ко всем элементам этого типа.
        /// <para></para>
        /// С именем StyleKey (то есть именем типа + "Style") - его надо указать в визуальном элементе 
        /// явным образом ("Style"="{StaticResource RadGridViewStyleKey}")
        /// </summary>
        public static void Setup()
        {
            #region Setup GridViewRow
            var styleRow = new Style(typeof (GridViewRow))
            {
                BasedOn = (Style) Application.Current.Resources["GridViewRowStyle"]
            };

            // MinHeight 0 lets rows shrink below any minimum set by the base style, so the grid's
            // RowHeight of 20 can apply.
            styleRow.Setters.Add(new Setter(GridViewRow.MinHeightProperty, 0.0));

            // The type key applies this style to every GridViewRow that has no explicit Style.
            Application.Current.Resources[typeof (GridViewRow)] = styleRow;

            #endregion

            #region Setup GridViewCell

            var styleCell = new Style(typeof(GridViewCell))
            {
                BasedOn = (Style) Application.Current.Resources["GridViewCellStyle"]
            };
            // Cells are made focusable, so keyboard focus can land on a single cell.
            styleCell.Setters.Add(new Setter(UIElement.FocusableProperty, true));

            Application.Current.Resources[typeof(GridViewCell)] = styleCell;

            #endregion

            #region Setup RadGridView
            var styleGrid = new Style(typeof(RadGridView))
            {
                BasedOn = (Style) Application.Current.Resources["RadGridViewStyle"]
            };
            // Grid defaults: columns must be declared by hand, and user filtering, freezing,
            // sorting, grouping, deleting, inserting and column reordering are all switched off.
            styleGrid.Setters.Add(new Setter(GridViewDataControl.AutoGenerateColumnsProperty, false));
            styleGrid.Setters.Add(new Setter(GridViewDataControl.IsFilteringAllowedProperty, false));
            styleGrid.Setters.Add(new Setter(GridViewDataControl.CanUserFreezeColumnsProperty, false));
            styleGrid.Setters.Add(new Setter(GridViewDataControl.CanUserSortColumnsProperty, false));
            styleGrid.Setters.Add(new Setter(GridViewDataControl.CanUserSortGroupsProperty, false));
            styleGrid.Setters.Add(new Setter(GridViewDataControl.ShowGroupPanelProperty, false));
            styleGrid.Setters.Add(new Setter(GridViewDataControl.AutoExpandGroupsProperty, true)); // For default use
            styleGrid.Setters.Add(new Setter(BaseItemsControl.GroupRenderModeProperty, GroupRenderMode.Flat)); // For default use
            styleGrid.Setters.Add(new Setter(GridViewDataControl.CanUserDeleteRowsProperty, false));
            styleGrid.Setters.Add(new Setter(GridViewDataControl.CanUserInsertRowsProperty, false));
            styleGrid.Setters.Add(new Setter(GridViewDataControl.CanUserReorderColumnsProperty, false));
            styleGrid.Setters.Add(new Setter(GridViewDataControl.RowHeightProperty, 20.0)); // For default use
            // The row indicator column is collapsed, so rows start directly with data cells.
            styleGrid.Setters.Add(new Setter(GridViewDataControl.RowIndicatorVisibilityProperty, Visibility.Collapsed));
            // Rows are virtualized, but columns and column groups are not, so every column's cells
            // stay realized.
            styleGrid.Setters.Add(new Setter(GridViewDataControl.EnableRowVirtualizationProperty, true));
            styleGrid.Setters.Add(new Setter(GridViewDataControl.EnableColumnVirtualizationProperty, false));
            styleGrid.Setters.Add(new Setter(GridViewDataControl.EnableColumnGroupsVirtualizationProperty, false));

            // The trigger reads HasClipboard from the grid's DataContext. Only when it is true
            // does the grid use extended cell selection, clipboard paste and custom edit triggers;
            // otherwise the setters above stay in effect.
            var trigger = new DataTrigger
            {
                Binding = new System.Windows.Data.Binding("HasClipboard"),
                Value = true
            };
            trigger.Setters.Add(new Setter(GridViewDataControl.SelectionUnitProperty, GridViewSelectionUnit.Cell));
            trigger.Setters.Add(new Setter(GridViewDataControl.SelectionModeProperty, SelectionMode.Extended));
            trigger.Setters.Add(new Setter(GridViewDataControl.ClipboardPasteModeProperty, GridViewClipboardPasteMode.ValueForClipboardOnly));
            trigger.Setters.Add(new Setter(GridViewDataControl.EditTriggersProperty, GridViewEditTriggers.Custom));
            styleGrid.Triggers.Add(trigger);

            // Every grid using this style forwards PreviewMouseMove to the static event, so one
            // subscriber hears moves from all grids.
            styleGrid.Setters.Add(new EventSetter(UIElement.PreviewMouseMoveEvent, (MouseEventHandler)OnPreviewMouseMove));

            Application.Current.Resources[typeof(RadGridView)] = styleGrid;

            #endregion
        }

        /// <summary>
        /// The event carries no arguments, so handlers cannot tell which grid or position raised
        /// it. Its subscribers stay referenced by this static class until they unsubscribe.
        /// </summary>
        public static event Action PreviewMouseMoveEvent;

        private static void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // With no subscribers, mouse moves are simply ignored.
            PreviewMouseMoveEvent?.Invoke();
        }
    }
}
