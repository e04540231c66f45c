using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using Melrevio.ARM.ARMGraph;
using Melrevio.Common;
using static Melrevio.Common.Types;
using System.IO;
using System.Xml;
using Melrevio.Common.Properties;

namespace Melrevio.ARM
{
    public class VectorGraphParamsForm : WeifenLuo.WinFormsUI.Docking.DockContent, ISettingsSupport, IFontSupport
    {
        #region Const

        /// <summary>
        /// Joined to the profile directory in the constructor to give the one path used for both
        /// loading and saving.
        /// </summary>
        private const String SettingsFileName = "VectorGraphParamsForm.xml";

        private const String RootTagName = "VectorGraphParamsForm";

        private const String FormTagName = "Form";
        private const String FormWidthAttributeName = "Width";

        private const String ParamGridTagName = "ParamGrid";
        private const String GraphicNoWidthAttributeName = "GraphicNoWidth";
        private const String U1WidthAttributeName = "U1Width";
        private const String U2WidthAttributeName = "U2Width";

        /// <summary>
        /// Cell indexes of the two drop-down columns; they follow the column order given to
        /// AddRange in InitializeComponent, with the read-only graphic number at index 0.
        /// </summary>
        private const Int32 BaseU1ColumnIndex = 1;
        private const Int32 BaseU2ColumnIndex = 2;
        #endregion

        #region Fields

        /// <summary>
        /// Starts at 0, so assigning 0 before any other value leaves the grid untouched, because
        /// the setter only rebuilds on a change.
        /// </summary>
        private Int32 m_GraphicCount;

        private Font m_UserFont;

        private String m_FormSettingsFileName = String.Empty;

        /// <summary>
        /// Order matters: a vector's position in this list is its drop-down index minus 1.
        /// </summary>
        private List<VectorData> m_Vectors = new List<VectorData>();

        private IContainer components;

        private DataGridView dataGridView;

        private DataGridViewTextBoxColumn ColumnNoGraph;

        private DataGridViewComboBoxColumn ColumnU1;

        private DataGridViewComboBoxColumn ColumnU2;

        #endregion Fields

        #region GraphicParamChanged signaling and event arguments class

        public delegate void GraphicParamChangedEventHandler(object sender, GraphicParamChangedEventArgs e);

        public event GraphicParamChangedEventHandler GraphicParamChangedHandler; 

        public class GraphicParamChangedEventArgs: EventArgs
        {
            public Int32 GraphicID;
            public Int32 BaseU1;
            public Int32 BaseU2;

            public GraphicParamChangedEventArgs(Int32 graphicid, Int32 baseu1, Int32 baseu2)
            {
                GraphicID = graphicid;
                BaseU1 = baseu1;
                BaseU2 = baseu2;
            }
        }

        /// <summary>
        /// Does nothing when no handler is subscribed.
        /// </summary>
        private void OnGraphicParamChanged(GraphicParamChangedEventArgs e)
        {
            if (GraphicParamChangedHandler != null) GraphicParamChangedHandler(this, e);
        }

        #endregion GraphicParamChanged
        #region Properties

        public List<VectorData> Vectors
        {
            get
            {
                return m_Vectors;
            }
            set
            {
                m_Vectors = value;
                // A null list is stored but leaves the drop-down items as they were.
                if (m_Vectors != null)
                {
                    // Очищаем комбобоксы и заполняем их заново
                    if (ColumnU1.Items.Count > 0)
                    {
                        while (ColumnU1.Items.Count > 1)
                        {
                            ColumnU1.Items.RemoveAt(1);
                        }
                    }
                    else
                    {
                        ColumnU1.Items.Add("<none>");
                    }

                    if (ColumnU2.Items.Count > 0)
                    {
                        while (ColumnU2.Items.Count > 1)
                        {
                            ColumnU2.Items.RemoveAt(1);
                        }
                    }
                    else
                    {
                        ColumnU2.Items.Add("<none>");
                    }

                    // Both columns receive identical item lists, so the same index means the same
                    // vector in U1 and U2.
                    foreach (var i in m_Vectors)
                    {
                        ColumnU1.Items.Add(i.Name);
                        ColumnU2.Items.Add(i.Name);
                    }
                }
            }
        }

        public Int32 GraphicCount
        {
            get
            {
                return m_GraphicCount;
            }
            set
            {
                // Rows are rebuilt only when the count changes; assigning the same value keeps the
                // user's choices in the grid.
                if (m_GraphicCount != value)
                {
                    m_GraphicCount = value;
                    dataGridView.Rows.Clear();
                    for (Int32 i = 0; i < m_GraphicCount; i++)
                    {
                        dataGridView.Rows.Add(Convert.ToString(i + 1), ColumnU1.Items[0], ColumnU2.Items[0]);
                    }

                    // Теперь выбираем существующие графики из списка векторов, сохраняя их атрибуты
                    List<VectorGraph> graphics = new List<VectorGraph>();
                    // Several vectors can share one graph, so each graph is collected once, and
                    // vectors without a graph are skipped.
                    foreach (var vector in Vectors)
                    {
                        if ((vector.Graph != null) && !graphics.Contains(vector.Graph))
                        {
                            graphics.Add(vector.Graph);
                        }
                    }

                    foreach (var graph in graphics)
                    {
                        // Graph IDs are treated as 1-based row numbers, and graphs whose ID
                        // exceeds the new row count are skipped, e.g. ID 5 when GraphicCount is 3.
                        // Assigning a cell value raises CellValueChanged, so the restored bases
                        // are also reported through the event.
                        if ((dataGridView.Rows.Count > graph.ID - 1))
                        {
                            if (graph.U1 != null)
                            {
                                dataGridView.Rows[graph.ID - 1].Cells[BaseU1ColumnIndex].Value = ColumnU1.Items[graph.U1.VectorID + 1];
                            }
                            if (graph.U2 != null)
                            {
                                dataGridView.Rows[graph.ID - 1].Cells[BaseU2ColumnIndex].Value = ColumnU2.Items[graph.U2.VectorID + 1];
                            }
                        }
                    }
                }
            }
        }

        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                // A form's Font passes to child controls that do not set their own, such as the
                // grid.
                this.Font = value;
            }
        }

        public String FormSettingsFileName
        {
            get
            {
                return this.m_FormSettingsFileName;
            }
            set
            {
                this.m_FormSettingsFileName = value;
            }
        }
        #endregion

        /// <summary>
        /// settingsprofile is a directory; the settings file name is appended to it with the
        /// platform separator.
        /// </summary>
        public VectorGraphParamsForm(String settingsprofile)
        {
            // Must run first, since LoadSettings assigns widths to the columns created here.
            this.InitializeComponent();

            this.FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + VectorGraphParamsForm.SettingsFileName;

            ((ISettingsSupport)this).LoadSettings(this.FormSettingsFileName);
        }

        /// <summary>
        /// Raised for every committed change to a cell, including values set from code.
        /// </summary>
        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report a row index of -1 and are ignored.
            if (e.RowIndex >= 0)
            {
                DataGridViewRow row = dataGridView.Rows[e.RowIndex];
                this.OnGraphicParamChanged(new GraphicParamChangedEventArgs(Convert.ToInt32(row.Cells[ColumnNoGraph.Index].Value), ColumnU1.Items.IndexOf(row.Cells[BaseU1ColumnIndex].Value) - 1, ColumnU2.Items.IndexOf(row.Cells[BaseU2ColumnIndex].Value) - 1));
            }
        }

        private void VectorGraphParamsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((ISettingsSupport)this).SaveSettings(this.FormSettingsFileName);

            // Closing is always cancelled after the widths are saved, so the form stays open and
            // each close attempt rewrites the settings file.
            e.Cancel = true;
        }

        #region ISettingsSupport members

        /// <summary>
        /// A missing file leaves the designer sizes in place; each attribute is optional, and only
        /// the first Form and the first ParamGrid element under the root are read.
        /// </summary>
        void ISettingsSupport.LoadSettings(String fileName)
        {
            if (!File.Exists(fileName))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            // A malformed file or a non-numeric width stops loading at that point and shows an
            // error; widths already applied are kept.
            try
            {
                doc.Load(fileName);
                if (doc.DocumentElement != null)
                {
                    XmlNode formAttibutes = doc.DocumentElement.GetElementsByTagName(VectorGraphParamsForm.FormTagName).Item(0);
                    if ((formAttibutes != null) && (formAttibutes.Attributes != null))
                    {
                        if (formAttibutes.Attributes[VectorGraphParamsForm.FormWidthAttributeName] != null)
                            this.Width = Convert.ToInt32(formAttibutes.Attributes[FormWidthAttributeName].Value);
                    }

                    formAttibutes = doc.DocumentElement.GetElementsByTagName(ParamGridTagName).Item(0);
                    if ((formAttibutes != null) && (formAttibutes.Attributes != null))
                    {
                        if (formAttibutes.Attributes[GraphicNoWidthAttributeName] != null)
                            ColumnNoGraph.Width = Convert.ToInt32(formAttibutes.Attributes[GraphicNoWidthAttributeName].Value);
                        if (formAttibutes.Attributes[U1WidthAttributeName] != null)
                            ColumnU1.Width = Convert.ToInt32(formAttibutes.Attributes[U1WidthAttributeName].Value);
                        if (formAttibutes.Attributes[U2WidthAttributeName] != null)
                            ColumnU2.Width = Convert.ToInt32(formAttibutes.Attributes[U2WidthAttributeName].Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
        }

        void ISettingsSupport.SaveSettings(String fileName)
        {
            // Builds the whole document anew each time, so the file is overwritten with the
            // current form and column widths.
            XmlDocument doc = new XmlDocument();
            try
            {
                // Пишем XML хидер
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));

                XmlElement rootElement = doc.CreateElement(RootTagName);
                doc.AppendChild(rootElement);

                // параметры Формы
                XmlNode formAttibutes = doc.CreateElement(VectorGraphParamsForm.FormTagName);
                XmlAttribute attribute = doc.CreateAttribute(FormWidthAttributeName);
                attribute.Value = Width.ToString();
                if (formAttibutes.Attributes != null) formAttibutes.Attributes.Append(attribute);
                rootElement.AppendChild(formAttibutes);

                // параметры грида
                formAttibutes = doc.CreateElement(ParamGridTagName);
                attribute = doc.CreateAttribute(GraphicNoWidthAttributeName);
                attribute.Value = ColumnNoGraph.Width.ToString();
                if (formAttibutes.Attributes != null) formAttibutes.Attributes.Append(attribute);
                attribute = doc.CreateAttribute(U1WidthAttributeName);
                attribute.Value = ColumnU1.Width.ToString();
                if (formAttibutes.Attributes != null) formAttibutes.Attributes.Append(attribute);
                attribute = doc.CreateAttribute(U2WidthAttributeName);
                attribute.Value = ColumnU2.Width.ToString();
                if (formAttibutes.Attributes != null) formAttibutes.Attributes.Append(attribute);
                rootElement.AppendChild(formAttibutes);

                doc.Save(fileName);
            }
            catch (Exception ex)
            {
                // Failures such as a missing profile directory are reported through ShowError
                // instead of being thrown to the caller.
                Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }

        #endregion ISettingsSupport members

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Users can neither add nor delete rows, so GraphicCount is the only source of rows; the
        /// number column is frozen and read-only, and closing is routed to the handler that cancels
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VectorGraphParamsForm));
            this.dataGridView = new DataGridView();
            this.ColumnNoGraph = new DataGridViewTextBoxColumn();
            this.ColumnU1 = new DataGridViewComboBoxColumn();
            this.ColumnU2 = new DataGridViewComboBoxColumn();
            ((ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.ColumnNoGraph,
                this.ColumnU1,
                this.ColumnU2});
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
            // 
            // ColumnNoGraph
            // 
            this.ColumnNoGraph.Frozen = true;
            resources.ApplyResources(this.ColumnNoGraph, "ColumnNoGraph");
            this.ColumnNoGraph.Name = "ColumnNoGraph";
            this.ColumnNoGraph.ReadOnly = true;
            // 
            // ColumnU1
            // 
            this.ColumnU1.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.ColumnU1, "ColumnU1");
            this.ColumnU1.Name = "ColumnU1";
            this.ColumnU1.Resizable = DataGridViewTriState.True;
            this.ColumnU1.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // ColumnU2
            // 
            this.ColumnU2.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.ColumnU2, "ColumnU2");
            this.ColumnU2.Name = "ColumnU2";
            this.ColumnU2.Resizable = DataGridViewTriState.True;
            this.ColumnU2.SortMode = DataGridViewColumnSortMode.Automatic;
            // 
            // VectorGraphParamsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight
                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom
                | WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Name = "VectorGraphParamsForm";
            this.FormClosing += new FormClosingEventHandler(this.VectorGraphParamsForm_FormClosing);
            ((ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
