/*
 * A dockable panel that draws the graph of one protection and feeds it live memory-map data.
 * Assigning CZGProtect is what builds the view: it throws away the previous graph and asks a
 * factory for one of three kinds, either a Z graph, an integral graph control or a generic protect
 * graph. CZGConfig must therefore be set first, because every factory receives m_CZGConfig at that
 * moment. After a rebuild, at most one of m_Graph and m_IntegralGraph is non-null. Handle and
 * HandleProtectCounters then route incoming bytes to whichever graph exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Melrevio.ARM.ARMGraph;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.Common;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.ARM.Forms
{
    ///<summary>
    /// <para xml:lang="ru">
    /// Форма защиты
    /// </para>
    ///</summary>
    public partial class ProtectGraphForm : DockContent, IFontSupport
    {
        /// <summary>
        /// Graph object created by ZGraphFactory or ProtectGraphFactory with this form passed in.
        /// It is not added to Controls, and it is disposed each time a different protection is
        /// assigned.
        /// </summary>
        Graph                            m_Graph = null;                    

        /// <summary>
        /// Graph used for integral protections; unlike m_Graph it is a child control that fills the
        /// form.
        /// </summary>
        IntegralProtectGraph m_IntegralGraph = null;
        
        CZGConfig m_CZGConfig = null;
        /// <summary>
        /// <para xml:lang="ru">
        /// CZG-конфигурация терминала
        /// </para>
        /// </summary>
        public CZGConfig CZGConfig
        {
            get
            {
                return m_CZGConfig;
            }
            set
            {
                m_CZGConfig = value;
            }
        }

        CZGProtect m_CZGProtect = null;
        /// <summary>
        /// <para xml:lang="ru">
        /// CZG-параметры защиты
        /// </para>
        /// </summary>
        public CZGProtect CZGProtect
        {
            get
            {
                return m_CZGProtect;
            }
            set
            {
                // Assigning the same protection again keeps the current graph instead of
                // rebuilding it.
                if (m_CZGProtect != value)
                {
                    m_CZGProtect = value;

                    // Assigning null only clears the field; the existing graph is left in place.
                    if (m_CZGProtect != null)
                    {
                        if (m_Graph != null)
                        {
                            m_Graph.Dispose();
                            m_Graph = null;
                        }

                        if (m_IntegralGraph != null)
                        {
                            // Removed from Controls before disposal so the form no longer holds
                            // the disposed child.
                            this.Controls.Remove(m_IntegralGraph);
                            m_IntegralGraph.Dispose();
                            m_IntegralGraph = null;
                        }

                        // Hidden until the new graph is known to support a settings form.
                        toolStrip.Visible = false;
                        
                        // The order of checks matters: a distance protection whose LZG index
                        // ZGraphFactory recognises gets a Z graph even if it would also pass the
                        // integral check, and anything matching neither case falls through to the
                        // generic factory.
                        if (m_CZGProtect.ProtectType == CZGProtectType.Distantion && ZGraphFactory.IsZ(m_CZGProtect.LZGProtect.Index))
                        {
                            m_Graph = ZGraphFactory.GetZGraph(m_CZGConfig, m_CZGProtect, this);
                        }
                        else if (CZGProtect.IsIntegralProtect(m_CZGProtect))
                        {
                            m_IntegralGraph = ProtectGraphFactory.GetIntegralProtectGraph(m_CZGProtect, this, m_CZGConfig);
                        }
                        else
                        {
                            m_Graph = ProtectGraphFactory.GetProtectGraph(m_CZGProtect, this, m_CZGConfig);
                        }

                        if (m_Graph != null)
                        {
                            // The settings button is offered only for graphs implementing
                            // IProtectSettingsFormSupport.
                            toolStrip.Visible = (m_Graph is IProtectSettingsFormSupport);
                            if (toolStrip.Visible)
                            {
                                ((IProtectSettingsFormSupport)m_Graph).ChangeSettingsHandler += ProtectGraphForm_ChangeSettingsHandler;
                            }
                            // Scales the new graph to the form's current size.
                            m_Graph.ReScale();
                        }

                        if (m_IntegralGraph != null)
                        {
                            this.Controls.Add(m_IntegralGraph);
                            // Docking to Fill makes the integral graph follow later resizes of the
                            // form.
                            m_IntegralGraph.Dock = DockStyle.Fill;

                            m_IntegralGraph.Invalidate();
                        }

                        // Forces a repaint so the new graph replaces the old picture.
                        this.Invalidate();
                    }
                }
            }
        }

        Font m_UserFont;

        #region IFontSupport Members

        /// <summary>
        /// <para xml:lang="ru">
        /// Шрифт пользователя
        /// </para>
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
                // Also sets the form's Font, so child controls that do not set their own font pick
                // up the user font.
                this.Font = value;
            }
        }
        #endregion

        /// <summary>
        /// <para xml:lang="ru">
        /// Конструктор формы по умолчанию
        /// </para>
        /// <para xml:lang="en">Default form constructor</para>
        /// </summary>
        public ProtectGraphForm()
        {
            InitializeComponent();
        }

        #region IProtectGraph Members

        void ProtectGraphForm_ChangeSettingsHandler(object sender, EventArgs e)
        {
        }
        #endregion

        private void ProtectGraphForm_Paint(object sender, PaintEventArgs e)
        {
        }

        private void ProtectGraphForm_Shown(object sender, EventArgs e)
        {
        }

        // Update memmap data        
        /// <summary>
        /// <para xml:lang="ru">
        /// Обновление параметров в карте памяти
        /// </para>
        /// <para xml:lang="en">Update memmap parameters</para>
        /// </summary>
        /// <param name="data">
        /// <para xml:lang="ru">
        /// Новые данные из карты памяти
        /// </para>
        /// </param>
        public void Handle(List<byte> data)
        {
            // Only graphs of type ProtectGraphic accept memory-map data; other m_Graph kinds
            // ignore it.
            if (m_Graph != null && m_Graph is ProtectGraphic)
            {
                (m_Graph as ProtectGraphic).Visit(data);
            }

            if (m_IntegralGraph != null)
            {
                m_IntegralGraph.Visit(data);
            }
        }

        /// <summary>
        /// <para xml:lang="ru">
        /// Обновление данных счетчиков защиты
        /// </para>
        /// <para xml:lang="en">Update protection counters</para>
        /// </summary>
        /// <param name="data">
        /// <para xml:lang="ru">
        /// Новые данные из карты памяти
        /// </para>
        /// </param>
        public void HandleProtectCounters(List<byte> data)
        {
            // Counter data is used only by the integral graph.
            if (m_IntegralGraph != null)
            {
                m_IntegralGraph.HandleCounters(data);
            }
        }

#region Events

        private void toolStripButtonSettingsButton_Click(object sender, EventArgs e)
        {
            // Opens the graph's own settings form.
            if (m_Graph != null && m_Graph is IProtectSettingsFormSupport)
            {
                (m_Graph as IProtectSettingsFormSupport).ShowForm();
            }
        }

        private void ProtectGraphForm_Load(object sender, EventArgs e)
        {
            // Applies the same visibility rule as the CZGProtect setter when the form loads, so
            // the toolbar stays hidden if no graph has been built yet.
            toolStrip.Visible = (m_Graph is IProtectSettingsFormSupport);
            if (toolStrip.Visible)
            {
                ((IProtectSettingsFormSupport)m_Graph).ChangeSettingsHandler += ProtectGraphForm_ChangeSettingsHandler;
            }
        }

        private void ProtectGraphForm_Resize(object sender, EventArgs e)
        {
            // Repaints after a size change so the graph is redrawn for the new area.
            this.Invalidate();
        }
        
        #endregion

    }
}
