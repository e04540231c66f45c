/*
 * Edits the ordered device list of a Pattern: it appends blank DeviceInfo entries, removes one
 * entry, and shifts one entry up or down. Each method works on the pattern passed in, not on the
 * Pattern property.
 */
using System;
using AutoUnionOscilCore.Model;

namespace AutoUnionOscilCore.Services
{
    public class PatternService
    {
        public Pattern Pattern { get; set; }

        public PatternService()
        { }

        public PatternService(Pattern pattern)
        {
            Pattern = pattern;
        }

        public void AddNewDeviceInfos(Pattern pattern)
        {
            if (pattern == null) throw new ArgumentNullException("pattern");

            // Adds DeviceInfoCountToAdd new entries; a count of zero or below adds none.
            for (var index = 0; index < pattern.DeviceInfoCountToAdd; index++)
            {
                var device = new DeviceInfo();
                pattern.Devices.Add(device);
            }
        }

        public void RemoveDeviceInfo(Pattern pattern, DeviceInfo deviceInfo)
        {
            if (pattern == null)
            {
                throw new ArgumentNullException("pattern");
            }

            if (deviceInfo == null)
            {
                throw new ArgumentNullException("deviceInfo");
            }

            pattern.Devices.Remove(deviceInfo);
        }

        public void MoveDeviceInfo(Pattern pattern, DeviceInfo deviceInfo, int dir)
        {
            if (pattern == null)
            {
                throw new ArgumentNullException("pattern");
            }

            if (deviceInfo == null)
            {
                throw new ArgumentNullException("deviceInfo");
            }

            var oldIndex = pattern.Devices.IndexOf(deviceInfo);
            if (oldIndex < 0) return;

            // Moving the first entry down the list index or the last entry up it does nothing.
            // Example: with 3 devices, index 2 and dir +1 returns at the next check, while index 1
            // and dir -1 removes at 1 and inserts at 0.
            if (oldIndex == 0 && dir < 0) return;

            if (oldIndex >= pattern.Devices.Count - 1 && dir > 0) return;

            pattern.Devices.RemoveAt(oldIndex);
            // The insert index oldIndex + dir must lie within 0..Count of the shortened list; the
            // checks above ensure this only for dir of -1 or +1.
            pattern.Devices.Insert(oldIndex + dir, deviceInfo);
        }
    }
}
