/*
 * Link label whose width and height follow the measured size of its text. Any change to Text,
 * FontSize, Width or Height that alters the stored value calls Resize, which measures the text and
 * writes the result back through the Width and Height setters. It also keeps a destination page
 * number, default 1, in a CZG parameter.
 */
using System;
using System.Drawing;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.MnemoScheme.Elements
{
    [Serializable]
    public class LinkElement : LabelElement
    {
        #region override size parameters

        public override int Width
        {
            get { return base.Width; }
            set
            {
                // Any new width triggers Resize, which overwrites it with the measured text width,
                // so assigning 500 leaves the measured value rather than 500. This equality check
                // also stops Resize's own assignment from recursing forever.
                if (base.Width == value) return;
                base.Width = value;
                Resize();
            }
        }

        public override int Height
        {
            get { return base.Height; }
            set
            {
                if (base.Height == value) return;
                base.Height = value;
                Resize();
            }
        }

        public override Size Bounds
        {
            get { return new Size(Width, Height); }
        }

        #endregion

        #region parameters

        public int DestinationPage
        {
            get { return GetCzgParameterValue(DestinationPage_Param); }
            set { SetCzgParameterValue(DestinationPage_Param, value); }
        }

        private readonly ICzgParameter<int> DestinationPage_Param;
        public Boolean DestinationPageErrorFlag = false;

        #endregion

        public LinkElement()
        {
            DestinationPage_Param = CreateCzgParameter(defaultValue: 1);

            // Goes through the overridden Text setter, so a new element is sized to the measured
            // "Link" string from the start.
            Text = "Link";
        }

        #region override text parameters

        public override double FontSize
        {
            get { return base.FontSize; }
            set
            {
                if (base.FontSize == value) return;
                base.FontSize = value;
                Resize();
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                if (base.Text == value) return;
                base.Text = value;
                Resize();
            }
        }

        #endregion

        public override string Description
        {
            get { return Resources.LinkElement; }
        }

        /// <summary>
        /// Measures on a 1 by 1 bitmap's Graphics, used only as a measuring context. The nested
        /// Width and Height assignments re-enter Resize, but the repeat measurement depends only on
        /// Text and FontSize and gives the same numbers, so the equality checks end the chain.
        /// </summary>
        private void Resize()
        {
            using (var b = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(b))
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                using (
                    var f = new Font("Segoe UI", (float) (1.0*FontSize/g.DpiX), FontStyle.Underline, GraphicsUnit.Inch))
                {
                    var size = g.MeasureString(Text, f);
                    Width = (int) Math.Round(size.Width);
                    Height = (int) Math.Round(size.Height);
                }
            }
        }
    }
}
