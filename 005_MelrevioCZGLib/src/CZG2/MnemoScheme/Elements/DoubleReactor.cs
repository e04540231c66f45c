/*
 * Scheme element drawn from a DoubleReactorImage, sized by default to that image, with a resource
 * string as its description.
 */
using System;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
	[Serializable]
	public class DoubleReactor : SchemeElementWithImage
	{
		public DoubleReactor()
			: base(new DoubleReactorImage())
		{
		}

		public override string Description
		{
			get { return Resources.DoubleReactor; }
		}
	}
}
