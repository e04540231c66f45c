/*
 * Tree node that wraps one indication calculated measuring, taking its index and its numbered
 * header from the inner calculated measuring. It hands that single measuring to callers of
 * GetIndicationMeasurings, and it drops the reference on dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Arm4.View
{
    internal class IndicationCalculatedMeasuringTreeNode : MeasuringTreeNode
    {
        public IndicationCalculatedMeasuring IndicationCalculatedMeasuring { get; private set; }

        public IndicationCalculatedMeasuringTreeNode(IndicationCalculatedMeasuring indicationCalculatedMeasuring)
        {
            IndicationCalculatedMeasuring = indicationCalculatedMeasuring;

            var calculatedMeasuring = indicationCalculatedMeasuring.CalculatedMeasuring;

            LocalIndex = calculatedMeasuring.Index;
            // The header is one-based while LocalIndex keeps the zero-based index, so Index 0 with
            // Name "Ia" gives "1: Ia".
            Header = string.Format(CultureInfo.CurrentCulture, "{0}: {1}", calculatedMeasuring.Index + 1, calculatedMeasuring.Name);
        }

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new List<IndicationMeasuring> { IndicationCalculatedMeasuring };
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The reference is cleared after the base cleanup, so the node stops holding the
            // measuring once it is disposed.
            IndicationCalculatedMeasuring = null;
        }
    }
}
