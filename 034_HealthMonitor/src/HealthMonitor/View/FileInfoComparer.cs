using System;
using System.Collections.Generic;

namespace HealthMonitor.View
{
    /// <summary>
    /// Matches a downloaded oscillogram with a file still on the terminal: the same terminal path
    /// (case does not matter on the terminal's file system), size and date.
    /// </summary>
    public class FileInfoComparer : IEqualityComparer<Cfg.Modbus.FileInfo>
    {
        public bool Equals(Cfg.Modbus.FileInfo x, Cfg.Modbus.FileInfo y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return string.Equals(x.Path, y.Path, StringComparison.OrdinalIgnoreCase) && x.Size == y.Size && x.Date == y.Date;
        }

        public int GetHashCode(Cfg.Modbus.FileInfo obj)
            => StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Path ?? string.Empty) ^ obj.Size.GetHashCode();
    }
}
