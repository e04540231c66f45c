namespace Melrevio.CZGForms.Controls
{
    partial class VectorGroupCorrectorControl
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">true, если управляемые ресурсы должны быть освобождены</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VectorGroupCorrectorControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.correctorsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.addButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.selectSideGroupBox = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label6 = new System.Windows.Forms.Label();
            this.uNomTextBox = new System.Windows.Forms.TextBox();
            this.groundTTcomboBox = new System.Windows.Forms.ComboBox();
            this.groundComboBox = new System.Windows.Forms.ComboBox();
            this.PhazKTTtextBox = new System.Windows.Forms.TextBox();
            this.PhazTTPolComboBox = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groundTTLabel = new System.Windows.Forms.Label();
            this.groundTTPolLabel = new System.Windows.Forms.Label();
            this.groundTTPolComboBox = new System.Windows.Forms.ComboBox();
            this.groundKTTLabel = new System.Windows.Forms.Label();
            this.supressCurrentNPLabel = new System.Windows.Forms.Label();
            this.groundKTTtextBox = new System.Windows.Forms.TextBox();
            this.supressCurrentNPcomboBox = new System.Windows.Forms.ComboBox();
            this.groupConnectionComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.outputSignalTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.InputCurrentComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.zeroCurrentLabel = new System.Windows.Forms.Label();
            this.zeroCurrentComboBox = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.selectSideComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.sNomTextBox = new System.Windows.Forms.TextBox();
            this.sidesComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tableLayoutPanel5.SuspendLayout();
            this.selectSideGroupBox.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.selectSideGroupBox);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dataGridView1);
            this.groupBox1.Controls.Add(this.tableLayoutPanel5);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridView1.ColumnHeadersVisible = false;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.correctorsColumn});
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            // 
            // correctorsColumn
            // 
            resources.ApplyResources(this.correctorsColumn, "correctorsColumn");
            this.correctorsColumn.Name = "correctorsColumn";
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.addButton, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.deleteButton, 2, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.Name = "addButton";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // selectSideGroupBox
            // 
            this.selectSideGroupBox.Controls.Add(this.groupBox4);
            this.selectSideGroupBox.Controls.Add(this.groupBox3);
            resources.ApplyResources(this.selectSideGroupBox, "selectSideGroupBox");
            this.selectSideGroupBox.Name = "selectSideGroupBox";
            this.selectSideGroupBox.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label6, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.uNomTextBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.groundTTcomboBox, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.groundComboBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.PhazKTTtextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.PhazTTPolComboBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.label11, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.groundTTLabel, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.groundTTPolLabel, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.groundTTPolComboBox, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.groundKTTLabel, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.supressCurrentNPLabel, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.groundKTTtextBox, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.supressCurrentNPcomboBox, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.groupConnectionComboBox, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // uNomTextBox
            // 
            resources.ApplyResources(this.uNomTextBox, "uNomTextBox");
            this.uNomTextBox.Name = "uNomTextBox";
            this.uNomTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.uNomTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.uNomTextBox_Validating);
            // 
            // groundTTcomboBox
            // 
            this.groundTTcomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.groundTTcomboBox.FormattingEnabled = true;
            resources.ApplyResources(this.groundTTcomboBox, "groundTTcomboBox");
            this.groundTTcomboBox.Name = "groundTTcomboBox";
            this.groundTTcomboBox.SelectedIndexChanged += new System.EventHandler(this.groundTTcomboBox_SelectedIndexChanged);
            // 
            // groundComboBox
            // 
            this.groundComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.groundComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.groundComboBox, "groundComboBox");
            this.groundComboBox.Name = "groundComboBox";
            this.groundComboBox.SelectedIndexChanged += new System.EventHandler(this.groundComboBox_SelectedIndexChanged);
            // 
            // PhazKTTtextBox
            // 
            resources.ApplyResources(this.PhazKTTtextBox, "PhazKTTtextBox");
            this.PhazKTTtextBox.Name = "PhazKTTtextBox";
            this.PhazKTTtextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.PhazKTTtextBox.Validating += new System.ComponentModel.CancelEventHandler(this.PhazKTTtextBox_Validating);
            // 
            // PhazTTPolComboBox
            // 
            this.PhazTTPolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PhazTTPolComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.PhazTTPolComboBox, "PhazTTPolComboBox");
            this.PhazTTPolComboBox.Name = "PhazTTPolComboBox";
            this.PhazTTPolComboBox.SelectedIndexChanged += new System.EventHandler(this.PhazTTPolComboBox_SelectedIndexChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // groundTTLabel
            // 
            resources.ApplyResources(this.groundTTLabel, "groundTTLabel");
            this.groundTTLabel.Name = "groundTTLabel";
            // 
            // groundTTPolLabel
            // 
            resources.ApplyResources(this.groundTTPolLabel, "groundTTPolLabel");
            this.groundTTPolLabel.Name = "groundTTPolLabel";
            // 
            // groundTTPolComboBox
            // 
            this.groundTTPolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.groundTTPolComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.groundTTPolComboBox, "groundTTPolComboBox");
            this.groundTTPolComboBox.Name = "groundTTPolComboBox";
            this.groundTTPolComboBox.SelectedIndexChanged += new System.EventHandler(this.groundTTPolComboBox_SelectedIndexChanged);
            // 
            // groundKTTLabel
            // 
            resources.ApplyResources(this.groundKTTLabel, "groundKTTLabel");
            this.groundKTTLabel.Name = "groundKTTLabel";
            // 
            // supressCurrentNPLabel
            // 
            resources.ApplyResources(this.supressCurrentNPLabel, "supressCurrentNPLabel");
            this.supressCurrentNPLabel.Name = "supressCurrentNPLabel";
            // 
            // groundKTTtextBox
            // 
            resources.ApplyResources(this.groundKTTtextBox, "groundKTTtextBox");
            this.groundKTTtextBox.Name = "groundKTTtextBox";
            this.groundKTTtextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.groundKTTtextBox.Validating += new System.ComponentModel.CancelEventHandler(this.groundKTTtextBox_Validating);
            // 
            // supressCurrentNPcomboBox
            // 
            this.supressCurrentNPcomboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.supressCurrentNPcomboBox.FormattingEnabled = true;
            resources.ApplyResources(this.supressCurrentNPcomboBox, "supressCurrentNPcomboBox");
            this.supressCurrentNPcomboBox.Name = "supressCurrentNPcomboBox";
            this.supressCurrentNPcomboBox.SelectedIndexChanged += new System.EventHandler(this.supressCurrentNPcomboBox_SelectedIndexChanged);
            // 
            // groupConnectionComboBox
            // 
            this.groupConnectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.groupConnectionComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.groupConnectionComboBox, "groupConnectionComboBox");
            this.groupConnectionComboBox.Name = "groupConnectionComboBox";
            this.groupConnectionComboBox.SelectedIndexChanged += new System.EventHandler(this.groupConnectionComboBox_SelectedIndexChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.outputSignalTextBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.InputCurrentComboBox, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label4, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.zeroCurrentLabel, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.zeroCurrentComboBox, 1, 2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // outputSignalTextBox
            // 
            resources.ApplyResources(this.outputSignalTextBox, "outputSignalTextBox");
            this.outputSignalTextBox.Name = "outputSignalTextBox";
            this.outputSignalTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.outputSignalTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.outputSignalTextBox_Validating);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // InputCurrentComboBox
            // 
            this.InputCurrentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InputCurrentComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.InputCurrentComboBox, "InputCurrentComboBox");
            this.InputCurrentComboBox.Name = "InputCurrentComboBox";
            this.InputCurrentComboBox.SelectedIndexChanged += new System.EventHandler(this.InputCurrentComboBox_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // zeroCurrentLabel
            // 
            resources.ApplyResources(this.zeroCurrentLabel, "zeroCurrentLabel");
            this.zeroCurrentLabel.Name = "zeroCurrentLabel";
            // 
            // zeroCurrentComboBox
            // 
            this.zeroCurrentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zeroCurrentComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.zeroCurrentComboBox, "zeroCurrentComboBox");
            this.zeroCurrentComboBox.Name = "zeroCurrentComboBox";
            this.zeroCurrentComboBox.SelectedIndexChanged += new System.EventHandler(this.zeroCurrentComboBox_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.selectSideComboBox, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // selectSideComboBox
            // 
            this.selectSideComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectSideComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.selectSideComboBox, "selectSideComboBox");
            this.selectSideComboBox.Name = "selectSideComboBox";
            this.selectSideComboBox.SelectedValueChanged += new System.EventHandler(this.comboBox2_SelectedValueChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel4);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.sNomTextBox, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.sidesComboBox, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // sNomTextBox
            // 
            resources.ApplyResources(this.sNomTextBox, "sNomTextBox");
            this.sNomTextBox.Name = "sNomTextBox";
            this.sNomTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            this.sNomTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.sNomTextBox_Validating);
            // 
            // sidesComboBox
            // 
            this.sidesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sidesComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.sidesComboBox, "sidesComboBox");
            this.sidesComboBox.Name = "sidesComboBox";
            this.sidesComboBox.SelectedIndexChanged += new System.EventHandler(this.sidesComboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // VectorGroupCorrectorControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "VectorGroupCorrectorControl";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.selectSideGroupBox.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox selectSideGroupBox;
        private System.Windows.Forms.ComboBox selectSideComboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox sidesComboBox;
        private System.Windows.Forms.TextBox sNomTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox uNomTextBox;
        private System.Windows.Forms.ComboBox groundTTcomboBox;
        private System.Windows.Forms.ComboBox groupConnectionComboBox;
        private System.Windows.Forms.ComboBox groundComboBox;
        private System.Windows.Forms.TextBox PhazKTTtextBox;
        private System.Windows.Forms.ComboBox PhazTTPolComboBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label groundTTLabel;
        private System.Windows.Forms.Label groundKTTLabel;
        private System.Windows.Forms.Label groundTTPolLabel;
        private System.Windows.Forms.ComboBox groundTTPolComboBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TextBox outputSignalTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox InputCurrentComboBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label zeroCurrentLabel;
        private System.Windows.Forms.ComboBox zeroCurrentComboBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label supressCurrentNPLabel;
        private System.Windows.Forms.TextBox groundKTTtextBox;
        private System.Windows.Forms.ComboBox supressCurrentNPcomboBox;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn correctorsColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
    }
}
