/*
 * Handles the logic scheme editor's search, zoom, library and linking actions, such as stepping
 * through search results, zooming with Ctrl+Up and Ctrl+Down, and copying a selected model into
 * the user library. Search state is held in fields that the buttons share: the result lists
 * _foundElements and _foundConnectors, the current hit searchSelected and searchCurrentConnector,
 * and the last query in oldFindElementName and oldFullParity. executeScrollToFoundElement decides
 * between a new search through findElements and stepping through the results with
 * scrollToFoundElement. RestoreSubsystems and ConnectElementsByLabel rebuild the links between
 * elements, subschemes and their editors.
 */
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.Common;
using Melrevio.UUtils;
using Syrotec.AltFXtension;
using Melrevio.Licensing;
using LogicEditor.Classes;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Melrevio.CZGLib;
using WeifenLuo.WinFormsUI.Docking;

// ReSharper disable once CheckNamespace
namespace LogicEditor
{
    /// <summary>
    /// Editor of LogicElements
    /// </summary>
    public partial class LogicSchemeEditor : BaseForm, ILogicSchemeEditor
    {
        /// <summary>
        /// Добавить в библиютеку
        /// </summary>
        private void toolStripMenuItemAddToUserLibrary_Click(object sender, EventArgs e)
        {
            // The handler stops silently if the library control is missing, has no library, or has
            // no top-level group node whose text matches the user elements caption (compared
            // without regard to case).
            var lc = GetLogicLibraryControl();
            if (lc == null)
                return;

            var presenter = GetLogicLibraryControl()?.LogicLibrary;
            if (presenter == null)
                return;

            //Получаем узелок для библиотеки LogicLibraryGroupItem, у которого
            //Text равен LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode

            var logicLibraryNode = lc.LogicLibraryTreeView.Nodes.Cast<TreeNode>()
                .Where(x => x.Tag is LogicLibraryGroupItem)
                .FirstOrDefault(x =>
                    x.Text.Equals(Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode,
                        StringComparison.OrdinalIgnoreCase));
            if (logicLibraryNode == null)
                return;

            // Only a single selected UserLogicalElement is added; with any other selection the
            // handler does nothing.
            if (_selectedElements.Count == 1)
            {
                //Перед вставкой новой модели полностью удаляем линки(нетривиально потому, что 
                //когда удаляются связи(юзер удаляет models с схемы), то модель не полностью 
                //удаляется) 
                var elementToAdd = (LogicSchemeElement)_selectedElements[0].Copy();
                if (elementToAdd is UserLogicalElement)
                {
                    var elementToAddWithLinks = (UserLogicalElement)elementToAdd;

                    ((UserLogicalElement)elementToAdd).Inputs.ToList()
                        .Each(input => input.ClearConnections());
                    ((UserLogicalElement)elementToAdd).Outputs.ToList()
                        .Each(output => output.ClearConnections());
                    
                    // The copy's connections were cleared just above, so it starts without links;
                    // CopyLinksUserElement then takes the links from the element on the scheme and
                    // applies them to the copy, passed by ref.
                    LogicScheme.CopyLinksUserElement((UserLogicalElement)_selectedElements[0], ref elementToAddWithLinks);

                    // The copy is tagged with the editor's LogicType before it goes into the
                    // library node, and the tree is then rebuilt so the new entry shows.
                    LogicSchemeClipboard.AppendBelonging(elementToAdd, LogicType);
                    lc.AddElement(logicLibraryNode, elementToAdd);
                    lc.UpdateLogicLibraryTreeView();
                }
            }
        }

        /// <summary>
        /// Проставить блоки редакторам формул во вложенные в формулу АФис
        /// </summary>
        public void RestoreSubsystems()
        {
            // Links each subscheme editor to an element of this scheme that has the same Name and
            // Location and is a BoxBorderLogicalElement with a subscheme, and rebuilds the map
            // with that element instance as its key. Editors with no matching element are dropped
            // from the map. If two editors match one element, the later one replaces the earlier.
            var elementSubschemeEditors = new Dictionary<LogicSchemeObject, LogicSchemeEditor>();

            foreach (LogicSchemeEditor subsystem in _elementSubschemeEditors.Values)
            {
                var parentElement = Elements.FirstOrDefault(
                    element => element.Name == subsystem.SchemeParentElement.Name &&
                               element.Location == subsystem.SchemeParentElement.Location 
                               && element is BoxBorderLogicalElement && 
                               ((BoxBorderLogicalElement) element).Subscheme != null);
                if (parentElement != null)
                {
                    // A UserLogicalElement also gets its subscheme's SchemeEditor set back to this
                    // editor, so the link works in both directions.
                    if (parentElement is UserLogicalElement)
                        ((UserLogicalElement)parentElement).Subscheme.SchemeEditor = subsystem;
                    subsystem.SchemeParentElement = (LogicalElement)parentElement;
                    elementSubschemeEditors[parentElement] = subsystem;
                    subsystem.UpdateSchemeView();
                    // Recursion repeats the same matching one level down, inside the restored
                    // subsystem's own elements.
                    subsystem.RestoreSubsystems();
                }
            }
            _elementSubschemeEditors.Clear();
            _elementSubschemeEditors.AddItems(elementSubschemeEditors);
            CurrentElement = null;
        }

        /// <summary>
        /// Обработчик событий кнопок схемы
        /// </summary>
        private void LogicSchemeEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Ctrl combinations are handled. After any of them, even a key the switch
            // ignores, the scale combo box is brought in line with SchemeScaleFactor.
            if (!e.Control)
                return;
            switch (e.KeyCode)
            {
                case Keys.PageDown:
                    if (FlexContainer != null)
                    {
                        SelectElement(FlexContainer, true, false);
                        ScrollToElement(FlexContainer);
                    }
                    break;
                case Keys.PageUp:
                    // A scheme with no elements has nothing to scroll to.
                    var minY = Elements.Select(element => element.Bounds.Y).DefaultIfEmpty().Min();
                    var minElement = Elements.FirstOrDefault(element => element.Bounds.Y == minY);
                    if (minElement != null)
                        ScrollToElement(minElement);
                    break;
                case Keys.Up:
                    // Zoom in steps by 0.1 below 100% and by 0.5 from 100% upward, capped at 200%:
                    // 0.9 becomes 1.0, 1.0 becomes 1.5, 1.5 becomes 2.0, and 2.0 stays at 2.0.
                    SchemeScaleFactor = SchemeScaleFactor < 1f ? (float)Math.Min(1, SchemeScaleFactor + 0.1) : (float)Math.Min(2, SchemeScaleFactor + 0.5);
                    break;
                case Keys.Down:
                    // Zoom out is the reverse: 1.5 becomes 1.0, 1.0 becomes 0.9, and 0.1 stays at
                    // 0.1, the floor.
                    SchemeScaleFactor = SchemeScaleFactor <= 1f ? (float)Math.Max(0.1, SchemeScaleFactor - 0.1) : (float)Math.Max(0.5, SchemeScaleFactor - 0.5);
                    break;
            }
            // The handler is detached while SelectedIndex is set from code, so that the change
            // does not fire the scale-changed logic again, and it is attached again afterward.
            tlStrpCmbBxSchemeScale.SelectedIndexChanged -= new System.EventHandler(this.tlStrpCmbBxSchemeScale_SelectedIndexChanged);
            // The scale is rounded to one decimal and turned into the item text, e.g. 1.5 becomes
            // "150 %". If no item has that text, IndexOf returns -1 and the combo box selection is
            // cleared.
            var curValueInt = (int)(Math.Round(SchemeScaleFactor, 1) * 100);
            var indexNeeded = tlStrpCmbBxSchemeScale.Items.IndexOf($"{curValueInt} %");
            if(!(tlStrpCmbBxSchemeScale.SelectedIndex.Equals(indexNeeded)))
                tlStrpCmbBxSchemeScale.SelectedIndex = indexNeeded;
            tlStrpCmbBxSchemeScale.SelectedIndexChanged += new System.EventHandler(this.tlStrpCmbBxSchemeScale_SelectedIndexChanged);
        }

        public int GetFlexFTriggersCount()
        {
            return GetAllElementsOfType<FTrigger>().Count(elem => elem.IsFlex);
        }

        public int GetFlexRTriggersCount()
        {
            return GetAllElementsOfType<RTrigger>().Count(elem => elem.IsFlex);
        }

        public void ConnectMixComplexLines()
        {
            // Candidates are flex complex lines that are marked unused and already have at least
            // one directly linked connector. Each is linked to the first non-flex output connector
            // whose Label equals the label of the line's input connector, in the order
            // GetSchemeElementConnectors returns them.
            var complexLines = Elements.OfType<ComplexLine>()
                .Where(item => item.IsUnused && item.IsFlex && item.ImmediatelyLinkedConnectors.Count > 0)
                .ToArray();

            var connectors = GetSchemeElementConnectors().ToArray();
            foreach (var line in complexLines)
            {
                if (line.InConnector == null)
                    continue;
                var connector =
                    connectors.FirstOrDefault(
                        conn =>
                            !conn.IsFlex && conn.Label.Equals(line.InConnector.Label) &&
                            conn.ConnectorType == ConnectorType.Out);
                if (connector != null)
                    line.LinkToConnector(connector);
            }
        }

        private void tstBtnSearch_Click(object sender, EventArgs e)
        {
            // Runs a search through the text box's Return-key handler when there are no results
            // yet or the box holds real text rather than the placeholder.
            if ((_foundElements == null || _foundElements.Count == 0) || tstTBSearch.Text != Resources.Search)
            {
                toolStripTextBox1_KeyDown(tstTBSearch, new KeyEventArgs(Keys.Return));
            }
        }

        private void toolStripMenuItemSetProtection_Click(object sender, EventArgs e)
        {
            ExecuteCommand(() =>
            {
                // Only a UserLogicalElement changes protection; for any other current element the
                // command just redraws the scheme.
                if (CurrentElement is UserLogicalElement)
                    (CurrentElement as UserLogicalElement).Protected = true;
                UpdateSchemeView();
            });
        }

        private void toolStripMenuItemResetProtection_Click(object sender, EventArgs e)
        {
            ExecuteCommand(() =>
            {
                if (CurrentElement is UserLogicalElement)
                    (CurrentElement as UserLogicalElement).Protected = false;
                UpdateSchemeView();
            });
        }

        public Common.ConfiguratorMode _configuratorMode { get; set; }

        private void LogicSchemeEditor_DockStateChanged(object sender, EventArgs e)
        {
            // Hiding a main (non-subsystem) editor while it is in editable emulation calls the
            // emulation-mode menu handler, as if that item were clicked. Every dock change
            // recalculates the canvas size.
            if (Mode != SchemeMode.SubSystem && DockState == DockState.Hidden
                && InEmulationMode && SchemeEditorState != LogicSchemeEditorState.EmulationReadOnly)
                toolStripMenuItemEmulationMode_Click(toolStripMenuItemEmulationMode, EventArgs.Empty);

            UpdateSchemeCanvasSize();
        }

        /// <summary>
        /// Скролит и выделяет найденный элемент
        /// </summary>
        private void scrollToFoundElement(bool forward = true)
        {
            var searchMode = ((SearchModeItem)tSCboxSearchBy.ComboBox.SelectedItem).Mode;
            // Returns early when the current mode's result list is null or empty. The
            // not-connected-inputs mode has no check here, and its caller only comes here when
            // _foundConnectors has items.
            if ((_foundElements == null || !_foundElements.Any()) && (searchMode == SearchMode.SearchByElement) ||
                (_foundConnectors == null || !_foundConnectors.Any()) &&
                 (searchMode == SearchMode.SearchByLabel))
                return;
            switch (searchMode)
            {
                case SearchMode.SearchByElement:
                    {
                        var pos = _foundElements.IndexOf(searchSelected);
                        // The index wraps both ways. With 3 results, forward from index 2 goes to
                        // 0 and backward from 0 goes to 2. If the current hit is not in the list,
                        // IndexOf gives -1, so forward starts at 0 and backward at the last one.
                        pos = forward ? (++pos % _foundElements.Count) : pos <= 0 ? _foundElements.Count - 1 : pos - 1;
                        searchSelected = _foundElements[pos] as LogicSchemeElement;
                        SelectElement(searchSelected, false, true);
                        ScrollToElement(searchSelected);
                        UpdateSchemeView();
                    }
                    break;
                case SearchMode.SearchByLabel:
                case SearchMode.SearchByNotConnectedInputs:
                    {
                        // The previous connector is deselected before moving on, and its parent
                        // element's color goes back to PrevColor before the new parent is
                        // highlighted in black.
                        searchCurrentConnector.IsSelected = false;

                        var pos = _foundConnectors.IndexOf(searchCurrentConnector);
                        pos = forward ? (++pos % _foundConnectors.Count) : pos <= 0 ? _foundConnectors.Count - 1 : pos - 1;
                        searchCurrentConnector = _foundConnectors[pos];

                        if (searchSelected != null)
                            searchSelected.Color = searchSelected.PrevColor;

                        searchSelected = searchCurrentConnector.Parent;
                        if (searchSelected != null)
                        {
                            SelectElement(searchSelected, false, true);
                            searchSelected.Color = Color.Black;

                            if (_prevSearchCurrentConnector != null)
                                _prevSearchCurrentConnector.SelectByLabel = false;

                            // _prevSearchCurrentConnector records which connector has
                            // SelectByLabel set, so that the next step can clear that flag.
                            _prevSearchCurrentConnector = searchCurrentConnector;
                            searchCurrentConnector.SelectByLabel = true;

                        }

                        ScrollToElement(searchCurrentConnector);
                        UpdateSchemeView();
                    }
                    break;
            }
        }

        /// <summary>
        /// Показывает следующий найденный элемент
        /// </summary>
        private void tsBtnFindNext_Click(object sender, EventArgs e)
        {
            executeScrollToFoundElement(true, this.scrollToFoundElement);
        }

        /// <summary>
        /// Показывает предыдущий найденный элемент
        /// </summary>
        private void tsBtnFindPrev_Click(object sender, EventArgs e)
        {
            executeScrollToFoundElement(false, this.scrollToFoundElement);
        }

        private void executeScrollToFoundElement(bool forward, Action<bool> scrollToFoundElement)
        {
            var searchMode = ((SearchModeItem)tSCboxSearchBy.ComboBox.SelectedItem).Mode;
            // The placeholder text counts as an empty query, so element and label searches do
            // nothing. The not-connected-inputs mode ignores the box and searches with an empty
            // string.
            if (tstTBSearch.Text == Resources.Search && searchMode != SearchMode.SearchByNotConnectedInputs)
                return;
            // The query is trimmed and put in upper case before it is compared with the stored
            // previous query.
            var findElementName = tstTBSearch.Text.Trim().ToUpper();
            if(searchMode == SearchMode.SearchByNotConnectedInputs)
            {
                if (_foundConnectors?.Any() != true)
                    findElements("");
                else
                    scrollToFoundElement(forward);

                return;
            }
            // The next or previous hit is shown only when the query and the full-match toggle are
            // unchanged and the current mode already has results; any other case runs a new
            // search.
            if (findElementName == oldFindElementName && oldFullParity == tsbFullParity.Checked 
                && (searchMode == SearchMode.SearchByLabel && _foundConnectors != null && _foundConnectors.Count > 0
                    || searchMode == SearchMode.SearchByElement && _foundElements != null && _foundElements.Count > 0))
            {
                scrollToFoundElement(forward);
            }
            else
                findElements(findElementName);
        }

        /// <summary>
        /// Ввели поясняющий текст
        /// </summary>
        private void tstTBSearch_Leave(object sender, EventArgs e)
        {
            // An empty box gets the placeholder back, and executeScrollToFoundElement treats that
            // placeholder as no query.
            if (((ToolStripTextBox)sender).Text.Equals(string.Empty))
                ((ToolStripTextBox)sender).Text = Resources.Search;
        }

        /// <summary>
        /// 'Специальная' вставка из буфера
        /// </summary>
        private void toolStripMenuItemPasteSpecialElement_Click(object sender, EventArgs e)
        {
            // Pastes without clearing the connector labels of the pasted elements.
            PasteElementsFromBufferCommand_Execute(clearLabels: false);
        }

        /// <summary>
        /// Проставляет связи на основе меток
        /// </summary>
        public void ConnectElementsByLabel()
        {
            // Goes through a snapshot of the logical elements. Each input that is unconnected, has
            // a label and is used in compile gets linked by label in this scheme.
            foreach (var element in Elements.OfType<LogicalElement>().ToList())
            {
                foreach (var input in element.Inputs)
                {
                    if (!input.Connected && !string.IsNullOrEmpty(input.Label) && !input.NotUsedInCompile)
                        LogicScheme.LinkElementConnectorByLabel(input);
                    // Inputs inside a subscheme are linked through that subscheme's own
                    // LinkElementConnectorByLabel, so labels resolve within it. The Where after
                    // ToArray is lazy, so an input that an earlier link in the same loop has
                    // already connected is skipped.
                    if (element.Subscheme != null)
                        foreach (var subSchemeInput in element.Subscheme.Elements.OfType<LogicalElement>()
                                                                                  .SelectMany(le => le.Inputs).ToArray()
                                                                                  .Where(subInput => !subInput.Connected && !string.IsNullOrEmpty(subInput.Label) && !subInput.NotUsedInCompile))
                        {
                            element.Subscheme.LinkElementConnectorByLabel(subSchemeInput);
                        }
                }
            }
        }

        private void tsCBAccuracy_DropDownClosed(object sender, EventArgs e)
        {
            // The accuracy is the selected index plus one: the first item gives 1. It is applied
            // to every input and output of every box-border element on this scheme.
            var cnt = tsCBAccuracy.SelectedIndex + 1;
            var boxElements = Elements.OfType<BoxBorderLogicalElement>();
            boxElements.SelectMany(x => x.Inputs)
                .Concat(
                    boxElements.SelectMany(x => x.Outputs))
                .ToList()
                .ForEach(x => x.SetAccuracy(cnt));
        }

        private void tSCboxSearchBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            var mode = ((SearchModeItem)tSCboxSearchBy.ComboBox.SelectedItem).Mode;
            // The query box, search button and full-match toggle are shown only for element and
            // label search; the not-connected-inputs mode needs no query.
            tstBtnSearch.Visible = tstTBSearch.Visible = tsbFullParity.Visible = 
                new[] {SearchMode.SearchByElement, SearchMode.SearchByLabel}.Contains(mode);
        }

        /// <summary>
        /// Проверяет, можно ли добавить выделенный элемент в пользовательскую библиотеку
        /// </summary>
        private bool AddToUserLibrararyAllowed()
        {
            //Разрешается добавлять в библиотеку только модели(а их размещают на схемах не больше чем 2 типов OP и DU)
            if ((LogicType == LogicType.DU || LogicType == LogicType.OP) &&                                   
                //Только одна модель пока                                   
                _selectedElements.Count == 1)
            {                                       
                //Есть доступ на запись в пользовательскую или операторскую библиотеку   
                if (_selectedElements[0] is UserLogicalElement)
                {
                    // Repeats the user-library node lookup of
                    // toolStripMenuItemAddToUserLibrary_Click. It returns true only for a single
                    // UserLogicalElement selection in a DU or OP scheme when that node exists.
                    var lc = GetLogicLibraryControl();
                    if (lc == null || lc.LogicLibrary == null)
                        return false;

                    var logicLibraryNode = lc.LogicLibraryTreeView.Nodes.Cast<TreeNode>()
                        .Where(x => x.Tag is LogicLibraryGroupItem)
                        .FirstOrDefault(x =>
                            x.Text.Equals(Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode,
                                StringComparison.OrdinalIgnoreCase));

                    return logicLibraryNode != null;
                }
            }

            return false;
        }
        
        private void pnScheme_Resize(object sender, EventArgs e)
        {
            // Обновляет буфер схемы с новыми размерами pnScheme
            UpdateDrawBuffer();
        }

        private void tlStrpCmbBxSchemeScale_DropDown(object sender, EventArgs e)
        {
            // The selection from before the list opens is stored in the combo box's Tag.
            var comboBox = sender as ToolStripComboBox;
            comboBox.Tag = comboBox.SelectedItem;
        }

        private void OnGridUseChanged(object sender, EventArgs args)
        {
            // The new setting comes in as the sender, a boxed bool; any other sender is ignored.
            // The value is saved to the application settings and then applied to the scheme.
            if (sender is bool)
            {
                var newVal = (bool)sender;

                Settings.Default.GridUse = newVal;
                SetSchemeProperties(SchemeProperties.GridUse);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components and the grid pen are disposed only on explicit disposal, and the
            // connector and clicked-element references are cleared then as well. The base class is
            // disposed in both cases.
            if (disposing)
            {
                components?.Dispose();
                _selectedSourceConnector = null;
                _selectedDestConnector = null;
                currentClickElement = null;
                GridPen?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
