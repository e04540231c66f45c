/*
 * Loads the configuration-settings tab of a CZG document view: version numbers, project file
 * names, customer and terminal fields, and the protected-object lists. The constructor builds the
 * designer controls and fills the voltage-class combo. OnInitalizing and OnUpdatingView both call
 * InitTableLayout. InitTableLayout places the shared label/value pairs into tableLayoutPanel1 or
 * tableLayoutPanel4 and shows or hides group boxes, depending on CZGConfig.Is4511Not5000.
 * OnUpdatingView copies CZGConfig into the controls and hides fields the configured version is too
 * old for. It checks file names against Features.PatternFileName to lock or flag them, then fills
 * either the additional/manufacturer info or the two protected-object grids.
 */
namespace Melrevio.CZGForms
{
    using Crad.Windows.Forms.Actions;
    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;
    using Melrevio.CZGForms.Properties;
    using Melrevio.CZGLib.CZG.Version;

    /// <summary>
    /// Представление вкладки "Параметры конфигурации"
    /// </summary>
    public partial class CzgConfigSettingsView2 : CzgDocumentView2
    {
        /// <summary>
        /// Title of this tab, taken from resources and assigned to ViewName in the constructor.
        /// </summary>
        private readonly string _viewName = Resources.CzgConfigSettingsView2__ViewName_Параметры_конфигурации;
        /// <summary>
        /// Column positions in dtGrdVwProtectSubObjects: number, name, short name. OnUpdatingView
        /// fills the grid in this same order using literal indexes 0, 1 and 2, so these constants
        /// and that loop must stay in step.
        /// </summary>
        private const int ProtectSubObjectColumnIndex_Number = 0;
        private const int ProtectSubObjectColumnIndex_Name = 1;
        private const int ProtectSubObjectColumnIndex_ShortName = 2;
        private const int MaxStringLength = 64;
        private const int MaxParameterLength = 33;
        private const int MaxValueLength = 34;
        private const int MaxManufactureLength = 38;

        private System.ComponentModel.IContainer components = null;

        #region Designer
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage versionTabPage;
        private System.Windows.Forms.TabPage projectFilesTabPage;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MaskedTextBox txtBxCZGVersion;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MaskedTextBox txtBxLZGVersion;

        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.MaskedTextBox txtBxOscillVersion;

        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.MaskedTextBox txtBxRegVersion;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.MaskedTextBox txtBxDSPVersion;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.MaskedTextBox txtBxADVVersion;
        private System.Windows.Forms.TextBox txtBxCZGFileName;
        private System.Windows.Forms.Label label27;

        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox txtBxLogicFileName;

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TabPage clientTabPage;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblTermFactoryNum;

        private System.Windows.Forms.TextBox txtBxDeliveryName;
        private System.Windows.Forms.TextBox txtBxUniqCabinetNumber;
        private System.Windows.Forms.Label labelNameDelivery;
        private System.Windows.Forms.Label lblTermNum;

        private System.Windows.Forms.TextBox txtBxProtectObject;
        private System.Windows.Forms.TextBox txtBxCabinetNumber;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtBxCabinetName;

        private System.Windows.Forms.ComboBox cmbBxHalfSet;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.Splitter splitter2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.DataGridView dtGrdVwProtectSubObjects;
        private System.Windows.Forms.DataGridView protectObjectDatagridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn protectObjectNameColumn;

        private System.Windows.Forms.MaskedTextBox txtBxVerCore;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtBxConfVers;
        private System.Windows.Forms.TextBox txtBxFuncSchVers;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lblCfgVer;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox txtBX_FSdescrRU;
        private System.Windows.Forms.TextBox txtBX_FSdescrEN;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label labelFlex;
        private System.Windows.Forms.TextBox textBoxFlexLogicName;
        private System.Windows.Forms.Label lblHwConf;
        private System.Windows.Forms.TextBox textBoxHwRev;
        
        private System.Windows.Forms.Label labelTerminalName;
        private System.Windows.Forms.TextBox textBoxTerminalName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.TextBox textBoxIec61850Model;
        private System.Windows.Forms.Label labelModel;
        private System.Windows.Forms.Label lbProtVc;
        private System.Windows.Forms.ComboBox cmbBxProtVc;
        private System.Windows.Forms.TextBox txtBoxTerEnSystem;
        private System.Windows.Forms.Label labelTerEnSystem;
        private TextBox txtBoxSubElEnIndustry;
        private Label labelSubElEnIndustry;
        private TextBox textBoxDateFactoryTerm;
        private Panel panel1;
        private Button buttonDateFactoryTerm;
        private TextBox textBoxDateRelease;
        private Button buttonDateRelease;
        private Panel panel2;
        private GroupBox groupBox4;
        private Splitter splitter3;
        private TableLayoutPanel tableLayoutPanel4;
        private Label labelDateFactoryTerm;
        private Label labelDateRelease;
        private GroupBox groupBox5;
        private Splitter splitter4;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton4;
        private GroupBox groupBox6;
        private RichTextBox richTextBox1;
        private ActionList actionList;
        private Crad.Windows.Forms.Actions.Action actionMoveUpUserData;
        private Crad.Windows.Forms.Actions.Action actionMoveDownUserData;
        private Crad.Windows.Forms.Actions.Action actAddDopInfo;
        private Crad.Windows.Forms.Actions.Action actRemoveDopInfo;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private ToolTip toolTip1;

        #endregion
        private DataGridView dtGrdAdditionalInfo;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewTextBoxColumn clmnNumber;
        private DataGridViewTextBoxColumn clmnParameter;
        private DataGridViewTextBoxColumn clmnValue;
        private DataGridViewComboBoxColumn clmnAttribyteValue;
        private Panel panel3;
        private Button btnDefault;
        private DataGridView dtGrdManufacterInfo;
        private DataGridViewTextBoxColumn ColumnValue;
        private Timer timer1;
        private Panel panel5;
        private Panel panel4;
        private Panel panel6;
        private TextBox textBoxLogicSchemeFileName;
        private Label labelLogicSchemeFileName;
        private Panel panel7;
        private Label labelInfoError;
        private TextBox textBoxSlowLogicSchemeFileName;
        private Label labelSlowLogicSchemeFileName;
        private bool _isChangedText;
        private int _selectionIndex;
        private TextBox textBoxElectricityMeteringFileName;
        private Label labelElectricityMeteringFileName;
        private ErrorProvider ErrorProviderProjectFiles;
        private Panel panelBackground;
        /// <summary>
        /// File-name boxes that OnUpdatingView filled from the project in the current pass. The
        /// list is replaced on every update. A box is added only when its field applies to the
        /// configured version or, for flex logic, only when flex logic is used.
        /// </summary>
        private List<TextBox> _changeableTextBoxes;

        /// <summary>
        /// Конструктор
        /// </summary>
        public CzgConfigSettingsView2()
        {
            // The designer controls must exist before the combo box and label below are touched.
            InitializeComponent();
            ViewName = _viewName;
            // Clearing before AddRange keeps the voltage classes from appearing twice if the
            // designer already put items in the list.
            cmbBxProtVc.Items.Clear();
            cmbBxProtVc.Items.AddRange(VoltageClass);

            // For any UI culture whose name starts with "es" (for example es-ES), label17 gets its
            // Spanish resource text instead of the designer text.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("es"))
                label17.Text = Resources.VersionFSSpanish;
        }

        /// <summary>
        /// Lays out the settings tables once, when the document view is initialized. OnUpdatingView
        /// repeats the same layout on every refresh.
        /// </summary>
        protected override void OnInitalizing()
        {
            InitTableLayout(CZGConfig.Is4511Not5000);
        }

        /// <summary>
        /// Places the label/value pairs into the layout tables and shows the group boxes for one of
        /// two configuration variants. Both branches move many of the same controls, but into
        /// different rows and tables. A control's cell therefore depends on which variant
        /// is4511Version selects.
        /// </summary>
        private void InitTableLayout(bool is4511Version)
        {
            // Captions are assigned before the loop below reads PreferredWidth, so the column
            // width is measured on the final text.
            labelTerEnSystem.Text = Resources.TerritoryEnSystem;
            labelSubElEnIndustry.Text = Resources.SubElEnIndustry;
            labelNameDelivery.Text = Resources.NameDelivery;
            groupBox4.Text = Resources.LocalizationForm_LoadTree_TerminalInfo;

            // Every label that can appear in the first column of either table. The null check in
            // the loop lets an entry be missing without failing.
            Label[] labelsGroup = {labelNameDelivery, label11, label12, this.lblHwConf, this.lblCfgVer, label17,
                                  label16, label8, this.lblTermFactoryNum, label13, this.lblTermNum, labelTerminalName, labelTerEnSystem,
                labelSubElEnIndustry, lbProtVc, labelDateRelease, labelDateFactoryTerm };

            int maxWidth = 0;
            foreach (Label label in labelsGroup)
                if (label != null && label.PreferredWidth > maxWidth)
                    maxWidth = label.PreferredWidth;

            // Ten pixels of padding over the widest label: if the widest caption measures 180 px,
            // the label column is fixed at 190 px.
            int width = maxWidth + 10;

            // Both tables get the same label-column width, so their captions line up with each
            // other.
            SetTableColumnWidth(tableLayoutPanel1, width);
            SetTableColumnWidth(tableLayoutPanel4, width);

            // Non-4511 variant: every field goes into tableLayoutPanel1, and the protected-object
            // groups are shown.
            if (!is4511Version)
            {
                bool isLandingControlSignalPresent =
                    CZGConfig.CzgVersion >= (CZGVersion)"4.5.0.9" && CZGConfig.Client.IsControlSignalNameSupported;

                #region tableLayoutPanel1 - добавление TextBox-ов на пятку поддержки версии 4.5.Х.Х.Х

                // Each pair right-anchors the label so it sits against the value column, then puts
                // the value in column 1 and the label in column 0 of one row. Rows 3 to 14 are
                // always filled here, and no pair is placed in row 2 in this variant.
                labelNameDelivery.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(txtBxDeliveryName, 1, 3);
                tableLayoutPanel1.Controls.Add(labelNameDelivery, 0, 3);

                label11.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(txtBxProtectObject, 1, 4);
                tableLayoutPanel1.Controls.Add(label11, 0, 4);

                label12.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(txtBxCabinetName, 1, 5);
                tableLayoutPanel1.Controls.Add(label12, 0, 5);

                this.lblHwConf.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(this.lblHwConf, 0, 14);
                tableLayoutPanel1.Controls.Add(this.textBoxHwRev, 1, 14);

                this.lblCfgVer.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(this.txtBxConfVers, 1, 13);
                tableLayoutPanel1.Controls.Add(this.lblCfgVer, 0, 13);

                label17.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(this.txtBX_FSdescrEN, 1, 12);
                tableLayoutPanel1.Controls.Add(label17, 0, 12);

                label16.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(this.txtBX_FSdescrRU, 1, 11);
                tableLayoutPanel1.Controls.Add(label16, 0, 11);

                label8.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(this.txtBxFuncSchVers, 1, 10);
                tableLayoutPanel1.Controls.Add(label8, 0, 10);

                this.lblTermFactoryNum.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(this.lblTermFactoryNum, 0, 6);
                tableLayoutPanel1.Controls.Add(this.txtBxUniqCabinetNumber, 1, 6);

                label13.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(label13, 0, 9);
                tableLayoutPanel1.Controls.Add(cmbBxHalfSet, 1, 9);

                this.lblTermNum.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(this.lblTermNum, 0, 8);
                tableLayoutPanel1.Controls.Add(this.txtBxCabinetNumber, 1, 8);

                this.labelTerminalName.Anchor = AnchorStyles.Right;
                this.tableLayoutPanel1.Controls.Add(this.labelTerminalName, 0, 7);
                this.tableLayoutPanel1.Controls.Add(this.textBoxTerminalName, 1, 7);

                // Without this block, rows 0, 1 and 15 receive nothing from this branch.
                if (isLandingControlSignalPresent)
                {
                    labelTerEnSystem.Anchor = AnchorStyles.Right;
                    tableLayoutPanel1.Controls.Add(txtBoxTerEnSystem, 1, 0);
                    tableLayoutPanel1.Controls.Add(labelTerEnSystem, 0, 0);

                    labelSubElEnIndustry.Anchor = AnchorStyles.Right;
                    tableLayoutPanel1.Controls.Add(txtBoxSubElEnIndustry, 1, 1);
                    tableLayoutPanel1.Controls.Add(labelSubElEnIndustry, 0, 1);

                    lbProtVc.Anchor = AnchorStyles.Right;
                    tableLayoutPanel1.Controls.Add(lbProtVc, 0, 15);
                    tableLayoutPanel1.Controls.Add(cmbBxProtVc, 1, 15);
                }
                #endregion
                #region Тогглинг видимости полей группбоксов на пятку

                // The three 4511 group boxes are hidden and groupBox2 and groupBox3 are shown.
                // splitter2, splitter3 and panel5 are also hidden in this variant.
                groupBox4.Visible = false;
                groupBox5.Visible = false;
                groupBox6.Visible = false;

                groupBox3.Visible = true;
                groupBox2.Visible = true;
                splitter2.Visible = false;
                splitter3.Visible = false;
                panel5.Visible = false;

                #endregion
            }
            else
            {
                label11.Text = CZGConfig.CzgVersion >= (CZGVersion) "7.1.1.1"
                                   ? Resources.ControlledFacility
                                   : Resources.DispatcherNameOfDevice;

                // In this variant the voltage-class label always takes the facility wording,
                // whatever the version.
                lbProtVc.Text = Resources.FacilityVoltageClass;


                #region Добавление объектов на формы

                #region Таблица 4511
                // Here tableLayoutPanel1 gets five pairs in rows 0 to 4: territory, industry,
                // delivery name, the protected-object box and the voltage class. Label and value
                // are added in the opposite order to the other branch, which does not change their
                // cells.
                labelTerEnSystem.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(labelTerEnSystem, 0, 0);
                tableLayoutPanel1.Controls.Add(txtBoxTerEnSystem, 1, 0);

                labelSubElEnIndustry.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(labelSubElEnIndustry, 0, 1);
                tableLayoutPanel1.Controls.Add(txtBoxSubElEnIndustry, 1, 1);

                labelNameDelivery.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(labelNameDelivery, 0, 2);
                tableLayoutPanel1.Controls.Add(txtBxDeliveryName, 1, 2);

                label11.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(label11, 0, 3);
                tableLayoutPanel1.Controls.Add(txtBxProtectObject, 1, 3);

                lbProtVc.Anchor = AnchorStyles.Right;
                tableLayoutPanel1.Controls.Add(lbProtVc, 0, 4);
                tableLayoutPanel1.Controls.Add(cmbBxProtVc, 1, 4);
                #endregion
                #region Таблица 5000
                // Cabinet name, factory number, terminal name and cabinet number go to
                // tableLayoutPanel4, rows 0 to 3, instead of the first table.
                label12.Anchor = AnchorStyles.Right;
                tableLayoutPanel4.Controls.Add(label12, 0, 0);
                tableLayoutPanel4.Controls.Add(txtBxCabinetName, 1, 0);

                lblTermFactoryNum.Anchor = AnchorStyles.Right;
                tableLayoutPanel4.Controls.Add(lblTermFactoryNum, 0, 1);
                tableLayoutPanel4.Controls.Add(txtBxUniqCabinetNumber, 1, 1);

                this.labelTerminalName.Anchor = AnchorStyles.Right;
                this.tableLayoutPanel4.Controls.Add(this.labelTerminalName, 0, 2);
                this.tableLayoutPanel4.Controls.Add(this.textBoxTerminalName, 1, 2);

                this.lblTermNum.Anchor = AnchorStyles.Right;
                this.tableLayoutPanel4.Controls.Add(this.lblTermNum, 0, 3);
                this.tableLayoutPanel4.Controls.Add(this.txtBxCabinetNumber, 1, 3);

                // The two date labels are only anchored here; this method does not place them in a
                // table cell.
                labelDateFactoryTerm.Anchor = AnchorStyles.Right;

                labelDateRelease.Anchor = AnchorStyles.Right;

                // groupBox1 keeps its width and gets a fixed height of 392 px in this variant.
                groupBox1.Size = new Size(groupBox1.Width, 392);

                #endregion
                #endregion

                #region Тогглинг видимости полей группбоксов на мустанг
                // Mirror of the other branch: groupBox2, groupBox3 and splitters 1 and 4 are
                // hidden, and groupBox4, groupBox5 and groupBox6 are shown.
                splitter4.Visible = false;
                splitter1.Visible = false;
                groupBox3.Visible = false;
                groupBox2.Visible = false;

                groupBox4.Visible = true;
                groupBox5.Visible = true;
                groupBox6.Visible = true;

                #endregion
            }
        }

        /// <summary>
        /// Copies the current CZGConfig into every control on the tab. Version checks decide which
        /// fields are shown. Each shown project-file box is loaded and recorded in
        /// _changeableTextBoxes. The layout is then rebuilt and the variant-specific lists are
        /// filled.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            // Read once and passed to both UpdateInfoCustomer and InitTableLayout, so the customer
            // fields and the layout follow the same variant.
            bool is4511Version = CZGConfig.Is4511Not5000;
            if (CZGConfig.CzgVersion < (CZGVersion) "4.4.0.1")
                this.labelFlex.Visible = this.textBoxFlexLogicName.Visible = this.textBoxFlexLogicName.Enabled = false;

            // Each version box shows the stored version of its type as text.
            txtBxCZGVersion.Text = CZGConfig.Versions.GetVersion(CZGVersionType.CZG).ToString();
            txtBxLZGVersion.Text = CZGConfig.Versions.GetVersion(CZGVersionType.LZG).ToString();
            txtBxOscillVersion.Text = CZGConfig.Versions.GetVersion(CZGVersionType.Oscill).ToString();
            txtBxRegVersion.Text = CZGConfig.Versions.GetVersion(CZGVersionType.Reg).ToString();
            txtBxDSPVersion.Text = CZGConfig.Versions.GetVersion(CZGVersionType.DSP).ToString();
            txtBxADVVersion.Text = CZGConfig.Versions.GetVersion(CZGVersionType.ADV).ToString();

            if (CZGConfig.Versions[CZGVersionType.CZG] >= ((CZGVersion)"4.3.0.0"))
                txtBxVerCore.Text = CZGConfig.VerCore.ToString();
            else
                this.label3.Visible = txtBxVerCore.Visible = false;

            // A fresh list for this pass, so boxes recorded by an earlier update are not carried
            // over.
            this._changeableTextBoxes = new List<TextBox>();
            // Missing names become empty strings, so the pattern checks and the text boxes receive
            // a string.
            string czgFileName = CZGConfig.CzgFileName ?? string.Empty;
            string logicFileName = CZGConfig.Project.LogicFileName ?? string.Empty;
            string flexLogicFileName = CZGConfig.Project.FlexLogicFileName ?? string.Empty;
            string iec61850ModelFileName = CZGConfig.Project.Iec61850ModelFileName ?? string.Empty;
            string logicSchemeFileName = CZGConfig.Project.LogicSchemeFileName;
            string electricityMeteringFileName = CZGConfig.Project.ElectricityMeteringFileName ?? string.Empty;

            // Project file names checked together against the pattern. The czg file name is
            // checked on its own first, because a match there has a stronger effect.
            var names = new List<string>
                {
                    logicFileName,
                    flexLogicFileName,
                    iec61850ModelFileName,
                    logicSchemeFileName,
                    electricityMeteringFileName,
                    
                };
            // If the czg file name matches Features.PatternFileName, the five project-file boxes
            // become read-only and ErrorFileNameForSettings is shown. If only one of the project
            // names matches, the boxes stay editable and ErrorCharsFileNamesForSettings is shown.
            // Otherwise the boxes are editable and the message is hidden.
            if (Regex.IsMatch(czgFileName, Features.PatternFileName))
            {
                ChangeableTextBoxesSetReadOnly(true);
                this.labelInfoError.Text = Resources.ErrorFileNameForSettings;
                this.labelInfoError.Visible = true;
            }
            else if (names.Any(name => Regex.IsMatch(name, Features.PatternFileName)))
            {
                ChangeableTextBoxesSetReadOnly(false);
                this.labelInfoError.Text = Resources.ErrorCharsFileNamesForSettings;
                this.labelInfoError.Visible = true;
            }
            else
            {
                ChangeableTextBoxesSetReadOnly(false);
                this.labelInfoError.Visible = false;
            }

            this.txtBxCZGFileName.Text = czgFileName;
            this.txtBxLogicFileName.Text = logicFileName;
            this._changeableTextBoxes.Add(this.txtBxLogicFileName);
            // This runs after ChangeableTextBoxesSetReadOnly. When flex logic is off, the box is
            // therefore forced read-only and blank, whatever the pattern check decided.
            if (CZGConfig.UseFlexLogic)
            {
                this.textBoxFlexLogicName.Text = flexLogicFileName;
                this._changeableTextBoxes.Add(this.textBoxFlexLogicName);
            }
            else
            {
                this.textBoxFlexLogicName.ReadOnly = true;
                this.textBoxFlexLogicName.Text = string.Empty;
            }

            if (CZGConfig.CzgVersion >= (CZGVersion) "4.5.0.7")
            {
                this.textBoxIec61850Model.Text = iec61850ModelFileName;
                this._changeableTextBoxes.Add(this.textBoxIec61850Model);
            }
            else
            {
                this.labelModel.Visible = false;
                this.textBoxIec61850Model.Visible = false;
            }

            if (CZGConfig.CzgVersion >= (CZGVersion) "4.5.0.8")
            {
                this.textBoxLogicSchemeFileName.Text = logicSchemeFileName;
                this._changeableTextBoxes.Add(this.textBoxLogicSchemeFileName);
            }
            else
            {
                this.textBoxLogicSchemeFileName.Visible = false;
                this.labelLogicSchemeFileName.Visible = false;
            }

            if (CZGConfig.CzgVersion >= (CZGVersion) "4.5.1.1")
            {
                this.textBoxSlowLogicSchemeFileName.Text = CZGConfig.Project.SlowLogicSchemeFileName ?? string.Empty;
                this._changeableTextBoxes.Add(this.textBoxSlowLogicSchemeFileName);
            }
            else
            {
                this.textBoxSlowLogicSchemeFileName.Visible = false;
                this.labelSlowLogicSchemeFileName.Visible = false;
            }
            if (CZGConfig.CzgVersion >= (CZGVersion)"4.5.1.2")
            {
                this.textBoxElectricityMeteringFileName.Text = electricityMeteringFileName;
                this._changeableTextBoxes.Add(this.textBoxElectricityMeteringFileName); 
            }
            else
            {
                this.textBoxElectricityMeteringFileName.Visible = false;
                this.labelElectricityMeteringFileName.Visible = false;
            }

            // Removes error marks left on the project-file boxes by an earlier pass.
            ErrorProviderProjectFiles.Clear();

            // Customer fields are filled before the layout is rebuilt for the same variant.
            UpdateInfoCustomer(is4511Version);

            InitTableLayout(is4511Version);

            // The 4511 variant fills the additional and manufacturer info grids. The other variant
            // fills the two protected-object grids.
            if (is4511Version)
            {
                AdditionalInfoUpdate();
                ManufacterInfoUpdate();
            }
            else
            {
                CzgProtectObjectList protObjList = CZGConfig.Client.ProtectObjectList;
                // One row more than the list holds, so the last row is the grid's new-row slot.
                // With 3 objects, RowCount is 4: rows 0 to 2 carry the objects in Tag, and row 3
                // is the new row.
                protectObjectDatagridView.RowCount = protObjList.Count + 1;
                // Заполняем список защищаемых объектов
                for (int i = 0; i < protObjList.Count; i++)
                {
                    protectObjectDatagridView.Rows[i].Tag = protObjList[i];
                    protectObjectDatagridView[0, i].Value = protObjList[i].Name;
                }
                // Clears Tag on the new-row slot, so it holds no object.
                protectObjectDatagridView.Rows[protectObjectDatagridView.NewRowIndex].Tag = null;

                // Заполняем список подобъектов
                CzgProtectSubObjectsList subObjList = CZGConfig.Client.ProtectSubObjects;
                // Same sizing as above: the sub-object count plus the new-row slot.
                dtGrdVwProtectSubObjects.RowCount = subObjList.Count + 1;
                for (int i = 0; i < subObjList.Count; i++)
                {
                    dtGrdVwProtectSubObjects.Rows[i].Tag = subObjList[i];
                    // Numbering is 1-based, so the first sub-object shows 1 in the number column.
                    dtGrdVwProtectSubObjects[0, i].Value = i + 1;
                    dtGrdVwProtectSubObjects[1, i].Value = subObjList[i].Name;
                    dtGrdVwProtectSubObjects[2, i].Value = subObjList[i].ShortName;
                }
                dtGrdVwProtectSubObjects.Rows[dtGrdVwProtectSubObjects.NewRowIndex].Tag = null;
            }

            // Called last, once every box is filled and _changeableTextBoxes is complete for this
            // pass.
            SetEventNameChanged();
        }

        /// <summary>
        /// Replaces all column styles with two: a label column of fixed pixel width and a value
        /// column sized at 100 percent, which takes the remaining space. Any earlier styles,
        /// including designer ones, are discarded.
        /// </summary>
        private void SetTableColumnWidth(TableLayoutPanel table, int width)
        {
            table.ColumnStyles.Clear();
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, width));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
        }

        /// <summary>
        /// Sets one read-only state on the five project-file boxes, visible or not.
        /// txtBxCZGFileName is not changed here.
        /// </summary>
        private void ChangeableTextBoxesSetReadOnly(bool readOnly)
        {
            txtBxLogicFileName.ReadOnly = textBoxLogicSchemeFileName.ReadOnly = textBoxElectricityMeteringFileName.ReadOnly = textBoxIec61850Model.ReadOnly = readOnly;
            textBoxFlexLogicName.ReadOnly = readOnly;
        }
    }
}
