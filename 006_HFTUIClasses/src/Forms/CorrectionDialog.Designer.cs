namespace HFTUIClasses.Forms
{
	partial class CorrectionDialog
	{
		/// <summary>
		/// Контейнер компонентов формы
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Освобождение ресурсов формы
		/// </summary>
		/// <param name="disposing">Освобождать управляемые ресурсы</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Создание и размещение элементов управления формы
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CorrectionDialog));
			this.btnApply = new Telerik.WinControls.UI.RadButton();
			this.btnCancel = new Telerik.WinControls.UI.RadButton();
			this.lblText = new Telerik.WinControls.UI.RadLabel();
			this.udValue = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.btnApply)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblText)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// btnApply
			// 
			resources.ApplyResources(this.btnApply, "btnApply");
			this.btnApply.Name = "btnApply";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// lblText
			// 
			resources.ApplyResources(this.lblText, "lblText");
			this.lblText.Name = "lblText";
			// 
			// udValue
			// 
			resources.ApplyResources(this.udValue, "udValue");
			this.udValue.Name = "udValue";
			// 
			// CorrectionDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.udValue);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnApply);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CorrectionDialog";
			this.RootElement.ApplyShapeToControl = true;
			((System.ComponentModel.ISupportInitialize)(this.btnApply)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblText)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private Telerik.WinControls.UI.RadButton btnApply;
		private Telerik.WinControls.UI.RadButton btnCancel;
		private Telerik.WinControls.UI.RadLabel lblText;
		private System.Windows.Forms.NumericUpDown udValue;
	}
}
