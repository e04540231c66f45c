using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;
using LogicEditor.Properties;

namespace LogicEditor.Graph.LogicElements
{
    [System.Serializable()]
    public class UserLogicalElement : BoxBorderLogicalElement
    {
        private const string DecoratorTagName = "Decorator";
        private const string ProtectedTagName = "Protected";

        public string Decorator { get; set; }
        public bool Protected { get; set; }

        public UserLogicalElement(Size boxSize) : base(boxSize)
        {
            Subscheme = new LogicalElementSubscheme();

            Decorator = "$";
            Protected = false;
        }

        public UserLogicalElement() : this(new Size(100, 50))
        {
        }

        /// <summary>
        /// Builds a composite from copied elements: the copies become the sub-scheme, then every
        /// loose connector or line gets an external input or output.
        /// </summary>
        public UserLogicalElement(Dictionary<LogicSchemeElement, LogicSchemeElement> elementsAndCopies, Func<int> lineIdGenerator) : this(new Size(100, 50))
        {
            Subscheme.Elements.AddRange(elementsAndCopies.Values);
            CreateConnectorsForDisconnectedConnectorsInSubscheme(elementsAndCopies, lineIdGenerator);
        }

        protected override string GetElementTypeForPersisting()
        {
            return GetType().Name;
        }

        public override void Load(XmlNode xmlNode)
        {
            base.Load(xmlNode);

            // Load expects both attributes to be present, because Save always writes them.
            Decorator = (string)LogicPersistingHelper.ReadAttribute(xmlNode, DecoratorTagName);
            Protected = (bool) LogicPersistingHelper.ReadAttribute(xmlNode, ProtectedTagName);
        }

        public override XElement Save(XElement parentElement)
        {
            XElement userNode = base.Save(parentElement);

            userNode.SetAttributeValue(DecoratorTagName, Decorator);
            // Protected is written through the persisting helper's converter so that Load's
            // ReadAttribute can cast it back to bool.
            userNode.SetAttributeValue(ProtectedTagName, LogicPersistingHelper.Convert.ToString(Protected));

            return userNode;
        }

        public override void Draw(Rectangle rectangle)
        {
            base.Draw(rectangle);
            
            // The base draw runs first; the decorator, names and lock icon are added only when a
            // canvas exists.
            if (Canvas == null) { return; }

            DrawDecorator(Decorator);
            DrawConnectorNames();

            if (Protected) { DrawProtectImage(); } 
        }

        private void DrawProtectImage()
        {
            Rectangle brect = GetBorderRectangle();
            Canvas.DrawImage(Resources.ImgProtect, brect.Left + 10, brect.Top + 10, 16, 16);
        }

        protected override void CopyPropertiesTo(LogicSchemeObject prim)
        {
            base.CopyPropertiesTo(prim);
            var userLogicalElement = prim as UserLogicalElement;

            if (userLogicalElement == null)
            {
                return;
            }

            userLogicalElement.Decorator = Decorator;
            userLogicalElement.Protected = Protected;

            // After copying, each outer input at position i is re-bound to the copy's In element
            // whose InOutNumber is i, so the copy's sub-scheme points at its own connectors rather
            // than at the source's.
            foreach (var inputIndex in FixnumExtension.UpByCount(0, userLogicalElement.Inputs.Count))
            {
                BlockConnector input = userLogicalElement.Inputs[inputIndex];
                userLogicalElement.Subscheme.Elements.OfType<InOutElement>().FirstOrDefault(x => x.IsIn && x.Connector.InOutNumber == inputIndex).IfNotNull(x => x.AssignParentTwinConnector(input));
            }

            // Outputs are re-bound the same way, matched by IsOut and InOutNumber.
            foreach (var outputIndex in FixnumExtension.UpByCount(0, userLogicalElement.Outputs.Count))
            {
                BlockConnector output = userLogicalElement.Outputs[outputIndex];
                userLogicalElement.Subscheme.Elements.OfType<InOutElement>().FirstOrDefault(x => x.IsOut && x.Connector.InOutNumber == outputIndex).IfNotNull(x => x.AssignParentTwinConnector(output));
            }
        }

        /// <summary>
        /// Returns incomming elements , that makes remote calls of algorithms(Diagnostic, counter, program lining).
        /// </summary>
        public IList<LogicSchemeElement> GetDynamicElements()
        {
            // The search covers nested user schemes too, so dynamic elements inside inner
            // composites are also returned.
            var subelements = LogicScheme.GetAllUserSchemeElementsOfType(Subscheme.Elements).ToList();

            return subelements.Where(element => element is DTElement || element is ProgramLining || element is CounterElement ||
                            element is MonostableConstant || element is MonostableConstantInterrupted || element is PulseGenerator ||
                            element is ChRom || element is AnalogConstElement).ToArray();

        }

        public void AddInputAndItsInElement(int index)
        {
            AddInputAndItsInElement(index, new Point(20, 20), "");
        }

        public void AddOutputAndItsOutElement(int index)
        {
            AddOutputAndItsOutElement(index, new Point(50, 20), "");
        }

        public void RemoveConnectorAndItsInOutElement(BlockConnector connector)
        {
            RemoveConnector(connector, true);
            // Single throws unless exactly one In/Out element is twinned with this connector, so
            // every outer connector must keep exactly one matching element.
            var element = Subscheme.Elements.OfType<InOutElement>().Single(x => x.Connector.ParentTwinConnector == connector);
            Subscheme.DeleteElement(element);
        }

        public override bool IgnoreAddressWhenEmulate
        {
            get
            {
                return base.IgnoreAddressWhenEmulate;
            }
            set
            {
                base.IgnoreAddressWhenEmulate = value;
                // The flag is pushed down to every logical element in the sub-scheme so emulation
                // treats the whole composite the same way.
                Subscheme.Elements.OfType<LogicalElement>().ToList().ForEach(x => x.IgnoreAddressWhenEmulate = base.IgnoreAddressWhenEmulate);
            }
        }

        /// <param name="elementsAndCopies">Мапа - ключи это выделенные для создания новой схемы элементы, значения - их копии по которым будет строиться схема</param>
        /// <param name="schemeElements">Если null, то будем считать, что это обертывание схемы в Ussr</param>
        public void CreateConnectorsForDisconnectedConnectorsInSubscheme(Dictionary<LogicSchemeElement, LogicSchemeElement> elementsAndCopies, Func<int> lineIdGenerator, List<LogicSchemeElement> schemeElements = null)
        {
            // With no schemeElements the sub-scheme itself is scanned, and Out elements go 50 past
            // the right edge of its widest element; otherwise they line up with the existing Out
            // column. Max throws on an empty sequence, so the scanned set must hold the matching
            // element kind.
            var elements = schemeElements ?? Subscheme.Elements.ToList();
            //in последней колонке
            var lastColumnX = schemeElements != null
                ? Subscheme.Elements.OfType<InOutElement>().Max(x => x.X) 
                : elements.OfType<RealLogicSchemeElement>().Max(x => x.X + x.Width) + 50;
            //—писки объектов которые должны быть соединены с in out элементами
            List<LogicSchemeObject> inputElements = new List<LogicSchemeObject>();
            //—писки коннекторов со стороны сложных линий которых используем. “.к. одна новосозданна€ схема может быть подключена к одной линии несколько раз.
            List<PrimConnector> inputConnectors = new List<PrimConnector>();

            // The first pass collects what needs a new In element: unconnected element inputs and
            // root lines whose source lies outside the selection.
            foreach (var logicSchemeElement in elements)
            {
                var logicElement = logicSchemeElement as LogicalElement;
                //элемент
                if (logicElement != null)
                {
                    for (int inputIndex = 0; inputIndex < logicElement.Inputs.Count; inputIndex++)
                    {
                        //если коннектор на входе элемента не подключен, то добавл€ем его
                        if (!logicElement.Inputs[inputIndex].Connected)
                        {
                            inputElements.Add(logicElement.Inputs[inputIndex]);
                        }
                        //если подключен, то смотрим кака€ сложна€ лини€ к нему подключена
                        else if (logicElement.Inputs[inputIndex].ConnectedLine != null)
                        {
                            var inputLine = logicElement.Inputs[inputIndex].ConnectedLine.RootLine;
                            //убедимс€ что подключенную линию можно добавить ( ее исходного коннектора нет в списке новосоздаваемых элементов )
                            if ((inputLine.OutConnector == null || !elements.Contains(inputLine.OutConnector.Parent)) && elements.Contains(inputLine) && !inputElements.Contains(inputLine))
                            {
                                //если у сложной линии нет визуальных сегментов добавл€ем ее в список
                                if (logicElement.Inputs[inputIndex].ConnectedLine.Visible)
                                {
                                    inputElements.Add(inputLine);
                                }
                                //если же есть, то смотрим что добавл€ть будет входной коннектор линии т.е. in элемент. Ќо делаем это только в том случае если в списке нет сложной линии т.к. может быть так, что in элемент станет выходом и будет добавл€тьс€ сложна€ лини€.
                                else
                                {
                                    // This looks up the original element behind the copy. The
                                    // source output connector decides whether this line was
                                    // already added, so several inputs fed by one external output
                                    // share a single In element.
                                    var inInputConnector = elementsAndCopies.FirstOrDefault(element => element.Value == logicSchemeElement).Key as LogicalElement;
                                    var outputConnector = inInputConnector.Inputs[inputIndex].ConnectedOutputConnector();
                                    if (outputConnector != null && !inputConnectors.Contains(outputConnector))
                                    {
                                        inputConnectors.Add(outputConnector);
                                        inputElements.Add(inputLine);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (logicSchemeElement is ComplexLine)
                {
                    //ѕодключенные линии добавл€ем только в том случае, когда их выходной коннектор не подключен к костыльным элементам, они будут добавлены отдельно.
                    var line = (ComplexLine)logicSchemeElement;

                    // A standalone root line becomes an input only when its source and its targets
                    // are both outside the set.
                    if (line.ParentLine == null && (line.OutConnector == null || !elements.Contains(line.OutConnector.Parent)) &&
                        !line.LinkedInputConnectors.Any(con => elements.Contains(con.Parent)) &&
                        !inputElements.Contains(line))
                    {
                        inputElements.Add(line);
                    }
                }
            }

            //добавл€ем in элементы дл€ входов
            int transformatorInputIndex = Subscheme.Elements.Count(x => (x as InOutElement)?.IsIn ?? false);
            foreach (LogicSchemeObject inputElement in inputElements)
            {
                if (inputElement is BlockConnector)
                {
                    BlockConnector connector = (BlockConnector)inputElement;
                    var addInputElement = AddInputAndItsInElement(transformatorInputIndex, new Point(10, 20 + 50 * transformatorInputIndex), connector.Label);
                    addInputElement.SetSignalType(connector.SignalType);

                    Subscheme.Elements.Add(ComplexLine.CreateVisibleConnection(addInputElement.Connector, connector, lineIdGenerator()));
                }
                else if (inputElement is ComplexLine)
                {
                    ComplexLine line = (ComplexLine)inputElement;
                    var addInputElement = AddInputAndItsInElement(transformatorInputIndex, new Point(10, 20 + 50 * transformatorInputIndex), line.InConnector != null ? line.InConnector.Label : "");
                    addInputElement.SetSignalType(line.InConnector?.SignalType ?? SchemeSignalType.@bool);
                    var inputConnector = addInputElement.Connector;
                    // The line is relinked to the new In connector and redrawn from its connection
                    // point to its old end.
                    line.LinkToConnector(inputConnector); //при c&p соединени€ лини€ должна переместитьс€ к нужному коннектору
                    line.Relocate(inputConnector.GetConnectionPoint(), line.LastPoint);

                    //≈сли обработанна€ линию €вл€етс€ корневой, то все невизуальные сегменты к которым подключены элементы в этой схеме должны быть перемещены к вновь созданному коннектору
                    var initialInputConnector = elementsAndCopies.FirstOrDefault(element => element.Value == inputElement).Key as ComplexLine;
                    var initialOutputConnector = initialInputConnector?.OutConnector;
                    if (initialOutputConnector != null && inputConnectors.Contains(initialOutputConnector))
                    {
                        var invisibleLines = initialOutputConnector.InvisibleLines.Where(invisibleLine => elementsAndCopies.Keys.Contains(invisibleLine)).ToList();
                        //ќбходим и перемещаем даже те линии которые выделены и лежат в буфере обмена
                        foreach (var invisibleLine in invisibleLines)
                        {
                            var lineCopy = elementsAndCopies[invisibleLine] as ComplexLine;
                            if (lineCopy?.ImmediatelyLinkedConnectors.Contains(inputConnector) == false)
                            {
                                lineCopy.LinkToConnector(inputConnector); //при c&p соединени€ лини€ должна переместитьс€ к нужному коннектору
                                lineCopy.Relocate(inputConnector.GetConnectionPoint(), lineCopy.LastPoint);
                            }
                        }
                    }
                }

                ++transformatorInputIndex;
            }

            List<LogicSchemeObject> outputElements = new List<LogicSchemeObject>();

            // The second pass collects outputs: unconnected element outputs, end segments that
            // leave the set, and the first invisible line that goes outside.
            foreach (var logicSchemeElement in elements)
            {
                var logicElement = logicSchemeElement as LogicalElement;
                //элемент
                if (logicElement != null)
                {
                    for (int outputIndex = 0; outputIndex < logicElement.Outputs.Count; outputIndex++)
                    {
                        //если коннектор на входе элемента не подключен, то добавл€ем его
                        if (!logicElement.Outputs[outputIndex].Connected)
                        {
                            outputElements.Add(logicElement.Outputs[outputIndex]);
                        }
                        //если подключен, то смотрим кака€ сложна€ лини€ к нему подключена
                        else 
                        {
                            //≈сли подключенные линии есть, добавл€ем кажый их визуальный сегмент в список, в котором нет входного коннектора. “аким образом будут добавлены не только корневые линии, но и их сегменты в иерархии.
                            if (logicElement.Outputs[outputIndex].ConnectedLine != null)
                            {
                                var connectedLineSections = logicElement.Outputs[outputIndex].ConnectedLine.GetLineSections();
                                foreach (ComplexLine section in connectedLineSections)
                                {
                                    // Only leaf sections with no branches whose target is outside
                                    // the set are taken, so each visible end segment gets its own
                                    // Out element.
                                    if (!section.Branches.Any() && (section.InConnector == null || !elements.Contains(section.InConnector.Parent)) && !outputElements.Contains(section))
                                        outputElements.Add(section);
                                }
                            }
                            
                            //ѕодключенные невизуальные линии из выходного коннектора добавл€ем не провер€€ GetAllBranches().Count == 0 т.к. они наход€тс€ за пределами схемы и везде GetAllBranches().Count == 0
                            //—м. ComplexLineInputContainer.InvisibleLines
                            var outputInvisibleSection = logicElement.Outputs[outputIndex].InvisibleLines
                                .FirstOrDefault(line => line.InConnector == null || !elements.Contains(line.InConnector.Parent));
                            if (outputInvisibleSection != null && !outputElements.Contains(outputInvisibleSection))
                            {
                                //ѕрокидываем тег.
                                outputInvisibleSection.Tag = (logicElement as ProtectElement)?.CzgProtect;
                                outputElements.Add(outputInvisibleSection);
                            }
                        }
                    }
                }
                else if (logicSchemeElement is ComplexLine)
                {
                    var line = (ComplexLine)logicSchemeElement;
                    //ѕодключенные линии добавл€ем только в том случае, когда их выходной коннектор не подключен к костыльным элементам, они будут добавлены отдельно.
                    if (line.Branches.Any() == false && (line.RootLine.OutConnector == null || !elements.Contains(line.RootLine.OutConnector.Parent)) &&
                        (line.InConnector == null || !elements.Contains(line.InConnector.Parent)) && !outputElements.Contains(line))
                    {
                        outputElements.Add(line);
                    }
                }
            }

            //ƒобавл€ем out элементы дл€ выходов
            int transformatorOutputIndex = Subscheme.Elements.Count(x => (x as InOutElement)?.IsOut ?? false);
            int protectTagIndex = 0;
            int prevInProtectIndex = 0;
            foreach (LogicSchemeObject outputElement in outputElements)
            {
                if (outputElement is BlockConnector)
                {
                    var outputConnector = (BlockConnector)outputElement;
                    var addOutputElement = AddOutputAndItsOutElement(transformatorOutputIndex, new Point(lastColumnX, 20 + 50 * transformatorOutputIndex), outputConnector.Label);
                    addOutputElement.SetSignalType(outputConnector.SignalType);
                    Subscheme.Elements.Add(ComplexLine.CreateVisibleConnection(outputConnector, addOutputElement.Connector, lineIdGenerator()));
                }
                else if (outputElement is ComplexLine)
                {
                    ComplexLine line = (ComplexLine)outputElement;
                    var addOutputElement = AddOutputAndItsOutElement(transformatorOutputIndex, new Point(lastColumnX, 20 + 50 * transformatorOutputIndex), line.OutConnector != null ? line.OutConnector.Label : "");
                    var outputConnector = addOutputElement.Connector;
                    addOutputElement.SetSignalType(line.OutConnector?.SignalType ?? SchemeSignalType.@bool);
                    line.LinkToConnector(outputConnector);

                    // NOTE: происходит перезапись тегов @processign всех коннекторов с одинаковым ProtectIndex,
                    // если присутствуют API и программные защиты. API должен быть первым, тогда можно будет перезаписывать...
                    // ƒл€ new UserLogicalElement (обертка схемы SG-in-UpgSwitchUnderVoltageLogicTemp, например)
                    var outputConnectorUserUE = Outputs[transformatorOutputIndex]; 
                    //нам нужна защита, если мы создаем схему программно (“аблица беспроводных незанесенных защит, оно же CZG.Prots.CzgProtect).
                    //ƒл€ API (Sybenor205ApiMappingData) не нужно, там уже проставлены св€зи и это не CzgProtect.
                    var relatedContainerAsProtect = outputElement.Tag as CzgProtect2; 
                    //для протектов тег будет не null!
                    //выходные коннекторы формируютс€ из обертки PROT/GOOSE/SMV.
                    var relatedOutputObject = relatedContainerAsProtect != null ? relatedContainerAsProtect.Outputs[protectTagIndex] : null; 
                    var protectIndex = relatedOutputObject?.Parent?.Index + 1 ?? 0; // 1-based                    

                    // «десь одинакова€ схема.
                    if (prevInProtectIndex != protectIndex && protectIndex > 0)
                    {
                        prevInProtectIndex = protectIndex;
                        protectTagIndex = 0;
                    }
                    if (protectIndex > 0)
                    {
                        // The outer connector and the inner Out connector get the same
                        // ProtectIndex and OutputProtectIndex, so both sides resolve to the same
                        // tag.
                        outputConnectorUserUE.ProtectIndex = outputConnector.ProtectIndex = protectIndex;

                        // проверить список API/DB - change only if CzgProtect is present
                        outputConnectorUserUE.CzgTag = relatedOutputObject;

                        outputConnectorUserUE.OutputProtectIndex = outputConnector.OutputProtectIndex = protectTagIndex++;
                    }

                    //если out элемент, коннектором которого €вл€ет окажетс€ коннекторо out элемента так дорисовываетс€ строка назнаени€
                    line.Relocate(line.FirstPoint, outputConnector.GetConnectionPoint());
                }

                ++transformatorOutputIndex;
            }

            // The order is fixed: labels are linked only after all In/Out elements exist, then
            // unused lines are removed and chains rebuilt.
            foreach (var element in elements.OfType<LogicalElement>())
            {
                Subscheme.LinkConnectorsOfElementByLabels(element);
            }
            
            Subscheme.DeleteUnusedLines();
            Subscheme.FindChains();
            // Height grows 10 per connector beyond five; with 8 connectors it changes by 8*10-50 =
            // 30.
            Resize(0, Math.Max(Inputs.Count, Outputs.Count) * 10 - 50);
        }

        /// <summary>
        /// Adds the outer input and its twinned In element together so the pair stays consistent.
        /// </summary>
        private InOutElement AddInputAndItsInElement(int index, Point location, string label)
        {
            var connecor = AddInput(label);
            var inElement = InOutElement.CreateInElement(location, new Size(30, 30), index, label);
            inElement.AssignParentTwinConnector(connecor);
            Subscheme.Elements.Add(inElement);
            return inElement;
        }

        private InOutElement AddOutputAndItsOutElement(int index, Point location, string label)
        {
            var connecor = AddOutput(label);
            var inElement = InOutElement.CreateOutElement(location, new Size(30, 30), index, label);
            inElement.AssignParentTwinConnector(connecor);
            Subscheme.Elements.Add(inElement);
            return inElement;
        }
    }
}
