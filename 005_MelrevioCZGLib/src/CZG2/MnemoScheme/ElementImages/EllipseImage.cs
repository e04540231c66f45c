/*
 * Builds one element image from a single Ellipse(2, 2, 20, 20) in a path of stroke width 2, with
 * padding given as Padding(1).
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
	public class EllipseImage: SchemeElementImage
	{
		#region Overrides of SchemeElementImage
		/// <summary>
		/// The state index is not read, so all states share this outline.
		/// </summary>
		protected override IEnumerable<Shape> DefineShapes(int stateIndex)
		{
			yield return new PathShape(new Figure[] {
					new Ellipse(2, 2, 20, 20),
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
