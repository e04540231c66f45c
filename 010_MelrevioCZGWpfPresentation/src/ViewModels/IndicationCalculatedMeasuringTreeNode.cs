/*
 * Presents one IndicationCalculatedMeasuring as a tree node whose header is built once in the
 * constructor from the wrapped calculated measuring's index and name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class IndicationCalculatedMeasuringTreeNode : MeasuringTreeNode
    {
        public IndicationCalculatedMeasuring IndicationCalculatedMeasuring { get; private set; }

        public IndicationCalculatedMeasuringTreeNode(IndicationCalculatedMeasuring indicationCalculatedMeasuring)
        {
            IndicationCalculatedMeasuring = indicationCalculatedMeasuring;

            var calculatedMeasuring = indicationCalculatedMeasuring.CalculatedMeasuring;

            LocalIndex = calculatedMeasuring.Index;

            // The header shows the one-based number, so Index 0 with name "U" becomes "1: U". It
            // is not rebuilt if the name changes later.
            Header = string.Format(CultureInfo.CurrentCulture, "{0}: {1}", calculatedMeasuring.Index + 1, calculatedMeasuring.Name);
        }

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new IndicationMeasuring[] {IndicationCalculatedMeasuring};
        }
    }
}
