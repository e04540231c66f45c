/*
 * Edits an RSTriggerElement in a modal dialog. Execute loads the element into the form through the
 * CommonElement setter, which fills an inputs grid, an outputs grid, the name and the type. It
 * then shows the form and writes the edited values back only when the dialog closes with OK. Each
 * grid row carries its BlockConnector in Tag. On OK, tagged rows update existing connectors,
 * untagged rows become new ones, and rows the user deleted are collected in DeletedConnectors and
 * removed last. The FormClosing handler checks the name before this happens and cancels closing on
 * an empty or duplicate name, so rejected input is never applied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Graph;
using LogicEditor.Properties;

namespace LogicEditor
{
	/// <summary>
	/// Summary description for RSTElementPropertiesForm.
	/// </summary>
	public class RSTElementPropertiesForm : LogicEditor.Views.LogicElementPropertiesViews.BaseElementLabelsPropertiesForm
	{
	
		#region Constants
		/// <summary>
		/// Номер входа элемента
		/// </summary>
		private const int InputNumberIndex = 0;


		/// <summary>
		/// Режим линии входа
		/// </summary>
		private const int InputModeIndex = 1;
		
		
		/// <summary>
		/// Метка входа
		/// </summary>
		private const int InputLabelIndex = 2;


		/// <summary>
		/// Номер выхода элемента
		/// </summary>
		private const int OutputNumberIndex = 0;


		/// <summary>
		/// Режим линии выхода
		/// </summary>
		private const int OutputModeIndex = 1;


		/// <summary>
		/// Метка выхода
		/// </summary>
		private const int OutputLabelIndex = 2;
		#endregion 


		#region Properties
		/// <summary>
		/// Element being edited. It is set by Execute through CommonElement and read again on OK
		/// and in FormClosing.
		/// </summary>
		LogicEditor.Graph.LogicElements.RSTriggerElement _commonElement = null;
		/// <summary>
		/// Setting a non-null element appends one row per input and output to whatever the grids
		/// already hold, then sets the name and type controls. A null value is stored but leaves
		/// the controls and base.logicalElement untouched.
		/// </summary>
		public LogicEditor.Graph.LogicElements.RSTriggerElement CommonElement
		{
			get { return _commonElement; }
			set 
			{ 
				_commonElement = value;
				if ( _commonElement != null )
				{
					// Raised while loading so the RowsAdded handlers do not renumber rows that
					// already take their number from the connector.
					InitData = true;
					int RowIndex;
					foreach ( LogicEditor.Graph.LogicElements.BlockConnector prim in _commonElement.Inputs )
					{
						RowIndex	= dataGridViewInputs.Rows.Add( new Object[] { prim.InOutNumber, prim.connectLineMode, prim.Label } );
						// The Tag links the row to its connector. Execute uses it to update the
						// connector rather than add a new one, and the deleting handler uses it to
						// queue the connector for removal.
						dataGridViewInputs.Rows[RowIndex].Tag = prim;
					}
					foreach ( LogicEditor.Graph.LogicElements.BlockConnector prim in _commonElement.Outputs )
					{
						RowIndex = dataGridViewOutputs.Rows.Add( new Object[] { prim.InOutNumber, prim.connectLineMode, prim.Label } );
						dataGridViewOutputs.Rows[RowIndex].Tag = prim;
					}
					
					// Имя элемента
					this.textBoxName.Text	= _commonElement.Name;
					// Тип элемента
					this.comboBoxCommonElemTypes.Text = _commonElement.CommonElementType.ToString();

					InitData				= false;
					
					// Passed to the base form only after the grids and text fields are filled.
					base.logicalElement = value;
				}
			}
		}


		/// <summary>
		/// Свойство "ReadOnly"
		/// </summary>
		public bool ReadOnly
		{
			get { return m_ReadOnly; }
			// Each assignment reapplies the editable state of the controls at once.
			set 
			{ 
				m_ReadOnly = value;
				
				// Установка доступности операций по форме
				UpdateOperationsEnabled();
			}
		}
		#endregion


		#region Fields
		/// <summary>
		/// Редактор схемы программы
		/// </summary>
		private LogicSchemeEditor m_LogicScheme;


		/// <summary>
		/// Флаг инициализации данных
		/// </summary>
		private bool InitData = false;


		/// <summary>
		/// Список удаленных линий связи
		/// </summary>
		private List < LogicEditor.Graph.LogicElements.BlockConnector >	DeletedConnectors = new List<BlockConnector>();


		/// <summary>
		/// Флаг, указывающий, только чтение 
		/// </summary>
		private bool m_ReadOnly = false;
		#endregion 


		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Panel panelControl;
		private System.Windows.Forms.Panel panelData;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.GroupBox groupBoxInputs;
		private System.Windows.Forms.GroupBox groupBoxOutputs;
		private System.Windows.Forms.DataGridView dataGridViewOutputs;
		private System.Windows.Forms.DataGridView dataGridViewInputs;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
		private System.Windows.Forms.Label labelCommonElementType;
		private System.Windows.Forms.ComboBox comboBoxCommonElemTypes;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOutNumber;
		private System.Windows.Forms.DataGridViewComboBoxColumn ColumnOutputMode;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOutLabel;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnInNumber;
		private System.Windows.Forms.DataGridViewComboBoxColumn ColumnMode;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLabel;

		public RSTElementPropertiesForm()
            : base(2, 1)
		{
			InitializeComponent();

			// Exposes this form's grids to the base form through its properties.
			DataGridViewOutputs				= dataGridViewOutputs;
			DataGridViewInputs				= dataGridViewInputs;

			
			// The combo lists every enum name, which is the text that Execute later passes to
			// Enum.Parse.
			comboBoxCommonElemTypes.Items.AddRange( System.Enum.GetNames( typeof( LogicEditor.Graph.LogicElements.CommonElementType ) ) );

			
			// Applies the default editable state, since m_ReadOnly starts false.
			UpdateOperationsEnabled();
		}


		/// <summary>
		/// Метод, устанавливающий доступность операций по форме
		/// </summary>
		private void UpdateOperationsEnabled()
		{
			// Only the name box, both grids and the type combo depend on ReadOnly. Read-only locks
			// the grids and name box and disables the combo.
			textBoxName.ReadOnly				  = ReadOnly;
			dataGridViewInputs.ReadOnly			  = ReadOnly;
			dataGridViewOutputs.ReadOnly		  = ReadOnly;
			comboBoxCommonElemTypes.Enabled		  = !ReadOnly;
		}


		/// <summary>
		/// Метод, открывающий форму и выполняющий действия на ней
		/// </summary>
		/// <param name="logicScheme">Интерфейс к схеме программы</param>
		/// <param name="element">Интерфейс к элементу</param>
		/// <returns>Результат выполнения</returns>
		public bool Execute(LogicSchemeEditor logicScheme, LogicEditor.Graph.LogicElements.RSTriggerElement element )
		{
			// A null element is rejected before any form state changes.
			if ( element == null ) throw new ArgumentNullException( );

			m_LogicScheme		= logicScheme;
			// The grids must be filled before ShowDialog, because the OK branch reads the edited
			// rows back from them.
			CommonElement		= element;


			// OK is returned only when FormClosing has not cancelled, so the name here has already
			// passed validation.
			if ( ShowDialog() == DialogResult.OK )
			{
				if ( _commonElement != null )
				{
					_commonElement.Name						= textBoxName.Text.Trim();
					// The combo text is one of the enum names added in the constructor, or the
					// element's type text set by the CommonElement setter.
					_commonElement.CommonElementType		= (LogicEditor.Graph.LogicElements.CommonElementType ) Enum.Parse( typeof( LogicEditor.Graph.LogicElements.CommonElementType ), comboBoxCommonElemTypes.Text );

					int InOutNumber;
					string InOutName;
					LogicEditor.Graph.LogicElements.ConnectLineMode	ConnectMode;
					LogicEditor.Graph.LogicElements.BlockConnector	prim;
					foreach ( DataGridViewRow row in dataGridViewInputs.Rows )
					{
						if ( row.Index < dataGridViewInputs.Rows.Count )
						{
							// An empty cell falls back to a default: number 1, label "" and mode
							// -1 cast to ConnectLineMode. A filled mode cell must hold a boxed
							// ConnectLineMode or its underlying integer, or the unboxing cast
							// throws.
							InOutNumber		= ( row.Cells[InputNumberIndex].Value != null ) ? Convert.ToInt32( row.Cells[InputNumberIndex].Value )				: 1;
							InOutName		= ( row.Cells[InputLabelIndex ].Value != null ) ? row.Cells[InputLabelIndex].Value.ToString( )						: "";
							ConnectMode		= ( LogicEditor.Graph.LogicElements.ConnectLineMode ) ( ( row.Cells[InputModeIndex].Value != null ) ? ( int ) ( LogicEditor.Graph.LogicElements.ConnectLineMode ) row.Cells[InputModeIndex].Value : -1 );
							prim			= ( LogicEditor.Graph.LogicElements.BlockConnector ) row.Tag;
							if ( prim == null )
							{
								// A row with no Tag becomes a new input. Only its label and mode
								// are passed, so its number cell is not used.
								_commonElement.AddInput( InOutName, ConnectMode );
							}
							else
							{
								// The connector keeps its BitNumber and InOutName and takes the
								// grid's label and number. The mode is assigned separately on the
								// next line.
								prim.UpdateProperties( InOutName, prim.BitNumber, prim.InOutName, InOutNumber, null, true );
								prim.connectLineMode	= ConnectMode;
							}
						}
					}
					foreach ( DataGridViewRow row in dataGridViewOutputs.Rows )
					{
						if ( row.Index < dataGridViewOutputs.Rows.Count )
						{
							InOutNumber		= ( row.Cells[OutputNumberIndex].Value != null ) ? Convert.ToInt32( row.Cells[OutputNumberIndex].Value )				: 1;
							InOutName		= ( row.Cells[OutputLabelIndex ].Value != null ) ? row.Cells[OutputLabelIndex].Value.ToString( )						: "";
							ConnectMode		= ( LogicEditor.Graph.LogicElements.ConnectLineMode ) ( ( row.Cells[OutputModeIndex].Value != null ) ? ( int ) ( LogicEditor.Graph.LogicElements.ConnectLineMode ) row.Cells[OutputModeIndex].Value : -1 );
							prim			= ( LogicEditor.Graph.LogicElements.BlockConnector ) row.Tag;
							if ( prim == null )
							{
								// As with inputs, an untagged output row is added with only its
								// label and mode.
								_commonElement.AddOutput( InOutName, ConnectMode );
							}
							else
							{
								prim.UpdateProperties( InOutName, prim.BitNumber, prim.InOutName, InOutNumber, null, true );
								prim.connectLineMode = ConnectMode;
							}
						}
					}

					// Connectors are removed only after all remaining rows are saved, and only
					// when the dialog ends with OK. Cancel discards the queued deletions along
					// with the other edits.
					foreach ( var deletedConnector in DeletedConnectors )
						_commonElement.RemoveConnector( deletedConnector );
				}
				return true;
			}

			return false;
		}


		/// <summary>
		/// Метод, обрабатывающий событие добавления строки в dataGridViewInputs
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridViewInputs_RowsAdded( object sender, DataGridViewRowsAddedEventArgs e )
		{
			// Outside loading, the row just before the new one gets its index as its number. For
			// example, adding the row at index 3 sets row 2's number to 2.
			if ( !InitData ) dataGridViewInputs.Rows[e.RowIndex - 1].Cells[0].Value = e.RowIndex - 1;
		}


		/// <summary>
		/// Метод, обрабатывающий событие нажатия на элемент ячейки в dataGridViewInputs
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridViewInputs_CellContentClick( object sender, DataGridViewCellEventArgs e )
        {
        }


		/// <summary>
		/// Метод, обрабатывающий событие добавления строки в dataGridViewOutputs
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridViewOutputs_RowsAdded( object sender, DataGridViewRowsAddedEventArgs e )
		{
			// Same numbering as for inputs, applied to the outputs grid.
			if ( !InitData ) dataGridViewOutputs.Rows[e.RowIndex - 1].Cells[0].Value = e.RowIndex - 1;
		}


		/// <summary>
		/// Метод, обрабатывающий событие "Нажата кнопка удаления из таблицы связей"
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dataGridViewInputs_UserDeletingRow( object sender, DataGridViewRowCancelEventArgs e )
		{
			// Both grids use this handler, so the grid is taken from sender.
			DataGridView dataGridView = sender as DataGridView;
			if ( dataGridView == null ) return;

			// Rows after the deleted one move up by one number. For example, deleting row 1 of
			// four changes numbers 2 and 3 to 1 and 2, while empty number cells are skipped.
			for ( int i = e.Row.Index + 1; i < dataGridView.Rows.Count; i++ )
				if ( dataGridView.Rows[i].Cells[0].Value != null ) dataGridView.Rows[i].Cells[0].Value = Convert.ToInt32( dataGridView.Rows[i].Cells[0].Value ) - 1;

			// Only rows tied to an existing connector are queued. Rows never saved have no Tag and
			// simply disappear.
			if ( e.Row.Tag != null ) DeletedConnectors.Add( e.Row.Tag as BlockConnector );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RSTElementPropertiesForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelData = new System.Windows.Forms.Panel();
            this.comboBoxCommonElemTypes = new System.Windows.Forms.ComboBox();
            this.labelCommonElementType = new System.Windows.Forms.Label();
            this.groupBoxOutputs = new System.Windows.Forms.GroupBox();
            this.dataGridViewOutputs = new System.Windows.Forms.DataGridView();
            this.ColumnOutNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOutputMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnOutLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBoxInputs = new System.Windows.Forms.GroupBox();
            this.dataGridViewInputs = new System.Windows.Forms.DataGridView();
            this.ColumnInNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.panelControl = new System.Windows.Forms.Panel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelData.SuspendLayout();
            this.groupBoxOutputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputs)).BeginInit();
            this.groupBoxInputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputs)).BeginInit();
            this.panelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // panelData
            // 
            this.panelData.Controls.Add(this.comboBoxCommonElemTypes);
            this.panelData.Controls.Add(this.labelCommonElementType);
            this.panelData.Controls.Add(this.groupBoxOutputs);
            this.panelData.Controls.Add(this.groupBoxInputs);
            this.panelData.Controls.Add(this.textBoxName);
            this.panelData.Controls.Add(this.labelName);
            resources.ApplyResources(this.panelData, "panelData");
            this.panelData.Name = "panelData";
            // 
            // comboBoxCommonElemTypes
            // 
            this.comboBoxCommonElemTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCommonElemTypes.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxCommonElemTypes, "comboBoxCommonElemTypes");
            this.comboBoxCommonElemTypes.Name = "comboBoxCommonElemTypes";
            // 
            // labelCommonElementType
            // 
            resources.ApplyResources(this.labelCommonElementType, "labelCommonElementType");
            this.labelCommonElementType.Name = "labelCommonElementType";
            // 
            // groupBoxOutputs
            // 
            this.groupBoxOutputs.Controls.Add(this.dataGridViewOutputs);
            resources.ApplyResources(this.groupBoxOutputs, "groupBoxOutputs");
            this.groupBoxOutputs.Name = "groupBoxOutputs";
            this.groupBoxOutputs.TabStop = false;
            // 
            // dataGridViewOutputs
            // 
            this.dataGridViewOutputs.AllowUserToAddRows = false;
            this.dataGridViewOutputs.AllowUserToDeleteRows = false;
            this.dataGridViewOutputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnOutNumber,
            this.ColumnOutputMode,
            this.ColumnOutLabel});
            resources.ApplyResources(this.dataGridViewOutputs, "dataGridViewOutputs");
            this.dataGridViewOutputs.Name = "dataGridViewOutputs";
            this.dataGridViewOutputs.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewOutputs_RowsAdded);
            this.dataGridViewOutputs.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridViewInputs_UserDeletingRow);
            // 
            // ColumnOutNumber
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ColumnOutNumber.DefaultCellStyle = dataGridViewCellStyle1;
            this.ColumnOutNumber.Frozen = true;
            resources.ApplyResources(this.ColumnOutNumber, "ColumnOutNumber");
            this.ColumnOutNumber.Name = "ColumnOutNumber";
            this.ColumnOutNumber.ReadOnly = true;
            // 
            // ColumnOutputMode
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ColumnOutputMode.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.ColumnOutputMode, "ColumnOutputMode");
            this.ColumnOutputMode.Name = "ColumnOutputMode";
            this.ColumnOutputMode.ReadOnly = true;
            this.ColumnOutputMode.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnOutputMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColumnOutLabel
            // 
            this.ColumnOutLabel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColumnOutLabel, "ColumnOutLabel");
            this.ColumnOutLabel.Name = "ColumnOutLabel";
            // 
            // groupBoxInputs
            // 
            this.groupBoxInputs.Controls.Add(this.dataGridViewInputs);
            resources.ApplyResources(this.groupBoxInputs, "groupBoxInputs");
            this.groupBoxInputs.Name = "groupBoxInputs";
            this.groupBoxInputs.TabStop = false;
            // 
            // dataGridViewInputs
            // 
            this.dataGridViewInputs.AllowUserToAddRows = false;
            this.dataGridViewInputs.AllowUserToDeleteRows = false;
            this.dataGridViewInputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnInNumber,
            this.ColumnMode,
            this.ColumnLabel});
            resources.ApplyResources(this.dataGridViewInputs, "dataGridViewInputs");
            this.dataGridViewInputs.Name = "dataGridViewInputs";
            this.dataGridViewInputs.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewInputs_CellContentClick);
            this.dataGridViewInputs.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewInputs_RowsAdded);
            this.dataGridViewInputs.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridViewInputs_UserDeletingRow);
            // 
            // ColumnInNumber
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ColumnInNumber.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.ColumnInNumber, "ColumnInNumber");
            this.ColumnInNumber.Name = "ColumnInNumber";
            this.ColumnInNumber.ReadOnly = true;
            // 
            // ColumnMode
            // 
            resources.ApplyResources(this.ColumnMode, "ColumnMode");
            this.ColumnMode.Name = "ColumnMode";
            this.ColumnMode.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColumnLabel
            // 
            this.ColumnLabel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColumnLabel, "ColumnLabel");
            this.ColumnLabel.Name = "ColumnLabel";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.buttonOK);
            this.panelControl.Controls.Add(this.buttonCancel);
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.Name = "panelControl";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            // 
            // RSTElementPropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelData);
            this.Controls.Add(this.panelControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RSTElementPropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RSTElementPropertiesForm_FormClosing);
            this.panelData.ResumeLayout(false);
            this.panelData.PerformLayout();
            this.groupBoxOutputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputs)).EndInit();
            this.groupBoxInputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputs)).EndInit();
            this.panelControl.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion


        /// <summary>
        /// Runs on every close but checks only closes with OK. Setting e.Cancel keeps the dialog
        /// open and makes ShowDialog wait for another result.
        /// </summary>
        private void RSTElementPropertiesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                string s = string.Empty;

                // A name that is empty after trimming is always rejected. Uniqueness is checked
                // only for a non-empty name and only when a scheme with a config is present.
                if (this.textBoxName.Text.Trim() != string.Empty)
                {
                    if (m_LogicScheme != null && m_LogicScheme.CZGConfig != null)
                    {
                        if (m_LogicScheme.CZGConfig.CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.1.0.0")
                        {
                            LogicSchemeObject logicObject = m_LogicScheme.GetLogicElementByName(this.textBoxName.Text);

                            if (logicObject != null && logicObject != _commonElement)
                                s = Resources.RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_Введённое_имя_уже_используется_другим_элементом__Введите_другое_название_;
                        }
                        else
                        {
                            // For newer configs, the check runs only when the element has a
                            // CzgLogicalElement and the trimmed name differs from its stored name.
                            // The check covers elements in the same non-null protect group and
                            // compares trimmed names with case sensitivity.
                            if (_commonElement.CzgLogicalElement != null && _commonElement.CzgLogicalElement.Name.Trim() != this.textBoxName.Text.Trim())
                            {
                                var logicElement = from le in (m_LogicScheme.CZGConfig as Melrevio.CZGLib.CZG2.CzgConfig2).LogicElements
                                                   where le.LinkedProtectGroup != null && le.LinkedProtectGroup == _commonElement.CzgLogicalElement.LinkedProtectGroup    // В той же группе защит
                                                   where le.Name.Trim() == textBoxName.Text.Trim()
                                                   select le;

                                if (logicElement.Any())
                                    s = Resources.RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_Введённое_имя_уже_используется_другим_элементом__Введите_другое_название_;
                            }
                        }
                    }
                }
                else
                    s = Resources.RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_Название_элемента_не_может_быть_пустым__Введите_имя_;

                // Any message means a rejected name: the name box gets focus, the error is shown
                // and closing is cancelled.
                if (s != string.Empty)
                {
                    this.textBoxName.Select();
                    MessageBox.Show(s, Resources.RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_LogicEditor__Параметры_элемента_, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    e.Cancel = true;
                }
            }
        }

    }
}
