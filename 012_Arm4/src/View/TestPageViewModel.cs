/*
 * Base for pages that need terminal test mode. It provides the texts for the test-mode toggle and
 * alerts, and CheckTestMode gates page actions. CheckTestMode warns and returns false when the
 * terminal is in none of the allowed modes and test mode is off. It shows an error and returns
 * false when the test service function is required but not enabled.
 */
using System.Linq;
using System.Collections.Generic;
using Arm4.Model;
using Syrotec.AltFXtension;
using System;
using Melrevio.CZGLib.CZG2;
using System.Globalization;

namespace Arm4.View
{
	internal abstract class TestPageViewModel : PageViewModel
	{
		public virtual bool TestMode { get; set; }

		public virtual string TestModeMsg => Cfg.Properties.Resources.TestModeSpace + (TestMode ? Cfg.Properties.Resources.ModeIsOn : Cfg.Properties.Resources.ModeIsOff);

		public virtual string TestModeBtn => TestMode ? Cfg.Properties.Resources.Disable : Cfg.Properties.Resources.Enable;

		/// <summary>
		/// True whenever extended service functions are unsupported; otherwise follows
		/// WriteControlTestEnabled.
		/// </summary>
		public virtual bool CanEnabledTestMode => !MainViewModel.T200Static.Config.ExtendedServiceFunctionSupported() || MainViewModel.T200Static.WriteControlTestEnabled;

		public bool IsVers7111 { get; set; }

		/// <summary>
		/// True only when IsVers7111 is set and test mode is off.
		/// </summary>
		public bool IsVers7111AndTestMode => IsVers7111 && !TestMode;

		public virtual string AlertMsg => string.Format(CultureInfo.CurrentCulture, IsVers7111AndTestMode ? Cfg.Properties.Resources.TerminalModeRequired_ : Cfg.Properties.Resources.ExcellentTerminalModeRequired,
			 string.Join(Cfg.Properties.Resources.TestPageViewModel__or_, new List<TerminalModes>() { TerminalModes.Test, TerminalModes.TestBlock }.Select(x => string.Format(@"""{0}""", MainViewModel.T200Static.Modes[(int)x].Name.Trim()))));

		public bool CheckTestMode()
		{
			return CheckTestMode(TerminalModes.Test, TerminalModes.TestBlock);
		}

		/// <summary>
		/// Passes everything when Cfg11And8003 is false. Null modes accepts only TestBlock. Test
		/// mode being on bypasses the mode check but not the service-function check. The warning
		/// names Test and TestBlock whatever modes were passed.
		/// </summary>
		public bool CheckTestMode(params TerminalModes[] modes)
		{
			if (!MainViewModel.T200Static.Cfg11And8003)
				return true;

			// Takes the first mode whose State is set; if none is set the value is null and the
			// mode check fails.
			var currTerminalMode = StartTerminalModeViewModel.Modes.FirstOrDefault(mod => mod.State)?.Mode;
			var correctMode = modes != null ? currTerminalMode.HasValue && currTerminalMode.Value.In(modes) : currTerminalMode == TerminalModes.TestBlock;
			bool alertNotInMode = !TestMode && !correctMode;
			if (alertNotInMode)
			{
				Message.Warning(modes != null ? string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.TerminalModeRequired, string.Join(Cfg.Properties.Resources.TestPageViewModel__or_, new List<TerminalModes>() { TerminalModes.Test, TerminalModes.TestBlock }.Select(x => string.Format(@"""{0}""", MainViewModel.T200Static.Modes[(int)x].Name.Trim())))) : Cfg.Properties.Resources.TestBlockModeRequired);
				return false;
			}

			if (!CanEnabledTestMode)
			{
				Message.Error(Cfg.Properties.Resources.MustBeEnableTestServiceFunction);
				return false;
			}

			return true;
		}
	}
}
