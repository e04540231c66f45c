/*
 * Builds one element image as a stroke-width-2 path: a Line at x 17 from the top, an Arc below it,
 * and a PolyLine from (2, 22) across to x 17 and down to y 45. The state index is not read.
 */
#region using
using System;
using System.Collections.Generic;
using System.Drawing;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;
#endregion

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
	[Serializable]
	public class ShuntingReactorImage: SchemeElementImage
	{
		#region Overrides of SchemeElementImage
		protected override IEnumerable<Shape> DefineShapes(int stateIndex)
		{
			// The PolyLine's end at y 45 lies below the Arc, which starts at y 7.5 with height 30.
			yield return new PathShape(new Figure[] {
					new Line(17, 0, 17, 7.5),
					new Arc(2, 7.5, 30, 30, -90, 273),
					new PolyLine(new[] {new Point(2,22), new Point(17, 22), new Point(17, 45)}
						)
				}
				){
				StrokeThickness = 2
			};
		}

		protected override Padding DefinePadding()
		{
			return new Padding(1, 0);
		}
		#endregion
	}
}
