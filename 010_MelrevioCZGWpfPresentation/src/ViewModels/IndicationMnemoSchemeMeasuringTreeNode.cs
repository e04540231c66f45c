/*
 * Wraps one IndicationMnemoScheme as a tree node whose header depends on whether the scheme
 * carries a page number.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGWpfPresentation.Properties;

namespace Melrevio.CZGWpfPresentation.ViewModels
{
    public class IndicationMnemoSchemeMeasuringTreeNode : MeasuringTreeNode
    {
        public IndicationMnemoScheme IndicationMnemoScheme { get; private set; }

        public IndicationMnemoSchemeMeasuringTreeNode(IndicationMnemoScheme indicationMnemoScheme)
        {
            IndicationMnemoScheme = indicationMnemoScheme;

            // A page of 0 or more gets the page-number header shown one-based, so Page 0 shows 1.
            // A negative page gets the fixed resource header instead.
            if (IndicationMnemoScheme.Page >= 0)
                Header = string.Format(Resources.MnemoschemeMeasuringTreeNode_MnemoschemeMeasuringTreeNode_Страница__0_, (IndicationMnemoScheme.Page + 1));
            else
                Header = Resources.MnemoschemeMeasuringTreeNode_MnemoschemeMeasuringTreeNode_Мнемосхема;
        }

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new IndicationMeasuring[] {IndicationMnemoScheme};
        }
    }
}
