/*
 * Scheme element visual that gives each instance a freshly created
 * CurrentTransformerWithTwoWindingsOLTCImage and uses its own default style key.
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
    /// Логика взаимодействия для CurrentTransformerWithTwoWindingsOLTCVisual.xaml
    /// предназначен для отображения Трансформатора тока двухобмоточного с ПБВ, который используется на обычной мнемосхеме
    /// </summary>
    public class CurrentTransformerWithTwoWindingsOLTCVisual : SchemeElementWithAssignedImageVisual
    {

        /// <summary>
        /// Executed once for the type, before any instance exists; it makes WPF find the default
        /// style keyed by this class and not by the base.
        /// </summary>
        static CurrentTransformerWithTwoWindingsOLTCVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CurrentTransformerWithTwoWindingsOLTCVisual), new FrameworkPropertyMetadata(typeof(CurrentTransformerWithTwoWindingsOLTCVisual)));
        }

        /// <summary>
        /// A new image object is made in each constructor call, so instances never share an image.
        /// </summary>
        public CurrentTransformerWithTwoWindingsOLTCVisual()
            : base()
        {
            AssignImage(new CurrentTransformerWithTwoWindingsOLTCImage());
        }

    }
}
