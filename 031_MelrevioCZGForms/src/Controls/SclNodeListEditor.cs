using System;
using System.Linq;
using System.Windows.Forms;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Intefaces;

namespace Melrevio.CZGForms.Controls
{
    /// <summary>
    /// Panel of a model node's tab in the SCL model editor: the node's elements (name, kind,
    /// description), one row each. A double-click raises SelectNodeHandler with that element.
    /// </summary>
    public class SclNodeListEditor : UserControl, IUpdatable
    {
        private readonly ListView listView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
        private BaseElement61850 node;

        /// <summary>Called after any change the panel makes to the model.</summary>
        public Action OnSnapshot;

        /// <summary>Raised on a double-click; the sender is the element of the row.</summary>
        public event EventHandler SelectNodeHandler;

        public SclNodeListEditor()
        {
            listView.Columns.Add("Name", 200);
            listView.Columns.Add("Type", 120);
            listView.Columns.Add("Description", 300);
            listView.DoubleClick += (s, e) =>
            {
                var element = listView.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag).FirstOrDefault();
                if (element != null)
                    SelectNodeHandler?.Invoke(element, EventArgs.Empty);
            };
            Controls.Add(listView);
        }

        public BaseElement61850 Node
        {
            get { return node; }
            set { node = value; UpdateView(); }
        }

        public void UpdateView()
        {
            listView.BeginUpdate();
            listView.Items.Clear();
            if (node != null)
                foreach (var element in node.SubElements)
                    listView.Items.Add(new ListViewItem(new[] { element.Name, element.Node61850Type.ToString(), element.Desc }) { Tag = element });
            listView.EndUpdate();
        }
    }

    /// <summary>Data set tab: its members (FCDA).</summary>
    public class DatasetEditor : SclNodeListEditor { }

    /// <summary>SCL header tab: its history items.</summary>
    public class SCLHeaderEditor : SclNodeListEditor { }

    /// <summary>Inputs/subscription tab: its external references.</summary>
    public class SCLExtRefEditor : SclNodeListEditor { }

    /// <summary>Control block tab.</summary>
    public class SCLSettingsControlEditor : SclNodeListEditor { }

    /// <summary>Report enabling tab: its client logical nodes.</summary>
    public class SCLRptEnableEditor : SclNodeListEditor { }
}
