/*
 * Scheme element drawn from an EllipseImage, sized by default to that image, with a resource
 * string as its description.
 */
using System;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
	[Serializable]
	public class EllipseElement : SchemeElementWithImage
	{
		public EllipseElement()
			: base(new EllipseImage())
		{
		}

		public override string Description
		{
			get { return Resources.EllipseElement; }
		}
	}
}
