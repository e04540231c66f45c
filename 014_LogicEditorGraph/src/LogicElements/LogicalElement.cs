/*
 * Base for scheme elements drawn as a set of primitives, whose input and output connectors are
 * kept both in their own lists and among those primitives. Drawing, colour, fonts, canvas,
 * emulation mode and regions are forwarded to each primitive in turn. Moving and resizing change
 * EmulationLocation and EmulationSize first, then commit them to Location and the scale factors,
 * relocate connected lines and report the old and new bounds as changed regions. Loading and
 * saving write the primitives and an optional subscheme to XML, and the subscheme's in/out
 * elements are bound to this element's connectors by index.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using System.Xml.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Logic;

namespace LogicEditor.Graph.LogicElements
{
    [Serializable]
    public abstract class LogicalElement : RealLogicSchemeElement
    {
        protected const string XmlTagNameRoot = "ElementSettings";
        public const string XmlTagNameElement = "Element";
        public const string XmlTagIsNonBinary = "IsNonBinary";

        private const string XmlTagNamePrimitives = "Primitives";
        private const string XmlTagNameSubSystem = "SubSystem";

        /// <summary>
        /// While this is set, InBatchChanging reports true, and EndBatchChanging invokes it.
        /// </summary>
        public Action BeginBatchChanging;
        
        /// <summary>
        /// Reports a change if the element itself or any of its primitives reports one; the setter
        /// only affects the element's own flag.
        /// </summary>
        public override Boolean BoundsChanged { get { return base.BoundsChanged || Primitives.Any(x => x.BoundsChanged); } set { base.BoundsChanged = value; } }
        
        public override void UpdateBounds()
        {
            // Each primitive refreshes its bounds before the element refreshes its own.
            Primitives.Each(x => x.UpdateBounds());
            base.UpdateBounds();
        }

        public override Rectangle BoundsEmulation
        {
            get
            {
                // With a zero Size width or height the factors cannot be computed, so, as in
                // EndResize, no scaling is applied.
                if (Size.Width == 0 || Size.Height == 0) return base.BoundsEmulation;
                // The factors map the current scaled size onto EmulationSize. With Size.Width 100,
                // ScaleX 1 and EmulationSize.Width 150, scaleX is 1.5, so the base bounds are
                // computed at the emulated scale and then every scale is divided back.
                Double scaleX = EmulationSize.Width / (Size.Width * ScaleX);
                Double scaleY = EmulationSize.Height / (Size.Height * ScaleY);
                ScaleX *= scaleX;
                ScaleY *= scaleY;
                foreach (LogicSchemePrimitive prim in Primitives)
                {
                    prim.ScaleX *= scaleX;
                    prim.ScaleY *= scaleY;
                }
                Rectangle rect = base.BoundsEmulation;
                ScaleX /= scaleX;
                ScaleY /= scaleY;
                foreach (LogicSchemePrimitive prim in Primitives)
                {
                    prim.ScaleX /= scaleX;
                    prim.ScaleY /= scaleY;
                }
                return rect;
            }
        }

        public override SimpleRegion GetRegion(Boolean emulation)
        {
            SimpleRegion rgn = base.GetRegion(emulation);
            // The result is the element's own region joined with each primitive's region for the
            // same mode.
            foreach (LogicSchemePrimitive prim in Primitives) rgn.Union(prim.GetRegion(emulation));
            return rgn; 
        }

        public ReadOnlyCollection<LogicSchemePrimitive> Primitives { get; private set; }
        public ReadOnlyCollection<BlockConnector> Inputs { get; private set; }
        public ReadOnlyCollection<BlockConnector> Outputs { get; private set; }
        public virtual Boolean IgnoreAddressWhenEmulate { get; set; } = false;
        public LogicalElementSubscheme Subscheme { get; set; }
        public ElementType ElementType { get; protected set; }
        public LogicSchemePrimitive ActivePrimitive { get; set; }

        public CzgLogicElement2 CzgLogicalElement { get; set; }

        public virtual CzgProtectGroup LinkedProtectGroup
        {
            get => this.CzgLogicalElement?.LinkedProtectGroup;
            set
            {
                if (this.CzgLogicalElement != null) this.CzgLogicalElement.LinkedProtectGroup = value;
            }
        }

        private Int32 _logicElementIndex = -1;

        public Int32 LogicElementIndex
        {
            // While a CZG element is linked, its Index is returned and the value stored by the
            // setter is ignored. The stored value, -1 by default, is returned only when no element
            // is linked.
            get => ((CZGElement<CzgLogicElementsList2>)this.CzgLogicalElement)?.Index ?? this._logicElementIndex;
            set
            {
                this._logicElementIndex = value;
            }
        }

        public ICzgProtect OwningProtect
        {
            get { return this.CzgLogicalElement.Maybe(x => x.LinkedProtect, (CzgProtect2)null);  }
            set { this.CzgLogicalElement.Maybe(x => x.LinkedProtect = value as CzgProtect2, (CzgProtect2)null); }
        }

        public CzgProtectGroup OwningProtectGroup
        {
            get { return this.CzgLogicalElement.Maybe(x => x.LinkedProtectGroup, (CzgProtectGroup)null);  }
            set { this.CzgLogicalElement.Maybe(x => x.LinkedProtectGroup = value, (CzgProtectGroup)null); }
        }

        private readonly List<LogicSchemePrimitive> _primitives = new List<LogicSchemePrimitive>();
        /// <summary>
        /// These lists are also exposed through read-only views created in the constructor. They
        /// must be changed in place rather than replaced, or Inputs and Outputs would go on showing
        /// the old lists.
        /// </summary>
        protected List<BlockConnector> _inputs = new List<BlockConnector>();
        protected List<BlockConnector> _outputs = new List<BlockConnector>();
        public Boolean IsNonbinary { get; set; } = false;

        protected LogicalElement(Point location, Size size)
        {
            // AsReadOnly wraps the lists without copying them, so later Add, Clear and Remove
            // calls show through these properties.
            Primitives = _primitives.AsReadOnly();
            Inputs = _inputs.AsReadOnly();
            Outputs = _outputs.AsReadOnly();
            ElementType = ElementType.None;
            Location = location;
            // The emulation location and size start equal to the real ones; moving and resizing
            // change them first and commit them later.
            EmulationLocation = Location;
            Size = size;
            EmulationSize = size;
            Name = "UserElement";
            ConfigVersion = (CZGVersion)"0.0.0.0";
        }

        public override Cursor GetCursorAt(Int32 x, Int32 y, ref MousePos mousepos)
        {
            // Only connectors among the primitives are hit-tested here, and the first one that
            // contains the point becomes ActivePrimitive.
            PrimConnector connector = Primitives
                .OfType<PrimConnector>()
                .FirstOrDefault(item => item.ContainsPoint(x, y));
            if (connector != null)
            {
                ActivePrimitive = connector;
                if (Emulation)
                {
                    return Cursors.Hand;
                }
                // && binds tighter than ||. A cross is shown for a visible free connector, or for
                // one that has invisible lines but no connected line.
                if (!connector.Connected && connector.Visible || (connector.InvisibleLines.Count > 0 && connector.ConnectedLine == null))
                {
                    return Cursors.Cross;
                }
                ComplexLine line = connector.ConnectedLine;
                // A connector whose line starts at an output connector in that same state also
                // shows the cross.
                if (line != null && line.LinkedOutputConnector.InvisibleLines.Count > 0 && line.LinkedOutputConnector.ConnectedLine == null)
                {
                    return Cursors.Cross;
                }
            }
            else
            {
                // Away from any connector, only the first nested LogicalElement among the
                // primitives is consulted. Its ActivePrimitive is read before its own hit test
                // runs.
                LogicalElement child = Primitives.OfType<LogicalElement>().FirstOrDefault();
                if (child != null)
                {
                    ActivePrimitive = child.ActivePrimitive; 
                    return child.GetCursorAt(x, y, ref mousepos); 
                }
            }
            return base.GetCursorAt(x, y, ref mousepos);
        }
        public override void Cleanup()
        {
            foreach (LogicSchemePrimitive prim in Primitives) prim.Cleanup();
        }
        
        public override void SetEmulation(Boolean value)
        {
            base.SetEmulation(value);
            foreach (LogicSchemePrimitive prim in Primitives) prim.SetEmulation(value);
            if (Subscheme != null)
            {
                Subscheme.SetEmulation(value);    
            }
        }
        /// <summary>
        /// This returns null here, so callers must allow for null unless a subclass overrides it.
        /// </summary>
        public virtual IList<PrimConnector> OutConnectors()
        {
            return null;
        }
        protected override void CopyPropertiesTo(LogicSchemeObject prim)
        {
            base.CopyPropertiesTo(prim);
            if (prim is LogicalElement elem)
            {
                elem.CanUseInFlex = CanUseInFlex;
                elem.IsNonbinary = IsNonbinary;
                elem.ElementType = ElementType;
                // The linked CZG element is shared by reference, not duplicated.
                elem.CzgLogicalElement = CzgLogicalElement;

                // The lists are cleared and refilled in place so that the copy's read-only views
                // stay valid.
                elem._inputs.Clear();
                foreach (var input in Inputs.Where(item => item != null)) elem._inputs.Add((BlockConnector)input.Copy());
                elem._outputs.Clear();
                foreach (var output in Outputs.Where(item => item != null)) elem._outputs.Add((BlockConnector)output.Copy());
                elem._primitives.Clear();
                // Connectors are left out here and their fresh copies are appended afterwards. The
                // copy's primitives therefore list non-connector primitives first, then inputs,
                // then outputs, and all of them are reparented to the copy.
                foreach (var primitive in Primitives.Where(item => !(item is BlockConnector)))
                {
                    elem._primitives.Add((LogicSchemePrimitive)primitive.Copy());
                }
                elem._primitives.AddRange(elem.Inputs.Union(elem.Outputs));
                foreach (var primitive in elem.Primitives) primitive.Parent = elem;
                if (Subscheme != null)
                {
                    // The subscheme is rebuilt from this element's subscheme rather than shared.
                    elem.Subscheme = new LogicalElementSubscheme();
                    elem.Subscheme.LoadScheme(Subscheme);
                }
            }
        }
        public virtual Boolean ParamsEqual(LogicalElement element)
        {
            // Connectors are compared position by position, so the same connectors in a different
            // order count as different. The element argument must not be null.
            if (Inputs.Count != element.Inputs.Count) return false;
            for (Int32 i = 0; i < Inputs.Count; i++)
            {
                if (Inputs[i].BitNumber != element.Inputs[i].BitNumber ||
                    Inputs[i].ConnectorType != element.Inputs[i].ConnectorType ||
                    Inputs[i].connectLineMode != element.Inputs[i].connectLineMode)
                {
                    return false;
                }
            }
            if (Outputs.Count != element.Outputs.Count) return false;
            for (Int32 i = 0; i < Outputs.Count; i++)
            {
                if (Outputs[i].BitNumber != element.Outputs[i].BitNumber ||
                    Outputs[i].ConnectorType != element.Outputs[i].ConnectorType ||
                    Outputs[i].connectLineMode != element.Outputs[i].connectLineMode)
                {
                    return false;
                }
            }
            return true;
        }

        public virtual void Emulate() { }

        public override Boolean ContainsPoint(Int32 x, Int32 y)
        {
            // A point on any input or output connector also counts as inside the element.
            return base.ContainsPoint(x, y) ||
                   _inputs.Any(connector => connector.ContainsPoint(x, y)) ||
                   _outputs.Any(connector => connector.ContainsPoint(x, y));
        }

        public override void SetCanvas(Graphics g)
        {
            base.SetCanvas(g);
            foreach (LogicSchemePrimitive prim in Primitives) prim.SetCanvas(g);
        }

        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null) return;
            DrawPrimitives(rectangle);
        }

        protected override void SetColor(Color color)
        {
            Pen.Color = color;
            foreach (LogicSchemePrimitive prim in Primitives) prim.Color = color;
        }

        protected override void SetBackColor(Color backColor)
        {
            base.SetBackColor(backColor);
            foreach (LogicSchemePrimitive prim in Primitives) prim.BackColor = backColor;
        }

        public override void SetFont(Font font, FontTarget target)
        {
            // Each flag in target is tested on its own, so one call can set several fonts. The
            // primitives receive the same font and target.
            if ((target & FontTarget.Element) == FontTarget.Element) Font = font;
            if ((target & FontTarget.Connector) == FontTarget.Connector) ConnectorFont = font;
            if ((target & FontTarget.Caption) == FontTarget.Caption) CaptionFont = font;
            foreach (LogicSchemePrimitive prim in Primitives) prim.SetFont(font, target);
        }
        protected void DrawPrimitives(Rectangle rectangle)
        {
            foreach (LogicSchemePrimitive prim in Primitives) prim.Draw(rectangle);
        }

        public void AutoResizeHeight()
        {
            // For example, 3 inputs with VisibleOutput, 5 outputs and a 10-point connector font
            // give 5 * 10 * 1.4 = 70 as the minimum height.
            Int32 maxCount = Math.Max(_inputs.Count(x => x.VisibleOutput), _outputs.Count);
            Int32 calcMinHeight = (Int32)(maxCount * ConnectorFont.SizeInPoints * 1.4);
            // The height only ever grows; if the current scaled height already fits, nothing
            // changes.
            if (calcMinHeight > Height*ScaleY)
            {
                EmulationSize = new Size(EmulationSize.Width, calcMinHeight);
                EndResize();
            }
        }

        public override void EndTranslate()
        {
            // The bounds are captured before the move so that both the old and the new areas are
            // reported through OnRegionChanged at the end.
            List<Rectangle> rectangles = GetAllBounds();
            LocateVisible();
            Location = EmulationLocation;
            Single x = Location.X;
            // The leftmost input's SideOffset can lie left of the element. With Location.X 5 and
            // SideOffset -12, x is -7, so the element is pushed right to X 12.
            if (Inputs != null && Inputs.Count > 0) x = Math.Min(x, Inputs.Select(item => item.SideOffset + Location.X).Min());
            if (x < 0)
            {
                Location = new Point(Location.X - (Int32)x, Location.Y);
                EmulationLocation = Location;
            }
            if (Location.Y < 0)
            {
                Location = new Point(Location.X, 0);
                EmulationLocation = new Point(Location.X, 0);
            }
            if (Inputs != null)
            {
                // Connected lines are moved to follow the connectors once the final position is
                // set.
                foreach (BlockConnector item in Outputs.Union(Inputs))
                {
                    item.RelocateConnectedLine();
                }
            }
            rectangles.Each(OnRegionChanged);
            GetAllBounds().Each(OnRegionChanged);
        }

        public override void MoveInternal(Int32 dx, Int32 dy)
        {
            // A zero move returns early, without clamping the location.
            if (dx == 0 && dy == 0) return;
            EmulationLocation = Point.Add(EmulationLocation, new Size(dx, dy));
            LocateVisible();
            Location = EmulationLocation;
        }

        protected override Size GetMinimumSize()
        {
            // The result is a square sized by the largest value among Features.MinSize and each
            // primitive's minimum width and height. For example, a MinSize of 10 and a primitive
            // of 24 by 8 give 24 by 24.
            Int32 min = Features.MinSize;
            foreach (var prim in Primitives)
            {
                Int32 w = prim.MinimumSize.Width;
                if (w > min) min = w;
                w = prim.MinimumSize.Height;
                if (w > min) min = w;
            }
            return new Size(min, min);
        }
        internal override void EndResize()
        {
            // The bounds are captured before resizing so that the old area is reported along with
            // the new one.
            List<Rectangle> rectangles = GetAllBounds();
            Size emul = EmulationSize;
            CorrectSize(ref emul);
            EmulationSize = emul;
            // A zero Size would make the factors below divide by zero. The method therefore stops
            // after storing the corrected size and reports no regions.
            if (Size.Width == 0 || Size.Height == 0) return;
            // The factors are multiplied into the existing scales. With Size.Width 100, ScaleX 1
            // and a corrected EmulationSize.Width of 200, scaleX is 2, and ScaleX and each
            // primitive's ScaleX double.
            Double scaleX = EmulationSize.Width / (Size.Width * ScaleX);
            Double scaleY = EmulationSize.Height / (Size.Height * ScaleY);
            ScaleX *= scaleX;
            ScaleY *= scaleY;
            foreach (LogicSchemePrimitive prim in Primitives)
            {
                prim.ScaleX *= scaleX;
                prim.ScaleY *= scaleY;
            }
            foreach (BlockConnector item in Outputs.Union(Inputs)) item.RelocateConnectedLine();
            rectangles.Each(OnRegionChanged);
            GetAllBounds().Each(OnRegionChanged);
        }
        public override String GetXmlTagNameRoot()
        {
            return XmlTagNameRoot;
        }
        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);
            ElementType = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeElementType).AsEnum(ElementType.None);
            // The primitives are replaced wholesale; each child node goes through LoadPrimitive,
            // which sets its parent.
            _primitives.Clear();
            XmlElement primitivesElement = xmlNode[XmlTagNamePrimitives];
            if (primitivesElement != null)
            {
                foreach (XmlNode primNode in primitivesElement.ChildNodes)
                {
                    LoadPrimitive(primNode);
                }
            }
            var xmlElement = xmlNode[XmlTagNameSubSystem];
            if (xmlElement != null)
            {
                Subscheme = new LogicalElementSubscheme();
                // Only the first child node of the SubSystem element is loaded as the scheme.
                Subscheme.Load(xmlElement.ChildNodes[0]);
                // The input at index i is paired with the first input InOutElement whose connector
                // number is i. Indices with no match stay unpaired, and outputs are matched the
                // same way below.
                foreach (var inputIndex in 0.UpByCount(Inputs.Count))
                {
                    var input = Inputs[inputIndex];
                    Subscheme.Elements.OfType<InOutElement>()
                        .Where(x => x.IsIn && x.Connector.InOutNumber == inputIndex)
                        .FirstOrDefault()
                        .IfNotNull(x => x.AssignParentTwinConnector(input));
                }
                foreach (var outputIndex in 0.UpByCount(Outputs.Count))
                {
                    var output = Outputs[outputIndex];
                    Subscheme.Elements.OfType<InOutElement>()
                        .Where(x => x.IsOut && x.Connector.InOutNumber == outputIndex)
                        .FirstOrDefault()
                        .IfNotNull(x => x.AssignParentTwinConnector(output));    
                }
            }
        }

        protected virtual LogicSchemePrimitive LoadPrimitive(XmlNode primitiveXmlNode)
        {
            LogicSchemePrimitive prim = (LogicSchemePrimitive)PrimitiveLoader.LoadPrimitive(primitiveXmlNode);
            prim.Parent = this; 
            _primitives.Add(prim);
            return prim;
        }

        public override XElement Save(XElement parentElement)
        {
            var element = base.Save(parentElement);
            var primitives = new XElement(XmlTagNamePrimitives);
            element.Add(primitives);
            // Every primitive, connectors included, is written under one Primitives element
            // through SavePrimitive, which subclasses can override.
            foreach(var prim in Primitives) SavePrimitive(primitives, prim);
            if (Subscheme != null)
            {
                var subsystem = new XElement(XmlTagNameSubSystem);
                element.Add(subsystem);
                // The subscheme is saved as FlexLogic or HardLogic depending on IsFlex.
                subsystem.Add(Subscheme.GetSchemeAsXmlElement(IsFlex ? LogicPart.FlexLogic : LogicPart.HardLogic));
            }
            return element;
        }

        protected override String GetElementTypeForPersisting()
        {
             return ElementType.ToString();
        }

        protected virtual XElement SavePrimitive(XElement parentXmlElement, LogicSchemePrimitive primitive)
        {
            return primitive.Save(parentXmlElement);
        }

        protected void AddPrimitive(LogicSchemePrimitive primitive)
        {
            // Unlike LoadPrimitive, this does not set Parent.
            _primitives.Add(primitive);
        }

        protected void RemovePrimitive(LogicSchemePrimitive primitive)
        {
            // A null argument throws, and a primitive that is not in the list is ignored.
            // Otherwise the primitive is cleaned up before removal; the Inputs and Outputs lists
            // are not touched.
            if (primitive == null) throw new ArgumentNullException("primitive");
            if (!_primitives.Contains(primitive)) return;
            primitive.Cleanup();
            _primitives.Remove(primitive);
        }

        protected void RemoveAllPrimitives()
        {
            _primitives.Clear();
        }

        protected void RemoveAllPrimitives(Predicate<LogicSchemePrimitive> predicate)
        {
            _primitives.RemoveAll(predicate);
        }

        private void LocateVisible()
        {
            Point loc = EmulationLocation;
            // Negative coordinates are clamped to zero, which keeps the element inside the visible
            // scheme area.
            if (loc.X < 0) loc.X = 0;
            if (loc.Y < 0) loc.Y = 0;
            EmulationLocation = loc;
        }

        protected Boolean InBatchChanging => BeginBatchChanging != null;

        public void EndBatchChanging()
        {
            BeginBatchChanging?.Invoke();
        }
    }
}
