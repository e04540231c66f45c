/*
 * Presents one IndicationECKCommandMeasuring as a tree node whose header is built once in the
 * constructor from the wrapped command measuring's index and name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class IndicationECKCommandsMeasuringTreeNode : MeasuringTreeNode
    {
        public IndicationECKCommandMeasuring IndicationEckCommandMeasuring { get; private set; }

        public IndicationECKCommandsMeasuringTreeNode(
            IndicationECKCommandMeasuring indicationEckCommandMeasuring)
        {
            IndicationEckCommandMeasuring = indicationEckCommandMeasuring;

            var commandMeasuring = indicationEckCommandMeasuring.CommandMeasuring;

            LocalIndex = commandMeasuring.Index;

            // Index 3 with name "Start" gives "4: Start". The header is fixed at construction and
            // does not follow later renames.
            Header = string.Format(CultureInfo.CurrentCulture, "{0}: {1}", commandMeasuring.Index + 1, commandMeasuring.Name);
        }

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new IndicationMeasuring[] {IndicationEckCommandMeasuring};
        }
    }
}
