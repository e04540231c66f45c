namespace Melrevio.ARMForms.Terminals
{
    public partial class TerminalDocuments
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ListView listViewDocuments;
        private System.Windows.Forms.Button buttonOpen;
        private System.Windows.Forms.Button buttonDownload;
        private System.Windows.Forms.Button buttonUpload;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelMemoryFree;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label labelMemoryOccuped;
        private System.Windows.Forms.Label labelMemoryTotal;
        private System.Windows.Forms.Label labelComment;
        private System.Windows.Forms.ColumnHeader columnFile;
        private System.Windows.Forms.ColumnHeader columnSize;
        private System.Windows.Forms.ColumnHeader columnDate;
        private System.Windows.Forms.ColumnHeader columnExpansion;
        private System.Windows.Forms.GroupBox buttonBox;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TerminalDocuments));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buttonBox = new System.Windows.Forms.GroupBox();
            this.labelComment = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelMemoryTotal = new System.Windows.Forms.Label();
            this.labelMemoryOccuped = new System.Windows.Forms.Label();
            this.labelMemoryFree = new System.Windows.Forms.Label();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonUpload = new System.Windows.Forms.Button();
            this.buttonDownload = new System.Windows.Forms.Button();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.listViewDocuments = new System.Windows.Forms.ListView();
            this.columnFile = new System.Windows.Forms.ColumnHeader();
            this.columnSize = new System.Windows.Forms.ColumnHeader();
            this.columnDate = new System.Windows.Forms.ColumnHeader();
            this.columnExpansion = new System.Windows.Forms.ColumnHeader();
            this.buttonBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.imageList1, "imageList1");
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // buttonBox
            // 
            resources.ApplyResources(this.buttonBox, "buttonBox");
            this.buttonBox.Controls.Add(this.labelComment);
            this.buttonBox.Controls.Add(this.groupBox1);
            this.buttonBox.Controls.Add(this.buttonDelete);
            this.buttonBox.Controls.Add(this.buttonUpload);
            this.buttonBox.Controls.Add(this.buttonDownload);
            this.buttonBox.Controls.Add(this.buttonOpen);
            this.buttonBox.Name = "buttonBox";
            this.buttonBox.TabStop = false;
            // 
            // labelComment
            // 
            this.labelComment.AutoEllipsis = true;
            resources.ApplyResources(this.labelComment, "labelComment");
            this.labelComment.Name = "labelComment";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.labelMemoryTotal);
            this.groupBox1.Controls.Add(this.labelMemoryOccuped);
            this.groupBox1.Controls.Add(this.labelMemoryFree);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // labelMemoryTotal
            // 
            this.labelMemoryTotal.AutoEllipsis = true;
            resources.ApplyResources(this.labelMemoryTotal, "labelMemoryTotal");
            this.labelMemoryTotal.ForeColor = System.Drawing.Color.DarkSlateGray;
            this.labelMemoryTotal.Name = "labelMemoryTotal";
            // 
            // labelMemoryOccuped
            // 
            this.labelMemoryOccuped.AutoEllipsis = true;
            resources.ApplyResources(this.labelMemoryOccuped, "labelMemoryOccuped");
            this.labelMemoryOccuped.ForeColor = System.Drawing.Color.Firebrick;
            this.labelMemoryOccuped.Name = "labelMemoryOccuped";
            // 
            // labelMemoryFree
            // 
            this.labelMemoryFree.AutoEllipsis = true;
            resources.ApplyResources(this.labelMemoryFree, "labelMemoryFree");
            this.labelMemoryFree.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.labelMemoryFree.Name = "labelMemoryFree";
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonUpload
            // 
            resources.ApplyResources(this.buttonUpload, "buttonUpload");
            this.buttonUpload.Name = "buttonUpload";
            this.buttonUpload.UseVisualStyleBackColor = true;
            this.buttonUpload.Click += new System.EventHandler(this.buttonUpload_Click);
            // 
            // buttonDownload
            // 
            resources.ApplyResources(this.buttonDownload, "buttonDownload");
            this.buttonDownload.Name = "buttonDownload";
            this.buttonDownload.UseVisualStyleBackColor = true;
            this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
            // 
            // buttonOpen
            // 
            resources.ApplyResources(this.buttonOpen, "buttonOpen");
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // listViewDocuments
            // 
            this.listViewDocuments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnFile,
            this.columnSize,
            this.columnDate,
            this.columnExpansion});
            resources.ApplyResources(this.listViewDocuments, "listViewDocuments");
            this.listViewDocuments.FullRowSelect = true;
            this.listViewDocuments.GridLines = true;
            this.listViewDocuments.HideSelection = false;
            this.listViewDocuments.MultiSelect = false;
            this.listViewDocuments.Name = "listViewDocuments";
            this.listViewDocuments.UseCompatibleStateImageBehavior = false;
            this.listViewDocuments.View = System.Windows.Forms.View.Details;
            this.listViewDocuments.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewDocuments_ColumnClick_1);
            this.listViewDocuments.SelectedIndexChanged += new System.EventHandler(this.listViewDocuments_SelectedIndexChanged);
            this.listViewDocuments.DoubleClick += new System.EventHandler(this.buttonOpen_Click);
            // 
            // columnFile
            // 
            this.columnFile.Tag = "true";
            resources.ApplyResources(this.columnFile, "columnFile");
            // 
            // columnSize
            // 
            this.columnSize.Tag = "true";
            resources.ApplyResources(this.columnSize, "columnSize");
            // 
            // columnDate
            // 
            this.columnDate.Tag = "true";
            resources.ApplyResources(this.columnDate, "columnDate");
            // 
            // columnExpansion
            // 
            this.columnExpansion.Tag = "true";
            resources.ApplyResources(this.columnExpansion, "columnExpansion");
            // 
            // TerminalDocuments
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.buttonBox);
            this.Controls.Add(this.listViewDocuments);
            this.Name = "TerminalDocuments";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TerminalDocuments_FormClosed);
            this.SizeChanged += new System.EventHandler(this.TerminalDocuments_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TerminalDocuments_Load);
            this.buttonBox.ResumeLayout(false);
            this.buttonBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
