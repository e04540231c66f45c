/*
 * Shows a floating tool window where a slider picks a speed factor. Each scroll updates the label
 * and raises ChangeSpeedHandler. A close request is cancelled and reported through
 * CloseFormHandler instead.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace LogicEditor
{
	public class LogicTimeChanger : Melrevio.Common.BaseForm
	{
		private TrackBar trackBar;

		private Label labelSpeed;

		private IContainer components = null;

		public double Value
		{ 
			// Slider positions 1 to 100 map to 0.01 to 1.0, and 101 to 160 map to 1 to 60. For
			// example, 50 gives 0.5 and 105 gives 5.
			get { return trackBar.Value > 100 ? (trackBar.Value - 100) : (trackBar.Value / 100.0); }
			set { if (value > 1) trackBar.Value = (int)value + 100; else trackBar.Value = (int)(value * 100); }
		}

		public event EventHandler ChangeSpeedHandler;

		public event EventHandler CloseFormHandler;

		public LogicTimeChanger()
		{
			InitializeComponent();
			Value = 1;
		}

		private void trackBar_Scroll(object sender, EventArgs e)
		{
			labelSpeed.Text = String.Format("{0:F2}", Value);
			OnChangeSpeed();
		}

		private void OnChangeSpeed()
		{
			if (ChangeSpeedHandler != null)
				ChangeSpeedHandler(this, EventArgs.Empty);
		}

		private void LogicTimeChanger_FormClosing(object sender, FormClosingEventArgs e)
		{
			EventHandler temp = CloseFormHandler;
			// Cancelling keeps the window alive; what happens on close is left to the subscribers.
			e.Cancel = true;
			if (temp != null)
				temp(this, EventArgs.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LogicTimeChanger));
			trackBar = new TrackBar();
			labelSpeed = new Label();
			((ISupportInitialize)trackBar).BeginInit();
			SuspendLayout();
			// 
			// trackBar
			// 
			resources.ApplyResources(trackBar, "trackBar");
			trackBar.Maximum = 160;
			trackBar.Minimum = 1;
			trackBar.Name = "trackBar";
			trackBar.Value = 100;
			trackBar.Scroll += trackBar_Scroll;
			// 
			// labelSpeed
			// 
			resources.ApplyResources(labelSpeed, "labelSpeed");
			labelSpeed.Name = "labelSpeed";
			// 
			// LogicTimeChanger
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			CloseButton = false;
			CloseButtonVisible = false;
			Controls.Add(labelSpeed);
			Controls.Add(trackBar);
			DockAreas = DockAreas.Float;
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "LogicTimeChanger";
			Opacity = 0.95;
			ShowInTaskbar = false;
			TopMost = true;
			FormClosing += LogicTimeChanger_FormClosing;
			((ISupportInitialize)trackBar).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
