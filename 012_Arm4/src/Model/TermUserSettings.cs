/*
 * Holds one terminal's per-user display preferences: vector colours, memory items, Z-vector
 * settings, and register group and journal check boxes. The whole object is saved and loaded
 * through Serializer. LoadUserSettings returns fresh defaults on any error and SaveUserSettings
 * swallows errors, so neither throws.
 */
using Cfg.Properties;
using System;
using System.Windows.Media;
using System.Collections.Generic;
using System.Linq;
using Cfg.IO;

namespace Arm4.Model
{
    public class TermUserSettings
    {
        public const string FileName = "settings.xml";

        public List<ColorItem> VectorColors = new List<ColorItem>();
        public List<MemoryItem> MemoryItems = new List<MemoryItem>();
        public UserZVectorsSetting UserZVectors = new UserZVectorsSetting();
        public List<bool> RegGroupsChecks = new List<bool>();
        /// <summary>
        /// Five journal flags, all checked by default.
        /// </summary>
        public bool[] RegJournalsChecks = Enumerable.Repeat(true, 5).ToArray();
        public bool RegSignalDisplayOnly = true;
        public bool ZValueEnabled = false;

        /// <summary>
        /// Transparent means "no colour": it is returned for unknown names, and setting an existing
        /// entry to Transparent removes it.
        /// </summary>
        public Color GetColor(string name)
        {
            var colorItem = VectorColors.FirstOrDefault(i => i.Name == name);
            return colorItem != null ? colorItem.Color : Colors.Transparent;
        }

        public void SetColor(string name, Color color)
        {
            var colorItem = VectorColors.FirstOrDefault(i => i.Name == name);
            if (colorItem != null)
            {
                if (color.Equals(Colors.Transparent))
                    VectorColors.Remove(colorItem);
                else
                    colorItem.Color = color;
            }
            else
                VectorColors.Add(new ColorItem { Name = name, Color = color });
        }

        /// <summary>
        /// Indexes beyond the stored list read as checked, matching the padding in SetGroupCheck.
        /// </summary>
        public bool GetGroupCheck(int index)
        {
            return RegGroupsChecks.Count <= index || RegGroupsChecks[index];
        }

        public void SetGroupCheck(int index, bool value)
        {
            // Pads with true up to the index, so setting index 3 on an empty list adds four
            // entries and then overwrites entry 3.
            while (RegGroupsChecks.Count <= index)
                RegGroupsChecks.Add(true);
            RegGroupsChecks[index] = value;
        }

        public static TermUserSettings LoadUserSettings(string path)
        {
            try
            {
                return (TermUserSettings)Serializer.Load(typeof(TermUserSettings), path);
            }
            catch (Exception)
            {
                return new TermUserSettings();
            }
        }

        public void SaveUserSettings(string path)
        {
            try
            {
                Serializer.Save(this, path);
            }
            catch (Exception)
            {
            }
        }
    }

    public class ColorItem
    {
        public string Name;
        public Color Color;
    }
}
