/*
 * Shows the DT entries of a terminal's Config81 in a grid and writes user edits back into that
 * configuration. Assigning Term, or an external UpdateConfig call, reloads the grid through
 * InitializeConfig and InitializeForm. While the grid is being loaded, the Init flag stops the
 * change handler from writing anything back. Each row's Tag holds its CZGDT. An edit in the value
 * or type column updates that object and also the DTList entry at DT.Index.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Melrevio.ARMLib;
using Melrevio.Common;

namespace Melrevio.ARM.Forms
{
	/// <summary>
	/// Форма с DT
	/// </summary>
	public class DTForm : BaseForm, ITerminalSupport
	{
		private IContainer components;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnValue;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnType;

		/// <summary>
		/// This flag is true only while InitializeForm fills the grid, so programmatic cell writes
		/// are not treated as user edits.
		/// </summary>
		bool Init;
		private Melrevio.ARMLib.Terminals.TerminalE3.Terminal _Term;

		private const int NameColumnIndex = 0;
		private const int ValueColumnIndex = 1;
		private const int TypeColumnIndex = 2;

		/// <summary>
		/// Term
		/// </summary>
		public Melrevio.ARMLib.Terminals.TerminalE3.Terminal Term
		{
			get 
			{
				return _Term; 
			}
			set 
			{
				// Assigning the same terminal again does not reload the grid, and assigning null
				// leaves the existing rows in place.
				if(_Term != value)
				{
					_Term = value;
					if(_Term !=null)
					{
						InitializeConfig(_Term, _Term.Config81);
					}
				}
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public DTForm()
		{
			InitializeComponent();
		}

		#region ITerminalSupport Members

		/// <summary>
		/// Обновления конфигурации на форме (внешний вызов)
		/// </summary>
		/// <param name="terminal"></param>
		/// <param name="newconfig"></param>
		void ITerminalSupport.UpdateConfig(Melrevio.ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CzgConfigBase newconfig)
		{
			// A config that is not a CZGConfig becomes null and no reload happens; otherwise the
			// rows are rebuilt from _Term.Config81, not from the passed object.
			InitializeConfig(terminal, newconfig as CZGLib.CZG.CZGConfig);
		}
		#endregion

		private void InitializeForm()
		{
			Init = true;
			try
			{
				// Rows are cleared first so that a reload does not append duplicates.
				dataGridView.Rows.Clear();
				if(_Term.Config != null)
				{
					int dtIndex = 1;
					foreach(CZGLib.CZG.Program.CZGDT DT in _Term.Config81.DTList)
					{
						int i = dataGridView.Rows.Add();
						// Names are 1-based and follow list order, so the third entry is shown as
						// "DT3" whatever its Index is.
						dataGridView.Rows[i].Cells[NameColumnIndex].Value = "DT" + (dtIndex++);
						dataGridView.Rows[i].Cells[ValueColumnIndex].Value = DT.DTValue;
						// The enum value is used as a position in the combo items, so 0 shows "on
						// exec" and 1 shows "on return"; the enum order must match the item order.
						dataGridView.Rows[i].Cells[TypeColumnIndex].Value = ColumnType.Items[(int)DT.DTType];
						dataGridView.Rows[i].Tag = DT;
					}
				}
			}
			finally
			{
				// Resetting in finally keeps edit handling enabled even if loading throws.
				Init = false;
			}
		}

		private void InitializeConfig(Melrevio.ARMLib.Terminals.TerminalE3.Terminal terminal, CZGLib.CZG.CZGConfig config)
		{
			if(config != null)
			{
				InitializeForm();
			}
		}

		/// <summary>
		/// Значение ячейки изменяется
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// A RowIndex of -1 means the header row, which carries no DT.
			if(!Init && e.RowIndex>-1)
			{
				if(e.ColumnIndex==ValueColumnIndex)
				{
					if(dataGridView.Rows[e.RowIndex].Tag != null)
					{
						CZGLib.CZG.Program.CZGDT DT = dataGridView.Rows[e.RowIndex].Tag as CZGLib.CZG.Program.CZGDT;
						if(DT != null)
						{
							double value = DT.DTValue;
							try
							{
								// If conversion fails, the error is shown and the old value is put
								// back in the cell, and value still holds DT.DTValue, so the old
								// number is what gets stored.
								value = Convert.ToDouble(dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
							}
							catch(Exception ex)
							{
								Common.Common.ShowError(ex);
								dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = DT.DTValue;
							}
							DT.DTValue = value;
							_Term.Config81.DTList[DT.Index].DTValue = value;
						}
					}
				}
				else if(e.ColumnIndex==TypeColumnIndex)
				{
					if(dataGridView.Rows[e.RowIndex].Tag != null)
					{
						CZGLib.CZG.Program.CZGDT DT = dataGridView.Rows[e.RowIndex].Tag as CZGLib.CZG.Program.CZGDT;
						if(DT != null)
						{
							CZGLib.CZG.Logic.CZGDTType dtType = DT.DTType;
							try
							{
								// The selected item's position becomes the enum value, so choosing
								// "on return" stores 1.
								dtType = (CZGLib.CZG.Logic.CZGDTType)ColumnType.Items.IndexOf(dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
							}
							catch(Exception ex)
							{
								Common.Common.ShowError(ex);
								dataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = ColumnType.Items[(int)DT.DTType];
							}
							DT.DTType = dtType;
							_Term.Config81.DTList[DT.Index].DTType = dtType;
						}
					}
				}
			}
		}

		/// <summary>
		/// Уничтожение
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DTForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnValue,
            this.ColumnType});
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
            // 
            // ColumnName
            // 
            this.ColumnName.Frozen = true;
            resources.ApplyResources(this.ColumnName, "ColumnName");
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            this.ColumnName.DefaultCellStyle.BackColor = System.Drawing.SystemColors.ControlLight;
            // 
            // ColumnValue
            // 
            dataGridViewCellStyle1.Format = "N2";
            dataGridViewCellStyle1.NullValue = null;
            this.ColumnValue.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.ColumnValue, "ColumnValue");
            this.ColumnValue.Name = "ColumnValue";
            // 
            // ColumnType
            // 
            this.ColumnType.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.ColumnType, "ColumnType");
            this.ColumnType.Items.AddRange(new object[] {
            "on exec",
            "on return"});
            this.ColumnType.Name = "ColumnType";
            // 
            // DTForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Name = "DTForm";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
	}
}
