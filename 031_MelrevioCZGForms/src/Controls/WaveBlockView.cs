/*
 * Edits the list of wave measurement blocks of a CzgWaveFaultCalcBlock in a grid with name,
 * library block and bus address columns. Setting Block fills the combo column choices from the
 * owning configuration and calls UpdateView, which rebuilds the rows from _block.Blocks in order.
 * Add and Delete actions change the model through ExecuteCommand, then rebuild the grid and move
 * the selection. Name and address input is checked in CellParsing, and accepted edits are written
 * back in CellEndEdit, which finds the block by the grid row index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.Common;

namespace Melrevio.CZGForms.Controls
{
	public class WaveBlockView : ViewPartBase
	{
		/// <summary>
		/// Pairs a library block with its name, so the library column can show Name and store the
		/// block object as its value.
		/// </summary>
		private class LzgBlockItem
		{
			/// <summary>
			/// Имя библиотечного блока (БИ)
			/// </summary>
			public string Name { get; set; }
			/// <summary>
			/// Библиотечный блок
			/// </summary>
			public LzgBlock2 LzgBlock { get; set; }
		}

		private CzgWaveFaultCalcBlock _block;

		private CzgConfig2 czgConfig;
		/// <summary>
		/// Column positions in the grid; they must match the order in which InitializeComponent
		/// adds the columns.
		/// </summary>
		private const Int32 BlockNameIndex = 0;
		private const Int32 LibBlockIndex = 1;
		private const Int32 BlockAddressInTheBusIndex = 2;

		public CzgWaveFaultCalcBlock Block
		{
			get
			{
				return _block;
			}
			set
			{
				// A null value is ignored, so the previously shown block stays in place.
				if (value == null) return;

				_block = value;
				czgConfig = _block.GetOwner<CzgConfig2>();
				// Library choices are the TWFL sensors plus the wave fault measurement blocks of
				// the LZG configuration, and Union drops duplicates; if czgConfig is null the
				// whole chain yields null.
				var lzgBlocks = czgConfig?.LZGConfig.SensorList
					.Where(x => x.IsTwflSensor)
					.ToList()
					.Union(czgConfig.LZGConfig.WaveFaultIzmerBlocks)
					.Select(x => new LzgBlockItem { Name = x.Name, LzgBlock = x })
					.ToList();
				clmnLibraryBlock.DataSource = lzgBlocks;
				clmnLibraryBlock.DisplayMember = "Name";
				clmnLibraryBlock.ValueMember = "LzgBlock";
				// Offers 24 consecutive addresses, e.g. a first address of 8 gives 8 through 31.
				clmnAddress.DataSource = Enumerable.Range(Block.Cassette.FirstBlockAddress, 24).ToList();
				clmnAddress.ValueType = typeof(Int32);
				UpdateView();
			}
		}

		public override void UpdateView()
		{
			base.UpdateView();
			// Commits any open cell edit, which raises CellEndEdit, before the rows are discarded.
			dataGridWaveFaultIzmerBlock.EndEdit();
			dataGridWaveFaultIzmerBlock.Rows.Clear();
			// Rows are added in list order, so a grid row index equals the block's index in
			// _block.Blocks.
			foreach (var item in _block.Blocks)
			{
				var rowIndex = dataGridWaveFaultIzmerBlock.Rows.Add();
				dataGridWaveFaultIzmerBlock[clmnName.Index, rowIndex].Value = item.Name;
				dataGridWaveFaultIzmerBlock[clmnLibraryBlock.Index, rowIndex].Value = item.LzgBlock;
				dataGridWaveFaultIzmerBlock[clmnAddress.Index, rowIndex].Value = item.BlockAddress;
			}
		}

		private IContainer components = null;

		public WaveBlockView()
		{
			InitializeComponent();
			czgConfig = _block.GetOwner<CzgConfig2>();
		}

		private void actAdd_Execute(object sender, EventArgs e)
		{
			if (_block == null) return;

			// The new block starts with the first TWFL sensor as its library block; without one an
			// error is shown and nothing is added.
			var lzgBlock = czgConfig.LZGConfig.SensorList.FirstOrDefault(x => x.IsTwflSensor);
			if (lzgBlock == null)
			{
				Common.Common.ShowError(Resources.WaveFaultLzgBlockIncorrect);
				return;
			}
			ExecuteCommand(Resources.WaveBlockViewAddBlock, () =>
			{
				Block.AddWaveIzmerBlock(lzgBlock);
			});
			UpdateView();

			// The new block is the last row after the rebuild; it is selected with the cursor in
			// the name column.
			var lastRow = dataGridWaveFaultIzmerBlock.Rows[dataGridWaveFaultIzmerBlock.Rows.Count - 1];
			lastRow.Selected = true;
			dataGridWaveFaultIzmerBlock.CurrentCell = lastRow.Cells[BlockNameIndex];
		}

		private void actDelete_Execute(object sender, EventArgs e)
		{
			// With no current row, index 0 is removed.
			var index = dataGridWaveFaultIzmerBlock.CurrentRow?.Index ?? 0;
			ExecuteCommand(Resources.WaveBlockViewDeleteBlock, () => _block.RemoveWaveBlock(index));
			UpdateView();

			// Selects the row above the removed one, e.g. deleting row 3 selects row 2; deleting
			// row 0 leaves the selection to the grid.
			if (index > 0 && dataGridWaveFaultIzmerBlock.Rows.Count >= index)
			{
				var previousRow = dataGridWaveFaultIzmerBlock.Rows[index - 1];
				previousRow.Selected = true;
				dataGridWaveFaultIzmerBlock.CurrentCell = previousRow.Cells[BlockNameIndex];
			}
		}

		private void actDelete_Update(object sender, EventArgs e)
		{
			// With no current row the comparison yields false, so Delete is disabled.
			actDelete.Enabled = dataGridWaveFaultIzmerBlock.CurrentRow?.Index >= 0;
		}

		private void dataGrid_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
		{
			// Checks run only while the control is not disposing and only for rows within the
			// configuration's block list.
			Boolean isControlDisposing = Disposing;
			if (!isControlDisposing && czgConfig.BlockList.WaveFaultIzmerBlocks.Count != 0
				&& e.RowIndex >= 0
				&& e.RowIndex < czgConfig.BlockList.WaveFaultIzmerBlocks.Count)
			{

				String message = null;
				CzgWaveFaultIzmerBlock block = czgConfig.BlockList.WaveFaultIzmerBlocks[e.RowIndex];

				switch (e.ColumnIndex)
				{
					case BlockNameIndex:
						message = block.CheckBlockName((String)e.Value);
						break;
					case BlockAddressInTheBusIndex:
						message = block.CheckBlockAddress((String)e.Value);
						break;
					default:
						break;
				}

				// A failed check marks the value as parsed and restores the block's current name
				// or address, discarding the input, then reports the message.
				if (message != null)
				{
					e.ParsingApplied = true;
					if (e.ColumnIndex == BlockNameIndex)
						e.Value = block.Name;
					else
						e.Value = block.BlockAddress;
					MessageBox.Show(message + Resources.BlocksView2_dataGrdVwBlockGeneralParameters_CellValidating__Введите_верное_значение_,
						Resources.BlocksView2_dataGrdVwBlockGeneralParameters_CellValidating_Редактор_блоков,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}

		private void dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (_block == null || dataGridWaveFaultIzmerBlock.CurrentRow == null || e.RowIndex < 0 || e.RowIndex >= czgConfig.BlockList.WaveFaultIzmerBlocks.Count)
				return;

			var izmerBlock = _block.Blocks[dataGridWaveFaultIzmerBlock.CurrentRow.Index];
			var value = dataGridWaveFaultIzmerBlock[e.ColumnIndex, e.RowIndex].Value;
			dataGridWaveFaultIzmerBlock[e.ColumnIndex, e.RowIndex].ErrorText = string.Empty;

			// Each branch runs a command only when the value differs, so an unchanged edit records
			// nothing.
			switch (e.ColumnIndex)
			{
				case BlockNameIndex:
					if (izmerBlock.Name != value.ToString())
						ExecuteCommand(Resources.WaveFaultLocation_ChangedName, () =>
						{
							izmerBlock.Name = value.ToString();
						});
					break;
				case BlockAddressInTheBusIndex:
					int address = (int)value;
					if (izmerBlock.BlockAddress != address)
						ExecuteCommand(Resources.WaveFaultLocation_ChangedLibraryBlock, () =>
						{
							izmerBlock.BlockAddress = address;
						});
					break;
				case LibBlockIndex:
					// Applies only when the selected value is an LzgSensor2 whose Index differs
					// from the current library block.
					var waveIzmerBlock = value as LzgSensor2;
					if (waveIzmerBlock != null && izmerBlock.LzgBlock.Index != waveIzmerBlock.Index)
						ExecuteCommand(Resources.WaveFaultLocation_ChangedAddressOnBus, () =>
						{
							czgConfig.BlockList.WaveFaultBlock.ChangeWaveIzmerBlock(e.RowIndex, waveIzmerBlock);
						});
					break;
			}
		}

		private void actAdd_Update(object sender, EventArgs e)
		{
			// Add stays enabled while the count is below MaxBlock; a null LzgBlock makes the
			// comparison false.
			actAdd.Enabled = Block != null && Block.Blocks.Count < Block.LzgBlock?.MaxBlock;
		}

		/// <summary>
		/// Освобождает все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(Boolean disposing)
		{
			// Disposes the container that owns the action list.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaveBlockView));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			this.dataGridWaveFaultIzmerBlock = new System.Windows.Forms.DataGridView();
			this.clmnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnLibraryBlock = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.clmnAddress = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.tsbAdd = new System.Windows.Forms.ToolStripButton();
			this.tsbDel = new System.Windows.Forms.ToolStripButton();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.dataGridViewComboBoxColumn2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
			this.actAdd = new Crad.Windows.Forms.Actions.Action();
			this.actDelete = new Crad.Windows.Forms.Actions.Action();
			((System.ComponentModel.ISupportInitialize)(this.dataGridWaveFaultIzmerBlock)).BeginInit();
			this.toolStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridWaveFaultIzmerBlock
			// 
			this.dataGridWaveFaultIzmerBlock.AllowUserToAddRows = false;
			this.dataGridWaveFaultIzmerBlock.AllowUserToDeleteRows = false;
			this.dataGridWaveFaultIzmerBlock.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridWaveFaultIzmerBlock.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnName,
            this.clmnLibraryBlock,
            this.clmnAddress});
			resources.ApplyResources(this.dataGridWaveFaultIzmerBlock, "dataGridWaveFaultIzmerBlock");
			this.dataGridWaveFaultIzmerBlock.MultiSelect = false;
			this.dataGridWaveFaultIzmerBlock.Name = "dataGridWaveFaultIzmerBlock";
			this.dataGridWaveFaultIzmerBlock.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridWaveFaultIzmerBlock.StandardTab = true;
			this.dataGridWaveFaultIzmerBlock.TabStop = false;
			this.dataGridWaveFaultIzmerBlock.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellEndEdit);
			this.dataGridWaveFaultIzmerBlock.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGrid_CellParsing);
			// 
			// clmnName
			// 
			resources.ApplyResources(this.clmnName, "clmnName");
			this.clmnName.Name = "clmnName";
			// 
			// clmnLibraryBlock
			// 
			this.clmnLibraryBlock.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
			resources.ApplyResources(this.clmnLibraryBlock, "clmnLibraryBlock");
			this.clmnLibraryBlock.Name = "clmnLibraryBlock";
			this.clmnLibraryBlock.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// clmnAddress
			// 
			this.clmnAddress.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
			resources.ApplyResources(this.clmnAddress, "clmnAddress");
			this.clmnAddress.Name = "clmnAddress";
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAdd,
            this.tsbDel});
			resources.ApplyResources(this.toolStrip, "toolStrip");
			this.toolStrip.Name = "toolStrip";
			// 
			// tsbAdd
			// 
			this.actionList1.SetAction(this.tsbAdd, this.actAdd);
			this.tsbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbAdd.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
			resources.ApplyResources(this.tsbAdd, "tsbAdd");
			this.tsbAdd.Name = "tsbAdd";
			// 
			// tsbDel
			// 
			this.actionList1.SetAction(this.tsbDel, this.actDelete);
			this.tsbDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsbDel.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
			resources.ApplyResources(this.tsbDel, "tsbDel");
			this.tsbDel.Name = "tsbDel";
			// 
			// dataGridViewTextBoxColumn1
			// 
			dataGridViewCellStyle.BackColor = System.Drawing.SystemColors.Control;
			this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle;
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			// 
			// dataGridViewComboBoxColumn1
			// 
			this.dataGridViewComboBoxColumn1.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
			this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
			this.dataGridViewComboBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// dataGridViewComboBoxColumn2
			// 
			this.dataGridViewComboBoxColumn2.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
			this.dataGridViewComboBoxColumn2.Name = "dataGridViewComboBoxColumn2";
			// 
			// actionList1
			// 
			this.actionList1.Actions.Add(this.actAdd);
			this.actionList1.Actions.Add(this.actDelete);
			// 
			// actAdd
			// 
			this.actAdd.Execute += new System.EventHandler(this.actAdd_Execute);
			this.actAdd.Update += new System.EventHandler(this.actAdd_Update);
			// 
			// actDelete
			// 
			this.actDelete.Execute += new System.EventHandler(this.actDelete_Execute);
			this.actDelete.Update += new System.EventHandler(this.actDelete_Update);
			// 
			// WaveBlockView
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.dataGridWaveFaultIzmerBlock);
			this.Controls.Add(this.toolStrip);
			this.Name = "WaveBlockView";
			((System.ComponentModel.ISupportInitialize)(this.dataGridWaveFaultIzmerBlock)).EndInit();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// Designer-created controls; the actions drive the toolbar buttons and their enabled
		/// state.
		/// </summary>
		private ToolStrip toolStrip;
		private ToolStripButton tsbAdd;
		private ActionList actionList1;
		private Crad.Windows.Forms.Actions.Action actAdd;
		private Crad.Windows.Forms.Actions.Action actDelete;
		private ToolStripButton tsbDel;
		private DataGridView dataGridWaveFaultIzmerBlock;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
		private DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
		private DataGridViewTextBoxColumn clmnName;
		private DataGridViewComboBoxColumn clmnLibraryBlock;
		private DataGridViewComboBoxColumn clmnAddress;
	}
}
