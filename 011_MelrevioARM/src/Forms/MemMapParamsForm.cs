/*
 * Shows the memory map as a tree of divisions, each holding memory entries, keeps the current
 * division and entry in sync with the tree selection, and raises events so listeners can react
 * when entries are added, deleted, started or stopped, or when the current division changes. Tree
 * nodes carry their division or entry object in Tag, and FindNodeByTag maps objects back to nodes.
 * Selecting from code detaches AfterSelect first so the property setters do not run again. The map
 * is saved to and loaded from XML under a root MemoryMap element, one child per division.
 */
using System;
using System.Windows.Forms;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.Common.Dialogs;
using Melrevio.ARM.Properties;
using Melrevio.Common.Properties;
using Melrevio.UUtils;
using WeifenLuo.WinFormsUI.Docking;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Linq;
using MemoryMap = Melrevio.ARMLib.MemoryMap;
using Melrevio.Common.Dialogs;

namespace Melrevio.ARM.Forms
{
    public partial class MemMapParamsForm : DockContent, IFontSupport
    {
        /// <summary>
        /// Listeners are told about each added entry, each change of current division, each removed
        /// entry and each requested start or stop; the On* raisers skip the call when nobody is
        /// subscribed.
        /// </summary>
        public event AddMemMapEventHandler AddMemMapHandler;
        public event ChangeMemDivEventHandler ChangeMemDivHandler;
        public event DelMemMapEventHandler DelMemMapHandler;
        public event ChangeMemStateEventHandler ChangeMemStateHandler;

        /// <summary>
        /// Image indices into the tree's image list: divisions use image 0 and entries use image 1.
        /// </summary>
        private int MemMapImgIndex = 1;
        private int DivisionImgIndex = 0;
        private const string SettingsFileName = "MemMapParamsForm.xml";
        private const string MemoryMapTagName = "MemoryMap";

        /// <summary>
        /// The setter returns early on the same value. Otherwise it enables or disables the
        /// add-entry and delete-division commands, selects the division's node with AfterSelect
        /// detached, and raises ChangeMemDiv only for a non-null division. It always ends by
        /// clearing CurrentMemInfo, so any caller that sets both must set the division first.
        /// </summary>
        public MemDivision CurrentDivision
        {
            get { return m_CurrentDivision; }
            set
            {
                if (m_CurrentDivision == value) return;
                m_CurrentDivision = value;
                if (m_CurrentDivision == null)
                {
                    toolStripButtonAddMem.Enabled = toolStripMenuItemAddMemMap.Visible =
                        toolStripButtonDelDiv.Enabled = toolStripMenuItemDeleteDevision.Visible = false;
                }
                else
                {
                    toolStripButtonAddMem.Enabled = toolStripMenuItemAddMemMap.Visible =
                        toolStripButtonDelDiv.Enabled = toolStripMenuItemDeleteDevision.Visible = true;
                    treeViewDivisions.AfterSelect -= treeViewDivisions_AfterSelect;
                    treeViewDivisions.SelectedNode = FindNodeByTag(treeViewDivisions.Nodes, CurrentDivision);
                    treeViewDivisions.AfterSelect += treeViewDivisions_AfterSelect;
                    OnChangeMemDiv(new MemDivEventArgs(m_CurrentDivision));
                }
                CurrentMemInfo = null;
            }
        }

        private readonly List<MemDivision> m_Divisions = new List<MemDivision>();
        /// <summary>
        /// Mode names passed to the entry editor; their order is the index order the editor sees,
        /// and InitializeForm rewrites all four entries.
        /// </summary>
        private readonly string[] m_Modes =
        {
            Melrevio.Common.Properties.Resources.Melrevio_ARM_MemMapModeWord,
            Melrevio.Common.Properties.Resources.Melrevio_ARM_MemMapModeDoubleDirect,
            Melrevio.Common.Properties.Resources.Melrevio_ARM_MemMapModeDoubleInverse, "float"
        };

        /// <summary>
        /// The early return applies only to a repeated non-null value, so assigning null again
        /// still disables the entry commands. A non-null entry has its node selected with
        /// AfterSelect detached, so CurrentDivision is not changed here.
        /// </summary>
        public MemMapInfo CurrentMemInfo
        {
            get { return m_CurrentMemInfo; }
            set
            {
                if (m_CurrentMemInfo == value && value != null) return;
                m_CurrentMemInfo = value;
                if (m_CurrentMemInfo == null)
                {
                    toolStripButtonDelMem.Enabled = toolStripMenuItemDeleteMemMap.Visible =
                        toolStripButtonEditMem.Enabled = toolStripMenuItemEditMemMap.Visible = toolStripButtonPauseMem.Enabled = toolStripMenuItemPauseMem.Visible = false;
                }
                else
                {
                    toolStripButtonDelMem.Enabled = toolStripMenuItemDeleteMemMap.Visible =
                        toolStripButtonEditMem.Enabled = toolStripMenuItemEditMemMap.Visible = toolStripButtonPauseMem.Enabled = toolStripMenuItemPauseMem.Visible = true;
                    treeViewDivisions.AfterSelect -= treeViewDivisions_AfterSelect;
                    treeViewDivisions.SelectedNode = FindNodeByTag(treeViewDivisions.Nodes, CurrentMemInfo);
                    treeViewDivisions.AfterSelect += treeViewDivisions_AfterSelect;
                }
            }
        }

        /// <summary>
        /// Setting the terminal also selects the first root node, which through AfterSelect makes
        /// it the current division.
        /// </summary>
        public Terminal Term
        {
            get
            {
                return m_Term;
            }
            set
            {
                m_Term = value;
                SelectDefault();
            }
        }
        private Terminal m_Term;
        private Font m_UserFont;

        public Font UserFont
        {
            get
            {
                return m_UserFont;
            }
            set
            {
                // The font is kept for the entry editor and also applied to this form.
                m_UserFont = value;
                Font = value;
            }
        }

        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }
        private MemDivision m_CurrentDivision;
        private MemMapInfo m_CurrentMemInfo;
        private string m_FormSettingsFileName = string.Empty;

        public MemMapParamsForm(string settingsprofile)
        {
            InitializeComponent();
            // The settings path is the profile folder joined with the fixed file name, for example
            // profile "p" gives "p" + separator + "MemMapParamsForm.xml".
            FormSettingsFileName = settingsprofile + System.IO.Path.DirectorySeparatorChar + SettingsFileName;
            InitializeForm();
            TabText = Melrevio.ARM.Properties.Resources.MemMapParamsFormHeader;
        }

        private void InitializeForm()
        {
            m_Modes[0] = Melrevio.Common.Properties.Resources.Melrevio_ARM_MemMapModeWord;
            m_Modes[1] = Melrevio.Common.Properties.Resources.Melrevio_ARM_MemMapModeDoubleDirect;
            m_Modes[2] = Melrevio.Common.Properties.Resources.Melrevio_ARM_MemMapModeDoubleInverse;
            m_Modes[3] = "Float";
        }

        /// <summary>
        /// Raises the delete event for each entry of the current division only; entries of other
        /// divisions raise nothing, and nothing happens when no division is current.
        /// </summary>
        public void DisposeResources()
        {
            if (m_CurrentDivision == null) return;
            for (int i = 0; i < m_CurrentDivision.Count; i++) OnDelMemMapInfo(new DelMemInfoEventArgs(m_CurrentDivision[i]));
        }



        /// <summary>
        /// Each division writes itself into the MemoryMap element. If building fails, an error is
        /// shown and the file is not written, so an existing file stays as it was; exceptions from
        /// the final Save are not caught here.
        /// </summary>
        public void SaveMemoryMap(string fileName)
        {
            var document = new XmlDocument();
            document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));

            try
            {
                XmlElement elementMemoryMap = document.CreateElement(MemoryMapTagName);
                foreach (MemDivision md in m_Divisions) md.Save(elementMemoryMap);
                document.AppendChild(elementMemoryMap);
            }
            catch (Exception ex)
            {
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_MemMapErrorMapSaving, ex);
                return;
            }
            document.Save(fileName);
        }

        public void LoadMemoryMap(string fileName)
        {
            var document = new XmlDocument();
            // With no resolver, external resources referenced by the file are not fetched while
            // loading.
            document.XmlResolver = null;
            try
            {
                // The list is cleared together with the tree, only once a MemoryMap element has
                // been read. When loading fails both keep their old contents.
                document.Load(fileName);
                // The indexer returns null when no MemoryMap element exists, which leaves the
                // current map untouched.
                var node = document.GetElementsByTagName(MemoryMapTagName)[0];
                if (node != null)
                {
                    m_Divisions.Clear();
                    treeViewDivisions.Nodes.Clear();
                    for (int i = 0; i < node.ChildNodes.Count; i++)
                    {
                        var memdiv = new MemDivision();
                        memdiv.Load(node.ChildNodes[i]);
                        m_Divisions.Add(memdiv);

                        // Each division gets a root node tagged with it, and each of its entries
                        // gets a child node tagged with the entry, in stored order.
                        TreeNode parent = treeViewDivisions.Nodes.Add(string.Empty, memdiv.Name, DivisionImgIndex, DivisionImgIndex);
                        parent.Tag = memdiv;
                        for (int j = 0; j < memdiv.Count; j++)
                            parent.Nodes.Add(string.Empty, memdiv[j].Name, MemMapImgIndex, MemMapImgIndex).Tag = memdiv[j];
                    }

                    // Every loaded entry's control is wired to the same selection and double-click
                    // handlers that new entries receive; no AddMemMap event is raised for loaded
                    // entries.
                    foreach (var memdiv in m_Divisions)
                    {
                        for (int j = 0; j < memdiv.Count; j++)
                        {
                            memdiv[j].Control.SelectControlHandler += Control_SelectControlHandler;
                            memdiv[j].Control.DoubleClickControlHandler += Control_DoubleClickControlHandler;
                        }
                    }
                }
                // The loaded document is written back to the same file, whether or not a MemoryMap
                // element was found.
                document.Save(fileName);
            }
            catch (Exception ex)
            {
                Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_MemMapErrorMapLoading, ex);
            }
        }

        /// <summary>
        /// Proposes the first free name: the base name, then base_1, base_2 and so on. For example,
        /// if "base" and "base_1" exist, i counts 0, 1, 2 and "base_2" is offered. The dialog
        /// reopens after each duplicate until a unique name is accepted or it is cancelled.
        /// </summary>
        private void toolStripButtonAddDiv_Click(object sender, EventArgs e)
        {
            using (var vef = new ValueEditorForm(null, null, null, null))
            {
                vef.Type = ValueEditorForm.ValueType.STRING;
                var name = Melrevio.Common.Properties.Resources.Melrevio_ARM_MemMapStrDivision;
                int i = 0;
                while (m_Divisions.Any(div => div.Name == (name + (i == 0 ? string.Empty : "_" + i)))) i++;
                vef.Value = name + (i == 0 ? string.Empty : "_" + i);
                while (vef.ShowDialog() == DialogResult.OK)
                {
                    if (vef.Value == null) return;
                    if (m_Divisions.Any(div => div.Name == vef.Value.ToString()))
                    {
                        Melrevio.Common.Common.ShowError(ARM.Properties.Resources.DivisionWithSameNameExist);
                    }
                    else
                    {
                        var newDiv = new MemDivision { Name = vef.Value.ToString() };

                        //создаём в дереве
                        var parent = treeViewDivisions.Nodes.Add(string.Empty, newDiv.Name, DivisionImgIndex, DivisionImgIndex);
                        parent.Tag = newDiv;
                        // Selecting the new node fires AfterSelect, which makes the new division
                        // current before it is added to the list.
                        treeViewDivisions.SelectedNode = parent;
                        //создаём во внутреннем списке
                        m_Divisions.Add(newDiv);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search that compares Tag by reference and returns the first match in
        /// pre-order, or null when nothing matches.
        /// </summary>
        private TreeNode FindNodeByTag(TreeNodeCollection nodes, object tag)
        {
            if (nodes == null) return null;
            foreach (TreeNode tn in nodes)
            {
                if (tn.Tag == tag) return tn;
                var ftn = FindNodeByTag(tn.Nodes, tag);
                if (ftn != null) return ftn;
            }
            return null;
        }

        /// <summary>
        /// After confirmation, each entry that has a control loses its tree node and has its
        /// control disposed, and every entry, with or without a control, raises the delete event.
        /// </summary>
        private void toolStripButtonDelDiv_Click(object sender, EventArgs e)
        {
            if (CurrentDivision == null) return;
            if (Melrevio.Common.Common.ShowInfoYesNo(ARM.Properties.Resources.DeleteDivisionQuestion) != DialogResult.Yes) return;
            for (int i = 0; i < CurrentDivision.Count; i++)
            {
                if ((CurrentDivision[i] != null) && (CurrentDivision[i].Control != null))
                {
                    //удаляем из контрола дерева, если хоть что-то находим
                    var mmi = FindNodeByTag(treeViewDivisions.Nodes, CurrentDivision[i]);
                    treeViewDivisions.Nodes.Remove(mmi);
                    CurrentDivision[i].Control.Dispose();
                }
                OnDelMemMapInfo(new DelMemInfoEventArgs(CurrentDivision[i]));
            }
            // AfterSelect is detached while the division node is removed so the tree's automatic
            // reselection does not change the current objects mid-delete.
            treeViewDivisions.AfterSelect -= treeViewDivisions_AfterSelect;
            treeViewDivisions.Nodes.Remove(FindNodeByTag(treeViewDivisions.Nodes, CurrentDivision));
            treeViewDivisions.AfterSelect += treeViewDivisions_AfterSelect;
            //грохаем из внутренних списков
            m_Divisions.Remove(CurrentDivision);
            // The first remaining division becomes current; with none left, null disables the
            // division-level commands and clears the entry.
            CurrentDivision = m_Divisions.Count > 0 ? m_Divisions[0] : null;
        }

        /// <summary>
        /// Deletion proceeds only when the selected node holds exactly the current entry, so a
        /// stale CurrentMemInfo cannot delete something other than what the user sees.
        /// </summary>
        private void toolStripButtonDelMem_Click(object sender, EventArgs e)
        {
            if ((CurrentMemInfo == null) || (CurrentDivision == null)) return;
            if (!(treeViewDivisions.SelectedNode.Tag is MemoryMap.MemMapInfo) ||
                   (CurrentMemInfo != (MemoryMap.MemMapInfo)treeViewDivisions.SelectedNode.Tag)) return;
            if (Melrevio.Common.Common.ShowInfoYesNo(ARM.Properties.Resources.DeleteMemPartQuestion) != DialogResult.Yes) return;
            //удаляем из контрола дерева, если хоть что-то находим
            var mmi = FindNodeByTag(treeViewDivisions.Nodes, CurrentMemInfo);
            treeViewDivisions.AfterSelect -= treeViewDivisions_AfterSelect;
            if (mmi != null) treeViewDivisions.Nodes.Remove(FindNodeByTag(treeViewDivisions.Nodes, CurrentMemInfo));
            treeViewDivisions.AfterSelect += treeViewDivisions_AfterSelect;
            //грохаем из внутренних списков
            CurrentDivision.Del(CurrentMemInfo);
            OnDelMemMapInfo(new DelMemInfoEventArgs(CurrentMemInfo));
            // After deletion the division's first remaining entry becomes current, or null when
            // the division is now empty.
            CurrentMemInfo = CurrentDivision.Count > 0 ? CurrentDivision[0] : null;
        }
        /// <summary>
        /// Toggles the current entry between running and stopped; any state other than MEM_START
        /// counts as stopped and is switched to MEM_START.
        /// </summary>
        private void toolStripButtonPauseMem_Click(object sender, EventArgs e)
        {
            if (CurrentMemInfo == null)
            {
                DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_ParmaIsNull +
                                                         string.Format(Melrevio.Common.Properties.Resources.Core_ModuleMethod, "MemMapParamsForm.cs", "toolStripButtonPauseMem_Click()"), DebugLevel.Critical);
                return;
            }
            if (CurrentMemInfo.State == MemoryMap.MemState.MEM_START)
            {
                // The event is raised before State is written, so handlers see the old state on
                // the entry and the new one in NewState.
                OnChangeMemState(new ChangeMemStateEventArgs(CurrentMemInfo, MemoryMap.MemState.MEM_STOP));
                CurrentMemInfo.State = MemoryMap.MemState.MEM_STOP;
            }
            else
            {
                OnChangeMemState(new ChangeMemStateEventArgs(CurrentMemInfo, MemoryMap.MemState.MEM_START));
                CurrentMemInfo.State = MemoryMap.MemState.MEM_START;
            }
        }
        private void OnAddMemMap(MemMapEventArgs e)
        {
            if (AddMemMapHandler != null) AddMemMapHandler(this, e);
        }

        private void OnChangeMemDiv(MemDivEventArgs e)
        {
            if (ChangeMemDivHandler != null) ChangeMemDivHandler(this, e);
        }

        private void OnChangeMemState(ChangeMemStateEventArgs e)
        {
            if (ChangeMemStateHandler != null) ChangeMemStateHandler(this, e);
        }

        private void OnDelMemMapInfo(DelMemInfoEventArgs e)
        {
            if (DelMemMapHandler != null) DelMemMapHandler(this, e);
        }

        /// <summary>
        /// Clicking an entry's control makes it current, which also selects its tree node.
        /// </summary>
        private void Control_SelectControlHandler(object sender, MemMapUC.SelectControlEventArgs e)
        {
            var control = sender as MemMapUC;
            if (control == null) return;
            CurrentMemInfo = control.MemInfo;
        }

        /// <summary>
        /// Double-clicking an entry's control makes it current and then opens the same editor as
        /// double-clicking its tree node.
        /// </summary>
        private void Control_DoubleClickControlHandler(object sender, EventArgs e)
        {
            var control = sender as MemMapUC;
            if (control == null) return;
            CurrentMemInfo = control.MemInfo;
            treeViewDivisions_DoubleClick(this, new EventArgs());
        }

        private void MemMapParamsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close request is cancelled, so the form and its tree stay alive for the life
            // of the docking host.
            e.Cancel = true;
        }

        /// <summary>
        /// Plain holders for event data; they do not derive from EventArgs and expose public
        /// fields.
        /// </summary>
        public class MemMapEventArgs
        {
            public MemMapEventArgs(MemoryMap.MemMapInfo meminfo)
            {
                MemInfo = meminfo;
            }
            public MemoryMap.MemMapInfo MemInfo;
        }

        public class MemDivEventArgs
        {
            public MemDivEventArgs(MemDivision memdiv)
            {
                MemDiv = memdiv;
            }
            public MemDivision MemDiv;
        }

        public class DelMemInfoEventArgs
        {
            public DelMemInfoEventArgs(MemoryMap.MemMapInfo meminfo)
            {
                MemInfo = meminfo;
            }
            public MemoryMap.MemMapInfo MemInfo;
        }

        /// <summary>
        /// Carries the entry and the state it is being switched to; the entry's own State may still
        /// hold the previous value.
        /// </summary>
        public class ChangeMemStateEventArgs
        {
            public ChangeMemStateEventArgs(MemoryMap.MemMapInfo meminfo, Melrevio.ARMLib.MemoryMap.MemState newstate)
            {
                MemInfo = meminfo;
                NewState = newstate;
            }
            public MemoryMap.MemMapInfo MemInfo;
            public MemoryMap.MemState NewState;
        }

        public delegate void AddMemMapEventHandler(object sender, MemMapEventArgs e);
        public delegate void ChangeMemDivEventHandler(object sender, MemDivEventArgs e);
        public delegate void ChangeMemStateEventHandler(object sender, ChangeMemStateEventArgs e);
        public delegate void DelMemMapEventHandler(object sender, DelMemInfoEventArgs e);

        /// <summary>
        /// Selecting the first root node fires AfterSelect normally, making that division current;
        /// an empty tree is left alone.
        /// </summary>
        internal void SelectDefault()
        {
            if (treeViewDivisions.Nodes.Count > 0)
                treeViewDivisions.SelectedNode = treeViewDivisions.Nodes[0];
        }
        /// <summary>
        /// Sets the entry commands from memButtonsEnabled and the delete-division commands from
        /// divButtonsEnabled, both false by default; menu items get both Enabled and Visible, while
        /// the add commands are left unchanged.
        /// </summary>
        private void SetEnableButtons(bool divButtonsEnabled = false, bool memButtonsEnabled = false)
        {
            toolStripButtonDelMem.Enabled = toolStripButtonEditMem.Enabled =
                toolStripMenuItemDeleteMemMap.Enabled = toolStripMenuItemEditMemMap.Enabled =
                toolStripMenuItemDeleteMemMap.Visible = toolStripMenuItemEditMemMap.Visible = toolStripButtonPauseMem.Enabled =
                    toolStripMenuItemPauseMem.Enabled = toolStripMenuItemPauseMem.Visible = memButtonsEnabled;
            toolStripButtonDelDiv.Enabled = toolStripMenuItemDeleteDevision.Enabled = toolStripMenuItemDeleteDevision.Visible = divButtonsEnabled;
        }

        /// <summary>
        /// An entry node sets its parent's division first and then the entry, because setting the
        /// division clears the entry. A division node clears the entry, and nodes with other tags
        /// are ignored.
        /// </summary>
        private void treeViewDivisions_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == null) return;
            if (e.Node.Tag is MemoryMap.MemMapInfo && e.Node.Parent != null)
            {
                CurrentDivision = (MemoryMap.MemDivision)e.Node.Parent.Tag;
                CurrentMemInfo = (MemoryMap.MemMapInfo)e.Node.Tag;
            }
            else
                if (e.Node.Tag is MemoryMap.MemDivision)
                {
                    CurrentDivision = (MemDivision)e.Node.Tag;
                    CurrentMemInfo = null;
                }
        }

        /// <summary>
        /// Runs only when the selected node holds the current entry and a division is current; the
        /// toolbar and context menu edit commands use this handler too.
        /// </summary>
        private void treeViewDivisions_DoubleClick(object sender, EventArgs e)
        {
            if (treeViewDivisions.SelectedNode == null || !(treeViewDivisions.SelectedNode.Tag is MemoryMap.MemMapInfo) ||
                CurrentMemInfo != (treeViewDivisions.SelectedNode.Tag as MemoryMap.MemMapInfo) || CurrentDivision == null) return;

            using (var mimf = new MemMapInfoForm(m_Modes, CurrentMemInfo, m_Term))
            {
                mimf.UserFont = UserFont;

                //останавливаем работу прибора
                OnChangeMemState(new ChangeMemStateEventArgs(CurrentMemInfo, MemoryMap.MemState.MEM_STOP));
                CurrentMemInfo.State = MemoryMap.MemState.MEM_STOP;

                if (mimf.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        var tn = FindNodeByTag(treeViewDivisions.Nodes, CurrentMemInfo);
                        if (tn != null)
                        {
                            // The node text is refreshed from the entry's Name so a rename made in
                            // the dialog shows in the tree.
                            tn.Text = CurrentMemInfo.Name;
                        }

                        //включаем работу прибора
                        OnChangeMemState(new ChangeMemStateEventArgs(CurrentMemInfo, MemoryMap.MemState.MEM_START));
                        CurrentMemInfo.State = MemoryMap.MemState.MEM_START;

                    }
                    catch (Exception)
                    {
                        Melrevio.Common.Common.ShowError(ARM.Properties.Resources.CanNonSaveMemMapParameters);
                    }
                }
                else
                {
                    //включаем работу прибора
                    OnChangeMemState(new ChangeMemStateEventArgs(CurrentMemInfo, MemoryMap.MemState.MEM_START));
                    CurrentMemInfo.State = MemoryMap.MemState.MEM_START;
                }
            }
        }

        /// <summary>
        /// Needs a current division; the add command is only enabled or visible while one is set.
        /// Nothing is created in the tree or the division unless the dialog returns OK.
        /// </summary>
        private void toolStripButtonAddMem_Click(object sender, EventArgs e)
        {
            var newMemInfo = new MemoryMap.MemMapInfo();
            using (var mimf = new MemMapInfoForm(m_Modes, newMemInfo, m_Term))
            {
                if (mimf.ShowDialog() != DialogResult.OK) return;
                //добавление прошло успешно, однако нужно добавить его ещё и в дерево
                CurrentMemInfo = newMemInfo;
                // The new control is docked to the top, receives the same selection and
                // double-click handlers as loaded entries, and points back to its entry.
                var uc = new MemMapUC() { Dock = DockStyle.Top };
                CurrentMemInfo.Control = uc;
                CurrentMemInfo.Control.SelectControlHandler += Control_SelectControlHandler;
                CurrentMemInfo.Control.DoubleClickControlHandler += Control_DoubleClickControlHandler;
                uc.MemInfo = CurrentMemInfo;
                CurrentDivision.Add(CurrentMemInfo);
                TreeNode parent = FindNodeByTag(treeViewDivisions.Nodes, CurrentDivision);
                if (parent != null)
                {
                    var node = parent.Nodes.Add(string.Empty, CurrentMemInfo.Name, MemMapImgIndex, MemMapImgIndex);
                    node.Tag = CurrentMemInfo;
                    parent.Expand();
                    // Selecting the new node fires AfterSelect, which assigns the same division
                    // and entry again.
                    treeViewDivisions.SelectedNode = node;
                }
                // Listeners are told about the entry only after it is in the division and in the
                // tree.
                OnAddMemMap(new MemMapEventArgs(CurrentMemInfo));
            }

        }
    }
}
