namespace Melrevio.ARM.Forms2
{
    partial class LogicTestForm2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogicTestForm2));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelSignalName = new System.Windows.Forms.Label();
            this.comboBoxFromGroupRele = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxLogicElements = new System.Windows.Forms.ComboBox();
            this.comboBoxFromTestRele = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBoxToGroupSendAdd = new System.Windows.Forms.ComboBox();
            this.comboBoxFromGroupSendAdd = new System.Windows.Forms.ComboBox();
            this.comboBoxToSendAdd = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxFromSendAdd = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonWrite = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.buttonReset = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.pnLogicElement = new System.Windows.Forms.Panel();
            this.gbLogicElement = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.gbLogicElement.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.labelSignalName);
            this.groupBox1.Controls.Add(this.comboBoxFromGroupRele);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.comboBoxLogicElements);
            this.groupBox1.Controls.Add(this.comboBoxFromTestRele);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // labelSignalName
            // 
            resources.ApplyResources(this.labelSignalName, "labelSignalName");
            this.labelSignalName.Name = "labelSignalName";
            // 
            // comboBoxFromGroupRele
            // 
            this.comboBoxFromGroupRele.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFromGroupRele.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxFromGroupRele, "comboBoxFromGroupRele");
            this.comboBoxFromGroupRele.Name = "comboBoxFromGroupRele";
            this.comboBoxFromGroupRele.SelectedIndexChanged += new System.EventHandler(this.comboBoxGroupRele_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // comboBoxLogicElements
            // 
            this.comboBoxLogicElements.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLogicElements.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxLogicElements, "comboBoxLogicElements");
            this.comboBoxLogicElements.Name = "comboBoxLogicElements";
            this.comboBoxLogicElements.SelectedIndexChanged += new System.EventHandler(this.comboBoxFromTestRele_SelectedIndexChanged);
            // 
            // comboBoxFromTestRele
            // 
            this.comboBoxFromTestRele.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFromTestRele.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxFromTestRele, "comboBoxFromTestRele");
            this.comboBoxFromTestRele.Name = "comboBoxFromTestRele";
            this.comboBoxFromTestRele.SelectedIndexChanged += new System.EventHandler(this.comboBoxFromTestRele_SelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.comboBoxToGroupSendAdd);
            this.groupBox2.Controls.Add(this.comboBoxFromGroupSendAdd);
            this.groupBox2.Controls.Add(this.comboBoxToSendAdd);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.comboBoxFromSendAdd);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // comboBoxToGroupSendAdd
            // 
            this.comboBoxToGroupSendAdd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxToGroupSendAdd.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxToGroupSendAdd, "comboBoxToGroupSendAdd");
            this.comboBoxToGroupSendAdd.Name = "comboBoxToGroupSendAdd";
            this.comboBoxToGroupSendAdd.SelectedIndexChanged += new System.EventHandler(this.comboBoxToGroupSendAdd_SelectedIndexChanged);
            // 
            // comboBoxFromGroupSendAdd
            // 
            this.comboBoxFromGroupSendAdd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFromGroupSendAdd.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxFromGroupSendAdd, "comboBoxFromGroupSendAdd");
            this.comboBoxFromGroupSendAdd.Name = "comboBoxFromGroupSendAdd";
            this.comboBoxFromGroupSendAdd.SelectedIndexChanged += new System.EventHandler(this.comboBoxFromGroupSendAdd_SelectedIndexChanged);
            // 
            // comboBoxToSendAdd
            // 
            this.comboBoxToSendAdd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxToSendAdd.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxToSendAdd, "comboBoxToSendAdd");
            this.comboBoxToSendAdd.Name = "comboBoxToSendAdd";
            this.comboBoxToSendAdd.SelectedIndexChanged += new System.EventHandler(this.comboBoxFromTestRele_SelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboBoxFromSendAdd
            // 
            this.comboBoxFromSendAdd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFromSendAdd.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxFromSendAdd, "comboBoxFromSendAdd");
            this.comboBoxFromSendAdd.Name = "comboBoxFromSendAdd";
            this.comboBoxFromSendAdd.SelectedIndexChanged += new System.EventHandler(this.comboBoxFromTestRele_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // buttonWrite
            // 
            resources.ApplyResources(this.buttonWrite, "buttonWrite");
            this.buttonWrite.Name = "buttonWrite";
            this.buttonWrite.UseVisualStyleBackColor = true;
            this.buttonWrite.Click += new System.EventHandler(this.buttonWrite_Click);
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // buttonReset
            // 
            resources.ApplyResources(this.buttonReset, "buttonReset");
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Controls.Add(this.labelStatus);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.buttonReset);
            this.groupBox3.Controls.Add(this.buttonWrite);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // pnLogicElement
            // 
            this.pnLogicElement.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.pnLogicElement, "pnLogicElement");
            this.pnLogicElement.Name = "pnLogicElement";
            this.pnLogicElement.Paint += new System.Windows.Forms.PaintEventHandler(this.pnLogicElement_Paint);
            // 
            // gbLogicElement
            // 
            this.gbLogicElement.Controls.Add(this.pnLogicElement);
            resources.ApplyResources(this.gbLogicElement, "gbLogicElement");
            this.gbLogicElement.Name = "gbLogicElement";
            this.gbLogicElement.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.gbLogicElement, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // LogicTestForm2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "LogicTestForm2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LogicTestForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LogicTestForm2_FormClosed);
            this.Shown += new System.EventHandler(this.LogicTestForm2_Shown);
            this.Enter += new System.EventHandler(this.LogicTestForm2_Enter);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.gbLogicElement.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox comboBoxToSendAdd;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxFromSendAdd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxFromTestRele;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button buttonWrite;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxLogicElements;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox comboBoxFromGroupRele;
        private System.Windows.Forms.ComboBox comboBoxFromGroupSendAdd;
        private System.Windows.Forms.ComboBox comboBoxToGroupSendAdd;
        private System.Windows.Forms.Panel pnLogicElement;
        private System.Windows.Forms.GroupBox gbLogicElement;
        private System.Windows.Forms.Label labelSignalName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
