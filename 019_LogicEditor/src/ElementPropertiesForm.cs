/*
 * Modal dialog for editing a logic element's name and the labels of its input and output
 * connectors. Execute stores the scheme and the element, fills the controls through LoadElement
 * and shows the form. Only on OK does it write the edits back through SaveElement. Before an OK
 * close, FormClosing checks the entered name against other elements and keeps the form open if the
 * name clashes. ReadOnly and the Shown handler both go through UpdateOperationsEnabled, so the
 * flag can be set before or after the dialog appears.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Logic;

using LogicEditor.Graph.LogicElements;

using LogicEditor.Views.LogicElementPropertiesViews;

namespace LogicEditor
{
	public partial class ElementPropertiesForm : BaseElementLabelsPropertiesForm
	{
		/// <summary>
		/// Номер вывода - колонка
		/// </summary>
		private const int ConnectorNumber_ColumnIndex = 0;
		/// <summary>
		/// Надпись вывода - колонка
		/// </summary>
		private const int ConnectorLabel_ColumnIndex = 1;

		#region Поля

		private LogicSchemeEditor m_LogicScheme;
		private LogicalFunction m_Element;

		#endregion

		#region Конструктор

		public ElementPropertiesForm()
			: base(1, -1)
		{
			InitializeComponent();

			// The base form gets the same grid instances that this form fills and reads.
			this.DataGridViewOutputs = this.dataGridViewOutputs;
			this.DataGridViewInputs = this.dataGridViewInputs;

			// The items are the enum's member names, so the Text set in LoadElement matches an
			// item whenever the element's type is a named enum value.
			this.comboBoxCommonElemTypes.Items.AddRange(Enum.GetNames(typeof(CommonElementType)));
		}

		#endregion

		#region Свойства

		public bool ReadOnly
		{
			get { return this.m_ReadOnly; }
			set
			{
				this.m_ReadOnly = value;

				this.UpdateOperationsEnabled();
			}
		}
		private bool m_ReadOnly = false;

		#endregion

		protected virtual void UpdateOperationsEnabled()
		{
			this.textBoxName.ReadOnly = this.ReadOnly;
			this.dataGridViewInputs.ReadOnly = this.ReadOnly;
			this.dataGridViewOutputs.ReadOnly = this.ReadOnly;
		}

		/// <summary>
		/// Row counts are set from the connector lists first, so each row exists before its cells
		/// are written. A connector at index 2 is shown as number 3. Only input rows keep their
		/// connector in Tag.
		/// </summary>
		protected virtual void LoadElement(LogicalFunction element)
		{
			this.textBoxName.Text = element.Name;
			this.comboBoxCommonElemTypes.Text = element.CommonElementType.ToString();
			
			// Выводы
			this.dataGridViewInputs.RowCount = element.Inputs.Count;
			this.dataGridViewOutputs.RowCount = element.Outputs.Count;

			for (int index = 0; index < element.Inputs.Count; index++)
			{
				BlockConnector iBlockConnector = element.Inputs[index];
				this.dataGridViewInputs.Rows[index].Tag = iBlockConnector;
				this.dataGridViewInputs[0, index].Value = (index + 1);
				this.dataGridViewInputs[1, index].Value = iBlockConnector.Label;
			}
			for (int index = 0; index < element.Outputs.Count; index++)
			{
				BlockConnector iBlockConnector = element.Outputs[index];
				this.dataGridViewOutputs[0, index].Value = (index + 1);
				this.dataGridViewOutputs[1, index].Value = iBlockConnector.Label;
			}
		}

		/// <summary>
		/// Only the name and the connector labels are taken from the form. Rows are matched to
		/// connectors by index, an empty cell gives an empty label, and the bit number, in/out name
		/// and in/out number are passed back unchanged.
		/// </summary>
		protected virtual void SaveElement(LogicalFunction element)
		{
			element.Name = this.textBoxName.Text;

			for (int index = 0; index < element.Inputs.Count; index++)
			{
				BlockConnector blockConnector = element.Inputs[index];
				string connectorName = (this.dataGridViewInputs[ConnectorLabel_ColumnIndex, index].Value ?? string.Empty).ToString();
				blockConnector.UpdateProperties(connectorName, blockConnector.BitNumber, blockConnector.InOutName, blockConnector.InOutNumber, null, true);
			}

			for (int index = 0; index < element.Outputs.Count; index++)
			{
				BlockConnector blockConnector = element.Outputs[index];
				string connectorName = (this.dataGridViewOutputs[ConnectorLabel_ColumnIndex, index].Value ?? string.Empty).ToString();
				blockConnector.UpdateProperties(connectorName, blockConnector.BitNumber, blockConnector.InOutName, blockConnector.InOutNumber, null, true);
			}
		}

		/// <summary>
		/// Throws on a null element. A null scheme is accepted, and the name check on closing is
		/// then skipped. Returns true only when the user confirmed and the changes were saved.
		/// </summary>
		public bool Execute(LogicSchemeEditor logicScheme, LogicalFunction element)
		{
			if (element == null) throw new ArgumentNullException();
			
			this.m_Element = element;
			base.logicalElement = element;
			this.m_LogicScheme = logicScheme;

			LoadElement(element);

			if (ShowDialog() == DialogResult.OK)
			{
				SaveElement(element);
				return true;
			}
			else
				return false;
		}

		private void ElementPropertiesForm_Shown(object sender, EventArgs e)
		{
			UpdateOperationsEnabled();
		}

		private void ElementPropertiesForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Validation runs only for OK, so Cancel and Escape always close. A blank or
			// whitespace-only name passes unchecked.
			if (DialogResult == DialogResult.OK)
			{
				string errorMessage = string.Empty;

				if (textBoxName.Text.Trim() != string.Empty)
				{
					if (m_LogicScheme != null && m_LogicScheme.CZGConfig != null)
					{
						if (m_LogicScheme.CZGConfig.CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.1.0.0")
						{
							var elementByName = m_LogicScheme.GetLogicElementByName(textBoxName.Text);
							if ((elementByName != null)
								&& (!(object.ReferenceEquals(elementByName, m_Element))))
							{
								errorMessage = Properties.Resources.RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_Введённое_имя_уже_используется_другим_элементом__Введите_другое_название_;
							}
						}
						else
						{
							if (m_Element.CzgLogicalElement != null 
								&& m_Element.CzgLogicalElement.Name.Trim() != textBoxName.Text.Trim()
								&& 
								(m_LogicScheme.CZGConfig as CzgConfig2).LogicElements
								.Where(le => le.LinkedProtectGroup != null && le.LinkedProtectGroup == m_Element.CzgLogicalElement.LinkedProtectGroup)
								.Any(le => le.Name.Trim() == textBoxName.Text.Trim()))
							{
								errorMessage = Properties.Resources.RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_Введённое_имя_уже_используется_другим_элементом__Введите_другое_название_;
							}
						}
					}
				}

				if (errorMessage != string.Empty)
				{
					this.textBoxName.Select();
					MessageBox.Show(errorMessage, Properties.Resources.RSTElementPropertiesForm_RSTElementPropertiesForm_FormClosing_LogicEditor__Параметры_элемента_,
									MessageBoxButtons.OK, MessageBoxIcon.Hand);
					// Cancelling the close keeps the dialog open, with focus on the name box so
					// the user can correct it.
					e.Cancel = true;
				}
			}
		}

		private void ElementPropertiesForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				DialogResult = DialogResult.Cancel;
		}
	}
}
