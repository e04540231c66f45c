/*
 * Represents one input or output pin of a logic element on a schematic. It tracks the single
 * visible ComplexLine attached to it plus any invisible connections, draws its stub, cross,
 * inversion circle and label, and reports its hit box and repaint region. Geometry comes from Rect
 * scaled by ScaleX/ScaleY around the absolute location, and the same layout arithmetic appears in
 * both Draw and GetConnectorRegion, so a change to one needs the matching change in the other for
 * the region to cover what is painted. Connection state is held in two forms:
 * ConnectedLine/ConnectedLineID for the visible line, and InvisibleLines/InVisibleLineIDs for the
 * rest. Connected is true when either form holds something, and Load restores only the numeric
 * IDs, not the line objects. During emulation the Signal value drives both the label text and the
 * pin colour.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.SlowLogic;
using Melrevio.Common;

namespace LogicEditor.Graph.LogicElements
{
    [Serializable]
    public class PrimConnector : LogicSchemePrimitive
    {
        /// <summary>
        /// Unscaled length of the stub line drawn outward from the pin. Draw and GetConnectorRegion
        /// multiply it by ScaleX and round up, so at scale 1.25 the stub is ceil(12.5) = 13 pixels.
        /// It is static, so a change affects every connector.
        /// </summary>
        public static int ConnectedLineLength = 10;
        /// <summary>
        /// Which end of the visible line this pin sits on. The ConnectedLine setter sets End for
        /// inputs, Start for outputs, and None when detached. Save writes it only while Connected.
        /// </summary>
        public LineSide _lineSide = LineSide.None;
        /// <summary>
        /// Inverse makes Draw add a circle at the outer end of the stub.
        /// </summary>
        public ConnectLineMode connectLineMode = ConnectLineMode.Direct;

        public bool ConnectionDisabled { get; set; }
        public LogicBufferType realBufferCode;
        /// <summary>
        /// Copied by CopyPropertiesTo but not written by Save or read by Load.
        /// </summary>
        public LogicBufferType BufferCode { get; set; }
        /// <summary>
        /// Element and attribute names shared by Save and Load. Load reads the rectangle's X and Y
        /// through literal strings that must keep matching these values.
        /// </summary>
        private const string XmlTagNameRect = "Rect";
        private const string XmlAttributeRectX = "X";
        private const string XmlAttributeRectY = "Y";
        private const string XmlAttributeRectW = "Width";
        private const string XmlAttributeRectH = "Height";
        private const string XmlAttributeConnected = "Connected";
        private const string XmlAttributeSide = "Side";
        private const string XmlAttributeComplexLineID = "ComplexLineID";
        private const string XmlAttributeLabel = "Label";
        private const string XmlAttributeLabelEn = "LabelEn";
        private const string XmlAttributeLabelEs = "LabelEs";
        private const string XmlAttributeConnectorType = "ConnectorType";
        private const string XmlAttributeSignalType = "SignalType";
        private const string XmlAttributeConnectLineMode = "ConnectLineMode";
        private const string XmlAttributeNotUseInCompile = "NotUseInCompile";
        private const string XmlTagNameInvisibleLines = "InvisibleLines";
        private const string XmlAttributeInvisibleLinesID = "InvisibleLineIDs";
        private const string XmlAttributeVisible = "Visible";
        private const string XmlAttributeVisibleOutput = "VisibleOutput";

        /// <summary>
        /// Connector body in unscaled units, offset from the absolute location. The constructor
        /// puts it at origin 0,0 with the given size.
        /// </summary>
        public System.Drawing.Rectangle Rect;
        /// <summary>
        /// Consulted by SignalChangable for an InOutElement parent; ClearConnections resets it.
        /// </summary>
        public BlockConnector ParentTwinConnector;

        /// <summary>
        /// When set outside emulation and label selection, Draw paints the pin in
        /// SelectedConnectorToConnectColor in place of the state colour.
        /// </summary>
        public bool IsSelectToConnect;
        public bool IsEnableKeyButton ;

        /// <summary>
        /// At most one visible line per pin. Assign it through ConnectedLine so the side and the ID
        /// stay in step.
        /// </summary>
        private ComplexLine m_ConnectedLine;
        /// <summary>
        /// Holds the Ru, En and Es variants of the label text.
        /// </summary>
        public LogicLangStringParameter Label_Param = new LogicLangStringParameter("", "", "", "");
        public Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessBlockParams.DPU_LogicSignals LogicElementType { get; set; }
       
        /// <summary>
        /// If this object implements IAddressable, setting Label pushes the new text to it as its
        /// address.
        /// </summary>
        public object CzgTag { get; set; }

        public ConnectorType ConnectorType { get; set; } = ConnectorType.In;

       
        public SchemeSignalType SignalType { get; set; } = SchemeSignalType.@bool;

        /// <summary>
        /// -1 means no visible line ID; Connected and DetachConnectedLine both test against this
        /// value.
        /// </summary>
        private int m_ConnectedLineID = -1;
        public int ConnectedLineID
        {
            get { return m_ConnectedLineID; }
            internal set { m_ConnectedLineID = value; }
        }

        /// <summary>
        /// Line objects for connections that are not drawn. DetachConnectedLine and Cleanup remove
        /// entries, and Save writes their IDs.
        /// </summary>
        public List<ComplexLine> InvisibleLines = new List<ComplexLine>();

        /// <summary>
        /// IDs of invisible connections. Load fills this list from a semicolon-separated attribute,
        /// and Connected counts it, so a pin can report Connected before any line objects exist.
        /// </summary>
        private readonly List<int> m_InVisibleLineIDs = new List<int>();

        public IList<int> InVisibleLineIDs { get { return m_InVisibleLineIDs; } }

        public Color SelectedConnectorToConnectColor = Color.LightGreen;
        /// <summary>1 - когда подключен
        /// хотя бы одна линия</summary>
        public bool Connected
        {
            // It checks IDs rather than line objects, so it stays true while ConnectedLine is null
            // as long as ConnectedLineID was restored by Load.
            get { return ConnectedLineID != -1 || InVisibleLineIDs.Count > 0; }
        }

        /// <summary>
        /// Draws the pin red outside emulation unless label selection or IsSelectToConnect
        /// overrides it.
        /// </summary>
        public bool IsSelected = false;

        /// <summary>
        /// Takes precedence over every other colour rule in Draw and paints the pin blue.
        /// </summary>
        public bool SelectByLabel = false;
        /// <summary>
        /// Draw uses grey for an unconnected pin with this flag set. Attaching a visible line or an
        /// invisible link clears it.
        /// </summary>
        public bool NotUsedInCompile { get; set; }

        /// <summary>
        /// Hides the base Parent with a cast. A non-null parent that is not a LogicalElement makes
        /// the getter throw InvalidCastException.
        /// </summary>
        public new LogicalElement Parent
        {
            get { return (LogicalElement)base.Parent; }
            set { base.Parent = value; }
        }

        /// <summary>
        /// Number of decimal places EmuLabel uses for float values; with 3, a signal of 1.5 shows
        /// as 1.500.
        /// </summary>
        private int accuracy = 3;
        public void SetAccuracy(int cnt)
        {
            accuracy = cnt;
        }
        /// <summary>
        /// Equals Label outside emulation or for types other than float and dp. For float, Signal
        /// 1.5 with accuracy 3 becomes "1.500" in the UI culture. For dp, the two low bits of the
        /// integer part are shown low bit first, so 2 gives "0|1". Outputs append the value ("X
        /// [0|1]") and inputs prefix it ("[0|1] X").
        /// </summary>
        public string EmuLabel
        {
            get
            {
                string result = Label;

                if (Emulation && (SignalType == SchemeSignalType.@float || SignalType == SchemeSignalType.dp))
                {
                    string sig = Signal.ToString();
                    if (SignalType == SchemeSignalType.@float)
                    {
                        string RuleLabel= "{0:F" + accuracy + "}";
                        sig = string.Format(CultureInfo.CurrentUICulture, RuleLabel, Signal) ;
                    }
                    else
                    sig = (((int)Signal & 1) != 0 ? "1" : "0") + "|" + (((int)Signal & 2) != 0 ? "1" : "0");

                    result =
                        ConnectorType == ConnectorType.Out
                            ? string.Format(CultureInfo.CurrentUICulture, "{0} [{1}]", result, sig)
                            : string.Format(CultureInfo.CurrentUICulture, "[{1}] {0}", result, sig);
                }
                // A null label becomes empty, so callers can measure and draw the result directly.
                return result ?? string.Empty;
            }
        }

        /// <summary>
        /// Width of EmuLabel in ConnectorFont on the current Canvas. It is 0 when there is no
        /// canvas or when measuring throws, so the layout then falls back to no label offset.
        /// </summary>
        public float LabelWidth
        {
            get
            {
                var c = Canvas;
                if (c == null) return 0;

                float result;

                try
                {
                    result = c.MeasureString(EmuLabel, ConnectorFont).Width;
                }
                catch
                {
                    return 0;
                }

                return result;
            }
        }


        /// <summary>
        /// Signed label offset with a 2-pixel gap: negative for inputs, whose label sits left of
        /// the pin, and positive for outputs. The cast truncates toward zero, so a 30.7-wide label
        /// on an input gives (int)(-32.7) = -32. Other connector types get 0.
        /// </summary>
        public float SideOffset
        {
            get
            {
                switch (ConnectorType)
                {
                    case ConnectorType.In:
                        return (int)(-2f - LabelWidth);
                    case ConnectorType.Out:
                        return (int)(2f + LabelWidth);
                }

                return 0;
            }
        }


        public bool UseOneLabelName { get; set; }
        /// <summary>
        /// With UseOneLabelName, which the constructor sets to true, all three language variants
        /// hold one string and En is returned. Otherwise Label_Param's GetValue and SetValue decide
        /// which variant is used. Setting the label also updates an IAddressable CzgTag and flags
        /// the bounds, because the label text is part of the repaint region.
        /// </summary>
        public string Label
        {
            get
            {
                return UseOneLabelName ? Label_Param.En : Label_Param.GetValue();
            }
            set
            {
                if (UseOneLabelName)
                {
                    string s;
                    // The chained assignment writes the same text to En, Ru and Es.
                    Label_Param.En = Label_Param.Ru = Label_Param.Es = s= value;
                }
                else
                {
                    Label_Param.SetValue(value);
                }
                var aIO = CzgTag as IAddressable;
                if (aIO != null) aIO.SetAddress(value);
                BoundsChanged = true;
            }
        }



        
        /// <summary>
        /// Assigning the line the pin already has returns early. Attaching a line sets the side
        /// from ConnectorType, copies the line's ConnectionLineID and clears NotUsedInCompile.
        /// Setting null resets the side but leaves ConnectedLineID as it was, which is why
        /// DetachConnectedLine and ClearConnections also set the ID to -1 themselves.
        /// </summary>
        public ComplexLine ConnectedLine
        {
            get { return m_ConnectedLine; }
            internal set
            {
                if (m_ConnectedLine == value) return;

                m_ConnectedLine = value;
                // The side is reset first, so a null line, or a connector type other than In or
                // Out, ends with None.
                _lineSide = LineSide.None;

                if (value != null)
                {
                    switch (ConnectorType)
                    {
                        case ConnectorType.In:
                            _lineSide = LineSide.End;
                            break;
                        case ConnectorType.Out:
                            _lineSide = LineSide.Start;
                            break;
                    }
                    ConnectedLineID = value.ConnectionLineID;

                    NotUsedInCompile = false;
                }

                BoundsChanged = true;
            }
        }

        /// <summary>
        /// The emulation value. Bool pins treat a value above 0 as on, dp pins use the low two bits
        /// of the integer part, and float pins are formatted with accuracy decimals.
        /// </summary>
        public float Signal { get; set; }





        #region ВИДИМОСТЬ

        /// <summary>
        /// Controls the pin graphics only; VisibleOutput separately controls the label. When the
        /// VisibleOutput attribute is absent, Load copies Visible into it.
        /// </summary>
        public bool Visible { get; set; } = true;
        public bool VisibleOutput { get; set; } = true;
                
        #endregion

        #region КОНСТРУКТОР

        /// <summary>
        /// Position and size come from the rectangle and are mirrored into the emulation copies.
        /// Rect keeps only the size at 0,0 because it is measured from the absolute location.
        /// MaximumSize 8x8 later defines the hit box in ContainsPoint.
        /// </summary>
        public PrimConnector(Graphics canvas, Rectangle rectangle)
        {
            PrimitiveType = PrimitiveType.Connector;
            Canvas = canvas;
            Location = rectangle.Location;
            EmulationLocation = Location;
            Size = rectangle.Size;
            EmulationSize = Size;

            Rect = new Rectangle(new Point(0, 0), Size);
            MinimumSize = new Size(5, 5);
            MaximumSize = new Size(8, 8);
            UseOneLabelName = true;

        }
        #endregion

        #region МАСКА
        /// <summary>
        /// A plain connector carries no mask and returns 0; derived types can override this.
        /// </summary>
        public virtual Int64 GetMask()
        {
            return 0;
        }

        /// <summary>
        /// Returns 0 and changes nothing here; derived types can override this.
        /// </summary>
        public virtual Int64 SetMask(Int64 mask, bool isbitno, bool is32Bit)
        {
            return 0;
        }
        #endregion

        /// <summary>
        /// Moves the matching end of the visible line to this pin's centre. Outputs own the line
        /// start and inputs the line end, consistent with _lineSide. Invisible lines are not moved.
        /// </summary>
        public void RelocateConnectedLine()
        {
           
            if (ConnectedLine != null)
            {
                if (ConnectorType == ConnectorType.Out)
                    ConnectedLine.MoveLineStartTo(GetConnectionPoint());
                else
                    if (ConnectorType == ConnectorType.In)
                        ConnectedLine.MoveLineEndTo(GetConnectionPoint());
             
            }
        }

        /// <summary>
        /// Returns the centre of the scaled body. Width and height are first rounded up to even
        /// numbers so the half is whole: a 5-wide body at scale 1.0 becomes 6, and the point sits 3
        /// pixels in. Rect's own X and Y are not added.
        /// </summary>
        public Point GetConnectionPoint()
        {
            var absloc = GetAbsoluteLocation();            
            var w = (int)Math.Round(Rect.Width * ScaleX);
            var h = (int)Math.Round(Rect.Height * ScaleY);
            w = w % 2 == 1 ? w + 1 : w;
            h = h % 2 == 1 ? h + 1 : h;
            return new Point(
                 (int)Math.Round(absloc.X + w * 0.5),
                 (int)Math.Round(absloc.Y + h * 0.5));
        }


        #region МЕТОДЫ

        /// <summary>
        /// Определяет можно ли на данном контакте изменить значение 
        /// </summary>
        /// <returns></returns>
        public bool SignalChangable()
        {
            // A pin without a parent element is never editable.
            if (Parent == null) return false;

            if (ConnectorType == ConnectorType.Out)
            {
                // Only outputs of the listed element kinds are editable, and an InOutElement's
                // output when its twin connector is. A ProtectLogicSim parent is always editable.
                if (
                    !(!(Parent is ProtectElement) &&
                    !(Parent is ROElement) &&
                    !(Parent is ReceptionChain) &&
                    !(Parent is InOutElement && ParentTwinConnector != null && ParentTwinConnector.SignalChangable()) &&
                    !(Parent is ProgramLining)) ||
                    Parent is ProtectLogicSim
                    )
                {
                    return true;
                }

            }
            else if (ConnectorType == ConnectorType.In)
            {
                // An input is editable only when the output feeding it is;
                // ConnectedOutputConnector is evaluated for each of the two checks.
                if (ConnectedOutputConnector() != null && ConnectedOutputConnector().SignalChangable())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Возвращает исходящий контакт для входящего
        /// </summary>
        /// <returns></returns>
        public PrimConnector ConnectedOutputConnector()
        {
            // An output that is Connected only through IDs or invisible lines answers itself.
            if (Connected && ConnectedLine == null && ConnectorType == ConnectorType.Out)
            {
                return this;
            }

            // Otherwise the answer is the OutConnector of the visible line's RootLine, or null
            // when there is no visible line.
            var compLine = ConnectedLine != null ? ConnectedLine.RootLine : null;

            return compLine != null ? compLine.OutConnector : null;
        }

        /// <summary>
        /// Соединяет контакт с другим контактом невидимой линией
        /// </summary>
        /// <param name="inputConnector">Входящий контакт</param>
        /// <param name="connectionLineId">ID соединения</param>
        /// <returns>Новая линия</returns>
        public ComplexLine LinkToInputByInvisibleConnection(PrimConnector inputConnector, int connectionLineId)
        {
            // All checks run before any change, so a wrong direction or a null input leaves both
            // pins untouched.
            if (ConnectorType != ConnectorType.Out) throw new InvalidOperationException("Callee should be an output.");
            if (inputConnector == null) throw new ArgumentNullException("inputConnector");
            if (inputConnector.ConnectorType != ConnectorType.In) throw new ArgumentException("inputConnector should be an input", "inputConnector");

            var line = ComplexLine.CreateInvisibleConnection(this, inputConnector, connectionLineId);
            // The output keeps its own label if it has one and otherwise adopts the input's; both
            // pins end with the same text. For example, an empty output label and an input
            // labelled "K1" both become "K1".
            var label = (string.IsNullOrEmpty(Label) ? inputConnector.Label : Label);
            inputConnector.Label = label;
            Label = label;
            // A linked pair takes part in compilation again.
            inputConnector.NotUsedInCompile = false;
            NotUsedInCompile = false;
            return line;
        }

        /// <summary>
        /// Collects the inputs fed by this output: those linked along the visible line, plus the
        /// InConnector of each invisible line, skipping null entries. An input gets an empty list.
        /// Nothing is de-duplicated, so an input reached both ways appears twice.
        /// </summary>
        public IList<PrimConnector> GetChildConnectors()
        {
            var result = new List<PrimConnector>();

            if (ConnectorType == ConnectorType.Out)
            {
                if (ConnectedLine != null)
                    result.AddRange(ConnectedLine.LinkedInputConnectors);

                result.AddRange(InvisibleLines
                    .Where(item => item != null && item.InConnector != null)
                    .Select(item => item.InConnector));
            }

            return result;
        }

        /// <summary>
        /// Drops this pin's line objects, visible ID, twin link and side. The lines themselves are
        /// not notified.
        /// </summary>
        public void ClearConnections()
        {
            InvisibleLines.Clear();
            ConnectedLine = null;
            // Needed because setting ConnectedLine to null does not reset the ID.
            ConnectedLineID = -1;
            ParentTwinConnector = null;
            _lineSide = LineSide.None;
        }

        /// <summary>
        /// Depth-first walk downstream. For each input fed by this output, its parent element is
        /// added once and then every output of that element recurses. The Contains check both
        /// prevents duplicates and stops feedback loops, since an element already in the list is
        /// not expanded again. An input connector adds nothing.
        /// </summary>
        public void FillRelatedElements(ref List<LogicalElement> elementsList)
        {
            if (ConnectorType != ConnectorType.Out)
                return;

            var children = GetChildConnectors();
            foreach (var item in children)
            {
                if (item.Parent != null && !elementsList.Contains((LogicalElement) item.Parent))
                {
                    elementsList.Add((LogicalElement) item.Parent);

                    // OutConnectors may return null, in which case the walk stops at that element.
                    var outCons = item.Parent.OutConnectors();
                    if (outCons != null)
                    {                       
                        foreach (var outcon in outCons)
                            outcon.FillRelatedElements(ref elementsList);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first invisible line with that ConnectionLineID, or null when none matches.
        /// </summary>
        public ComplexLine GetInvisibleLineByID(int id)
        {
            return InvisibleLines.FirstOrDefault(item => item.ConnectionLineID == id);
        }

        #endregion

        #region ПЕРЕГРУЗКИ ЭЛЕМЕНТОВ

        //****************************************** ПРОВЕРКА ПО КООРДИНАТЕ **************************************************

        public override bool ContainsPoint(int x, int y)
        {
            // The hit box is the MaximumSize square (8x8 from the constructor) centred in the
            // scaled body and grown by 2 pixels on every side, which gives 12x12 at any zoom. For
            // example, a body 20 wide at scale 1 shifts the square by (20-8)/2 = 6. An empty
            // MaximumSize falls back to the base test.
            var loc = GetAbsoluteLocation();
            int iX = loc.X, iY = loc.Y;

            var w = (int)Math.Round(Size.Width * ScaleX);
            var h = (int)Math.Round(Size.Height * ScaleY);

            if (w > MaximumSize.Width)
            {
                iX += (w - MaximumSize.Width) / 2;
            }

            if (h > MaximumSize.Height)
            {
                iY += (h - MaximumSize.Height) / 2;
            }
            if (MaximumSize == Size.Empty) return base.ContainsPoint(x, y);
            var rect = new Rectangle(iX - 2, iY - 2, MaximumSize.Width + 4, MaximumSize.Height + 4);            
            return rect.Contains(x, y);
        }

        public override Cursor GetCursorAt(int x, int y, ref MousePos mousepos)
        {
            // In emulation, a hit shows the hand cursor before any base logic runs.
            if (Emulation && ContainsPoint(x, y)) return Cursors.Hand; 

            var c = base.GetCursorAt(x, y, ref mousepos);
            // An unconnected pin turns the base move cursor into a cross.
            if (!Connected && c == Cursors.SizeAll) c = Cursors.Cross;

            return c;
        }

        //******************************** УДАЛЕНИЕ МЕНЕДЖЕРОМ ОТКРЕПЛЕНИЯ ЛИНИЙ ************************************

        public override void Cleanup()
        {
            // Tells each attached line to drop this pin, then removes the line from this pin's own
            // records. Each pass of the loop removes InvisibleLines[0] through
            // DetachConnectedLine, so the loop ends when the list is empty.
            if (Connected)
            {
                if (ConnectedLine != null)
                {
                    ConnectedLine.DetachConnector(this);
                    DetachConnectedLine(ConnectedLine);
                }
                while (InvisibleLines.Count > 0)
                {
                    InvisibleLines[0].DetachConnector(this);
                    DetachConnectedLine(InvisibleLines[0]);
                }
            }

        }

        /// <summary>
        /// Renumbers a line. For an invisible line, every ID in InVisibleLineIDs equal to oldid is
        /// replaced, so oldid 5 to id 9 turns [5, 7] into [9, 7]. For the visible line,
        /// ConnectedLineID takes the new value.
        /// </summary>
        internal void SetLineID(ComplexLine complexLine, int id, int oldid)
        {
            if (InvisibleLines.Contains(complexLine))
            {
                for (int i = 0; i < InVisibleLineIDs.Count; i++)
                {
                    if (InVisibleLineIDs[i] == oldid)
                        InVisibleLineIDs[i] = id;
                }                
            }
            if (ConnectedLine!=null && ConnectedLine == complexLine)
                ConnectedLineID = id;
        }

        /// <summary>
        /// Removes the line from both invisible records and, if it is the visible line, clears the
        /// line, its ID and the side. The final check also clears a visible ID that matches but has
        /// no line object set, as after Load.
        /// </summary>
        internal void DetachConnectedLine(ComplexLine line)
        {
            if (line == null) throw new ArgumentNullException("line");
            if (InvisibleLines.Contains(line)) InvisibleLines.Remove(line);
            if (InVisibleLineIDs.Contains(line.ConnectionLineID)) InVisibleLineIDs.Remove(line.ConnectionLineID);

            if (ConnectedLine == line)
            {
                ConnectedLine = null;
                ConnectedLineID = -1;
                _lineSide = LineSide.None;
            }
            if (ConnectedLineID == line.ConnectionLineID)
            { 
                ConnectedLineID = -1;
            }
        }

        /// <summary>
        /// Also removes this pin from the line's ImmediatelyLinkedConnectors, which
        /// DetachConnectedLine does not touch.
        /// </summary>
        public void DetachLine(ComplexLine line)
        {
            DetachConnectedLine(line);
            if (line.ImmediatelyLinkedConnectors.Contains(this)) line.ImmediatelyLinkedConnectors.Remove(this);
        }

        //************************************ КОПИРОВАНИЕ *******************************************************

        protected override LogicSchemeObject CreateInstanceForCopy()
        {
            // The copy starts at the same location and size on the same canvas; CopyPropertiesTo
            // fills in the rest.
            return new PrimConnector(Canvas, new Rectangle(Location, Size));
        }

        /// <summary>
        /// Copies state but no line objects. The copy gets the visible ID and the IDs of the
        /// current invisible lines, so it reports Connected while holding no lines. UseOneLabelName
        /// is set before Label, so the label setter spreads the text across the variants the same
        /// way.
        /// </summary>
        protected override void CopyPropertiesTo(LogicSchemeObject p)
        {
            base.CopyPropertiesTo(p);

            if (!(p is PrimConnector)) return;

            var conn = (PrimConnector) p;

            conn.Rect = Rect;
            conn._lineSide = _lineSide;
            conn.ConnectedLineID = ConnectedLineID;
            conn.UseOneLabelName = UseOneLabelName;
            conn.Label = Label;
            conn.ConnectorType = ConnectorType;
            conn.SignalType = SignalType;
            conn.connectLineMode = connectLineMode;
            conn.NotUsedInCompile = NotUsedInCompile;
            conn.ConnectionDisabled = ConnectionDisabled;
            conn.BufferCode = BufferCode;
            conn.Visible = Visible;
            conn.VisibleOutput = VisibleOutput;


            foreach (var line in InvisibleLines)
                conn.InVisibleLineIDs.Add(line.ConnectionLineID);
        }

       
        /// <summary>
        /// Получить прямоугольную область элемента
        /// </summary>
        /// <returns></returns>
        private SimpleRegion GetConnectorRegion(bool emulation)
        {
            // Mirrors Draw's geometry to build the repaint area. It unions the base region, the
            // scaled mark square extended over the stub, and the label or type hint. Without a
            // canvas, only the base region is returned.
            var tempRect = base.GetRegion(emulation);

            if (Canvas == null) return tempRect;

            var rect = Rect;
            var r = emulation ? GetAbsoluteEmulationLocation() : GetAbsoluteLocation();

            rect.X = r.X + (int)Math.Round(rect.X * ScaleX);
            rect.Y = r.Y + (int)Math.Round(rect.Y * ScaleY);
            rect.Width = (int)Math.Round(rect.Width * ScaleX);
            rect.Height = (int)Math.Round(rect.Height * ScaleY);

            var leftX = rect.Left;
            var topY = rect.Top;
            var connRect = new Rectangle(leftX, topY, rect.Right - leftX, rect.Bottom - topY);

            var offsetForDigitalSymbol = 0;

            const int MaxGap = 8;

            // The square side is capped at 8: a body 12 high at scale 1 gives 8, centred (12-8)/2
            // = 2 pixels in.
            var gab = Math.Min(connRect.Height, MaxGap);

            var a = gab;
            var b = gab;

            var topLeft = new Point(
                connRect.Left + (int)Math.Round((connRect.Width - a) / 2.0),
                connRect.Top + (int)Math.Round((connRect.Height - b) / 2.0));
            var bottomRight = new Point(topLeft.X + a, topLeft.Y + b);

            var lineLength = (int)Math.Ceiling(ConnectedLineLength * ScaleX);

            switch (ConnectorType)
            {
                case ConnectorType.Out:
                    // Outputs extend left to cover the stub, and their label starts 2 pixels right
                    // of the square.
                    topLeft.X = Math.Min(connRect.Left - lineLength, topLeft.X);
                    offsetForDigitalSymbol = bottomRight.X + 2;
                    break;
                case ConnectorType.In:
                    // Inputs extend right to cover the stub, and their label ends 2 pixels left of
                    // the square.
                    bottomRight.X = Math.Max(connRect.Right + lineLength, bottomRight.X);

                    // Округляем чтобы не было дробей
                    offsetForDigitalSymbol = (int)(topLeft.X - 2 - LabelWidth);
                    break;
            }

            // The label rectangle starts one font height above the pin's middle and is half a font
            // height taller than the text.
            if (!string.IsNullOrEmpty(Label))
            {
                var labelSize = DpiScale.GetStringSizeWithoutScale(Canvas, Label, ConnectorFont);
                tempRect.Union(new Rectangle(offsetForDigitalSymbol, (int)Math.Floor(
                    topY + connRect.Height / 2.0 - ConnectorFont.Height), (int)Math.Ceiling(labelSize.Width), (int)Math.Ceiling(labelSize.Height + ConnectorFont.Height / 2.0)));
            }
            else
                if (!Connected && SignalType != SchemeSignalType.Any)
                {
                    var d = "{" + SignalType + "}";
                    var dsize = Canvas.MeasureString(d, ConnectorFont);
                    tempRect.Union(new Rectangle(offsetForDigitalSymbol - (int)(ConnectorType == ConnectorType.In ? dsize.Width : 0),
                        (int)(topY + connRect.Height / 2.0 - ConnectorFont.Height / (ConnectedLine != null && ConnectedLine.Visible ? 1.0 : 2.0)),
                        (int)Math.Ceiling(dsize.Width), (int)Math.Ceiling(dsize.Height + ConnectorFont.Height / 2.0)));
                }

            // The final union covers the mark square together with its stub extension.
            var rr = new Rectangle(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
            tempRect.Union(rr);

            return tempRect;
        }

        

        /// <summary>
        /// Pin colour during emulation. An unconnected pin is light grey. A bool pin is red when
        /// Signal is above 0, otherwise the base pen colour. A dp pin uses the truncated integer: 1
        /// red, 2 light green, 3 blue, anything else black. A float pin is magenta, and other types
        /// are black.
        /// </summary>
        public Color EmulColor
        {
            get
            {
                var result = Color.Black;

                if (!Connected) return Color.LightGray;
                switch (SignalType)
                {
                    case SchemeSignalType.@bool:
                        {

                            result = Signal > 0  ? Color.Red : Pen.Color;
                            break;
                        }

                    case SchemeSignalType.dp:
                        {
                            var s = (int)Signal;
                            switch (s)
                            {
                                case 1:
                                    result = Color.Red;
                                    break;
                                case 2:
                                    result = Color.LightGreen;
                                    break;
                                case 3:
                                    result = Color.Blue;
                                    break;
                                default: result = Color.Black;
                                    break;
                            }

                            break;
                        }

                    case SchemeSignalType.@float:
                        {
                            result = Color.Magenta;
                            break;
                        }
                    default:
                        result = (Color.Black);
                        break;
                }


                


               
                return result;
            }
        }


        /// <summary>
        /// Paints in layers: the cross for a free pin, the stub, an optional inversion circle, then
        /// the label or type hint. Colour precedence is label selection (blue), then the emulation
        /// colour, then selected red, connected dark green, not-compiled grey, otherwise blue, with
        /// IsSelectToConnect overriding that last group.
        /// </summary>
        public override void Draw(Rectangle rectangle)
        {
            if (Canvas == null) return;

            var rect = Rect;
            var absLoc = GetAbsoluteLocation();
            rect.X = absLoc.X + (int)Math.Round(rect.X * ScaleX);
            rect.Y = absLoc.Y + (int)Math.Round(rect.Y * ScaleY);
            rect.Width = (int)Math.Round(rect.Width * ScaleX);
            rect.Height = (int)Math.Round(rect.Height * ScaleY);

            var leftX = rect.Left;
            var topY = rect.Top;
            var connRect = new Rectangle(leftX, topY, rect.Right - leftX, rect.Bottom - topY);

            var offsetForDigitalSymbol = 0;
            const int MaxGap = 8;

            // The square side is the smaller body dimension, capped at 8.
            var minAB = Math.Min(connRect.Width, connRect.Height);
            var maxAB = Math.Min(minAB, MaxGap);

            var a = maxAB;
            var b = maxAB;

            var topLeft = new Point(connRect.Left + (int)Math.Round((connRect.Width - a) / 2.0),
                                    connRect.Top + (int)Math.Round((connRect.Height - b) / 2.0));
            var bottomRight = new Point(topLeft.X + a, topLeft.Y + b);

            Color colorL;

            if (SelectByLabel)
                colorL = Color.Blue;
            else
            if (Emulation)
            {
                colorL = EmulColor;
                
            }
            else
            {
                colorL = IsSelected
                                ? Color.Red
                                : Connected
                                      ? Color.DarkGreen
                                      : NotUsedInCompile ? Color.Gray : Color.Blue;
                if (IsSelectToConnect) colorL = SelectedConnectorToConnectColor;
            }

            using (var pen = new Pen(colorL))
            {
                if (Visible)
                {
                    // The cross marks a free pin and disappears once any line or invisible ID is
                    // attached.
                    if (!Connected)
                    {
                        Canvas.DrawLine(pen, topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
                        Canvas.DrawLine(pen, topLeft.X, bottomRight.Y, bottomRight.X, topLeft.Y);
                    }

                    var lineLength = (int)Math.Ceiling(ConnectedLineLength * ScaleX);
                    // The stub sits on the body's vertical middle, rounded half away from zero, so
                    // a height of 7 gives 4.
                    var midY = (int)Math.Round(connRect.Height * 0.5, MidpointRounding.AwayFromZero);

                    switch (ConnectorType)
                    {
                        case ConnectorType.Out:
                            // The output stub runs from lineLength left of the body to one pixel
                            // past its middle.
                            Canvas.DrawLine(pen, leftX - lineLength, topY + midY, leftX + (int)(connRect.Width * 0.5) + 1, topY + midY);
                            offsetForDigitalSymbol = bottomRight.X + 2;
                            break;
                        case ConnectorType.In:
                            // The input stub runs from lineLength right of the body back to one
                            // pixel past its middle.
                            Canvas.DrawLine(pen, rect.Right + lineLength, topY + midY, rect.Right - (int)(connRect.Width * 0.5) - 1, topY + midY);

                            // Округляем чтобы не было дробей
                            offsetForDigitalSymbol = (int)(topLeft.X - 2 - LabelWidth);
                            break;
                    }


                    // Inverse mode, or a DTElement parent of type Back, draws a circle of at least
                    // 8 pixels at the stub's outer end. It is filled with BackColor first so the
                    // stub underneath is hidden, then outlined.
                    if (connectLineMode == ConnectLineMode.Inverse || Parent is DTElement && ((DTElement)Parent).DTType == DTType.Back)
                    {
                        // рисуем кружочек на месте соединительного прямоугольнчика
                        Rectangle ellRect = default(Rectangle);
                        int size = Math.Min(Math.Abs(connRect.Width), Math.Abs(connRect.Height));
                        if (size < 8) size = 8;
                        switch (ConnectorType)
                        {
                            case ConnectorType.In:
                                // The input circle is centred on the stub's outer end at Right +
                                // lineLength - size/2.
                                ellRect.X = rect.Right + (int)(lineLength - size / 2.0);
                                break;
                            case ConnectorType.Out:
                                ellRect.X = rect.Left - (int)(lineLength + size / 2.0);
                                break;
                        }
                        ellRect.Y = (int)(topY + (Math.Abs(connRect.Height) - size) * 0.5);
                        ellRect.Width = size;
                        ellRect.Height = size;

                        using (var backBrush = new SolidBrush(BackColor))
                        {
                            // Width and height minus one keep the outline within size pixels.
                            Canvas.FillEllipse(backBrush, ellRect.X, ellRect.Y, ellRect.Width - 1, ellRect.Height - 1);
                        }
                        Canvas.DrawEllipse(pen, ellRect.X, ellRect.Y, ellRect.Width - 1, ellRect.Height - 1);

                    }
                }
            }

            // The label is drawn in the state colour, one font height above the middle when a
            // visible line is attached and half a font height otherwise.
            if (!string.IsNullOrEmpty(Label) && VisibleOutput)
            {
                using (var brush= new SolidBrush(colorL))
                {
                    Canvas.DrawString(EmuLabel, ConnectorFont, brush
                        , offsetForDigitalSymbol, topY + (float)(connRect.Height / 2.0)-
                        (float)(ConnectorFont.Height / (ConnectedLine != null && ConnectedLine.Visible ? 1.0 : 2.0)));
                }
            }
            else
                if (!Connected && SignalType != SchemeSignalType.Any)
                {
                    var d = "{" + SignalType + "}";
                    var dwidth = Canvas.MeasureString(d, ConnectorFont).Width;
                    Canvas.DrawString(d, ConnectorFont, Brushes.DarkGray
                            , offsetForDigitalSymbol - (ConnectorType == ConnectorType.In ? dwidth : 0f),
                            topY + (float)(connRect.Height / 2.0) - 
                            (float)(ConnectorFont.Height / (ConnectedLine != null && ConnectedLine.Visible ? 1.0 : 2.0)));
                }
            else if (Emulation)
            {
                var labelSize = Canvas.MeasureString(EmuLabel, ConnectorFont);
                Canvas.DrawString(EmuLabel.Trim(), ConnectorFont, Brushes.DarkGray
                        , rect.Left - (ConnectorType == ConnectorType.In ?
                        labelSize.Width : 0f),
                        topY + (float)(connRect.Height / 2.5) -
                        (float)(ConnectorFont.Height / (ConnectedLine != null && ConnectedLine.Visible ? 1.0 : 2.0)));
            }
        }

        /// <summary>
        /// Combines the base region with the connector's own region, so label and stub repaint
        /// together.
        /// </summary>
        public override SimpleRegion GetRegion(bool emulation)
        {
            var clientRegion = base.GetRegion(emulation);

            clientRegion.Union(GetConnectorRegion(emulation));

            return clientRegion;
        }

        public bool IntersectWith(Rectangle r)
        {

            return false;
        }

        #endregion

        #region ПЕРЕГРУЗКИ МЕТОДОВ ЭЛЕМЕНТА

        /// <summary>
        /// After a move finishes, the visible line completes its own translation too; invisible
        /// lines are not touched.
        /// </summary>
        public override void EndTranslate()
        {
            base.EndTranslate();

            if (ConnectedLine != null)
            {
                ConnectedLine.EndTranslate();
            }
        }

        public override string GetXmlTagNameRoot()
        {
            return XmlTagNameRoot;
        }

        /// <summary>
        /// Writes Rect as a child element and the connection state as attributes. The side and
        /// visible ID are written only when Connected, and the invisible ID list only when line
        /// objects exist. The Label attribute holds the Ru variant, with En and Es alongside it.
        /// </summary>
        public override XElement Save(XElement parentElement)
        {
            var root = base.Save(parentElement);

            var element = new XElement(XmlTagNameRect);
            element.SetAttributeValue(XmlAttributeRectX, Rect.X.ToString());
            element.SetAttributeValue(XmlAttributeRectY, Rect.Y.ToString());
            element.SetAttributeValue(XmlAttributeRectW, Rect.Width.ToString());
            element.SetAttributeValue(XmlAttributeRectH, Rect.Height.ToString());
            root.Add(element);

            root.SetAttributeValue(XmlAttributeConnected, Connected.ToString());

            if (Connected)
            {
                root.SetAttributeValue(XmlAttributeSide, _lineSide.ToString());
                root.SetAttributeValue(XmlAttributeComplexLineID, ConnectedLineID.ToString());


                if (InvisibleLines.Count > 0)
                {
                    element = new XElement(XmlTagNameInvisibleLines);
                    var invids = "";
                    foreach (ComplexLine line in InvisibleLines)
                        invids += line.ConnectionLineID + ";";
                    element.SetAttributeValue(XmlAttributeInvisibleLinesID, invids.Remove(invids.Length - 1));
                    root.Add(element);

                }

            }



            root.SetAttributeValue(XmlAttributeLabel, Label_Param.Ru);
            root.SetAttributeValue(XmlAttributeLabelEn, Label_Param.En);
            root.SetAttributeValue(XmlAttributeLabelEs, Label_Param.Es);
            root.SetAttributeValue(XmlAttributeConnectorType, ConnectorType.ToString());
            root.SetAttributeValue(XmlAttributeSignalType, SignalType.ToString());
            root.SetAttributeValue(XmlAttributeConnectLineMode, connectLineMode.ToString());
            root.SetAttributeValue(XmlAttributeNotUseInCompile, NotUsedInCompile.ToString());
            root.SetAttributeValue(XmlAttributeVisible, Visible.ToString());
            root.SetAttributeValue(XmlAttributeVisibleOutput, VisibleOutput.ToString());
            return root;
        }

        /// <summary>
        /// Reads child elements first, then attributes. Missing optional attributes fall back: En
        /// to Ru, Es to En (also when Es is empty), SignalType to bool, VisibleOutput to Visible,
        /// while NotUseInCompile and Visible keep their current values. ConnectorType and
        /// ConnectLineMode, plus Side and ComplexLineID when connected, are read without a null
        /// check, so a missing one throws NullReferenceException.
        /// </summary>
        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);

            foreach (XmlNode childNode in xmlNode.ChildNodes)
            {
                if (childNode.Name == XmlTagNameRect)
                {
                    Rect = new Rectangle(Convert.ToInt32(childNode.Attributes.GetNamedItem("X").Value),
                        Convert.ToInt32(childNode.Attributes.GetNamedItem("Y").Value),
                        Convert.ToInt32(childNode.Attributes.GetNamedItem(XmlAttributeRectW).Value),
                        Convert.ToInt32(childNode.Attributes.GetNamedItem(XmlAttributeRectH).Value));
                }
                if (childNode.Name == XmlTagNameInvisibleLines)
                {
                    // Distinct drops repeated IDs, so "3;3;5" loads as 3 and 5. An empty piece
                    // makes Convert.ToInt32 throw.
                    InVisibleLineIDs.Clear();
                    string[] temp =
                        childNode.Attributes.GetNamedItem(XmlAttributeInvisibleLinesID).Value.
                        Split(';').Distinct().ToArray();
                    for (int i = 0; i < temp.Length; i++)
                        InVisibleLineIDs.Add(Convert.ToInt32(temp[i]));
                }

            }

            var attribConnected = xmlNode.Attributes[XmlAttributeConnected];
            // Without a Connected attribute, the pin is treated as unconnected and its side and
            // visible ID are left as they were.
            var connected = attribConnected != null ? bool.Parse(attribConnected.Value) : false;

            if (connected)
            {
                // The enum is parsed from the name Save wrote with ToString.
                _lineSide = (LineSide)TypeDescriptor.GetConverter(typeof(LineSide))
                    .ConvertFromString(xmlNode.Attributes.GetNamedItem(XmlAttributeSide).Value);
                
                    ConnectedLineID = Convert.ToInt32(xmlNode.Attributes.GetNamedItem(XmlAttributeComplexLineID).Value);
                
            }

            Label_Param.Ru = xmlNode.Attributes.GetNamedItem(XmlAttributeLabel)?.Value ?? string.Empty;

            Label_Param.En = xmlNode.Attributes.GetNamedItem(XmlAttributeLabelEn) != null ? xmlNode.Attributes.GetNamedItem(XmlAttributeLabelEn).Value : Label_Param.Ru;
            Label_Param.Es = (xmlNode.Attributes.GetNamedItem(XmlAttributeLabelEs) != null &&
                              !string.IsNullOrEmpty(xmlNode.Attributes.GetNamedItem(XmlAttributeLabelEs).Value))
                          ? xmlNode.Attributes.GetNamedItem(XmlAttributeLabelEs).Value : Label_Param.En;

            // With one label name, the variant for the UI culture is copied to the other two: a
            // culture name starting with "ru" keeps Ru, "en" keeps En, and any other culture keeps
            // Es.
            if (UseOneLabelName)
            {
                string s;
                if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ru")) Label_Param.En = Label_Param.Es = s = Label_Param.Ru;
                else if (Thread.CurrentThread.CurrentUICulture.Name.StartsWith("en")) Label_Param.Es = Label_Param.Ru = s = Label_Param.En;
                else Label_Param.En = Label_Param.Ru = s = Label_Param.Es;
            }

                ConnectorType = (ConnectorType)TypeDescriptor.GetConverter(typeof(ConnectorType))
                    .ConvertFromString(xmlNode.Attributes.GetNamedItem(XmlAttributeConnectorType).Value);

            this.SignalType = (SchemeSignalType)TypeDescriptor.GetConverter(typeof(SchemeSignalType))
                .ConvertFromString(xmlNode.Attributes.GetNamedItem(XmlAttributeSignalType)?.Value ?? "bool");
                connectLineMode = (ConnectLineMode)TypeDescriptor.GetConverter(typeof(ConnectLineMode))
                    .ConvertFromString(xmlNode.Attributes.GetNamedItem(XmlAttributeConnectLineMode).Value);
                if (xmlNode.Attributes.GetNamedItem(XmlAttributeNotUseInCompile) != null)
                    NotUsedInCompile =
                        Convert.ToBoolean(xmlNode.Attributes.GetNamedItem(XmlAttributeNotUseInCompile).Value);
            if (xmlNode.Attributes.GetNamedItem(XmlAttributeVisible) != null)
                    Visible =
                        Convert.ToBoolean(xmlNode.Attributes.GetNamedItem(XmlAttributeVisible).Value);
            // VisibleOutput first mirrors Visible, then takes its own attribute if present.
            VisibleOutput = Visible;
                if (xmlNode.Attributes.GetNamedItem(XmlAttributeVisibleOutput) != null)
                VisibleOutput =
                    Convert.ToBoolean(xmlNode.Attributes.GetNamedItem(XmlAttributeVisibleOutput).Value);

                // The emulation position is reset to the loaded design location.
                EmulationLocation = Location;
        }
        #endregion
    }
}
