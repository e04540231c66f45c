/*
 * Builds a relay symbol from fixed primitives: a vertical wire broken by a gap, a diagonal contact
 * across that gap, top and bottom horizontal leads ending in small circles on the right, and one
 * input connector on the left edge. All geometry is laid out once in the constructor from the
 * static sizes and SpaceValue. Draw adds the Name caption above the element, and GetRegion grows
 * the outline by the same caption rectangle so hit testing covers it.
 */
using System;
using System.Drawing;
using System.Linq;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Реле (пока-что только на жёсткой линии).
    /// </summary>
    [Serializable]
    public class RelayElement : LogicalElement
    {
        /// <summary>
        /// Stored kind of element; ParamsEqual compares it between relays.
        /// </summary>
        private CommonElementType _commonElementType = CommonElementType.Relay;
        private static int defWidth = 15;
        private static int defHeight = 40;
        private static int circleWidth = 8;
        private static int keyHeight = 10;
        private static int keyWidth = 6;
        private static readonly Size ConnectorSize = new Size (5, 5);
        /// <summary>
        /// Left margin of the symbol: the connected line length plus connector width, so the input
        /// connector and its lead fit left of the wire.
        /// </summary>
        protected static readonly int SpaceValue = PrimConnector.ConnectedLineLength + ConnectorSize.Width;

        /// <summary>
        /// Вид логического элемента (пока-что только реле).
        /// </summary>
        public CommonElementType CommonElementType
        {
            get
            {
                return _commonElementType;
            }
            set
            {
                _commonElementType = value;
            }
        }

        /// <summary>
        /// The relay's single input; the setter replaces slot 0 of the input list rather than
        /// adding one.
        /// </summary>
        public BlockConnector Connector
        {
            get { return _inputs.FirstOrDefault (); }
            internal set { _inputs[0] = value; }
        }

        /// <summary>
        /// Создаёт объект класса.
        /// </summary>
        public RelayElement ()
            : this (new Point (0, 0), new Size (defWidth, defHeight))
        {
        }

        /// <summary>
        /// Создаёт объект класса.
        /// </summary>
        /// <param name="location">Расположение логического элемента (слева вверху).</param>
        /// <param name="boxSize">Размеры контуру логического элемента.</param>
        public RelayElement (Point location, Size boxSize)
            : base (location, new Size (boxSize.Width + SpaceValue + circleWidth + keyWidth / 2, boxSize.Height + circleWidth))
        {
            ElementType = ElementType.Common;
            Name = "Relay";

            // With the default 15 x 40 box the wire x is SpaceValue + 3, and this upper segment
            // runs from y = 4 down to the gap top at 20 - 5 + 4 = 19.
            var line = new SimpleLine (new Point (SpaceValue + keyWidth / 2, circleWidth / 2),
                                       new Point (SpaceValue + keyWidth / 2, boxSize.Height / 2 - keyHeight / 2 + circleWidth / 2));
            line.Parent = this;
            AddPrimitive (line);
            // Lower segment from the gap bottom at 29 down to 44; the 10 px gap between the
            // segments is the contact opening.
            line = new SimpleLine (new Point (SpaceValue + keyWidth / 2, boxSize.Height / 2 + keyHeight / 2 + circleWidth / 2),
                new Point (SpaceValue + keyWidth / 2, boxSize.Height + circleWidth / 2));
            line.Parent = this;
            AddPrimitive (line);
            // Diagonal from the gap bottom on the wire to the gap top 6 px to the left, drawing
            // the open contact.
            line = new SimpleLine (new Point (SpaceValue + keyWidth / 2, boxSize.Height / 2 + keyHeight / 2 + circleWidth / 2),
                new Point (SpaceValue - keyWidth / 2, boxSize.Height / 2 - keyHeight / 2 + circleWidth / 2));
            line.Parent = this;
            AddPrimitive (line);

            // Top and bottom leads run boxSize.Width to the right at y = 4 and y = boxSize.Height
            // + 4, matching the circle centres placed below.
            line = new SimpleLine (new Point (SpaceValue + keyWidth / 2, circleWidth / 2), new Point (SpaceValue + keyWidth / 2 + boxSize.Width, circleWidth / 2));
            line.Parent = this;
            AddPrimitive (line);
            line = new SimpleLine (new Point (SpaceValue + keyWidth / 2, boxSize.Height + circleWidth / 2),
                                   new Point (SpaceValue + keyWidth / 2 + boxSize.Width, boxSize.Height + circleWidth / 2));
            line.Parent = this;
            AddPrimitive (line);

            // Circles are circleWidth wide, placed where each lead ends, at y = 0 and y =
            // boxSize.Height, so their centres sit on the leads.
            var circle = new PrimCircle (new Rectangle (new Point (SpaceValue + keyWidth / 2 + boxSize.Width, 0), new Size (circleWidth, circleWidth)));
            circle.Parent = this;
            AddPrimitive (circle);
            circle = new PrimCircle (new Rectangle (new Point (SpaceValue + keyWidth / 2 + boxSize.Width, boxSize.Height), new Size (circleWidth, circleWidth)));
            circle.Parent = this;
            AddPrimitive (circle);

            BlockConnector connector = null;
            // Height here is the enlarged base height; for 48 the top is 24 - 2.5 = 21.5, which
            // Math.Round takes to 22 by rounding to even.
            connector = new BlockConnector (Canvas, new Rectangle (new Point (0, (int)Math.Round ((double)Height / 2 - ConnectorSize.Height / 2d)), ConnectorSize), -1, "", -1);
            // Adding to _inputs makes this the object returned by Connector.
            _inputs.Add (connector);
            connector.Parent = this;
            connector.connectLineMode = ConnectLineMode.Direct;
            connector.ConnectorType = ConnectorType.In;
            connector.Label = "";
            // Scale and colours are copied from the element so the connector draws consistently
            // with it.
            connector.ScaleX = ScaleX;
            connector.ScaleY = ScaleY;
            connector.Color = Color;
            connector.BackColor = BackColor;
            AddPrimitive (connector);
        }

        /// <summary>
        /// Проверяет параметры объектов на схеме на равенство.
        /// </summary>
        /// <param name="element">объект на схеме, с которым идёт сравнение.</param>
        public override bool ParamsEqual (LogicalElement element)
        {
            // A non-relay always compares unequal; otherwise the kind must match before the base
            // comparison runs.
            var elt = element as RelayElement;
            return elt != null && _commonElementType == elt._commonElementType && base.ParamsEqual (element);
        }

        /// <summary>
        /// Отрисовка элемента в прямоугольнике.
        /// </summary>
        /// <param name="rectangle">Прямоугольник вывода.</param>
        public override void Draw (Rectangle rectangle)
        {
            // Base drawing comes first; without a canvas only the caption is skipped.
            base.Draw (rectangle);
            if (Canvas == null)
                return;
            var loc = GetAbsoluteLocation ();
            var x = loc.X;
            var y = loc.Y;
            var w = (int)Math.Round (Width * ScaleX);
            var nameSize = Canvas.MeasureString (Name, CaptionFont);
            // Name is centred on the scaled width and sits one pixel above the caption font height
            // over the top edge.
            Canvas.DrawString (Name, CaptionFont, Pen.Brush, (int)Math.Round (x + w / 2d - nameSize.Width / 2), y - CaptionFont.Height - 1);
        }

        /// <summary>
        /// Возвращает контур логического элемента.
        /// </summary>
        /// <returns>Контур логического элемента.</returns>
        public override SimpleRegion GetRegion (bool emulation)
        {
            var region = base.GetRegion (emulation);
            if (Canvas == null)
                return region;

            // Emulation mode takes its own absolute location, so the caption area follows
            // whichever layout is asked for.
            var p = emulation ? GetAbsoluteEmulationLocation () : GetAbsoluteLocation ();
            var x = p.X;
            var y = p.Y;
            var w = (int)Math.Round (Width * ScaleX);
            var size = Canvas.MeasureString (Name, CaptionFont);
            // Same rectangle Draw uses for the caption, with width and height rounded up so
            // fractional text extents stay inside.
            var rect = new Rectangle ((int)Math.Round (x + (w - size.Width) / 2.0), y - CaptionFont.Height - 1,
                   (int)Math.Ceiling (size.Width), (int)Math.Ceiling (size.Height));
            region.Union (rect);
            return region;
        }
    }
}
