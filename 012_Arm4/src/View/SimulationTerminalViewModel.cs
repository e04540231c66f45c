/*
 * Tracks whether the terminal is in simulation mode by reading its SimulationMode block on each
 * full timer tick. The state is mapped to a red or gray brush and image, and change notifications
 * are raised for binding.
 */
using System;
using System.Windows.Media;

namespace Arm4.View
{
    internal class SimulationTerminalViewModel : PageViewModel
    {
        public bool State { get; set; }

        public SolidColorBrush Color { get { return State ? Brushes.Red : Brushes.DimGray; } }
        public string Image { get { return (State ? "/SmartMonitor;component/Images/Red.png" : "/SmartMonitor;component/Images/Gray.png"); } }

        #region [Static Functions]

        /// <summary>
        /// Reads the first two bytes as a UInt16 in machine byte order. Only 1 gives true; 0, any
        /// other value, null or fewer than two bytes give false.
        /// </summary>
        public static bool ReadState(byte[] data)
        {
            if (data == null || data.Length < 2)
                return false;
            switch (BitConverter.ToUInt16(data, 0))
            {
                case 0:
                    return false;
                case 1:
                    return true;
            }
            return false;
        }
        #endregion

        #region [Timer Function]

        public void UpdateTimerFull(T200 t200, bool isConnected)
        {
            var block = t200.MemoryMap?.SimulationMode;
            if (isConnected && block != null && t200.Connection.ReadMemoryIntoBlock(block) && block.Data != null)
            {
                State = ReadState(t200.MemoryMap.SimulationMode.Data);
                OnPropertyChanged("State");
            }
            // Notifications are raised even when disconnected or the read fails, so the view keeps
            // showing the last known State.
            UpdateProperty();
        }

        #endregion

        #region [Public Function]

        public void UpdateProperty()
        {
            OnPropertyChanged("State");
            OnPropertyChanged("Color");
            OnPropertyChanged("Image");
        }

        #endregion
    }
}
