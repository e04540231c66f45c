/*
 * Hosts up to six square vector graphs in a dockable window and lays them out in a flow panel.
 * AddArea and RemoveArea keep the GraphAreas list and the panel's child controls in step, then
 * rerun the resize handler, which is also wired to the window's Resize event. That handler picks
 * one square side from the panel's long side, its short side and the graph count. It applies that
 * side to every graph, then invalidates each graph control so it redraws at the new size.
 */
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.ARM.ARMGraph2;
using System;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;

namespace Melrevio.ARM.Forms2
{
    public class VectorGraphUC2 : WeifenLuo.WinFormsUI.Docking.DockContent, Melrevio.Common.IFontSupport
    {
        private Font m_UserFont;

        private IContainer components;

        internal FlowLayoutPanel flowLayoutPanel;

        /// <summary>
        /// The Count of this list picks the layout case in the resize handler. Adding or removing
        /// items directly skips the panel update and the resize that AddArea and RemoveArea
        /// perform.
        /// </summary>
        public readonly List<VectorGraph2> GraphAreas = new List<VectorGraph2>();

        public Font UserFont
        {
            get { return m_UserFont; }
            set 
            {
                // Setting UserFont also changes the window's Font, so child controls that inherit
                // the font follow it.
                m_UserFont = value;
                this.Font = value;
            }
        }




        public VectorGraphUC2()
        {
            InitializeComponent();

        }

        public sealed override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        
        private void VectorGraphUC_Resize(object sender, EventArgs e)
        {
            // The longer panel side is always treated as the width, so a tall panel is laid out as
            // if it were rotated.
            bool isVert = flowLayoutPanel.Width < flowLayoutPanel.Height;
            double visibleWidth, visibleHeigth;
            if (isVert)
            {
                visibleWidth = flowLayoutPanel.Height;
                visibleHeigth = flowLayoutPanel.Width;
            }
            else
            {
                visibleWidth = flowLayoutPanel.Width;
                visibleHeigth = flowLayoutPanel.Height;
            }


            int  margin, maxWidth;
            margin = flowLayoutPanel.Margin.All;
            // In the cases below, each cast truncates before the integer division, so results
            // round down.
            maxWidth = 0;
            switch(GraphAreas.Count)
            {
                case 1://1x1
                    maxWidth = (int)(visibleHeigth - (margin * 2));
                    break;
                case 2://2x1
                    maxWidth = (int)(visibleWidth - (margin * 4)) / 2;
                    if (maxWidth > visibleHeigth - (margin * 2))
                    {
                        maxWidth = (int)visibleHeigth - (margin * 2);
                    }
                    break;
                case 3://3x1 - при левом расположении больше (width / 3)... объединим в едином сегменте
                    maxWidth = (int)(visibleWidth - (margin * 6)) / 3;
                    // The one-row third is capped by the short side. Then the larger of it and the
                    // two-row half is kept, unlike the five and six cases, which keep the smaller.
                    if (maxWidth > visibleHeigth - (margin * 2))
                    {
                        maxWidth = (int)visibleHeigth - (margin * 2);
                    }
                    if (maxWidth < ((visibleHeigth - (margin * 4)) / 2))
                    {
                        maxWidth = (int)(visibleHeigth - (margin * 4)) / 2;
                    }
                        
                    break;
                case 4:// 2x2
                    // Example: a 641x465 panel with margin 3 gives 465-12 = 453, halved to 226,
                    // minus 1 = 225. Since 4*459 = 1836 exceeds 641, the 2x2 grid stays; only when
                    // the long side fits four full-height squares does a single row of 459 win.
                    maxWidth = (int)(visibleHeigth - (margin * 4)) / 2 - 1;
                    if (4 * (visibleHeigth - (margin * 2)) <= visibleWidth)
                    {
                        maxWidth = (int)(visibleHeigth - (margin * 2));
                    }
                    break;
                case 5: //3x2
                    // A third of the long side is capped by half the short side so that two rows
                    // fit. If the long side holds five full-height squares, one row of those is
                    // used instead.
                    maxWidth = (int)(visibleWidth - (margin * 6)) / 3;
                    if(maxWidth > ((visibleHeigth - (margin * 4))/2))
                    {
                        maxWidth = (int)(visibleHeigth - (margin * 4))/2;
                    }
                    //3x2 - условия
                    if (5 * (visibleHeigth - (margin * 2)) <= visibleWidth)
                    {
                        maxWidth = (int)(visibleHeigth - (margin * 2));
                    }
                    break;
                case 6: //3x2
                    maxWidth = (int)(visibleWidth - (margin * 6)) / 3;
                    if (maxWidth > ((visibleHeigth - (margin * 4)) / 2))
                    {
                        maxWidth = (int)(visibleHeigth - (margin * 4)) / 2;
                    }
                    
                    //3x2 - условия
                    if (6 * (visibleHeigth - (margin * 2)) <= visibleWidth)
                    {
                        maxWidth = (int)(visibleHeigth - (margin * 2));
                    }
                    break;
            }

            // Counts of zero or above six leave maxWidth at 0, so no graph is resized, though each
            // is still invalidated.
            if (Enumerable.Range(1, 6).Contains(GraphAreas.Count))
            {
                foreach (var item in GraphAreas)
                {
                    int size;
                    // The scroll-bar width is taken off so the squares still fit when the panel's
                    // AutoScroll shows a vertical bar. Width and height get the same value,
                    // keeping each graph square.
                    item.Height = size = maxWidth - SystemInformation.VerticalScrollBarWidth;
                    item.Width = size;
                }
            }

            UpdateAreas();
        }

        public void AddArea(VectorGraph2 graph)
        {

            // A graph already in the list is ignored, so its control is never added twice.
            if (!GraphAreas.Contains(graph))
            {
                GraphAreas.Add(graph);
                flowLayoutPanel.Controls.Add(graph.GraphControl);
                VectorGraphUC_Resize(this, EventArgs.Empty);
            }
        }

        public void RemoveArea(VectorGraph2 graph)
        {

            // Remove does nothing for a graph that is not in the list, and the layout is
            // recomputed either way.
            GraphAreas.Remove(graph);
            if (flowLayoutPanel.Controls.Contains(graph.GraphControl))
            {
                flowLayoutPanel.Controls.Remove(graph.GraphControl);
            }
            VectorGraphUC_Resize(this, EventArgs.Empty);
        }

        public void UpdateAreas()
        {
            foreach (var item in GraphAreas)
            {
                item.GraphControl.Invalidate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the panel docked to fill the window, so resizing the window resizes the panel,
        /// and hooks Resize to the layout handler.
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
            // VectorGraphUC2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = Color.White;
            this.ClientSize = new Size(641, 465);
            this.Controls.Add(this.flowLayoutPanel);
            this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.Name = "VectorGraphUC2";
            this.Resize += new EventHandler(this.VectorGraphUC_Resize);
            this.ResumeLayout(false);
        }
    }
}
