/*
 * Draws a nonvolatile RS trigger with caption "DS" on top of the base RS trigger element: S and R
 * labels in the upper and lower halves, a "Trom" label, a vertical divider at 30% of the scaled
 * width, a horizontal divider at half height, then every child primitive.
 */
using System;
using System.Drawing;
using Melrevio.CZGLib.CZG.Version;

namespace LogicEditor.Graph.LogicElements
{
	[Serializable]
	public class NonvolatileRSTriggerByR : RSTriggerByRElement
	{
		public NonvolatileRSTriggerByR(Point location, Size boxSize)
			: base(location, boxSize)
		{
			Name = "DS";
			CommonElementType = CommonElementType.NonvolatileRSTriggerByR;
			ConfigVersion = "4.1.0.0";
		}

		/// <summary>
		/// Delegates with an empty Point and Size.
		/// </summary>
		public NonvolatileRSTriggerByR() : this(new Point(), new Size()) { }

		public override void Draw(Rectangle rectangle)
		{
			// Without a canvas nothing is drawn, child primitives included.
			if (Canvas == null) return;


			var loc = Border.GetAbsoluteLocation();
			int xbase = loc.X;
			int ybase = loc.Y;
			int sizewidth = (int)Math.Round(Border.Width * ScaleX);
			int sizeheight = (int)Math.Round(Border.Height * ScaleY);
			// Half the scaled height, e.g. ybase 100 and sizeheight 40 give 120.
			int heightvisu = (int)Math.Round(ybase + 0.5 * sizeheight);
			// 30% across, e.g. xbase 50 and sizewidth 100 give 80.
			int width01 = (int)Math.Round(xbase + 0.3 * sizewidth);
			using (var fonttext = new Font(Font.Name, 10, Font.Style, Font.Unit))
			{
				var brush = Pen.Brush;
				Canvas.DrawString("S", fonttext, brush, xbase + 1, ybase + 1); //Вход "S"
				Canvas.DrawString("R", fonttext, brush, xbase + 1, heightvisu + 1);//Вход "R"
				Canvas.DrawString("Trom", fonttext, brush, width01 + 1, heightvisu - 5);//Вход Тром

				Canvas.DrawLine(Pen, width01, ybase, width01, ybase + sizeheight);//Первая (вертикальная линия)
				Canvas.DrawLine(Pen, xbase, heightvisu, width01, heightvisu);//Вторая (горизонтальная линия)
				var captionname = Canvas.MeasureString(Name, CaptionFont);
				// Lifted by the 10-point label font height, not by CaptionFont's.
				Canvas.DrawString(Name, CaptionFont, brush, (int)Math.Round((xbase + 0.5 * sizewidth) - captionname.Width / 2), ybase - fonttext.Height - 1);
			}
			foreach (LogicSchemePrimitive l in Primitives)
				l.Draw(rectangle);
		}
	}

}
