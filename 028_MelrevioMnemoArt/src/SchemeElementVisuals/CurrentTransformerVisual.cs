/*
 * Current transformer visual that registers its own default style key and gives each new instance
 * its own CurrentTransformerImage.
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
    /// Логика взаимодействия для CurrentTransformerVisual.xaml
    /// предназначен для отображения Трансформатора тока двухобмоточного, которые используется на обычной мнемосхеме
    /// </summary>
    public class CurrentTransformerVisual : SchemeElementWithAssignedImageVisual
    {

        /// <summary>
        /// Makes WPF look up this control's default style by its own type rather than use the base
        /// class's style.
        /// </summary>
        static CurrentTransformerVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CurrentTransformerVisual), new FrameworkPropertyMetadata(typeof(CurrentTransformerVisual)));
        }

        /// <summary>
        /// Each constructor call creates a fresh image object, so instances never share one.
        /// </summary>
        public CurrentTransformerVisual()
            : base()
        {
            AssignImage(new CurrentTransformerImage());
        }
    }
}
