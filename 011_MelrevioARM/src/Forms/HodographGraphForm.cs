/*
 * Hosts a list of Graph objects in a docked window, placing each one's control in a flow layout
 * panel and sizing it to fill the panel less twice the panel's margin. Setting a new non-null
 * configuration clears every area and installs a single LocusGraph. Incoming byte data goes to
 * each area that is a ProtectGraphic. The scale is read from the first area and written to every
 * LocusGraph area. Adding, removing, resizing and showing all rerun the sizing and then invalidate
 * every control.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARM.ARMGraph;
using Melrevio.CZGLib.CZG;
using Melrevio.Common;
using WeifenLuo.WinFormsUI.Docking;


namespace Melrevio.ARM.Forms
{
    public partial class HodographGraphForm : DockContent, IFontSupport
    {

        CZGConfig m_czgConfig;
        public CZGConfig czgConfig
        {
            get { return m_czgConfig; }
            set
            {
                // Only a changed reference rebuilds the areas; assigning null clears the stored
                // config but keeps the existing graphs.
                if (m_czgConfig != value)
                {
                    m_czgConfig = value;
                    if (m_czgConfig != null)
                    {
                        // Removing index 0 repeatedly works because RemoveArea shrinks GraphArea
                        // each time; a foreach over the list would throw once the list changed.
                        while (GraphArea.Count > 0)
                            RemoveArea(GraphArea[0]);

                        Panel panel = new Panel();
                        Locus = new LocusGraph(panel);
                        AddArea(Locus);
                    }
                }
            }
        }

        Font m_UserFont;
        public Font UserFont
        {
            get { return m_UserFont; }
            set { m_UserFont = value; this.Font = value; }
        }

        public LocusGraph Locus;

        public double ScaleGraph
        {
            get
            {               var locus = GraphArea.FirstOrDefault() as LocusGraph;
                if (locus != null)
                    return locus.ScaleXY;
                return 1;
            }
            set
            {
                foreach (LocusGraph locus in GraphArea.OfType<LocusGraph>())
                    locus.ScaleXY = value;
            }
        }

        public List<Graph> GraphArea = new List<Graph>();

        public HodographGraphForm()
        {
            InitializeComponent();
        }

        private void HodographGraphForm_Resize(object sender, System.EventArgs e)
        {
            foreach (var g in GraphArea)
            {
                // Shifting left by one doubles the margin, so a 300-pixel-wide panel with a margin
                // of 3 gives each control a width of 294.
                g.GraphControl.Width = flowLayoutPanel.Width - (flowLayoutPanel.Margin.All << 1);
                g.GraphControl.Height = flowLayoutPanel.Height - (flowLayoutPanel.Margin.All << 1);
            }
            UpdateAreas();
        }

        public void AddArea(Graph graph)
        {
            // Duplicates are ignored, so a graph's control enters the panel at most once.
            if (!GraphArea.Contains(graph))
            {
                GraphArea.Add(graph);
                flowLayoutPanel.Controls.Add(graph.GraphControl);
                HodographGraphForm_Resize(this, System.EventArgs.Empty);
            }
        }

        public void RemoveArea(Graph graph)
        {
            GraphArea.Remove(graph);
            if (flowLayoutPanel.Controls.Contains(graph.GraphControl))
                flowLayoutPanel.Controls.Remove(graph.GraphControl);
            // Sizing reruns even when the graph was not in the list.
            HodographGraphForm_Resize(this, System.EventArgs.Empty);
        }

        public void UpdateAreas()
        {
            foreach (Graph g in GraphArea)
                g.GraphControl.Invalidate();
        }

        public void HandleData(CZGConfig config, List<byte> data)
        {
            // Graphs that are not ProtectGraphic never receive the bytes.
            foreach (ProtectGraphic locus in GraphArea.OfType<ProtectGraphic>())
                locus.Visit(data);
        }

        private void HodographGraphForm_Shown(object sender, System.EventArgs e)
        {
            HodographGraphForm_Resize(this, System.EventArgs.Empty);
        }
    }
}
