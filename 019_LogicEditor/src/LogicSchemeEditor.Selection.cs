/*
 * Keeps the logic scheme editor in step with changes to its parent element, element mode and
 * simulation state, and manages which scheme elements are selected. Selection state is held in
 * _selectedElements and _currentElement. The highlights left by a search live in _foundElements
 * and _foundConnectors, and they are cleared before a normal selection change but kept in search
 * mode. Static recursive queries walk elements and their subschemes to find connectors by their
 * Connected and NotUsedInCompile flags. ShowConnChoosePanel turns such a connector list into rows
 * of a grid where the user can tick connectors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Linq;
using Syrotec.AltFXtension;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.Common;
using Melrevio.Licensing;
using Melrevio.UUtils;
using LogicEditor.Classes;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;
using WeifenLuo.WinFormsUI.Docking;
using Logger = NLog.Logger;
using LogLevel = NLog.LogLevel;

namespace LogicEditor
{
    public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
    {
        /// <summary>
        /// Shows the parent element's subscheme and links each InOutElement to the parent connector
        /// whose InOutNumber it holds, inputs to InConn elements and outputs to OutConn elements. A
        /// connector with no matching element is skipped. The interface is refreshed only after all
        /// links are made.
        /// </summary>
        private void OnSchemeParentElementChanged()
        {
            LogicScheme = _schemeParentElement.Subscheme;

            var logicalElem = _schemeParentElement;
            var elements = Elements.OfType<InOutElement>().ToArray();
            foreach (var connector in logicalElem.Inputs)
            {
                BlockConnector conn = connector;

                // FirstOrDefault links only the first matching InConn element, so a later element
                // holding the same number keeps its old twin.
                var item = elements.FirstOrDefault(
                    x => x.CommonElementType == CommonElementType.InConn && x.Contain(conn.InOutNumber));
                if (item != null)
                    item.AssignParentTwinConnector(conn);
            }
            foreach (var conn in logicalElem.Outputs)
            {
                BlockConnector connector = conn;

                var item = elements.FirstOrDefault(
                    x => x.CommonElementType == CommonElementType.OutConn && x.Contain(connector.InOutNumber));
                if (item != null)
                    item.AssignParentTwinConnector(connector);
            }

            #region Замена интерфейса
            SetSchemeProperties(SchemeProperties.All);
            #endregion
        }
        /// <summary>
        /// Builds a single template element for the chosen mode, and it replaces all current
        /// elements. Modes with no case leave element null, so the scheme is not changed, though
        /// the enabled operations are still refreshed.
        /// </summary>
        private void OnSchemeModeChanged()
        {
            LogicSchemeElement element = null;
            switch (_schemeMode)
            {
                case SchemeMode.ProtectElement:
                    // The fixed 50x100 size matches the other sized cases; the elements created
                    // with no size arguments keep their own default.
                    element = new ProtectElement(new Point(0, 0), new Size(50, 100));
                    break;
                case SchemeMode.ROElement:
                    element = new ROElement(new Point(0, 0), new Size(50, 100));
                    break;
                case SchemeMode.ReceptionChainElement:
                    element = new ReceptionChain(new Point(0, 0), new Size(50, 100), true);
                    break;
                case SchemeMode.MatrixInputsElement:
                    element = new MatrixInputs(new Point(0, 0), new Size(50, 100));
                    break;
                case SchemeMode.CommonElement:
                    element = new CommonElement();
                    break;
                case SchemeMode.DTCommonElement:
                    element = new DTElement();
                    break;
                case SchemeMode.RSTrigger:
                    element = new RSTriggerElement();
                    break;
                case SchemeMode.CounterCommonElement:
                    element = new CounterElement();
                    break;
                case SchemeMode.OneVibrElement:
                    element = new OneVibrElement { Size = new Size(50, 100) };
                    break;
            }

            if (element != null)
            {
                element.ContextMenu = contextMenuStripBasePrimitive;
                // Clearing before adding makes the new element the only item in Elements.
                Elements.Clear();
                Elements.Add(element);

                #region Заменяем интерфейс
                SetSchemeProperties(SchemeProperties.All);
                #endregion
            }
            UpdateOperationsEnabled();
        }

        /// <summary>
        /// The menu item and the toolbar button share one checked flag and one image, so both
        /// always show the same simulation state.
        /// </summary>
        private void OnLogicSchemeEditorStateChanged()
        {
            if (_schemeEditorState == LogicSchemeEditorState.Simulation)
            {
                toolStripMenuItemEmulationMode.Checked = true;
                toolStripButtonEmulateScheme.Checked = toolStripMenuItemEmulationMode.Checked;
                toolStripMenuItemEmulationMode.Image = (Image)Resources.ImgStopSimulation;
                toolStripButtonEmulateScheme.Image = toolStripMenuItemEmulationMode.Image;
            }
            else
            {
                toolStripMenuItemEmulationMode.Checked = false;
                toolStripButtonEmulateScheme.Checked = toolStripMenuItemEmulationMode.Checked;
                toolStripMenuItemEmulationMode.Image = (Image)Resources.ImgSimulate;
                toolStripButtonEmulateScheme.Image = toolStripMenuItemEmulationMode.Image;
            }
            // Passes the state on to each open subscheme editor, so starting or stopping
            // simulation here also changes every nested editor.
            foreach (var logicSchemeEditor in _elementSubschemeEditors.Values)
            {
                logicSchemeEditor.SchemeEditorState = SchemeEditorState;
            }
        }

        #region LogicTimeChanger events
        /// <summary>
        /// Senders that are not a LogicTimeChanger are ignored. The chosen speed is written to
        /// every BoxBorderLogicalElement that GetAllElementsOfType returns.
        /// </summary>
        private void LogicTimeChangerOnChangeSpeedHandler(object sender, EventArgs eventArgs)
        {
            var logicTimeChanger = sender as LogicTimeChanger;
            if (logicTimeChanger == null) return;

            var speed = logicTimeChanger.Value;
            GetAllElementsOfType<BoxBorderLogicalElement>().Each(x => x.TimeScaleEmulation = speed);
        }
        /// <summary>
        /// Closing the time control form ends the simulation.
        /// </summary>
        private void LogicTimeCloseFormHandler(object sender, EventArgs eventArgs)
        {
            StopLogicSimulation();
        }
        #endregion

        #region Работа с выделенными элементами
        //добавляет элемент входа/ выхода в контейнер
        private void AddSubSchemeInputOutput(LogicalElementSubscheme subscheme, Point location, Size size, ConnectorType connType, int number, string label, BlockConnector parentCon)
        {
            // The new element is bound to the parent block's connector, so the in/out inside the
            // subscheme and the outer block connector are twins. It also takes the editor's
            // colours and the shared context menu.
            var inOut = new InOutElement(location, size, connType, number, label) { Connector = { ParentTwinConnector = parentCon }, ContextMenu = contextMenuStripBasePrimitive, Color = _schemeElementColor, BackColor = _schemeBackColor };
            subscheme.Elements.Add(inOut);
        }
        //изменяет свойство InOutNumber для элемента входа/ выхода
        private void ChangeUpInOutNumbers(int no, int dx)
        {
            // Shifts the numbers of the other in/out elements that have the same type as
            // CurrentElement, so the range between no and no - dx stays unique. CurrentElement
            // must be an InOutElement, or the cast throws. For example, no = 2 and dx = -3 raises
            // numbers 2, 3 and 4 to 3, 4 and 5. No = 4 and dx = 3 lowers numbers 2, 3 and 4 to 1,
            // 2 and 3.
            if (dx < 0)
                foreach (
                    var inOutElement in
                        Elements.OfType<InOutElement>()
                                .Where(
                                    inOutElement =>
                                    inOutElement != CurrentElement && inOutElement.Connector != null &&
                                    inOutElement.Connector.InOutNumber >= no && inOutElement.Connector.InOutNumber < no - dx &&
                                    inOutElement.CommonElementType == ((InOutElement)CurrentElement).CommonElementType))
                    if (((InOutElement)CurrentElement).CommonElementType == CommonElementType.OutConn)
                        inOutElement.Connector.UpdateProperties(inOutElement.Connector.Label, inOutElement.Connector.BitNumber, inOutElement.Connector.InOutName, ++inOutElement.Connector.InOutNumber);
                    else
                        ++inOutElement.Connector.InOutNumber;
            else foreach (
                    var inOutElement in
                        Elements.OfType<InOutElement>()
                                .Where(
                                    inOutElement =>
                                    inOutElement != CurrentElement && inOutElement.Connector != null &&
                                    inOutElement.Connector.InOutNumber <= no && inOutElement.Connector.InOutNumber > no - dx &&
                                    inOutElement.CommonElementType == ((InOutElement)CurrentElement).CommonElementType))
                    if (((InOutElement)CurrentElement).CommonElementType == CommonElementType.OutConn)
                        inOutElement.Connector.UpdateProperties(inOutElement.Connector.Label, inOutElement.Connector.BitNumber, inOutElement.Connector.InOutName, --inOutElement.Connector.InOutNumber);
                    else
                        --inOutElement.Connector.InOutNumber;

            // After renumbering, a UserLogicalElement parent has its twins linked again by index,
            // using each InOutNumber as the position in Inputs or Outputs. Each number must be a
            // valid index there.
            UserLogicalElement userElem;

            if ((userElem = _schemeParentElement as UserLogicalElement) != null)
            {
                var inElems = Elements.OfType<InOutElement>().Where(x => x.IsIn).ToList();
                var outElems = Elements.OfType<InOutElement>().Where(x => x.IsOut).ToList();
                inElems.Each(x => x.AssignParentTwinConnector(userElem.Inputs[x.Connector.InOutNumber]));
                outElems.Each(x => x.AssignParentTwinConnector(userElem.Outputs[x.Connector.InOutNumber]));
            }
        }

        #region выбор элементов схемы

        /// <summary>
        /// Добавляет элемент в список выделенных, при необходимости предварительно снимая выделение с остальных элементов.
        /// </summary>
        public void SelectElement(LogicSchemeElement element, bool clearSelection = true, bool searchMode = false)
        {
            // Element types in _notSelectingElements can never be selected, and the call returns
            // before any search highlight or selection is cleared.
            if (element.IsAnyOfType(_notSelectingElements)) return;
            if (!searchMode)
            {
                UnselectFoundElements();

                UnselectFoundConnectors();
            }
            // In search mode, ClearElementsSelection keeps the found highlights. The next line
            // then empties the selection even when clearSelection is false.
            if (clearSelection) ClearElementsSelection(searchMode);
            if (searchMode) _selectedElements.Clear();

            if (element != null)
            {
                element.LgcSchemeEditor = this;
                // The Contains check stops the same element from being added twice. The element
                // also gets a reference back to this editor.
                if (!_selectedElements.Contains(element)) _selectedElements.Add(element);
            }
            // A null element clears the current element only when nothing is selected; otherwise
            // the current element is kept.
            if ((element != null) || !_selectedElements.Any())
                _currentElement = element;
        }
        //удаляет итем из списка выделенных
        private void DeselectElement(LogicSchemeElement element)
        {
            // Any deselection first removes the search highlights, as a normal selection change
            // does.
            UnselectFoundElements();
            UnselectFoundConnectors();

            if (_selectedElements.Contains(element))
            {
                _selectedElements.Remove(element);
                // When the current element is removed, the first element still selected takes its
                // place, or null if none is left.
                if (CurrentElement == element)
                    _currentElement = _selectedElements.Cast<LogicSchemeElement>().FirstOrDefault();
            }
        }
        private void UnselectFoundElements()
        {
            if (_foundElements != null)
            {
                // Puts back the colour saved in PrevColor before the search changed it. Setting
                // the list to null marks that no highlight is left.
                _foundElements.ForEach(el => el.Color = el.PrevColor);
                _foundElements = null;
            }
        }
        private void UnselectFoundConnectors()
        {
            if (_foundConnectors != null && _foundConnectors.Any())
            {
                // The search colours the parent of searchCurrentConnector, so that parent gets its
                // PrevColor back as well.
                if (searchCurrentConnector.Parent != null)
                    searchCurrentConnector.Parent.Color = searchCurrentConnector.Parent.PrevColor;
                _foundConnectors.ForEach(el => el.IsSelected = false);
                _foundConnectors = null;
            }
        }

        /// <summary>
        /// Removes the selection and the current element. Search highlights are kept only when
        /// searchMode is true.
        /// </summary>
        private void ClearElementsSelection(bool searchMode = false)
        {
            if (!searchMode)
            {
                UnselectFoundElements();
                UnselectFoundConnectors();
            }
            _selectedElements.Clear();
            _currentElement = null;
        }
        private bool ElementSelected(LogicSchemeElement element)
        {
            return _selectedElements.Contains(element);
        }
        //сождает список выделенных итемов
        private void SelectElementRange(IEnumerable<LogicSchemeElement> elements, bool clearSelection = true)
        {
            // The clear runs before the null check, so a null range with clearSelection set still
            // leaves the selection empty.
            if (clearSelection)
                ClearElementsSelection();
            if (elements == null)
                return;

            foreach (var el in elements)
            {
                // No Contains check is made here, unlike in SelectElement, so an element passed
                // twice or already selected is added again.
                _selectedElements.Add(el);
                el.LgcSchemeEditor = this;
            }
            // The current element becomes the first element in the selected list. When the old
            // selection is kept, that may be an element from before this call.
            _currentElement = _selectedElements.OfType<LogicSchemeElement>().FirstOrDefault();
        }

        #endregion

        //сожздает список не используемых при компиляции коннекторов
        private static IEnumerable<PrimConnector> GetConnectedNotUsedInCompileConnectors(
            IEnumerable<LogicalElement> elements)
        {
            // Collects connectors that are marked as not used in compile but are still connected,
            // at every level of nested subschemes. Union removes duplicates between a level and
            // its subscheme results.
            if (elements == null) throw new ArgumentNullException("elements");
            return elements
                .SelectMany(item => item.Primitives.OfType<PrimConnector>()
                .Where(conn => conn.NotUsedInCompile && conn.Connected)
                .Union(item.Subscheme != null
                ? GetConnectedNotUsedInCompileConnectors(item.Subscheme.Elements.OfType<LogicalElement>())
                : Enumerable.Empty<PrimConnector>()));
        }
        private static IEnumerable<PrimConnector> GetNotConnectedUsedInCompileConnectors(
            IEnumerable<LogicalElement> elements)
        {
            // Only the first SlowLogicInputsElement at each level is left out, since each
            // recursive call repeats this step for its own subscheme. If there is none, the
            // excluded list holds just null.
            var slowLogicInElement = elements.FirstOrDefault(e => e is SlowLogicInputsElement);

            var excluded = new List<LogicalElement> { slowLogicInElement };

            var elementsWithoutExcluded = elements.Except(excluded);

            return elementsWithoutExcluded
            .SelectMany(item => item.Primitives.OfType<PrimConnector>()
            .Where(conn => !conn.Connected && !conn.NotUsedInCompile)
            .Union(item.Subscheme != null
                ? GetNotConnectedUsedInCompileConnectors(item.Subscheme.Elements.OfType<LogicalElement>())
                : Enumerable.Empty<PrimConnector>()));

        }

        private static IEnumerable<PrimConnector> GetNotConnectedConnectors(
            IEnumerable<LogicalElement> elements)
        {
            // Returns every unconnected connector, whatever its NotUsedInCompile flag, at all
            // nested levels.
            return elements
                .SelectMany(item => item.Primitives.OfType<PrimConnector>().Where(conn => !conn.Connected)
                .Union(item.Subscheme != null
                ? GetNotConnectedConnectors(item.Subscheme.Elements.OfType<LogicalElement>())
                : Enumerable.Empty<PrimConnector>()));
        }
        private static IEnumerable<PrimConnector> GetNotConnectedUsedInCompileConnectors(LogicScheme logicScheme)
        {
            return GetNotConnectedUsedInCompileConnectors(logicScheme.Elements.OfType<LogicalElement>());
        }
        private static IEnumerable<PrimConnector> GetNotConnectedConnectors(LogicScheme logicScheme)
        {
            return GetNotConnectedConnectors(logicScheme.Elements.OfType<LogicalElement>());
        }
        //проверяет список на наличие не подключенных коннекторов
        private static bool HasNotConnectedConnectors(IEnumerable<LogicalElement> elements)
        {
            if (elements == null) throw new ArgumentNullException("elements");
            // Any stops at the first match, so the deferred recursive query does not need to walk
            // the whole tree. Unconnected connectors marked NotUsedInCompile are not counted.
            return GetNotConnectedUsedInCompileConnectors(elements).Any();
        }
        private static bool HasNotConnectedConnectors(LogicScheme logicScheme)
        {
            return HasNotConnectedConnectors(logicScheme.Elements.OfType<LogicalElement>());
        }
        private static bool HasNotConnectedMatrixConnectors(LogicScheme logicScheme)
        {
            // Checks only the top-level ReceptionChain elements of type Chain or ChainMatrix. It
            // reports true when any of their connected outputs has a negative BitNumber, which
            // means no bit is assigned.
            return logicScheme.Elements.OfType<ReceptionChain>()
               .Where(
                   rc =>
                   rc.ReceptionChainElement == ReceptionChainElementType.Chain ||
                   rc.ReceptionChainElement == ReceptionChainElementType.ChainMatrix).Any(
                       matrix => (matrix.Outputs.FirstOrDefault(output => output.Connected && output.BitNumber < 0) != null));
        }

        //проверяет есть ли у связанных коннекторов адрес которых совпадает но тип не совпадает
        private bool HasConnectedWithSameAdressAndOtherType(PrimConnector connector, string label)
        {
            // A missing label on both sides, or a connector with no parent, counts as a conflict.
            if (label.IsEmpty() && connector.Label.IsEmpty()) return true;
            if (connector.Parent == null) return true;


            // An empty label argument falls back to the connector's own label.
            if (label.IsEmpty())
                label = connector.Label;

            var slLogicElement = connector.Parent as SlowLogicOutputsElement;
            if (slLogicElement != null)
                return HasSlOutputsConnectedWithSameAdress(slLogicElement, label);

            switch (connector.ConnectorType)
            {
                case ConnectorType.In:
                    // Inputs conflict only if another input has the same label and a different
                    // signal type.
                    return
                        connector.Parent.Inputs.Any(
                            input =>
                            input.SignalType != connector.SignalType && (input).Label == label && input != connector);
                case ConnectorType.Out:
                    // Outputs conflict when any other output has the same label; the signal type
                    // does not matter.
                    return
                        connector.Parent.Outputs.Any(
                            output => (output).Label == label && output != connector);
            }
            // Connector types other than In and Out never conflict.
            return false;
        }

        /// <summary>
        /// True when any input of the element already has this label.
        /// </summary>
        private bool HasSlOutputsConnectedWithSameAdress(SlowLogicOutputsElement slLogicElement, string label) =>
            slLogicElement.Inputs.Any(input => input.Label == label);

        //возвращает ноду из дерева элементов, соответствующую переданной (поиск по всему дереву)
        private TreeNode GetNode(TreeNode treeNode) => GetNode(treeNode, null);

        //возвращает ноду из дерева элементов, соответствующую переданной
        private TreeNode GetNode(TreeNode treeNode, TreeNode rootNode)
        {
            // Depth-first search that compares Tag values. A node matches before its children are
            // searched, and the first hit found is returned. Every node visited must have a
            // non-null Tag, because Equals is called on it.
            TreeNode retNode = null;

            if (rootNode == null)
            {
                // A null rootNode starts the search at the top-level nodes of LibraryTreeView.
                foreach (TreeNode newTreeNode in LibraryTreeView.Nodes)
                {
                    if (newTreeNode.Tag.Equals(treeNode.Tag))
                        return newTreeNode;

                    retNode = GetNode(treeNode, newTreeNode);
                    // A match found inside a child subtree stops the loop, so later siblings are
                    // not searched.
                    if (retNode != null)
                        break;
                }
            }
            else
            {
                foreach (TreeNode newTreeNode in rootNode.Nodes)
                {
                    if (newTreeNode.Tag.Equals(treeNode.Tag))
                        return newTreeNode;

                    retNode = GetNode(treeNode, newTreeNode);
                    if (retNode != null)
                        break;
                }
            }

            return retNode;
        }

        protected void ShowConnChoosePanel(IEnumerable<PrimConnector> connectors)
        {
            // The tick handler is detached while the rows are filled and reattached after, so
            // only the user's ticks reach it (Mono raises CellValueChanged for a row being
            // added, before its Tag holds the connector).
            dataGridViewNotUseConnectors.CellValueChanged -= dataGridViewNotUseConnectors_CellValueChanged;
            dataGridViewNotUseConnectors.Rows.Clear();
            // Only BlockConnector items get a row. The text is the parent name, then the connector
            // type, number and label. For example, parent AND1, type In, number 0 and label X give
            // "AND1 In0 (X)".
            foreach (var conn in connectors.OfType<BlockConnector>())
            {
                string strInOutNumber = string.Empty;
                if (conn.Parent != null) strInOutNumber = conn.Parent.Name + " ";
                strInOutNumber += conn.ConnectorType.ToString();
                // MatrixInputs numbers are shown one-based, so number 0 appears as 1. For other
                // parents the number is zero-based, and it is left out when negative.
                if (conn.Parent is MatrixInputs) strInOutNumber += (conn.InOutNumber + 1).ToString();
                else if (conn.InOutNumber >= 0) strInOutNumber += conn.InOutNumber.ToString();
                strInOutNumber += " ";
                if (conn.Label != string.Empty)
                    strInOutNumber += string.Format("({0})", conn.Label);
                // The first cell holds the current NotUsedInCompile flag as the tick state. The
                // row Tag keeps the connector so the tick handler can reach it.
                int rowIndex = dataGridViewNotUseConnectors.Rows.Add(conn.NotUsedInCompile, strInOutNumber);
                dataGridViewNotUseConnectors.Rows[rowIndex].Tag = conn;
            }
            dataGridViewNotUseConnectors.CellValueChanged += dataGridViewNotUseConnectors_CellValueChanged;
            // The panel is opened through its menu handler only when there are rows and the panel
            // is hidden. If a call gives no rows, the panel is left as it is.
            if (dataGridViewNotUseConnectors.RowCount > 0 && !panelNotConnectedConnectors.Visible)
                toolStripMenuItemPanelConnectors_Click(toolStripMenuItemPanelConnectors, EventArgs.Empty);
            // A minimized window is restored before activation, so the list can be seen.
            if (WindowState == FormWindowState.Minimized)
                WindowState = FormWindowState.Normal;
            Activate();
        }
        #endregion
    }
}
