namespace Melrevio.Gate.Forms
{
    partial class CheckConnectionLinkForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckConnectionLinkForm));
            this.testCountLabel = new System.Windows.Forms.Label();
            this.testStartButton = new System.Windows.Forms.Button();
            this.testCountNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.timeWaitingLabel = new System.Windows.Forms.Label();
            this.timePauseLabel = new System.Windows.Forms.Label();
            this.timeOutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.timePauseNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.testBreakButton = new System.Windows.Forms.Button();
            this.dataGridViewProcessTest = new System.Windows.Forms.DataGridView();
            this.Parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.testCountNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeOutNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timePauseNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProcessTest)).BeginInit();
            this.SuspendLayout();
            // 
            // testCountLabel
            // 
            resources.ApplyResources(this.testCountLabel, "testCountLabel");
            this.testCountLabel.Name = "testCountLabel";
            // 
            // testStartButton
            // 
            resources.ApplyResources(this.testStartButton, "testStartButton");
            this.testStartButton.Name = "testStartButton";
            this.testStartButton.UseVisualStyleBackColor = true;
            this.testStartButton.Click += new System.EventHandler(this.testStartButton_Click);
            // 
            // testCountNumericUpDown
            // 
            resources.ApplyResources(this.testCountNumericUpDown, "testCountNumericUpDown");
            this.testCountNumericUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.testCountNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.testCountNumericUpDown.Name = "testCountNumericUpDown";
            this.testCountNumericUpDown.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.testCountNumericUpDown.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // timeWaitingLabel
            // 
            resources.ApplyResources(this.timeWaitingLabel, "timeWaitingLabel");
            this.timeWaitingLabel.Name = "timeWaitingLabel";
            // 
            // timePauseLabel
            // 
            resources.ApplyResources(this.timePauseLabel, "timePauseLabel");
            this.timePauseLabel.Name = "timePauseLabel";
            // 
            // timeOutNumericUpDown
            // 
            resources.ApplyResources(this.timeOutNumericUpDown, "timeOutNumericUpDown");
            this.timeOutNumericUpDown.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.timeOutNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.timeOutNumericUpDown.Name = "timeOutNumericUpDown";
            this.timeOutNumericUpDown.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.timeOutNumericUpDown.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // timePauseNumericUpDown
            // 
            resources.ApplyResources(this.timePauseNumericUpDown, "timePauseNumericUpDown");
            this.timePauseNumericUpDown.Maximum = new decimal(new int[] {
            3000,
            0,
            0,
            0});
            this.timePauseNumericUpDown.Name = "timePauseNumericUpDown";
            this.timePauseNumericUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.timePauseNumericUpDown.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // testBreakButton
            // 
            resources.ApplyResources(this.testBreakButton, "testBreakButton");
            this.testBreakButton.Name = "testBreakButton";
            this.testBreakButton.UseVisualStyleBackColor = true;
            this.testBreakButton.Click += new System.EventHandler(this.testBreakButton_Click);
            // 
            // dataGridViewProcessTest
            // 
            this.dataGridViewProcessTest.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewProcessTest.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Parameter,
            this.Value});
            resources.ApplyResources(this.dataGridViewProcessTest, "dataGridViewProcessTest");
            this.dataGridViewProcessTest.Name = "dataGridViewProcessTest";
            this.dataGridViewProcessTest.RowHeadersVisible = false;
            // 
            // Parameter
            // 
            this.Parameter.Frozen = true;
            resources.ApplyResources(this.Parameter, "Parameter");
            this.Parameter.Name = "Parameter";
            this.Parameter.ReadOnly = true;
            this.Parameter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Value
            // 
            this.Value.Frozen = true;
            resources.ApplyResources(this.Value, "Value");
            this.Value.Name = "Value";
            this.Value.ReadOnly = true;
            this.Value.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // CheckConnectionLinkForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewProcessTest);
            this.Controls.Add(this.testBreakButton);
            this.Controls.Add(this.timePauseNumericUpDown);
            this.Controls.Add(this.timeOutNumericUpDown);
            this.Controls.Add(this.timePauseLabel);
            this.Controls.Add(this.timeWaitingLabel);
            this.Controls.Add(this.testCountNumericUpDown);
            this.Controls.Add(this.testStartButton);
            this.Controls.Add(this.testCountLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckConnectionLinkForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CheckConnectionLinkForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.testCountNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeOutNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timePauseNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewProcessTest)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label testCountLabel;
        private System.Windows.Forms.Button testStartButton;
        private System.Windows.Forms.NumericUpDown testCountNumericUpDown;
        private System.Windows.Forms.Label timeWaitingLabel;
        private System.Windows.Forms.Label timePauseLabel;
        private System.Windows.Forms.NumericUpDown timeOutNumericUpDown;
        private System.Windows.Forms.NumericUpDown timePauseNumericUpDown;
        private System.Windows.Forms.Button testBreakButton;
        private System.Windows.Forms.DataGridView dataGridViewProcessTest;
        private System.Windows.Forms.DataGridViewTextBoxColumn Parameter;
        private System.Windows.Forms.DataGridViewTextBoxColumn Value;
    }
}
