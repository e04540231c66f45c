/*
 * Scheme terminal drawn as a circle with exactly one connector. An In terminal carries an output
 * connector, and an Out terminal carries an input connector. The constructor maps the connector
 * type to CommonElementType, places the circle so SpaceValue is left free on the connector side,
 * adds the connector and sets the signal type to bool. SetSignalType rebuilds Name from a
 * direction prefix and a type suffix and passes the type on to the parent twin connector. Save
 * writes the type and the connector Tag; Load rebuilds the primitives, trims them to one connector
 * and restores the Tag. Draw and GetRegion place the caption, Name plus a 1-based number, centred
 * above the circle.
 */
namespace LogicEditor.Graph.LogicElements
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using Syrotec.AltFXtension;
    using Melrevio.Common;
    using System.Windows.Forms;

    /// <summary>
    /// Вход/выход
    /// </summary>
    [Serializable]
    public class InOutElement : LogicalElement
    {
        /// <summary>
        /// The circle primitive, which Copy and Load expect at Primitives[BorderElementIndex].
        /// </summary>
        private PrimCircle _border;
        /// <summary>
        /// Size of the connector square; AddConnector also uses its width and height to offset the
        /// connector.
        /// </summary>
        private static readonly Size ConnectorSize = new Size(5, 5);
        /// <summary>
        /// Shared by all instances. Every constructor overwrites it with ConnectedLineLength plus
        /// the connector width, but the base constructor call reads it before that happens, so it
        /// adds whatever value was last stored (20 before any instance exists).
        /// </summary>
        public static int SpaceValue = 20;
        private const int BorderElementIndex = 0;
        /// <summary>
        /// Kept so Copy can rebuild the element with the same direction.
        /// </summary>
        private readonly ConnectorType _connectorType;
        /// <summary>
        /// Attribute that stores CommonElementType.
        /// </summary>
        private const string XmlAttributeNameCommonElementType = "CommonElementType";
        /// <summary>
        /// Attribute that stores the connector's Tag.
        /// </summary>
        private const string XmlProtectName = "Tag";

        /// <summary>
        /// Коннектор.
        /// </summary>
        public BlockConnector Connector
        {
            get
            {
                // Returns the first input if there is one, otherwise the first output, or null
                // when both lists are empty.
                return _inputs.Any() ? _inputs.FirstOrDefault() : _outputs.FirstOrDefault();
            }
            internal set
            {
                // Replaces slot 0 of whichever list is non-empty and does nothing when both are
                // empty. Primitives are not touched, which is why Copy adds the connector
                // separately.
                if (_inputs.Any())
                    _inputs[0] = value;
                else if (_outputs.Any())
                    _outputs[0] = value;
            }
        }

        /// <summary>
        /// Тип <see cref="InOutElement"/>.
        /// </summary>
        public CommonElementType CommonElementType { get; set; }

        /// <summary>
        /// Является ли элемент входом.
        /// </summary>
        public bool IsIn => CommonElementType == CommonElementType.InConn;

        /// <summary>
        /// True for a terminal whose connector is an input.
        /// </summary>
        public bool IsOut => CommonElementType == CommonElementType.OutConn;

        public InOutElement(
            Point location,
            Size boxsize,
            ConnectorType connType,
            int number,
            string lbl)
            : base(location, Size.Add(boxsize, new Size(SpaceValue, 0)))
        {
            // Kept for Copy.
            _connectorType = connType;

            // The mapping is inverted: an In connector makes an OutConn terminal and an Out
            // connector makes an InConn terminal. Any other ConnectorType throws at the dictionary
            // indexer.
            CommonElementType = new Dictionary<ConnectorType, CommonElementType>
            {
                { ConnectorType.In, CommonElementType.OutConn },
                { ConnectorType.Out, CommonElementType.InConn }
            }[_connectorType];
            ElementType = ElementType.Common;
            Name = string.Empty;
            var lineLength = PrimConnector.ConnectedLineLength;
            var connectorSize = ConnectorSize;
            // From here on SpaceValue is the line length plus the connector width.
            SpaceValue = lineLength + connectorSize.Width;
            ElementType = ElementType.Common;
            // An OutConn circle starts at SpaceValue, leaving room for the connector on the left;
            // an InConn circle starts at 0, leaving room on the right. Example: boxsize 30x30 with
            // SpaceValue 20 gives Size 50x30 and a 30x30 circle.
            switch (CommonElementType)
            {
                case CommonElementType.OutConn:
                    Name = "Out";
                    _border = new PrimCircle(new Rectangle(new Point(SpaceValue, 0), Size.Subtract(Size, new Size(SpaceValue, 0))));
                    break;
                case CommonElementType.InConn:
                    Name = "In";
                    _border = new PrimCircle(new Rectangle(new Point(0, 0), Size.Subtract(Size, new Size(SpaceValue, 0))));
                    break;
            }
            // The dictionary yields only these two types, so one of the cases has set _border.
            _border.Parent = this;

            SettingVisible = true;

            // The circle is added before the connector because Copy and Load look for it at
            // BorderElementIndex.
            AddPrimitive(_border);
            // Adds the single connector with bit number 0, the caller's number and label, and a
            // direct line.
            AddConnector(_connectorType, 0, string.Empty, number, lbl, ConnectLineMode.Direct);
            // Sets the default bool type, which also fixes Name.
            SetSignalType(SchemeSignalType.@bool);
        }

        public void SetSignalType(SchemeSignalType sType)
        {
            // Name is reset to its direction prefix first, so repeated calls do not pile up
            // suffixes. Example: an OutConn set to float becomes "OutFloat", and setting bool
            // later gives "Out".
            switch (CommonElementType)
            {
                case CommonElementType.OutConn:
                    Name = "Out";
                    break;
                case CommonElementType.InConn:
                    Name = "In";
                    break;
            }
            switch (sType)
            {
                case SchemeSignalType.dp:
                    Name += "DP";
                    break;
                case SchemeSignalType.@float:
                    Name += "Float";
                    break;
            }
            // The twin connector gets the same type so both ends agree.
            Connector.SignalType = sType;
            if (Connector.ParentTwinConnector != null)
                Connector.ParentTwinConnector.SignalType = sType;
        }

        #region Methods

        /// <summary>
        /// Создает элемент входа.
        /// </summary>
        /// <returns></returns>
        public static InOutElement CreateInElement()
        {
            // An In terminal is built from an Out connector.
            return new InOutElement(Point.Empty, Size.Empty, ConnectorType.Out, 0, "");
        }

        public static InOutElement CreateInElement(Point location, Size boxsize, int number, string lbl = "")
        {
            return new InOutElement(location, boxsize, ConnectorType.Out, number, lbl);
        }

        /// <summary>
        /// Создает элемент выхода.
        /// </summary>
        public static InOutElement CreateOutElement()
        {
            // An Out terminal is built from an In connector.
            return new InOutElement(Point.Empty, Size.Empty, ConnectorType.In, 0, "");
        }

        public static InOutElement CreateOutElement(Point location, Size boxsize, int number, string lbl = "")
        {
            return new InOutElement(location, boxsize, ConnectorType.In, number, lbl);
        }

        /// <summary>
        /// Имеет ли коннектор элемента номер <paramref name="number"/>?
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public bool Contain(int number)
        {
            // Compares the stored number; Draw shows it plus one.
            return Connector.InOutNumber == number;
        }

        /// <summary>
        /// Получить курсор с координат.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="mousepos"></param>
        /// <returns></returns>
        public override Cursor GetCursorAt(int x, int y, ref MousePos mousepos)
        {
            var cursor = base.GetCursorAt(x, y, ref mousepos);
            // In emulation, a point inside the element that the base did not already mark as a
            // hand makes the connector active and shows the hand cursor.
            if (cursor != Cursors.Hand && ContainsPoint(x, y) && Emulation)
            {
                ActivePrimitive = Connector;
                return Cursors.Hand;
            }
            return cursor;
        }

        public override IList<PrimConnector> OutConnectors()
        {
            // Only In terminals report an output connector; Out terminals return null, not an
            // empty list.
            return IsIn ? new PrimConnector[] { Connector } : null;
        }

        /// <summary>
        /// Скопировать входы/выходы.
        /// </summary>
        /// <returns></returns>
        public override LogicSchemeObject Copy()
        {
            // The new element builds its own circle and connector in the same direction.
            var result = new InOutElement(Point.Empty, Size.Empty, _connectorType, 0, "");
            CopyPropertiesTo(result);
            result.CommonElementType = CommonElementType;
            // _border is re-read from the copy's primitives so it refers to the copy's circle
            // after CopyPropertiesTo.
            result._border = (PrimCircle)result.Primitives[BorderElementIndex];
            // The copied connector replaces the one from the constructor in the connector list.
            result.Connector = (BlockConnector)Connector.Copy();
            result.Connector.Parent = result;
            // All connectors are removed from the primitives and the copy is added, leaving
            // exactly one connector.
            result.RemoveAllPrimitives(prim => prim is BlockConnector);
            result.AddPrimitive(result.Connector);

            return result;
        }

        /// <summary>
        /// Являются ли параметры данного элемента эквивалентными параметрам элемента <paramref name="element"/>.
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public override bool ParamsEqual(LogicalElement element)
        {
            var el = element as InOutElement;
            // Terminal types must match as well as the base parameters.
            return el != null && el.CommonElementType == CommonElementType && base.ParamsEqual(el);
        }

        public override void EndTranslate()
        {
            base.EndTranslate();
            // After a move, the connected line is repositioned to the connector.
            Connector.RelocateConnectedLine();
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Сохранить в xml-представлении.
        /// </summary>
        /// <returns></returns>
        public override XElement Save(XElement parentElement)
        {
            var element = base.Save(parentElement);
            element.SetAttributeValue(XmlAttributeNameCommonElementType, CommonElementType);

            // The connector's Tag is stored on the element node.
            element.SetAttributeValue(XmlProtectName, Connector.Tag);
            return element;
        }

        /// <summary>
        /// Загрузить из xml-представления.
        /// </summary>
        public override void Load(XmlNode xmlNode)
        {
            // Primitives built by the constructor are cleared so the loaded ones are not added on
            // top of them.
            RemoveAllPrimitives();
            base.Load(xmlNode);
            // The circle is expected first; otherwise a message is shown and _border keeps its
            // previous value.
            if (Primitives[0] is PrimCircle)
                _border = (PrimCircle)Primitives[BorderElementIndex];
            else
                MessageBox.Show("Не удалось сослаться на Border-примитив. Обратитесь к разработчику ПО.");
            // The attribute is required: if GetNamedItem returns null, reading Value throws.
            CommonElementType = (CommonElementType)Enum.Parse(typeof(CommonElementType), xmlNode.Attributes.GetNamedItem(XmlAttributeNameCommonElementType).Value);

            var connectors = Primitives.OfType<BlockConnector>().ToList();
            // Only one connector may remain: a connected one is kept when present; otherwise
            // removal by index starts at 1, so the first is kept.
            if (connectors.Count > 1)
            {
                var connectedConnector = connectors.FirstOrDefault(conn => conn.Connected);
                if (connectedConnector != null)
                    RemoveAllPrimitives(prim => prim is BlockConnector && prim != connectedConnector);
                else
                    1.UpTo(connectors.Count - 1).ToList().ForEach(num => RemovePrimitive(connectors[num]));
            }

            // First throws if the loaded primitives hold no connector.
            Connector = Primitives.OfType<BlockConnector>().First();
            Connector.Tag = (string)LogicPersistingHelper.ReadAttribute(xmlNode, XmlProtectName);
        }

        #endregion

        #region Overrides of LogicSchemeObject

        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null)
                return;

            // The circle and the connector are drawn before the caption.
            DrawPrimitives(rectangle);  //рисуем примитивы

            var absolutePoint = _border.GetAbsoluteLocation();
            var left = absolutePoint.X;
            var top = absolutePoint.Y;
            var lblWidth = (int)Math.Round(_border.Width * ScaleX);
            // The number is shown 1-based and omitted when negative. Example: InOutNumber 2 with
            // Name "In" gives "In3".
            var numberCaption = (Connector.InOutNumber >= 0) ? (Connector.InOutNumber + 1).ToString() : string.Empty;
            var nameSize = Canvas.MeasureString($"{Name}{numberCaption}", CaptionFont);
            // The caption is centred horizontally over the circle and sits one font height plus 1
            // px above it.
            Canvas.DrawString($"{Name}{numberCaption}", CaptionFont, Pen.Brush, (float)Math.Round(left + (lblWidth - nameSize.Width) / 2), top - CaptionFont.Height - 1);
        }

        public override Graphics Canvas
        {
            get
            {
                return base.Canvas;
            }
            protected set
            {
                // Bounds are marked as changed only the first time a non-null canvas is attached;
                // later assignments do not set the flag.
                if (base.Canvas == null && value != null)
                    BoundsChanged = true;
                base.Canvas = value;
            }
        }

        /// <summary>Область значений элемента.</summary>
        public override SimpleRegion GetRegion(bool emulation)
        {
            var region = base.GetRegion(emulation);
            // Without a circle only the base region is returned.
            if (_border == null) return region;
            var absolutePoint = emulation ? _border.GetAbsoluteEmulationLocation() : _border.GetAbsoluteLocation();
            var left = absolutePoint.X;
            var top = absolutePoint.Y;
            // _border is known to be non-null here, so the scaled circle width is used.
            var lblWidth = _border != null ? (int)Math.Round(_border.Width * ScaleX) : Width;
            var numberCaption = (Connector.InOutNumber >= 0) ? (Connector.InOutNumber + 1).ToString() : string.Empty;
            // Text is measured through DpiScale without scaling and rounded up in the rectangle
            // below.
            var nameSize = DpiScale.GetStringSizeWithoutScale(Canvas, $"{Name}{numberCaption}", CaptionFont);
            // Mirrors Draw's caption placement, so the region covers the drawn text.
            var lblRect = new Rectangle((int)Math.Round(left + (lblWidth - nameSize.Width) / 2), top - CaptionFont.Height - 1, (int)Math.Ceiling(nameSize.Width), (int)Math.Ceiling(nameSize.Height));
            region.Union(lblRect);

            return region;
        }

        #endregion

        #region Methods
        public void AssignParentTwinConnector(BlockConnector connector)
        {
            // The signal is copied only from a connected twin, and this connector's type is then
            // pushed onto the twin.
            Connector.ParentTwinConnector = connector;
            if (connector.Connected)
                Connector.Signal = connector.Signal;
            Connector.ParentTwinConnector.SignalType = Connector.SignalType;
        }

        /// <summary>
        /// Добавить коннектор (вход/выход).
        /// </summary>
        public void AddConnector(ConnectorType connType, int bitnumber, string inoutname, int inoutnumber, string lbl,
            ConnectLineMode connLineMode, SchemeSignalType signalType = SchemeSignalType.@bool)
        {
            BlockConnector connector = null;
            // The connector is centred vertically at half the height. Example: Height 30 gives
            // Math.Round(12.5), which is 12 under banker's rounding.
            double middleHeight = Height / 2.0;
            switch (connType)
            {
                case ConnectorType.In:
                    // An input connector sits left of the circle by the line length plus the
                    // connector width; an output connector sits right of the circle by the line
                    // length.
                    connector = new BlockConnector(Canvas,
                        new Rectangle(_border.Left - PrimConnector.ConnectedLineLength - ConnectorSize.Width,
                            (int)Math.Round(middleHeight - ConnectorSize.Height / 2.0),
                            ConnectorSize.Width,
                            ConnectorSize.Height), bitnumber,
                        inoutname,
                        inoutnumber);
                    _inputs.Add(connector);
                    break;
                case ConnectorType.Out:
                    connector = new BlockConnector(Canvas,
                        new Rectangle(_border.Right + PrimConnector.ConnectedLineLength,
                            (int)Math.Round(middleHeight - ConnectorSize.Height / 2.0),
                            ConnectorSize.Width,
                            ConnectorSize.Height),
                        bitnumber,
                        inoutname,
                        inoutnumber);
                    _outputs.Add(connector);
                    break;
            }
            // Any other connector type adds nothing.
            if (connector == null)
                return;
            // The connector inherits this element's scale and colours so it draws consistently
            // with the element.
            connector.Parent = this;
            connector.connectLineMode = connLineMode;
            connector.ConnectorType = connType;
            connector.Label = lbl;
            connector.ScaleX = ScaleX;
            connector.ScaleY = ScaleY;
            connector.Color = Color;
            connector.BackColor = BackColor;
            connector.SignalType = signalType;
            AddPrimitive(connector);
        }

        /// <summary>
        /// Удалить все коннекторы со схемы.
        /// </summary>
        public void RemoveConnectors()
        {
            // Connectors are removed from both the primitives and the two lists, leaving only the
            // circle.
            RemoveAllPrimitives(prim => prim is BlockConnector);
            _inputs.Clear();
            _outputs.Clear();
        }

        #endregion
    }
}
