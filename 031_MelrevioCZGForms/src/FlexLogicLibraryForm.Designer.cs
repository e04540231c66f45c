namespace Melrevio.CZGForms
{
    partial class FlexLogicLibraryForm
    {
        /// <summary>
        /// Требуется переменная конструктора.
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
			this.panelFlexElements = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panelFlexElements
			// 
			this.panelFlexElements.AutoScroll = true;
			this.panelFlexElements.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelFlexElements.Location = new System.Drawing.Point(0, 0);
			this.panelFlexElements.Name = "panelFlexElements";
			this.panelFlexElements.Size = new System.Drawing.Size(272, 262);
			this.panelFlexElements.TabIndex = 0;
			this.panelFlexElements.Paint += new System.Windows.Forms.PaintEventHandler(this.FlexLogicLibraryForm_Paint);
			this.panelFlexElements.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FlexLogicLibraryForm_MouseDown);
			// 
			// FlexLogicLibraryForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.Controls.Add(this.panelFlexElements);
			this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.MinimumSize = new System.Drawing.Size(300, 175);
			this.Name = "FlexLogicLibraryForm";
			this.Text = "FlexLogicLibraryForm";
			this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panelFlexElements;
    }
}
