/*
 * Side panel for the hodograph that shows the settings of a chosen Z protect and a list of loci
 * with their Z, angle, P and Q values. Assigning czgConfig fills the protect combo with protects
 * whose base name ZGraphFactory.IsZ accepts and selects the first, which fills the read-only
 * settings grid. Assigning Locuses rebuilds the list with one row per locus, and UpdateZMeasures
 * later rewrites the values by row index. User-locus edits go through a UserZForm2 dialog and are
 * only reported through ActionUserZHandler. Column widths and group heights come from a
 * per-profile settings file and are saved on each close request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Melrevio.ARM.ARMGraph;
using Melrevio.ARM.ARMGraph2;
using ZGraphFactory = Melrevio.ARM.ARMGraph2.ZGraphFactory;
using Melrevio.ARM.FormsBaseClasses;
using Melrevio.ARMForms.User;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Debug;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.Common.AntiFlickerControls;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.ARM.Properties;
using DataGridViewTextBoxColumn = System.Windows.Forms.DataGridViewTextBoxColumn;

namespace Melrevio.ARM.Forms2
{
    public class HodographParamsForm2 : HodographParamsBase, ISettingsSupport, IFontSupport
    {
        #region Public Types

        public delegate void ActionUserZEventHandler(object sender, ActionUserZEventArgs e);

        /// <summary>
        /// Kind of user-locus edit carried by ActionUserZEventArgs; the handlers in this form raise
        /// Add, Mod and Del.
        /// </summary>
        public enum ActionType { None = 0, Add = 1, Mod = 2, Del = 3 };

        /// <summary>
        /// Payload of a user-locus edit: Add passes null for both loci, Del passes the edited locus
        /// as Locus, and Mod passes the same locus as both Locus and OldLocus.
        /// </summary>
        public class ActionUserZEventArgs : EventArgs
        {
            public ActionType Action;

            public LocusData2 Locus;
            public LocusData2 OldLocus;
            public string Name = string.Empty;
            public int VectorI = -1;
            public int VectorU = -1;

            public ActionUserZEventArgs(string name, int vectorI, int vectorU, ActionType action, LocusData2 locus, LocusData2 oldlocus)
            {
                Name = name;
                VectorI = vectorI;
                VectorU = vectorU;
                Action = action;
                Locus = locus;
                OldLocus = oldlocus;
            }
        }
        #endregion

        #region Events

        public event ActionUserZEventHandler ActionUserZHandler;

        #endregion

        #region Public Properties

        /// <summary>
        /// Null and the current value are ignored, so once a terminal is set it can be swapped but
        /// not cleared.
        /// </summary>
        public Terminal Terminal
        {
            get
            {
                return m_terminal;
            }
            set
            {
                if (value != null && m_terminal != value)
                {
                    m_terminal = value;
                }
            }
        }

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
                        comboBoxProtects.Items.Clear();
                        foreach (var prt in m_czgConfig.ProtectList)
                        {
                            if (ZGraphFactory.IsZ(prt.LzgProtect.BaseProtectName))
                                comboBoxProtects.Items.Add(prt);
                        }
                        // Selecting index 0 raises SelectedIndexChanged, which fills the settings
                        // grid for that protect; with no matching protect the old grid rows stay.
                        if (comboBoxProtects.Items.Count > 0)
                            comboBoxProtects.SelectedIndex = 0;
                    }
                }
            }
        }

        public List<LocusData2> Locuses
        {
            get
            {
                return m_Locuses;
            }
            set
            {
                // A null list is stored but leaves the rows as they were.
                m_Locuses = value;
                if (m_Locuses != null)
                {
                    listViewZMeasures.Items.Clear();
                    foreach (LocusData2 locus in m_Locuses)
                    {
                        var itm = listViewZMeasures.Items.Add(locus.ZLabel);

                        // Placeholders for the Z, angle, P and Q columns until UpdateZMeasures
                        // fills them.
                        itm.SubItems.Add("0.0");
                        itm.SubItems.Add("0.0");
                        itm.SubItems.Add("0.0");
                        itm.SubItems.Add("0.0");
                        // Tag is set before Checked so that an ItemCheck raised by the Checked
                        // assignment finds its locus.
                        itm.Tag = locus;
                        itm.Checked = locus.Visible;
                        itm.ForeColor = locus.Color;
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
                // After the font changes, the saved sizes are loaded again so they override the
                // layout of the new font; a missing file is skipped.
                m_UserFont = value;
                Font = value;
                ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
            }
        }

        /// <summary>
        /// Empty until the constructor sets it.
        /// </summary>
        string m_FormSettingsFileName = string.Empty;
        /// <summary>
        /// Файл с настройками формы
        /// </summary>
        public string FormSettingsFileName
        {
            get
            {
                return m_FormSettingsFileName;
            }
            set
            {
                m_FormSettingsFileName = value;
            }
        }

        #endregion

        #region Constructors

        public HodographParamsForm2(string settingsprofile)
        {
            InitializeComponent();

            // For example, profile "cfg" gives "cfg", the directory separator and the base class's
            // SettingsFileName; the file is read right away if it exists.
            FormSettingsFileName = settingsprofile + Path.DirectorySeparatorChar + SettingsFileName;
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);
        }
        #endregion

        #region Private Methods

        private void OnActionUserZ(ActionUserZEventArgs e)
        {
            // With no subscriber, the edit is dropped.
            if (ActionUserZHandler != null)
                ActionUserZHandler(this, e);
        }

        #endregion

        #region Event Handlers

        private void HodographParamsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
            // Closing is always cancelled, so the panel stays alive, and the settings are saved on
            // each close request.
            e.Cancel = true;
        }

        /// <summary>
        /// Обновление измерений Z в списке
        /// </summary>
        public void UpdateZMeasures()
        {
            // Terminal must be set before this runs; the toolbar is disabled while the terminal
            // updates its settings.
            toolStripLocusParams.Enabled = !Terminal.SettingsUpdating;
            // Rows are matched to Locuses by index, so the list must have at least Locuses.Count
            // rows, in the same order.
            for (int i = 0; i < Locuses.Count; i++)
            {
                // Finite values print with two decimals, and a magnitude at or past float's
                // maximum shows as an infinity sign: 12.5 gives "12.50", 1e40 gives "∞" and -1e40
                // gives "-∞".
                string z = Math.Abs(Locuses[i].ZValue) < Single.MaxValue ? string.Format("{0:F2}", Locuses[i].ZValue) : (Locuses[i].ZValue >= Single.MinValue ? "∞" : "-∞");

                listViewZMeasures.Items[i].SubItems[1].Text = z;
                listViewZMeasures.Items[i].SubItems[2].Text = string.Format("{0:F1}", Locuses[i].Angle);
                listViewZMeasures.Items[i].SubItems[3].Text = string.Format("{0:F2}", Locuses[i].P);
                listViewZMeasures.Items[i].SubItems[4].Text = string.Format("{0:F2}", Locuses[i].Q);
            }
        }

        private void comboBoxProtects_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared combo reports -1, which leaves the grid unchanged.
            if (comboBoxProtects.SelectedIndex >= 0)
            {
                dataGridViewUst.Rows.Clear();
                var protect = comboBoxProtects.Items[comboBoxProtects.SelectedIndex] as CzgProtect2;
                if (protect != null)
                {
                    foreach (var setting in protect.Settings)
                    {
                        // Each setting becomes one read-only row of name and value.
                        dataGridViewUst.Rows.Add(new Object[] { setting.Name, setting.Value });
                    }
                }
            }
        }

        private void listViewZMeasures_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.Index >= 0)
            {
                var locus = listViewZMeasures.Items[e.Index].Tag as LocusData2;
                // ItemCheck fires before the check state changes, so the new state is read from
                // e.NewValue.
                if (locus != null)
                    locus.Visible = e.NewValue == CheckState.Checked;
                else
                    DebugManager.AppendDebugMessageWithLevel(Resources.HodographParamsForm_NoLocusData, (DebugLevel)(1U << 8));
            }
        }

        private void listViewZMeasures_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewZMeasures.SelectedItems.Count > 0)
            {
                var locus = listViewZMeasures.SelectedItems[0].Tag as LocusData2;
                if (locus != null)
                {
                    // Modify and delete apply only to user-defined loci; a row with no locus tag
                    // leaves both buttons as they were.
                    toolStripButtonModUserZ.Enabled = locus.Type == LocusType.User;
                    toolStripButtonDelUserZ.Enabled = locus.Type == LocusType.User;
                }
            }
            else
            {
                toolStripButtonModUserZ.Enabled = false;
                toolStripButtonDelUserZ.Enabled = false;
            }
        }

        private void toolStripButtonAddUserZ_Click(object sender, EventArgs e)
        {
            // No dialog opens while no terminal is set or while its settings are updating.
            if ((Terminal == null) || Terminal.SettingsUpdating) return;

            using (var frmUserZ = new UserZForm2() { Style = FormStyle.AddUserZDialog, czgConfig = m_czgConfig })
            {
                if (frmUserZ.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The dialog's name and vectors go out with Add and no locus; this form adds
                    // no row itself.
                    this.OnActionUserZ(new ActionUserZEventArgs(frmUserZ.ZName, frmUserZ.VectorI, frmUserZ.VectorU, ActionType.Add, null, null));
                }
            }
            // Runs whether or not the dialog was accepted.
            groupBoxMeasures.Size = groupBoxMeasures.PreferredSize;
        }

        /// <summary>
        /// Raises the same Add event as the toolbar button, but without a dialog or the terminal
        /// checks.
        /// </summary>
        public void AddUserZ(string name, int vectorI, int vectorU)
        {
            OnActionUserZ(new ActionUserZEventArgs(name, vectorI, vectorU, ActionType.Add, null, null));
        }

        /// <summary>
        /// Appends one row like the Locuses setter does, but without its color and without adding
        /// the locus to Locuses.
        /// </summary>
        public void AddLocusMeasures(LocusData2 locus)
        {
            var itm = listViewZMeasures.Items.Add(locus.ZLabel);

            itm.SubItems.Add("0.0");
            itm.SubItems.Add("0.0");
            itm.SubItems.Add("0.0");
            itm.SubItems.Add("0.0");
            itm.Tag = locus;
            itm.Checked = locus.Visible;
        }

        private void toolStripButtonDelUserZ_Click(object sender, EventArgs e)
        {
            if (listViewZMeasures.SelectedItems.Count == 0)
                return;

            var locus = listViewZMeasures.SelectedItems[0].Tag as LocusData2;

            using (var frmUserZ = new UserZForm2() { Style = FormStyle.DelUserZDialog, czgConfig = m_czgConfig })
            {
                if (locus != null)
                {
                    frmUserZ.ZName = locus.ZLabel;
                    // The dialog gets the label up to its last '(': "Z1(AB)" becomes "Z1", and a
                    // label with no '(' is used whole.
                    int p = locus.ZLabel.LastIndexOf('(');
                    if (p >= 0)
                        frmUserZ.ZName = locus.ZLabel.Substring(0, p);
                    frmUserZ.VectorI = locus.VectorI.VectorID;
                    frmUserZ.VectorU = locus.VectorU.VectorID;

                    if (frmUserZ.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // The event goes out while the row is still listed, and the row is removed
                        // after the handlers return.
                        OnActionUserZ(new ActionUserZEventArgs(frmUserZ.ZName, frmUserZ.VectorI, frmUserZ.VectorU, ActionType.Del, locus, null));
                        listViewZMeasures.Items.Remove(listViewZMeasures.SelectedItems[0]);
                    }
                }
            }
        }

        private void toolStripButtonModUserZ_Click(object sender, EventArgs e)
        {
            if (listViewZMeasures.SelectedItems.Count == 0)
                return;

            var locus = listViewZMeasures.SelectedItems[0].Tag as LocusData2;

            using (var frmUserZ = new UserZForm2() { Style = FormStyle.ModUserZDialog, czgConfig = m_czgConfig })
            {
                if (locus != null)
                {
                    frmUserZ.ZName = locus.ZLabel;
                    int p = locus.ZLabel.LastIndexOf('(');
                    if (p >= 0)
                        frmUserZ.ZName = locus.ZLabel.Substring(0, p);
                    frmUserZ.VectorI = locus.VectorI.VectorID;
                    frmUserZ.VectorU = locus.VectorU.VectorID;

                    if (frmUserZ.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Here the row is removed before the event, the reverse of delete, and the
                        // same locus goes out as both new and old.
                        listViewZMeasures.Items.Remove(listViewZMeasures.SelectedItems[0]);
                        OnActionUserZ(new ActionUserZEventArgs(frmUserZ.ZName, frmUserZ.VectorI, frmUserZ.VectorU, ActionType.Mod, locus, locus));
                    }
                }
            }
        }

        void ISettingsSupport.LoadSettings(string fileName)
        {
            // When the file is missing, the designer sizes are kept.
            if (!File.Exists(fileName)) return;

            try
            {
                var settings = LoadHodographSettings(fileName);

                groupBoxUsts.Height = settings.UstGroupHeight;
                ColumnUstValue.Width = settings.UstValueWidth;
                ColumnUstName.Width = settings.UstNameWidth;
                // Field names do not match the controls: column 4's width is kept in
                // ZMeasuresPanelHeight and the measures group height in ZMeasuresQWidth;
                // SaveSettings uses the same pairing, so both must change together.
                listViewZMeasures.Columns[0].Width = settings.ZMeasuresNameWidth;
                listViewZMeasures.Columns[1].Width = settings.ZMeasuresZWidth;
                listViewZMeasures.Columns[2].Width = settings.ZMeasuresAngleWidth;
                listViewZMeasures.Columns[3].Width = settings.ZMeasuresPWidth;
                listViewZMeasures.Columns[4].Width = settings.ZMeasuresPanelHeight;
                groupBoxMeasures.Height = settings.ZMeasuresQWidth;
            }
            catch (Exception ex)
            {
                // Read errors are shown to the user and not rethrown, and any sizes set before the
                // failure stay.
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
        }

        void ISettingsSupport.SaveSettings(string fileName)
        {
            var settings = new HodographSettings();
            settings.UstGroupHeight = groupBoxUsts.Height;
            settings.UstValueWidth = ColumnUstValue.Width;
            settings.UstNameWidth = ColumnUstName.Width;
            settings.ZMeasuresNameWidth = listViewZMeasures.Columns[0].Width;
            settings.ZMeasuresZWidth = listViewZMeasures.Columns[1].Width;
            settings.ZMeasuresAngleWidth = listViewZMeasures.Columns[2].Width;
            settings.ZMeasuresPWidth = listViewZMeasures.Columns[3].Width;
            settings.ZMeasuresPanelHeight = listViewZMeasures.Columns[4].Width;
            settings.ZMeasuresQWidth = groupBoxMeasures.Height;

            try
            {
                SaveHodographSettings(settings, fileName);
            }
            catch (Exception ex)
            {
                // Save errors are shown, not thrown, so the close handler still goes on to cancel
                // the close.
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Set only through the Locuses property; UpdateZMeasures reads it by index.
        /// </summary>
        private List<LocusData2> m_Locuses;

        private Font m_UserFont;
        private Terminal m_terminal = null;
        private CzgConfig2 m_czgConfig = null;
        private IContainer components;

        private Splitter splitter1;
        private GroupBox groupBoxUsts;
        private DataGridView dataGridViewUst;
        private ComboBox comboBoxProtects;
        private GroupBox groupBoxMeasures;
        private ListViewNf listViewZMeasures;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        /// <summary>
        /// Public, unlike the other controls; UpdateZMeasures also enables and disables it.
        /// </summary>
        public ToolStrip toolStripLocusParams;
        private ToolStripButton toolStripButtonAddUserZ;
        private ToolStripButton toolStripButtonModUserZ;
        private ToolStripButton toolStripButtonDelUserZ;
        private DataGridViewTextBoxColumn ColumnUstName;
        private DataGridViewTextBoxColumn ColumnUstValue;

        #endregion

        #region Initialize Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sizes, docking and texts come from the form's resources, while this code sets behavior
        /// flags and wires every handler above.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HodographParamsForm2));
            splitter1 = new Splitter();
            groupBoxUsts = new GroupBox();
            dataGridViewUst = new DataGridView();
            ColumnUstName = new DataGridViewTextBoxColumn();
            ColumnUstValue = new DataGridViewTextBoxColumn();
            comboBoxProtects = new ComboBox();
            groupBoxMeasures = new GroupBox();
            listViewZMeasures = new ListViewNf();
            columnHeader5 = new ColumnHeader();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            columnHeader4 = new ColumnHeader();
            toolStripLocusParams = new ToolStrip();
            toolStripButtonAddUserZ = new ToolStripButton();
            toolStripButtonModUserZ = new ToolStripButton();
            toolStripButtonDelUserZ = new ToolStripButton();
            groupBoxUsts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dataGridViewUst)).BeginInit();
            groupBoxMeasures.SuspendLayout();
            toolStripLocusParams.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter1
            // 
            resources.ApplyResources(splitter1, "splitter1");
            splitter1.Name = "splitter1";
            splitter1.TabStop = false;
            // 
            // groupBoxUsts
            // 
            resources.ApplyResources(groupBoxUsts, "groupBoxUsts");
            groupBoxUsts.Controls.Add(dataGridViewUst);
            groupBoxUsts.Controls.Add(comboBoxProtects);
            groupBoxUsts.Name = "groupBoxUsts";
            groupBoxUsts.TabStop = false;
            // 
            // dataGridViewUst
            // 
            resources.ApplyResources(dataGridViewUst, "dataGridViewUst");
            dataGridViewUst.AllowUserToAddRows = false;
            dataGridViewUst.AllowUserToDeleteRows = false;
            dataGridViewUst.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewUst.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewUst.Columns.AddRange(new DataGridViewColumn[] {
            ColumnUstName,
            ColumnUstValue});
            dataGridViewUst.Name = "dataGridViewUst";
            dataGridViewUst.ReadOnly = true;
            dataGridViewUst.RowHeadersVisible = false;
            // 
            // ColumnUstName
            // 
            resources.ApplyResources(ColumnUstName, "ColumnUstName");
            ColumnUstName.Name = "ColumnUstName";
            ColumnUstName.ReadOnly = true;
            // 
            // ColumnUstValue
            // 
            resources.ApplyResources(ColumnUstValue, "ColumnUstValue");
            ColumnUstValue.Name = "ColumnUstValue";
            ColumnUstValue.ReadOnly = true;
            // 
            // comboBoxProtects
            // 
            resources.ApplyResources(comboBoxProtects, "comboBoxProtects");
            comboBoxProtects.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxProtects.FormattingEnabled = true;
            comboBoxProtects.Name = "comboBoxProtects";
            comboBoxProtects.SelectedIndexChanged += new EventHandler(comboBoxProtects_SelectedIndexChanged);
            // 
            // groupBoxMeasures
            // 
            resources.ApplyResources(groupBoxMeasures, "groupBoxMeasures");
            groupBoxMeasures.Controls.Add(listViewZMeasures);
            groupBoxMeasures.Name = "groupBoxMeasures";
            groupBoxMeasures.TabStop = false;
            // 
            // listViewZMeasures
            // 
            resources.ApplyResources(listViewZMeasures, "listViewZMeasures");
            listViewZMeasures.CheckBoxes = true;
            listViewZMeasures.Columns.AddRange(new ColumnHeader[] {
            columnHeader5,
            columnHeader1,
            columnHeader2,
            columnHeader3,
            columnHeader4});
            listViewZMeasures.FullRowSelect = true;
            listViewZMeasures.GridLines = true;
            listViewZMeasures.Groups.AddRange(new ListViewGroup[] {
            ((ListViewGroup)(resources.GetObject("listViewZMeasures.Groups"))),
            ((ListViewGroup)(resources.GetObject("listViewZMeasures.Groups1")))});
            listViewZMeasures.MultiSelect = false;
            listViewZMeasures.Name = "listViewZMeasures";
            listViewZMeasures.ShowGroups = false;
            listViewZMeasures.UseCompatibleStateImageBehavior = false;
            listViewZMeasures.View = View.Details;
            listViewZMeasures.ItemCheck += new ItemCheckEventHandler(listViewZMeasures_ItemCheck);
            listViewZMeasures.SelectedIndexChanged += new EventHandler(listViewZMeasures_SelectedIndexChanged);
            // 
            // columnHeader5
            // 
            resources.ApplyResources(columnHeader5, "columnHeader5");
            // 
            // columnHeader1
            // 
            resources.ApplyResources(columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(columnHeader4, "columnHeader4");
            // 
            // toolStripLocusParams
            // 
            resources.ApplyResources(toolStripLocusParams, "toolStripLocusParams");
            toolStripLocusParams.Items.AddRange(new ToolStripItem[] {
            toolStripButtonAddUserZ,
            toolStripButtonModUserZ,
            toolStripButtonDelUserZ});
            toolStripLocusParams.Name = "toolStripLocusParams";
            // 
            // toolStripButtonAddUserZ
            // 
            resources.ApplyResources(toolStripButtonAddUserZ, "toolStripButtonAddUserZ");
            toolStripButtonAddUserZ.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButtonAddUserZ.Image = global::Melrevio.ARM.Properties.Resources.AddUzerZImage;
            toolStripButtonAddUserZ.Name = "toolStripButtonAddUserZ";
            toolStripButtonAddUserZ.Click += new EventHandler(toolStripButtonAddUserZ_Click);
            // 
            // toolStripButtonModUserZ
            // 
            resources.ApplyResources(toolStripButtonModUserZ, "toolStripButtonModUserZ");
            toolStripButtonModUserZ.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButtonModUserZ.Image = global::Melrevio.ARM.Properties.Resources.UzerZImage;
            toolStripButtonModUserZ.Name = "toolStripButtonModUserZ";
            toolStripButtonModUserZ.Click += new EventHandler(toolStripButtonModUserZ_Click);
            // 
            // toolStripButtonDelUserZ
            // 
            resources.ApplyResources(toolStripButtonDelUserZ, "toolStripButtonDelUserZ");
            toolStripButtonDelUserZ.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripButtonDelUserZ.Image = global::Melrevio.ARM.Properties.Resources.DelUzerZImage;
            toolStripButtonDelUserZ.Name = "toolStripButtonDelUserZ";
            toolStripButtonDelUserZ.Click += new EventHandler(toolStripButtonDelUserZ_Click);
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(groupBoxMeasures);
            this.Controls.Add(splitter1);
            this.Controls.Add(groupBoxUsts);
            this.Controls.Add(toolStripLocusParams);
            this.Name = "HodographParamsForm2";
            this.FormClosing += new FormClosingEventHandler(HodographParamsForm_FormClosing);
            groupBoxUsts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(dataGridViewUst)).EndInit();
            groupBoxMeasures.ResumeLayout(false);
            toolStripLocusParams.ResumeLayout(false);
            toolStripLocusParams.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
