/*
 * Shows a dockable grid with one row per graph, where the user picks two vectors (U1, U2) and the
 * colors for each graph, and stores the form width, column widths and per-graph colors in an XML
 * file. The Vectors setter fills the combo columns, and GraphicCount then builds numbered rows and
 * preselects each graph's current vectors, so Vectors must be assigned first.
 * ComboBoxSelectionChangeCommitted records a vector pick, and dataGridView_CellValueChanged
 * reports it through GraphicParamChangedHandler once the value reaches the cell. Color picks are
 * written straight into the VectorGraph2 objects of the matching vectors. VectorGraphParamsLoad
 * loads the settings and restores colors only on its first call; every close attempt saves the
 * settings and is then cancelled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using WeifenLuo.WinFormsUI.Docking;
using Melrevio.Common.Properties;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.ARM.ARMGraph2;

namespace Melrevio.ARM.Forms2
{
    public partial class VectorGraphParamsForm2 : DockContent, ISettingsSupport, IFontSupport
    {
        /// <summary>
        /// Set by VectorGraphParamsLoad after it loads. While it is false, LoadSettings also
        /// restores per-graph colors, so colors come from the file only on the first load.
        /// </summary>
        public bool SettingsIsLoaded = false;
        private const string SettingsFileName = "VectorGraphParamsForm.xml";
        private const string RootTagName = "VectorGraphParamsForm";
        private const string FormTagName = "Form";
        private const string FormWidthAttributeName = "Width";
        private const string ParamGridTagName = "ParamGrid";
        private const string GraphicNoWidthAttributeName = "GraphicNoWidth";
        private const string U1WidthAttributeName = "U1Width";
        private const string U2WidthAttributeName = "U2Width";

        private int _GraphicCount = 0;
        private Font _UserFont = null;
        /// <summary>
        /// Full path set by VectorGraphParamsLoad. The close handler saves to this path, so it
        /// stays empty until a load has happened.
        /// </summary>
        private string _FormSettingsFileName = string.Empty;

        /// <summary>
        /// Holds the source of the U1/U2 combo items and of the VectorGraph2 objects whose colors
        /// this form edits. Assign it through the property so the combo lists get rebuilt.
        /// </summary>
        private List<VectorData2> _Vectors = new List<VectorData2>();
        /// <summary>
        /// Коллекция векторов для выбора настроек построения графика
        /// </summary>
        public List<VectorData2> Vectors
        {
            get { return _Vectors; }
            set
            {
                _Vectors = value;
                // A null list is stored, but the combo lists are left as they were.
                if (_Vectors != null)
                {
                    if (ColumnU1.Items.Count > 0)
                    {
                        while (ColumnU1.Items.Count > 1)
                            ColumnU1.Items.RemoveAt(1);
                    }
                    else
                        ColumnU1.Items.Add(EmptyValue);
                    if (ColumnU2.Items.Count > 0)
                    {
                        while (ColumnU2.Items.Count > 1)
                            ColumnU2.Items.RemoveAt(1);
                    }
                    else
                        ColumnU2.Items.Add(EmptyValue);

                    if (ColumnGraphColors.Items.Count == 0)
                        ColumnGraphColors.Items.AddRange(new object[] { EmptyValue, Properties.Resources.VectorGraphParamsForm2_ColorGraphics, Properties.Resources.VectorGraphParamsForm2_FontColor, Properties.Resources.VectorGraphParamsForm2_Default });

                    // Items are appended in list order, so the vector at position k of the list
                    // becomes combo item k + 1 in both columns. A ProtectName is shown in
                    // parentheses after the name.
                    foreach (var item in _Vectors)
                    {
                        if (string.IsNullOrEmpty(item.ProtectName))
                        {
                            ColumnU1.Items.Add(item.Name ?? string.Empty);
                            ColumnU2.Items.Add(item.Name ?? string.Empty);
                        }
                        else
                        {
                            ColumnU1.Items.Add(string.Format("{0} ({1})", item.Name, item.ProtectName));
                            ColumnU2.Items.Add(String.Format("{0} ({1})", item.Name, item.ProtectName));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Кол-во графиков
        /// </summary>
        public int GraphicCount
        {
            get { return _GraphicCount; }
            set
            {
                // Setting the same count again does nothing, so the rows are not rebuilt or
                // reselected.
                if (_GraphicCount != value)
                {
                    _GraphicCount = value;

                    // This flag keeps the cell writes below from raising change notifications. The
                    // finally block clears it even if filling throws.
                    _fillingRows = true;
                    try
                    {
                    dataGridView.Rows.Clear();
                    for (int i = 0; i < _GraphicCount; i++)
                    {
                        // Each row gets 1-based number text ("1", "2", "3" for a count of 3) and
                        // the first item of each combo column. Those first items exist only after
                        // Vectors has been assigned. The handlers convert the number text back
                        // into a graph ID.
                        dataGridView.Rows.Add(new object[] { System.Convert.ToString(i + 1), ColumnU1.Items[0], ColumnU2.Items[0], ColumnGraphColors.Items[0] });
                    }

                    //заполнение параметров графиков
                    var graphs = new List<VectorGraph2>();
                    // Several vectors can share one graph, so the graphs are collected without
                    // repeats before their rows are filled.
                    foreach (var item in Vectors)
                    {
                        if (item.Graph != null && !graphs.Contains(item.Graph))
                            graphs.Add(item.Graph);
                    }
                    foreach (var item in graphs)
                    {
                        // Graph IDs are 1-based and map to row ID - 1. For example, a graph with
                        // ID 4 is skipped when only 3 rows exist.
                        if (dataGridView.Rows.Count > item.ID - 1)
                        {
                            if (item.U1 != null)
                                dataGridView.Rows[item.ID - 1].Cells[1].Value = ColumnU1.Items[item.U1.VectorID + 1];
                            if (item.U2 != null)
                                dataGridView.Rows[item.ID - 1].Cells[2].Value = ColumnU2.Items[item.U2.VectorID + 1];
                        }
                    }
                    }
                    finally
                    {
                        _fillingRows = false;
                    }

                }
            }
        }

        /// <summary>
        /// These indexes match the designer's column order: number 0, U1 1, U2 2, colors 3.
        /// </summary>
        private const int BaseU1ColumnIndex = 1;
        private const int BaseU2ColumnIndex = 2;
        
        private const int GraphColorsIndex = 3;
        private const int ComboGraphColorIndex = 1;
        private const int ComboFontColorIndex = 2;
        private const int ComboDefaultIndex = 3;

        private const string EmptyValue = "<none>";
        /// <summary>
        /// Element and attribute names for the per-graph color entries in the settings XML.
        /// </summary>
        private const string GraphParamsColors = "GraphParamsColors";
        private const string GraphColorArgb = "GraphColorArgb";
        private const string FontColorArgb = "FontColorArgb";
        private const string GraphIdName = "GraphIdName";
        private const string BackgroundColorArgb = "BackgroundColorArgb";

        /// <summary>
        /// Combo index of the last committed U1 or U2 pick. ComboBoxSelectionChangeCommitted writes
        /// it, and dataGridView_CellValueChanged reads it when the edited value lands in the cell.
        /// </summary>
        public int columnsU_SelectedIndex = -1;

        /// <summary>
        /// True while GraphicCount rebuilds the rows, so dataGridView_CellValueChanged ignores
        /// those writes.
        /// </summary>
        private bool _fillingRows = false;

        /// <summary>
        /// Конструктор
        /// </summary>
        public VectorGraphParamsForm2()
        {
            InitializeComponent();
        }
        public void VectorGraphParamsLoad(string settingsprofile)
        {
            // Settings live in a fixed file name inside the given profile folder. For example,
            // profile "P" gives "P" + separator + "VectorGraphParamsForm.xml".
            this.FormSettingsFileName = settingsprofile + System.IO.Path.DirectorySeparatorChar + SettingsFileName;
            ((ISettingsSupport)this).LoadSettings(this.FormSettingsFileName);
            // Set after loading, so a later call reloads the widths but no longer overwrites the
            // graphs' colors.
            this.SettingsIsLoaded = true;
        }
        public class GraphicParamChangedEventArgs : EventArgs
        {
            public int GraphicID;
            public int BaseU1;
            public int BaseU2;
            public GraphicParamChangedEventArgs(int graphicid, int baseu1, int baseu2)
            {
                GraphicID = graphicid;
                BaseU1 = baseu1;
                BaseU2 = baseu2;
            }
        }
        public delegate void GraphicParamChangedEventHandler(object sender, GraphicParamChangedEventArgs e);
        /// <summary>
        /// Raised from dataGridView_CellValueChanged for each committed U1 or U2 change.
        /// OnGraphicParamChanged skips the call when nothing is subscribed.
        /// </summary>
        public event GraphicParamChangedEventHandler GraphicParamChangedHandler;

        private void OnGraphicParamChanged(GraphicParamChangedEventArgs e)
        {
            if (GraphicParamChangedHandler != null)
                GraphicParamChangedHandler(this, e);
        }

        private void dataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Row -1 is the header, and only the U1 and U2 columns report changes.
            if (e.RowIndex >= 0 && !_fillingRows && (e.ColumnIndex == BaseU1ColumnIndex || e.ColumnIndex == BaseU2ColumnIndex))
            {
                var isSelectedBaseU1 = e.ColumnIndex == BaseU1ColumnIndex;
                // The graph ID comes from the number cell, not the row index, so sorted rows still
                // report the right graph.
                var graphicId = System.Convert.ToInt32(dataGridView.Rows[e.RowIndex].Cells[ColumnNoGraph.Index].Value);
                OnGraphicParamChanged(new GraphicParamChangedEventArgs(graphicId, isSelectedBaseU1 ? columnsU_SelectedIndex - 1 : -2, isSelectedBaseU1 ? -2 : columnsU_SelectedIndex - 1));                
            }
        }
        /// <summary>
        /// Saves on every close attempt and then cancels the close, so the form is never closed
        /// this way and keeps its state.
        /// </summary>
        private void VectorGraphParamsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((ISettingsSupport)this).SaveSettings(this.FormSettingsFileName);
            e.Cancel = true;
        }

        #region ISettingsSupport
        public string FormSettingsFileName { get { return _FormSettingsFileName; } set { _FormSettingsFileName = value; } }
       
        void ISettingsSupport.LoadSettings(string fileName)
        {
            // Without a file, the designer widths and current colors stay as they are.
            if (!File.Exists(fileName))
                return;
            var document = new XmlDocument();
            try
            {
                document.Load(fileName);
                var rootElement = document.DocumentElement;
                if (rootElement != null)
                {
                    // Only the first Form and ParamGrid elements are read. A missing attribute
                    // leaves the current width in place.
                    var node = rootElement.GetElementsByTagName(FormTagName).Item(0);
                    if (node != null && node.Attributes != null && node.Attributes[FormWidthAttributeName] != null)
                        Width = System.Convert.ToInt32(node.Attributes[FormWidthAttributeName].Value);
                    node = rootElement.GetElementsByTagName(ParamGridTagName).Item(0);
                    if (node != null && node.Attributes != null)
                    {
                        if (node.Attributes[GraphicNoWidthAttributeName] != null)
                            ColumnNoGraph.Width = System.Convert.ToInt32(node.Attributes[GraphicNoWidthAttributeName].Value);
                        if (node.Attributes[U1WidthAttributeName] != null)
                            ColumnU1.Width = System.Convert.ToInt32(node.Attributes[U1WidthAttributeName].Value);
                        if (node.Attributes[U2WidthAttributeName] != null)
                            ColumnU2.Width = System.Convert.ToInt32(node.Attributes[U2WidthAttributeName].Value);
                    }

                    // Colors are restored only before the first completed load, and only when some
                    // vector has a graph. Each ID in the file selects every vector whose graph has
                    // that ID.
                    if (!SettingsIsLoaded && Vectors.Any())
                    {
                        if (Vectors.Any(x => x.Graph != null))
                        {
                            var arr = rootElement.GetElementsByTagName(GraphParamsColors);
                            foreach (XmlNode node1 in arr)
                            {
                                if (node1.Attributes != null)
                                {
                                    // A missing GraphIdName or color attribute gives a null
                                    // reference. That ends loading through the catch below, and
                                    // the settings read so far are kept.
                                    var id = System.Convert.ToInt32(node1.Attributes[GraphIdName].Value);
                                    Vectors.Where(x => x.Graph != null && x.Graph.ID.Equals(id)).ToList().ForEach(v =>
                                    {
                                        // Each color is stored as "A,R,G,B" decimal bytes, as
                                        // SaveSettings writes it. If any of the four parts fails
                                        // to parse, that color is left unchanged.
                                        var lst = node1.Attributes[GraphColorArgb].Value.Split(',').ToList();
                                        if (lst.Any())
                                        {
                                            int a;
                                            int r;
                                            int g;
                                            int b;
                                            if (int.TryParse(lst[0], out a) &&
                                                int.TryParse(lst[1], out r) &&
                                                int.TryParse(lst[2], out g) &&
                                                int.TryParse(lst[3], out b))
                                                v.Graph.GraphColor = Color.FromArgb(a, r, g, b);
                                        }
                                        lst = node1.Attributes[FontColorArgb].Value.Split(',').ToList();
                                        if (lst.Any())
                                        {
                                            int a;
                                            int r;
                                            int g;
                                            int b;
                                            if (int.TryParse(lst[0], out a) &&
                                                int.TryParse(lst[1], out r) &&
                                                int.TryParse(lst[2], out g) &&
                                                int.TryParse(lst[3], out b))
                                                v.Graph.FontColor = Color.FromArgb(a, r, g, b);
                                        }
                                        lst = node1.Attributes[BackgroundColorArgb].Value.Split(',').ToList();
                                        if (lst.Any())
                                        {
                                            int a;
                                            int r;
                                            int g;
                                            int b;
                                            if (int.TryParse(lst[0], out a) &&
                                                int.TryParse(lst[1], out r) &&
                                                int.TryParse(lst[2], out g) &&
                                                int.TryParse(lst[3], out b))
                                                v.Graph.BackgroundColor = Color.FromArgb(a, r, g, b);
                                        }
                                    });
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in reading or parsing is shown to the user instead of being thrown.
                Common.Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
        }

        void ISettingsSupport.SaveSettings(string fileName)
        {
            // The whole file is rebuilt each time: the form width, three column widths and one
            // color entry per graph. The colors column width is not stored.
            var document = new XmlDocument();
            try
            {
                document.AppendChild(document.CreateXmlDeclaration("1.0", "UTF-8", null));
                var xmlRoot = document.CreateElement(RootTagName);
                document.AppendChild(xmlRoot);
                var node = document.CreateElement(FormTagName);
                var xmlAttribute = document.CreateAttribute(FormWidthAttributeName);
                xmlAttribute.Value = Width.ToString();
                if (node.Attributes != null)
                    node.Attributes.Append(xmlAttribute);
                xmlRoot.AppendChild(node);
                node = document.CreateElement(ParamGridTagName);
                xmlAttribute = document.CreateAttribute(GraphicNoWidthAttributeName);
                xmlAttribute.Value = ColumnNoGraph.Width.ToString();
                if (node.Attributes != null)
                    node.Attributes.Append(xmlAttribute);
                xmlAttribute = document.CreateAttribute(U1WidthAttributeName);
                xmlAttribute.Value = ColumnU1.Width.ToString();
                if (node.Attributes != null)
                    node.Attributes.Append(xmlAttribute);
                xmlAttribute = document.CreateAttribute(U2WidthAttributeName);
                xmlAttribute.Value = ColumnU2.Width.ToString();
                if (node.Attributes != null)
                    node.Attributes.Append(xmlAttribute);

                xmlRoot.AppendChild(node);

                // Vectors are grouped by graph ID so each graph gets one entry. The first vector
                // of each group supplies the colors, which loading and the color picks keep equal
                // across vectors that share an ID.
                var grdata = Vectors.Where(x => x.Graph != null).GroupBy(x => x.Graph.ID).ToList();
                if (grdata.Any())
                {
                    grdata.ForEach(v =>
                    {
                        var obj = v.First(a => a.Graph != null);
                        node = document.CreateElement(GraphParamsColors);
                        xmlAttribute = document.CreateAttribute(GraphIdName);
                        xmlAttribute.Value = obj.Graph.ID.ToString(CultureInfo.InvariantCulture);
                        if (node.Attributes != null)
                            node.Attributes.Append(xmlAttribute);
                        xmlAttribute = document.CreateAttribute(GraphColorArgb);
                        // ToArgb packs A, R, G and B into one int. On a little-endian machine
                        // BitConverter returns its bytes lowest first, so reversing them gives
                        // A,R,G,B. For example, Color.LightGray becomes "255,211,211,211", the
                        // order LoadSettings parses.
                        var lst = BitConverter.GetBytes(obj.Graph.GraphColor.ToArgb()).AsEnumerable().Reverse().ToList();
                        xmlAttribute.Value = string.Join(",", lst);
                        if (node.Attributes != null)
                            node.Attributes.Append(xmlAttribute);
                        xmlAttribute = document.CreateAttribute(FontColorArgb);
                        lst = BitConverter.GetBytes(obj.Graph.FontColor.ToArgb()).AsEnumerable().Reverse().ToList();
                        xmlAttribute.Value = string.Join(",", lst);
                        if (node.Attributes != null)
                            node.Attributes.Append(xmlAttribute);
                        xmlAttribute = document.CreateAttribute(BackgroundColorArgb);
                        lst = BitConverter.GetBytes(obj.Graph.BackgroundColor.ToArgb()).AsEnumerable().Reverse().ToList();
                        xmlAttribute.Value = string.Join(",", lst);
                        if (node.Attributes != null)
                            node.Attributes.Append(xmlAttribute);
                        xmlRoot.AppendChild(node);
                    });
                }

                // Overwrites the file. A failure while building or writing is shown to the user
                // instead of being thrown.
                document.Save(fileName);
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }
        #endregion

        #region IFontSupport
        /// <summary>
        /// Setting the form Font also changes child controls that don't set their own font, such as
        /// the grid.
        /// </summary>
        public Font UserFont { get { return _UserFont; } set { _UserFont = value; this.Font = value; } }
        #endregion

        private void dataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Only combo editors get the handler; that covers the U1, U2 and colors columns.
            var cmb = e.Control as ComboBox;
            if(cmb == null)
                return;
            // The grid reuses editing controls across cells, so the handler is removed before it
            // is added, keeping exactly one subscription.
            cmb.SelectionChangeCommitted -= ComboBoxSelectionChangeCommitted;
            cmb.SelectionChangeCommitted += ComboBoxSelectionChangeCommitted;
        }

        private void ComboBoxSelectionChangeCommitted(object sender, EventArgs e)
        {
            var combo = (DataGridViewComboBoxEditingControl)sender;
            // CurrentCell is the cell whose editor raised the event, and its Value still holds the
            // item from before this edit. A null Value skips the handler.
            var cmb = ((DataGridViewComboBoxCell) dataGridView.CurrentCell);
            if (combo == null || cmb.Value == null)
                return;
            if (cmb.ColumnIndex.Equals(GraphColorsIndex))
            {
                // The row may be sorted away from ID - 1, so the graph ID is read from its number cell.
                var graphId = System.Convert.ToInt32(dataGridView.Rows[cmb.RowIndex].Cells[ColumnNoGraph.Index].Value);
                // Each option applies to every vector with this graph ID. A cancelled dialog
                // changes nothing.
                if (combo.SelectedIndex == ComboGraphColorIndex)
                {
                    if (colorDialog.ShowDialog() == DialogResult.OK)
                    {
                        Vectors.Where(v => v.Graph != null && v.Graph.ID.Equals(graphId)).ToList().ForEach(v => v.Graph.GraphColor = colorDialog.Color);
                    }
                }

                if (combo.SelectedIndex == ComboFontColorIndex)
                {
                    if (colorDialog.ShowDialog() == DialogResult.OK)
                    {
                        Vectors.Where(v => v.Graph != null && v.Graph.ID.Equals(graphId)).ToList().ForEach(v => v.Graph.FontColor = colorDialog.Color);
                    }
                }

                // Resets the graph and font colors only; the background color keeps its current
                // value.
                if (combo.SelectedIndex == ComboDefaultIndex)
                {
                    Vectors.Where(v => v.Graph != null && v.Graph.ID.Equals(graphId)).ToList().ForEach(v =>
                    {
                        v.Graph.GraphColor = Color.LightGray;
                        v.Graph.FontColor = Color.DimGray;
                    });
                }
            }
            else
            {
                // Compares the stored item with the picked item by reference. When they differ,
                // the index is kept for the CellValueChanged notification that follows the commit.
                if (cmb.Value != cmb.Items[combo.SelectedIndex])
                    columnsU_SelectedIndex = combo.SelectedIndex;
            }
        }
    }
}
