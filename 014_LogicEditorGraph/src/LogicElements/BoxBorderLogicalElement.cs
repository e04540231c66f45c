/*
 * Base for box-shaped logical elements: a PrimRectangle border is inset by SpaceValue on each
 * side, with inputs on the left and outputs on the right. Connectors live in the inherited _inputs
 * and _outputs lists as well as in Primitives. InsertConnectorToGroup creates them, and
 * RelocateConnectors spaces them evenly and resizes the height to fit. Load rebuilds both lists
 * through LoadPrimitive and sorts them by saved InOutNumber, and Save first renumbers connectors
 * by list position. UpdateConnectorsFromSubscheme mirrors the subscheme's InOutElements as outer
 * twin connectors. During emulation, GetCursorAt hit-tests the two halves of the border so signals
 * can be toggled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Syrotec.AltFXtension;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>Îñíîâíîé êëàññ ëîãè÷åñêèõ ýëåìåíòîâ</summary>
    [Serializable]
    public abstract class BoxBorderLogicalElement : LogicalElement
    {
        /// <summary>
        /// Load and CopyPropertiesTo expect the border rectangle at this position in Primitives.
        /// </summary>
        protected const int BorderElementIndex = 0;
        /// <summary>
        /// Smallest vertical spacing, in unscaled pixels, that RelocateConnectors allows per
        /// visible connector.
        /// </summary>
        private const int MinimumConnectorHeight = 5;

        /// <summary>Ðàçìåð êîííåêòîðîâ</summary>
        protected static readonly Size ConnectorSize = new Size(5, 5);

        /// <summary>
        /// Êîíñòàíòà, óâåëè÷èâàþùàÿ øèðèíó ýëåìåíòà íà óäâîåííîå çíà÷åíèå
        /// ñîåäèíèòåëüíîé ëèíèè, àìïëèòóäíîãî çíà÷åíèÿ PrimConnector ìèíóñ
        /// äëèíà øèðèíà êîííåêòîðà.
        /// </summary>
        public static readonly int SpaceValue = PrimConnector.ConnectedLineLength + ConnectorSize.Width;

        /// <summary>Êîíñòðóêòîð äëÿ èíèöèàëèçàöèè íîâîãî ýëåìåíòà</summary>
        /// <param name="boxSize">Ðàçìåð ýëåìåíòà</param>
        protected BoxBorderLogicalElement(Size boxSize)
            : this(new Point(0, 0), boxSize)
        {
            TimeScaleEmulation = 1; 
        }

        /// <summary>Êîíñòðóêòîð äëÿ èíèöèàëèçàöèè íîâîãî ýëåìåíòà</summary>
        /// <param name="location">Ïîëîæåíèå ýëåìåíòà</param>
        /// <param name="boxSize">Ðàçìåð ýëåìåíòà</param>
        protected BoxBorderLogicalElement(Point location, Size boxSize)
            : base(location, Size.Add(boxSize, new Size(SpaceValue << 1, 0)))
        {   
            TimeScaleEmulation = 1; 

            // The border starts at x = SpaceValue, and the base size was widened by 2*SpaceValue
            // (the shift by one doubles it). For example, with SpaceValue 15 a 90x60 box gives a
            // 120x60 element, and the box spans 15..105.
            Border = new PrimRectangle(
                new Rectangle(new Point(SpaceValue, 0), boxSize))
                         {
                             Parent = this
                         };
            var border = Border;
            AddPrimitive(border);
        }

        ///<summary>
        ///Ìàñøòàá ïðîäîëæèòåëüíîñòè ýìóëÿöèè äëÿ ýëåìåíòà
        ///</summary>
        public double TimeScaleEmulation { get; set; }

        /// <summary>Ïðåäñòàâëÿåò îáðàáîò÷èêà äëÿ áîêñà ýëåìåíòà</summary>
        public PrimRectangle Border { get; set; }

        /// <summary>Ïðåäñòàâëÿåò ìåòîä ïîëó÷åíèÿ ïîçèöèè êóðñîðà</summary>
        /// <param name="x">Ïîçèöèÿ íà îñè Õ</param>
        /// <param name="y">Ïîçèöèÿ íà îñè Y</param>
        /// <param name="mousepos">
        /// Öåëî÷èñëåííîå ïåðå÷èñëåíèå, ïðåäñòàâëÿþùåå êóðñîð
        /// </param>
        /// <returns>Êóðñîð</returns>
        public override Cursor GetCursorAt(int x, int y, ref MousePos mousepos)
        {
            var cursor = base.GetCursorAt(x, y, ref mousepos);
            // Hit-testing runs only in emulation, inside the element, and only when the base has
            // not already chosen the hand cursor.
            if (ContainsPoint(x, y) && cursor != Cursors.Hand && Emulation)
            {
                var pt = Border.GetAbsoluteLocation();
                var left = pt.X;
                var top = pt.Y;
                var width = (int)Math.Round(Border.Width*ScaleX);
                var height = (int)Math.Round(Border.Height*ScaleY);

                // The border height is split into equal bands, one per output. With height 60 and
                // 3 outputs, y in [top, top+20) maps to output 0. If there are no outputs the
                // division gives infinity, but the loop below does not run.
                var connectHeight = (1.0*height)/Outputs.Count;
                double yy = top;
                var xx = 0.5*width;
                var connectWidth = (int) Math.Round(xx);
                // Outputs are hit-tested on the right half of the border and inputs on the left
                // half, each half as wide as half the border.
                var xRight = (int) Math.Round(left + xx);
                var connectHeightInt = (int) Math.Round(connectHeight);

                foreach (BlockConnector conn in Outputs)
                {
                    if (conn.Connected && new Rectangle(xRight, (int)Math.Round(yy),
                        connectWidth, connectHeightInt).Contains(x, y) && conn.SignalChangable())
                    {
                        ActivePrimitive = conn;
                        return Cursors.Hand;
                    }
                    yy += connectHeight;
                }

                // Inputs get their own band height, because their count can differ from the output
                // count.
                connectHeight = (1.0 * height) / Inputs.Count;
                connectHeightInt = (int) Math.Round(connectHeight);
                yy = top;
                foreach (BlockConnector conn in Inputs)
                {
                    if (conn.Connected && new Rectangle(left, (int)Math.Round(yy),
                                                        connectWidth, connectHeightInt).Contains(x, y) && conn.SignalChangable())
                    {
                        ActivePrimitive = conn;
                        return Cursors.Hand;
                    }
                    
                    yy += connectHeight;
                }
            }
            return cursor;
        }

        /// <summary>
        /// Âûïîëíÿåò ñðàâíåíèå ýëåìåíòà ñ òåêóùèì
        /// ïî èìåíè è åãî ïàðàìåòðàì
        /// </summary>
        /// <param name="element">
        /// Ñðàâíèâàåìûé ëîãè÷åñêèé ýëåìåíò
        /// </param>
        /// <returns>
        /// true - åñëè êîëè÷åñòâî è ðàçìåùåíèå âõîäîâ è âûõîäîâ, à òàêæå
        /// èìåíà ýëåìåíòîâ ñîâïàäàþò, èíà÷å - false.
        /// </returns>
        public override bool ParamsEqual(LogicalElement element)
        {
            var otherElement = element as BoxBorderLogicalElement;
            // Returns false when the other element is not a BoxBorderLogicalElement or when its
            // name differs by ordinal comparison; only then is the base comparison made.
            return otherElement != null &&
                   String.CompareOrdinal(Name, otherElement.Name) == 0 &&
                   base.ParamsEqual(element);
        }

        /// <summary>Îáíîâèòü êîííåêòîðû ýëåìåíòà èç ü ñõåìû</summary>
        public void UpdateConnectorsFromSubscheme()
        {
            if (Subscheme == null) return;
            var subSchemeInOutElements = Subscheme.Elements.OfType<InOutElement>().ToList();
            //ÎÁÐÀÁÎÒÊÀ ÓÄÀËÅÍÈß ÊÎÍÍÅÊÒÎÐÎÂ
            //íàõîäèì âñå ñâÿçàííûå ñ subscheme êîííåêòîðû èñêëþ÷àÿ Ìàñòåðñêèå
            var allConnectorOfBLELementWithoutMaster = Inputs.Union(Outputs).Except(
                subSchemeInOutElements.Select(x => x.Connector.ParentTwinConnector)).ToList();

            foreach (var connector in allConnectorOfBLELementWithoutMaster)
            {
                RemoveConnector(connector, true);
            }

           //ÎÁÐÀÁÎÒÊÀ ÄÎÁÀÂÐËÅÍÈß ÊÎÍÍÅÊÒÎÐÎÂ

            var inSubScheme = subSchemeInOutElements.Where(item => item.CommonElementType == CommonElementType.InConn).ToList();
            inSubScheme.Sort(new InOutListComparer());
            _inputs.Clear();
            
            foreach (var inOutElement in inSubScheme)
            {
                 //Ñóùåñòâóþùèå êîííåêòîðû íå òðîãàåì
                if (inOutElement.Connector.ParentTwinConnector == null)
                {
                    InsertConnectorFor(inOutElement);
                }
                else
                {
                   _inputs.Add(inOutElement.Connector.ParentTwinConnector);
                }
            }

            var outSubScheme = subSchemeInOutElements.Where(item => item.CommonElementType == CommonElementType.OutConn).ToList();
            // Outputs are rebuilt the same way from OutConn elements.
            outSubScheme.Sort(new InOutListComparer());
            _outputs.Clear();

            foreach (var inOutElement in outSubScheme)
            {
                //Ñóùåñòâóþùèå êîííåêòîðû íå òðîãàåì
                if (inOutElement.Connector.ParentTwinConnector == null)
                {
                    InsertConnectorFor(inOutElement);
                }
                else
                {
                    _outputs.Add(inOutElement.Connector.ParentTwinConnector);
                }
            }

            // Final pass that spaces the rebuilt lists and renumbers them by position.
            RelocateConnectors();

        }

        public override IList<PrimConnector> OutConnectors()
        {
            // Returns an array snapshot, so callers cannot change the element's output list
            // through it.
            return Outputs.ToArray(); 
        }

        /// <summary>
        /// Èçìåíÿåò ïîçèöèè äëÿ âõîäíûõ è âûõîäíûõ êîííåêòîðîâ.
        /// </summary>
        public void RelocateConnectors() 
        {
            RelocateInputs();
            RelocateOutputs();
        }

        /// <summary>
        /// Äîáàâëÿåò â ñïèñîê ñîåäèíåíèé íîâûé âõîä.
        /// </summary>
        /// <returns>Íîâûé âõîä.</returns>
        protected BlockConnector AddInput(string label = "", int bitnumber = -1, string inoutname = "", int inoutnumber = -1)
        {
            // Appends at the end of the list. When no number is given, InOutNumber becomes the new
            // position; for example, with two existing inputs the new one gets number 2.
            var inputConnector = InsertInput(_inputs.Count);
            inputConnector.Label = label;
            inputConnector.BitNumber = bitnumber;
            inputConnector.InOutName = inoutname;
            inputConnector.InOutNumber = inoutnumber > -1 ? inoutnumber : _inputs.Count - 1;
            return inputConnector;
        }

        /// <summary>
        /// Äîáàâëÿåò â ñïèñîê íîâûé âûõîä.
        /// </summary>
        /// <returns> Íîâûé âûõîä.</returns>
        protected BlockConnector AddOutput(string label = "", int bitnumber = -1, string inoutname = "", int inoutnumber = -1)
        {
            var ouputConnector = InsertOutput(_outputs.Count);
            ouputConnector.Label = label;
            ouputConnector.BitNumber = bitnumber;
            ouputConnector.InOutName = inoutname;
            ouputConnector.InOutNumber = inoutnumber > -1 ? inoutnumber : _outputs.Count - 1;
            return ouputConnector;
        }
       
       /// <summary>
        /// Âñòàâëÿåò íîâûé âõîä íà çàäàííóþ ïîçèöèþ â ñïèñêå
        /// </summary>
        /// <param name="index">Èíäåêñ âñòàâëÿåìîãî âõîäà</param>
        /// <param name="relocateAndResize">
        /// True – âûçûâàåì ìåòîäû RelocateInputs è RelocateOutputs.
        /// false – ïðîïóñêàåò âûçîâ óêàçàííûõ ìåòîäîâ.
        /// </param>
        protected BlockConnector InsertInput(int index, bool relocateAndResize = true)
        {
            // After insertion the lambda relocates both groups, but only when relocateAndResize is
            // true.
            return InsertConnectorToGroup(index, ConnectorType.In, _inputs, relocateAndResize).Doing(_ =>
                                                                                                          {
                                                                                                              if (!relocateAndResize) return;
                                                                                                              RelocateInputs();
                                                                                                              RelocateOutputs();
                                                                                                          });
        }

        /// <summary>Âñòàâëÿåò íîâûé âûõîä íà çàäàííóþ ïîçèöèþ â ñïèñêå</summary>
        /// <param name="index">Èíäåêñ âñòàâëÿåìîãî âûõîäà</param>
        /// <param name="relocateAndResize">
        /// True – âûçûâàåì ìåòîäû RelocateOutputs.
        /// false – ïðîïóñêàåò âûçîâ óêàçàííîãî ìåòîäà.
        /// </param>
        protected BlockConnector InsertOutput(int index, bool relocateAndResize = true, object czgTag = null)
        {
            return InsertConnectorToGroup(index, ConnectorType.Out, _outputs, relocateAndResize, czgTag)
                       .Doing(_ =>
                                  {
                                      // Unlike InsertInput, only outputs are relocated, and this
                                      // is skipped while InBatchChanging is set.
                                      if (!InBatchChanging && relocateAndResize) RelocateOutputs();
                                  });
        }

        private BlockConnector InsertConnectorToGroup(int index, ConnectorType connectorType, 
            List<BlockConnector> connectorsGroupStore, bool relocateAndResize = true, object czgTag = null)
        {
            // The first placement splits the height into Count+1 slots and centres the connector
            // in slot index. For example, with height 60, two existing connectors and index 1:
            // slot 20, yy 30, Top = Round(27.5) = 28.
            var height = (double)Size.Height / (connectorsGroupStore.Count + 1);
            var yy = height * index + height / 2;
            // Inputs sit to the left of the border by the line length plus the connector width;
            // outputs sit to the right of it by the line length.
            var left = connectorType == ConnectorType.In ?
                                Border.Left - PrimConnector.ConnectedLineLength - ConnectorSize.Width :
                                Border.Right + PrimConnector.ConnectedLineLength;
            var location = new Rectangle(new Point(left, (int)Math.Round(yy - ConnectorSize.Height / 2.0)),
                                                   ConnectorSize);
            var connector = new BlockConnector(Canvas, location, -1, "", -1)
            {
                Parent = this,
                ConnectorType = connectorType,
                InOutNumber = index,
                ScaleX = ScaleX,
                ScaleY = ScaleY,
                Color = Color,
                BackColor = BackColor,
                CzgTag = czgTag
            };
            // Inserting shifts later connectors down the list without changing their InOutNumber.
            // The stable ordering in RelocateConnectors keeps the new one first among equal
            // numbers and then renumbers everything by position.
            connectorsGroupStore.Insert(index, connector);
            AddPrimitive(connector);
            if (relocateAndResize) AutoResizeHeight();
            return connector;
        }

       /// <summary>
        /// Óäàëÿåò çàäàííûé êîííåêòîð ó ýëåìåíòà
        /// </summary>
        /// <param name="connector">Óäàëÿåìûé êîííåêòîð</param>
        /// 
        protected void RemoveConnector(BlockConnector connector, bool isUpdateConnectors = true)
        {
            // The old bounds are taken before removal so that OnRegionChanged can invalidate the
            // area the connector used to cover.
            var connectorRectangle = connector.Bounds;
            // Cleanup runs only when the connector is one of this element's primitives; the list
            // removal below happens either way.
            if (Primitives.Contains(connector))
            {
                connector.Cleanup();
                RemovePrimitive(connector);
            }
            switch (connector.ConnectorType)
            {
                case ConnectorType.In: _inputs.Remove(            connector);
                    break;
                case ConnectorType.Out: _outputs.Remove(connector);
                    break;
            }
            // With isUpdateConnectors false, the caller must relocate the connectors itself.
            if (isUpdateConnectors)
            {
                RelocateConnectors();
                BoundsChanged = true;
                OnRegionChanged(connectorRectangle);
            }
        }

        /// <summary>Èçìåíÿåò ïîçèöèè äëÿ êîííåêòîðîâ âõîäîâ. </summary>
        protected void RelocateInputs()
        {
            RelocateConnectors(_inputs);
        }

        /// <summary> Èçìåíÿåò ïîçèöèè äëÿ êîííåêòîðîâ âûõîäîâ. </summary>
        protected void RelocateOutputs()
        {
            RelocateConnectors(_outputs);
        }

        /// <summary> Èçìåíÿåò ïîçèöèè äëÿ çàäàííûõ êîííåêòîðîâ. </summary>
        /// <param name="connectorsGroupStore">Çàäàííûå êîííåêòîðû</param>
        protected void RelocateConnectors(List<BlockConnector> connectorsGroupStore)
        {
            // An empty group leaves the height and border unchanged.
            if (connectorsGroupStore.Count == 0) return;
            ReorderConnectorsByInOutNumber(connectorsGroupStore);
            // Only connectors with VisibleOutput take up a slot; hidden ones keep their position
            // in the list but get no new Top.
            var connectedCount = connectorsGroupStore.Count(x => x.VisibleOutput);
            var connectorHeight = (double)Size.Height / connectedCount;
            // When the spacing is below the minimum, ScaleY is folded into it and reset to 1 on
            // the element and every primitive, then the spacing is clamped. For example, height 20
            // with 8 visible connectors gives 2.5, which is raised to 5, so the height becomes 40.
            if (connectorHeight < MinimumConnectorHeight)
            {
                connectorHeight *= ScaleY;
                ScaleY = 1.0;
                foreach (var prim in Primitives)
                {
                    prim.ScaleY = 1.0;
                }
                connectorHeight = Math.Max(MinimumConnectorHeight, connectorHeight);
            }
            // The height is snapped to a whole multiple of the slot height, and the border is kept
            // equal to it.
            Height = (int)(connectorHeight * connectedCount);
            Border.Height = Height;
            // This offset centres each connector in its slot. For example, a slot of 20 and a
            // connector of 5 give 7.5, so Top = Ceiling(7.5) = 8.
            var yy = (1.0 * connectorHeight - connectorsGroupStore[0].Size.Height) / 2;
            // If the connector is taller than its slot, the offset becomes half the slot instead
            // of going negative.
            if (yy < 0.0) yy = connectorHeight / 2;
            var flexMatrixInputs = this as FlexMatrixInputs;
            foreach (var i in Enumerable.Range(0, connectorsGroupStore.Count))
            {
                var connector = connectorsGroupStore[i];
                if (connector.VisibleOutput)
                {
                    connector.Top = (int)Math.Ceiling(yy);
                    connector.EmulationLocation = connector.Location;
                    connector.RelocateConnectedLine();
                    yy += connectorHeight;
                }
                // FlexMatrixInputs keeps its own InOutNumbers; other elements are renumbered by
                // list position, hidden connectors included.
                if (flexMatrixInputs == null) 
                    connector.InOutNumber = i;
                connector.BoundsChanged = true;
            }
            // A connector taller than its slot can overhang the bottom edge, so the height grows
            // until the last connector fits.
            var neededHeight = yy + (connectorsGroupStore[0].Size.Height - connectorHeight) / 2;
            if (neededHeight > Height)
            {
                Height = (int)Math.Ceiling(neededHeight);
                Border.Height = Height;
            }

        }

        protected static void ReorderConnectorsByInOutNumber(List<BlockConnector> connectorsGroupStore)
        {
            var inOrder = OrderByInOutNumber(connectorsGroupStore);
            // The list is rewritten only when the sorted order differs from the current one.
            if (connectorsGroupStore.SequenceEqual(inOrder)) return;
            connectorsGroupStore.Clear();
            connectorsGroupStore.AddRange(inOrder);
        }

        protected static void AssignInOutNumbersToConnectorsByPositionInGroup(IList<BlockConnector> connectors)
        {
            foreach (var i in Enumerable.Range(0, connectors.Count ))
            {
                connectors[i].InOutNumber = i;
            }
        }

        private static IList<BlockConnector> OrderByInOutNumber(IList<BlockConnector> connectors)
        {
            // Connectors with a non-negative number are sorted ascending (the sort is stable), and
            // unnumbered ones follow in their original order. For example, numbers [2, -1, 0]
            // become [0, 2, -1].
            var staged = connectors.Where(item => item.InOutNumber >= 0).OrderBy(item => item.InOutNumber).ToList();
            var empty = connectors.Where(item => item.InOutNumber < 0);
            return staged.Union(empty).ToArray();
        }

        /// <summary>
        /// Ñâÿçûâàåò ïåðâè÷íûå è çàãðóæåííûå ýëåìåíòû ñ âûäåëåííûìè ñâîéñòâàìè
        /// </summary>
        protected override void CopyPropertiesTo(LogicSchemeObject prim)
        {
            base.CopyPropertiesTo(prim);
            var l = prim as BoxBorderLogicalElement;
            if (l != null)
            {
                // The copy's Border is rebound to the copy's own primitive at index 0.
                l.Border = (PrimRectangle)l.Primitives[0];
            }
        }

        /// <summary>Âûçûâàåòñÿ ïðè îòîáðàæåíèè ýëåìåíòà íà ñõåìå</summary>
        public override void Draw(Rectangle rectangle)
        {
            base.Draw(rectangle);

            if (Canvas == null) return;
                         
            var pt = Border.GetAbsoluteLocation();
            var left = pt.X;
            var top = pt.Y;
            var width = (int)Math.Round(Border.Width * ScaleX);
            //íàçâàíèå ýëåìåíòà
            var s = Canvas.MeasureString(Name, CaptionFont);
            // The caption is centred on the border and placed CaptionFont.Height + 1 pixels above
            // its top.
            Canvas.DrawString(Name, CaptionFont, Pen.Brush, (float)Math.Round(left + width / 2.0 - s.Width / 2.0),
                              top - CaptionFont.Height - 1);

        }

        /// <summary>Âûçûâàåòñÿ äëÿ îáíîâëåíèÿ ðàçìåðîâ ýëåìåíòà</summary>
        public override void UpdateBounds()
        {
            // Border can be null, so it is updated only when present.
            if (Border != null) 
                Border.UpdateBounds();
            base.UpdateBounds();
        }

        /// <summary>Âûçûâàåòñÿ äëÿ ïîëó÷åíèÿ ðàçìåðîâ ýëåìåíòà</summary>
        public override SimpleRegion GetRegion(bool emulation)
        {
            var region = base.GetRegion(emulation);
            if (Canvas == null) return region;

            // The emulation location is used in emulation mode so that the caption area matches
            // where Draw puts it at that time.
            var pt = emulation ? Border.GetAbsoluteEmulationLocation() : Border.GetAbsoluteLocation();
            var left = pt.X;
            var top = pt.Y;
            var width = (int)Math.Round(Border.Width * ScaleX);
            
            // The caption rectangle is added so that invalidation covers the name drawn above the
            // box; if measuring fails, the region is returned without it.
            try
            {
                //íàçâàíèå ýëåìåíòà
                var s = Canvas.MeasureString(Name, CaptionFont);
                region.Union(new Rectangle(new Point((int)Math.Round(left + width / 2.0 - s.Width / 2.0), 
                                               top - CaptionFont.Height - 1), Size.Ceiling(s)));
            }
            catch
            { }

            return region;
        }

        /// <summary>Çàãðóæàåò îáú¸ê íà ñõåìó</summary>
        /// <param name="xmlNode">
        /// Ñîäåðæèò ïåðåäàííûå ïðîãðàììîé ñâåäåíèÿ ïî îáúåêòó çàãðóçêè
        /// </param>
        public override void Load(XmlNode xmlNode)
        {
            // Both lists are cleared before loading, because LoadPrimitive appends each loaded
            // BlockConnector to them.
            _inputs.Clear();
            _outputs.Clear();
            base.Load(xmlNode);
            // Border is null when the primitive at index 0 is missing or is not a PrimRectangle.
            Border = Primitives.ElementAtOrDefault(BorderElementIndex) as PrimRectangle;
            ReorderConnectorsByInOutNumber(_inputs);
            ReorderConnectorsByInOutNumber(_outputs);
        }

        /// <summary>Çàãðóæàåò ïðèìèòèâ íà ñõåìó</summary>
        /// <param name="primitiveXmlNode">
        /// Ñîäåðæèò ïåðåäàííûå ïðîãðàììîé ñâåäåíèÿ ïî îáúåêòó çàãðóçêè
        /// </param>
        protected override LogicSchemePrimitive LoadPrimitive(XmlNode primitiveXmlNode)
        {
            var result = base.LoadPrimitive(primitiveXmlNode);
            var blockConnector = result as BlockConnector;
            if (blockConnector != null)
            {
                switch (blockConnector.ConnectorType)
                {
                    case ConnectorType.In:
                        _inputs.Add(blockConnector);
                        break;
                    case ConnectorType.Out:
                        _outputs.Add(blockConnector);
                        break;
                }
            }
            return result;
        }

        /// <summary>Ñîõðàíÿåò îáúåêò â ôàéë</summary>
        /// <param name="parentElement">
        /// Ñîäåðæèò ïåðåäàííûé ò ïðîãðàììó ñîõðàíåííûé îáúåêò çàãðóçêè
        /// </param>
        /// 
        public override XElement Save(XElement parentElement)
        {
            // Numbers are taken from list order so that the ordering on the next Load restores the
            // same sequence.
            AssignInOutNumbersToConnectorsByPositionInGroup(_inputs);
            AssignInOutNumbersToConnectorsByPositionInGroup(_outputs);
            return base.Save(parentElement);
        }

        /// <summary>
        /// Absolute, scaled bounds of the border, used by the text-drawing helpers.
        /// </summary>
        protected Rectangle GetBorderRectangle()
        {
            var pt = Border.GetAbsoluteLocation();
            var left = pt.X;
            var top = pt.Y;
            var width = (int)Math.Round(Border.Width * ScaleX);
            var height = (int)Math.Round(Border.Height * ScaleY);
            return new Rectangle(left, top, width, height);
        }

        /// <summary>
        /// Íàðèñîâàòü short text ïîâåðõ áëîêà
        /// <remarks>
        /// Âñòàâèòü ïîäêëàññ â âûçîâ metod 
        /// </remarks>
        /// </summary>
        /// <param name="decorator"></param>
        protected void DrawDecorator(string decorator)
        {
            var rect = GetBorderRectangle();
            // The text is centred in the border in a 10-point font, which is disposed after
            // drawing.
            using (var labelFont = new Font(Font.Name, 10f, Font.Style, Font.Unit))
            {
                var size = Canvas.MeasureString(decorator, labelFont);
                Canvas.DrawString(decorator, labelFont, Pen.Brush,
                                  rect.Left + (rect.Width - size.Width) / 2,
                                  rect.Top + (rect.Height - size.Height) / 2);
            }
        }

        /// <summary>
        /// Îòîáðàçèòü èìåíà âñåõ êîííåêòîðîâ
        /// </summary>
        protected void DrawConnectorNames()
        {
            var rect = GetBorderRectangle();
            
            // äëÿ âõîäîâ
            int inCount = Inputs.Count;
            float height = rect.Height;
            // With no inputs the band stays the full height and the loop draws nothing.
            if (inCount > 0)
            {
                height = (float) rect.Height/inCount;            
            }

            int left = rect.Left + 3;
            // Each input name is placed 3 px inside the left edge and centred vertically in its
            // band.
            float yy = (height - Font.Height) / 2;
            for (int i = 0; i < inCount; i++)
            {
                Canvas.DrawString(Inputs[i].InOutName, Font, Pen.Brush, left, rect.Top + (int) Math.Round(yy));
                yy += height;
            }

            // äëÿ âûõîäîâ
            int lessInt = 10;
            double dheight = rect.Height;
            int outCount = Outputs.Count;
            if (outCount > 0)
            {
                // Output names form one right-hand column: its width is the widest measured name
                // plus 6, or 10 when there are no outputs. For example, a widest name of 30 gives
                // 36, so names start 33 px left of the right edge.
                lessInt = Outputs.Max(item => (int)Canvas.MeasureString(item.InOutName, Font).Width) + 3 + 3;
                dheight = (double) rect.Height/outCount;
            }
            left = rect.Left + rect.Width - lessInt + 3;
            double dyy = (dheight - Font.Height)/2;
            for (int i = 0; i < outCount; i++)
            {
                Canvas.DrawString(Outputs[i].InOutName, Font, Pen.Brush, left, rect.Top + (int) Math.Round(dyy));
                dyy += dheight;
            }
        }

        /// <summary>
        /// Creates the outer twin for a subscheme connector, reversing its direction: a master Out
        /// gives a new input and a master In gives a new output.
        /// </summary>
        private void InsertConnectorFor(InOutElement inOutElement)
        {  
            var masterConnector = inOutElement.Connector;

            RelocateConnectors();
            BlockConnector connector = null;
            switch (masterConnector.ConnectorType)
            {
                case ConnectorType.Out:
                    connector = AddInput(masterConnector.Label, masterConnector.BitNumber, "", masterConnector.InOutNumber);
                    
                    // AddInput appended the new connector. It is moved before the first input
                    // whose number exceeds the master's. For example, numbers [0, 2] plus master 1
                    // give [0, 2, 1], then at i=1 the last entry is removed and inserted, giving
                    // [0, 1, 2].
                    for (var i = 0; i < Inputs.Count; i++)
                    {
                        if (Inputs[i].InOutNumber > masterConnector.InOutNumber)
                        {
                            _inputs.Remove(Inputs[Inputs.Count - 1]);
                            _inputs.Insert(i, connector);

                            break;
                        }
                    }                   
                    break;
                case ConnectorType.In:
                    connector = AddOutput(masterConnector.Label, masterConnector.BitNumber, "", masterConnector.InOutNumber); 
                    for (var i = 0; i < Outputs.Count; i++)
                    {
                        if (Outputs[i].InOutNumber > masterConnector.InOutNumber)
                        {
                            _outputs.Remove(Outputs[Outputs.Count - 1]);
                            _outputs.Insert(i, connector);
                            break;
                        }
                    }
                    break;
            }
            if (connector != null)
            {
                // Linking the twin makes later UpdateConnectorsFromSubscheme calls keep this
                // connector instead of recreating it.
                inOutElement.AssignParentTwinConnector(connector);
            }
        }
    }
}
