/*
 * Tree node for a mnemoscheme indication. Its header is either a numbered page label or the
 * general mnemoscheme label, and the scheme is its single indication measuring.
 */
using System.Collections.Generic;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Arm4.View
{
    internal class IndicationMnemoSchemeMeasuringTreeNode : MeasuringTreeNode
    {
        #region Property

        public IndicationMnemoScheme IndicationMnemoScheme { get; private set; }

        #endregion

        public IndicationMnemoSchemeMeasuringTreeNode(IndicationMnemoScheme indicationMnemoScheme)
        {
            IndicationMnemoScheme = indicationMnemoScheme;

            // A Page of zero or more is treated as a page and shown one-based, so Page 2 is shown
            // as page 3. A negative Page falls back to the generic mnemoscheme caption.
            if (IndicationMnemoScheme.Page >= 0)
                Header = string.Format(Resources.PageSpace0, IndicationMnemoScheme.Page + 1);
            else
                Header = Resources.Mnemoscheme;
        }

        public override IList<IndicationMeasuring> GetIndicationMeasurings()
        {
            return new List<IndicationMeasuring> { IndicationMnemoScheme };
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            IndicationMnemoScheme = null;
        }
    }
}
