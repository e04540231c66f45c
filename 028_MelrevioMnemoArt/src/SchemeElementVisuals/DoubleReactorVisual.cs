/*
 * Reactor visual that only registers its own default style key; unlike the current transformer
 * visuals, its constructor assigns no image.
 */
using System.Windows.Controls;
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using UserControl = System.Windows.Controls.UserControl;


namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для DoubleReactorVisual.xaml
    /// предназначен для отображения Реакторы, которые используется на обычной мнемосхеме
    /// </summary>
    public class DoubleReactorVisual : SchemeElementWithAssignedImageVisual
    {
        /// <summary>
        /// The static constructor runs once per type, before the first instance, so the style key
        /// is set for every instance.
        /// </summary>
        static DoubleReactorVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DoubleReactorVisual), new FrameworkPropertyMetadata(typeof(DoubleReactorVisual)));
        }

        public DoubleReactorVisual()
            : base()
        {
        }
    }
}
