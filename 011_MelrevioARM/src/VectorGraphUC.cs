/*
 * Lays out up to six graph controls as equal squares in a scrolling flow panel and keeps the list
 * of graphs they belong to. AddArea and RemoveArea change GraphAreas and the panel together, then
 * run the resize handler. That handler picks a square side from the panel's long side, its short
 * side and the graph count, writes the side to every graph, and invalidates all graph controls so
 * they repaint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using Melrevio.ARM.ARMGraph;
using Melrevio.Common;
using System.Linq;

namespace Melrevio.ARM
{
    public class VectorGraphUC : WeifenLuo.WinFormsUI.Docking.DockContent, IFontSupport
    {
        #region Fields

        private Font m_UserFont;

        private IContainer components;

        private FlowLayoutPanel flowLayoutPanel;
        #endregion

        #region Properties

        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                this.Font = value;
            }
        }

        /// <summary>
        /// AddArea keeps each graph in this list at most once; the count selects the layout case in
        /// VectorGraphUC_Resize.
        /// </summary>
        public readonly List<VectorGraph> GraphAreas = new List<VectorGraph>();
        #endregion

        public VectorGraphUC()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The panel fills the form, so its size is the usable area; a square panel counts as
        /// horizontal.
        /// </summary>
        private void VectorGraphUC_Resize(object sender, EventArgs e)
        {
            Boolean m_IsVertical = false;
            if (flowLayoutPanel.Width < flowLayoutPanel.Height)
            {
                m_IsVertical = true;
            }
            
            var panelResolution =   (m_IsVertical) ?  flowLayoutPanel.Height : flowLayoutPanel.Width; /* длинная сторона */
            var panelResolutionAux = (m_IsVertical)?flowLayoutPanel.Width: flowLayoutPanel.Height; /* короткая сторона */
            // Margin.All is the shared margin when all four sides match, otherwise -1.
            var margin = flowLayoutPanel.Margin.All;
            int newHeight = 0;
            // One graph fills the short side; two split the long side and are capped by the short
            // side. Example at 641x465 with margin 3: two graphs give (641-12)/2 = 314, which is
            // under the cap of 459.
            switch (GraphAreas.Count)
            {
                    case 1:
                        newHeight = panelResolutionAux - 2 * margin;
                    break;
                  case 2:  //2 графика
                    newHeight = (panelResolution - 4 * margin )/ 2;
                        if (newHeight > (panelResolutionAux - 2 * margin))
                            newHeight = panelResolutionAux - 2 * margin;
                    break;
                  case 3:
                    newHeight = (panelResolution - 6 * margin ) / 3;
                    // One row of three is capped by the short side; the 2+1 layout is used when it
                    // gives larger squares.
                    if (newHeight > panelResolutionAux - 2 * margin)
                        newHeight = panelResolutionAux - 2 * margin;
                    // Example at 641x465 with margin 3: one row gives (641-18)/3 = 207 and the 2+1
                    // size is (465-12)/2 = 226, so 226 is used.
                    if (newHeight < (panelResolutionAux - 2 * margin * 2) / 2)
                        newHeight = (panelResolutionAux - 2 * margin * 2) / 2;
                    break;
                  case 4:
                    // Defaults to a 2x2 grid sized from the short side, one pixel smaller; a
                    // single row at the full short side is used when four such squares fit along
                    // the long side. At 641x465 with margin 3 the result is 225, since 4*459
                    // exceeds 641.
                    newHeight = (panelResolutionAux - 2 * margin * 2) / 2 - 1;
                    if ((4 * (panelResolutionAux - 2 * margin )) <= panelResolution)
                        newHeight = panelResolutionAux - 2 * margin;
                    break;
                  case 5:
                    // Five or six graphs place three per row along the long side, capped at the
                    // two-row size, or use a single row when all of them fit at the full short
                    // side.
                    newHeight = (panelResolution - 6 * margin) / 3;
                    if (newHeight > (panelResolutionAux - 2 * margin * 2) / 2)
                        newHeight = (panelResolutionAux - 2 * margin * 2) / 2;
                    if ((5 * (panelResolutionAux - 2 * margin)) <= panelResolution)
                        newHeight = panelResolutionAux - 2 * margin;
                    break;
                  case 6:
                    newHeight = (panelResolution - 6 * margin) / 3;
                    if (newHeight > (panelResolutionAux - 2 * margin *2) / 2)
                        newHeight = (panelResolutionAux - 2 * margin *2) / 2;
                    if ((6 * (panelResolutionAux - 2 * margin)) <= panelResolution)
                        newHeight = panelResolutionAux - 2 * margin;
                    break;
              }

            // For zero graphs or more than six, newHeight stays 0 and no sizes are assigned; the
            // repaint below still happens.
            if (Enumerable.Range(1, 6).Contains(GraphAreas.Count))
            {
                int ci = 0;
                foreach (var i in GraphAreas)
                {
                    var k = i;
                    // The side is reduced by the system's vertical scroll bar width, e.g. 314
                    // becomes 297 with a 17-pixel bar; height and width receive the same value.
                    k.Height = ci = newHeight - SystemInformation.VerticalScrollBarWidth; // magic const
                    k.Width = ci;
                }
            }

            this.UpdateAreas();
        }

        /// <summary>
        /// Добавить GraphControl на поверхность VectorGraphUC
        /// </summary>
        /// <param name="graph"></param>
        public void AddArea(VectorGraph graph)
        {
            // Duplicates are ignored, so a graph's control is added to the panel only once.
            if (GraphAreas.Contains(graph)) return;
            GraphAreas.Add(graph);
            flowLayoutPanel.Controls.Add(graph.GraphControl);
            this.VectorGraphUC_Resize(this, EventArgs.Empty);
        }

        public void RemoveArea(VectorGraph graph)
        {
            // A graph that is not in the list is a no-op here; its control is removed only if
            // present, and sizes are recomputed for the new count.
            GraphAreas.Remove(graph);
            if (flowLayoutPanel.Controls.Contains(graph.GraphControl))
                flowLayoutPanel.Controls.Remove(graph.GraphControl);

            this.VectorGraphUC_Resize(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only requests a repaint; sizes are set by the resize handler.
        /// </summary>
        public void UpdateAreas()
        {
            foreach (var i in GraphAreas)
            {
                i.GraphControl.Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoScroll lets the panel scroll when the squares exceed its area; Resize is wired to
        /// the layout handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoScroll = true;
            this.flowLayoutPanel.Dock = DockStyle.Fill;
            this.flowLayoutPanel.Location = new Point(0, 0);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new Size(641, 465);
            this.flowLayoutPanel.TabIndex = 0;
            // 
            // VectorGraphUC
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = Color.White;
            this.ClientSize = new Size(641, 465);
            this.Controls.Add(this.flowLayoutPanel);
            this.Name = "VectorGraphUC";
            this.Resize += new EventHandler(this.VectorGraphUC_Resize);
            this.ResumeLayout(false);
        }
    }
}
