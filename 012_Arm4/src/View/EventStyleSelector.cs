/*
 * Chooses a row style for event view models: either RegEventViewModel type gets AltStyle when its
 * AltColor is true, and DefaultStyle otherwise.
 */
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows;

namespace Arm4.View
{
    internal class EventStyleSelector : StyleSelector
    {
        public Style DefaultStyle { get; set; }
        public Style AltStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            var ev2 = item as RegEventViewModel;
            if (ev2 != null)
                return ev2.AltColor ? AltStyle : DefaultStyle;

            var ev = item as View.Mini.RegEventViewModel;
            if (ev != null)
                return ev.AltColor ? AltStyle : DefaultStyle;

            // Any other item gets null, so no style is chosen here.
            return null;
        }
    }
}
