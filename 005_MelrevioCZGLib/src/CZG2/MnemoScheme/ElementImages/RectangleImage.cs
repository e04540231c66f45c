/*
 * Builds one element image from a single Rectangle(2, 2, 20, 20) in a stroke-width-2 path, with
 * padding Padding(1).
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
	public class RectangleImage: SchemeElementImage
	{
		#region Overrides of SchemeElementImage
		/// <summary>
		/// Rectangle resolves to the Figures type unqualified because System.Drawing is not
		/// imported here; the state index is unused.
		/// </summary>
		protected override IEnumerable<Shape> DefineShapes(int stateIndex)
		{
			yield return new PathShape(new Figure[] {
					new Rectangle(2, 2, 20, 20),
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
