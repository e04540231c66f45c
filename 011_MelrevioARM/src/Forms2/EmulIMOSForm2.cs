/*
 * Lets the user switch emulation of matrix inputs on the current terminal's emulator and toggle
 * individual inputs from a checked list. Setting Term runs InitializeConfig, which fills the list
 * from the config's matrix without its first four entries, subscribes to emulator results and
 * initialises the emulator. The emulation button starts or stops the emulator, and the outcome
 * arrives in Emulator_EmulatorCommandHandler, which sets EmulationFlag. The setter of
 * EmulationFlag then syncs the terminal, the buttons and the list. Auto mode steps through the
 * list on a one-second timer, holding each input on for one tick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using EmulationType = Melrevio.ARMLib.Terminals.TerminalE3.EmulationType;
using EmulBufferType = Arm4.View.EmulBufferType;

namespace Melrevio.ARM.Forms2
{
	public partial class EmulIMOSForm2 : BaseForm, ITerminalSupport, IToolStripMenuSupport, IFontSupport
	{
		public event FormToolStateChangeEventHandler FormToolStateChangeHandler;
		public event EventHandler EmulFlagChangeHandler;

		/// <summary>
		/// Set by Destroy when it has to stop a running emulation first, so that the later Stop
		/// result completes destruction by setting Destroyed.
		/// </summary>
		private bool _mClosing;
		/// <summary>
		/// List position driven by the auto timer; it is reset to 0 on both auto start and auto
		/// stop.
		/// </summary>
		private int _mCurrentIMOSIndex;
		private Terminal _Term;
		private bool m_EmulationFlag;
		private Font m_UserFont;

		public bool EmulationFlag
		{
			get { return m_EmulationFlag; }
			set
			{
				// The terminal is updated only when one is attached, but the list and button
				// states below change regardless.
				m_EmulationFlag = value;
				if (_Term != null)
				{
					_Term.Emulation = value;
					toolStripButtonDiscardEmul.Enabled = m_EmulationFlag;
				}
				OnEmulFlagChange(EventArgs.Empty);
				if (m_EmulationFlag)
				{
					toolStripButtonAutoStart.Enabled = true;
				}
				else
				{
					// Turning emulation off also ends a running auto pass, which shows the
					// auto-stop message.
					if (toolStripButtonStopAutoEmul.Enabled)
					{
						toolStripButtonStopAutoEmul_Click(toolStripButtonStopAutoEmul, EventArgs.Empty);
					}
					toolStripButtonAutoStart.Enabled = false;
					// Unchecking raises ItemCheck, which writes cleared bits only while the
					// emulation button is still checked.
					for (var i = 0; i < checkedListBox.Items.Count; i++)
					{
						checkedListBox.SetItemChecked(i, false);
					}
				}
				checkedListBox.Enabled = m_EmulationFlag;
				toolStripButtonReset.Enabled = m_EmulationFlag;
				toolStripButtonEmulFlag.Enabled = true;
			}
		}

		public ToolStripItemCollection ToolStripItems
		{
			get { return toolStrip.Items; }
		}

		public ToolStripItem[] FormToolStripItems
		{
			// This form contributes no extra items to a shared tool strip.
			get { return new ToolStripItem[] {}; }
		}

		public Font UserFont
		{
			get { return m_UserFont; }
			set
			{
				m_UserFont = value;
				Font = value;
			}
		}

		public string FormSettingsFileName
		{
			get { return m_FormSettingsFileName; }
			set { m_FormSettingsFileName = value; }
		}

		public Terminal Term
		{
			get { return _Term; }
			set
			{
				// Reinitialises only when a different, non-null terminal is assigned.
				if (_Term != value)
				{
					_Term = value;
					if (_Term != null)
					{
						InitializeConfig(_Term, _Term.Config as CzgConfig2);
					}
				}
			}
		}

		public ToolStrip FormToolStrip
		{
			get { return toolStrip; }
		}

		#region Данные

		private string m_FormSettingsFileName = string.Empty;

		#endregion

		#region Конструкторы

		public EmulIMOSForm2()
		{
			InitializeComponent();
		}

		#endregion

		#region Обработчики событий

		private void OnEmulFlagChange(EventArgs e)
		{
			var handler = EmulFlagChangeHandler;
			if (handler != null) handler(this, e);
		}

		public void OnFormToolStateChange(FormToolStateChangeEventArgs e)
		{
			var handler = FormToolStateChangeHandler;
			if (handler != null) handler(this, e);
		}

		private void EmulIMOSForm_Leave(object sender, EventArgs e)
		{
			OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Inactive));
		}

		private void EmulIMOSForm_Enter(object sender, EventArgs e)
		{
			OnFormToolStateChange(new FormToolStateChangeEventArgs(FormID, FormToolState.Active));
		}

		private void toolStripButtonEmulFlag_Click(object sender, EventArgs e)
		{
			// CheckOnClick has already flipped the button, so Checked means the requested state.
			// Outside Run mode, or while the ADC form is open, the emulator is left alone, and the
			// button stays flipped until a Stop or Success result resets it.
			if (Term.WorkMode == TerminalWorkMode.Run)
			{
				if (BaseTerminal.FormADCOpened)
				{
					Common.Common.ShowInfo(Resources.ADCServicesFormOpened);
					return;
				}

				if (toolStripButtonEmulFlag.Checked)
				{
					Term.Emulator.Start(EmulationType.Preserve);
				}
				else
				{
					Term.Emulator.Stop();
				}
			}
		}

		private void checkedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (toolStripButtonEmulFlag.Checked)
			{
				// The offset of 4 matches the four matrix entries InitializeConfig drops. Item 0,
				// labelled I5, writes bit 4.
				Term.Emulator.WriteBit(EmulBufferType.Imos, e.Index + 4, e.NewValue == CheckState.Checked, true);
			}
		}

		private void toolStripButtonReset_Click(object sender, EventArgs e)
		{
			for (var i = 0; i < checkedListBox.Items.Count; i++)
			{
				// Every bit is cleared, and the final argument is true only for the last write.
				Term.Emulator.WriteBit(EmulBufferType.Imos, i + 4, false, i == checkedListBox.Items.Count - 1);
			}
			for (var i = 0; i < checkedListBox.Items.Count; i++)
			{
				checkedListBox.SetItemChecked(i, false);
			}
		}

		private void EmulIMOSForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Emulation is stopped only when both the flag and the button show it running. The
			// handler is detached on every close.
			if (EmulationFlag && toolStripButtonEmulFlag.Checked)
			{
				Term.Emulator.Stop();
				EmulationFlag = false;
			}
			Term.Emulator.EmulatorCommandHandler -= Emulator_EmulatorCommandHandler;
		}

		#endregion

		#region ITerminalSupport Members

		void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
		{
			if (EmulationFlag)
			{
				// The emulator is stopped before the list is rebuilt for the new config.
				Term.Emulator.Stop();
			}
			InitializeConfig(terminal, newconfig as CzgConfig2);
		}

		#endregion

        #region Методы

		public override void Destroy()
		{
			// The first call with emulation running stops it and defers Destroyed until the Stop
			// result. Any later call, or a call with no emulation running, sets Destroyed at once.
			if (EmulationFlag && toolStripButtonEmulFlag.Checked && !_mClosing)
			{
				Term.Emulator.Stop();
				_mClosing = true;
			}
			else
			{
				Destroyed = true;
			}
		}

		private void toolStripButtonDiscardEmul_Click(object sender, EventArgs e)
		{
			Term.Emulator.Stop();
		}

		private void InitializeConfig(Terminal terminal, CzgConfig2 config)
		{
			if (config != null)
			{
				checkedListBox.Items.Clear();
				var i = 0;
				// Labels are numbered from 1. A matrix of 6 entries gives I1 to I6, and removing
				// the first four leaves I5 and I6. With 4 or fewer entries the list ends up empty.
				foreach (var c in config.Matrix)
				{
					checkedListBox.Items.Add("(I" + (i + 1) + ")" + c.Imos.Name);
					i++;
				}
				if (checkedListBox.Items.Count <= 4)
				{
					checkedListBox.Items.Clear();
				}
				else
				{
					for (var n = 0; n < 4; n++)
					{
						checkedListBox.Items.RemoveAt(0);
					}
				}
			}
			if (terminal != null)
			{
				toolStrip.Enabled = terminal.WriteEnabled;
				toolStripButtonDiscardEmul.Enabled = terminal.WriteEnabled;
				toolStripButtonEmulFlag.Enabled = terminal.WriteEnabled;
				toolStripButtonReset.Enabled = terminal.WriteEnabled;
			}
			// Removing before adding keeps a single subscription when the config is applied
			// repeatedly. Note that Term is used here, not the terminal parameter.
			Term.Emulator.EmulatorCommandHandler -= Emulator_EmulatorCommandHandler;
			Term.Emulator.EmulatorCommandHandler += Emulator_EmulatorCommandHandler;
			Term.Emulator.Init();
		}

		private void Emulator_EmulatorCommandHandler(object sender, EmulatorResult result)
		{
			switch (result)
			{
				case EmulatorResult.Success:
				{
					toolStripButtonEmulFlag.Image = Resources.StopEmulImage;
					EmulationFlag = true;
					toolStripButtonEmulFlag.Checked = EmulationFlag;
					break;
				}
				case EmulatorResult.NoResponse:
				// Both results show the message, mark emulation as on and lock the emulation
				// button until a Stop result enables it again.
				case EmulatorResult.HardwareNotSupported:
				{
					Common.Common.ShowInfo(Common.Properties.Resources.Melrevio_ARM_EmulationAlreadyRunning);
					EmulationFlag = true;
					toolStripButtonEmulFlag.Enabled = false;
					break;
				}
				case EmulatorResult.HardwareError:
				{
					EmulationFlag = false;
					break;
				}
				case EmulatorResult.Stop:
				{
					toolStripButtonEmulFlag.Image = Resources.EmulRunImage;
					EmulationFlag = false;
					toolStripButtonEmulFlag.Checked = EmulationFlag;
					toolStripButtonEmulFlag.Enabled = true;
					// Completes a destruction that Destroy deferred.
					if (_mClosing)
					{
						Destroyed = true;
					}
					break;
				}
			}
		}

		private void toolStripButtonAutoStart_Click(object sender, EventArgs e)
		{
			for (var i = 0; i < checkedListBox.Items.Count; i++)
			{
				checkedListBox.SetItemChecked(i, false);
			}
			timerAutoEmul.Enabled = true;
			_mCurrentIMOSIndex = 0;
			toolStripButtonStopAutoEmul.Enabled = true;
			toolStripButtonAutoStart.Enabled = false;
		}

		private void timerAutoEmul_Tick(object sender, EventArgs e)
		{
			// Each item takes two ticks: the first checks it and the next unchecks it and
			// advances. With 2 items, tick 1 checks item 0, tick 2 clears it, tick 3 checks item
			// 1, and tick 4 clears it and stops. With an empty list the timer keeps running and
			// does nothing.
			if (_mCurrentIMOSIndex < checkedListBox.Items.Count)
			{
				if (checkedListBox.GetItemChecked(_mCurrentIMOSIndex))
				{
					checkedListBox.SetItemChecked(_mCurrentIMOSIndex, false);
					_mCurrentIMOSIndex++;
					if (_mCurrentIMOSIndex >= checkedListBox.Items.Count)
					{
						toolStripButtonStopAutoEmul_Click(toolStripButtonStopAutoEmul, EventArgs.Empty);
					}
					else
					{
						// Scrolls so the next input is visible.
						checkedListBox.TopIndex = _mCurrentIMOSIndex;
					}
				}
				else
				{
					checkedListBox.SetItemChecked(_mCurrentIMOSIndex, true);
				}
			}
		}

		private void toolStripButtonStopAutoEmul_Click(object sender, EventArgs e)
		{
			timerAutoEmul.Enabled = false;
			_mCurrentIMOSIndex = 0;
			toolStripButtonStopAutoEmul.Enabled = false;
			toolStripButtonAutoStart.Enabled = true;
			// The message appears on every stop, including the end of a full pass and a stop
			// caused by turning emulation off.
			Common.Common.ShowInfo(Common.Properties.Resources.Melrevio_ARM_AutoEmulStopped);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
