/*
 * A tab page that places each supplied IUpdatable control in its own collapsible panel, with
 * splitters between them, and adds one more collapsible panel holding a property grid for the
 * current node. Setting Node passes it to the grid and to every control, and UpdateView refreshes
 * them all and takes the tab's text, panel title and icon from the node. Edits in the grid raise
 * OnSnapshot.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using IEC61850TreeModel.Intefaces;
using IEC61850TreeModel.Classes.IEC61850Project;
using IEC61850TreeModel.Classes;

namespace Melrevio.CZGForms.Controls
{
    public class Node61850TabPage : TabPage
    {
        /// <summary>
        /// Called after any property grid value changes; when it is null, the change raises
        /// nothing.
        /// </summary>
        public SnapshotDelegate OnSnapshot ;

        private PropGrid propGrid;

        private void Snapshot()
        {
            OnSnapshot?.Invoke();
        }

        public IUpdatable[] Ctrls { get; private set; } 

        private BaseElement61850 node;
        public BaseElement61850 Node
        {
            get { return node; }
            set
            {
                // The grid receives the node first, then every hosted control, all with the same
                // instance.
                propGrid.CurrentElement = node = value;
                foreach (var ctrl in Ctrls)
                    ctrl.Node = node;

            }
        }
        private CollapsablePanel cpProp;

        public Node61850TabPage(params IUpdatable[] ctrls)
        {
            // A null params array becomes an empty one, so the loops and Any checks below never
            // see null.
            Ctrls = ctrls ?? new IUpdatable[0];
            Controls.Add(new Splitter { Dock = DockStyle.Top, Height = 5, BorderStyle = BorderStyle.FixedSingle});
            foreach (var ctrl in Ctrls)
            {
                var cp = new CollapsablePanel();
                cp.Dock = DockStyle.Top;
                cp.Controls.Add((Control) ctrl);
                cp.Title = ctrl.Name;
                ((Control) ctrl).Dock = DockStyle.Fill;
                var line = new Splitter { Dock = DockStyle.Top, Height=5, BorderStyle = BorderStyle.FixedSingle };
                Controls.AddRange(new Control[] {cp, line});
            }

            cpProp = new CollapsablePanel();
            cpProp.Dock = DockStyle.Top;
            propGrid = new PropGrid();
            propGrid.PropertyValueChanged += (sender, args) => 
            {
                Snapshot();
            };
            cpProp.Controls.Add(propGrid);
            propGrid.Dock = DockStyle.Fill;
            Controls.Add(cpProp);
            Resize += OnResize;
        }

        private void OnResize(object sender, EventArgs e)
        {
            // The flag is set on the first run and never cleared in this class, so the sizing
            // below happens on the first Resize only.
            if (flag) return;
            flag = true;
            cpProp.Height = propGrid.NeededHeight;
            if (Ctrls == null || !Ctrls.Any())
                return;
            // The remaining height, after the grid and a 50-pixel margin, is split evenly. For
            // example, 600 with a grid needing 200 and two controls gives 175 each, and collapsed
            // panels keep their size.
            var h = (Height - propGrid.NeededHeight - 50) / Ctrls.Length;
            foreach (var ctrl in Ctrls)
            {
                var cp = ((Control)ctrl).Parent as CollapsablePanel;
                if (cp == null || cp.Collapsed)
                    continue;
                cp.Height = h;
            }
            AutoScroll = true;
        }

        public void UpdateView()
        {
            propGrid.UpdatePropGrid();

            // The grid refreshes even with no node; the controls, title, text and icon are updated
            // only when a node is set.
            if (Node == null) return;
            foreach (var ctrl in Ctrls)
                ctrl.UpdateView();
            cpProp.Title = Node.Name;
            Text = Node.Path;
            ImageIndex = ImageIndexes.GetImageIndexByType(Node.Node61850Type, true);
        }

        private bool flag = false;

        public void Dispose()
        {
            // Hosted controls that implement IDisposable are disposed before the page itself.
            Ctrls.OfType<IDisposable>().ToList().ForEach(x => x.Dispose());
            base.Dispose();
        }
    }
}
