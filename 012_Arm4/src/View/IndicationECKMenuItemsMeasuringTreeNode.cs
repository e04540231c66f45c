/*
 * Tree node for one ECK menu-item indication measuring, built like the command node. Its index and
 * a one-based numbered header come from the menu-item element, and that one measuring is returned
 * as the node's content.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG;

namespace Arm4.View
{
    internal class IndicationECKMenuItemsMeasuringTreeNode : MeasuringTreeNode
    {
        #region Property
        public IndicationECKMenuItemMeasuring IndicationEckMenuItemMeasuring { get; private set; }
        #endregion

        public IndicationECKMenuItemsMeasuringTreeNode(IndicationECKMenuItemMeasuring indicationEckMenuItemMeasuring)
        {
            IndicationEckMenuItemMeasuring = indicationEckMenuItemMeasuring;

            var lzgElement = indicationEckMenuItemMeasuring.MenuItemMeasuring;
            LocalIndex = lzgElement.Index;
            // Example: a menu item with Index 0 and Name "Menu" produces the header "1: Menu".
            Header = string.Format(CultureInfo.CurrentCulture, "{0}: {1}", lzgElement.Index + 1, lzgElement.Name);
        }

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new List<IndicationMeasuring> { IndicationEckMenuItemMeasuring };
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Releasing the wrapped measuring after base disposal leaves the node with nothing to
            // return.
            IndicationEckMenuItemMeasuring = null;
        }
    }

}
