/*
 * Subclass of AnalogInputTerminalsView that creates an empty component container and then shows
 * the base view's analog input phase column.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Melrevio.CZGForms
{
    public class AnalogInputTerminalsView2 : AnalogInputTerminalsView
    {
        public AnalogInputTerminalsView2()
        {
            InitializeComponent();
            ShowAnalogInputPhaseColumn();
        }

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
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Text = "AnalogInputTerminalsView2";
		}

		private System.ComponentModel.IContainer components = null;
    }
}
