/*
 * Maps a SwitchSignalInfluence value to its position in a fixed two-item list and back again, for
 * data binding.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;

namespace Melrevio.MnemoArt.Views
{
    /// <summary>
    /// Конвертер, представляющий дискретное перечисление в виде целочисленного индекса
    /// </summary>
    public class SwitchSignalInfluenceToIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only SwitchOnBy0 (0) and SwitchOnBy1 (1) have indices; any other value
            // gives -1.
            if (targetType == typeof(int))
                return new List<SwitchSignalInfluence>() { SwitchSignalInfluence.SwitchOnBy0, SwitchSignalInfluence.SwitchOnBy1 }.IndexOf((SwitchSignalInfluence)value);
            // Any target type other than exactly int is refused.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Index 0 gives SwitchOnBy0 and 1 gives SwitchOnBy1. Any other index makes the list
        /// indexer throw ArgumentOutOfRangeException, and any target type other than
        /// SwitchSignalInfluence throws NotSupportedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (targetType == typeof(SwitchSignalInfluence))
                return (new List<SwitchSignalInfluence>() { SwitchSignalInfluence.SwitchOnBy0, SwitchSignalInfluence.SwitchOnBy1 })[(int)value];
            throw new NotSupportedException();
        }
    }
}
