/*
 * Keeps an element's size as two float CZG parameters plus an original image that is not drawn
 * directly. Each read of Image asks that image for a version fitted to the current rounded width
 * and height. Width and Height are integer views over the floats, and the state index lives on the
 * original image, not on the element.
 */
using System;
using System.Drawing;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    /// <summary>
    /// Represents a scheme element with given image.
    /// </summary>
    [Serializable]
    public abstract class SchemeElementWithImage : MnemoSchemeElement
    {
        private SchemeElementImage _originalImage;

        #region size parameters

        public override int Width
        {
            // Math.Round uses banker's rounding, so a PreciseWidth of 10.5 reads as 10 and 11.5
            // reads as 12. Setting Width stores the integer exactly.
            get { return (int) Math.Round(PreciseWidth); }
            set { PreciseWidth = value; }
        }

        public float PreciseWidth
        {
            get { return GetCzgParameterValue(PreciseWidthParam); }
            set { SetCzgParameterValue(PreciseWidthParam, value); }
        }

        private ICzgParameter<float> PreciseWidthParam { get; set; }

        public override int Height
        {
            get { return (int) Math.Round(PreciseHeight); }
            set { PreciseHeight = value; }
        }

        public float PreciseHeight
        {
            get { return GetCzgParameterValue(PreciseHeightParam); }
            set { SetCzgParameterValue(PreciseHeightParam, value); }
        }

        private ICzgParameter<float> PreciseHeightParam { get; set; }

        #endregion
        
        public override SchemeElementImage Image
        {
            get { return _originalImage.GetFittedToSize(Width, Height); }
        }

        public override bool SizeDifferFromOrdinary
        {
            get { return _originalImage.Bounds != Bounds; }
        }

        public int StateIndex
        {
            get { return _originalImage.StateIndex; }
            // Held by the image object, so after ChangeImage the value comes from the new image,
            // not from the one set before.
            set { _originalImage.StateIndex = value; }
        }

        public override Size Bounds
        {
            get { return new Size(Width, Height); }
        }

        protected SchemeElementWithImage(SchemeElementImage image)
        {
            // A null image is rejected up front, since the size defaults below and every later
            // Image, Bounds comparison and StateIndex access read it.
            if (image == null) throw new ArgumentNullException("image");

            _originalImage = image;
            PreciseWidthParam = CreateCzgParameter(defaultValue: (float) image.Width);
            PreciseHeightParam = CreateCzgParameter(defaultValue: (float) image.Height);
            PreciseWidth = image.Width;
            PreciseHeight = image.Height;
        }

        protected void ChangeImage(SchemeElementImage image)
        {
            // The old image's shapes are cleared before the swap. The size parameters stay as they
            // are, so the new image is fitted to the element's current size, not its own.
            _originalImage.ClearShapes();
            _originalImage = image;
        }
    }
}
