/*
 * Builds one element image as a stroke-width-2 path: an Ellipse(5, 5, 40, 40) with two Arcs at y
 * 20, the second shifted 15 units right and starting at 0 where the first starts at 180.
 */
#region using
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;
#endregion

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
	[Serializable]
	public class GeneratorImage: SchemeElementImage
	{
		#region Overrides of SchemeElementImage
		/// <summary>
		/// Ignores the state index, so each state draws the same.
		/// </summary>
		protected override IEnumerable<Shape> DefineShapes(int stateIndex)
		{
			yield return new PathShape(new Figure[] {
					new Ellipse(5, 5, 40, 40),
					new Arc(10, 20, 15, 10, 180, 180),
					new Arc(25, 20, 15, 10, 0, 180),
				}
				){
				StrokeThickness = 2
			};
		}

		protected override Padding DefinePadding()
		{
			return new Padding(1);
		}
		#endregion
	}
}
