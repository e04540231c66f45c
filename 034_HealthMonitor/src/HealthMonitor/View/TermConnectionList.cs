/*
 * Ordered list of per-connection LineSettings, with unique default names and duplicate checks.
 * ValidationAdd and ValidationEdit return a resource error message for a name clash or a duplicate
 * endpoint, or null when the entry is acceptable. Name clashes are checked before endpoint
 * clashes, so only the first problem found is reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cfg.Properties;

namespace HealthMonitor.View
{
    public class TermConnectionList
    {
        public List<LineSettings> Items { get; } = new List<LineSettings>();

        public void Add(LineSettings lineSettings)
        {
            Items.Add(lineSettings);
        }

        public void Remove(LineSettings lineSettings)
        {
            if (Items.Contains(lineSettings))
            {
                Items.Remove(lineSettings);
            }
        }

        public bool Contains(TermConnectionData termConnectionData)
        {
            // Each stored item's own connection type decides how the endpoints are compared.
            return Items.Any(i => i.TermConnectionData.CheckDuplicateConncetionData(termConnectionData));
        }

        public string GenerateNewTermConncetionName()
        {
            // Tries i = 1, 2, … and returns the first formatted name that no item has. This check
            // is case-sensitive, unlike the case-insensitive check used in validation.
            int i = 0;
            string res;
            do
            {
                i++;
                res = string.Format(Resources.Connection0, i);
            }
            while (Items.Any(l => l.TermConnectionData.Name.Equals(res)));
            return res;
        }

        public void UpdateItems(List<LineSettings> newItems)
        {
            // Clears and refills the same list instance, because Items has no setter.
            Items.Clear();
            Items.AddRange(newItems);
        }

        #region Валидация

        public string ValidationAdd(LineSettings lineSettings)
        {
            // Only items with HasName take part, and names are compared with invariant-culture
            // case-insensitive rules.
            if (Items.Any(i => i.TermConnectionData.HasName && i.TermConnectionData.Name != null &&
                               i.TermConnectionData.Name.Equals(lineSettings.TermConnectionData.Name,
                                                                StringComparison.InvariantCultureIgnoreCase)))
            {
                return Resources.AConnectionWithTheGivenNameAlreadyExists;
            }
            if (Contains(lineSettings.TermConnectionData))
            {
                return Resources.AConnectionWithTheSpecifiedParametersAlreadyExists;
            }
            return null;
        }
        
        public string ValidationEdit(LineSettings oldLineSettings, LineSettings newLineSettings)
        {
            // The old entry is excluded by reference, so saving an edit that leaves the name or
            // endpoint unchanged does not clash with itself.
            if (Items.Where(i => i != oldLineSettings).Any(i => i.TermConnectionData.HasName
                               && i.TermConnectionData.Name != null &&
                               i.TermConnectionData.Name.Equals(newLineSettings.TermConnectionData.Name,
                                StringComparison.InvariantCultureIgnoreCase)))
            {
                return Resources.AConnectionWithTheGivenNameAlreadyExists;
            }
            if (Items.Where(i => i != oldLineSettings)
                     .Any(i => i.TermConnectionData.CheckDuplicateConncetionData(newLineSettings.TermConnectionData)))
            {
                return Resources.AConnectionWithTheSpecifiedParametersAlreadyExists;
            }
            return null;
        }
        #endregion
    }
}
