/*
 * Keeps one shared System.Drawing font (Segoe UI, size 11 by default) and derives WPF sizing
 * values from it: a row height that combines the font height with the shared scale factor, a
 * minimum font size, a square rectangle and a corner path for GooseControl, and a text-width
 * measurement. None of the derived values is stored, so replacing UserFontForm announces each of
 * them by name.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Drawing;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class UserFont : ViewModelBase
    {
        /// <summary>
        /// Синглтон для установки размера шрифта в вьюмоделях
        /// </summary>
        private Font _userFontForm = new Font("Segoe UI", 11);
        public static UserFont Instance;

        static UserFont()
        {
            Instance = new UserFont();
        }

        /// <summary>
        /// Форма шрифта 
        /// </summary>
        public System.Drawing.Font UserFontForm
        {
            get => _userFontForm;
            set
            {

                _userFontForm = value;

                NotifyPropertyChanged("UserFontForm");
                NotifyPropertyChanged("Height");
                NotifyPropertyChanged("FontSize");
                NotifyPropertyChanged("RectMatrixInGooseControl");
                NotifyPropertyChanged("GmCheckBoxMatrixInGooseControl");
            }
        }

        /// <summary>
        /// Вычисление высоты экранной формы 
        /// </summary>
        public double Height 
        {
            // Example: a font height of 20 at scale 1.5 gives 30; height 15 at scale 1 gives 15,
            // raised to the floor of 24; a null font yields 0 and so 24.
            get => Math.Round(Math.Max(24, (UserFontForm?.Height * ScaleFromSizeFont.Instance.Scale) ?? 0));
        }
        
        /// <summary>
        /// Вычисление размера шрифта
        /// </summary>
        public float FontSize
        {
            get => Math.Max(11, UserFontForm?.Size ?? 0);
        }

        /// <summary>
        /// Размер прямоугольника в GooseControl
        /// </summary>
        public Rect RectMatrixInGooseControl
        {
            get => new Rect(0, 0, Height, Height);
        }

        /// <summary>
        ///  Размер GmCheckBoxMatrix в GooseControl
        /// </summary>
        public Geometry GmCheckBoxMatrixInGooseControl
        {
            // With Height 24 this parses as M0,1 L24,1 L24,24, a line along the top and then down
            // the right edge.
            get => Geometry.Parse($"M0,1 L{Height},1 L{Height},{Height}");
        }

        /// <summary>
        /// Вычисление ширины текста
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public double GetTextWidth(string text)
        {
            FormattedText formattedText = new FormattedText(text,
                                System.Globalization.CultureInfo.CurrentCulture,
                                System.Windows.FlowDirection.LeftToRight,
                                new Typeface(UserFontForm.FontFamily.Name),
                                UserFontForm.Size,
                                System.Windows.Media.Brushes.Black);


            // Measures with WPF text formatting, using the font family name and size, then adds 10
            // to the width; a null UserFontForm throws here.
            return formattedText.Width + 10;
        }
    }
}
