/*
 * Tree node for one ECK command indication measuring. It copies the index and a numbered header
 * from the wrapped command element. The wrapped measuring is the only item it returns from
 * GetIndicationMeasurings, and dispose releases it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;

namespace Arm4.View
{
    internal class IndicationECKCommandsMeasuringTreeNode : MeasuringTreeNode
    {
        #region Property
        public IndicationECKCommandMeasuring IndicationEckCommandMeasuring { get; private set; }

        #endregion

        public IndicationECKCommandsMeasuringTreeNode(IndicationECKCommandMeasuring indicationEckCommandMeasuring)
        {
            IndicationEckCommandMeasuring = indicationEckCommandMeasuring;

            var lzgElement = indicationEckCommandMeasuring.CommandMeasuring;
            LocalIndex = lzgElement.Index;
            // The number shown is Index + 1, so an element with Index 4 and Name "Start" appears
            // as "5: Start".
            Header = string.Format(CultureInfo.CurrentCulture, "{0}: {1}", lzgElement.Index + 1, lzgElement.Name);
        }

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new List<IndicationMeasuring> { IndicationEckCommandMeasuring };
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Runs after base disposal so the base cleanup still sees the measuring.
            IndicationEckCommandMeasuring = null;
        }
    }
}
