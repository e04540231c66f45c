/*
 * Sets up the application look: Activate sets the Office2013 palette colours and font, and
 * ActivateFonts replaces Telerik's registered glyph fonts with the one embedded in this assembly.
 * Both load fonts from the Font folder of the executing assembly through a pack URI.
 */
using Telerik.Windows.Controls;

namespace Arm4.View
{
    using System;
    using System.Windows.Media;

    internal class ThemeEkra
    {
        /// <summary>
        /// Настраивает цвета и шрифт палитры Office2013
        /// </summary>
        public static void Activate()
        {
            Office2013Palette.Palette.AccentColor = Color.FromArgb(255, 0, 152, 129);
            Office2013Palette.Palette.AccentMainColor = Color.FromArgb(255, 0, 152, 129);
            // The accent colours share one RGB value, and only the alpha changes: 255 for the main
            // accents, 128 for the high effect (about 50%) and 51 for the low effect (20%).
            Office2013Palette.Palette.EffectAccentHighColor = Color.FromArgb(128, 0, 152, 129);
            Office2013Palette.Palette.EffectAccentLowColor = Color.FromArgb(051, 0, 152, 129);
            Office2013Palette.Palette.InvertedColor = Color.FromRgb(28, 28, 28);

            Office2013Palette.Palette.FontFamily =
                new FontFamily(
                    new Uri(
                        $"pack://application:,,,/{System.Reflection.Assembly.GetExecutingAssembly().GetName().Name};component/Font/",
                        UriKind.RelativeOrAbsolute), "./#Calibri");
        }

        public static void ActivateFonts()
        {
            // Установка собственных иконок Telerik
            var fonts = RadGlyph.GetRegisteredFonts();

            // Telerik's private static typeface table is reached through reflection and emptied so
            // that only the font registered next remains; if the field cannot be found, nothing is
            // cleared.
            var dictionary = typeof(RadGlyph).GetField("registeredTypefaces", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)?.GetValue(null) as System.Collections.Generic.Dictionary<string, Typeface>;
            dictionary?.Clear();

            RadGlyph.RegisterFont(new System.Windows.Media.FontFamily(new Uri($"pack://application:,,,/{System.Reflection.Assembly.GetExecutingAssembly().GetName().Name};component/Font/", UriKind.RelativeOrAbsolute), "./#TelerikWebUI"), "TelerikWebUI");
        }
    }
}
