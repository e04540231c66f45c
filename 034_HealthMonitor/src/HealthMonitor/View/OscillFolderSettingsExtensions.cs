using System;
using Arm4.Model;
using Melrevio.Common;
using Melrevio.Gate.OscManager;

namespace HealthMonitor.View
{
    /// <summary>
    /// The oscillogram folder settings of the gate as HealthMonitor calls them: the template of the
    /// chosen hierarchy and the folder of a terminal known by its connection description.
    /// </summary>
    static class OscillFolderSettingsExtensions
    {
        public static string GetPathTemplate(this OscillFolderSettings settings) => settings.GetPathTemplate(settings.Ierarchy);

        public static string GetPath(this OscillFolderSettings settings, DateTime dateTime, TermDescription description)
        {
            if (description == null) return string.Empty;
            ushort.TryParse(description.Num, out var num);
            return settings.GetPath(dateTime, new TermInfo
            {
                CAPTION_ = description.Caption ?? string.Empty,
                PROTECT_OBJ_ = description.ProtectedObj ?? string.Empty,
                NAME_ = description.Name ?? string.Empty,
                NUM_ = num,
                HALF_ = description.HalfNum
            });
        }
    }
}
