/*
 * Draws scheme elements onto a GDI+ Graphics supplied at construction, and each call leaves the
 * Transform as it found it. An element image is drawn shape by shape, shifted by the image padding
 * and then by each shape's offset. Each shape with a positive stroke thickness gets its own figure
 * painter. Composite elements paint their children through PaintElements, which places each child
 * in the parent's coordinate space and calls back into this painter, so nesting recurses on the
 * same Graphics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using System.Drawing;
using System.Drawing.Drawing2D;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Figures;
using Melrevio.CZGLib.CZG2.MnemoScheme.ElementImages.Shapes;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.Common;
using Syrotec.AltFXtension;
using System.Drawing.Text;

namespace Melrevio.MnemoArt.MnemoSchemeDrawing
{
    public class GDIMnemoSchemeElementPainter : IMnemoSchemeElementPainter
    {
        private readonly Graphics graphics;

        public GDIMnemoSchemeElementPainter(Graphics graphics)
        {
            this.graphics = graphics;
        }

        /// <summary>
        /// The transform is saved before the null check. The early return happens before any
        /// change, so both exits leave the Graphics as it was.
        /// </summary>
        public void Paint(MnemoSchemeElement schemeElement, int stateIndex)
        {
            var currentTransform = graphics.Transform;
            if (schemeElement.Image == null)
                return;
            graphics.TranslateTransform((float)schemeElement.Image.Padding.Left, (float)schemeElement.Image.Padding.Top);

            IEnumerable<Shape> shapesToPaint =
                schemeElement.Image.GetShapes(stateIndex).Where(item => item.StrokeThickness > 0);
            foreach (Shape s in shapesToPaint)
            {
                // Saved for each shape and restored below, so one shape's offset never adds to the
                // next shape's.
                var matrix = graphics.Transform;
                graphics.TranslateTransform(s.Offset.X, (float)s.Offset.Y);
                var painter = new GDIMnemoSchemeFigurePainter(graphics, s.StrokeThickness, s.FillNeeded);
                foreach (Figure figure in s.Figures)
                {
                    figure.Paint(painter);
                }
                graphics.Transform = matrix;
            }

            graphics.Transform = currentTransform;
        }

        public void Paint(LabelElement labelElement)
        {
            float scaledsize = (float)(1.0416666269302368 * labelElement.FontSize/DpiScale.GetScaledSize(100));
            using (var fontNosegment = new Font("Segoe UI",scaledsize , GraphicsUnit.Inch))
            using (var fontSegment = new Font("Segoe UI", scaledsize , FontStyle.Underline , GraphicsUnit.Inch))
            {
                graphics.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
              
                // Link elements get the underlined font. Only the exact string "#FF000000" gives
                // black text; any other colour string, including null, draws white.
                graphics.DrawString(labelElement.Text, labelElement is LinkElement? fontSegment:fontNosegment,
                    string.Equals(labelElement.TextColorString,"#FF000000")?Brushes.Black:Brushes.White , 0, 0);
            }
        }

        public void Paint(UserElement userElement, int stateIndex)
        {
            // stateIndex is not used here; the children are painted as they stand.
            PaintElements(userElement.Elements);
        }

        public void Paint(UserDynamicElement userDynamicElement, int stateIndex)
        {
            if (stateIndex.NotInRange(0, userDynamicElement.States.Count - 1))
                throw new ArgumentOutOfRangeException("stateIndex");
            PaintElements(userDynamicElement.States[stateIndex].Elements);
        }

        private void PaintElements(IEnumerable<MnemoSchemeElement> elements)
        {
            foreach (var element in elements)
            {
                // Each child's placement is built up from identity. It is rotated about its own
                // centre, then moved to X,Y, and the parent transform is appended last, so child
                // coordinates are relative to the parent. For Width 40, Height 20 and angle 90,
                // the centre (20,10) is moved to the origin, rotated, and moved back before the
                // X,Y shift.
                var cash = graphics.Transform;
                graphics.ResetTransform();
                if (element.RotationAngle != 0)
                {
                    graphics.TranslateTransform(-(float)element.Width / 2f, -(float)element.Height / 2f, MatrixOrder.Append);
                    graphics.RotateTransform((float)element.RotationAngle, MatrixOrder.Append);
                    graphics.TranslateTransform(element.Width / 2f, element.Height / 2f, MatrixOrder.Append);
                    
                }
                graphics.TranslateTransform((float)element.X, (float)element.Y, MatrixOrder.Append);
                graphics.MultiplyTransform(cash, MatrixOrder.Append);
                // Nested children are always painted in state 0, whatever state the parent was
                // given.
                element.Paint(this, 0);
                graphics.Transform = cash;
            }
        }
    }
}
