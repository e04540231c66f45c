/*
 * Shows a bus whose length is its horizontal size, which is stored in the BusElement's integer
 * Width.
 */
using System.Windows.Controls;
using System.Windows;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using UserControl = System.Windows.Controls.UserControl;


namespace Melrevio.MnemoArt.SchemeElementVisuals
{
    /// <summary>
    /// Логика взаимодействия для BusVisual.xaml
    /// предназначен для отображения Шины, которые используется на обычной мнемосхеме
    /// </summary>
    public class BusVisual : SchemeElementWithAssignedImageVisual<BusElement>
    {
        /// <summary>
        /// Length is an alias for ElementWidth, and its setter truncates to int, so 12.7 becomes
        /// 12.
        /// </summary>
        public double Length
        {
            get
            {
                return ElementWidth;
            }
            set
            {
                ElementWidth = (int)value;
            }
        }

        public override float ElementWidth
        {
            get
            {
                return SchemeElement.Width;
            }
            // Writes the truncated width into the element but the unrounded value into WPF Width.
            // For 12.7 the element holds 12 while the control is 12.7 wide, and the getter then
            // reports 12.
            set
            {
                SchemeElement.Width = (int)value;
                this.Width = value;
                UpdateImage(false);

                this.InvalidateVisual();
            }
        }

        static BusVisual()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BusVisual), new FrameworkPropertyMetadata(typeof(BusVisual)));
        }
    }
}
