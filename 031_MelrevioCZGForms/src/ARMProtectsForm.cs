/*
 * Shows every protect of the configuration as a grid row with an on/off checkbox and a title cell
 * drawn with an icon. The protect in the current row feeds collapsible panels holding its settings
 * list, its inputs and, for some protects, a graph. OnUpdatingView rebuilds the rows and stores
 * each protect in the row Tag, which the painting, value-change, key and row-enter handlers read
 * back. OnInitalizing subscribes to ProtectAdded and restores the selection by index, and
 * OnUninitalizing unsubscribes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib.CZG.Protects;

namespace Melrevio.CZGForms
{
	/// <summary>
	/// Класс поддерживает представление для АРМа "Защиты и автоматика".
	/// </summary>
	public partial class ARMProtectsForm : CZGDocumentView
	{
		/// <summary>
		/// Column 0 is the checkbox column and column 1 the read-only title column; the image
		/// indices match the keys set on imageList1 (0 is Protect.bmp, 1 is RO.bmp).
		/// </summary>
		private const int ProtectActive_ColIndex = 0;
		private const int ProtectName_ColIndex = 1;

		private const int Protect_ImageIndex = 0;
		private const int RO_ImageIndex = 1;

		public ARMProtectsForm()
		{
			InitializeComponent();

			ViewName = Properties.Resources.ARMProtectsForm_ARMProtectsForm_Защиты;
			// Matches the bool values written in OnUpdatingView, which CellValueChanged and
			// KeyDown read back with (bool) casts.
			dtGrdProtects.Columns[0].ValueType = typeof(bool);
		}

		protected override void OnInitalizing()
		{
			base.OnInitalizing();

			CZGConfig.ProtectList.ProtectAdded += new EventHandler<Melrevio.CZGLib.CZG.CzgElementEventArgs<Melrevio.CZGLib.CZG.Protects.CZGProtect>>( ProtectList_AddedRemoved );
			// Index -1 is treated like no selection; if the old index is not below the new list
			// count (e.g. 3 with only 2 protects), Protect stays null.
			int protectIndex = protectUstavkaListControl.Protect != null ? protectUstavkaListControl.Protect.Index : 0;
			if( protectIndex == -1 )
				protectIndex = 0;
			// Cleared first so a protect from an earlier configuration is not kept when its index
			// is out of range.
			protectUstavkaListControl.Protect = null;
			if( protectIndex < CZGConfig.ProtectList.Count )
				protectUstavkaListControl.Protect = CZGConfig.ProtectList[protectIndex];
		}

		protected override void OnUninitalizing()
		{
			// Removal with a new delegate instance works because delegates compare equal by target
			// and method.
			CZGConfig.ProtectList.ProtectAdded -= new EventHandler<Melrevio.CZGLib.CZG.CzgElementEventArgs<Melrevio.CZGLib.CZG.Protects.CZGProtect>>( ProtectList_AddedRemoved );
			base.OnUninitalizing();
		}

		private void ProtectList_AddedRemoved( object sender, Melrevio.CZGLib.CZG.CzgElementEventArgs<Melrevio.CZGLib.CZG.Protects.CZGProtect> e )
		{
			UpdateView();
		}

		private static string GetProtecctTitle( CZGProtect protect )
		{
			// The number plus colon is left-aligned in 5 characters; e.g. Index 0 and name "A"
			// give "1:    A".
			return String.Format( System.Globalization.CultureInfo.CurrentCulture, "{0, -5} {1}",
				( protect.Index + 1 ).ToString( System.Globalization.CultureInfo.CurrentCulture ) + ":", protect.Name );
		}

		private bool IsProtectHasGraphicForUstavkaList( CZGProtect protect )
		{
			// Отрисовка графика разрешена от version == 4.0.3.0
			if( !( protect != null && protect.ProtectType == CZGProtectType.Z9 ) || this.CZGConfig.Versions[ Melrevio.CZGLib.CZG.Version.CZGVersionType.CZG ] < (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.0.3.0" )
				return false;

			Melrevio.CZGLib.LZG.Protects.LZGProtect protectModel = protect.LZGProtect;
			return protectModel.IsIp ||
					protectModel.IsI1 ||
					protectModel.IsIDMT ||
					protectModel.IsUf;
		}

		protected override void OnUpdatingView()
		{
			base.OnUpdatingView();

			// Commits a pending checkbox edit before the row count changes and the values are
			// overwritten.
			dtGrdProtects.EndEdit();
			dtGrdProtects.RowCount = CZGConfig.ProtectList.Count;

			for( int i = 0; i < CZGConfig.ProtectList.Count; i++ ) {
				CZGProtect protect = CZGConfig.ProtectList[ i ];
				dtGrdProtects.Rows[ i ].Tag = protect;

				// Each row gets a DataGridViewCheckBoxCellNoCache once; the cell it replaces is
				// disposed.
				if( !( dtGrdProtects[ ProtectActive_ColIndex, i ] is DataGridViewCheckBoxCellNoCache ) ) {
					dtGrdProtects[ ProtectActive_ColIndex, i ].Dispose();
					dtGrdProtects[ ProtectActive_ColIndex, i ] = new DataGridViewCheckBoxCellNoCache();
				}
				dtGrdProtects[ ProtectActive_ColIndex, i ].Value = protect.WorkState == CZGProtectWorkState.On;
				// Protects whose OffEnable is false get a read-only checkbox on the Control
				// background colour.
				dtGrdProtects[ ProtectActive_ColIndex, i ].ReadOnly = !protect.OffEnable;
				dtGrdProtects[ ProtectActive_ColIndex, i ].Style.BackColor = protect.OffEnable ? dtGrdProtects[ ProtectActive_ColIndex, i ].InheritedStyle.BackColor : System.Drawing.SystemColors.Control;
				dtGrdProtects[ ProtectName_ColIndex, i ].Value = GetProtecctTitle( protect );
			}

                        Melrevio.CZGLib.CZG.Protects.CZGProtect selectedProtect = null;  
                        // With no current cell, the first row is made current; an empty list
                        // leaves selectedProtect null.
                        if (dtGrdProtects.CurrentCell == null && dtGrdProtects.RowCount > 0)
                        {
                            dtGrdProtects.CurrentCell = dtGrdProtects[0, 0];
                        }
                        if (dtGrdProtects.CurrentRow != null)                        
                            selectedProtect = (CZGProtect)dtGrdProtects.CurrentRow.Tag;
                        protectUstavkaListControl.Protect = selectedProtect;                            
		}

		protected override void ApplyUserPermissions()
		{
			base.ApplyUserPermissions();

			// Read-only users cannot edit the grid, and the settings list control is disabled for
			// them.
			dtGrdProtects.ReadOnly = UserAccessMode == Melrevio.Common.CzgViewUserAccessMode.ReadOnly;
			protectUstavkaListControl.Enabled = UserAccessMode != Melrevio.Common.CzgViewUserAccessMode.ReadOnly;
		}

		private void dtGrdProtects_CellPainting( object sender, DataGridViewCellPaintingEventArgs e )
		{
			// Only title cells of data rows are drawn here; the header row has RowIndex -1.
			if( e.RowIndex >= 0 && e.ColumnIndex == 1 ) {
				DataGridView grid = (DataGridView)sender;
				CZGProtect protect = (CZGProtect)grid.Rows[ e.RowIndex ].Tag;
				Color foreColor = e.CellStyle.ForeColor;
				Color backColor = e.CellStyle.BackColor;

				if( ( e.State & DataGridViewElementStates.Selected ) == DataGridViewElementStates.Selected ) {
					foreColor = e.CellStyle.SelectionForeColor;
					backColor = e.CellStyle.SelectionBackColor;
				}

				// The icon is centred vertically; e.g. cell height 21 and image height 16 give Top
				// + (21 - 1 - 16) / 2 = Top + 2.
				DataGridViewPainter.DrawCell( e.Graphics, e.CellBounds, backColor, grid.GridColor, true );

				int imageIndex = protect.ProtectType == CZGProtectType.Z9 ? Protect_ImageIndex : RO_ImageIndex;
				e.Graphics.DrawImage(
					imageList1.Images[ imageIndex ],
					e.CellBounds.Left,
					e.CellBounds.Top + ( e.CellBounds.Height - 1 - imageList1.ImageSize.Height ) / 2 );

				DataGridViewPainter.DrawStringInCell( GetProtecctTitle( protect ), e.Graphics, e.CellBounds, e.CellStyle.Font, foreColor,
					imageList1.ImageSize.Width );

				// Handled suppresses the grid's own painting of this cell.
				e.Handled = true;
			}
		}

		private void dtGrdProtects_CellValueChanged( object sender, DataGridViewCellEventArgs e )
		{
			if( e.RowIndex >= 0 && e.ColumnIndex == 0 ) {
				DataGridView grid = (DataGridView)sender;

				CZGProtect protect = (CZGProtect)grid.Rows[ e.RowIndex ].Tag;
				// Also raised when OnUpdatingView sets Value, which writes the same state back to
				// the protect.
				protect.WorkState = (bool)grid[ e.ColumnIndex, e.RowIndex ].Value ? CZGProtectWorkState.On : CZGProtectWorkState.Off;
			}
		}

		private void dtGrdProtects_RowEnter( object sender, DataGridViewCellEventArgs e )
		{
			DataGridView grid = (DataGridView)sender;
			// в WM_Mouse передает фокус в грид пользователю следует выделить строку
			grid.Select();

			CZGProtect selectedProtect = (CZGProtect)grid.Rows[ e.RowIndex ].Tag;

			protectUstavkaListControl.Protect = selectedProtect;
			protectInputsControl.Protect = selectedProtect;

			// When the graph does not apply, the panel is hidden and the graph control keeps its
			// previous protect.
			if( IsProtectHasGraphicForUstavkaList( selectedProtect ) ) {
				protectUstavkaGraphicControl1.Protect = selectedProtect;
				collapsPnlProtectUstavkaValuesGraphic.Visible = true;
			} else {
				collapsPnlProtectUstavkaValuesGraphic.Visible = false;
			}
		}

		private void protectUstavkaListControl_VisibleUstavkaCountChanged( object sender, EventArgs e )
		{
			// The list is fitted to its preferred height, and the panel's expanded height is set
			// to match.
			protectUstavkaListControl.Height = protectUstavkaListControl.PreferredSize.Height;
			collapsPnlProtectUstavkaValues.CollapsableHeight = protectUstavkaListControl.PreferredSize.Height;
		}

		private void protectInputsControl_VisibleInputsCountChanged( object sender, EventArgs e )
		{
			// Here the panel's Height itself is set, not its CollapsableHeight.
			protectInputsControl.Height = protectInputsControl.PreferredSize.Height;
			collapsPnlProtectInputs.Height = collapsPnlProtectInputs.PreferredSize.Height;
		}

		private void dtGrdProtects_KeyDown( object sender, KeyEventArgs e )
		{
			// Space toggles the current row's checkbox only when OffEnable is true; the new value
			// raises CellValueChanged, which updates WorkState.
			if( e.KeyCode == Keys.Space ) {
				DataGridView grid = (DataGridView)sender;
				if( grid.CurrentCell == null )
					return;
				DataGridViewCheckBoxCell cell = ( (DataGridViewCheckBoxCell)grid.Rows[ grid.CurrentCell.RowIndex ].Cells[ ProtectActive_ColIndex ] );
				CZGProtect protect = (CZGProtect)grid.Rows[ grid.CurrentCell.RowIndex ].Tag;
				if( protect.OffEnable )
					cell.Value = !( (bool)cell.Value );
			}
		}
	}
}
