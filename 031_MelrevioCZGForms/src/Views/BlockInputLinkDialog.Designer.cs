using System.ComponentModel;

namespace Melrevio.CZGForms.Views
{
	partial class BlockInputLinkDialog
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
			var resources = new ComponentResourceManager(typeof(BlockInputLinkDialog));
			this.pnData = new System.Windows.Forms.Panel();
			this.pnImos = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.cbImos = new System.Windows.Forms.ComboBox();
			this.pnBlock = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.cbBlock = new System.Windows.Forms.ComboBox();
			this.cbBlockInput = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.pnOk = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.pnData.SuspendLayout();
			this.pnImos.SuspendLayout();
			this.pnBlock.SuspendLayout();
			this.pnOk.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnData
			// 
			resources.ApplyResources(this.pnData, "pnData");
			this.pnData.Controls.Add(this.pnImos);
			this.pnData.Controls.Add(this.pnBlock);
			this.pnData.Name = "pnData";
			// 
			// pnImos
			// 
			this.pnImos.Controls.Add(this.label3);
			this.pnImos.Controls.Add(this.cbImos);
			resources.ApplyResources(this.pnImos, "pnImos");
			this.pnImos.Name = "pnImos";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// cbImos
			// 
			resources.ApplyResources(this.cbImos, "cbImos");
			this.cbImos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbImos.FormattingEnabled = true;
			this.cbImos.Name = "cbImos";
			this.cbImos.SelectedIndexChanged += new System.EventHandler(this.cbImos_SelectedIndexChanged);
			this.cbImos.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbImos_Format);
			// 
			// pnBlock
			// 
			this.pnBlock.Controls.Add(this.label2);
			this.pnBlock.Controls.Add(this.cbBlock);
			this.pnBlock.Controls.Add(this.cbBlockInput);
			this.pnBlock.Controls.Add(this.label1);
			resources.ApplyResources(this.pnBlock, "pnBlock");
			this.pnBlock.Name = "pnBlock";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// cbBlock
			// 
			resources.ApplyResources(this.cbBlock, "cbBlock");
			this.cbBlock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBlock.FormattingEnabled = true;
			this.cbBlock.Name = "cbBlock";
			this.cbBlock.SelectedValueChanged += new System.EventHandler(this.cbBlock_SelectedValueChanged);
			// 
			// cbBlockInput
			// 
			resources.ApplyResources(this.cbBlockInput, "cbBlockInput");
			this.cbBlockInput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBlockInput.FormattingEnabled = true;
			this.cbBlockInput.Name = "cbBlockInput";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// pnOk
			// 
			resources.ApplyResources(this.pnOk, "pnOk");
			this.pnOk.Controls.Add(this.btnCancel);
			this.pnOk.Controls.Add(this.btnOk);
			this.pnOk.Name = "pnOk";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// BlockInputLinkDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.pnOk);
			this.Controls.Add(this.pnData);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BlockInputLinkDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.pnData.ResumeLayout(false);
			this.pnImos.ResumeLayout(false);
			this.pnImos.PerformLayout();
			this.pnBlock.ResumeLayout(false);
			this.pnBlock.PerformLayout();
			this.pnOk.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Panel pnData;
		private System.Windows.Forms.ComboBox cbBlockInput;
		private System.Windows.Forms.ComboBox cbBlock;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel pnOk;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ComboBox cbImos;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel pnBlock;
		private System.Windows.Forms.Panel pnImos;
	}
}
