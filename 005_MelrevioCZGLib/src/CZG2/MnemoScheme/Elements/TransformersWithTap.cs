/*
 * Defines two image-based elements, one for the three-winding and one for the two-winding variant
 * named in each class. Each takes its default size from its own image through
 * SchemeElementWithImage and returns its own resource string as its description.
 */
using System;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    [Serializable]
    public class CurrentTransformerWithThreeWindingsOLTC : SchemeElementWithImage
    {
        public CurrentTransformerWithThreeWindingsOLTC()
            : base(new CurrentTransformerWithThreeWindingsOLTCImage())
        {
        }

        public override string Description
        {
            get
            {
                return Resources.CurrentTransformerWithThreeWindingsOLTC;
            }
        }
    }

    [Serializable]
    public class CurrentTransformerWithTwoWindingsOLTC : SchemeElementWithImage
    {
        public CurrentTransformerWithTwoWindingsOLTC()
            : base(new CurrentTransformerWithTwoWindingsOLTCImage())
        {
        }

        public override string Description
        {
            get
            {
                return Resources.CurrentTransformerWithTwoWindingsOLTC;
            }
        }
    }
}
