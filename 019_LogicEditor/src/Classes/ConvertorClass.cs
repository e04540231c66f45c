/*
 * Reads an LSF scheme text file into an LSFScheme tree and turns that tree into editor elements
 * and connecting lines. LoadLSF runs first. It fills Scheme with texts, blocks and lines keyed by
 * their header lines, and nests a subsystem body under the top-level block read just before it.
 * ConvertScheme then walks one scheme level and builds an element for every block, storing it in
 * the block's container field. Only after that does it convert lines, because ConvertLine finds
 * line ends through those containers. Outputs connected only by label get invisible lines to every
 * input with the same label, and the returned list holds the elements followed by the lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Point=System.Drawing.Point;
using Size=System.Drawing.Size;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Graph;
using Syrotec.AltFXtension;

namespace LogicEditor.Classes
{
	internal class ConvertorClass
	{
        /// <summary>
        /// Set by LoadLSF; while a subsystem body is being read it points at the nested scheme, and
        /// it is restored to the top-level scheme when the end marker is met.
        /// </summary>
        public LSFScheme Scheme { get; private set; }
        readonly Random _rnd = new Random();

        /// <summary>
        /// Maps block type codes to element kinds for the RS trigger and plain logic branches; the
        /// const fields it uses are compile-time values, so declaring them below the initializer is
        /// fine.
        /// </summary>
        private static readonly Dictionary<int, CommonElementType> _commonElementTypes = new Dictionary<int, CommonElementType> {
            {OrTypeNumber,      CommonElementType.Or},
            {AndTypeNumber,     CommonElementType.And},
            {OrNotTypeNumber,   CommonElementType.OrNot},
            {AndNotTypeNumber,  CommonElementType.AndNot},
            {RSTriggerTypeNumber, CommonElementType.RSTrigger},
            {DTTypeNumber,      CommonElementType.DT },
            {CounterTypeNumber, CommonElementType.Counter }
        };

        private const int OrTypeNumber = 1;
        private const int AndTypeNumber = 2;
        private const int OrNotTypeNumber = 3;
        private const int AndNotTypeNumber = 4;
        private const int RSTriggerTypeNumber = 5;
        private const int DTTypeNumber = 6;
        private const int CounterTypeNumber = 7;

        /// <summary>
        /// Codes for special blocks, each matched by its own branch in ConvertScheme.
        /// </summary>
        private const int MatrixInputsTypeNumber = 101;
        private const int PSTypeNumber = 999;
        private const int ProtectWithoutSSTypeNumber = 1010;
        private const int ProtectWithoutSSTypeNumber2 = 1011;
        private const int ProtectWithSSTypeNumber = 60000;
        private const int InConnTypeNumber = 65600;
        private const int OutConnTypeNumber = 65601;

        /// <summary>
        /// Threshold for the combined output index Offset*16 + bit number in ConvertScheme: a
        /// protect block whose output indices all stay below it becomes an ROElement.
        /// </summary>
        private const int ProtectsFirstBitNumber = 0x60;
        
        /// <summary>
        /// Uses the dictionary indexer, so a code missing from the map throws KeyNotFoundException.
        /// </summary>
        private static CommonElementType GetCommonElementType(int lsfBlockType)
        {
            return _commonElementTypes[lsfBlockType];
        }

        /// <summary>
        /// Resolves a block name and port number to a connector of the element already built for
        /// that block. Returns null when the name is not a key of LSFBlocks or the block has no
        /// container yet, so blocks must be converted before lines. A scheme connection element
        /// returns its single connector for any port number when the requested side matches its
        /// kind; other elements are indexed by port in Inputs or Outputs.
        /// </summary>
        static BlockConnector GetConnector(string blockname, int inoutnumber, ConnectorType connType, LSFScheme scheme)
        {
            if (scheme.LSFBlocks.ContainsKey(blockname))
            {
                LogicalElement el = scheme.LSFBlocks[blockname].container;
                if (el != null)
                {
                    InOutElement ioel = el as InOutElement;
                    switch (connType)
                    {
                        case ConnectorType.In:
                            if (ioel != null && ioel.CommonElementType == CommonElementType.InConn) return ioel.Connector;
                            return el.Inputs[inoutnumber];
                        case ConnectorType.Out:
                            if (ioel != null && ioel.CommonElementType == CommonElementType.OutConn) return ioel.Connector;
                            return el.Outputs[inoutnumber];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Collects, across every block of the scheme, each connected input whose label equals the
        /// given label. For example, an output labelled X and two connected inputs labelled X yield
        /// two connectors, and so two invisible lines in ConvertScheme.
        /// </summary>
        static List<BlockConnector> GetChildConnectors(LSFScheme scheme, string label)
        {
            List<BlockConnector> list = new List<BlockConnector>();
            foreach (LSFBlock block in scheme.LSFBlocks.Values)
                if (block.Input > 0)
                {
                    for (int i = 0; i < block.Input; i++)
                        if (block.InConnectorConnecteds[i] && block.InConnectorLabels[i].Equals(label))
                            list.Add(block.GetConnector(i, ConnectorType.In));
                }
            return list;
        }
        /// <summary>
        /// Draws random non-negative ids until one is not a key of the dictionary; the check covers
        /// only lines already stored in it.
        /// </summary>
        int GetNextLineId(IDictionary<int, ComplexLine> lines)
        {
            while (true)
            {
                int id = _rnd.Next(Int32.MaxValue);
                if (!lines.ContainsKey(id)) return id;
            }
        }
        /// <summary>
        /// Turns one LSF line and, by recursion, all its branch lines into ComplexLine objects and
        /// links their ends to block connectors.
        /// </summary>
        ComplexLine ConvertLine(LSFLine lsfline, LSFScheme scheme, IDictionary<int, ComplexLine> c_lines)
        {
            // Points is a flat comma list of x,y pairs, and point i takes entries 2i and 2i+1:
            // "10,20,30,20" with NumberPoints 2 gives (10,20) and (30,20).
            string[] pointsArray = lsfline.Points.Trim().Split(',');
            Point[] points = new Point[lsfline.NumberPoints];
            for (int i = 0; i < lsfline.NumberPoints; i++)
                points[i] = new Point(Convert.ToInt32(pointsArray[i << 1]), Convert.ToInt32(pointsArray[(i << 1) + 1]));
            ComplexLine c_line = new ComplexLine(null, points[0], points[points.Length - 1], LineDirectionType.Vertical);
            // The points set by the constructor are discarded, and the list is rebuilt below from
            // the file's points.
            c_line.Points.Clear();
            c_line.ConnectionLineID = GetNextLineId(c_lines);
            // The first point stays absolute and each later one is stored as the offset from its
            // predecessor: (10,20),(30,20),(30,50) become (10,20),(20,0),(0,30).
            for (int i = 0; i < points.Length; i++)
            {
                if (i != 0)
                    c_line.Points.Add(Point.Subtract(points[i], new System.Drawing.Size(points[i - 1])));
                else
                    c_line.Points.Add(points[i]);
            }
            c_line.MoveLineAndBranches(20, 0);
            // A negative block number means that end is not attached; a key with no built element
            // yields null and the end stays loose.
            if (lsfline.SrcBlock > -1)
            {
                BlockConnector bControl = GetConnector("Block" + lsfline.SrcBlock, lsfline.SrcPort, ConnectorType.Out, scheme);
                if (bControl != null)
                    c_line.LinkToConnector(bControl);
            }
            if (lsfline.DestBlock > -1)
            {
                BlockConnector bControl = GetConnector("Block" + lsfline.DestBlock, lsfline.DestPort, ConnectorType.In, scheme);
                if (bControl != null)
                    c_line.LinkToConnector(bControl);
            }
            // Each branch gets its own id and is wired back to this line as its parent.
            foreach (LSFLine l in lsfline.LSFLines)
            {
                ComplexLine c_l = ConvertLine(l, scheme, c_lines);
                c_l.ParentLine = c_line;
                c_line.Branches.Add(c_l);
            }
            return c_line;
        }
        /// <summary>
        /// Parses the file into Scheme and throws FileNotFoundException when the path does not
        /// exist. The options header is read first. Each trimmed line is then matched by prefix,
        /// and the matching Read method consumes that section's following lines from the same
        /// reader.
        /// </summary>
        public void LoadLSF(string lsffilename)
        {
            if (!File.Exists(lsffilename)) throw new FileNotFoundException();
            using (TextReader tr = new StreamReader(lsffilename, Encoding.Default))
            {
                // Last block read at the top level; a following body-of-subsystem marker attaches
                // its contents to this block.
                LSFBlock mainBlock = null;
                Scheme = new LSFScheme();
                LSFScheme mainScheme = null;
                // Inside a body, blocks are not recorded as mainBlock, and the single mainScheme
                // slot holds one parent, so subsystems nest one level deep.
                bool insideBody = false;
                if (tr.Peek() != -1)
                    Scheme.LSFOption = LSFOptions.ReadOptions(tr);
                while (true)
                {
                    string temp = tr.ReadLine();
                    if (temp == null) break;
                    temp = temp.Trim();
                    // Lines too short for a prefix test skip that test.
                    if (temp.Length >= 4 && temp.Substring(0, 4).Equals(LSFText.TextNameString))
                    {
                        // Keys are the full trimmed header line, and Dictionary.Add throws
                        // ArgumentException on a repeated header; GetConnector looks blocks up by
                        // keys of the form Block plus number.
                        Scheme.LSFTexts.Add(temp, LSFText.ReadText(tr));
                    }
                    else
                        if (temp.Length >= 5 && temp.Substring(0, 5).Equals(LSFBlock.BlockNameString))
                        {
                            LSFBlock bl = LSFBlock.ReadBlock(tr, Scheme.LSFOption);
                            Scheme.LSFBlocks.Add(temp, bl);
                            if (!insideBody)
                                mainBlock = bl;
                        }
                    else
                        if (temp.Length >= 4 && temp.Substring(0, 4).Equals(LSFLine.LineNameString))
                        {
                            Scheme.LSFLines.Add(temp, LSFLine.ReadLSFLine(tr));
                        }
                    else
                        if (temp.Equals(LSFScheme.BodyOfSubsystemString))
                        {
                            // A body marker with no preceding block is ignored, so its contents
                            // land in the current scheme.
                            if (mainBlock != null)
                            {
                                mainScheme = Scheme;
                                mainBlock.Subsystem = new LSFScheme();
                                Scheme = mainBlock.Subsystem;
                                // The nested scheme shares the parent's options object.
                                Scheme.LSFOption = mainScheme.LSFOption;
                                insideBody = true;
                                // The two lines after the marker must be key=value pairs giving
                                // the fixed width and then the fixed height; the part after '=' is
                                // parsed as an integer.
                                string[] strNumber = tr.ReadLine().Trim().Split('=');
                                Scheme.FixedWidth = Convert.ToInt32(strNumber[1]);
                                strNumber = tr.ReadLine().Trim().Split('=');
                                Scheme.FixedHeight = Convert.ToInt32(strNumber[1]);
                            }
                        }
                    else
                        if (temp.Equals(LSFScheme.EndOfSubsystemString))
                        {
                            insideBody = false;
                            // mainScheme is null when no body was opened, and Scheme then stays as
                            // it is.
                            if (mainScheme != null)
                                Scheme = mainScheme;
                            mainScheme = null;
                        }
                    // Pumps the Windows Forms message queue once per line so the UI stays
                    // responsive during a long load.
                    System.Windows.Forms.Application.DoEvents();
                }
            }
        }
        
        /// <summary>
        /// Converts one scheme level and returns its elements followed by its lines. ismain is true
        /// for the top level, and nested protect subschemes are converted by recursion with ismain
        /// false.
        /// </summary>
        public List<LogicSchemeElement> ConvertScheme(LSFScheme scheme, bool ismain)
        {
            List<LogicSchemeElement> list = new List<LogicSchemeElement>();
            #region Blocks
            foreach (LSFBlock block in scheme.LSFBlocks.Values)
            {
                // A protect is an ROElement only if every output index Offset*16 + bit number
                // stays below 0x60. With Offset 5, bit 15 gives 95 and keeps it RO, while bit 16
                // gives 96 and makes it a ProtectElement.
                if (block.Type == ProtectWithoutSSTypeNumber || block.Type == ProtectWithoutSSTypeNumber2)
                {
                    bool isRO = true;
                    for (int i = 0; i < block.OutConnectorBitNumbers.Length; i++)
                        if (block.OutConnectorBitNumbers[i] + (block.Offset << 4) >= ProtectsFirstBitNumber)
                        {
                            isRO = false;
                            break;
                        }
                    ProtectElement pe = isRO ? new ROElement(new Point(block.Left, block.Top), new Size(block.Width, block.Height))
                        : new ProtectElement(new Point(block.Left, block.Top), new Size(block.Width, block.Height));
                    // Removes whatever connectors the new element starts with, so the rebuilt set
                    // matches the block's counts and order.
                    while (pe.Inputs.Count > 0)
                        pe.RemoveConnector(pe.Inputs[0]);
                    while (pe.Outputs.Count > 0)
                        pe.RemoveConnector(pe.Outputs[0]);
                    // Inputs carry bit number 0; outputs take the block's bit numbers and in/out
                    // names.
                    for (int i = 0; i < block.Input; i++)
                        pe.AddInput(block.InConnectorLabels[i], 0, "", i);
                    for (int i = 0; i < block.Output; i++)
                        pe.AddOutput(block.OutConnectorLabels[i], block.OutConnectorBitNumbers[i], block.OutConnectorInOutNames[i], i);
                    pe.ProtectNickNameText = block.DrawName;
                    pe.InParamNamesText = block.InVal;
                    pe.Word = block.Offset;
                    // Texts are keyed by their header line, so TextName 3 looks up key Text3; a
                    // missing key throws KeyNotFoundException.
                    if (!String.IsNullOrEmpty(block.TextName)) pe.Name = scheme.LSFTexts["Text" + block.TextName].Line0;
                    block.container = pe;
                }
                else if (block.Type == ProtectWithSSTypeNumber)
                {//Protect with subscheme
                    ProtectElement pe = new ProtectElement(new Point(block.Left, block.Top), new Size(block.Width, block.Height));
                    while (pe.Inputs.Count > 0)
                        pe.RemoveConnector(pe.Inputs[0]);
                    while (pe.Outputs.Count > 0)
                        pe.RemoveConnector(pe.Outputs[0]);
                    for (int i = 0; i < block.Input; i++)
                        pe.AddInput(block.InConnectorLabels[i], 0, "", i);

                    // Unlike the plain protect branch, outputs here get bit number 0.
                    for (int i = 0; i < block.Output; i++)
                        pe.AddOutput(block.OutConnectorLabels[i], 0, block.OutConnectorInOutNames[i], i);
                    pe.ProtectNickNameText = block.DrawName;
                    pe.InParamNamesText = block.InVal;
                    pe.Word = block.Offset;
                    if (!String.IsNullOrEmpty(block.TextName)) pe.Name = scheme.LSFTexts["Text" + block.TextName].Line0;
                    if (block.Subsystem != null)
                    {
                        pe.Subscheme = new LogicalElementSubscheme();
                        // Converted with ismain false, so the subscheme's lines are stored by id
                        // rather than passed to FillLineSections.
                        pe.Subscheme.Elements.AddRange(ConvertScheme(block.Subsystem, false));
                        //Установим надписи внутренним входам/выходам в значки по умолчанию
                        pe.SetSubSystemLabelsFromParent();
                    }
                    block.container = pe;
                }
                else if (block.Type == PSTypeNumber)
                {
                    ReceptionChain el = new ReceptionChain(new Point(block.Left, block.Top), new Size(block.Width, block.Height), true);
                    while (el.Inputs.Count > 0)
                        el.RemoveOutput(el.Inputs[0]);
                    while (el.Outputs.Count > 0)
                        el.RemoveOutput(el.Outputs[0]);
                    for (int i = 0; i < block.Input; i++)
                        el.AddOutput(block.InConnectorLabels[i], 0, "", i);
                    for (int i = 0; i < block.Output; i++)
                        el.AddOutput(block.OutConnectorLabels[i], block.OutConnectorBitNumbers[i], "", i);
                    #region word
                    el.Word = block.Offset;
                    #endregion
                    if (!String.IsNullOrEmpty(block.TextName)) el.Name = scheme.LSFTexts["Text" + block.TextName].Line0;
                    // A reception chain whose trimmed text name is M becomes a matrix output.
                    if (el.Name.Trim().Equals("M"))
                        el.ReceptionChainElement = ReceptionChainElementType.MatrixOutput;
                    block.container = el;
                }
                else if (block.Type == MatrixInputsTypeNumber)
                {
                    MatrixInputs me = new MatrixInputs(new Point(block.Left, block.Top), new Size(block.Width, block.Height));
                    while (me.Inputs.Count > 0)
                        me.RemoveInput(me.Inputs[0], true);
                    while (me.Outputs.Count > 0)
                        me.RemoveInput(me.Outputs[0], true);
                    for (int i = 0; i < block.Input; i++)
                        me.AddInput(block.InConnectorLabels[i], 0, "", i);
                    if (!String.IsNullOrEmpty(block.TextName)) me.Name = scheme.LSFTexts["Text" + block.TextName].Line0;
                    block.container = me;
                }
                else if (block.Type.In(InConnTypeNumber, OutConnTypeNumber))
                {
                    // The connector side is inverted: an input connection block yields an element
                    // with an Out connector, and an output connection block yields one with an In
                    // connector.
                    InOutElement el = new InOutElement(new Point(block.Left, block.Top), new Size(block.Width, block.Height),
                        block.Type == InConnTypeNumber ? ConnectorType.Out : ConnectorType.In, 0, "");
                    string name;
                    int inoutnumber = 0;
                    // The number after an In or Out prefix becomes zero-based, so text In3 gives
                    // 2; without a text name the number stays 0.
                    if (!String.IsNullOrEmpty(block.TextName))
                    {
                        name = scheme.LSFTexts["Text" + block.TextName].Line0;
                        if (name.Trim().Substring(0, 2).Equals("In"))
                            inoutnumber = Convert.ToInt32(name.Trim().Substring(2));
                        if (name.Trim().Substring(0, 3).Equals("Out"))
                            inoutnumber = Convert.ToInt32(name.Trim().Substring(3));
                        inoutnumber--;
                    }
                    el.RemoveConnectors();
                    for (int i = 0; i < block.Input; i++)
                        el.AddConnector(ConnectorType.In, 0, "", inoutnumber, block.InConnectorLabels[i], ConnectLineMode.Direct, SchemeSignalType.@bool);
                    for (int i = 0; i < block.Output; i++)
                        el.AddConnector(ConnectorType.Out, 0, "", inoutnumber, block.OutConnectorLabels[i], ConnectLineMode.Direct, SchemeSignalType.@bool);
                    block.container = el;
                }
                else if (block.Type == DTTypeNumber)
                {
                    //DT
                    DTElement el = new DTElement(new Point(block.Left, block.Top), new Size(block.Width, block.Height));
                    while (el.Inputs.Count > 0)
                        el.RemoveConnector(el.Inputs[0]);
                    while (el.Outputs.Count > 0)
                        el.RemoveConnector(el.Outputs[0]);
                    // These elements keep each connector's line mode from the file instead of bit
                    // numbers.
                    for (int i = 0; i < block.Input; i++)
                        el.AddInput(block.InConnectorLabels[i], block.InConnectorLineModes[i]);
                    for (int i = 0; i < block.Output; i++)
                        el.AddOutput(block.OutConnectorLabels[i], block.OutConnectorLineModes[i]);
                    if (!String.IsNullOrEmpty(block.TextName)) el.Name = scheme.LSFTexts["Text" + block.TextName].Line0;
                    block.container = el;
                }
                else if (block.Type == RSTriggerTypeNumber)
                {
                    RSTriggerElement el = new RSTriggerElement(new Point(block.Left, block.Top), new Size(block.Width, block.Height));
                    while (el.Inputs.Count > 0)
                        el.RemoveConnector(el.Inputs[0]);
                    while (el.Outputs.Count > 0)
                        el.RemoveConnector(el.Outputs[0]);
                    for (int i = 0; i < block.Input; i++)
                        el.AddInput(block.InConnectorLabels[i], block.InConnectorLineModes[i]);
                    for (int i = 0; i < block.Output; i++)
                        el.AddOutput(block.OutConnectorLabels[i], block.OutConnectorLineModes[i]);
                    if (!String.IsNullOrEmpty(block.TextName)) el.Name = scheme.LSFTexts["Text" + block.TextName].Line0;
                    // Sets the element kind from the type map; code 5 maps to RSTrigger.
                    el.CommonElementType = GetCommonElementType(block.Type);
                    block.container = el;
                }
                else if (block.Type == CounterTypeNumber)
                {
                    CounterElement el = new CounterElement(new Point(block.Left, block.Top), new Size(block.Width, block.Height));
                    while (el.Inputs.Count > 0)
                        el.RemoveConnector(el.Inputs[0]);
                    while (el.Outputs.Count > 0)
                        el.RemoveConnector(el.Outputs[0]);
                    for (int i = 0; i < block.Input; i++)
                        el.AddInput(block.InConnectorLabels[i], block.InConnectorLineModes[i]);
                    for (int i = 0; i < block.Output; i++)
                        el.AddOutput(block.OutConnectorLabels[i], block.OutConnectorLineModes[i]);
                    if (!String.IsNullOrEmpty(block.TextName)) el.Name = scheme.LSFTexts["Text" + block.TextName].Line0;
                    block.container = el;
                }
                else
                {
                    //logic elements
                    CommonElement el = new CommonElement(new Point(block.Left, block.Top), new Size(block.Width, block.Height));
                    while (el.Inputs.Count > 0)
                        el.RemoveConnector(el.Inputs[0]);
                    while (el.Outputs.Count > 0)
                        el.RemoveConnector(el.Outputs[0]);
                    for (int i = 0; i < block.Input; i++)
                        el.AddInput(block.InConnectorLabels[i], block.InConnectorLineModes[i]);
                    for (int i = 0; i < block.Output; i++)
                        el.AddOutput(block.OutConnectorLabels[i], block.OutConnectorLineModes[i]);
                    if (!String.IsNullOrEmpty(block.TextName)) el.Name = scheme.LSFTexts["Text" + block.TextName].Line0;
                    // Codes 1 to 4 reach here and map to gate kinds; any other code not matched by
                    // an earlier branch makes GetCommonElementType throw.
                    el.CommonElementType = GetCommonElementType(block.Type);
                    block.container = el;
                }
                list.Add(block.container);
                // Keeps the UI responsive while many blocks are converted.
                System.Windows.Forms.Application.DoEvents();
            }
            #endregion

            #region Lines
            // Runs after every block has a container, since ConvertLine resolves line ends through
            // them.
            var c_lines = new Dictionary<int, ComplexLine>();
            foreach (LSFLine line in scheme.LSFLines.Values)
            {
                ComplexLine c_line = ConvertLine(line, scheme, c_lines);
                // At the top level FillLineSections is handed the dictionary; in a subscheme the
                // line is stored under its id directly.
                if (ismain)
                    c_line.FillLineSections(c_lines);
                else
                    c_lines.Add(c_line.ConnectionLineID, c_line);
            }
            #endregion

            #region OutConnectors
            // Outputs marked connected but without a visible line are joined by invisible lines to
            // every connected input carrying the same label, each line with a fresh id.
            foreach (LSFBlock block in scheme.LSFBlocks.Values)
            {
                if (block.OutConnectorVisibleLineConnect != null)
                {
                    for (int i = 0; i < block.OutConnectorVisibleLineConnect.Length; i++)
                        if (block.OutConnectorConnecteds[i] && !block.OutConnectorVisibleLineConnect[i])//No visible lines to connection to
                        {
                            BlockConnector x = block.GetConnector(i, ConnectorType.Out);
                            List<BlockConnector> children = GetChildConnectors(scheme, block.OutConnectorLabels[i]);
                            foreach (BlockConnector b in children)
                            {
                                ComplexLine cl = ComplexLine.CreateInvisibleConnection(x, b, GetNextLineId(c_lines));
                                c_lines.Add(cl.ConnectionLineID, cl);
                            }
                        }
                }
            }
            #endregion

            // Lines follow all elements in the returned list.
            list.AddRange(c_lines.Values);

            return list;
        }
	}
}
