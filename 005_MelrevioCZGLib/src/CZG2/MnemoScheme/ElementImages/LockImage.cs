/*
 * Builds a state-dependent element image from three shapes: an outline path of two Arcs and a
 * Line, a filled 4 by 4 Rectangle, and a BoundsShape(31, 19).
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
	public class LockImage: SchemeElementImage
	{
		#region Overrides of SchemeElementImage
		protected override IEnumerable<Shape> DefineShapes(int stateIndex)
		{
			var dimension = new Size(4,4);

			// The first Arc's first argument is 3 for state 0 or 2 and 17 for any other index, so
			// state 1 shifts it by 14.
			yield return new PathShape(new Figure[] {
					new Arc(stateIndex==0||stateIndex==2? 3:17, 0, 14, 14, -180, 180),
					new Arc(0, -5, 20, 24, 0, 180),
					new Line(0, 7, 20, 7),
				}
				){
				StrokeThickness = 1
			};

			// 10 - 4 / 2 = 8, so the square spans 8 to 12 around x 10; Figures.Rectangle is
			// qualified because System.Drawing also declares a Rectangle.
			yield return new PathShape(new Figure[] {
					new Figures.Rectangle(10-dimension.Width/2, 11, dimension.Width, dimension.Height),
				}
				){
				StrokeThickness = 1,
				FillNeeded = true
			};

			yield return new BoundsShape(31,19);
		}

		protected override Padding DefinePadding()
		{
			return new Padding(1);
		}

		/// <summary>
		/// Passes 2 to the base constructor, the slot ResizedSchemeElementImage fills with
		/// StateCount.
		/// </summary>
		public LockImage(): base(2)
		{
		}
		#endregion
	}
}
