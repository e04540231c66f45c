/*
 * Edits a ProgramLining element in a properties dialog built on ElementPropertiesForm. LoadElement
 * copies the element's LiningState into a check box and hands the element to an owning-protect
 * editor. SaveElement writes the check box back and commits that editor. Both call the base
 * implementation first, so whatever the base form loads or saves is done before the
 * lining-specific values.
 */
using System.ComponentModel;
using System.Windows.Forms;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
	public class ProgramLiningPropertiesForm : ElementPropertiesForm
	{
		private CheckBox chkBxProgramLiningValue;
		private LogicEditor.Views.LogicElementPropertiesViews.LogicElementOwningProtectEditor logicElementOwningProtectEditor;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Конструктор
        /// </summary>
		public ProgramLiningPropertiesForm( )
            : base()
		{
            InitializeComponent( );
		}

        /// <summary>
        /// Метод, обновляющий доступность визуальных элементов формы
        /// </summary>
        protected override void UpdateOperationsEnabled()
        {
            // Base settings are applied first and then partly overridden: the element type combo
            // stays disabled even when the form is editable.
            base.UpdateOperationsEnabled();

            textBoxName.ReadOnly = ReadOnly;
            comboBoxCommonElemTypes.Enabled = false;

            // Режим разомкнутой программизации
            chkBxProgramLiningValue.Enabled = !ReadOnly;
            
        }

        /// <summary>
        /// Метод загрузки информации об элементе
        /// </summary>
        /// <param name="element">ЛЭ</param>
        protected override void LoadElement(LogicalFunction element)
		{
			base.LoadElement(element);

            // Получаем информацию... 
			ProgramLining programLining = (ProgramLining)(object)element;
            // The cast through object throws InvalidCastException unless the element really is a
            // ProgramLining. Any nonzero LiningState shows as checked, so a stored 2 is checked
            // here and is saved back as 1.
            chkBxProgramLiningValue.Checked = programLining.LiningState != 0;

            // The editor keeps this element, and SaveElement's Commit later applies the editor's
            // changes to it.
            logicElementOwningProtectEditor.SetLogicalElement(element);
		}

        /// <summary>
        /// Метод сохранения информации об элементе
        /// </summary>
        /// <param name="element">ЛЭ</param>
        protected override void SaveElement(LogicalFunction element)
		{
			base.SaveElement(element);

            // Сохраняем информацию...
			ProgramLining programLining = (ProgramLining)(object)element;
            // Only 1 or 0 is ever written, whatever value was loaded.
            programLining.LiningState = chkBxProgramLiningValue.Checked ? 1 : 0;

            // Runs after the lining state is set and commits edits to the element that LoadElement
            // passed to SetLogicalElement.
            logicElementOwningProtectEditor.Commit();
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgramLiningPropertiesForm));
			this.chkBxProgramLiningValue = new System.Windows.Forms.CheckBox();
			this.logicElementOwningProtectEditor = new LogicEditor.Views.LogicElementPropertiesViews.LogicElementOwningProtectEditor();
			this.panelData.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxCommonElemTypes
			// 
			resources.ApplyResources(this.comboBoxCommonElemTypes, "comboBoxCommonElemTypes");
			// 
			// groupBoxOutputs
			// 
			resources.ApplyResources(this.groupBoxOutputs, "groupBoxOutputs");
			// 
			// groupBoxInputs
			// 
			resources.ApplyResources(this.groupBoxInputs, "groupBoxInputs");
			// 
			// textBoxName
			// 
			resources.ApplyResources(this.textBoxName, "textBoxName");
			// 
			// panelData
			// 
			this.panelData.Controls.Add(this.chkBxProgramLiningValue);
			this.panelData.Controls.Add(this.logicElementOwningProtectEditor);
			resources.ApplyResources(this.panelData, "panelData");
			this.panelData.Controls.SetChildIndex(this.logicElementOwningProtectEditor, 0);
			this.panelData.Controls.SetChildIndex(this.groupBoxInputs, 0);
			this.panelData.Controls.SetChildIndex(this.chkBxProgramLiningValue, 0);
			this.panelData.Controls.SetChildIndex(this.labelCommonElementType, 0);
			this.panelData.Controls.SetChildIndex(this.labelName, 0);
			this.panelData.Controls.SetChildIndex(this.textBoxName, 0);
			this.panelData.Controls.SetChildIndex(this.groupBoxOutputs, 0);
			this.panelData.Controls.SetChildIndex(this.comboBoxCommonElemTypes, 0);
			// 
			// chkBxProgramLiningValue
			// 
			resources.ApplyResources(this.chkBxProgramLiningValue, "chkBxProgramLiningValue");
			this.chkBxProgramLiningValue.Name = "chkBxProgramLiningValue";
			this.chkBxProgramLiningValue.UseVisualStyleBackColor = true;
			// 
			// logicElementOwningProtectEditor
			// 
			resources.ApplyResources(this.logicElementOwningProtectEditor, "logicElementOwningProtectEditor");
			this.logicElementOwningProtectEditor.Name = "logicElementOwningProtectEditor";
			// 
			// ProgramLiningPropertiesForm
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "ProgramLiningPropertiesForm";
			this.ShowInTaskbar = false;
			this.panelData.ResumeLayout(false);
			this.panelData.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

	}
}
