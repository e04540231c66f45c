/*
 * Builds one element image as a single path with stroke width 2: a vertical Line at x 25 from the
 * top, two Arcs below it, and two PolyLines that rise to y 20 and turn outward to x 52 and x -1.
 * The state index is not read, so every state draws the same.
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
	public class DoubleReactorImage: SchemeElementImage
	{
		#region Overrides of SchemeElementImage
		protected override IEnumerable<Shape> DefineShapes(int stateIndex)
		{
			// All five figures share one PathShape, so they are drawn with the same stroke width.
			yield return new PathShape(new Figure[] {
					new Line(25, 0, 25, 7.5),
					new Arc(10.4, 7.5, 30, 30, -90, 145),
					new Arc(10.6, 7.5, 30, 30, 125, 145),
					new PolyLine(new[] {new Point(34, 35), new Point(34, 20), new Point(52, 20)}
						),
					new PolyLine(new[] {new Point(17, 35), new Point(17, 20), new Point(-1, 20)}
						),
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
