/*
 * Draws a straight line between two points stored relative to the line's Location, scaled by
 * ScaleX and ScaleY and offset by the absolute location when drawn or hit-tested. Outside
 * emulation, GetCursorAt detects grabs on either 4-pixel endpoint handle or on the line body. A
 * grabbed endpoint is remembered so that EndChangeLocation can move it by the drag distance
 * converted back to unscaled units. The endpoints are saved to and loaded from a Line child
 * element of the primitive's XML.
 */
namespace LogicEditor.Graph.LogicElements
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// Линия союстоящая из двух точек с координатами относительно текущего блока.
    /// (без особых атрибутов)
    /// </summary>
    [Serializable]
    public class SimpleLine : LogicSchemePrimitive
    {
        #region XML атрибуты

        /// <summary>
        /// Имя элемента - линия
        /// </summary>
        const string XmlTagNameLine = "Line";

        /// <summary>
        /// X координата первой точки
        /// </summary>
        const string XmlAttributeLineX1 = "X1";

        /// <summary>
        /// Y координата первой точки
        /// </summary>
        const string XmlAttributeLineY1 = "Y1";
        /// <summary>
        /// X координата второй точки
        /// </summary>
        const string XmlAttributeLineX2 = "X2";
        /// <summary>
        /// Y координата второй точки
        /// </summary>
        const string XmlAttributeLineY2 = "Y2";

        #endregion

        public Rectangle Rect { get; set; }

        public Point StartPoint { get; set; }

        public Point EndPoint { get; set; }

        public SimpleLine(Point p1, Point p2)
        {
            PrimitiveType = PrimitiveType.SimpleLine;
            // Location is p1 and both points are stored relative to it, so StartPoint is always
            // (0,0) after construction while EndPoint may be negative: p1 (10,20) and p2 (4,30)
            // give Location (10,20), Size (6,10) and EndPoint (-6,10).
            Location = new Point(p1.X, p1.Y);
            EmulationLocation = Location;
            Size = new Size(Math.Abs(p2.X - p1.X), Math.Abs(p2.Y - p1.Y));
            EmulationSize = Size;
            StartPoint = Point.Subtract(p1, new Size(Location));
            EndPoint = Point.Subtract(p2, new Size(Location));

            MinimumSize = new Size(0, 0);
        }

        /// <summary>
        /// Принадлежит ли указанная точка выделенному объекту. Объект нужно выделить кликнув на него.
        /// Выделится та линия, которая ближе всего к курсору.
        /// </summary>
        /// <param name="x">X координата</param>
        /// <param name="y">Y координата</param>
        /// <returns>True - если принадлежит</returns>
        public override bool ContainsPoint(int x, int y)
        {
            var parentlocation = GetAbsoluteLocation();

            // A vertical line has no slope, so it is hit-tested with a 5-pixel-wide rectangle
            // centred on it and 5 pixels taller than its scaled length: from (0,0) to (0,10) at
            // parent (100,50) and scale 1 the box is (98,50,5,15).
            if (StartPoint.X == EndPoint.X)
            {
                var checkRectangle = new Rectangle(
                    (int)Math.Round(parentlocation.X + StartPoint.X * ScaleX - 2),
                    (int)Math.Round(parentlocation.Y + Math.Min(StartPoint.Y, EndPoint.Y) * ScaleY),
                    5,
                    Math.Abs((int)(StartPoint.Y * ScaleY - EndPoint.Y * ScaleY)) + 5);
                return checkRectangle.Contains(x, y);
            }
            else
            {
                // Otherwise the slope k and intercept b are computed in screen coordinates. The
                // point hits when its y is within 2 pixels of the line at that x and x lies within
                // the endpoints' extent widened by 2. From (0,0) to (10,10) at the origin, k is 1
                // and b is 0, so (5,6) hits at a distance of 1.
                var k = 
                    1.0 * (parentlocation.Y + EndPoint.Y * ScaleY - (parentlocation.Y + StartPoint.Y * ScaleY))
                    / (parentlocation.X + EndPoint.X * ScaleX - (parentlocation.X + StartPoint.X * ScaleX));
                var b = parentlocation.Y + StartPoint.Y * ScaleY - k * (parentlocation.X + StartPoint.X * ScaleX);

                var Y = k * x + b;

                var lessX = 
                    StartPoint.X < EndPoint.X 
                        ? (int)Math.Round(parentlocation.X + StartPoint.X * ScaleX)
                        : (int)Math.Round(parentlocation.X + EndPoint.X * ScaleX);
                var greatX = 
                    StartPoint.X > EndPoint.X
                        ? (int)Math.Round(parentlocation.X + StartPoint.X * ScaleX)
                        : (int)Math.Round(parentlocation.X + EndPoint.X * ScaleX);

                return Math.Abs(Y - y) <= 2 && x >= lessX - 2 && x <= greatX + 2;
            }
        }

        /// <summary>
        /// Выбирает указатель курсора при перемещении его по этому заначению.
        /// </summary>
        /// <param name="x">X координата</param>
        /// <param name="y">Y координата</param>
        /// <param name="mousepos">Что подвинуть при перемещении мыши.</param>
        /// <returns>Указатель курсора</returns>
        public override Cursor GetCursorAt(int x, int y, ref MousePos mousepos)
        {
            // Handles and body respond only outside emulation; in emulation the default cursor is
            // returned and mousepos is left unchanged.
            if (!Emulation)
            {
                var sp = GetAbsoluteLocation();
                // The start handle is tested first, so where both handles overlap the start point
                // is chosen; the hit point is remembered in _selectedPoint for EndChangeLocation.
                var PtStart = new Rectangle((int)Math.Round(sp.X + StartPoint.X * ScaleX - 2),
                                            (int)Math.Round(sp.Y + StartPoint.Y * ScaleY - 2),
                                              4,
                                              4);
                if (PtStart.Contains(x, y))
                {
                    mousepos = MousePos.LineEndPoint;
                    _selectedPoint = StartPoint;
                    return Cursors.Hand;

                }

                var PtEnd = new Rectangle((int)Math.Round(sp.X + EndPoint.X * ScaleX - 2),
                    (int)Math.Round(sp.Y + EndPoint.Y * ScaleY - 2),
                    4,
                    4);
                if (PtEnd.Contains(x, y))
                {
                    mousepos = MousePos.LineEndPoint;
                    _selectedPoint = EndPoint;
                    return Cursors.Hand;
                }

                // A hit on the body rather than a handle reports MousePos.None with the move
                // cursor.
                if (ContainsPoint(x, y))
                {
                    mousepos = MousePos.None;
                    return Cursors.SizeAll;
                }
            }
            return Cursors.Default;
        }

        #region Смещение курсора и процесс сохранения

        /// <summary>
        /// Value of the endpoint grabbed in GetCursorAt; EndChangeLocation moves each endpoint
        /// whose value equals it.
        /// </summary>
        private Point _selectedPoint = Point.Empty;

        /// <summary>
        /// Drag offset accumulated by ChangeLocation and cleared by EndChangeLocation.
        /// </summary>
        private Point _currentDLoc = new Point(0, 0);

        internal void ChangeLocation(int dx, int dy)
        {
            if (!(dx == 0 && dy == 0))
            {
                _currentDLoc.Offset(dx, dy);
            }
        }

        internal void EndChangeLocation(int dx, int dy)
        {
            // The screen delta is divided by the scale to get line units, so at ScaleX 2 a drag of
            // 10 pixels moves the point 5 units. Matching is by value, so endpoints at the same
            // position move together.
            if (StartPoint.Equals(_selectedPoint))
                StartPoint = new Point((int)Math.Round(StartPoint.X + (dx/ScaleX)), (int)Math.Round(StartPoint.Y + (dy/ScaleY)));
            if (EndPoint.Equals(_selectedPoint))
                EndPoint = new Point((int)Math.Round(EndPoint.X + (dx/ScaleX)), (int)Math.Round(EndPoint.Y + (dy/ScaleY)));
            _currentDLoc = Point.Empty;
        }

        #endregion

        protected override LogicSchemeObject CreateInstanceForCopy()
        {
            // An empty line is created here and filled by CopyPropertiesTo.
            return new SimpleLine(Point.Empty, Point.Empty);
        }

        /// <summary>
        /// Скопировать все поля и свойства на другой объект.
        /// </summary>
        /// <param name="p">Другой объект.</param>
        protected override void CopyPropertiesTo(LogicSchemeObject p)
        {
            base.CopyPropertiesTo(p);
            var ssl = p as SimpleLine;
            if (ssl == null) return;
            ssl.Rect = Rect;
            ssl.StartPoint = StartPoint;
            ssl.EndPoint = EndPoint;
        }


        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null) return;
            var parentLocation = GetAbsoluteLocation();
            // Each endpoint is scaled, offset by the absolute location and rounded to whole
            // pixels.
            Canvas.DrawLine(Pen,
                (int)Math.Round(parentLocation.X + StartPoint.X * ScaleX),
                (int)Math.Round(parentLocation.Y + StartPoint.Y * ScaleY),
                (int)Math.Round(parentLocation.X + EndPoint.X * ScaleX),
                (int)Math.Round(parentLocation.Y + EndPoint.Y * ScaleY));
        }

        public override void DrawSelectDecoration()
        {
            if (Canvas != null)
            {
                var parentLocation = GetAbsoluteLocation();

                // The 4x4 squares drawn here match the handle rectangles that GetCursorAt
                // hit-tests.
                const int offset = 2;
                var rectangles =
                    new[]
                        {
                                new Rectangle((int)Math.Round(parentLocation.X + StartPoint.X * ScaleX) - offset,
                                (int)Math.Round(parentLocation.Y + StartPoint.Y * ScaleY) - offset, 4, 4),
                                new Rectangle((int)Math.Round(parentLocation.X + EndPoint.X * ScaleX) - offset,
                                (int)Math.Round(parentLocation.Y + EndPoint.Y * ScaleY) - offset, 4, 4)
                        };

                Canvas.DrawRectangle(Pens.Black, rectangles[0]);
                Canvas.DrawRectangle(Pens.Black, rectangles[1]);
            }
        }


        public override string GetXmlTagNameRoot()
        {
            return XmlTagNameRoot;
        }

        public override XElement Save(XElement parentElement)
        {
            var el = base.Save(parentElement);
            // Points are written relative to Location, as they are stored.
            var xmlElementLine = new XElement(XmlTagNameLine);
            xmlElementLine.SetAttributeValue(XmlAttributeLineX1, StartPoint.X.ToString());
            xmlElementLine.SetAttributeValue(XmlAttributeLineY1, StartPoint.Y.ToString());
            xmlElementLine.SetAttributeValue(XmlAttributeLineX2, EndPoint.X.ToString());
            xmlElementLine.SetAttributeValue(XmlAttributeLineY2, EndPoint.Y.ToString());
            el.Add(xmlElementLine);
            return el;
        }

        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);
            // Any Line child sets the points; if several exist, the last one wins.
            foreach (XmlNode nd in xmlNode.ChildNodes)
            {
                if (nd.Name == XmlTagNameLine)
                {
                    StartPoint = new Point(Convert.ToInt32(nd.Attributes.GetNamedItem(XmlAttributeLineX1).Value),
                                            Convert.ToInt32(nd.Attributes.GetNamedItem(XmlAttributeLineY1).Value));
                    EndPoint = new Point(Convert.ToInt32(nd.Attributes.GetNamedItem(XmlAttributeLineX2).Value),
                                            Convert.ToInt32(nd.Attributes.GetNamedItem(XmlAttributeLineY2).Value));
                }
            }
            // Emulation starts from the loaded position, as in the constructor.
            EmulationLocation = Location;
        }
    }
}
