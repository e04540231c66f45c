using System;
using System.Linq;
using System.Threading;

namespace Melrevio.Gate.DeviceConnection.PhysicalPort.USB
{
    /// <summary>
    /// Watches that a USB device (by its display name) stays plugged in; raises DisconnectDevice
    /// once when it is no longer in the list of USB devices.
    /// </summary>
    internal class USBWatcher : IDisposable
    {
        private const int CheckPeriod = 2000;
        private readonly string _displayName;
        private Timer _timer;

        public event EventHandler DisconnectDevice;

        public USBWatcher(string displayName)
        {
            _displayName = displayName;
            _timer = new Timer(Check, null, CheckPeriod, CheckPeriod);
        }

        private void Check(object state)
        {
            bool present;
            try
            {
                present = USBPort.GetUSBSettingsList().Any(s => s.DisplayName.Value == _displayName);
            }
            catch (Exception)
            {
                present = false;
            }
            if (present || _timer == null) return;
            Dispose();
            DisconnectDevice?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            var timer = Interlocked.Exchange(ref _timer, null);
            timer?.Dispose();
        }
    }
}
