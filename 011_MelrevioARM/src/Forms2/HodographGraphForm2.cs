/*
 * Hosts graph panels in one flow layout panel on a dockable window and keeps the GraphArea list
 * and the panel's controls in step. Assigning a new non-null czgConfig replaces every graph with
 * one new LocusGraph2, which is also kept in Locus. Each add, remove or resize stretches every
 * graph control to fill the panel, then invalidates them so they repaint at the new size. Incoming
 * data goes only to graphs that are ProtectGraphic2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARM.ARMGraph;
using Melrevio.ARM.ARMGraph2;
using Melrevio.Common;
using Melrevio.Common.AntiFlickerControls;
using Melrevio.CZGLib.CZG2;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.ARM.Forms2
{
    /// <summary>
    /// Форма годографа защит
    /// </summary>
    public class HodographGraphForm2 : DockContent, IFontSupport
    {
        #region Public Fields

        /// <summary>
        /// Points to the graph made by the last non-null czgConfig assignment; RemoveArea does not
        /// clear it.
        /// </summary>
        public LocusGraph2 Locus;

        private FlowLayoutPanel flowLayoutPanel;

        #endregion

        #region Private Fields

        private Font m_UserFont;
        private CzgConfig2 m_czgConfig = null;
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Public Properties

        /// <summary>
        /// Assigning the same object or null leaves the graphs untouched; a new config clears all
        /// areas first, so afterwards GraphArea holds only the new locus graph.
        /// </summary>
        public CzgConfig2 czgConfig
        {
            get
            {
                return m_czgConfig;
            }
            set
            {
                if (m_czgConfig != value)
                {
                    m_czgConfig = value;
                    if (m_czgConfig != null)
                    {
                        // RemoveArea takes the item out of GraphArea, so this loop ends; each
                        // removal also runs a resize pass.
                        while (GraphArea.Count > 0)
                            RemoveArea(GraphArea[0]);

                        var pnl = new PanelNf();
                        Locus = new LocusGraph2(pnl);
                        AddArea(Locus);
                    }
                }
            }
        }

        /// <summary>
        /// Шрифт, с которым отображается форма
        /// </summary>
        public Font UserFont 
        {
            get  
            {
                return m_UserFont;
            }
            set  
            {
                m_UserFont = value;
                Font = value;
            }
        }

        public double ScaleGraph
        {
            get
            {
                // Reads the scale from the first area only, and gives 1.0 when there are no areas
                // or the first is not a LocusGraph2.
                var fgraph = GraphArea.FirstOrDefault() as LocusGraph2;
                if (fgraph != null)
                    return fgraph.ScaleXY;
                return 1.0;
            }
            set
            {
                // The scale is applied to every LocusGraph2, and other graph types are skipped.
                foreach (LocusGraph2 graph in GraphArea.OfType<LocusGraph2>())
                {
                    graph.ScaleXY = value;
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Конструктор
        /// </summary>
        public HodographGraphForm2()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Обработчик - изменение размеров формы
        /// </summary>
        /// <param name="sender">Объект-источник события</param>
        /// <param name="e">Параметры события</param>
        private void HodographGraphForm_Resize(object sender, EventArgs e)
        {
            foreach (var area in GraphArea)
            {
                // Each graph fills the panel minus twice the margin: with Margin.All of 3 and a
                // panel 400 wide, the control becomes 394 wide.
                area.GraphControl.Width = flowLayoutPanel.Width - (flowLayoutPanel.Margin.All << 1);
                area.GraphControl.Height = flowLayoutPanel.Height - (flowLayoutPanel.Margin.All << 1);
            }
            UpdateAreas();
        }

        /// <summary>
        /// Kept in step with flowLayoutPanel.Controls only through AddArea and RemoveArea; adding
        /// to the list directly puts no control on the panel.
        /// </summary>
        public List<Graph> GraphArea = new List<Graph>();

        /// <summary>
        /// Добавление трендового елемента на пэнель
        /// </summary>
        /// <param name="graph">трендовый елемент</param>
        public void AddArea(Graph graph)
        {
            // A graph already in the list is ignored, so its control is never added twice.
            if (!GraphArea.Contains(graph))
            {
                GraphArea.Add(graph);
                flowLayoutPanel.Controls.Add(graph.GraphControl);
                HodographGraphForm_Resize(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Удаление трендового елемента с панели
        /// </summary>
        /// <param name="graph">трендовый елемент</param>
        public void RemoveArea(Graph graph)
        {
            GraphArea.Remove(graph);
            // The control is removed only if present, and removing a graph that is not in the list
            // leaves the list unchanged.
            if (flowLayoutPanel.Controls.Contains(graph.GraphControl))
            {
                flowLayoutPanel.Controls.Remove(graph.GraphControl);
            }
            HodographGraphForm_Resize(this, EventArgs.Empty);
        }

        public void UpdateAreas()
        {
            foreach (var area in GraphArea)
            {
                area.GraphControl.Invalidate();
            }
        }

        public void HandleData(CzgConfig2 config, List<byte> data)
        {
            foreach (var graph in GraphArea)
            {
                // Only ProtectGraphic2 graphs get the raw bytes, each through its Visit method.
                var graphic = graph as ProtectGraphic2;
                if (graphic != null)
                {
                    graphic.Visit(data);
                }
            }
        }

        private void HodographGraphForm2_Shown(object sender, EventArgs e)
        {
            // Sizes the areas again once the form is first shown and the panel has its on-screen
            // size.
            HodographGraphForm_Resize(this, EventArgs.Empty);
        }

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        /// <param name="disposing">Освобождать ли все ресурсы</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Initialize Methods

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HodographGraphForm2));
            flowLayoutPanel = new FlowLayoutPanel();
            SuspendLayout();

            //flowLayoutPanel
            flowLayoutPanel.BackColor = Color.White;
            resources.ApplyResources(flowLayoutPanel, "flowLayoutPanel");
            flowLayoutPanel.Name = "flowLayoutPanel";
            //~flowLayoutPanel

            //this
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(flowLayoutPanel);
            Name = "HodographGraphForm2";
            Shown += HodographGraphForm2_Shown;
            Resize += HodographGraphForm_Resize;
            //~this
            ResumeLayout(false);
        }
        #endregion 

    }
}
