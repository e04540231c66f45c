/*
 * Shows a two-winding voltage transformer, whose picture comes from the image assigned in the
 * constructor.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using System.Windows;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Визуальный элемент трансформатора напряжения с двумя обмотками.
    /// </summary>
    public class VoltageTransformerWithTwoWindingsVisual : SchemeElementWithAssignedImageVisual
    {
        /// <summary>
        /// Points the default style key at this type, so that a style defined for it is applied.
        /// </summary>
        static VoltageTransformerWithTwoWindingsVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VoltageTransformerWithTwoWindingsVisual), new FrameworkPropertyMetadata(typeof(VoltageTransformerWithTwoWindingsVisual)));
        }

        public VoltageTransformerWithTwoWindingsVisual()
        {
            AssignImage(new VoltageTransformerWithTwoWindingsImage());
        }
    }
}
