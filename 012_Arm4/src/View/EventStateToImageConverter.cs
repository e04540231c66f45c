/*
 * Picks one of four configurable image URIs from a registrator event state so that a WPF binding
 * can show a matching image; only one-way conversion is provided.
 */
using TermainalRegistratorReader = Melrevio.Registrator.TermainalRegistratorReader;
using System;
using System.Globalization;
using System.Windows.Data;
using Melrevio.Registrator;

namespace Arm4.View
{
    public class EventStateToImageConverter : IValueConverter
    {
        public Uri ImageOn { get; set; }
        public Uri ImageOff { get; set; }
        public Uri ImageBad { get; set; }
        public Uri ImageIntermediate { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxes the bound value directly, so a value that is not this enum throws instead of
            // falling through to null.
            switch ((TermainalRegistratorReader.EventState)value)
            {
                case TermainalRegistratorReader.EventState.Intermediate:
                    return ImageIntermediate;

                case TermainalRegistratorReader.EventState.Off:
                    return ImageOff;

                case TermainalRegistratorReader.EventState.On:
                    return ImageOn;

                case TermainalRegistratorReader.EventState.Bad:
                    return ImageBad;
            }
            // Any state outside the four cases gives null, as does a matched state whose image
            // property was never set.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack always returns null.
            return null;
        }
    }
}
