/*
 * Base for boxed logic functions that draw a short caption centred in their border and carry a
 * common element type. Setting that type chooses the caption and the line mode of the outputs.
 * Disabling the function for compilation recolours the element and the lines on its connectors.
 * Copying and loading apply the type before the caption, so an explicit caption wins over the one
 * the type chooses.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace LogicEditor.Graph.LogicElements
{
    [Serializable]
    public abstract class LogicalFunction : BoxBorderLogicalElement
    {
        protected const Single fSize = 10;

        private Boolean _disabledInCompilation;
        public Boolean DisabledInCompilation
        {
            get => _disabledInCompilation;
            set
            {
                // Setting the current value again does nothing, so no lines are recoloured.
                if (value == _disabledInCompilation) return;
                _disabledInCompilation = value;
                Color = value ? Color.LightGray : Color.Black;
                // The input lines are collected once. Disabling calls SetColorToUnusedLines on
                // each root line, while enabling recolours the whole root line.
                List<ComplexLine> connectedLines = Inputs.Select(x => x.ConnectedLine).Where(x => x != null).ToList();
                if (value)
                {
                    foreach (var inputLine in connectedLines)
                    {
                        inputLine.RootLine.SetColorToUnusedLines(Color);
                    }
                }
                else
                {
                    foreach (var inputLine in connectedLines)
                    {
                        inputLine.RootLine.Color = Color;
                    }
                }
                // Output lines are coloured directly, not through a root line.
                List<ComplexLine> connectedOuterLines = Outputs.Where(x => x.ConnectedLine != null).Select(x => x.ConnectedLine).ToList();
                foreach (var outputLine in connectedOuterLines)
                {
                    outputLine.Color = Color;
                }
            }
        }
        private String m_ElementNick = "A";
        public String ElementNick
        {
            get
            {
                return m_ElementNick;
            }
            set
            {
                m_ElementNick = value;
            }
        }
        /// <summary>
        /// Drawing reads this instead of ElementNick, so a subclass can show different text without
        /// changing what is saved.
        /// </summary>
        public virtual String DrawingElementNick => m_ElementNick;
        private CommonElementType _commonElementType = CommonElementType.None;
        public CommonElementType CommonElementType
        {
            get
            {
                return _commonElementType;
            }
            set
            {
                _commonElementType = value;
                // Only the four gate types change the caption and the modes; any other value
                // leaves both as they were. The mode is applied only to outputs that exist at this
                // moment, so outputs added later keep the mode passed to AddOutput.
                switch (_commonElementType)
                {
                    case CommonElementType.And:
                        ElementNick = "&";
                        foreach (var element in Outputs)
                            element.connectLineMode = ConnectLineMode.Direct;
                        break;
                    case CommonElementType.Or:
                        ElementNick = "1";
                        foreach (var element in Outputs)
                            element.connectLineMode = ConnectLineMode.Direct;
                        break;
                    case CommonElementType.AndNot:
                        ElementNick = "&";
                        foreach (var element in Outputs)
                            element.connectLineMode = ConnectLineMode.Inverse;
                        break;
                    case CommonElementType.OrNot:
                        ElementNick = "1";
                        foreach (var element in Outputs)
                            element.connectLineMode = ConnectLineMode.Inverse;
                        break;
                }
            }
        }

        protected LogicalFunction(Point location, Size boxSize)
            : base(location, boxSize)
        {
            ElementType = ElementType.Common;
            Name = "LogicElement";
        }

        protected LogicalFunction()
            : this(new Point(0, 0), new Size(10, 10))
        {
        }

        public BlockConnector AddInput(String label = "", ConnectLineMode connLineMode = ConnectLineMode.Direct)
        {
            // The four-argument overload creates the connector; the label and mode are applied
            // afterwards.
            var res = (BlockConnector)AddInput("", -1, "", -1);
            res.Label = label;
            res.connectLineMode = connLineMode;
            return res;
        }

        public BlockConnector AddOutput(String label = "", ConnectLineMode connLineMode = ConnectLineMode.Direct)
        {
            var res = (BlockConnector)AddOutput("", -1, "", -1);
            res.Label = label;
            res.connectLineMode = connLineMode;
            return res;
        }

        public void RemoveConnector(BlockConnector connector)
        {
            RemoveConnector(connector, true);
        }

        public override Boolean ParamsEqual(LogicalElement element)
        {
            // The type and the common type are checked first, so the base connector comparison
            // runs only for two functions of the same common type.
            return element is LogicalFunction function &&
                   _commonElementType == function._commonElementType &&
                   base.ParamsEqual(element); 
        }

        protected override void CopyPropertiesTo(LogicSchemeObject prim)
        {
            base.CopyPropertiesTo(prim);
            if (prim is LogicalFunction f)
            {
                // The type is set before the caption because its setter rewrites ElementNick. The
                // next line then restores the source caption, so a copied And element with a
                // custom caption keeps that caption.
                f.CommonElementType = CommonElementType; 
                f.ElementNick = ElementNick;
                f.IsNonbinary = IsNonbinary;
            }
        }

        public override void Draw(Rectangle rectangle)
        {
            base.Draw(rectangle);
            if (Canvas == null) return;
            // запишем по середине элемента ElementNick
            Point loc = Border.GetAbsoluteLocation();
            Int32 x = loc.X;
            Int32 y = loc.Y;
            // The width and height use the element's scale factors, so the text is centred in the
            // border as drawn.
            Int32 width = (Int32)Math.Round(Border.Width * ScaleX);
            Int32 height = (Int32)Math.Round(Border.Height * ScaleY);

            // A temporary font of size fSize is created for each draw and then disposed. The text
            // is centred, so with a width of 40 and a text width of 8 it starts 16 units in.
            using (Font font = new Font(Font.Name, fSize, Font.Style, Font.Unit))
            {
                SizeF szElement = Canvas.MeasureString(DrawingElementNick, font);
                Canvas.DrawString(DrawingElementNick, font,
                                Pen.Brush, x + (width - szElement.Width) / 2, y + (height - szElement.Height) / 2);
            }
        }

        private const String XmlAttributeNameCommonElementType = "CommonElementType";
        private const String XmlAttributeNameElementNick = "ElementNick";

        public override XElement Save(XElement parentElement)
        {
            var element = base.Save(parentElement);
            element.SetAttributeValue(XmlAttributeNameCommonElementType, CommonElementType);
            element.SetAttributeValue(XmlAttributeNameElementNick, ElementNick);
            return element;
        }

        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);
            // The type is read first and the saved caption second, so the caption from XML
            // overrides the one chosen by the type setter.
            CommonElementType = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeNameCommonElementType).AsEnum(CommonElementType.None);
            ElementNick = (String)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeNameElementNick);
        }
    }
}
