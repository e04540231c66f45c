/*
 * Builds one element image from a single Line(0, 0, 0, 10) in a stroke-width-2 path, with padding
 * (10, 0, 10, 0).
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
	public class LineImage: SchemeElementImage
	{
		#region Overrides of SchemeElementImage
		protected override Padding DefinePadding()
		{
			return new Padding(10, 0, 10, 0);
		}

		/// <summary>
		/// The state index is not read, so every state looks alike.
		/// </summary>
		protected override IEnumerable<Shape> DefineShapes(int stateIndex)
		{
			yield return new PathShape(new Figure[] {
					new Line(0, 0, 0, 10),
				}
				){
				StrokeThickness = 2
			};
		}
		#endregion
	}
}
