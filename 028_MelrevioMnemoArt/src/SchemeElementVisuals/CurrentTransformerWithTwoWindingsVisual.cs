/*
 * Scheme element visual that registers its own default style key and assigns every new instance a
 * new CurrentTransformerWithTwoWindingsImage.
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
    /// Логика взаимодействия для CurrentTransformerWithTwoWindingsVisual.xaml
    /// предназначен для отображения Трансформатора тока двухобмоточного, который используется на обычной мнемосхеме
    /// </summary>
    public class CurrentTransformerWithTwoWindingsVisual : SchemeElementWithAssignedImageVisual
    {
        /// <summary>
        /// Runs once per type, before the first instance, and makes WPF resolve the default style
        /// by this class instead of the base class.
        /// </summary>
        static CurrentTransformerWithTwoWindingsVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CurrentTransformerWithTwoWindingsVisual), new FrameworkPropertyMetadata(typeof(CurrentTransformerWithTwoWindingsVisual)));
        }

        /// <summary>
        /// Each construction creates its own image object, so two visuals never hold the same one.
        /// </summary>
        public CurrentTransformerWithTwoWindingsVisual()
            : base()
        {
            AssignImage(new CurrentTransformerWithTwoWindingsImage());
        }
    }
}
