/*
 * Shows a three-winding voltage transformer, whose picture comes from the image assigned in the
 * constructor.
 */
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using System.Windows;

namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Визуальный элемент трансформатора напряжения с тремя обмотками.
    /// </summary>
    public class VoltageTransformerWithThreeWindingsVisual : SchemeElementWithAssignedImageVisual
    {
        /// <summary>
        /// Lets WPF find a default style keyed by this type rather than by the base visual.
        /// </summary>
        static VoltageTransformerWithThreeWindingsVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VoltageTransformerWithThreeWindingsVisual), new FrameworkPropertyMetadata(typeof(VoltageTransformerWithThreeWindingsVisual)));
        }

        public VoltageTransformerWithThreeWindingsVisual()
        {
            // Each new visual gets its own image instance.
            AssignImage(new VoltageTransformerWithThreeWindingsImage());
        }
    }
}
