/*
 * An attached boolean property that, when set to true on a DataGrid, takes over the Up and Down
 * keys. These keys then move the grid's current item through its default collection view, skipping
 * event rows whose CanFocus is false and wrapping around at either end. Changing the property
 * always unhooks the key handler first and re-adds it only for true. Re-adding without the unhook
 * would make the handler fire twice per key.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Melrevio.Common;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Melrevio.CZGWpfPresentation.Views.Controls
{
	public class DataGridKeyboardNavigationAttachedBehavior : DataGrid
	{
		public bool IsKeyboardNavigationEnabled
		{
			get
			{
				return GetIsKeyboardNavigationEnabled(this);
			}
			set
			{
				SetIsKeyboardNavigationEnabled(this, value);
			}
		}
		/// <summary>
		/// Registered as an attached property, so it can be set on any DataGrid, not only on this
		/// subclass; the change callback runs only when the value actually changes.
		/// </summary>
		public static readonly DependencyProperty KeyboardKey =
            DependencyProperty.RegisterAttached("IsKeyboardNavigationEnabled",
            typeof(bool), typeof(DataGridKeyboardNavigationAttachedBehavior),
            new PropertyMetadata(false, OnIsKeyboardNavigationEnabledChanged));

		public static bool GetIsKeyboardNavigationEnabled(DependencyObject depObj)
		{
			return (bool)depObj.GetValue(KeyboardKey);
		}

		public static void SetIsKeyboardNavigationEnabled(DependencyObject depObj, bool value)
		{
			depObj.SetValue(KeyboardKey, value);
		}

		private static void OnIsKeyboardNavigationEnabledChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
		{
		    var grid = depObj as DataGrid;
            if (grid == null) return;
            grid.PreviewKeyDown -= dataGrid_PreviewKeyDown;
            if ((bool)e.NewValue)
                grid.PreviewKeyDown += dataGrid_PreviewKeyDown;
            // Runs on every change, including a change to false, so the grid's selection keeps
            // following the view's current item.
            grid.IsSynchronizedWithCurrentItem = true;
		}

		private static void dataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			var dataGrid = sender as DataGrid;
			// Only the arrow keys are intercepted; every other key reaches the grid unchanged.
			bool keyPressed = dataGrid != null && (e.Key == Key.Down || e.Key == Key.Up);
			if (keyPressed)
			{
			    var view = CollectionViewSource.GetDefaultView(dataGrid.Items); 
                int count = 0;
                bool notValid;
                // Each pass moves one step and wraps past the ends; count records wraps, so a list
                // whose every row is unfocusable ends after two wraps instead of looping forever.
                do
                {
                    if (e.Key == Key.Down)
                    {
                        view.MoveCurrentToNext();
                        if (view.IsCurrentAfterLast)
                        {
                            view.MoveCurrentToFirst();
                            count++;
                        }
                    }
                    if (e.Key == Key.Up)
                    {
                        view.MoveCurrentToPrevious();
                        if (view.IsCurrentBeforeFirst)
                        {
                            view.MoveCurrentToLast();
                            count++;
                        }
                    }
                    // A null current item or any item type other than the two event models counts
                    // as valid. Example: rows A, B(CanFocus false), C(false), current A, Down: B,
                    // C rejected, wrap to A (count 1), loop stops on A.
                    notValid = (view.CurrentItem != null
                                     && ((view.CurrentItem is SystemEventsViewModel.DspEventItemModel && !(view.CurrentItem as SystemEventsViewModel.DspEventItemModel).CanFocus)
                                         || (view.CurrentItem is SystemEventsViewModel.SsfEventItemModel && !(view.CurrentItem as SystemEventsViewModel.SsfEventItemModel).CanFocus))
                                    && count < 2);
                }
                while (notValid);
                // The current cell is moved only when a column is already active, keeping that
                // column on the new row.
                if (dataGrid.CurrentCell.Column != null)
					dataGrid.CurrentCell = new DataGridCellInfo(view.CurrentItem, dataGrid.CurrentCell.Column);
				// Marking the key handled stops the grid's own arrow navigation from moving the
				// row a second time.
				e.Handled = true;
			}
		}
       
	}

}
