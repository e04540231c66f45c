/*
 * Writes captions and live terminal readings into named nodes of a Telerik tree view. The four
 * section headings are localized first and are set even without a terminal; a null terminal ends
 * the method right after them. The remaining nodes get text built from terminal.States and the
 * terminal settings: clock, object and line name, work modes, cycle countdown, date and five
 * measurements. Each node is found by name on every call and its result is used without a null
 * check, so the tree is expected to hold nodes under all of these names.
 */
using System.Linq;
using HFTransceiverClasses;
using HFTUIClasses.Properties;
using Telerik.WinControls.UI;

namespace HFTUIClasses.Classes
{
    public static class StatePanelUpdater
    {
        public static void UpdateTree(RadTreeView tree, HFTTerminal terminal)
        {
            if (tree == null)
                return;
            RadTreeNode node = tree.GetNodeByName("rootWorkMode");
            node.Text = Resources.HTFMonitor_Tree_HFTWorkMode;

            node = tree.GetNodeByName("acRootWorkMode");
            node.Text = Resources.HTFMonitor_Tree_HFTACWorkMode;

            node = tree.GetNodeByName("rootCurrentMeasures");
            node.Text = Resources.HTFMonitor_Tree_HFTCurrentMeasures;

            node = tree.GetNodeByName("rootCurrentDateTime");
            node.Text = Resources.HTFMonitor_Tree_HFTCurrentDateTime;

            // Stopping here leaves only the headings updated, so the tree still gets localized
            // section titles when no terminal is attached.
            if (terminal == null)
                return;

            node = tree.GetNodeByName("time");
            node.Text = string.Format(Resources.HTFMonitor_TreeTime, terminal.States.Hour.ToString("00"),
                terminal.States.Minute.ToString("00"), terminal.States.Second.ToString("00"));

            node = tree.GetNodeByName("root");
            node.Text = terminal.DataModel.Settings.HftInfo.ObjectName + " - " +
                        terminal.DataModel.Settings.HftInfo.LineName;

            // An unnamed work mode falls back to an empty string, so the text then starts with a
            // comma, as in ", " followed by the state name.
            var workMode = string.Empty;
            if (StateEnums.WorkModeTypeNames.ContainsKey(terminal.States.WorkMode))
                workMode = StateEnums.WorkModeTypeNames[terminal.States.WorkMode];
            var state = StateEnums.StateTypesNames[terminal.States.State];
            node = tree.GetNodeByName("workMode");
            node.Text = string.Format("{0}, {1}", workMode, state);

            // The data source is chosen by the first key containing the remote device; if none
            // matches, the default pair has a null Value and the mode text is left null.
            var currentModeValue = ControlEnums.ACWorkModeStateDatasources.FirstOrDefault(x =>
                x.Key.Contains(terminal.DataModel.Settings.HftParameters.RemoteDevice));
            // If the chosen source has no entry for ACWorkMode, FirstOrDefault yields a default
            // pair whose Value is null, and the node text becomes null too.
            var acMode =
                currentModeValue.Value?.FirstOrDefault(x => x.Key == terminal.States.ACWorkMode).Value;
            node = tree.GetNodeByName("acWorkMode");
            node.Text = acMode;

            node = tree.GetNodeByName("timeBeforeCicle");
            // The countdown is split into hours, minutes and seconds; with whole seconds, 3725
            // gives 3725/3600 = 1, (3725%3600)/60 = 2 and 3725%60 = 5, shown as 01, 02, 05. Hours
            // do not wrap at 24.
            var time = terminal.States.TimeBeforeNextACCicle;
            var hourse = (time/3600).ToString("00");
            var minutes = ((time%3600)/60).ToString("00");
            var seconds = (time%60).ToString("00");
            node.Text = string.Format(Resources.HTFMonitor_TimeBeforeCocle, hourse, minutes, seconds);

            node = tree.GetNodeByName("date");
            // The stored year is counted from 2000 and printed with four digits.
            node.Text = string.Format(Resources.HTFMonitor_Date, terminal.States.Day.ToString("00"),
                terminal.States.Month.ToString("00"), (terminal.States.Year + 2000).ToString("0000"));

            node = tree.GetNodeByName("meas1");
            // Caption and unit resources are joined into one format string before the value is
            // inserted. Voltage is kept in tenths, so 2305 is shown as 230.5.
            node.Text = string.Format(Resources.StatePanelMeas1 + Resources.HFTMonitor_Volt,
                (terminal.States.CorrectedVoltageInLine/10d).ToString("#0.0"));

            node = tree.GetNodeByName("meas2");
            node.Text = string.Format(Resources.StatePanelMeas2 + Resources.HFTMonitor_mA,
                terminal.States.CorrectedCurrentInLine);

            node = tree.GetNodeByName("meas3");
            node.Text = string.Format(Resources.StatePanelMeas3 + Resources.HFTMonitor_dB,
                terminal.States.Pz_AttenuatorLevel);

            node = tree.GetNodeByName("meas4");
            node.Text = string.Format(Resources.StatePanelMeas4 + Resources.HFTMonitor_dB,
                terminal.States.Pk1_AttenuatorLevel);

            node = tree.GetNodeByName("meas5");
            node.Text = string.Format(Resources.StatePanelMeas5 + Resources.HFTMonitor_dB,
                terminal.States.Pk2_AttenuatorLevel);
        }
    }
}
