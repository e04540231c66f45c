/*
 * Manages a graph of logic-scheme elements: blocks, connectors, ComplexLine connection lines with
 * their branches, and user elements that carry nested subschemes. The Elements list is the shared
 * state that every operation reads and rewrites, and its region changes are re-raised as
 * LogicSchemeRegionChanged. Connectors refer to lines through integer IDs: ConnectedLineID for the
 * direct line and InVisibleLineIDs for hidden links. After a load or a copy, FillLineSections
 * collects the lines into an ID-keyed dictionary, and each connector is then relinked through
 * those IDs. Separately, inputs and outputs that share a label are joined by invisible lines, and
 * after loading those label links are checked again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using NLog;
using Melrevio.CZGLib;
using System.Xml.Linq;
using System.Drawing;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel.Matrix;

// ReSharper disable FunctionNeverReturns

namespace LogicEditor.Graph
{
    /// <summary>
    /// Схема: базовый класс для Логики и Сигналов
    /// </summary>
    [Serializable]
    public abstract class LogicScheme
    {
        /// <summary>
        /// Used only by GetLinkedElementsCopy, to log the message of an exception raised while
        /// copying.
        /// </summary>
        private static readonly Logger Log = LogManager.GetLogger("Melrevio.CZGGenerator");
        /// <summary>
        /// Тег схемы
        /// </summary>
        [NonSerialized]
        protected const string XmlTagPrimitives = "Primitives";
        /// <summary>
        /// Тег настроек схемы
        /// </summary>
        [NonSerialized]
        protected const string XmlTagElementSettings = "ElementSettings";
        /// <summary>
        /// Атрибут типа элемента
        /// </summary>
        [NonSerialized]
        private const string XmlAttributeElementType = "ElementType";
                
        /// <summary>
        /// Признак того, что в схеме на должны содержаться элементы с одинаковыми именами.
        /// </summary>

        public abstract bool ElementNameShouldBeUnique { get; }
        
        /// <summary>
        /// ЖЕЛЕЗО-Разрешено
        /// </summary>
        public bool EnabledHardLogic { get; set; }
        
        /// <summary>
        /// ПРОГРАММА-Разрешено
        /// </summary>
        public bool EnabledFlexLogic { get; set; }

        /// <summary>
        /// Все элементы схемы
        /// </summary>
        [NonSerialized]
        private LogicElementsList elements;

        /// <summary>
        /// Assigning a different list detaches the handler from the old list, empties it, and
        /// subscribes to the new one.
        /// </summary>
        public LogicElementsList Elements
        {
            get { return elements; }
            set
            {
                // Without this check, assigning the list already held would clear it and then
                // subscribe the handler a second time.
                if (elements == value) return;
                if (elements != null)
                {
                    elements.ElementListRegionChanged -= ElementListOnRegionChanged;
                    // The old list is emptied in place, so any other code still holding a
                    // reference to it will see no elements.
                    elements.Clear();
                }
                elements = value;
                // From here on, region changes of the new list are forwarded through
                // ElementListOnRegionChanged to LogicSchemeRegionChanged subscribers.
                elements.ElementListRegionChanged += ElementListOnRegionChanged;
            }
        }

        /// <summary>
        /// Блоки-вычислители
        /// </summary>
        public List<LogicElements.CalculationBlockContainer> CalculationBlocks { get; set; }
       
        /// <summary>
        /// Проверка метки выхода на использование
        /// </summary>
        /// <param name="label">Метка выхода</param>
        /// <param name="exceptTags">Список игнорируемых тегов</param>
        /// <returns></returns>
        public bool CheckOutputLabelForUsing(string label, object[] exceptTags = null)
        {
            // Labels are compared after trimming, so " K1" and "K1 " count as the same label. Only
            // outputs of top-level LogicalElements are searched, not subschemes. Any output whose
            // CzgTag appears in exceptTags is ignored, which lets a caller exclude the connector
            // it is itself editing.
            return Elements.OfType<LogicElements.LogicalElement>().SelectMany(x => x.Outputs).Any(x => x.Label.Trim() == label.Trim() && (exceptTags == null || !exceptTags.Contains(x.CzgTag)));
        }
        
        /// <summary>
        /// Bridges the list's event to the scheme's own LogicSchemeRegionChanged event.
        /// </summary>
        protected void ElementListOnRegionChanged(Rectangle rectangle)
        {
            OnLogicSchemeRegionChanged(rectangle);
        }
        
        /// <summary>
        /// Событие изменения размеров схемы
        /// </summary>
        public event Action<Rectangle> LogicSchemeRegionChanged;

        private void OnLogicSchemeRegionChanged(Rectangle rectangle)
        {
            // The null check means raising the event with no subscribers does nothing instead of
            // throwing.
            if (LogicSchemeRegionChanged != null) LogicSchemeRegionChanged(rectangle);
        }

        /// <summary>
        /// Признак изменения схемы пользователем
        /// </summary>
        public bool SchemeChanged { get; set; }

        /// <summary>
        /// Количество элементов не загружаются в схему.
        /// </summary>
        public int NotLoadedElementCount { get; private set; }

        /// <summary>
        /// Признак того, что схема работает при выполнении
        /// </summary>
        public bool InEmulation { get; private set; }

        /// <summary>
        /// Количество функц. клавишей
        /// </summary>
        public int FunctionCount { get; set; }

        /// <summary>
        /// Starts with a fresh empty list, subscribed through the Elements setter, and with both
        /// the hard and the flex logic parts enabled.
        /// </summary>
        protected LogicScheme(LogicElementsList elementsList = null)
        {
            Elements = new LogicElementsList();
            EnabledHardLogic = true;
            EnabledFlexLogic = true;
        }

        /// <summary>
        /// Очистка всей схемы
        /// </summary>
        public void Uninitialize()
        {
            // Only detaches the region handler; the elements stay in the list, and their region
            // changes are simply no longer forwarded.
            elements.ElementListRegionChanged -= ElementListOnRegionChanged;
        }

        /// <summary>
        /// Получение всех элементов (включая элементы подсхем для пользовательских элементов)
        /// </summary>
        /// <param name="elements">Элементы схемы</param>
        /// <returns></returns>
        public IList<LogicElements.LogicSchemeElement> GetElementsWithSubsystemElements(LogicElementsList elements = null)
        {
            // Flattens Elements and every nested user-element subscheme into one list, walking the
            // tree depth first.
            return GetAllUserSchemeElementsOfType(Elements);
        }

        /// <summary>
        /// Поиск всех пользовательских элементов в схеме
        /// </summary>
        /// <param name="elements"></param>
        /// <returns></returns>
        public static IList<LogicElements.LogicSchemeElement> GetAllUserSchemeElementsOfType(LogicElementsList elements)
        {
            // T is inferred as LogicSchemeElement here, so every element at every depth is
            // collected.
            var result = new List<LogicElements.LogicSchemeElement>();
            CollectElementsOfType(elements, result);
            return result;
        }

        /// <summary>
        /// Each element is added first if it is a T. If it is a UserLogicalElement with a
        /// subscheme, the method then recurses into that subscheme. A user element therefore
        /// appears before its own contents, and nesting of any depth is flattened.
        /// </summary>
        private static void CollectElementsOfType<T>(LogicElementsList elements, List<T> result) where T : LogicElements.LogicSchemeElement
        {
            foreach (var element in elements)
            {
                {
                    T sysElement = element as T;
                    if (sysElement != null)
                        result.Add(sysElement);
                }

                LogicElements.UserLogicalElement userLogicalElement = element as LogicElements.UserLogicalElement;
                if (userLogicalElement != null)
                    if (userLogicalElement.Subscheme != null)
                        CollectElementsOfType(userLogicalElement.Subscheme.Elements, result);
            }
        }

        /// <summary>
        /// Получение самого маленького элемента по координатам
        /// </summary>
        /// <param name="x">Координата X</param>
        /// <param name="y">Координата Y</param>
        /// <returns></returns>
        public LogicElements.LogicSchemeElement GetElementAt(int x, int y)
        {
            // The element with the smallest Square wins. For example, when a point lies both
            // inside a ProtectLogicBlock and inside one of its children, the child is smaller and
            // is returned. OrderBy is stable, so on equal squares the element met first is
            // returned.
            return GetElementsAt(x, y).OrderBy(item => item.Square).FirstOrDefault();
        }

        /// <summary>
        /// Получение элементов по координатам
        /// </summary>
        /// <param name="x">Координата X</param>
        /// <param name="y">Координата Y</param>
        /// <returns></returns>
        public IEnumerable<LogicElements.LogicSchemeElement> GetElementsAt(int x, int y)
        {
          // A ProtectLogicBlock is expanded into its qualifying children plus the block itself,
          // and Union drops duplicates. Every other element stands for itself. The outer Where
          // then keeps only candidates whose own area or any of whose Corners contains the point.
          return Elements.SelectMany(item => item is LogicElements.ProtectLogicBlock
            ? ((LogicElements.ProtectLogicBlock)item).Elements.Where(item2 => item2.ContainsPoint(x, y) || item.Corners.Any(corn => corn.Contains(x, y))).Union(new[] { item })
            : new[] { item })
            .Where(item => item.ContainsPoint(x, y) || item.Corners.Any(corn => corn.Contains(x, y)));
        }

        /// <summary>
        /// Соединение по заданной метке
        /// </summary>
        /// <param name="connector">Конннектор, который нужно соединить</param>
        public void LinkElementConnectorByLabel(LogicElements.BlockConnector connector,
                                                List<LogicElements.LogicSchemeElement> _elements = null)
        {
            // Disabled connectors and connectors without a parent element are never linked.
            if (connector == null || connector.ConnectionDisabled || connector.Parent == null)
                return;

            // The candidate search defaults to the top-level Elements, but new lines are always
            // added to Elements whichever list was searched.
            _elements = _elements ?? Elements;

            switch (connector.ConnectorType)
            {
                // For an input, the candidate sources are the outputs of logical elements and the
                // connectors of input-side InOutElements. A candidate must be enabled, have
                // exactly the same label (ordinal, so case-sensitive) and have the same
                // SignalType.
                case LogicElements.ConnectorType.In:
                    if (!String.IsNullOrEmpty(connector.Label))
                    {
                        var result =
                            _elements.OfType<LogicElements.LogicalElement>().SelectMany(elem => elem.Outputs).Concat(
                                _elements.OfType<LogicElements.InOutElement>().Where(x => x.IsIn).Select(
                                    x => x.Connector)).Where(
                                output =>
                                !output.ConnectionDisabled && String.CompareOrdinal(output.Label, connector.Label) == 0 &&
                                connector.SignalType == output.SignalType).ToList();

                        // A single candidate is taken as is. With several candidates, the one
                        // already attached to this input, directly or through one of its invisible
                        // lines, is chosen. With none, or no attached one, nothing is linked. For
                        // example, two outputs labelled "K1" where one already feeds this input
                        // invisibly: that one is relinked.
                        var selected = result.Count == 1
                                           ? result[0]
                                           : result.FirstOrDefault(
                                               outs =>
                                               outs.ConnectedLine == connector.ConnectedLine ||
                                               outs.InvisibleLines.Contains(connector.ConnectedLine));

                        // The link is allowed when both parents are on the same side, or when the
                        // input belongs to flex logic. So a flex input may take a hard output, but
                        // a hard input never takes a flex output.
                        if (selected != null && (selected.Parent.IsFlex == connector.Parent.IsFlex || connector.Parent.IsFlex))
                        {
                            // The input's old connection is dropped and lines left without ends
                            // are removed before the new invisible line is created with a freshly
                            // generated ID.
                            connector.Cleanup();
                            DeleteUnusedLines();

                            var newLine = selected.LinkToInputByInvisibleConnection(connector, this.GenerateComplexLineID());
                            (Elements).Add(newLine);
                        }
                    }
                    break;
                // For an output, every input that is not connected, not disabled and has a
                // non-empty label is linked to it. The input's label must equal this connector's
                // label, and it must have VisibleOutput and the same SignalType. An empty output
                // label therefore matches no input.
                case LogicElements.ConnectorType.Out:
                    var result2 = new List<LogicElements.LogicSchemeElement>();
                    // The same flex rule as for inputs, seen from the output side: the input must
                    // be on the same side, or this output must be hard.
                    foreach (var elem in _elements.OfType<LogicElements.LogicalElement>().ToArray())
                        foreach (var input in elem.Inputs.Where(input => !input.Connected && !input.ConnectionDisabled &&
                                                                         !String.IsNullOrEmpty(input.Label) &&
                                                                         String.CompareOrdinal(input.Label, connector.Label) == 0 &&
                                                                         input.VisibleOutput && connector.SignalType == input.SignalType &&
                                                                         (input.Parent.IsFlex == connector.Parent.IsFlex || !connector.Parent.IsFlex)))
                        {
                            // Before each link, invisible lines of this output whose input label
                            // differs from Label_Param.OldValue have that label restored to the
                            // old value. Those lines are then cleaned up. ToList takes a snapshot
                            // first, so cleanup does not disturb the enumeration.
                            if (connector.InvisibleLines.Any(a => a != null && a.InConnector != null))
                            {
                                connector.InvisibleLines.Where(a => a != null && a.InConnector != null && a.InConnector.Label != a.InConnector.Label_Param.OldValue)
                                    .ToList()
                                    .ForEach( c =>
                                                     {
                                                         c.InConnector.Label = c.InConnector.Label_Param.OldValue;        
                                                         c.Cleanup();
                                                     });
                            }
                            // One new invisible line is created for each matching input. The lines
                            // are collected and added to Elements together after the loop.
                            var newLine = connector.LinkToInputByInvisibleConnection(input, this.GenerateComplexLineID());
                            result2.Add(newLine);
                        }
                    Elements.AddRange(result2);

                    break;
            }
        }
        /// <summary>
        /// Соединить коннектор по метке
        /// </summary>
        /// <param name="element">Элемент, коннекторы которого будут соединены</param>
        /// <param name="connector">Коннектор, что будет соединен</param>
        public void LinkConnectorsOfElementByLabels(LogicElements.LogicalElement element, List<LogicElements.BlockConnector> connector = null)
        {
            // Unless a list is passed, all inputs and outputs with a non-empty label and
            // VisibleOutput are linked. Union removes duplicates, and each connector searches the
            // top-level Elements.
            foreach (var connector1 in connector ?? element.Inputs.Union(element.Outputs).Where(item => !String.IsNullOrEmpty(item.Label) && item.VisibleOutput))
                LinkElementConnectorByLabel(connector1);
        }

        /// <summary>
        /// Удалить линию
        /// </summary>
        /// <param name="complexLine"></param>
        public void DeleteConnection(LogicElements.ComplexLine complexLine)
        {
            // A line is deleted through the same path as any element, so its branches and the
            // unused lines around it are removed too.
            DeleteElement(complexLine);
        }

        /// <summary>
        /// Удалить элемент со схемы
        /// </summary>
        /// <param name="element">Удаляемый элемент</param>
        public void DeleteElement(LogicElements.LogicSchemeElement element)
        {
            // Wraps the single element in an array so the range logic, including renumbering and
            // unused-line removal, applies to it.
            DeleteElementsRange(new[] { element });
        }

        /// <summary>
        /// Удалить диапазон элементов схемы
        /// </summary>
        /// <param name="_elements">Удаляемые элементы</param>
        public void DeleteElementsRange(IEnumerable<LogicElements.LogicSchemeElement> _elements)
        {
            // ToArray snapshots the input, because removal may change the very list the caller
            // passed. Deleting an InOutElement closes the gap in its numbering among top-level
            // InOutElements of the same CommonElementType. For example, deleting number 2 out of
            // 1, 2, 3, 4 turns 3 into 2 and 4 into 3.
            foreach (var item in _elements.ToArray())
            {
                item.IfIs<LogicElements.InOutElement>(
                x =>
                    {
                        foreach (var elem in Elements.OfType<LogicElements.InOutElement>())
                        {
                            if (elem.CommonElementType == x.CommonElementType &&
                                elem.Connector.InOutNumber > x.Connector.InOutNumber)
                            {
                                elem.Connector.InOutNumber--;
                            }
                        }
                    });

                // Each element is disconnected before removal. Lines left dangling by the whole
                // batch are removed once after the loop.
                item.Cleanup();
                RemoveElementFromScheme(item);
            }
            DeleteUnusedLines();
        }

        /// <summary>
        /// True when any user element, at any depth, has a ProtectElement in its direct subscheme
        /// that refers to this protect.
        /// </summary>
        public bool CheckIncludeProtectInUserElement(CzgProtect2 protect)
        {
            return GetElementsWithSubsystemElements().OfType<LogicElements.UserLogicalElement>().Any(userElement => userElement.Subscheme.Elements.OfType<LogicElements.ProtectElement>().Select(pr => pr.CzgProtect).Contains(protect));
        }
        
        /// <summary>
        /// Returns the user element, at any depth, whose direct subscheme holds the element. Null
        /// when the element is null or lies at the top level.
        /// </summary>
        public LogicElements.UserLogicalElement FindUserElementContainsElement(LogicElements.LogicalElement element)
        {
            if (element == null) return null;
            return GetElementsWithSubsystemElements().OfType<LogicElements.UserLogicalElement>().FirstOrDefault(userElement => userElement.Subscheme.Elements.Contains(element));
        }

        public void ChangeProtectOutputCzgTag(LogicElements.ProtectElement protectElement, CzgProtect2 protect, CzgProtect2 newProtect)
        {
            // Only protect elements inside a user element are handled; for any other element the
            // method does nothing.
            var userElement = FindUserElementContainsElement(protectElement);
            if (userElement == null) return;
            
            // Candidates are the user element's own outputs plus the connectors of output-side
            // InOutElements in its subscheme. ProtectIndex is compared with Index + 1, so it is
            // one-based, and OutputProtectIndex 0 means not bound to a protect output. Example:
            // protect.Index 2, conn.ProtectIndex 3, OutputProtectIndex 1 gives CzgTag
            // newProtect.Outputs[0] and ProtectIndex newProtect.Index + 1.
            var protElements = userElement.Outputs.ToList().Union(userElement.Subscheme.Elements.OfType<LogicElements.InOutElement>().Where(conn => conn.IsOut).Select(inOut => inOut.Connector)).Where(conn => conn.ProtectIndex == protect.Index + 1 && conn.OutputProtectIndex > 0);
            protElements.Each(conn =>
            {
                    conn.CzgTag = newProtect.Outputs[conn.OutputProtectIndex - 1];
                    conn.ProtectIndex = newProtect.Index + 1;
            });
        }

        /// <summary>
        /// Копирование только линий связей
        /// </summary>
        /// <returns></returns>
        public List<LogicElements.LogicSchemeElement> GetLinkedElementsCopy()
        {
            // lineGenerator is left false here, so the copies keep their source line IDs and the
            // generator is never called.
            return GetLinkedElementsCopy(Elements, GenerateComplexLineID);
        }

        /// <summary>
        /// Копирование только линий связей
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="lineIDGenerator"></param>
        /// <returns></returns>
        public static List<LogicElements.LogicSchemeElement> GetLinkedElementsCopy(IEnumerable<LogicElements.LogicSchemeElement> elements, Func<int> lineIDGenerator, bool lineGenerator = false)
        {
            // Both arguments are required, even when lineGenerator is false and the generator is
            // not used.
            if (elements == null) throw new ArgumentNullException("elements");
            if (lineIDGenerator == null) throw new ArgumentNullException("lineIDGenerator");

            var result = new List<LogicElements.LogicSchemeElement>();
            
            try
            {
                // Every non-line element is copied on its own. Lines are handled separately,
                // because their copies must be tied back to the copied connectors.
                result = elements.Where(x => !(x is LogicElements.ComplexLine)).Select(x => (LogicElements.LogicSchemeElement)x.Copy()).ToList();

                // Only root lines (ParentLine null) are copied. FillLineSections then registers
                // each copy's sections in sourceCopyDictionary, which the connector loop below
                // looks up by line ID.
                var complexLines =
                    elements.AsParallel().OfType<LogicElements.ComplexLine>().Where(x => x.ParentLine == null).Select(
                        x => (LogicElements.ComplexLine)x.Copy()).ToList();

                var sourceCopyDictionary = new Dictionary<int, LogicElements.ComplexLine>();

                foreach (var line in complexLines.AsParallel())
                    line.FillLineSections(sourceCopyDictionary);

                // Only connectors that report Connected are relinked. They still hold the IDs of
                // the source lines, which match the copies' IDs.
                var connectors = result.AsParallel().OfType<LogicElements.LogicalElement>().SelectMany(Commons.GetConnectors).Where(it => it.Connected).ToList();
                foreach (var connector in connectors.AsParallel())
                {
                    // Invisible line IDs with no copy are removed from the connector; those with a
                    // copy are linked to it.
                    if (connector.InVisibleLineIDs.Count > 0)
                    {
                        foreach (var id in connector.InVisibleLineIDs.ToArray())
                            if (sourceCopyDictionary.ContainsKey(id))
                                sourceCopyDictionary[id].LinkToConnector(connector);
                            else
                                connector.InVisibleLineIDs.Remove(id);
                    }

                    // -1 is the marker for "no direct line".
                    if (connector.ConnectedLineID == -1) continue;
                    
                    if (sourceCopyDictionary.ContainsKey(connector.ConnectedLineID))
                        sourceCopyDictionary[connector.ConnectedLineID].LinkToConnector(connector);
                    else
                    {
                        // A direct line with no copy leaves the connector reset to -1 and cleaned
                        // up.
                        connector.ConnectedLineID = -1;
                        connector.Cleanup();
                    }
                }

                //Если нужно присвоить новые идентификаторы линий сразу же
                if (lineGenerator)
                {
                    // Fresh IDs are assigned only after all links have been resolved, because the
                    // relinking above matches by the old IDs.
                    foreach (var a in sourceCopyDictionary.Values)
                        a.ConnectionLineID = lineIDGenerator();
                }

                // The line copies, sections included, are appended after the non-line copies.
                result.AddRange(sourceCopyDictionary.Values);
                
                return result;
            }

            catch (Exception ex)
            {
                // On failure only the message is logged. The list returned is whatever result held
                // when the exception was thrown: empty, or the non-line copies without their
                // lines.
                Log.Error(ex.Message);
                return result;
            }
            
        }

        /// <summary>
        /// Returns a map from each source element or line section to its copy. Root lines are
        /// copied whole, and their sections are paired with the copy's sections by equal
        /// ConnectionLineID. Non-root lines are skipped here because they are reached through their
        /// root. An element passed twice makes Dictionary.Add throw ArgumentException.
        /// </summary>
        public static Dictionary<LogicElements.LogicSchemeElement, LogicElements.LogicSchemeElement> GetLinkedElementsCopyForUserElement(IEnumerable<LogicElements.LogicSchemeElement> elements, Func<int> lineIDGenerator)
        {
            if (elements == null) throw new ArgumentNullException("elements");
            if (lineIDGenerator == null) throw new ArgumentNullException("lineIDGenerator");

            var copyDictionary = new Dictionary<LogicElements.LogicSchemeElement, LogicElements.LogicSchemeElement>();
            foreach (var element in elements)
            {
                var line = element as LogicElements.ComplexLine;
                if (line != null)
                {
                    if (line.ParentLine == null && !copyDictionary.Keys.Contains(element))
                    {
                        var oldComps = line.GetLineSections().ToArray();
                        var comps = ((LogicElements.ComplexLine)line.Copy()).GetLineSections().ToArray();

                        foreach (var sourceLine in oldComps)
                            copyDictionary.Add(sourceLine, comps.First(line1 => line1.ConnectionLineID == sourceLine.ConnectionLineID));
                    }
                }
                else
                    copyDictionary.Add(element, (LogicElements.LogicSchemeElement)element.Copy());
            }

            // Lines that hang on copied elements but were not in the input are copied too.
            // Invisible lines whose ID has no copy yet take the connector's Tag or, when that is
            // empty, the ProtectElement's CzgProtect. Hidden direct lines not yet keyed are added
            // as well.
            foreach (var logicalElement in copyDictionary.Keys.OfType<LogicElements.LogicalElement>().ToArray())
                foreach (var connector in Commons.GetConnectors(logicalElement))
                {
                    foreach (var invisibleLine in connector.InvisibleLines)
                        if (copyDictionary.Values.OfType<LogicElements.ComplexLine>().All(complexLine => complexLine.ConnectionLineID != invisibleLine.ConnectionLineID))
                        {
                            var item = (LogicElements.ComplexLine)invisibleLine.Copy();
                            item.Tag = !String.IsNullOrEmpty(connector.Tag?.ToString()) ? connector.Tag : (logicalElement as LogicElements.ProtectElement)?.CzgProtect;
                            copyDictionary.Add(invisibleLine, item);
                        }

                    if (connector.ConnectedLine != null && !connector.ConnectedLine.Visible &&
                        copyDictionary.Keys.OfType<LogicElements.ComplexLine>()
                                      .All(line => line != connector.ConnectedLine))
                        copyDictionary.Add(connector.ConnectedLine, (LogicElements.ComplexLine)connector.ConnectedLine.Copy());
                }

            // The copied connectors still carry the source line IDs, which are resolved against
            // the copied lines.
            var plainConnectors = copyDictionary.Values.OfType<LogicElements.LogicalElement>().SelectMany(Commons.GetConnectors).ToList();

            foreach (var connector in plainConnectors.Where(item => item.Connected))
            {
                // A direct line with no copy resets the connector to -1 and cleans it up.
                var connectedLine = copyDictionary.Values.OfType<LogicElements.ComplexLine>().FirstOrDefault(line => line.ConnectionLineID == connector.ConnectedLineID);
                if (connectedLine != null)
                    connectedLine.LinkToConnector(connector);
                else
                {
                    connector.ConnectedLineID = -1;
                    connector.Cleanup();
                }

                // Every invisible ID is expected to have a matching copied line.
                if (connector.InVisibleLineIDs.Count > 0)
                    foreach (var id in connector.InVisibleLineIDs)
                    {
                        var complLine = copyDictionary.Values.OfType<LogicElements.ComplexLine>().FirstOrDefault(complexLine => complexLine.ConnectionLineID == id);
                        complLine.LinkToConnector(connector);
                    }
            }

            // Every copied line is renumbered last. Doing this before the relinking above would
            // break the ID matching.
            foreach (var complexLine in copyDictionary.Values.OfType<LogicElements.ComplexLine>())
                complexLine.ConnectionLineID = lineIDGenerator();

            return copyDictionary;
        }

        /// <summary>
        /// Protect bindings are copied by position: the i-th ProtectElement of the destination
        /// subscheme takes the CzgProtect of the i-th one in the source. The destination must not
        /// hold more protect elements than the source. Nothing happens when either element is null
        /// or the destination has no subscheme elements.
        /// </summary>
        public void CopyLinksUserElement(LogicElements.UserLogicalElement sourceElement, ref LogicElements.UserLogicalElement destElement)
        {
            if (sourceElement == null || destElement == null) return;
            var index = 0;

            var sourceProtects = sourceElement.Subscheme?.Elements?.OfType<LogicElements.ProtectElement>().ToList();
            var c = destElement.Subscheme?.Elements?.OfType<LogicElements.ProtectElement>();
            if (sourceProtects != null)
            {
                if (c == null) return;
                c.Each(prot => prot.CzgProtect = sourceProtects[index++].CzgProtect);
            }
        }

        /// <summary>
        /// Получение полной области, используемой элементами
        /// </summary>
        /// <returns></returns>
        public SimpleRegion GetRegionUsedByElements()
        {
            // Starts from an empty region and unions in every top-level element's region.
            SimpleRegion result = new SimpleRegion();
            result.MakeEmpty();
            foreach (var item in Elements)
            {
                result.Union(item.SimpleRegion);
            }
            return result;
        }

        public Rectangle GetBounds(LogicElements.LogicSchemeElement element)
        {
            return GetBounds(new[] { element });
        }

        public Rectangle GetBounds(IEnumerable<LogicElements.LogicSchemeElement> _elements)
        {
            // Hidden lines are excluded. The union starts from the first element's bounds, so the
            // origin is not pulled in, and every result gets 30 added to its width and height.
            // Example: one element at (10,20) of size 100x50 gives (10,20,130,80); no elements
            // gives (0,0,30,30).
            Rectangle result = new Rectangle();
            var elements = _elements.Where(elem => !((elem is LogicElements.ComplexLine) && !(elem as LogicElements.ComplexLine).Visible)).ToList();
            if (elements.Any()) result = elements[0].Bounds;
            foreach (var item in elements)
                result = Rectangle.Union(result, item.Bounds);
            return new Rectangle(result.Left, result.Top, result.Width + 30, result.Height + 30);
        }

        /// <summary>
        /// Получить прямоугольник полной схемы
        /// </summary>
        /// <returns></returns>
        public Rectangle GetBoundsUsedByElements()
        {
            return GetBounds(Elements);
        }

        /// <summary>
        /// Получить размер схемы без учета ПРОГРАММы
        /// </summary>
        /// <returns></returns>
        public Rectangle GetBoundsUsedByElementsWithoutFlexElements() 
        {
            // Covers hard-logic elements only.
            return GetBounds(Elements.Where(elem => !elem.IsFlex).ToList());
        }

        /// <summary>
        /// Получить размер схемы c учетом ПРОГРАММЫ
        /// </summary>
        /// <returns></returns>
        public Rectangle GetBoundsUsedByElementsWithFlexElements()
        {
            // Covers flex elements, excluding FlexLogicContainer so the container's own frame does
            // not enlarge the result.
            return GetBounds(Elements.Where(elem => elem.IsFlex && !(elem is LogicElements.FlexLogicContainer)).ToList());
        }

        /// <summary>
        /// Обновление настроек коннектора
        /// </summary>
        /// <param name="connector">Коннектор на обновление</param>
        /// <param name="currentImos">Текущий ИМОС</param>
        public void SetConnectorLabel(LogicElements.BlockConnector connector, CzgImos2 currentImos )
        {
            // Takes its address from the current IMOS and keeps the connector's own bit number,
            // name and number. It then relinks the connector by label and marks the scheme as
            // changed.
            connector.UpdateProperties(currentImos.FSAddress, connector.BitNumber, connector.InOutName,
                                       connector.InOutNumber, currentImos, true);
            LinkElementConnectorByLabel(connector);
            
            SchemeChanged = true;
        }

        /// <summary>
        /// Операции при запуске эмуляции
        /// </summary>
        public void StartEmulation()
        {
            // All top-level elements are switched into emulation.
            SetEmulation(true);
        }

        /// <summary>
        /// Операции при остановке эмуляции
        /// </summary>
        public void StopEmulation()
        {
            // All top-level elements are switched back out of emulation.
            SetEmulation(false);
        }

        /// <summary>
        /// Загрузка схемы
        /// </summary>
        /// <param name="xmlSchemeElement"></param>
        public void Load(XmlNode xmlSchemeElement)
        {
            // The scheme tag must contain a Primitives child for any elements to be loaded.
            LoadElements(xmlSchemeElement);
        }

        /// <summary>
        /// Загрузка элементов схемы
        /// </summary>
        /// <param name="xmlSchemeElement">Тег схемы</param>
        private void LoadElements(XmlNode xmlSchemeElement)
        {
            // Without a Primitives child, the scheme ends up empty.
            if (xmlSchemeElement == null) throw new ArgumentNullException("xmlSchemeElement");
            var allSchemeElements = new List<LogicElements.LogicSchemeElement>();
            var schemeComplexLines = new Dictionary<int, LogicElements.ComplexLine>();

            var xmlPrimitives = xmlSchemeElement[XmlTagPrimitives];
            
            if (xmlPrimitives != null)
            {
                //Загрузка
                var tempElements = xmlPrimitives.ChildNodes.Cast<XmlNode>()
                                                .Select(
                                                    xmlPrimitive =>
                                                    (LogicElements.LogicSchemeElement) Commons.LoadElement(xmlPrimitive, XmlAttributeElementType))
                                                .ToList();
                                
                // When both kinds are present, the first LcdESwitchKeyLogicElement is moved
                // directly before the first ESwitchKeyLogicElement. Example: [E, X, L] becomes [E,
                // X] after the removal, then L is inserted at E's index 0, giving [L, E, X].
                if (tempElements.Any(x => x is LogicElements.LcdESwitchKeyLogicElement) && tempElements.Any(x => x is LogicElements.ESwitchKeyLogicElement)) {
                  var symbol = tempElements.FirstOrDefault(x => x is LogicElements.LcdESwitchKeyLogicElement);
                  tempElements.Remove(symbol);
                  tempElements.Insert(tempElements.IndexOf(tempElements.FirstOrDefault(x => x is LogicElements.ESwitchKeyLogicElement)), symbol);
                }

                NotLoadedElementCount = tempElements.Count(x => x == null);
                allSchemeElements.AddRange(tempElements.Where(x => x != null));
            }

            // Non-line elements go into Elements, and calculation blocks go into their own list.
            // Lines are expanded by FillLineSections into schemeComplexLines keyed by ID, and
            // those values are then added to Elements.
            Elements.Clear();
            Elements.AddRange(allSchemeElements.Where(item => !(item is LogicElements.ComplexLine) && !(item is LogicElements.CalculationBlockContainer)));
            CalculationBlocks = allSchemeElements.OfType<LogicElements.CalculationBlockContainer>().ToList();
            foreach (var line in allSchemeElements.OfType<LogicElements.ComplexLine>())
            {
                line.FillLineSections(schemeComplexLines);
            }

            Elements.AddRange(schemeComplexLines.Values);

            // Only connectors that stored a direct or invisible line ID take part in relinking.
            var connectors = Elements.OfType<LogicElements.LogicalElement>().SelectMany(Commons.GetConnectors).Where(item => item.ConnectedLineID != -1 || item.InVisibleLineIDs.Any());
            foreach (var connector in connectors)
            {
                //Сначала соединяем прямое соединение, если линии все еще видимые
                if (connector.InVisibleLineIDs.Contains(connector.ConnectedLineID))
                {
                    // When the direct ID also appears in the invisible list, the conflict is
                    // resolved. A missing line drops both references. A visible line keeps the
                    // direct link only. A hidden line keeps only the invisible link.
                    LogicElements.ComplexLine tempLine;
                    
                    if (!schemeComplexLines.TryGetValue(connector.ConnectedLineID, out tempLine))
                    {
                        connector.InVisibleLineIDs.Remove(connector.ConnectedLineID);
                        connector.ConnectedLineID = -1;
                    }
                    else
                    {
                      if (tempLine.Visible)
                        connector.InVisibleLineIDs.Remove(connector.ConnectedLineID);
                      else
                        connector.ConnectedLineID = -1;
                    }
                  
                }

                // Existing invisible lines are linked. The missing IDs are first gathered into a
                // separate list, so nothing is removed from InVisibleLineIDs while it is being
                // enumerated.
                if (connector.InVisibleLineIDs.Any())
                {
                    foreach (var line in
                        connector.InVisibleLineIDs.Where(id => schemeComplexLines.ContainsKey(id)).Select(id => schemeComplexLines[id]))
                    {
                        line.LinkToConnector(connector);
                    }

                    var curList = connector.InVisibleLineIDs.Where(id => !schemeComplexLines.ContainsKey(id)).ToList();
                    foreach (var cur in curList)
                    {
                        connector.InVisibleLineIDs.Remove(cur);
                    }
                }

                // A direct ID whose line was not loaded is reset to -1.
                if (connector.ConnectedLineID != -1)
                {
                    LogicElements.ComplexLine tempLine;
                    if (schemeComplexLines.TryGetValue(connector.ConnectedLineID, out tempLine))
                    {
                        tempLine.LinkToConnector(connector);
                    }
                    else
                    {
                        connector.ConnectedLineID = -1;
                    }
                }
            }
            
            // Label integrity is checked only after every line has been attached.
            Elements.Each(x => x.SettingVisible = true);
            RestoreLabelsIntegrity();
        }

        /// <summary>
        /// Rebuilds the label chains: inputs no longer matching the label of the output they hang on are relinked by their own label.
        /// </summary>
        public void FindChains() => RestoreLabelsIntegrity();

        /// <summary>
        /// For each output, each invisible line whose input connector now carries a different label
        /// (ordinal comparison) has that input's connected line cleaned up. An input that still has
        /// a label is relinked by it. Example: output "A" linked to an input now labelled "B" is
        /// unlinked, and the input is linked to an output labelled "B" if one is found. ToArray
        /// snapshots the pairs before cleanup changes the lines.
        /// </summary>
        private void RestoreLabelsIntegrity()
        {
            //Линии которые были разорваны из за отсутствия соответствующих входов - проверяем на целостностть меток
            var connectors = Elements.OfType<LogicElements.LogicalElement>().SelectMany(Commons.GetConnectors).Where(item => item.ConnectorType == LogicElements.ConnectorType.Out);
            foreach (var broken in connectors.SelectMany(connector => connector.InvisibleLines, (connector, invLine) => new { connector, invisibleLine = invLine })
                                             .Select(a => new { connector = a.connector, inConnector = a.invisibleLine.InConnector }).Where(a => a.inConnector != null && String.CompareOrdinal(a.inConnector.Label, a.connector.Label) != 0)
                                             .Select(a => a.inConnector).ToArray())
            {
                broken.ConnectedLine.Cleanup();
                if (!String.IsNullOrEmpty(broken.Label))
                    LinkElementConnectorByLabel(broken as LogicElements.BlockConnector);
            }
        }

        /// <summary>
        /// Загрузка логических элементов из другой схемы
        /// </summary>
        /// <param name="logicScheme"></param>
        internal void LoadScheme(LogicScheme logicScheme)
        {
            // The current elements are replaced by linked copies of the other scheme's elements,
            // keeping their line IDs.
            Elements.Clear();
            Elements.AddRange(GetLinkedElementsCopy(logicScheme.Elements, GenerateComplexLineID));
        }


        /// <summary>
        /// Создание мемнто
        /// </summary>
        /// <returns>Мементо схемы</returns>
        public virtual ILogicSchemeMemento GetMemento()
        {
            // The copies are detached from any canvas before being stored in the memento.
            var result = new LogicSchemeMemento();
            var copy = GetLinkedElementsCopy();
            copy.Each(x => x.SetCanvas(null));
            result.AddRange(copy);
            
            return result;
        }

        public virtual void RestoreFromMemento(ILogicSchemeMemento memento)
        {
            // The memento is copied again, so its own elements never enter the scheme and it can
            // be restored more than once.
            Elements.Clear();
            Elements.AddRange(GetLinkedElementsCopy((LogicSchemeMemento)memento, GenerateComplexLineID));
        }

        /// <summary>
        /// Генерация ID линии связи 
        /// </summary>
        /// <returns></returns>
        public int GenerateComplexLineID()
        {
            // Draws random values in [0, Int32.MaxValue). A value is rejected if a current line
            // already uses it or if this instance has issued it before, and drawing repeats until
            // a value is accepted. Issued IDs are never reused, even after their lines are
            // deleted, and -1 is never produced.
            var ids = Elements.OfType<LogicElements.ComplexLine>().Select(line => line.ConnectionLineID).ToArray();
            while (true)
            {
                var result = _intGenerator.Next(Int32.MaxValue);
                if (!ids.Contains(result) && !_generateLineIdList.Contains(result))
                {
                    _generateLineIdList.Add(result);
                    return result;
                }
            }
        }

        /// <summary>
        /// One generator per scheme instance, used only by GenerateComplexLineID.
        /// </summary>
        private readonly Random _intGenerator = new Random();
        /// <summary>
        /// Every ID issued by this instance, kept so that it is never handed out again.
        /// </summary>
        private List<int> _generateLineIdList = new List<int>();

        /// <summary>
        /// Сохранение схемы в теге
        /// </summary>
        /// <param name="logicPart">ЧАСТЬ схемы</param>
        /// <returns>Тег схемы</returns>
        public XElement GetSchemeAsXmlElement(LogicPart logicPart)
        {
            //Создается схемный тег
            XElement schemeElement = GetSchemeElement();

            //Добавляем тег настроек схемы
            XElement primitivesElement = new XElement(XmlTagElementSettings);
            // The settings tag is added before the primitives tag, so it comes first in the
            // output.
            schemeElement.Add(primitivesElement);

            //Добавляем примитивы
            XElement tempElement = new XElement(XmlTagPrimitives);
            schemeElement.Add(tempElement);

            //Сохраняем настройки схемы 
            primitivesElement.SetAttributeValue("Type", "None");
            // The settings written here are fixed values that do not depend on the scheme's
            // contents.
            primitivesElement.SetAttributeValue("BackColor", "-16777216");

            primitivesElement.Add(new XElement("Pen", new XAttribute("Color", "-16777216"), new XAttribute("Width", "1")));
            primitivesElement.Add(new XElement("Font", new XAttribute("Family", "Times New Roman"), new XAttribute("Size", "12")));
            primitivesElement.Add(new XElement("Location", new XAttribute("X", LogicPersistingHelper.Convert.ToString(0)), new XAttribute("Y", LogicPersistingHelper.Convert.ToString(0))));
            primitivesElement.Add(new XElement("Size", new XAttribute("Width", LogicPersistingHelper.Convert.ToString(-1)), new XAttribute("Height", LogicPersistingHelper.Convert.ToString(-1))));
            primitivesElement.Add(new XElement("Scale", new XAttribute("X", LogicPersistingHelper.Convert.ToString(1d)), new XAttribute("Y", LogicPersistingHelper.Convert.ToString(1d))));

            //Сохраняем каждый из элементов схемы
            bool isFlex = logicPart == LogicPart.FlexLogic;

            // With LogicPart.LogicScheme every element is saved; otherwise only those whose IsFlex
            // matches the requested part. Non-line elements are written first, then root lines
            // only (ParentLine null).
            foreach (var element in Elements.Where(x => (x.IsFlex == isFlex || logicPart == LogicPart.LogicScheme) && !(x is LogicElements.ComplexLine)).Concat(Elements.OfType<LogicElements.ComplexLine>().Where(x => (x.IsFlex == isFlex || logicPart == LogicPart.LogicScheme) && x.ParentLine == null)))
                element.Save(tempElement);

            return schemeElement;
        }

        /// <summary>
        /// Получение тега схемы
        /// </summary>
        /// <returns>Тег схемы</returns>
        public virtual XElement GetSchemeElement()
        {
            // Returns a bare "Element" tag, which derived classes can replace.
            XElement scheme = new XElement("Element");
            return scheme;
        }

        /// <summary>
        /// Удаление неиспользованных линий
        /// </summary>
        public void DeleteUnusedLines()
        {
            // The ToArray snapshot is needed because each removal changes Elements. Every unused
            // line is cleaned up and removed together with its branches, and each direct user
            // element's subscheme then repeats the process recursively.
            var unusedLines = Elements.OfType<LogicElements.ComplexLine>().Where(item => item.IsUnused).ToArray();
            foreach (var unusedLine in unusedLines)
            {
                unusedLine.Cleanup();
                RemoveLineFromScheme(unusedLine);
            }
            foreach (var elem in Elements.OfType<LogicElements.UserLogicalElement>()) elem.Subscheme?.DeleteUnusedLines();
        }

        /// <summary>
        /// Удаление ComplexLine с разветвлениями
        /// </summary>
        /// <param name="complexLine">Удаляемая линия</param>
        public void RemoveLineFromScheme(LogicElements.ComplexLine complexLine)
        {
            // Branches are removed depth first, before the line itself.
            foreach (var line in complexLine.Branches)
                RemoveLineFromScheme(line);

            RemoveElementFromSchemeAnywhere(complexLine);
        }

        private void RemoveElementFromSchemeAnywhere(LogicElements.LogicSchemeElement element)
        {
            // Looks in the top-level list, then in the direct subscheme of each user element. An
            // element found nowhere is silently ignored.
            if (Elements.Contains(element))
                Elements.Remove(element);
            else
            {
                var userElement = Elements.FirstOrDefault(elem => ((elem as LogicElements.UserLogicalElement) != null)
                    && ((elem as LogicElements.UserLogicalElement).Subscheme.Elements.Contains(element)));
                if (userElement != null)
                    (userElement as LogicElements.UserLogicalElement).Subscheme.Elements.Remove(element);
            }
        }

        /// <summary>
        /// Удаление элемента из схемы
        /// </summary>
        /// <param name="element"></param>
        private void RemoveElementFromScheme(LogicElements.LogicSchemeElement element)
        {
            // Lines take the branch-aware removal path; every other element is removed wherever it
            // is found.
            LogicElements.ComplexLine complexLine = element as LogicElements.ComplexLine;
            if (complexLine != null) 
                RemoveLineFromScheme(complexLine);
            else
                RemoveElementFromSchemeAnywhere(element);
        }

        /// <summary>
        /// Задать эмуляционное состояние элементам
        /// </summary>
        /// <param name="emulation">Включено ли эмуляционное состояние</param>
        private void SetEmulation(bool emulation)
        {
            // The flag is set first, then each top-level element is switched.
            InEmulation = emulation;
            foreach (LogicElements.LogicSchemeElement element in Elements)
                element.SetEmulation(emulation);
        }


    }
}
