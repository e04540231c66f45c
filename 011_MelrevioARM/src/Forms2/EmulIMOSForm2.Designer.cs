using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.ARM.Properties;

namespace Melrevio.ARM.Forms2
{
	partial class EmulIMOSForm2
	{
		private IContainer components;
		private ToolStrip toolStrip;
		private ToolStripButton toolStripButtonEmulFlag;
		private ToolStripButton toolStripButtonReset;
		private CheckedListBox checkedListBox;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel toolStripStatusLabel;
		private ToolStripProgressBar toolStripProgressBar;
		private ToolStripButton toolStripButtonDiscardEmul;
		private ToolStripSeparator toolStripSeparator1;
		private GroupBox groupBoxIMOS;
		private ToolStripButton toolStripButtonAutoStart;
		private Timer timerAutoEmul;
		private ToolStripButton toolStripButtonStopAutoEmul;

		private void InitializeComponent()
		{
			components = new Container();
			var resources = new ComponentResourceManager(typeof(EmulIMOSForm2));
			toolStrip = new ToolStrip();
			toolStripButtonEmulFlag = new ToolStripButton();
			toolStripButtonReset = new ToolStripButton();
			toolStripSeparator1 = new ToolStripSeparator();
			toolStripButtonDiscardEmul = new ToolStripButton();
			toolStripButtonAutoStart = new ToolStripButton();
			toolStripButtonStopAutoEmul = new ToolStripButton();
			checkedListBox = new CheckedListBox();
			statusStrip = new StatusStrip();
			toolStripStatusLabel = new ToolStripStatusLabel();
			toolStripProgressBar = new ToolStripProgressBar();
			groupBoxIMOS = new GroupBox();
			timerAutoEmul = new Timer(components);
			toolStrip.SuspendLayout();
			statusStrip.SuspendLayout();
			groupBoxIMOS.SuspendLayout();
			SuspendLayout();
			// 
			// toolStrip
			// 
			toolStrip.Items.AddRange(new ToolStripItem[]
			{
				toolStripButtonEmulFlag,
				toolStripButtonReset,
				toolStripSeparator1,
				toolStripButtonDiscardEmul,
				toolStripButtonAutoStart,
				toolStripButtonStopAutoEmul
			});
			resources.ApplyResources(toolStrip, "toolStrip");
			toolStrip.Name = "toolStrip";
			// 
			// toolStripButtonEmulFlag
			// 
			toolStripButtonEmulFlag.CheckOnClick = true;
			toolStripButtonEmulFlag.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonEmulFlag.Image = Resources.EmulRunImage;
			resources.ApplyResources(toolStripButtonEmulFlag, "toolStripButtonEmulFlag");
			toolStripButtonEmulFlag.Name = "toolStripButtonEmulFlag";
			toolStripButtonEmulFlag.Click += toolStripButtonEmulFlag_Click;
			// 
			// toolStripButtonReset
			// 
			toolStripButtonReset.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonReset.Image = Resources.ResetImage;
			resources.ApplyResources(toolStripButtonReset, "toolStripButtonReset");
			toolStripButtonReset.Name = "toolStripButtonReset";
			toolStripButtonReset.Click += toolStripButtonReset_Click;
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(toolStripSeparator1, "toolStripSeparator1");
			// 
			// toolStripButtonDiscardEmul
			// 
			toolStripButtonDiscardEmul.DisplayStyle = ToolStripItemDisplayStyle.Image;
			toolStripButtonDiscardEmul.Image = Resources.DiscardEmul;
			resources.ApplyResources(toolStripButtonDiscardEmul, "toolStripButtonDiscardEmul");
			toolStripButtonDiscardEmul.Name = "toolStripButtonDiscardEmul";
			toolStripButtonDiscardEmul.Click += toolStripButtonDiscardEmul_Click;
			// 
			// toolStripButtonAutoStart
			// 
			toolStripButtonAutoStart.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(toolStripButtonAutoStart, "toolStripButtonAutoStart");
			toolStripButtonAutoStart.Image = Resources.StartAutoEmulImage;
			toolStripButtonAutoStart.Name = "toolStripButtonAutoStart";
			toolStripButtonAutoStart.Click += toolStripButtonAutoStart_Click;
			// 
			// toolStripButtonStopAutoEmul
			// 
			toolStripButtonStopAutoEmul.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(toolStripButtonStopAutoEmul, "toolStripButtonStopAutoEmul");
			toolStripButtonStopAutoEmul.Image = Resources.StopAutoEmulImage;
			toolStripButtonStopAutoEmul.Name = "toolStripButtonStopAutoEmul";
			toolStripButtonStopAutoEmul.Click += toolStripButtonStopAutoEmul_Click;
			// 
			// checkedListBox
			// 
			checkedListBox.CheckOnClick = true;
			resources.ApplyResources(checkedListBox, "checkedListBox");
			checkedListBox.FormattingEnabled = true;
			checkedListBox.Name = "checkedListBox";
			checkedListBox.ItemCheck += checkedListBox_ItemCheck;
			// 
			// statusStrip
			// 
			statusStrip.Items.AddRange(new ToolStripItem[]
			{
				toolStripStatusLabel,
				toolStripProgressBar
			});
			resources.ApplyResources(statusStrip, "statusStrip");
			statusStrip.Name = "statusStrip";
			// 
			// toolStripStatusLabel
			// 
			resources.ApplyResources(toolStripStatusLabel, "toolStripStatusLabel");
			toolStripStatusLabel.Name = "toolStripStatusLabel";
			// 
			// toolStripProgressBar
			// 
			resources.ApplyResources(toolStripProgressBar, "toolStripProgressBar");
			toolStripProgressBar.Name = "toolStripProgressBar";
			// 
			// groupBoxIMOS
			// 
			groupBoxIMOS.Controls.Add(checkedListBox);
			resources.ApplyResources(groupBoxIMOS, "groupBoxIMOS");
			groupBoxIMOS.Name = "groupBoxIMOS";
			groupBoxIMOS.TabStop = false;
			// 
			// timerAutoEmul
			// 
			timerAutoEmul.Interval = 1000;
			timerAutoEmul.Tick += timerAutoEmul_Tick;
			// 
			// EmulIMOSForm2
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(groupBoxIMOS);
			Controls.Add(toolStrip);
			Controls.Add(statusStrip);
			Name = "EmulIMOSForm2";
			TabText = Resources.EmulIMOSForm2_InitializeComponent_Эмуляция_входов_матрицы;
			FormClosing += EmulIMOSForm_FormClosing;
			Enter += EmulIMOSForm_Enter;
			Leave += EmulIMOSForm_Leave;
			toolStrip.ResumeLayout(false);
			toolStrip.PerformLayout();
			statusStrip.ResumeLayout(false);
			statusStrip.PerformLayout();
			groupBoxIMOS.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
