/*
 * Lists the relay circuits of the binary-output, combi and switchgear-control blocks of a
 * CzgConfig2 in a grid, one row per circuit with its return delay in milliseconds, and writes user
 * edits back to that circuit. Setting Term or calling UpdateConfig rebuilds the grid, and the
 * rebuild sets _isInitializing so the edit handlers stay silent while rows are added.
 * CellValidating checks a typed delay against a range, CellValueChanged stores names and delays in
 * the circuit, and CellFormatting colours cells whose parameter reports a change.
 */
namespace Melrevio.ARM.Forms2
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;

	using Melrevio.ARM.Properties;
	using Melrevio.ARMLib;
	using Melrevio.ARMLib.Terminals.TerminalE3;
	using Melrevio.Common;
	using Melrevio.CZGForms.Controls;
	using Melrevio.CZGLib.CZG;
	using Melrevio.CZGLib.CZG2;
	using Melrevio.CZGLib.CZG2.Blocks;
	using Melrevio.CZGLib.LZG2;
	using Melrevio.CZGLib.LZG2.Blocks;

	public partial class BlockDelayForm : BaseForm, ITerminalSupport, IFontSupport
	{
		public BlockDelayForm()
		{
			this.InitializeComponent();
		}

		private System.Drawing.Font m_UserFont;
		public System.Drawing.Font UserFont
		{
			get
			{
				return this.m_UserFont;
			}
			set
			{
				this.m_UserFont = value;
				this.Font = value;
			}
		}

		private Terminal _term;



		public Terminal Term
		{
			get
			{
				return this._term;
			}
			set
			{
				this._term = value;
				// The grid is rebuilt from the terminal's config; a config that is not a
				// CzgConfig2 becomes null and leaves the grid as it was.
				InitializeConfig(this._term, this._term.Config as CzgConfig2);
			}
		}

		public void UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
		{
			// Any config of another type is ignored without clearing the grid.
			this.InitializeConfig(terminal, newconfig as CzgConfig2);
		}


		/// <summary>
		///   Управляющий запуск заполнения информации по защитам
		/// </summary>
		/// <param name="newconfig"> <see cref="CzgConfig2" /> </param>
		private void InitializeConfig(Terminal terminal, CzgConfig2 newconfig)
		{
			if (newconfig == null)
			{
				return;
			}

			this._isInitializing = true;

			try
			{
				this.dataGridViewDelays.Rows.Clear();

				// отбор только защит  для расчета уставок (максимальной чувствительности)
				var relayBlocks =
					newconfig.BlockList.Where(
							x => x.BlockType == LzgBlockType2.Module_BinaryOutput || x.IsCombi || x.IsSwitchgearControl)
						.Cast<CzgDigitalBlock>()
						.ToList();

				// no is the 1-based number shown in the first column and, minus one, the index of
				// the next row; iStart is the index of the first row of the current block.
				int no = 1;
				int iStart = 0;

				foreach (CzgDigitalBlock block in relayBlocks)
				{
					foreach (var item in block.Circuits.OfType<CzgRelayBlockCircuit>())
					{
						int indexRow = this.dataGridViewDelays.Rows.Add(no, block.Name, item.Name,
							item.ReturnDt.TotalMilliseconds);
						// The row keeps its circuit in Tag so the edit handlers can write back to
						// it.
						this.dataGridViewDelays.Rows[indexRow].Tag = item;
						no++;
					}

					// Example: a first block with 3 circuits fills rows 0 to 2, no becomes 4, cell
					// [1,0] spans 3 rows and iStart becomes 3; a block with no relay circuits adds
					// no rows and no span.
					if (no - 1 > iStart)
					{
						var cell = (DataGridViewTextBoxCellEx) this.dataGridViewDelays[1, iStart];
						cell.RowSpan = no - 1 - iStart;
					}
					iStart = no - 1;
				}
			}
			finally
			{
				// Runs even if filling throws, so later user edits are handled again.
				this.IsUpdating = this._isInitializing = false;
			}
		}

		private void dataGridViewDelays_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (this._isInitializing || this.IsUpdating)
			{
				return;
			}

			// Header cells report negative indexes and hold no circuit.
			if (e.ColumnIndex < 0 || e.RowIndex < 0)
			{
				return;
			}

			var circuit = this.dataGridViewDelays.Rows[e.RowIndex].Tag as CzgRelayBlockCircuit;
			if (circuit == null)
			{
				return;
			}

			if (e.ColumnIndex == 2) // Поле имени защиты
			{
				circuit.Name = Convert.ToString(this.dataGridViewDelays.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
				return;
			}

			if (e.ColumnIndex == 3) // Поле времени возврата защиты
			{
				// The delay column holds milliseconds, so 150 becomes a TimeSpan of 0.15 seconds.
				circuit.ReturnDt =
					TimeSpan.FromMilliseconds(
						Convert.ToDouble(this.dataGridViewDelays.Rows[e.RowIndex].Cells[e.ColumnIndex].Value));
			}
		}

		private void dataGridViewDelays_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if (this._isInitializing || this.IsUpdating)
			{
				return;
			}

			// Only the delay column is checked; names are accepted as typed.
			if (e.ColumnIndex != 3 || e.RowIndex < 0) return;
			{
				int value = 0;
				var minValue = 0;
				var maxValue = 9999;

				var config = (CzgConfig2) this._term.Config;
				if (config != null && config.LzgVersion >= "4.0.2.1")
				{
					LzgLimitRange limitDelay =
						config.LZGConfig.LimitsList.FirstOrDefault(i => i.Name == "Module_BinaryOutput_5")
							as
							LzgLimitRange;
					if (limitDelay != null)
					{
						minValue = (int) limitDelay.Min;
						maxValue = (int) limitDelay.Max;
					}
				}

				// Empty, non-integer or out-of-range text cancels the edit and shows the allowed
				// limits; with the default range, 10000 is rejected.
				if (!(Int32.TryParse((e.FormattedValue ?? string.Empty).ToString(), out value) &&
				      (value >= minValue && value <= maxValue)))
				{
					this.dataGridViewDelays.CancelEdit();
					Common.ShowError(string.Format(Resources.BlockDelayForm_dataGridViewDelays_CellValidating_IncorrectDelay,
						minValue, maxValue));
				}
			}
		}

		private void dataGridViewDelays_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (this._isInitializing || e.RowIndex < 0)
			{
				return;
			}

			var circuit = this.dataGridViewDelays.Rows[e.RowIndex].Tag as CzgRelayBlockCircuit;
			if (circuit == null)
			{
				return;
			}

			if (e.RowIndex >= 0)
			{
				// Column 2 checks the name parameter and column 3 the delay parameter; other
				// columns are never highlighted.
				bool isChanged = false;

				if (e.ColumnIndex == 2)
				{
					isChanged = ((CzgDigitalBlockCircuit) circuit).Name_Param.IsChanged;
				}
				else if (e.ColumnIndex == 3)
				{
					isChanged = circuit.ReturnDt_Param.IsChanged;
				}

				if (isChanged)
				{
					e.CellStyle.BackColor = Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue;
				}
			}
		}

		#region Windows Forms

		/// <summary>
		///   Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		///   Required method for Designer support - do not modify
		///   the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 =
				new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof (BlockDelayForm));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 =
				new System.Windows.Forms.DataGridViewCellStyle();
			this.dataGridViewDelays = new System.Windows.Forms.DataGridView();
			this.clmnNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnBlock = new Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx();
			this.clmnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.clmnDelay = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize) (this.dataGridViewDelays)).BeginInit();
			this.SuspendLayout();
			// 
			// dataGridViewDelays
			// 
			this.dataGridViewDelays.AllowUserToAddRows = false;
			this.dataGridViewDelays.AllowUserToDeleteRows = false;
			this.dataGridViewDelays.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridViewDelays.ColumnHeadersHeightSizeMode =
				System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewDelays.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]
				{
					this.clmnNo,
					this.clmnBlock,
					this.clmnName,
					this.clmnDelay
				});
			resources.ApplyResources(this.dataGridViewDelays, "dataGridViewDelays");
			this.dataGridViewDelays.Name = "dataGridViewDelays";
			this.dataGridViewDelays.CellFormatting +=
				new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewDelays_CellFormatting);
			this.dataGridViewDelays.CellValidating +=
				new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewDelays_CellValidating);
			this.dataGridViewDelays.CellValueChanged +=
				new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDelays_CellValueChanged);
			// 
			// clmnNo
			// 
			this.clmnNo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			this.clmnNo.DefaultCellStyle = dataGridViewCellStyle2;
			this.clmnNo.Frozen = true;
			resources.ApplyResources(this.clmnNo, "clmnNo");
			this.clmnNo.Name = "clmnNo";
			this.clmnNo.ReadOnly = true;
			this.clmnNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// clmnBlock
			// 
			this.clmnBlock.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
				System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (204)));
			this.clmnBlock.DefaultCellStyle = dataGridViewCellStyle3;
			this.clmnBlock.Frozen = true;
			resources.ApplyResources(this.clmnBlock, "clmnBlock");
			this.clmnBlock.Name = "clmnBlock";
			this.clmnBlock.ReadOnly = true;
			this.clmnBlock.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// clmnName
			// 
			this.clmnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.clmnName.FillWeight = 130F;
			resources.ApplyResources(this.clmnName, "clmnName");
			this.clmnName.Name = "clmnName";
			this.clmnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// clmnDelay
			// 
			this.clmnDelay.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			resources.ApplyResources(this.clmnDelay, "clmnDelay");
			this.clmnDelay.Name = "clmnDelay";
			this.clmnDelay.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// BlockDelayForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dataGridViewDelays);
			this.Name = "BlockDelayForm";
			((System.ComponentModel.ISupportInitialize) (this.dataGridViewDelays)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		#endregion

		#region Fields

		/// <summary>
		/// True only while InitializeConfig fills the grid; the cell handlers check it and return
		/// early.
		/// </summary>
		private bool _isInitializing;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DataGridView dataGridViewDelays;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnNo;
		private Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx clmnBlock;
		private System.Windows.Forms.DataGridViewTextBoxColumn clmnName;

		private System.Windows.Forms.DataGridViewTextBoxColumn clmnDelay;

		#endregion
	}
}
