/*
 * Shows a library of logic elements as a tree of groups and elements built from LogicLibrary, next
 * to a canvas that draws every element of the selected group. Elements are hidden by scheme logic
 * type, binary or nonbinary kind, configuration version and license, with the same tests repeated
 * in the tree builder, the painter and the canvas hit test. Selecting a tree node sets the current
 * group and element items, which repaint the canvas; a click on the canvas maps back to a child
 * tree node and starts a drag. Edits change the model lists and the tree nodes together and call
 * MarkChanged, which the save action reads. Each node's Tag holds its model item, and its
 * ImageIndex tells a group node from an element node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.UUtils;
using LogicEditor.Graph.LogicElements;
using LogicEditor.Properties;
using LogicEditor.Views.LogicElementPropertiesViews;
using DTElementPropertiesForm = LogicEditor.Views.LogicElementPropertiesViews.DTElementPropertiesForm;

namespace LogicEditor
{
    public partial class LogicLibraryControl : UserControl
    {
        public LogicLibraryControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Stores the scheme's logic type flags and rebuilds the tree, because LoadElements and the
        /// painter both filter on them.
        /// </summary>
        public void SetUsageInScheme(LogicType value)
        {
            _logicType = value;
            UpdateLogicLibraryTreeView();
        }

        /// <summary>
        /// Stroke colour for every element drawn on the canvas, whatever colour it has elsewhere.
        /// </summary>
        private static readonly Color ElementColor = Color.Black;
        /// <summary>
        /// Image indexes also tell node kinds apart: 0 marks a group and 1 marks an element,
        /// matching the image list's key order, so node-kind checks must keep these values in step
        /// with the image list.
        /// </summary>
        public const int ImageIndexGroup = 0;
        public const int ImageIndexElement = 1;
        /// <summary>
        /// OpenFileDialog/SaveFileDialog filter string: a display name, then the pattern, so only
        /// .xml files are listed.
        /// </summary>
        private const string userLibraryFilterMask = "UserLibrary|*.xml";
        /// <summary>
        /// Starts at Free, which hides every flex-usable element until a higher license is set.
        /// </summary>
        private CzgGeneratorLicense _license = CzgGeneratorLicense.Free;
        public CzgGeneratorLicense License
        {
            get { return _license; }
            // Rebuilds the tree only when the value really changes, because the license decides
            // which flex-usable elements are shown.
            set
            {
                if (_license == value) return;
                _license = value;
                UpdateLogicLibraryTreeView();
            }
        }

        /// <summary>
        /// Flag set compared with each item's Belonging; an item is shown only if the two share at
        /// least one bit.
        /// </summary>
        private LogicType _logicType = default(LogicType);
        /// <summary>
        /// Upper bound for element versions: an element whose ConfigVersion is greater than this is
        /// hidden from the tree, the canvas and the hit test.
        /// </summary>
        private Melrevio.CZGLib.CZG.Version.CZGVersion _configVersion;
        /// <summary>Версия конфигурации, для которой показываются элементы (см. SetLogicLibrary).</summary>
        public Melrevio.CZGLib.CZG.Version.CZGVersion ConfigVersion => _configVersion;
        private LogicLibraryGroupItem m_SelectedLibraryGroupItem;
        private LogicLibraryElementItem m_SelectedLibraryElementItem;
        /// <summary>
        /// Lets flex-usable elements show under the OnceDetector license; it is a plain field, so
        /// changing it does not rebuild the tree until another setter or SetLogicLibrary does.
        /// </summary>
        public bool HardLogicProVersionEnabled;

        #region LogicLibraryTreeView свойства

        /// <summary>
        /// Wraps the tree's selection; setting it raises the tree's AfterSelect, which updates the
        /// group and element items.
        /// </summary>
        public TreeNode SelectedNode
        {
            get
            {
                return LogicLibraryTreeView.SelectedNode;
            }
            set
            {
                LogicLibraryTreeView.SelectedNode = value;
            }
        }

        private LogicLibraryGroupItem SelectedLibraryGroupItem
        {
            get
            {
                return m_SelectedLibraryGroupItem;
            }
            set
            {
                // Repaints only on a real change, since the canvas draws the elements of this
                // group.
                if (value == m_SelectedLibraryGroupItem) return;
                m_SelectedLibraryGroupItem = value;
                panelElements.Invalidate(); 
            }
        }

        private LogicLibraryElementItem SelectedLibraryElementItem
        {
            get
            {
                return m_SelectedLibraryElementItem;
            }
            set
            {
                // The selected element gets a select decoration in the painter, so a change needs
                // a repaint.
                if (value == m_SelectedLibraryElementItem) return;
                m_SelectedLibraryElementItem = value;
                panelElements.Invalidate();
            }
        }

        public LogicSchemeObject SelectedLibraryPrimitive
        {
            get
            {
                return SelectedLibraryElementItem?.ElementPresenter;
            }
            set
            {
                // Looks up the element item only inside the current group, matching the presenter
                // by reference; with no group, or no match, the selection is cleared to null.
                SelectedLibraryElementItem = SelectedLibraryGroupItem != null ? SelectedLibraryGroupItem.SubItems.OfType<LogicLibraryElementItem>().FirstOrDefault(libElement => libElement.ElementPresenter == value) : null;
            }
        }

        /// <summary>
        /// Set only through SetLogicLibrary, which also stores the configuration version and
        /// rebuilds the tree.
        /// </summary>
        public LogicLibrary LogicLibrary
        {
            get; 
            private set;
        }

        private bool _readOnly;
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                // Reapplies button states because every edit button is disabled while read-only.
                _readOnly = value;
                SetGuiEnableds();
            }
        }

        private bool _showOnlyCommonElements;
        public bool ShowOnlyCommonElements
        {
            get
            {
                return _showOnlyCommonElements;
            }
            set
            {
                // Always rebuilds, even when set to the same value, since the filtering of
                // top-level groups happens inside UpdateLogicLibraryTreeView.
                _showOnlyCommonElements = value;
                UpdateLogicLibraryTreeView();
            }
        }
        /// <summary>
        /// Builds tree nodes recursively for one level of the library; a null treeNode means the
        /// items go straight into the tree's root collection.
        /// </summary>
        private void LoadElements(IEnumerable<LogicLibraryItem> libItmList, TreeNode treeNode)
        {
            // Reuses the list when the input already is one, since ForEach needs a List.
            var enumerable = libItmList as List<LogicLibraryItem> ?? libItmList.ToList();
            enumerable.ForEach(delegate(LogicLibraryItem logicElement)
                                   { 

            // Belonging is tested for groups too, so a group and all its content vanish when its
            // flags miss the scheme's logic type.
            if ((logicElement.Belonging & _logicType) == 0) return;
            if (logicElement is LogicLibraryGroupItem)
            {
                var group = (LogicLibraryGroupItem)logicElement;

                var node = new TreeNode(logicElement.Title, ImageIndexGroup, ImageIndexGroup);

                // The group node is attached before recursing so that its children are added under
                // a node already in the tree; groups stay in the tree even when every child is
                // filtered out.
                if (treeNode == null)
                    LogicLibraryTreeView.Nodes.Add(node);
                else
                    treeNode.Nodes.Add(node);

                if (group.SubItems.Count > 0)
                    LoadElements(group.SubItems, node);
                node.Tag = logicElement;
            }
            else if (logicElement is LogicLibraryElementItem)
            {
                var logicEl = ((LogicLibraryElementItem)logicElement).ElementPresenter as LogicalFunction;
                // Without the Nonbinary flag in the scheme type, nonbinary functions are skipped;
                // a null or non-function presenter counts as binary here.
                if ((_logicType & LogicType.Nonbinary) != LogicType.Nonbinary && (logicEl?.IsNonbinary ?? false)) return;

                     var funcBloEl = logicEl as FunctionalBlockElement;

                // A functional block's own Belonging must agree with the scheme: binary blocks are
                // hidden in nonbinary schemes and nonbinary blocks in the others; blocks without
                // that data pass both tests.
                if ((_logicType & LogicType.Nonbinary) == LogicType.Nonbinary && (funcBloEl?.FunctionalBlock?.LzgFB?.Belonging == Melrevio.CZGLib.LZG2.FuncBlocks.LogicBelonging.Binary)) return;
                if ((_logicType & LogicType.Nonbinary) != LogicType.Nonbinary && (funcBloEl?.FunctionalBlock?.LzgFB?.Belonging == Melrevio.CZGLib.LZG2.FuncBlocks.LogicBelonging.Nonbinary))
                    return;
                
                var elementConfigVersion = ((LogicLibraryElementItem)logicElement).ElementPresenter.ConfigVersion;
                // Hidden if newer than the configuration or, for flex-usable elements, under a
                // license that does not allow them: e.g. License = OnceDetector with
                // HardLogicProVersionEnabled false gives !(false && true) = true, so hidden; with
                // it true, !(true && true) || false = false, so shown. OneSensor and Free always
                // hide them.
                if (_configVersion < elementConfigVersion || 
                    (((LogicLibraryElementItem)logicElement).ElementPresenter.IsFlexUsableElement && 
                    (!((License != CzgGeneratorLicense.OnceDetector || HardLogicProVersionEnabled) && License != CzgGeneratorLicense.OneSensor) || License == CzgGeneratorLicense.Free))) return;

                var node = new TreeNode(logicElement.Title, ImageIndexElement, ImageIndexElement);
                if (treeNode == null)
                    LogicLibraryTreeView.Nodes.Add(node);
                else
                    treeNode.Nodes.Add(node);
                node.Tag = logicElement;
            }
            });
        }

        #endregion

        /// <summary>
        /// Derives toolbar button states from the current selection, the library's Changed flag and
        /// ReadOnly; called after every selection change and ReadOnly change.
        /// </summary>
        private void SetGuiEnableds()
        {
            var selectedNodeNotNull = SelectedNode != null && !ReadOnly;

            // The save button is also bound to actSave, whose Update handler sets the action's
            // state from Changed alone.
            toolStripButtonSaveLibrary.Enabled = LogicLibrary != null && LogicLibrary.Changed && !ReadOnly;
            // Moving is offered only for element nodes with a neighbour on the needed side, which
            // the move handlers rely on when they read PrevNode or NextNode without a null check.
            toolStripButtonUpElement.Enabled = selectedNodeNotNull && SelectedNode.ImageIndex == ImageIndexElement && SelectedNode.PrevNode != null;
            toolStripButtonDownElement.Enabled = selectedNodeNotNull && SelectedNode.ImageIndex == ImageIndexElement && SelectedNode.NextNode != null;
        }

        /// <summary>
        /// Paints the visible elements of one group in a single column on the canvas and then sizes
        /// the canvas to fit them.
        /// </summary>
        private void DrawLibraryGroupElements(Graphics g, LogicLibraryGroupItem libGroup, Rectangle rectangle)
        {
            // Top margin; it also sets the column's left edge at 20 + 30 = 50 pixels.
            const int mindY = 20;
            var y = mindY;

            // Clears the whole canvas first, so a null group leaves it blank with a height of 20.
            g.Clear(panelElements.BackColor);

            if (libGroup != null)
            {
                foreach (var libElement in libGroup.SubItems.OfType<LogicLibraryElementItem>())
                {
                    // Uses the same Belonging, nonbinary and functional block tests as
                    // LoadElements so the drawn column lines up with the tree's child nodes.
                    if ((libElement.Belonging & _logicType) == 0) continue;
                    var logicElement = libElement.ElementPresenter;

                    var logEl = logicElement as LogicalFunction;

                    if ((_logicType & LogicType.Nonbinary) != LogicType.Nonbinary && (logEl?.IsNonbinary ?? false)) continue;

                    var funcBloEl = logEl as FunctionalBlockElement;

                    if ((_logicType & LogicType.Nonbinary) == LogicType.Nonbinary && (funcBloEl?.FunctionalBlock?.LzgFB?.Belonging == Melrevio.CZGLib.LZG2.FuncBlocks.LogicBelonging.Binary)) continue;
                    if ((_logicType & LogicType.Nonbinary) != LogicType.Nonbinary && (funcBloEl?.FunctionalBlock?.LzgFB?.Belonging == Melrevio.CZGLib.LZG2.FuncBlocks.LogicBelonging.Nonbinary)) continue;

                    // Functional blocks without primitives are skipped here only; LoadElements
                    // still gives them a tree node.
                    if (logicElement is FunctionalBlockElement && funcBloEl?.Primitives.Count == 0)
                    {
                        continue;

                    }

                    if (_configVersion < logicElement.ConfigVersion || (logicElement.IsFlexUsableElement &&
                        (!((License != CzgGeneratorLicense.OnceDetector || HardLogicProVersionEnabled) && License != CzgGeneratorLicense.OneSensor) || License == CzgGeneratorLicense.Free))) continue;
                    // Each presenter is drawn onto this paint call's Graphics, so its position and
                    // colours are set on the shared library object before every draw.
                    logicElement.SetCanvas(g);
                    logicElement.BackColor = panelElements.BackColor;
                    logicElement.Color = ElementColor;
                    logicElement.Location = new Point(mindY + 30, y);
                    // Keeps the emulation position equal to the drawn one for the presenter's
                    // later use.
                    logicElement.EmulationLocation = logicElement.Location;
                    logicElement.Draw(rectangle);

                    if (SelectedLibraryElementItem != null)
                    {
                        if (libElement == SelectedLibraryElementItem) logicElement.DrawSelectDecoration();
                    }

                    // Moves down by the scaled height plus a 30 pixel gap: an element 40 high at
                    // ScaleY 1.5 adds 60 + 30 = 90, so a second element starting at 20 is drawn at
                    // 110.
                    y += (int)Math.Round(logicElement.Height * logicElement.ScaleY) + 30;
                }
            }
            // The final y becomes the canvas height, so the panel grows with the number of drawn
            // elements.
            panelElements.Height = y;
        }

        /// <summary>
        /// Supplies the library and the configuration version together, then rebuilds the tree so
        /// both take effect at once.
        /// </summary>
        public void SetLogicLibrary(LogicLibrary library, Melrevio.CZGLib.CZG.Version.CZGVersion configVer)
        {
            //Библиотека элементов
            this.LogicLibrary = library;
            _configVersion = configVer;
            UpdateLogicLibraryTreeView();
        }

        /// <summary>
        /// Opens the properties dialog that matches the runtime type of the selected element; the
        /// first matching branch wins and other types get no dialog.
        /// </summary>
        public void ShowSelectedElementProperties()
        {
            var changed = false;
            if (SelectedLibraryPrimitive != null)
            {
                if (SelectedLibraryPrimitive is ROElement)
                {
                    // Every dialog gets ReadOnly so it can be opened for viewing in read-only
                    // mode.
                    using (var ro_form = new ROPropertiesForm { ReadOnly = ReadOnly, RO = SelectedLibraryPrimitive as ROElement })
                    {
                        if (ro_form.ShowDialog() == DialogResult.OK)
                        {
                            changed = true;
                        }
                    }
                }
                else if (SelectedLibraryPrimitive is ProtectElement)
                {
                    //Используется ProtectPropertiesForm, а не PropertiesForm

                    using (var protect_form = new ProtectPropertiesForm { ReadOnly = ReadOnly, Protect = SelectedLibraryPrimitive as ProtectElement })
                    {
                        if (protect_form.ShowDialog() == DialogResult.OK)
                        {
                            changed = true;
                        }
                    }
                }
                else if (SelectedLibraryPrimitive is ReceptionChain)
                {
                    //Используется ReceptionChainsPropertiesForm, а не PropertiesForm

                	using (var chain_form = new ReceptionChainsPropertiesForm { ReadOnly = ReadOnly, ReceptionChain = SelectedLibraryPrimitive as ReceptionChain })
                	{
                		if (chain_form.ShowDialog() == DialogResult.OK)
                		{
                			changed = true;
                		}
                	}
                }
                else if (SelectedLibraryPrimitive is MatrixInputs)
                {
                    //Используется MatrixInputsPropertiesForm, а не PropertiesForm

                    using (var matrInp_form = new MatrixInputsPropertiesForm { ReadOnly = ReadOnly, MatrixInputs = SelectedLibraryPrimitive as MatrixInputs })
                    {
                        if (matrInp_form.ShowDialog() == DialogResult.OK)
                        {
                            changed = true;
                        }
                    }
                }
                else if (SelectedLibraryPrimitive is RSTriggerElement)
                {
                    //Используется RSTElementPropertiesForm, а не PropertiesForm

                    using (var rst_form = new RSTElementPropertiesForm { ReadOnly = ReadOnly })
                    {
                        // This form is run through Execute, which returns whether the user
                        // accepted, instead of ShowDialog.
                        if (rst_form.Execute(null, SelectedLibraryPrimitive as RSTriggerElement))
                        {
                            changed = true;
                        }
                    }
                }
                else if (SelectedLibraryPrimitive is CounterElement)
                {
                    //Используется CounterElementPropertiesForm, а не PropertiesForm

                    using (var counter_form = new CounterElementPropertiesForm { ReadOnly = ReadOnly, CounterElement = SelectedLibraryPrimitive as CounterElement })
                    {
                        if (counter_form.ShowDialog() == DialogResult.OK)
                        {
                            changed = true;
                        }
                    }
                }
                else if (SelectedLibraryPrimitive is CommonElement)
                {
                    // No scheme is supplied, since the element lives in the library rather than in
                    // a scheme.
                    using (var commonElementPropertiesForm = new CommonElementPropertiesForm
                    {
                        ReadOnly = ReadOnly,
                        CommonElement = SelectedLibraryPrimitive as CommonElement,
                        LogicScheme = null
                    })
                    {
                        if (commonElementPropertiesForm.ShowDialog() == DialogResult.OK)
                        {
                            changed = true;
                        }
                    }
                }
                else if (SelectedLibraryPrimitive is DTElement)
                {
                    using (var dt_form = new DTElementPropertiesForm
                    {
                        ReadOnly = ReadOnly,
                        DTElement = SelectedLibraryPrimitive as DTElement
                    })
                    {
                        if (dt_form.ShowDialog() == DialogResult.OK)
                        {
                            changed = true;
                        }
                    }
                }
                
                // Only an accepted dialog marks the library changed and copies the possibly
                // renamed element back into its tree node text.
                if (changed)
                {
                    LogicLibrary.MarkChanged();
                    if (SelectedNode != null && SelectedNode.ImageIndex == ImageIndexElement)
                        SelectedNode.Text = SelectedLibraryPrimitive.Name;
                }
            }
        }

        /// <summary>
        /// Deletes the selected group or element after a Yes/No confirmation; nodes of any other
        /// image index are left alone.
        /// </summary>
        public void DeleteSelectedGroup()
        {
            if (SelectedNode != null)
            {
                if (SelectedNode.ImageIndex == ImageIndexGroup)
                {
                    if (MessageBox.Show("Вы действительно хотите удалить группу " + SelectedNode.Text + " и все входящие в него элементы?", "Внимание!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
                }
                else if (SelectedNode.ImageIndex == ImageIndexElement)
                {
                    if (MessageBox.Show("Вы действительно хотите удалить элемент " + SelectedNode.Text + "?", "Внимание!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;
                }
                else return;
                LogicLibraryItem itm = (LogicLibraryItem)SelectedNode.Tag;
                // A root node's item lives in the library's Items; any other item lives in its
                // parent group's SubItems.
                if (SelectedNode.Parent == null)
                    LogicLibrary.Items.Remove(itm);
                else
                    ((LogicLibraryGroupItem)SelectedNode.Parent.Tag).SubItems.Remove(itm);

                // The parent is read first because a removed node no longer has one; it then
                // becomes the selection, or null at the root.
                TreeNode node = SelectedNode.Parent;

                SelectedNode.Remove();
                SelectedNode = node;
            }
        }

        /// <summary>
        /// Adds a child group with the default resource title under the selected group, selects it
        /// and starts editing its label; with no group selected nothing happens.
        /// </summary>
        public void AddGroup()
        {
            if (SelectedNode != null && SelectedNode.ImageIndex == ImageIndexGroup)
            {
                LogicLibraryGroupItem itm = (LogicLibraryGroupItem)SelectedNode.Tag;
                var gitm = new LogicLibraryGroupItem(LogicEditor.Properties.Resources.LogicLibraryControl_Group);
                itm.SubItems.Add(gitm);
                TreeNode node = new TreeNode(LogicEditor.Properties.Resources.LogicLibraryControl_Group, ImageIndexGroup, ImageIndexGroup) { Tag = gitm };
                SelectedNode.Nodes.Add(node);
                LogicLibraryTreeView.SelectedNode = node;
                node.BeginEdit();
            }
        }

        /// <summary>
        /// Wraps a scheme element into a library item under the given group node, copying its
        /// Belonging so the type filter applies to it; the node's Tag must be a
        /// LogicLibraryGroupItem or the cast throws.
        /// </summary>
        public void AddElement(TreeNode trNTarget, LogicSchemeElement element)
        {
            if (trNTarget == null) throw new ArgumentNullException("trNTarget");
            if (element == null) throw new ArgumentNullException("element");
            
            var libGroup = (LogicLibraryGroupItem)trNTarget.Tag;
            var newElement = new LogicLibraryElementItem(element.Name, element){Belonging = element.Belonging};
            libGroup.SubItems.Add(newElement);
            LogicLibrary.MarkChanged();

            // The node is created directly here rather than through a rebuild, so it shows even if
            // the filters would hide the element.
            TreeNode node = trNTarget.Nodes.Add(element.Name);
            node.ImageIndex = ImageIndexElement;
            node.SelectedImageIndex = ImageIndexElement;
            node.Tag = newElement;

            if (SelectedLibraryGroupItem != null) panelElements.Invalidate();
        }

        /// <summary>
        /// Stores several scheme elements as one library item under the given group node; an empty
        /// sequence adds nothing and does not mark the library changed.
        /// </summary>
        public void AddElementsPack(TreeNode trNTarget, IEnumerable<LogicSchemeElement> elements)
        {
            if (trNTarget == null) throw new ArgumentNullException("trNTarget");
            if (elements == null) throw new ArgumentNullException("elements");

            // Materialized once so the sequence is enumerated a single time for the emptiness
            // check, the title search and the item.
            var elementsArray = elements.ToArray();

            if (!elementsArray.Any()) return;

            var libGroup = (LogicLibraryGroupItem)trNTarget.Tag;
            // The title comes from the first Frame or ProtectLogicBlock: a pack holding a frame
            // named "Input" is titled "Input", and a pack without one, or with an empty name, gets
            // "elements pack".
            var frameElement = elementsArray.Where(item => item is Frame || item is ProtectLogicBlock).FirstOrDefault();
            var frameElementName = frameElement != null ? ((LogicSchemeObject)frameElement).Name : null;
            if (string.IsNullOrEmpty(frameElementName)) frameElementName = "elements pack";
            var newElement = new LogicLibraryElementItem(frameElementName, elementsArray);
            libGroup.SubItems.Add(newElement);
            LogicLibrary.MarkChanged();

            TreeNode node = trNTarget.Nodes.Add(newElement.Title);
            node.ImageIndex = ImageIndexElement;
            node.SelectedImageIndex = ImageIndexElement;
            node.Tag = newElement;

            if (SelectedLibraryGroupItem != null) panelElements.Invalidate();
        }

        /// <summary>
        /// Rebuilds the whole tree from the library, dropping all existing nodes and their
        /// expansion state, then selects the first root node.
        /// </summary>
        public void UpdateLogicLibraryTreeView()
        {
            LogicLibraryTreeView.Nodes.Clear();

            if (LogicLibrary != null)
            {
                LoadElements(LogicLibrary.Items, null);

                //Если установлен флаг ShowOnlyCommonElements, удаляем из группы элементов, те группы, которые  не относятся к "Основные и общие элементы"
                if (ShowOnlyCommonElements)
                {
                    // Iterates over a copy because nodes are removed from the same collection
                    // during the loop.
                    foreach (TreeNode tn in LogicLibraryTreeView.Nodes.Cast<TreeNode>().ToArray())
                    {
                        var current = tn.Tag as LogicLibraryGroupItem;

                        // A root node stays only if it is a group whose title equals one of five
                        // resource strings; the first three compare ordinal and case-sensitive,
                        // the last two ignore case.
                        if (current == null || 
                              (string.CompareOrdinal(Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_Общие, current.Title) != 0 
                            && string.CompareOrdinal(Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_Внешняя_логика_защит, current.Title) != 0 
                            && string.CompareOrdinal(Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_Декораторы, current.Title) != 0 
                            && !string.Equals(Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode, current.Title, StringComparison.OrdinalIgnoreCase)
                            && !string.Equals(Resources.LogicLibraryFunctinalBlocksName, current.Title, StringComparison.OrdinalIgnoreCase)
                         ))
                        {
                            LogicLibraryTreeView.Nodes.Remove(tn);
                        }
                    }
                }
            }
			// Selecting the first node raises AfterSelect, which resets the group and element
			// items; with no nodes the selection becomes null.
			LogicLibraryTreeView.SelectedNode = LogicLibraryTreeView.Nodes.Cast<TreeNode>().FirstOrDefault();
        }

        public void RedrawSelectedGroupElements()
        {
            panelElements.Invalidate();
        }

        /// <summary>
        /// Selects the element under a left click through its tree node, then starts a copy drag of
        /// the selected library element item.
        /// </summary>
        private void panelElements_MouseDown(object sender, MouseEventArgs e)
        {
            // Moves focus to the hosting panel.
            panel1.Select();
            
            if (e.Button != MouseButtons.Left || SelectedLibraryGroupItem == null)
		return;
            // Rebuilds the visible list with the version, license and Belonging tests so that an
            // element's position in it can be used as a child node index.
            var list = SelectedLibraryGroupItem.SubItems.OfType<LogicLibraryElementItem>()
                .Where(i => _configVersion >= i.ElementPresenter.ConfigVersion &&
                            (!i.ElementPresenter.IsFlexUsableElement ||
                              (License != CzgGeneratorLicense.OnceDetector || HardLogicProVersionEnabled) &&
                              License != CzgGeneratorLicense.OneSensor && License != CzgGeneratorLicense.Free) &&(i.Belonging & _logicType) != 0).ToList();

            // A temporary Graphics is created for the hit test and disposed right after.
            using (var g = panelElements.CreateGraphics())
            {
                var clickedElm = list.FirstOrDefault(item => item.ElementPresenter.ContainsPoint(e.X, e.Y, g));

                if (clickedElm != null && SelectedNode != null)
                {
                    // With an element node selected, its parent group node is used, so the index
                    // always counts children of the group.
                    TreeNode node = SelectedNode.ImageIndex == ImageIndexGroup ? SelectedNode : SelectedNode.Parent;

                    var index = list.IndexOf(clickedElm);
                    // The index check guards against a list longer than the node's children;
                    // selecting the node goes through AfterSelect and sets
                    // SelectedLibraryElementItem.
                    if (index > -1 && node.Nodes.Count > index) LogicLibraryTreeView.SelectedNode = node.Nodes[index];
                }
            }

            //Разрешено начать перетаскивание элемента только при нажатии левой кнопки мыши на нем 
            if (SelectedLibraryElementItem != null)
            {
                // The drag starts with whatever element is selected after the hit test, which is
                // the earlier selection when the click hit no element.
                panelElements.DoDragDrop(SelectedLibraryElementItem, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Copies an edited label into an element item and its presenter's Name and marks the
        /// library changed; group titles are not written back.
        /// </summary>
        private void treeViewLibrary_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            LogicLibraryItem item = (e.Node != null ? e.Node.Tag : null) as LogicLibraryItem;
	    if (item == null)
                return;

            if (item is LogicLibraryGroupItem)
                return;

            // Label is null when the edit ends without a new text, so the node's current text is
            // kept.
            string title = e.Label ?? e.Node.Text;
            item.Title = title;

            var libEl = item as LogicLibraryElementItem;
            if (libEl != null)
            {
                libEl.ElementPresenter.Name = title;
            }

            LogicLibrary.MarkChanged();
        }

        /// <summary>
        /// Updates the current group and element items from the new node, then refreshes button
        /// states and repaints.
        /// </summary>
        private void treeViewLibrary_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                if (e.Node.ImageIndex == ImageIndexGroup)
                {
                    SelectedLibraryGroupItem = (LogicLibraryGroupItem)e.Node.Tag;
                    // A group node selects its first element item, without the drawing filters, so
                    // the chosen one may not be drawn.
                    if (SelectedLibraryGroupItem != null)
                        SelectedLibraryElementItem = SelectedLibraryGroupItem.SubItems.OfType<LogicLibraryElementItem>().FirstOrDefault();
                    else
                        SelectedLibraryElementItem = null;
                }
                else
                {
                    SelectedLibraryElementItem = e.Node.Tag as LogicLibraryElementItem;
                    // An element node is expected to have a parent group node, as every element
                    // node built here does.
                    SelectedLibraryGroupItem = (LogicLibraryGroupItem)e.Node.Parent.Tag;
                }
            }
            SetGuiEnableds();
            panelElements.Invalidate();
        }

        private void panelElements_Paint(object sender, PaintEventArgs e)
        {
            DrawLibraryGroupElements(e.Graphics, SelectedLibraryGroupItem, e.ClipRectangle);
        }

        private void toolStripButtonUpElement_Click(object sender, EventArgs e)
        {
            // Relies on SetGuiEnableds having enabled this button only for an element node with a
            // previous sibling.
            var tn = SelectedNode;
            var tnprev = SelectedNode.PrevNode;
            var itm = (LogicLibraryItem)tn.Tag;

            // Tree painting is held until EndUpdate so the remove and insert show as one move.
            LogicLibraryTreeView.BeginUpdate();

            // Index of the previous sibling taken before removal: from [A, B, C] with B selected,
            // A's index 0 is kept, B is removed and reinserted at 0, giving [B, A, C].
            int index = tnprev.Index;
            tn.Remove();
            TreeNode parent = SelectedNode.Parent;
            if (parent != null)
            {
                // The same index is applied to the node collection and to the model list, moving
                // the item to that position in both.
                parent.Nodes.Insert(index, tn);
                var grp = (LogicLibraryGroupItem)parent.Tag;
                grp.SubItems.Remove(itm);
                grp.SubItems.Insert(index, itm);
            }
            else
            {
                LogicLibraryTreeView.Nodes.Insert(index, tn);
                LogicLibrary.Items.Remove(itm);
                LogicLibrary.Items.Insert(index, itm);
            }
            LogicLibrary.MarkChanged();
            LogicLibraryTreeView.SelectedNode = tn;
            LogicLibraryTreeView.EndUpdate();
            RedrawSelectedGroupElements();
        }

        private void toolStripButtonDownElement_Click(object sender, EventArgs e)
        {
            var tn = SelectedNode;
            var tnnext = SelectedNode.NextNode;
            var parent = SelectedNode.Parent;
            var itm = (LogicLibraryItem)tn.Tag;

            LogicLibraryTreeView.BeginUpdate();

            // Index of the next sibling taken before removal: from [A, B, C] with A selected, B's
            // index 1 is kept, A is removed leaving [B, C] and reinserted at 1, giving [B, A, C].
            int index = tnnext.Index;
            tn.Remove();
            if (parent != null)
            {
                parent.Nodes.Insert(index, tn);
                var grp = (LogicLibraryGroupItem)parent.Tag;
                grp.SubItems.Remove(itm);
                grp.SubItems.Insert(index, itm);
            }
            else
            {
                LogicLibraryTreeView.Nodes.Insert(index, tn);
                LogicLibrary.Items.Remove(itm);
                LogicLibrary.Items.Insert(index, itm);
            }
            LogicLibrary.MarkChanged();
            LogicLibraryTreeView.SelectedNode = tn;
            LogicLibraryTreeView.EndUpdate();
            RedrawSelectedGroupElements();
        }

        private void treeViewLibrary_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only element nodes can be dragged; the drag data is the library item itself with a
            // Copy effect.
            var item = ((TreeNode)e.Item).Tag as LogicLibraryElementItem;
            if (item != null)
            {
                LogicLibraryTreeView.DoDragDrop(item, DragDropEffects.Copy);
            }
        }

        private void LogicLibraryTreeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
        	var tag = e.Node?.Tag;
            // Label edit is allowed only for element nodes whose presenter is a
            // UserLogicalElement; groups, other elements and untagged nodes are cancelled.
            if (tag is LogicLibraryGroupItem || !((tag as LogicLibraryElementItem)?.ElementPresenter is UserLogicalElement)) e.CancelEdit = true;
        }

        private void panelElements_DragDrop(object sender, DragEventArgs e)
        {
        }

    	private void actImport_Execute(object sender, EventArgs e)
    	{
    		// Imports a user library file chosen by the user, then rebuilds the tree and repaints
    		// so imported elements show.
    		using (var openFileDialog = new OpenFileDialog { Filter = userLibraryFilterMask })
    		{
				if (openFileDialog.ShowDialog() != DialogResult.OK)
					return;

				LogicLibrary.ImportUserLibrary(openFileDialog.FileName);
				UpdateLogicLibraryTreeView();
				panelElements.Invalidate();
    		}
    	}

    	private void actExport_Execute(object sender, EventArgs e)
    	{
    		// Writes the user library to the file chosen in the save dialog; a cancelled dialog
    		// writes nothing.
    		using (var dialog = new SaveFileDialog {Filter = userLibraryFilterMask})
			{
				if (dialog.ShowDialog() == DialogResult.OK)
					LogicLibrary.SaveUserLibrary(dialog.FileName);
			}
    	}

    	/// <summary>
    	/// Removes a user element from the root group whose text equals the user elements resource
    	/// title, ignoring case, first in the model and then in the tree.
    	/// </summary>
    	private void actDeleteUserElm_Execute(object sender, EventArgs e)
    	{
    		if(SelectedLibraryPrimitive == null)
				return;

			if (!(SelectedLibraryPrimitive is UserLogicalElement))
				return;

			var userElmGroupNode = LogicLibraryTreeView.Nodes.Cast<TreeNode>().Where(x => x.Tag is LogicLibraryGroupItem)
				.Where(x => x.Text.Equals(Resources.LogicLibraryControl_UpdateLogicLibraryTreeView_UserElementsNode, StringComparison.OrdinalIgnoreCase))
				.FirstOrDefault();

			if (userElmGroupNode == null)
				return;

			var userElmGroup = (LogicLibraryGroupItem)userElmGroupNode.Tag;
			// The model is marked changed before the node lookup, so the library counts as changed
			// even when no matching node is found.
			userElmGroup.SubItems.Remove(SelectedLibraryElementItem);
			LogicLibrary.MarkChanged();

			// Nodes are matched by their Tag against the selected item using Equals.
			var nodeToDel = userElmGroupNode.Nodes.Cast<TreeNode>().Where(x => x.Tag.Equals(SelectedLibraryElementItem)).FirstOrDefault();
			if(nodeToDel == null)
				return;

			userElmGroupNode.Nodes.Remove(nodeToDel);
			panelElements.Invalidate();
    	}

    	private void actDeleteUserElm_Update(object sender, EventArgs e)
    	{
            // Called by the action list so the delete button follows the selection kind.
            actDeleteUserElm.Enabled = SelectedLibraryPrimitive is UserLogicalElement;
        }

        private void actSave_Update(object sender, EventArgs e)
        {
            // Enabled only while a library is loaded and has unsaved changes.
            actSave.Enabled = LogicLibrary != null ? LogicLibrary.Changed : false;
        }

        private void actSave_Execute(object sender, EventArgs e)
        {
            LogicLibrary.Save();
        }


        public Melrevio.Common.Common.ConfiguratorMode LibraryMode { get; set; }
    }
}
