/*
 * Adds patterns that get default timing settings and a unique generated name, and removes patterns
 * from a PatternSettings object. Each generated name is the prefix plus the lowest number not yet
 * in use.
 */
using System;
using System.Linq;
using AutoUnionOscilCore.Model;

namespace AutoUnionOscilCore.Services
{
    public class PatternSettingsService
    {
        private const string DefaultPatternPrefix = "Шаблон_";
        private const int DefaultDeviceInfoCountToAdd = 1;
        /// <summary>
        /// These defaults are copied into each new pattern; per the comments, both are in
        /// milliseconds.
        /// </summary>
        private const int DefaultSignalDifferenceTime = 500; //ms
        private const int DefaultWaitingPeriod = 600; //ms

        public void AddNewPatterns(PatternSettings patternSettings)
        {
            if (patternSettings == null) throw new ArgumentNullException("patternSettings");

            for (int index = 0; index < patternSettings.PatternCountToAdd; index++)
            {
                // The search restarts at 1 for every new pattern, and each pattern joins the list
                // before the next search, so gaps are filled first. Example: with suffixes 1 and 3
                // taken, adding two patterns yields 2 and then 4.
                var i = 1;
                var name = DefaultPatternPrefix + i.ToString();

                while (patternSettings.Patterns.Any(p => p.Name == name))
                {
                    i = i + 1;
                    name = DefaultPatternPrefix + i.ToString();
                }

                // No devices are added here; DeviceInfoCountToAdd is only the count that
                // PatternService.AddNewDeviceInfos later uses.
                var pattern = new Pattern
                {
                    Name = name,
                    DeviceInfoCountToAdd = DefaultDeviceInfoCountToAdd,
                    SignalDifferenceTime = DefaultSignalDifferenceTime,
                    WaitingPeriod = DefaultWaitingPeriod,
                };

                patternSettings.Patterns.Add(pattern);
            }
        }

        public void RemovePattern(PatternSettings patternSettings, Pattern pattern)
        {
            if (patternSettings == null)
            {
                throw new ArgumentNullException("patternSettings");
            }

            if (pattern == null)
            {
                throw new ArgumentNullException("pattern");
            }

            patternSettings.Patterns.Remove(pattern);
        }
    }
}
