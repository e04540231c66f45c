/*
 * Fills the read-only boxes built in InitializeComponent with a transceiver terminal's current
 * state. The terminal constructor stores the terminal and its States object, and UpdateView reads
 * that object under a lock to refresh the display. Each flag group becomes one line per set flag,
 * the countdown is shown as hh:mm:ss, and voltage is scaled from tenths. UpdateView relies on
 * states and Terminal, which only the terminal constructor sets.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using HFTransceiverClasses;
using HFTUIClasses.Classes;
using SettingsEnums = HFTransceiverClasses.SettingsEnums;
using ControlEnums = HFTransceiverClasses.ControlEnums;
using StateEnums = HFTransceiverClasses.StateEnums;

namespace HFTUIClasses.Controls
{
    public partial class TermStateCtrl : UserControl, ITerminal, IUpdatable
    {
        private HFTStates states;
        private object lockObj = new object();

        public HFTTerminal Terminal { get; }

        public static string Title
        {
            get { return Properties.Resources.HTFMonitor_CurrentState; }
        }

        public TermStateCtrl()
        {
            InitializeComponent();
        }

        public TermStateCtrl(HFTTerminal terminal)
            : this()
        {
            Terminal = terminal;
            states = terminal.States;
        }

        public void UpdateView()
        {
            lock (lockObj)
            {
                Enabled = false;
                tbWorkMode.Text = StateEnums.WorkModeTypeNames[states.WorkMode];
                tbState.Text = StateEnums.StateTypesNames[states.State];
                StateEnums.SystemAlarmFlagTypes saf = states.SystemAlarmFlags;
                tbSystemError.Text = string.Empty;
                StateEnums.SystemAlarmFlagTypesNames.ToList().ForEach(x =>
                {
                    // A name is added only when all bits of its key are set. For example, flags
                    // 0b0101 match a key of 0b0100. A zero key would always match.
                    if ((saf & x.Key) == x.Key)
                        tbSystemError.Text += x.Value + Environment.NewLine;
                });

                StateEnums.WarningFlagTypes wf = states.WarningFlags;
                tbWarnings.Text = string.Empty;
                StateEnums.WarningFlagTypesNames.ToList().ForEach(x =>
                {
                    if ((wf & x.Key) == x.Key)
                        tbWarnings.Text += x.Value + Environment.NewLine;
                });

                StateEnums.BlocksAlarmFlagTypes baf = states.BlocksAlarmFlags;
                tbBlockErrors.Text = string.Empty;
                StateEnums.BlocksAlarmFlagTypesNames.ToList().ForEach(x =>
                {
                    if ((baf & x.Key) == x.Key)
                        tbBlockErrors.Text += x.Value + Environment.NewLine;
                });

                // Finds the first data source whose key collection contains the configured remote
                // device, then looks up the name for the current AC mode. If either lookup finds
                // nothing, acMode is null.
                string acMode = ControlEnums.ACWorkModeStateDatasources.FirstOrDefault(x => x.Key.Contains(Terminal.DataModel.
                    Settings.HftParameters.RemoteDevice)).Value?.FirstOrDefault(x => x.Key == states.ACWorkMode).Value;
                tbACMode.Text = acMode;

                // For example, 3725 seconds gives 01:02:05. The UInt16 maximum of 65535 gives
                // 18:12:15, so the hours never need more than two digits.
                UInt16 seconds = states.TimeBeforeNextACCicle;
                string hh = (seconds / 3600).ToString("00");
                string mm = (seconds % 3600 / 60).ToString("00");
                string ss = (seconds % 60).ToString("00");
                tbTimeBeforeCicle.Text = String.Format("{0}:{1}:{2}", hh, mm, ss);

                // The value is held in tenths, so 2305 displays as "230.5".
                tbLineVoltage.Text = (states.CorrectedVoltageInLine / 10.0).ToString("#0.0");
                tbCurrentLine.Text = states.CorrectedCurrentInLine.ToString();
                tbPzLevel.Text = states.Pz_AttenuatorLevel.ToString();
                tbPk1Level.Text = states.Pk1_AttenuatorLevel.ToString();
                tbPk2Level.Text = states.Pk2_AttenuatorLevel.ToString();
            }
        }

        public new void Dispose()
        {
            base.Dispose();
        }

    }
}
