/*
 * Imports a logic diagram from page 1 of a Visio file, opened read-only through COM, and adds the
 * matching logic-scheme elements to a CzgDocument2. Each shape becomes a VShape holding its
 * geometry, custom properties and glued ends. A shape with glued ends counts as a connector; every
 * other shape is a block. Blocks are picked out by their properties and built as gates, delay
 * elements or triggers, then connectors are turned into labels or lines, and rectangles become
 * frames. All elements are collected in one list and added to the document only at the end, so an
 * exception before that point leaves the document untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CzgServices;
using LogicEditor;
using Melrevio.CZGForms;
using LogicEditor.Graph.LogicElements;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Visio;

namespace Melrevio.CZGForms.Utils
{
    public class CZGLogicImporter
    {
        /// <summary>
        /// Flattened copy of one Visio shape. Geometry is in millimetres as read from the Pin and
        /// size cells; for blocks X and Y are later shifted and flipped in place.
        /// </summary>
        private class VShape
        {
            public int W;
            public int H;
            public int X;
            public int Y;
            public string Text;
            public int Id;
            /// <summary>
            /// Parsed from the LineColor formula; stays 0 when that formula is not a plain integer.
            /// The value 4 marks frame rectangles.
            /// </summary>
            public int Color;
            /// <summary>
            /// The scheme element built for a block shape; stays null if building failed, and
            /// connector code then skips that end.
            /// </summary>
            public LogicalFunction Element;
            /// <summary>
            /// Set only for an unlabelled two-end connector that became a visible line, so that a
            /// connector glued onto it can attach a branch.
            /// </summary>
            public LogicSchemeElement Connector;
            /// <summary>
            /// Custom properties keyed by their label, or by their prompt when the label is empty;
            /// a duplicate key throws and aborts the whole import.
            /// </summary>
            public readonly Dictionary<string, string> Props = new Dictionary<string, string>();
            /// <summary>
            /// Non-empty only for connector shapes; ImportLogic sorts shapes into blocks and
            /// connectors on this count.
            /// </summary>
            public readonly List<VConnect> Conns = new List<VConnect>();
        }
        /// <summary>
        /// One glued end of a connector shape, together with the scheme connectors it was resolved
        /// to.
        /// </summary>
        private class VConnect
        {
            /// <summary>
            /// The From/To coordinates are only written to the progress log; direction is decided
            /// from the VShape pins instead.
            /// </summary>
            public int FromX;
            public int FromY;
            public int ToX;
            public int ToY;
            /// <summary>
            /// Visio ID of the shape this end is glued to, matched against VShape.Id to fill To.
            /// </summary>
            public int ToId;
            /// <summary>
            /// True when the connector's pin is left of or level with the target's pin, so this end
            /// feeds one of the target's inputs; otherwise it leaves from an output.
            /// </summary>
            public bool IsIn;
            /// <summary>
            /// True when the target is another connector rather than a block.
            /// </summary>
            public bool ToConn;
            public VShape To;
            /// <summary>
            /// Out and In are the block connectors this end was bound to, read by CreateConnectors2
            /// when it extends a line or copies a label.
            /// </summary>
            public BlockConnector Out;
            public BlockConnector In;
        }
        private static NLog.Logger Log = NLog.LogManager.GetLogger("Melrevio.CZGGenerator");

        /// <summary>
        /// Millimetres are multiplied by these factors to get scheme coordinates, and
        /// offsetX/offsetY are then added; for example X = 30, Y = 60 gives the point (690, 320),
        /// and H = 12 gives a height of 36.
        /// </summary>
        private const int scaleX = 8;
        private const int scaleY = 5;
        private const int scaleH = 3;
        private const int offsetX = 450;
        private const int offsetY = 20;


        /// <summary>
        /// Builds one gate per shape with width 1 and scaled height, sets its input count and its
        /// static inputs, names it prefix + Number, and links it back to the shape through Element.
        /// </summary>
        private static void CreateCommonElements(ICollection<LogicSchemeElement> eList, IEnumerable<VShape> list, CommonElementType type, string namePrefix)
        {
            foreach (var vsShape in list)
            {
                var el = new CommonElement(new System.Drawing.Point(vsShape.X * scaleX + offsetX, vsShape.Y * scaleY + offsetY),
                    new System.Drawing.Size(1, vsShape.H * scaleH));
                el.CommonElementType = type;
                var cm = el;
                // A missing or non-numeric Input, In<n> or Number property throws here without a
                // local catch, which ends the whole import.
                var inputs = int.Parse(vsShape.Props["Input"]);
                // The code treats a new element as having two inputs: Input = 1 removes the second
                // one, and the loop below adds Input − 2 more, so Input = 4 adds two.
                if (inputs == 1)
                    cm.RemoveConnector(cm.Inputs[1]);
                for (var i = 2; i < inputs; i++)
                    cm.AddInput("", ConnectLineMode.Dinamic);
                // In1, In2, … are matched to inputs by their 1-based position; "TRUE" makes that
                // input static.
                foreach (BlockConnector blockConnector in cm.Inputs)
                {
                    if (vsShape.Props["In" + (cm.Inputs.IndexOf(blockConnector) + 1)] == "TRUE")
                        blockConnector.connectLineMode = ConnectLineMode.Static;
                }
                var num = int.Parse(vsShape.Props["Number"]);
                cm.Name = namePrefix + num;
                vsShape.Element = cm;
                eList.Add(cm);
            }
        }
        /// <summary>
        /// Builds delay elements. The set value is parsed from its property, and the type is Back
        /// when any property value equals that text. A failing shape is logged and skipped, leaving
        /// its Element null.
        /// </summary>
        private static void CreateDTElements(ICollection<LogicSchemeElement> eList, IEnumerable<VShape> list)
        {
            foreach (var vsShape in list)
            {
                try
                {
                    // double.Parse uses the current culture, so the decimal separator in the
                    // property value must match it.
                    var el = new DTElement(new System.Drawing.Point(vsShape.X * scaleX + offsetX, vsShape.Y * scaleY + offsetY),
                        new System.Drawing.Size(1, vsShape.H * scaleH)) {
                        Ustavka = double.Parse(vsShape.Props["Значение уставки"]),
                        DTType = vsShape.Props.ContainsValue("Регулируемый элемент задержки на возврат") ? DTType.Back : DTType.Work
                    };
                    if (vsShape.Props.ContainsKey("Обозначение"))
                        el.Name = vsShape.Props["Обозначение"];
                    vsShape.Element = el;
                    eList.Add(el);
                }
                catch(Exception ex){
                    Log.Info(ex.Message);
                }
            }
        }

        /// <summary>
        /// First connector pass: a connector with text names the free ports of the blocks it is
        /// glued to, and an unlabelled connector joining exactly two blocks becomes a visible line
        /// from an output to an input.
        /// </summary>
        private static void CreateConnectors(ICollection<LogicSchemeElement> eList, MainLogicScheme ls, IEnumerable<VShape> list,
            Action<string> messageTarget)
        {
            foreach (var vsShape in list)
            {
                messageTarget("CreateConnectors: " + vsShape.Text);
                // Text on a connector acts as a signal name, written onto the first unlabelled
                // input or output at each glued block end.
                if (!string.IsNullOrEmpty(vsShape.Text))
                {
                    foreach (var vsConnect in vsShape.Conns)
                    {
                        if (vsConnect.To != null && vsConnect.To.Element != null)
                        {
                            if (vsConnect.IsIn)
                            {
                                var i = vsConnect.To.Element.Inputs.Where(x => string.IsNullOrEmpty(x.Label)).FirstOrDefault();
                                if (i != null)
                                    i.Label = vsShape.Text;
                                vsConnect.In = i;
                            }
                            else
                            {
                                var o = vsConnect.To.Element.Outputs.Where(i => string.IsNullOrEmpty(i.Label)).FirstOrDefault();
                                if (o != null)
                                    o.Label = vsShape.Text;
                                vsConnect.Out = o;
                            }
                        }
                    }
                }
                else
                {
                    // try to make few connector
                    if (vsShape.Conns.Count == 2)
                    {
                        var cn1 = vsShape.Conns[0];
                        var cn2 = vsShape.Conns[1];
                        if (cn1.To != null && cn1.To.Element != null && cn2.To != null && cn2.To.Element != null)
                        {
                            // Swapping makes cn1 the end whose block supplies the output and cn2
                            // the end whose block receives the input.
                            if (cn1.IsIn)
                            {
                                var t = cn1; cn1 = cn2; cn2 = t;
                            }
                            // Only ports that are unlabelled and not yet connected are used, so
                            // parallel wires between the same blocks take successive ports.
                            var o = cn1.To.Element.Outputs.Where(i => string.IsNullOrEmpty(i.Label) && !i.Connected).FirstOrDefault();
                            var i2 = cn2.To.Element.Inputs.Where(i => string.IsNullOrEmpty(i.Label) && !i.Connected).FirstOrDefault();
                            if (o!=null && i2!=null)
                            {
                                // The line is stored on the shape and on both ends so that
                                // connectors glued to this one can branch from it in
                                // CreateConnectors2.
                                var cl = ComplexLine.CreateVisibleConnection(o, i2, ls.GenerateComplexLineID());
                                eList.Add(cl);
                                vsShape.Connector = cl;
                                cn1.Out = o;
                                cn2.In = i2;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Second connector pass, which must run after CreateConnectors because it reads the
        /// Connector, Out and In values that pass stored. It handles unlabelled connectors with one
        /// end glued to another connector and the other to a block, feeding that block's first free
        /// input.
        /// </summary>
        private static void CreateConnectors2(ICollection<LogicSchemeElement> eList, MainLogicScheme ls, IEnumerable<VShape> list,
            Action<string> messageTarget)
        {
            foreach (var vsShape in list)
            {
                if (string.IsNullOrEmpty(vsShape.Text) && vsShape.Conns.Count == 2)
                {
                    var cn1 = vsShape.Conns[0];
                    var cn2 = vsShape.Conns[1];
                    // After the swap cn1 is the end glued to a connector and cn2 the end on a
                    // block.
                    if (!cn1.ToConn && cn2.ToConn)
                    {
                        var t = cn1; cn1 = cn2; cn2 = t;
                    }
                    if (cn1.ToConn && !cn2.ToConn && cn2.To!=null && cn2.To.Element!=null)
                    {
                        // full from fresh connectors
                        if (cn1.To.Connector!=null)
                        {
                            // add T
                            if (cn1.To.Conns.Count!=2)
                                continue;
                            // The connector already has a line, so its output port is taken from
                            // whichever end was bound to one; a tee is then made by a new line to
                            // i2 plus a branch attached to the existing line.
                            var o = cn1.To.Conns[0].Out ?? cn1.To.Conns[1].Out;
                             var i2 = cn2.To.Element.Inputs.Where(i => string.IsNullOrEmpty(i.Label) && !i.Connected).FirstOrDefault();
                            if (o==null || i2==null)
                                continue;
                            ComplexLine cnn = new ComplexLine(o.GetConnectionPoint(),i2.GetConnectionPoint(), LineDirectionType.RightHorizontalDown);
                            cnn.LinkToConnector(i2);
                            cnn.ConnectionLineID = ls.GenerateComplexLineID();
                            eList.Add(cnn);
                            // AttachBranch returns a further line that is added to the list next
                            // to the new one.
                            ComplexLine cnn2 = ((ComplexLine)cn1.To.Connector).AttachBranch(cnn, ls.GenerateComplexLineID());
                            eList.Add(cnn2);
                        }
                        else
                        {
                            // The target connector has no line of its own; its first end's output
                            // is tried, then its second end's, then an input on either end.
                            var i2 = cn2.To.Element.Inputs.Where(i => string.IsNullOrEmpty(i.Label) && !i.Connected).FirstOrDefault();
                            if (!cn1.To.Conns.Any() || i2 == null)
                                continue;
                            // Conns[0] exists because the Any check above returned early on an
                            // empty list.
                            var o = cn1.To.Conns[0].Out;
                            var i1 = cn1.To.Conns[0].In;
                            if (o == null && cn1.To.Conns.Count == 2)
                                o = cn1.To.Conns[1].Out;
                            if (o == null && i1 == null && cn1.To.Conns.Count == 2)
                                i1 = cn1.To.Conns[1].In;
                            // With only an input found, nothing is drawn; i2 gets the same label
                            // as that input instead.
                            if (o == null && i1 != null)
                            {
                                i2.Label = i1.Label;
                                continue;
                            }
                            if (o == null)
                                continue;
                            // If the output has no line yet, a direct line is made; otherwise the
                            // new line is attached as a branch of the existing one.
                            if (o.ConnectedLine == null)
                                eList.Add(ComplexLine.CreateVisibleConnection(o, i2, ls.GenerateComplexLineID()));
                            else
                            {
                                ComplexLine cnn = new ComplexLine(null, o.GetConnectionPoint(), i2.GetConnectionPoint(), LineDirectionType.RightHorizontalDown);
                                cnn.ConnectionLineID = ls.GenerateComplexLineID();
                                cnn.LinkToConnector(i2);
                                eList.Add(cnn);
                                ComplexLine cnn2 = o.ConnectedLine.AttachBranch(cnn, ls.GenerateComplexLineID());
                                eList.Add(cnn2);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds RS triggers, with the class chosen from the text of the trigger-type property;
        /// here the width is the shape's own W, unscaled.
        /// </summary>
        private static void CreateRSElements(ICollection<LogicSchemeElement> eList, IEnumerable<VShape> list)
        {
            foreach (var vsShape in list)
            {
                CommonElement el;
                // The nonvolatile check comes first, so a type text that holds both substrings
                // yields NonvolatileRSTriggerByR.
                if (vsShape.Props["Тип триггера"].Contains("энергонезависимый"))
                    el = new NonvolatileRSTriggerByR(new System.Drawing.Point(vsShape.X * scaleX + offsetX, vsShape.Y * scaleY + offsetY),
                    new System.Drawing.Size(vsShape.W, vsShape.H * scaleH));
                else if (vsShape.Props["Тип триггера"].Contains("по R"))
                    el = new RSTriggerByRElement(new System.Drawing.Point(vsShape.X * scaleX + offsetX, vsShape.Y * scaleY + offsetY),
                    new System.Drawing.Size(vsShape.W, vsShape.H * scaleH));
                else
                    el = new RSTriggerElement(new System.Drawing.Point(vsShape.X * scaleX + offsetX, vsShape.Y * scaleY + offsetY),
                    new System.Drawing.Size(vsShape.W, vsShape.H * scaleH));
                // A missing name property throws KeyNotFoundException, which is not caught here
                // and ends the import.
                el.Name = vsShape.Props["Наименование"];
                vsShape.Element = el;
                eList.Add(el);
            }
        }

        /// <summary>
        /// Turns colour-4 shapes into frames. Those without text are the frames; those with text
        /// supply titles.
        /// </summary>
        private static void CreateFrames(ICollection<LogicSchemeElement> eList, IEnumerable<VShape> list, int minx, int maxx, int maxy)
        {
            // Both queries are deferred and are evaluated again against the shared list each time
            // they are enumerated.
            var rects = list.Where(s => string.IsNullOrEmpty(s.Text));
            var ss = list.Where(s => !string.IsNullOrEmpty(s.Text));
            foreach (var rect in rects)
            {
                var rect1 = rect;
                // The title is the first texted shape whose vertical extent lies inside the
                // frame's, compared on raw Visio Y before the flip below.
                var s = ss.Where(l => l.Y >= rect1.Y && l.Y + l.H <= rect1.Y + rect1.H).FirstOrDefault();
                // These shapes are not part of the block rescale, so the flip is done here with
                // the same maxy; for example Y = 100 and maxy = 160 give 60, so the frame top is
                // 300.
                rect1.Y = maxy - rect1.Y;
                // offsetY is added and then subtracted, so the frame Y is rect1.Y * scaleY; width
                // is fixed at 600 and height is H * 3 + 40, for example 160 for H = 40.
                var f = new Frame
                {
                    Location = new System.Drawing.Point(offsetX,
                        rect1.Y * scaleY + offsetY-offsetY),
                    Size = new System.Drawing.Size(600, rect1.H * scaleH+40),
                    Name = s!=null ? s.Text : ""
                };
                eList.Add(f);
            }
        }

        /// <summary>
        /// Reports progress and every parsed shape through messageTarget. Any exception is reported
        /// there too rather than thrown, and Visio is always quit in finally.
        /// </summary>
        public static void ImportLogic(string fileName, CzgDocument2 czgDoc, Action<string> messageTarget)
        {
            messageTarget(string.Format(Properties.Resources.CZGLogicImporter_ImportLogic_Выполняется_импорт_логики_из_файла__0_, fileName));
            Microsoft.Office.Interop.Visio.Application visioApp = null;
            try
            {
                var shapes = new List<VShape>();
                var conns = new List<VShape>();
                var eList = new List<LogicSchemeElement>();
                visioApp = new Microsoft.Office.Interop.Visio.Application();
                // Opened read-only, without a workspace and left off the recent-files list; only
                // the first page is read.
                Microsoft.Office.Interop.Visio.Document doc = visioApp.Documents.OpenEx(fileName, 
                    (int)VisOpenSaveArgs.visOpenRO | (int)VisOpenSaveArgs.visOpenNoWorkspace | (int)VisOpenSaveArgs.visOpenDontList);
                var pages = doc.Pages;
                Microsoft.Office.Interop.Visio.Page page = pages[1];
                foreach(Microsoft.Office.Interop.Visio.Shape sh in page.Shapes)
                {
                    var sx = new VShape
                    {
                        W = sh.get_Cells("Width")[VisUnitCodes.visMillimeters, 1],
                        H = sh.get_Cells("Height")[VisUnitCodes.visMillimeters, 1],
                        X = sh.get_Cells("PinX")[VisUnitCodes.visMillimeters,0],
                        Y = sh.get_Cells("PinY")[VisUnitCodes.visMillimeters, 0],
                        Text = sh.Text,
                        Id = sh.ID,
                    };
                    // get color
                    try
                    {
                        sx.Color = int.Parse(sh.get_Cells("LineColor").FormulaU);
                    }
                    catch (Exception ex)
                    {
                        Log.Info(ex.Message);
                    }
                    messageTarget(string.Format("id={0} text={1} w={2}, h={3}, x={4}, y={5}, color={6}", 
                        sh.ID, sh.Text, sx.W, sx.H, sx.X, sx.Y, sx.Color));
                    // get properties
                    var rowCount = sh.get_RowCount((short)VisSectionIndices.visSectionProp);
                    // Each custom-property row contributes its label (or prompt) and value to
                    // Props.
                    for (short rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        var l = sh.get_CellsSRC((short)VisSectionIndices.visSectionProp, rowIndex, (short)VisCellIndices.visCustPropsLabel).get_ResultStr(0);
                        var n = sh.get_CellsSRC((short)VisSectionIndices.visSectionProp, rowIndex, (short)VisCellIndices.visCustPropsPrompt).get_ResultStr(0);
                        var t = sh.get_CellsSRC((short)VisSectionIndices.visSectionProp, rowIndex, (short)VisCellIndices.visCustPropsType).get_ResultStr(0);
                        var v = sh.get_CellsSRC((short)VisSectionIndices.visSectionProp, rowIndex, (short)VisCellIndices.visCustPropsValue).get_ResultStr(0);
                        messageTarget(string.Format("    [{0}:{1}:{2}:{3}]",l,n,t,v));
                        // Props.Add throws on a repeated key; that exception reaches the outer
                        // catch, so no elements are added at all.
                        sx.Props.Add(string.IsNullOrEmpty(l) ? n : l, v);
                    }
                    // get connects
                    foreach(Microsoft.Office.Interop.Visio.Connect con in sh.Connects)
                    {
                        // Each Connect records the shape that the From side is glued to.
                        var c = new VConnect
                        {
                            ToX = con.ToSheet.get_Cells("PinX")[VisUnitCodes.visMillimeters,0],
                            ToY = con.ToSheet.get_Cells("PinY")[VisUnitCodes.visMillimeters,0],
                            ToId = con.ToSheet.ID,
                            FromX = con.FromSheet.get_Cells("PinX")[VisUnitCodes.visMillimeters,0],
                            FromY = con.FromSheet.get_Cells("PinY")[VisUnitCodes.visMillimeters,0],
                        };
                        messageTarget(string.Format("    Connect: ToID={0}, to_x={1}, to_y={2}, from_x={3}, from_y={4}",
                            con.ToSheet.ID, c.ToX, c.ToY, c.FromX, c.FromY));
                        sx.Conns.Add(c);
                    }
                    // Having any glued end classifies the shape as a connector; everything else is
                    // treated as a possible block.
                    if (sx.Conns.Count > 0)
                        conns.Add(sx);
                    else
                        shapes.Add(sx);
                }
                doc.Close();

                // select or and and
                var ors = shapes.Where(s => s.Props.ContainsKey("Type")).Where(s => s.Props["Type"] == "ИЛИ");
                // cmns concatenates all block queries; a shape matching more than one query
                // appears, and is built, more than once.
                var nors = shapes.Where(s => s.Props.ContainsKey("Type")).Where(s => s.Props["Type"] == "ИЛИ-НЕ");
                var ands = shapes.Where(s => s.Props.ContainsKey("Type")).Where(s => s.Props["Type"] == "И");
                var nands = shapes.Where(s => s.Props.ContainsKey("Type")).Where(s => s.Props["Type"] == "И-НЕ");
                var dts = shapes.Where(s => s.Props.ContainsKey("Name")).Where(s => s.Props["Name"] == "DT");
                var rss = shapes.Where(s => s.Props.ContainsKey("Тип триггера"));
                var cmns = ors.Concat(nors).Concat(ands).Concat(nands).Concat(dts).Concat(rss);
                // Frame candidates are chosen by line colour alone, whatever their properties.
                var rects = shapes.Where(s => s.Color == 4);

                // check connects
                foreach (var connShape in conns)
                {
                    foreach (var connect in connShape.Conns)
                    {
                        foreach (var cmn in cmns)
                        {
                            // Direction is decided here on the raw Visio X, before blocks are
                            // shifted, since connector shapes never get the shift.
                            if (cmn.Id == connect.ToId)
                            {
                                connect.To = cmn;
                                connect.IsIn = connShape.X <= cmn.X;
                            }
                        }
                        if (connect.To == null)
                        {
                            // Not glued to a block, so the end is looked up among connectors,
                            // marking ToConn for CreateConnectors2.
                            foreach (var cn in conns)
                            {
                                if (cn.Id == connect.ToId)
                                {
                                    connect.To = cn;
                                    connect.ToConn = true;
                                    connect.IsIn = connShape.X <= cn.X;
                                }
                            }
                        }
                    }
                }
                // rescale
                var minx = cmns.Min(s => s.X);
                // Min and Max throw on an empty sequence, so a drawing with no recognised blocks
                // ends in the catch with nothing imported.
                var maxx = cmns.Max(s => s.X);
                var maxy = cmns.Max(s => s.Y) + 10;
                // X is shifted so the leftmost block sits at 0, and Y is flipped so it grows
                // downward; maxy is the top block's Y plus 10, so the top block lands at Y = 10.
                foreach (var vsShape in cmns)
                {
                    vsShape.X -= minx;
                    vsShape.Y = maxy - vsShape.Y;
                }

                // create elements
                CreateCommonElements(eList,ors,CommonElementType.Or,"DW");
                // Gates are created before any connector pass because those passes read
                // VShape.Element.
                CreateCommonElements(eList, nors, CommonElementType.OrNot, "DW");
                CreateCommonElements(eList, ands, CommonElementType.And, "DX");
                CreateCommonElements(eList, nands, CommonElementType.AndNot, "DX");
                CreateDTElements(eList, dts);
                CreateRSElements(eList, rss);
                // Both connector passes need the scheme to generate line IDs; without it no
                // connectors are created.
                if (czgDoc.LogicScheme != null)
                {
                    CreateConnectors(eList, czgDoc.LogicScheme, conns, messageTarget);
                    CreateConnectors2(eList, czgDoc.LogicScheme, conns, messageTarget);
                }
                CreateFrames(eList, rects, minx, maxx, maxy);

                // add objects
                foreach (var lse in eList)
                {
                    // Elements are added to the document only here, in creation order, after every
                    // earlier step has succeeded.
                    czgDoc.LogicViewFP.AddElement(lse, true);
                }
            }
            catch (Exception ex)
            {
                // The exception text is reported, and the finally block still runs to shut Visio
                // down.
                messageTarget(ex.ToString());
            }
            finally
            {
                if (visioApp != null)
                {
                    try
                    {
                        // Quitting and releasing the COM object stops the Visio process started
                        // above; any failure here is only logged.
                        visioApp.Quit();
                        Marshal.ReleaseComObject(visioApp);
                    }
                    catch (Exception ex)
                    {
                        Log.Info(ex.Message);
                    }
                }
            }
            messageTarget(Properties.Resources.CZGLogicImporter_ImportLogic_Импорт_логики_завершен_);
        }
    }
}
