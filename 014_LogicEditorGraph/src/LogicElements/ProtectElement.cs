/*
 * Models a protection block on the logic diagram: a bordered box with a column of input parameter
 * names, a centred nickname and a column of named outputs. It can own a Subscheme whose inner
 * InOutElement connectors are matched to this block's connectors by InOutNumber. Emulate feeds
 * outer input signals into that Subscheme, and SetSubSystemLabelsFromParent pushes labels and bit
 * numbers inward. When a Subscheme exists, the CzgProtect link and the output bit come from the
 * first ProtectElement found inside it. Load and Save persist the word, the name texts and the
 * protect index, and the index falls back to the loaded value until a protect object is assigned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;

namespace LogicEditor.Graph.LogicElements
{
    /// <summary>
    /// Draw and GetCursorAt both rely on Border being the block's rectangle primitive, and both
    /// size its on-screen area with ScaleX and ScaleY.
    /// </summary>
    [Serializable]
    public class ProtectElement : BoxBorderLogicalElement
    {
        /// <summary>
        /// Attribute names read by Load; Save writes the same names through its own local
        /// constants, so the two lists must be kept identical.
        /// </summary>
        private const string XmlAttributeWord = "Word";
        private const string XmlAttributeInParamNames = "InputParamNames";
        private const string XmlAttributeProtectNickName = "ProtectNickName";
        private const string XmlAttrCzgProtectIndex = "CzgProtectIndex";

        /// <summary>
        /// Word is persisted, compared in ParamsEqual and multiplied by 16 in GetFirstOutputBit to
        /// form a bit address.
        /// </summary>
        public int Word;

        #region InparamNames
        /// <summary>
        /// Share of the interior width given to the input-name column; it places the first divider
        /// line in the constructor and sets the width of the input hit zone in GetCursorAt.
        /// </summary>
        private const double InParPerCent = 0.3;
        /// <summary>
        /// Names are separated by ';' and Draw trims each one; an empty or whitespace-only text
        /// means no names are drawn.
        /// </summary>
        public string InParamNamesText = "";//представляет все имена параметров внутреннего определения защиты
        #endregion

        #region NickName
        /// <summary>
        /// Share of the interior width given to the nickname column; the second divider line in the
        /// constructor sits after the input column plus this share.
        /// </summary>
        private const double NickNamePerCent = 0.25;
        public string ProtectNickNameText = "";
        #endregion

        #region Parent prj proper definition

        /// <summary>
        /// With no Subscheme this returns the element itself; with one, it returns the first
        /// ProtectElement inside it, or null if the Subscheme holds none.
        /// </summary>
        public ProtectElement SourceProtectElement             
        {
            get
            {
                return Subscheme != null ? 
                    Subscheme.Elements.OfType<ProtectElement>().FirstOrDefault() : this;
            }             
        }
        Melrevio.CZGLib.CZG.Protects.ICzgProtect _czgProtect;

        /// <summary>
        /// Setting the value on an element that has a Subscheme also assigns it to that inner
        /// source element, so both report the same protect and index.
        /// </summary>
        public Melrevio.CZGLib.CZG.Protects.ICzgProtect CzgProtect
        {
            get { return _czgProtect; }
            set
            {
                _czgProtect = value;
                if (Subscheme != null)
                {
                    var sourcePe = SourceProtectElement;
                    if (sourcePe != null)
                        SourceProtectElement.CzgProtect = value;
                }
            }
        }
        /// <summary>
        /// Holds the index read by Load so that CzgProtectIndex has a value before a CzgProtect
        /// object is linked; -1 means no index.
        /// </summary>
        int _loadedCzgProtectIndex = -1;
        
        /// <summary>
        /// Prefers the live protect's Index and falls back to the loaded index, so a loaded but
        /// still unlinked element keeps its saved index on the next Save.
        /// </summary>
        public int CzgProtectIndex
        {
            get { return CzgProtect != null
                ? CzgProtect.Index
                : _loadedCzgProtectIndex;}
        }
        #endregion

        //маппинг сигналов вх. портов защиты порт кот. инкапсулирует ValueElement <--> индекс порту защиты в листе инпортов
        public Dictionary<int, int> InConnSignals = new Dictionary<int, int>(); 

        //маппинг сигналов вых. портов защиты порт кот. инкапсулирует ValueElement <--> индекс порту защиты в листе аутпортов
        public Dictionary<int, int> OutConnSignals = new Dictionary<int, int>(); 
        
        /// <summary>
        /// The base box is widened by twice SpaceValue horizontally, and the divider lines are then
        /// placed inside the border from that widened size.
        /// </summary>
        public ProtectElement(Point location, Size boxsize)
            : base(location, Size.Add(boxsize, new Size(BoxBorderLogicalElement.SpaceValue << 1, 0)))
        {
            Name = "ProtectElement";
            ElementType = ElementType.Protect;

            // Assuming Size.Width equals boxsize.Width plus 2*SpaceValue, a 200-wide box gives an
            // input column of (int)(0.3*200)=60 and a nickname column of (int)(0.25*200)=50, so
            // the lines fall at X+60 and X+110.
            var inParamNamesWidth = (int)(InParPerCent * (Size.Width - (BoxBorderLogicalElement.SpaceValue << 1)));
            var NickNameWidth = (int)(NickNamePerCent * (Size.Width - (BoxBorderLogicalElement.SpaceValue << 1)));
            AddPrimitive(new SimpleLine(
                new Point(Border.Location.X + inParamNamesWidth, Border.Location.Y),
                new Point(Border.Location.X + inParamNamesWidth, Border.Location.Y + boxsize.Height)) { Parent = this });

            AddPrimitive(new SimpleLine(new Point(Border.Location.X + inParamNamesWidth + NickNameWidth, Border.Location.Y),
                new Point(Border.Location.X + inParamNamesWidth + NickNameWidth, Border.Location.Y + Size.Height)) { Parent = this });

            // A new element starts with one output so that the outputs column and
            // GetFirstOutputBit have a connector to work with.
            var port0 = AddOutput("1.1");
            port0.Name = "Name1";
        }


        /// <summary>
        /// The copy starts with an empty location and size; CopyPropertiesTo and the base copy then
        /// fill in its state.
        /// </summary>
        protected override LogicSchemeObject CreateInstanceForCopy()
        {
            return new ProtectElement(Point.Empty, Size.Empty);
        }

        protected override void CopyPropertiesTo(LogicSchemeObject prim)
        {
            base.CopyPropertiesTo(prim);
            var protectElement = prim as ProtectElement;
            if (protectElement == null)
                return;

            protectElement.InParamNamesText = InParamNamesText;
            protectElement.ProtectNickNameText = ProtectNickNameText;
            // The copy's Border is pointed at its own first primitive, so its drawing and
            // hit-testing use its own rectangle; this requires that first primitive to be a
            // PrimRectangle.
            protectElement.Border = (PrimRectangle)protectElement.Primitives[0];
            protectElement.Word = Word;
            // Goes through the CzgProtect setter, so a copy that has a Subscheme also updates its
            // inner source element.
            protectElement.CzgProtect = CzgProtect;

        }

        /// <summary>
        /// Lays out three columns across the scaled border: input names on the left, output names
        /// on the right with a line above each band, and the nickname centred in the space between
        /// them.
        /// </summary>
        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null)
                return;

            var borderLocation = Border.GetAbsoluteLocation();
            int absX = borderLocation.X;
            int absY = borderLocation.Y;
            int absWidth = (int)Math.Round(Border.Width * ScaleX);
            int absHeight = (int)Math.Round(Border.Height * ScaleY);

            var drawBrush = Pen.Brush;
            Border.Draw(rectangle);

            #region Parameters

            //зарезервированные nodes
            var reservedConnectors = Outputs.Union(Inputs);
            foreach (var outConnector in reservedConnectors)
                outConnector.Draw(rectangle);

            IList<string> inParamNamesTextList;
            // A trailing ';' is removed and stored back into InParamNamesText, so "a;b;" becomes
            // "a;b" and yields two names rather than an extra empty one.
            if (string.IsNullOrEmpty(InParamNamesText.Trim()))
                inParamNamesTextList = Enumerable.Empty<string>().ToArray();
            else
            {
                if (InParamNamesText[InParamNamesText.Length - 1] == ';')
                    InParamNamesText = InParamNamesText.Remove(InParamNamesText.Length - 1);
                inParamNamesTextList = InParamNamesText.Split(';').Select(item => item.Trim()).ToArray();
            }

            //Размер прямоугольника, по которому распределяются сигналы 
            //междуя входной\выходной границами   		
            int maxWidth;
            double heightIncrement;
            // Each name gets an equal horizontal band; the column width is the widest measured
            // name plus 3 pixels of padding on each side, or 10 when there are no names.
            if (inParamNamesTextList.Count > 0)
            {
                heightIncrement = (double)absHeight / inParamNamesTextList.Count;
                maxWidth = (int)inParamNamesTextList.Max(item => Canvas.MeasureString(item, Font).Width) + 3 + 3;
            }
            else
            {
                maxWidth = 10;
                heightIncrement = absHeight;
            }

            //отрисовка всех имён параметров внутреннего определения защиты
            double y = absY + (heightIncrement - Font.Height) / 2;
            // Text starts half of (band height minus font height) into each band so it is
            // vertically centred; for example, a height of 60, 3 names and a font 12 high give
            // bands of 20 with text at absY+4, +24 and +44.
            for (int i = 0; i < inParamNamesTextList.Count; ++i)
            {
                Canvas.DrawString(inParamNamesTextList[i], Font, drawBrush, absX + 3, (int)Math.Round(y));
                y += heightIncrement;
            }

            // вертикальный разделитель: граница между The InParParam и The Protect label  
            Canvas.DrawLine(Pen,
                absX + maxWidth,
                absY,
                absX + maxWidth,
                absY + absHeight - 1);

            int outMaxWidth;
            if (Outputs.Count > 0)
            {
                // The output column is sized the same way from the outputs' InOutName values, and
                // the height is divided by the output count.
                outMaxWidth = (int)Outputs.Max(item => Canvas.MeasureString(item.InOutName, Font).Width) + 3 + 3;
                heightIncrement = (double)absHeight / Outputs.Count;
            }
            else 
            {
                outMaxWidth = 10;
                heightIncrement = absHeight;
            }
            //отрисовка всех имён выходных параметров  

            y = (heightIncrement - Font.Height) / 2;
            // absRight is the left edge of the output column; y holds only the offset within a
            // band and is added to mostTop, the top of the current band.
            var absRight = absX + absWidth - outMaxWidth;  
            var absBottom = absX + absWidth - 1;
            var mostTop = (double)absY;
            // For each output, the name is drawn in its band and a horizontal line is drawn at the
            // top of that band.
            foreach (var i in Enumerable.Range(0, Outputs.Count))
            {
                Canvas.DrawString(Outputs[i].InOutName, Font, drawBrush,
                   absRight + 3,
                   (int)Math.Round(mostTop + y));

                // вертикальный разделитель: горизонтаьные линии.
                var tempY = (int)Math.Round(mostTop);
                Canvas.DrawLine(Pen, absRight, tempY, absBottom, tempY);

                mostTop += heightIncrement;
            }

            // вертикальный разделитель: граница между outputs and The Protect label
            Canvas.DrawLine(Pen, absRight, absY, absRight, absY + absHeight - 1);

            //отрисовка названия защиты(Ключа)
            if (!string.IsNullOrEmpty(ProtectNickNameText.Trim()))
            {
                // The nickname is centred in the width left between the two columns: x = absX +
                // maxWidth + (free width - text width)/2, and y centres it on the box's
                // mid-height.
                int borderSumLength = absWidth - maxWidth - outMaxWidth;
                int length = (int) Canvas.MeasureString(ProtectNickNameText, Font).Width;
                Canvas.DrawString(ProtectNickNameText, Font, drawBrush,
                                  absX + maxWidth + ((borderSumLength - length)*0.5f),
                                  (float)(absY + absHeight/2.0 - Font.Height/2.0));
            }

            #endregion
        }

        /// <summary>
        /// Reading Word goes through a cast to long first and then to int; a missing or unparsable
        /// protect index becomes -1.
        /// </summary>
        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);
            Word = (int)(long)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeWord);
            InParamNamesText = (string)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeInParamNames);
            ProtectNickNameText = (string)LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttributeProtectNickName);
            _loadedCzgProtectIndex = LogicPersistingHelper.ReadAttribute(xmlNode, XmlAttrCzgProtectIndex).AsInt32(-1);
        }

        public override XElement Save(XElement parentElement)
        {
            const string xmlAttributeWord = "Word";
            const string xmlAttributeInParamNames = "InputParamNames";
            const string xmlAttributeProtectNickName = "ProtectNickName";
            const string xmlAttrCzgProtectIndex = "CzgProtectIndex";

            var result = base.Save(parentElement);
            result.SetAttributeValue(xmlAttributeWord, Word);
            result.SetAttributeValue(xmlAttributeInParamNames, InParamNamesText);
            result.SetAttributeValue(xmlAttributeProtectNickName, ProtectNickNameText);
            
            if (CzgProtectIndex != -1)
            {
                result.SetAttributeValue(xmlAttrCzgProtectIndex, CzgProtectIndex); 
            }

            return result;
        }

        /// <summary>
        /// Does nothing without a Subscheme; otherwise each inner InConn element receives the
        /// signal of its ParentTwinConnector, and the change is propagated through the Subscheme.
        /// </summary>
        public override void Emulate()
        {
            if (Subscheme == null)
                return;
            var inOutEls = Subscheme.Elements.OfType<InOutElement>();
            foreach (var inOutEl in inOutEls.Where(inOutEl => inOutEl.CommonElementType == CommonElementType.InConn))
            {
                inOutEl.Connector.SetSignalAndPropagate(inOutEl.Connector.ParentTwinConnector.Signal);
            }
        }

        /// <summary>
        /// Only during emulation, and only when the base cursor is not already a hand, connected
        /// outputs in the right 45% of the box and connected inputs in the left InParPerCent strip
        /// act as clickable bands of equal height. A hit sets ActivePrimitive and returns a hand
        /// cursor.
        /// </summary>
        public override Cursor GetCursorAt(int x, int y, ref MousePos mousepos)
        {
            var cursor = base.GetCursorAt(x, y, ref mousepos);
            if (ContainsPoint(x, y) && cursor != Cursors.Hand)
            {
                if (Emulation)
                {
                    var borderLocation = Border.GetAbsoluteLocation();
                    var absX = borderLocation.X;
                    var absY = borderLocation.Y;

                    var absW = (int)Math.Round(Border.Width * ScaleX);
                    var absH = (int)Math.Round(Border.Height * ScaleY);

                    // Для выходных конекшонов
                    double spaceHeight = 1.0 * absH / Outputs.Count;
                    double outDeltaY = absY;
                    
                    foreach (var nOuts in Outputs)
                    {
                        // Output bands are stacked from absY, each absH/Outputs.Count high, and
                        // the same band arithmetic as Draw is used for inputs below.
                        if (nOuts.Connected && new Rectangle(
                            (int)Math.Round(absX + 0.55 * absW),
                            (int)Math.Round(outDeltaY),
                            (int)Math.Round(absW * (1 - 0.55)),
                            (int)Math.Round(spaceHeight)).Contains(x, y))
                        {
                            if (Subscheme != null)
                                foreach (var inOut in Subscheme.Elements.OfType<InOutElement>())
                                    if (inOut.Contain(nOuts.InOutNumber) && inOut.IsOut)
                                    {
                                        // If the matching inner connector is fed by a source whose
                                        // signal cannot be changed, the default cursor is returned
                                        // and the connector is not made active.
                                        var under = inOut.Connector.ConnectedOutputConnector();
                                        if (under != null && !under.SignalChangable())
                                        {
                                            return Cursors.Default;
                                        }
                                    }

                            ActivePrimitive = nOuts;
                            return Cursors.Hand;
                        }
                        outDeltaY += spaceHeight;
                    }

                    // Для входных конекшонов
                    spaceHeight = 1.0 * absH / Inputs.Count;
                    double inDeltaY = absY;
                    foreach (var nIns in Inputs)
                    {
                        if (nIns.Connected && new Rectangle(absX,
                            (int) Math.Round(inDeltaY),
                            (int)Math.Round(absW * InParPerCent), 
                            (int) Math.Round(spaceHeight)).Contains(x, y))
                        {
                            if (Subscheme != null)
                                foreach (var inOut in Subscheme.Elements.OfType<InOutElement>())
                                    if (inOut.Contain(nIns.InOutNumber) && inOut.IsIn)
                                    {
                                        var under = inOut.Connector.ConnectedOutputConnector();
                                        if (under != null && !under.SignalChangable())
                                        {
                                            return Cursors.Default;
                                        }
                                    }

                            ActivePrimitive = nIns;
                            return Cursors.Hand;
                        }

                        inDeltaY += spaceHeight;
                    }
                }
            }
            return cursor;
        }

        /// <summary>
        /// Public wrappers expose the base connector methods with the same optional parameters,
        /// where -1 and "" act as the unset values.
        /// </summary>
        public BlockConnector AddInput(string label = "", int bitnumber = -1, string inoutname = "", int inoutnumber = -1)
        {
            return base.AddInput(label, bitnumber, inoutname, inoutnumber);
        }

        public BlockConnector AddOutput(string label = "", int bitnumber = -1, string inoutname = "", int inoutnumber = -1)
        {
            return base.AddOutput(label, bitnumber, inoutname, inoutnumber);
        }

        public void RemoveConnector(BlockConnector connector)
        {
            RemoveConnector(connector, true);
        }

        public void RemoveAllOutputs()
        {
            // Always removes the item at index 0 until the list is empty, which avoids changing
            // Outputs while enumerating it.
            while (Outputs.Count > 0)
                RemoveConnector(Outputs[0]);
        }

        /// <summary>
        /// Requires the other element to be a ProtectElement and both to have a Subscheme or both
        /// to lack one.
        /// </summary>
        public override bool ParamsEqual(LogicalElement element)
        {
            var protect = element as ProtectElement;
            if (protect == null)
                return false;

            if ((protect.Subscheme == null) != (Subscheme == null))
                return false;

            // Every logical element here must have some ParamsEqual match in the other Subscheme;
            // the check runs in one direction only and does not pair up duplicates.
            if (Subscheme != null && protect.Subscheme != null)
            {
                foreach (var primitive in Subscheme.Elements.OfType<LogicalElement>())
                {
                    if (!protect.Subscheme.Elements.OfType<LogicalElement>().Any(item => item.ParamsEqual(primitive)))
                        return false;
                }
            }

            if (Word != protect.Word)
                return false;

            return base.ParamsEqual(element);
        }

        /// <summary>
        /// Returns Word*16 plus the first output's BitNumber, both read from SourceProtectElement;
        /// for example, Word 3 with bit 2 gives 50. It returns -1 when there is no source element
        /// or it has no outputs.
        /// </summary>
        public int GetFirstOutputBit()
        {
            var tempProtectInstance = SourceProtectElement;
            if (tempProtectInstance != null)
            {
                if (tempProtectInstance.Outputs.Count > 0)
                {
                    return (tempProtectInstance.Word << 4) + tempProtectInstance.Outputs[0].BitNumber;

                } 
            }
        
            return -1;
        }

        /// <summary>
        /// Each outer input is matched to inner InConn elements, and each outer output to inner
        /// OutConn elements, by InOutNumber; every match gets the outer Label and BitNumber, and
        /// unmatched connectors are left as they are.
        /// </summary>
        public void SetSubSystemLabelsFromParent()
        {
            if (Subscheme == null)
                return;
            foreach(var protectLogic in Inputs)
                foreach (var prElement in Subscheme.Elements)
                {
                    var subIn = prElement as InOutElement;
                    if ((subIn!=null) && (subIn.CommonElementType == CommonElementType.InConn) 
                        && (subIn.Connector.InOutNumber == protectLogic.InOutNumber))
                    {
                        subIn.Connector.Label = protectLogic.Label;
                        subIn.Connector.BitNumber = protectLogic.BitNumber;
                    }
                }
            foreach (var protectLogic in Outputs)
                foreach (var prElement in Subscheme.Elements)
                {
                    var subOut = prElement as InOutElement;
                    if ((subOut != null) && (subOut.CommonElementType == CommonElementType.OutConn)
                        && (subOut.Connector.InOutNumber == protectLogic.InOutNumber))
                    {
                        subOut.Connector.Label = protectLogic.Label;
                        subOut.Connector.BitNumber = protectLogic.BitNumber;
                    }
                }
        }
    }
}
