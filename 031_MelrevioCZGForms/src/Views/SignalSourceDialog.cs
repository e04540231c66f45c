/*
 * Dialog that shows the signal sources of a CzgConfig2 as a tree and reports the leaf or leaves
 * the user picks. The caller can run InitializeForm to build the tree; otherwise OnLoad builds it
 * while the tree is still empty. UpdateView runs after every select, check and build, and enables
 * OK only when a usable source is chosen. Only leaves carry a TVItemTag, so SelectedItem and
 * CheckedItems never return group nodes. In checkbox mode, ticking a group ticks its whole
 * subtree.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration.Input;

namespace Melrevio.CZGForms.Views
{
    /// <summary>
    /// Диалог выбора источника сигнала для цепей блока виртуальных входов: дерево входящих GOOSE
    /// (значения, качество, достоверность пакетов) и коммутационных аппаратов (вкл/откл).
    /// Листья дерева несут <see cref="TVItemTag"/> с источником и его параметром.
    /// С флажками (checkBoxes = true) выбирается несколько источников, иначе один.
    /// </summary>
    public class SignalSourceDialog : Form
    {
        private readonly CzgConfig2 _config;
        private readonly TreeView tvSources = new TreeView();
        private readonly Button btnOk = new Button();
        private readonly Button btnCancel = new Button();

        public NLog.Logger Logger { get; set; }

        public ICzgDocumentHostApplication HostApplication { get; set; }

        public SignalSourceDialog(CzgConfigBase config, bool checkBoxes)
        {
            // A configuration that is not a CzgConfig2 leaves _config null, so the tree stays
            // empty and OK stays disabled.
            _config = config as CzgConfig2;
            Text = "Источник сигнала";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            Width = 420;
            Height = 520;
            tvSources.Dock = DockStyle.Fill;
            tvSources.CheckBoxes = checkBoxes;
            tvSources.HideSelection = false;
            tvSources.AfterSelect += (s, e) => UpdateView();
            tvSources.AfterCheck += tvSources_AfterCheck;
            // A double click confirms only in single-choice mode and only on a leaf; setting
            // DialogResult closes the modal form.
            tvSources.NodeMouseDoubleClick += (s, e) => { if (!checkBoxes && e.Node.Tag is TVItemTag) DialogResult = DialogResult.OK; };
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnCancel.Text = "Отмена";
            btnCancel.DialogResult = DialogResult.Cancel;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            panel.Controls.Add(btnCancel);
            panel.Controls.Add(btnOk);
            Controls.Add(tvSources);
            Controls.Add(panel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>Источник, выбранный в дереве (null, если выбран не лист-источник).</summary>
        public TVItemTag SelectedItem
        {
            get { return tvSources.SelectedNode?.Tag as TVItemTag; }
        }

        /// <summary>Источники всех отмеченных листьев, в порядке дерева.</summary>
        public IEnumerable<TVItemTag> CheckedItems
        {
            // AllNodes walks in display order. Ticked group nodes have a null Tag and are dropped
            // by OfType.
            get { return AllNodes(tvSources.Nodes).Where(n => n.Checked).Select(n => n.Tag).OfType<TVItemTag>(); }
        }

        /// <summary>Строит дерево источников по конфигурации.</summary>
        public void InitializeForm()
        {
            tvSources.BeginUpdate();
            tvSources.Nodes.Clear();
            if (_config != null)
            {
                // Each packet adds a node under three parallel groups: values, quality and
                // validity.
                var packets = _config.Iec61850Settings.InGooseSettings.PacketSettings.ToList();
                var goose = tvSources.Nodes.Add("GOOSE");
                var quality = tvSources.Nodes.Add("Качество GOOSE");
                var validity = tvSources.Nodes.Add("Достоверность GOOSE");
                foreach (var packet in packets)
                {
                    var gooseNode = goose.Nodes.Add(packet.Title);
                    var qualityNode = quality.Nodes.Add(packet.Title);
                    foreach (var entry in packet.DataEntries)
                    {
                        // Двухпозиционные значения дают два бита (параметры 1 и 2), остальные - один.
                        bool twoBits = entry.DataType == InGoosePacketDataEntryType.dps || entry.DataType == InGoosePacketDataEntryType.bitstring;
                        // For dps and bitstring entries, an intermediate node named after the
                        // entry holds two leaves with SourceParam 1 and 2, named with the suffixes
                        // "1" and "2". Other types get a single leaf with the default SourceParam.
                        if (twoBits)
                        {
                            var entryNode = gooseNode.Nodes.Add(entry.SourceName);
                            AddLeaf(entryNode.Nodes, entry.SourceName + "1", new TVItemTag(entry) { SourceParam = 1 });
                            AddLeaf(entryNode.Nodes, entry.SourceName + "2", new TVItemTag(entry) { SourceParam = 2 });
                        }
                        else
                            AddLeaf(gooseNode.Nodes, entry.SourceName, new TVItemTag(entry));
                        // Every entry, whatever its type, also gets exactly one quality leaf,
                        // named by the quality entry's own SourceName.
                        var q = new InQualityGoosePacketDataEntry(entry);
                        AddLeaf(qualityNode.Nodes, q.SourceName, new TVItemTag(q));
                    }
                    // Validity is per packet: one leaf under the validity group, titled with the
                    // packet title, with SourceParam 0.
                    var v = new InValidityGoosePacketSettings(packet);
                    AddLeaf(validity.Nodes, packet.Title, new TVItemTag(v) { SourceParam = 0 });
                }
                var switches = tvSources.Nodes.Add("Коммутационные аппараты");
                foreach (CzgSwitchControl control in _config.SwitchControls)
                {
                    // Null entries in SwitchControls are skipped. Each switch gets an "On" leaf
                    // with SourceParam 1 and an "Off" leaf with SourceParam 2.
                    if (control == null) continue;
                    var switchNode = switches.Nodes.Add(control.SourceName);
                    AddLeaf(switchNode.Nodes, control.SourceName + " On", new TVItemTag(control) { SourceParam = 1 });
                    AddLeaf(switchNode.Nodes, control.SourceName + " Off", new TVItemTag(control) { SourceParam = 2 });
                }
            }
            tvSources.EndUpdate();
            // After a rebuild no node is ticked, so in checkbox mode OK starts disabled.
            UpdateView();
        }

        /// <summary>Кнопка OK доступна, когда выбран (или отмечен) хотя бы один источник.</summary>
        public void UpdateView()
        {
            // Checkbox mode judges by ticked leaves and single mode by the selected node, so
            // selecting a group node in single mode disables OK.
            btnOk.Enabled = tvSources.CheckBoxes ? CheckedItems.Any() : SelectedItem != null;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            // The build is skipped when the caller has already run InitializeForm and it produced
            // nodes.
            if (tvSources.Nodes.Count == 0) InitializeForm();
            base.OnLoad(e);
        }

        private static void AddLeaf(TreeNodeCollection nodes, string text, TVItemTag tag)
        {
            nodes.Add(new TreeNode(text) { Tag = tag });
        }

        private bool _checking;

        // Отметка узла-группы отмечает все его листья.
        private void tvSources_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Setting Checked on the children raises AfterCheck again for each child. The flag
            // makes those nested calls return at once, so the outer call sets the whole subtree
            // and UpdateView runs only once.
            if (_checking) return;
            _checking = true;
            foreach (var node in AllNodes(e.Node.Nodes)) node.Checked = e.Node.Checked;
            _checking = false;
            UpdateView();
        }

        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                // Each node is yielded before its children (pre-order), recursing to any depth.
                foreach (var child in AllNodes(node.Nodes)) yield return child;
            }
        }
    }
}
