/*
 * Presents one IndicationECKMenuItemMeasuring as a tree node whose header is built once from the
 * wrapped menu item measuring's index and name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class IndicationECKMenuItemsMeasuringTreeNode : MeasuringTreeNode
    {
        public IndicationECKMenuItemMeasuring IndicationEckMenuItemMeasuring { get; private set; }

        public IndicationECKMenuItemsMeasuringTreeNode(IndicationECKMenuItemMeasuring indicationEckMenuItemMeasuring)
        {
            IndicationEckMenuItemMeasuring = indicationEckMenuItemMeasuring;

            var menuItemMeasuring = indicationEckMenuItemMeasuring.MenuItemMeasuring;

            LocalIndex = menuItemMeasuring.Index;

            // The index is shown one-based, so Index 0 with name "Menu" gives "1: Menu". The
            // header is not refreshed afterwards.
            Header = string.Format(CultureInfo.CurrentCulture, "{0}: {1}", menuItemMeasuring.Index + 1, menuItemMeasuring.Name);
        }

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new IndicationMeasuring[] {IndicationEckMenuItemMeasuring};
        }
    }
}
