/*
 * Scheme element visual with its own default style key, which hands each new instance a freshly
 * created CurrentTransformerWithThreeWindingsOLTCImage.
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
    /// Логика взаимодействия для CurrentTransformerWithThreeWindingsOLTCVisual.xaml
    /// предназначен для отображения Трансформатора тока трехобмоточного с ПБВ, который используется на обычной мнемосхеме
    /// </summary>
    public class CurrentTransformerWithThreeWindingsOLTCVisual : SchemeElementWithAssignedImageVisual
    {

        /// <summary>
        /// Runs once for the type before the first instance, so that WPF resolves the default style
        /// by this type and not by the base class.
        /// </summary>
        static CurrentTransformerWithThreeWindingsOLTCVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CurrentTransformerWithThreeWindingsOLTCVisual), new FrameworkPropertyMetadata(typeof(CurrentTransformerWithThreeWindingsOLTCVisual)));
        }

        /// <summary>
        /// The image is created per instance, so two visuals never hold the same image object.
        /// </summary>
        public CurrentTransformerWithThreeWindingsOLTCVisual()
            : base()
        {
            AssignImage(new CurrentTransformerWithThreeWindingsOLTCImage());
        }
    }
}
