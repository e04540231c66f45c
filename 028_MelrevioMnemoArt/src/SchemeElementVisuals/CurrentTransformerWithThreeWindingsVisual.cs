/*
 * Scheme element visual that registers its own default style key and assigns each new instance a
 * new CurrentTransformerWithThreeWindingsImage.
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
    /// Логика взаимодействия для CurrentTransformerWithThreeWindingsVisual.xaml
    /// предназначен для отображения Трансформатора тока трехобмоточного, который используется на обычной мнемосхеме
    /// </summary>
    public class CurrentTransformerWithThreeWindingsVisual : SchemeElementWithAssignedImageVisual
    {
        /// <summary>
        /// Overrides the style key metadata once per type, so WPF picks the default style
        /// registered for this class rather than the base class's.
        /// </summary>
        static CurrentTransformerWithThreeWindingsVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CurrentTransformerWithThreeWindingsVisual), new FrameworkPropertyMetadata(typeof(CurrentTransformerWithThreeWindingsVisual)));
        }

        /// <summary>
        /// Creates a new image object on every construction, so no image is shared between
        /// instances.
        /// </summary>
        public CurrentTransformerWithThreeWindingsVisual()
            : base()
        {
            AssignImage(new CurrentTransformerWithThreeWindingsImage());
        }
    }
}
