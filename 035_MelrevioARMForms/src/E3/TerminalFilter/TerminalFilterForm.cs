/*
 * Shows stations and their terminals as a checkable two-level tree and converts the checked
 * terminals to and from a "id<->name;id<->name" string. The constructor only stores the connection
 * list. Setting Terminals subscribes to the filter's completion event and then passes that list to
 * the filter's Update, so the constructor must run first. When the event fires, the handler adds
 * station nodes (untagged) and terminal nodes (tagged with their TermInfo), then applies the
 * stored selection string again. This lets a selection assigned before the tree is filled still
 * take effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Filter;
using Melrevio.Common;
using NLog;

namespace Melrevio.ARMForms.E3.TerminalFilter
{
    public partial class TerminalFilterForm : Form
    {
        /// <summary>
        /// Positions in imageList1, whose designer keys are the station image at 0 and the terminal
        /// image at 1.
        /// </summary>
        private const int StationImageIndex = 0;
        private const int TerminalImageIndex = 1;

        private List<TCPConnection> _tcpConnections;

        private Melrevio.ARMLib.Filter.TerminalFilter _terminalFilter;

        /// <summary>
        /// The last string given to SelectedTerminals, kept so the completion handler can apply it
        /// once the nodes exist.
        /// </summary>
        private string _selectedTerminals;
 
        /// <summary>
        /// The handler is attached before Update is called, so a completion raised from inside
        /// Update still reaches it. Assigning null only stores null.
        /// </summary>
        public ARMLib.Filter.TerminalFilter Terminals
        {
            set
            {
                _terminalFilter = value;

                if (_terminalFilter != null)
                {
                    _terminalFilter.TerminalInfoCompleteHandler += _terminalFilter_TerminalInfoCompleteHandler;
                    _terminalFilter.Update(_tcpConnections);
                }
            }
            get { return _terminalFilter; }
        }

        public string SelectedTerminals
        {
            set
            {
                _selectedTerminals = value;
                SetSelectedTerminals(_selectedTerminals);
            }
            // Only untagged top-level nodes are treated as stations, and their checked children
            // give the TermInfo values. For example, terminals 5 "A" and 12 "B" become
            // "5<->A;12<->B", and nothing checked gives an empty string.
            get
            {
                List<TermInfo> terminals = new List<TermInfo>();

                foreach (TreeNode node in treeView.Nodes)
                {
                    if (node.Tag == null)
                    {
                        foreach (TreeNode terminalNode in node.Nodes)
                            if (terminalNode.Checked)
                                terminals.Add(terminalNode.Tag as TermInfo);
                    }
                }

                var comboBoxItems = terminals.Select(terminal => string.Format("{0}<->{1}",
                        terminal.TERM_ID_,
                        terminal.CZG_NAME_));

                string selectedTerminals = string.Join(";", comboBoxItems);

                return selectedTerminals;
            }
        }

        /// <summary>
        /// Only the text before "&lt;-&gt;" matters; the name part is ignored, and terminals that
        /// are already checked stay checked. For example, "5&lt;-&gt;A;;x&lt;-&gt;B" splits into
        /// "5&lt;-&gt;A" and "x&lt;-&gt;B": 5 is selected, and "x" fails TryParse and is skipped. A
        /// null or empty string does nothing.
        /// </summary>
        private void SetSelectedTerminals(string selectedTerminals)
        {
            if (string.IsNullOrEmpty(selectedTerminals))
                return;

            string[] terminals = selectedTerminals.Split(new string[] {";"}, StringSplitOptions.RemoveEmptyEntries);
            foreach (string terminal in terminals)
            {
                string[] item = terminal.Split(new string[] {"<->"}, StringSplitOptions.RemoveEmptyEntries);
                if (item.Length == 0) continue;

                try
                {
                    int termId;
                    if (int.TryParse(item[0], out termId))
                        Select(termId);
                }
                catch (Exception e)
                {
                    Log.Info(e.Message);
                }
            }
        }

        /// <summary>
        /// Every terminal node with this id is checked, under every station. Setting Checked raises
        /// AfterCheck, which then updates the parent station's box.
        /// </summary>
        private void Select(int termId)
        {
            foreach (TreeNode node in treeView.Nodes)
            {
                if (node.Tag == null)
                    foreach (TreeNode terminalNode in node.Nodes)
                    {
                        if (((terminalNode.Tag as TermInfo)?.TERM_ID_) == termId)
                            terminalNode.Checked = true;
                    }
            }
        }

        readonly Logger Log = LogManager.GetLogger("Melrevio.ARM");
        public TerminalFilterForm(List<TCPConnection> connections)
        {
            InitializeComponent();

            _tcpConnections = connections;
        }

        /// <summary>
        /// The tree is built from AllToFilterTerminals. A station is found by exact PROTECT_OBJ_
        /// text, and a terminal by its label, the id padded to three digits plus NAME_, so id 7
        /// "Gate" becomes "007 Gate". Existing labels are skipped, so repeated completions add no
        /// duplicates.
        /// </summary>
        private void _terminalFilter_TerminalInfoCompleteHandler(object sender, EventArgs e)
        {
            UUtils.ControlUtils.InvokeControlAction(
                treeView,
                tv =>
            {
                foreach (Common.TermInfo terminal in _terminalFilter.AllToFilterTerminals)
                {
                    TreeNode node = tv.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text.Equals(terminal.PROTECT_OBJ_));

                    if (node == null)
                    {
                        node = tv.Nodes.Add(terminal.PROTECT_OBJ_);
                        node.SelectedImageIndex = node.ImageIndex = StationImageIndex;
                    }

                    string name = string.Format("{0} {1}", terminal.TERM_ID_.ToString().PadLeft(3, '0'), terminal.NAME_);

                    if (!node.Nodes.Cast<TreeNode>().Any(tn => tn.Text == name))
                    {
                        TreeNode newNode = node.Nodes.Add(name);
                        newNode.SelectedImageIndex = newNode.ImageIndex = TerminalImageIndex;
                        newNode.Tag = terminal;
                    }
                }
                SetSelectedTerminals(_selectedTerminals);
            });
        }

        private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // The handler detaches itself while it changes other boxes, so those changes do not
            // raise AfterCheck back into it. It is attached again at the end.
            treeView.AfterCheck -= treeView_AfterCheck;

            if (e.Node.Tag == null) // stationNode
            {
                foreach (TreeNode terminalNode in e.Node.Nodes)
                {
                    terminalNode.Checked = e.Node.Checked;
                }
            }
            else // terminalNode
            {
                // A terminal's station becomes checked only when all of its terminals are checked.
                // Unchecking any one terminal unchecks the station.
                if (e.Node.Parent != null)
                {
                    bool check = true;
                    foreach (TreeNode node in e.Node.Parent.Nodes)
                    {
                        if (node.Checked == false)
                        {
                            check = false;
                            break;
                        }
                    }

                    e.Node.Parent.Checked = check;
                }
            }

            treeView.AfterCheck += treeView_AfterCheck;
        }

        /// <summary>
        /// Each station change fires AfterCheck, which copies the state down to that station's
        /// terminals.
        /// </summary>
        private void toolStripButtonSelectAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode stationNode in treeView.Nodes)
            {
                stationNode.Checked = true;
            }
        }

        private void toolStripButtonDeleteAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode stationNode in treeView.Nodes)
            {
                stationNode.Checked = false;
            }
        }
    }
}
