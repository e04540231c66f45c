/*
 * Modal dialog that asks for the name of a logic element to find. The caller presets or reads the
 * name through LogicElementName. Enter triggers Find, which closes with OK, and Escape or Cancel
 * closes with Cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
	/// <summary>
	/// Окно поиска логического элемента по имени
	/// </summary>
	public class FindLogicElementForm : Form
	{
		private Label label1;
		private Button btnFind;
		private Button btnCancel;
		private TextBox txtBxLogicElementName;

		public string LogicElementName 
		{
			get 
			{
				return txtBxLogicElementName.Text;
			}
			set
			{
				txtBxLogicElementName.Text = value;
			}
		}

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Конструктор
		/// </summary>
		public FindLogicElementForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();			
		}

		/// <summary>
		/// Focus is set after the base Shown handling, so typing goes straight into the name box
		/// once the dialog is visible.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);

			// Передача фокуса в поле ввода имени элемента
			txtBxLogicElementName.Focus();
		}


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FindLogicElementForm));
			this.label1 = new System.Windows.Forms.Label();
			this.btnFind = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.txtBxLogicElementName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// btnFind
			// 
			resources.ApplyResources(this.btnFind, "btnFind");
			this.btnFind.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnFind.Name = "btnFind";
			this.btnFind.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// txtBxLogicElementName
			// 
			resources.ApplyResources(this.txtBxLogicElementName, "txtBxLogicElementName");
			this.txtBxLogicElementName.Name = "txtBxLogicElementName";
			// 
			// FindLogicElementForm
			// 
			this.AcceptButton = this.btnFind;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtBxLogicElementName);
			this.Controls.Add(this.btnFind);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindLogicElementForm";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
