/*
 * Connector dot visual that registers its own default style key and gives each instance a new
 * CircleImage.
 */
using System.Windows.Controls;
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using UserControl = System.Windows.Controls.UserControl;
namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    public class DotConnectorVisual : SchemeElementWithAssignedImageVisual
    {
        static DotConnectorVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DotConnectorVisual), new FrameworkPropertyMetadata(typeof(DotConnectorVisual)));
        }
        /// <summary>
        /// A new CircleImage is created per instance, so connectors don't share an image object.
        /// </summary>
        public DotConnectorVisual()
        {
            AssignImage(new CircleImage());
        }
    }
}
