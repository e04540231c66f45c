/*
 * Shows which terminal mode is active. Init fills the static Modes list from the terminal's mode
 * commands. Each full timer tick walks the configured terminal-info bits, reading each from the
 * DSP-states or PSW block. It records the local-control bit and marks the first set bit whose name
 * matches a TerminalModes member. UpdateProperty then raises notifications and copies item states
 * back to the static terminal's Modes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

using Syrotec.AltFXtension;

using Melrevio.CZGLib.LZG2;

namespace Arm4.View
{
    internal class StartTerminalModeViewModel : PageViewModel
    {
        public static bool LocalControl { get; set; }
        /// <summary>
        /// Modes is static, so every instance shares it, and Init on any one instance clears it for
        /// all.
        /// </summary>
        public static List<TerminalModeItem> Modes { get; set; } = new List<TerminalModeItem>();
        public TerminalModes Mode { get; set; }
        public string CurrentMode { get { return Mode.ToString(); } }

        public void Init(T200 t200)
        {
            Modes.Clear();
            if (t200 != null)
                t200.Modes.Each(command => Modes.Add(new TerminalModeItem(command.Name.Trim())));
            OnPropertyChanged("Modes");
        }

        public void UpdateTimerFull(T200 t200, bool isConnected)
        {
            if (isConnected)
            {
                var t = t200.Config.LZGConfig.TerminalInfoBitsList;
                var b = t200.MemoryMap.DspStates;
                var names = Enum.GetNames(typeof(ActiveSignals));
                // If the bit list, DSP-state data, signal names or mode items are empty, the
                // method returns with nothing changed and no notifications.
                if (!t.Any() || b?.Data == null || !names.Any() || !Modes.Any())
                    return;
                Modes.Each(mode => mode.State = false);
                var modes = Enum.GetNames(typeof(TerminalModes));
                foreach (var i in Enumerable.Range(0, names.Length - 1))
                {
                    // TypeOfBuffer picks the source block for each bit: true reads DspStates,
                    // false reads PSW.
                    b = t[i].TypeOfBuffer ? t200.MemoryMap.DspStates : t200.MemoryMap.PSW;
                    // NumberOfSignal is 1-based. A value of 0 gives n = -1, which reads as false
                    // without touching the block.
                    var n = t[i].NumberOfSignal - 1;
                    var value = n >= 0 && b.GetBitValue(n);
                    if (names[i] == ActiveSignals.LocalControl.ToString())
                        LocalControl = value;
                    else if (value && modes.Contains(names[i]))
                    {
                        // The mode's position in the TerminalModes name list is both the Mode
                        // value and the index into Modes. For example, the third name gives index
                        // 2 and marks Modes[2].
                        var index = modes.ToList().IndexOf(names[i]);
                        Mode = (TerminalModes)index;
                        if (index >= 0 && Modes.Count > index)
                        {
                            Modes[index].State = true;
                            Modes[index].Mode = Mode;
                        }
                        // Only the first active mode is taken; bits after it, including a later
                        // local-control bit, are not read on this tick.
                        break;
                    }
                }
                UpdateProperty();
            }
            else Clear();
        }

        public void Clear()
        {
            Modes.Each(mode => mode.State = false);
            UpdateProperty();
        }

        public void UpdateProperty()
        {
            OnPropertyChanged("Mode");
            OnPropertyChanged("Modes");
            Modes.Each(m => m.Update());
            // Copies states by position into the static terminal's mode list, which needs Modes to
            // hold at least as many items.
            for (var i = 0; i < MainViewModel.T200Static.Modes.Count; i++)
                MainViewModel.T200Static.Modes[i].State = Modes[i].State;
        }
    }

    /// <summary>
    /// One bindable mode entry. Color is lime green when active with Mode Switch_off, red when
    /// active with any other mode, and dim gray when inactive.
    /// </summary>
    public class TerminalModeItem : Telerik.Windows.Controls.ViewModelBase
    {
        public string Name { get; }
        public bool State { get; set; }
        public SolidColorBrush Color { get { return State ? (Mode == TerminalModes.Switch_off ? Brushes.LimeGreen : Brushes.Red) : Brushes.DimGray; } }
        public TerminalModes Mode { get; set; }

        public TerminalModeItem(string name)
        {
            Name = name;
            State = false;
        }

        public void Update()
        {
            OnPropertyChanged("Name");
            OnPropertyChanged("State");
            OnPropertyChanged("Color");
        }
    }
}
