/*
 * Code-behind for a Telerik grid of oscillogram items. It copies the grid selection into each
 * item's IsSelected flag, opens the selected item on a left double-click, enables context menu
 * entries according to the selection and passes menu clicks to the view model. It stores the
 * grid's sort order in user settings after each sort and applies it again when the control loads.
 * The _isHeaderChanged flag links the mouse handlers: sort and mouse-up events set it, and only a
 * selection change clears it.
 */
using Telerik.Windows.Data;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Arm4.Model;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Action = System.Action;

namespace Arm4.View {
	public partial class OscListView : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// While true, a double-click does not open an item; a selection change resets it to false.
		/// </summary>
		private bool _isHeaderChanged;

		/// <summary>
		/// The cast throws if DataContext holds another type.
		/// </summary>
		OscListViewModel ViewModel => (OscListViewModel)DataContext;
		public OscListView()
		{
			InitializeComponent();
		}

		private void OscListPage_OnLoaded(object sender, RoutedEventArgs e)
		{
			// The null argument is fine here because the handler ignores its arguments and only
			// syncs the IsSelected flags.
			OscList_SelectionChanged(sender, null);
			LoadState();
		}

		private void OscList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			var currentMousePosition = e.GetPosition(this);
			var currentMousePositionY = currentMousePosition.Y;
			var currentSelectOscill = (OscListItemViewModel)OscList.SelectedItem;
			// A double-click whose Y position within this control is below 30 is ignored, as is
			// any click while _isHeaderChanged is set.
			if (e.ChangedButton == MouseButton.Left && currentSelectOscill != null && !_isHeaderChanged && currentMousePositionY >= 30)
			{
				var radGridView = sender as RadGridView;
				// A double-click on a checkbox cell does not open the item.
				if (radGridView?.CurrentCell?.Column is GridViewCheckBoxColumn)
					return;
				_isHeaderChanged = false;
				// The second argument is the inverse of the IsRecViewer2OscViewer setting.
				ViewModel.OpenOscill(currentSelectOscill, !Arm4UserSettings.Inst.IsRecViewer2OscViewer);
			}
		}

		private void OscList_SelectionChanged(object sender, SelectionChangeEventArgs e)
		{
			_isHeaderChanged = false;
			foreach (var osc in ViewModel.Oscills)
				osc.IsSelected = OscList.SelectedItems.Contains(osc);
		}


		//вызываем окрытие ячейки по одному нажатию
		private void OscList_PreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
		{
			var grid = (RadGridView)sender;
			grid.CommitEdit();
		}
		private void ContextMenu_Opened(object sender, RoutedEventArgs e)
		{
			ControlUtils.RadContextMenuOpened(sender);
			// If OscList is null, the comparison null == 1 is false, so the item is disabled.
			OpenComtradeMenuItem.IsEnabled = OscList?.SelectedItems.Count == 1;
			OpenMenuItem.IsEnabled = OscList?.SelectedItems.Count == 1 && Arm4UserSettings.Inst.IsRecViewer2OscViewer;
			// The MCF report entry depends on ExistOmp of the current item, and it is disabled
			// when no item is selected.
			if (OscList?.SelectedItem is OscListItemViewModel item) MenuMcfReport.IsEnabled = item.ExistOmp;
			else MenuMcfReport.IsEnabled = false;
		}


		#region MenuButtonClick
		private void OpenFileClick(object sender, RadRoutedEventArgs e)
		{
			ViewModel.Open(false);
		}

		private void SaveFileClick(object sender, RadRoutedEventArgs e)
		{
			ViewModel.Save(false);
		}

		private void OpenComtradeClick(object sender, RadRoutedEventArgs e)
		{
			ViewModel.Open(true);
		}

		private void SaveComtradeClick(object sender, RadRoutedEventArgs e)
		{
			ViewModel.Save(true);
		}

		private void ConvertComtradeClick(object sender, RadRoutedEventArgs e)
		{
			ViewModel.Convert(true);
		}

		private void McfReportClick(object sender, RadRoutedEventArgs e)
		{
			ViewModel.CreateTxtMcfReport((OscListItemViewModel)OscList.SelectedItem);
		}
		#endregion

		#region Событие сортировки
		private void GridViewColumn_OnSortingStateChanged(object sender, RadRoutedPropertyChangedEventArgs<SortingState> e)
		{
			_isHeaderChanged = true;
		}

		private void UIElement_OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			_isHeaderChanged = true;
		}
		#endregion
		#region Подгружаем и сохраняем состояние колонок на диск. Колонки, столбец сортировки
		void LoadState()
		{
			if (OscList != null && Arm4UserSettings.Inst.OscDataGridViewItems != null && Arm4UserSettings.Inst.OscDataGridViewItems.Count > 0)
			{
				// The saved descriptors replace any current sorting and are added in their saved
				// order, so the first saved one becomes the primary sort.
				OscList.SortDescriptors.Clear();
				foreach (var sd in Arm4UserSettings.Inst.OscDataGridViewItems)
				{
					//восстанавливаем сортировку
					foreach (GridViewColumn column in OscList.Columns)
					{
						// Column names match without regard to case, and a saved name that matches
						// no column is dropped.
						if (string.Equals(column.UniqueName, sd.ColumnUniqueName, StringComparison.InvariantCultureIgnoreCase))
						{
							var csd = new ColumnSortDescriptor { Column = column, SortDirection = sd.Direction };
							OscList.SortDescriptors.Add(csd);
						}
					}
				}
			}
		}
		void SaveState()
		{
			// The list is replaced before the null checks, so a missing grid stores an empty sort
			// state.
			Arm4UserSettings.Inst.OscDataGridViewItems = new List<SortDataGridViewItem>();
			if (OscList != null && OscList.SortDescriptors != null)
			{
				foreach (var sd in OscList.SortDescriptors)
				{
					var csd = sd as ColumnSortDescriptor;
					// Only column sort descriptors that have a column are kept.
					if (csd == null || csd.Column == null)
						continue;
					//сохраняем состояние сортировки
					var item = new SortDataGridViewItem
					{
						ColumnUniqueName = csd.Column.UniqueName,
						Direction = csd.SortDirection
					};
					Arm4UserSettings.Inst.OscDataGridViewItems.Add(item);
				}
			}
		}

		private void OscList_Sorted(object sender, GridViewSortedEventArgs e)
		{
			SaveState();
		}
		#endregion
	}
}
