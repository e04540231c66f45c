/*
 * Wraps another element image and scales it to a requested width and height. The constructor fixes
 * per-axis factors once, copying the original's state count and current state; DefineShapes and
 * DefinePadding pass those factors to GetResized on each shape and on the padding.
 */
#region using
using System;
using System.Linq;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;
using System.Drawing;
#endregion

namespace Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages
{
	[Serializable]
	class ResizedSchemeElementImage: SchemeElementImage
	{
		public ResizedSchemeElementImage(SchemeElementImage originalImage, int width, int height)
			: base(originalImage.StateCount)
		{
            if (originalImage == null) throw new ArgumentNullException("originalImage");
			
			_originalImage = originalImage;
			StateIndex = originalImage.StateIndex;
			// Casting width to float keeps the division fractional: width 30 over an original
			// Width of 24 gives 1.25, not 1.
			_resizeFactor = new PointF((float)width/_originalImage.Width,(float)height/_originalImage.Height);
		}

		#region Overrides of SchemeElementImage
		protected override IEnumerable<Shape> DefineShapes(int stateIndex)
		{
			// Select is deferred, so shapes are resized each time the result is enumerated.
			return _originalImage.GetShapes(stateIndex).Select(shape => shape.GetResized(_resizeFactor));
		}

		protected override Padding DefinePadding()
		{
			return _originalImage.Padding.GetResized(_resizeFactor);
		}
		#endregion
		#region Closed
		private readonly SchemeElementImage _originalImage;
		private readonly PointF _resizeFactor;
		#endregion
	}
}
