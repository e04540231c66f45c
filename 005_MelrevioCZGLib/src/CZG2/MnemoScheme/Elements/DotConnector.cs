/*
 * Scheme element drawn from a CircleImage. Its default size is that image's size, and its
 * description comes from the resource table.
 */
using System;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
	[Serializable]
	public class DotConnector : SchemeElementWithImage
	{
		/// <summary>
		/// Draws a circle image.
		/// </summary>
		public DotConnector()
			: base(new CircleImage())
		{
		}

		public override string Description
		{
			get { return Resources.DotConnector; }
		}
	}
}
