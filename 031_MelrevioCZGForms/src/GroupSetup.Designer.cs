namespace Melrevio.CZGForms
{
    partial class GroupSetup
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupSetup));
			this.labelParameter = new System.Windows.Forms.Label();
			this.comboBoxParameter = new System.Windows.Forms.ComboBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.labelList = new System.Windows.Forms.Label();
			this.labelText = new System.Windows.Forms.Label();
			this.textBoxValue = new System.Windows.Forms.TextBox();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelBool = new System.Windows.Forms.Label();
			this.checkBoxValue = new System.Windows.Forms.CheckBox();
			this.comboBoxValue = new System.Windows.Forms.ComboBox();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelParameter
			// 
			resources.ApplyResources(this.labelParameter, "labelParameter");
			this.labelParameter.Name = "labelParameter";
			// 
			// comboBoxParameter
			// 
			resources.ApplyResources(this.comboBoxParameter, "comboBoxParameter");
			this.tableLayoutPanel1.SetColumnSpan(this.comboBoxParameter, 2);
			this.comboBoxParameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxParameter.FormattingEnabled = true;
			this.comboBoxParameter.Name = "comboBoxParameter";
			this.comboBoxParameter.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.labelList, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.labelParameter, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.comboBoxParameter, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelText, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.textBoxValue, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelBool, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.checkBoxValue, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.buttonOk, 1, 4);
			this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 2, 4);
			this.tableLayoutPanel1.Controls.Add(this.comboBoxValue, 1, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// labelText
			// 
			resources.ApplyResources(this.labelText, "labelText");
			this.labelText.Name = "labelText";
			// 
			// textBoxValue
			// 
			resources.ApplyResources(this.textBoxValue, "textBoxValue");
			this.tableLayoutPanel1.SetColumnSpan(this.textBoxValue, 2);
			this.textBoxValue.Name = "textBoxValue";
			// 
			// buttonOk
			// 
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// labelBool
			// 
			resources.ApplyResources(this.labelBool, "labelBool");
			this.labelBool.Name = "labelBool";
			// 
			// checkBoxValue
			// 
			resources.ApplyResources(this.checkBoxValue, "checkBoxValue");
			this.tableLayoutPanel1.SetColumnSpan(this.checkBoxValue, 2);
			this.checkBoxValue.Name = "checkBoxValue";
			this.checkBoxValue.UseVisualStyleBackColor = true;
			// 
			// labelList
			// 
			resources.ApplyResources(this.labelList, "labelList");
			this.labelList.Name = "labelList";
			// 
			// comboBoxValue
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.comboBoxValue, 2);
			this.comboBoxValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxValue.FormattingEnabled = true;
			resources.ApplyResources(this.comboBoxValue, "comboBoxValue");
			this.comboBoxValue.Name = "comboBoxValue";
			// 
			// GroupSetup
			// 
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GroupSetup";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GroupSetup_FormClosing);
			this.Shown += new System.EventHandler(this.GroupSetup_Shown);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelParameter;
        private System.Windows.Forms.ComboBox comboBoxParameter;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.TextBox textBoxValue;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelBool;
        private System.Windows.Forms.CheckBox checkBoxValue;
        private System.Windows.Forms.Label labelList;
        private System.Windows.Forms.ComboBox comboBoxValue;
    }
}
