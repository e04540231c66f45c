using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.ElectricityMetering;
using Melrevio.CZGLib.CZG2.ElectricityMetering.Calendar;
using Melrevio.CZGLib.CZG2.ElectricityMetering.Category;
using Melrevio.CZGLib.CZG2.ElectricityMetering.TariffZone;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGForms.Properties;
using System.Data;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Derives from CzgDocumentView2 and overrides its OnInitalizing, ApplyLicensePermissions and
    /// OnUpdatingView hooks; everything else is event handlers and refresh helpers built on those
    /// hooks.
    /// </summary>
    public class ElectricityMetering : CzgDocumentView2
    {
        #region Fields

        /// <summary>
        /// Text used in place of the formatted end time of the last zone in the grid and of the
        /// last time label on the timeline.
        /// </summary>
        private const string Midnight = "24:00";

        /// <summary>
        /// Set in ApplyLicensePermissions. It gates adding and removing points (also removal by the
        /// Delete key) and choosing the counter.
        /// </summary>
        private bool _license;

        /// <summary>
        /// Created in OnInitalizing with this view as its argument; holds the current point,
        /// category and tariff zone and carries out the edits that the handlers below request.
        /// </summary>
        private ElectricityMeteringPointsViewModel _viewModel;

        /// <summary>
        /// Owns the context menus and the action list created with it in InitializeComponent, and
        /// is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the control tree. The split container holds the point list and its tool strip on
        /// the left. On the right it holds the point options group and the tariff group, which
        /// contains the timeline picture box, the zone grid and the category list with its
        /// calendar. Every tool button and context menu item except the two calendar items is bound
        /// to an action with SetAction, so a button and a menu item share one Execute and Update
        /// pair. Layout is suspended while properties and resources are applied and resumed at the
        /// end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElectricityMetering));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.listViewEMP = new System.Windows.Forms.ListView();
            this.clmnEmpHeader = new System.Windows.Forms.ColumnHeader();
            this.cmsForEMP = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RemoveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsEMP = new System.Windows.Forms.ToolStrip();
            this.tsbAddEMP = new System.Windows.Forms.ToolStripButton();
            this.tsbRemoveEMP = new System.Windows.Forms.ToolStripButton();
            this.tsbEmpChangeName = new System.Windows.Forms.ToolStripButton();
            this.tsbCopySettings = new System.Windows.Forms.ToolStripButton();
            this.tsbExport = new System.Windows.Forms.ToolStripButton();
            this.tsbImport = new System.Windows.Forms.ToolStripButton();
            this.gbTariffMain = new System.Windows.Forms.GroupBox();
            this.gbTariff = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.PB = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelTariffInfo = new System.Windows.Forms.Label();
            this.dgvTariffZone = new System.Windows.Forms.DataGridView();
            this.clmnTariffStartTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnTariffEndTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnTariff = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cmsForTariffZones = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAddTariff = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMergeTariffs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSplitTariff = new System.Windows.Forms.ToolStripMenuItem();
            this.tsTariffZone = new System.Windows.Forms.ToolStrip();
            this.tsbAddTariffZone = new System.Windows.Forms.ToolStripButton();
            this.tsbTzMerge = new System.Windows.Forms.ToolStripButton();
            this.tsbTzSplit = new System.Windows.Forms.ToolStripButton();
            this.gbCategory = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.listViewDaysCategory = new System.Windows.Forms.ListView();
            this.clmnHeader = new System.Windows.Forms.ColumnHeader();
            this.cmsForCategory = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsMenuItemAddCategory = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemRemoveCategory = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemApply = new System.Windows.Forms.ToolStripMenuItem();
            this.tsDaysCategory = new System.Windows.Forms.ToolStrip();
            this.tsBtnAddCategory = new System.Windows.Forms.ToolStripButton();
            this.tsBtnRemoveCategory = new System.Windows.Forms.ToolStripButton();
            this.tsbCategoryRename = new System.Windows.Forms.ToolStripButton();
            this.tsbApplyCategory = new System.Windows.Forms.ToolStripButton();
            this.mcExt = new Melrevio.CZGForms.Controls.MonthCalendarExtension();
            this.cmsForCalendar = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiReturnDateNow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSetCategory = new System.Windows.Forms.ToolStripMenuItem();
            this.gbPointOptions = new System.Windows.Forms.GroupBox();
            this.gbTariffEnable = new System.Windows.Forms.GroupBox();
            this.labelTariff = new System.Windows.Forms.Label();
            this.checkBoxTariff = new System.Windows.Forms.CheckBox();
            this.groupBoxCounter = new System.Windows.Forms.GroupBox();
            this.comboBoxCounter = new System.Windows.Forms.ComboBox();
            this.groupBoxIntegrationTime = new System.Windows.Forms.GroupBox();
            this.comboBoxIntegrationTime = new System.Windows.Forms.ComboBox();
            this.actionList = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actionAddEMP = new Crad.Windows.Forms.Actions.Action();
            this.actionRemoveEMP = new Crad.Windows.Forms.Actions.Action();
            this.actionEmpChangeName = new Crad.Windows.Forms.Actions.Action();
            this.actionCopyEMPSettings = new Crad.Windows.Forms.Actions.Action();
            this.actionExport = new Crad.Windows.Forms.Actions.Action();
            this.actionImport = new Crad.Windows.Forms.Actions.Action();
            this.actionAddTariffZone = new Crad.Windows.Forms.Actions.Action();
            this.actionMergeTariff = new Crad.Windows.Forms.Actions.Action();
            this.actionSplitTariff = new Crad.Windows.Forms.Actions.Action();
            this.actionAddCategory = new Crad.Windows.Forms.Actions.Action();
            this.actionRemoveCategory = new Crad.Windows.Forms.Actions.Action();
            this.actionApplyCategory = new Crad.Windows.Forms.Actions.Action();
            this.actionCategoryChangeName = new Crad.Windows.Forms.Actions.Action();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).BeginInit();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.cmsForEMP.SuspendLayout();
            this.tsEMP.SuspendLayout();
            this.gbTariffMain.SuspendLayout();
            this.gbTariff.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTariffZone)).BeginInit();
            this.cmsForTariffZones.SuspendLayout();
            this.tsTariffZone.SuspendLayout();
            this.gbCategory.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.cmsForCategory.SuspendLayout();
            this.tsDaysCategory.SuspendLayout();
            this.cmsForCalendar.SuspendLayout();
            this.gbPointOptions.SuspendLayout();
            this.gbTariffEnable.SuspendLayout();
            this.groupBoxCounter.SuspendLayout();
            this.groupBoxIntegrationTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).BeginInit();
            this.SuspendLayout();
            // 
            // mainSplitContainer
            // 
            resources.ApplyResources(this.mainSplitContainer, "mainSplitContainer");
            this.mainSplitContainer.Name = "mainSplitContainer";
            // 
            // mainSplitContainer.Panel1
            // 
            this.mainSplitContainer.Panel1.Controls.Add(this.listViewEMP);
            this.mainSplitContainer.Panel1.Controls.Add(this.tsEMP);
            // 
            // mainSplitContainer.Panel2
            // 
            this.mainSplitContainer.Panel2.Controls.Add(this.gbTariffMain);
            this.mainSplitContainer.Panel2.Controls.Add(this.gbPointOptions);
            resources.ApplyResources(this.mainSplitContainer.Panel2, "mainSplitContainer.Panel2");
            // 
            // listViewEMP
            // 
            this.listViewEMP.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmnEmpHeader});
            this.listViewEMP.ContextMenuStrip = this.cmsForEMP;
            resources.ApplyResources(this.listViewEMP, "listViewEMP");
            this.listViewEMP.FullRowSelect = true;
            this.listViewEMP.HideSelection = false;
            this.listViewEMP.LabelEdit = true;
            this.listViewEMP.MultiSelect = false;
            this.listViewEMP.Name = "listViewEMP";
            this.listViewEMP.OwnerDraw = true;
            this.listViewEMP.TileSize = new System.Drawing.Size(15, 15);
            this.listViewEMP.UseCompatibleStateImageBehavior = false;
            this.listViewEMP.View = System.Windows.Forms.View.List;
            this.listViewEMP.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.EMPlistView_AfterLabelEdit);
            this.listViewEMP.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listViewEMP_DrawItem);
            this.listViewEMP.SelectedIndexChanged += new System.EventHandler(this.EMPlistView_SelectedIndexChanged);
            this.listViewEMP.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EMPlistView_KeyDown);
            this.listViewEMP.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewEMP_MouseClick);
            this.listViewEMP.MouseUp += new System.Windows.Forms.MouseEventHandler(this.EMPlistView_MouseUp);
            this.listViewEMP.Resize += new System.EventHandler(this.listViewEMP_Resize);
            // 
            // clmnEmpHeader
            // 
            resources.ApplyResources(this.clmnEmpHeader, "clmnEmpHeader");
            // 
            // cmsForEMP
            // 
            this.cmsForEMP.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddToolStripMenuItem,
            this.RemoveToolStripMenuItem});
            this.cmsForEMP.Name = "contextMenuStrip1";
            this.cmsForEMP.ShowImageMargin = false;
            resources.ApplyResources(this.cmsForEMP, "cmsForEMP");
            // 
            // AddToolStripMenuItem
            // 
            this.actionList.SetAction(this.AddToolStripMenuItem, this.actionAddEMP);
            this.AddToolStripMenuItem.Name = "AddToolStripMenuItem";
            resources.ApplyResources(this.AddToolStripMenuItem, "AddToolStripMenuItem");
            // 
            // RemoveToolStripMenuItem
            // 
            this.actionList.SetAction(this.RemoveToolStripMenuItem, this.actionRemoveEMP);
            this.RemoveToolStripMenuItem.Name = "RemoveToolStripMenuItem";
            resources.ApplyResources(this.RemoveToolStripMenuItem, "RemoveToolStripMenuItem");
            // 
            // tsEMP
            // 
            this.tsEMP.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddEMP,
            this.tsbRemoveEMP,
            this.tsbEmpChangeName,
            this.tsbCopySettings,
            this.tsbExport,
            this.tsbImport});
            this.tsEMP.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            resources.ApplyResources(this.tsEMP, "tsEMP");
            this.tsEMP.Name = "tsEMP";
            // 
            // tsbAddEMP
            // 
            this.actionList.SetAction(this.tsbAddEMP, this.actionAddEMP);
            this.tsbAddEMP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddEMP.Image = global::Melrevio.CZGForms.Properties.Resources.add_2;
            resources.ApplyResources(this.tsbAddEMP, "tsbAddEMP");
            this.tsbAddEMP.Name = "tsbAddEMP";
            // 
            // tsbRemoveEMP
            // 
            this.actionList.SetAction(this.tsbRemoveEMP, this.actionRemoveEMP);
            this.tsbRemoveEMP.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbRemoveEMP, "tsbRemoveEMP");
            this.tsbRemoveEMP.Name = "tsbRemoveEMP";
            // 
            // tsbEmpChangeName
            // 
            this.actionList.SetAction(this.tsbEmpChangeName, this.actionEmpChangeName);
            this.tsbEmpChangeName.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbEmpChangeName.Image = global::Melrevio.CZGForms.Properties.Resources.pencils;
            resources.ApplyResources(this.tsbEmpChangeName, "tsbEmpChangeName");
            this.tsbEmpChangeName.Name = "tsbEmpChangeName";
            // 
            // tsbCopySettings
            // 
            this.actionList.SetAction(this.tsbCopySettings, this.actionCopyEMPSettings);
            this.tsbCopySettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCopySettings.Image = global::Melrevio.CZGForms.Properties.Resources.CopySettings;
            resources.ApplyResources(this.tsbCopySettings, "tsbCopySettings");
            this.tsbCopySettings.Name = "tsbCopySettings";
            // 
            // tsbExport
            // 
            this.actionList.SetAction(this.tsbExport, this.actionExport);
            this.tsbExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbExport, "tsbExport");
            this.tsbExport.Name = "tsbExport";
            // 
            // tsbImport
            // 
            this.actionList.SetAction(this.tsbImport, this.actionImport);
            this.tsbImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbImport, "tsbImport");
            this.tsbImport.Name = "tsbImport";
            // 
            // gbTariffMain
            // 
            this.gbTariffMain.Controls.Add(this.gbTariff);
            this.gbTariffMain.Controls.Add(this.gbCategory);
            resources.ApplyResources(this.gbTariffMain, "gbTariffMain");
            this.gbTariffMain.Name = "gbTariffMain";
            this.gbTariffMain.TabStop = false;
            // 
            // gbTariff
            // 
            resources.ApplyResources(this.gbTariff, "gbTariff");
            this.gbTariff.Controls.Add(this.tableLayoutPanel1);
            this.gbTariff.Name = "gbTariff";
            this.gbTariff.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.PB, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // PB
            // 
            resources.ApplyResources(this.PB, "PB");
            this.PB.Name = "PB";
            this.PB.TabStop = false;
            this.PB.Paint += new System.Windows.Forms.PaintEventHandler(this.PB_Paint);
            this.PB.Resize += new System.EventHandler(this.PB_Resize);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelTariffInfo);
            this.panel1.Controls.Add(this.dgvTariffZone);
            this.panel1.Controls.Add(this.tsTariffZone);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // labelTariffInfo
            // 
            resources.ApplyResources(this.labelTariffInfo, "labelTariffInfo");
            this.labelTariffInfo.Name = "labelTariffInfo";
            // 
            // dgvTariffZone
            // 
            this.dgvTariffZone.AllowUserToAddRows = false;
            this.dgvTariffZone.AllowUserToDeleteRows = false;
            this.dgvTariffZone.AllowUserToResizeColumns = false;
            this.dgvTariffZone.AllowUserToResizeRows = false;
            this.dgvTariffZone.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTariffZone.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTariffZone.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTariffZone.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvTariffZone.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnTariffStartTime,
            this.clmnTariffEndTime,
            this.clmnTariff});
            this.dgvTariffZone.ContextMenuStrip = this.cmsForTariffZones;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTariffZone.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dgvTariffZone, "dgvTariffZone");
            this.dgvTariffZone.Name = "dgvTariffZone";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.Format = "t";
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvTariffZone.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvTariffZone.RowHeadersVisible = false;
            this.dgvTariffZone.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgvTariffZone.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvTariffZone.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvTariffZone_CellBeginEdit);
            this.dgvTariffZone.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTariffZone_CellClick);
            this.dgvTariffZone.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTariffZone_CellEndEdit);
            this.dgvTariffZone.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvTariffZone_CellFormatting);
            this.dgvTariffZone.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTariffZone_CellLeave);
            this.dgvTariffZone.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvTariffZone_DataError);
            this.dgvTariffZone.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvTariffZone_KeyDown);
            // 
            // clmnTariffStartTime
            // 
            resources.ApplyResources(this.clmnTariffStartTime, "clmnTariffStartTime");
            this.clmnTariffStartTime.Name = "clmnTariffStartTime";
            this.clmnTariffStartTime.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnTariffStartTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnTariffEndTime
            // 
            resources.ApplyResources(this.clmnTariffEndTime, "clmnTariffEndTime");
            this.clmnTariffEndTime.Name = "clmnTariffEndTime";
            this.clmnTariffEndTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnTariff
            // 
            resources.ApplyResources(this.clmnTariff, "clmnTariff");
            this.clmnTariff.Name = "clmnTariff";
            // 
            // cmsForTariffZones
            // 
            this.cmsForTariffZones.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddTariff,
            this.tsmiMergeTariffs,
            this.tsmiSplitTariff});
            this.cmsForTariffZones.Name = "contextMenuStripForTariffZones";
            this.cmsForTariffZones.ShowImageMargin = false;
            resources.ApplyResources(this.cmsForTariffZones, "cmsForTariffZones");
            // 
            // tsmiAddTariff
            // 
            this.actionList.SetAction(this.tsmiAddTariff, this.actionAddTariffZone);
            this.tsmiAddTariff.Name = "tsmiAddTariff";
            resources.ApplyResources(this.tsmiAddTariff, "tsmiAddTariff");
            // 
            // tsmiMergeTariffs
            // 
            this.actionList.SetAction(this.tsmiMergeTariffs, this.actionMergeTariff);
            this.tsmiMergeTariffs.Name = "tsmiMergeTariffs";
            resources.ApplyResources(this.tsmiMergeTariffs, "tsmiMergeTariffs");
            // 
            // tsmiSplitTariff
            // 
            this.actionList.SetAction(this.tsmiSplitTariff, this.actionSplitTariff);
            this.tsmiSplitTariff.Name = "tsmiSplitTariff";
            resources.ApplyResources(this.tsmiSplitTariff, "tsmiSplitTariff");
            // 
            // tsTariffZone
            // 
            this.tsTariffZone.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddTariffZone,
            this.tsbTzMerge,
            this.tsbTzSplit});
            resources.ApplyResources(this.tsTariffZone, "tsTariffZone");
            this.tsTariffZone.Name = "tsTariffZone";
            // 
            // tsbAddTariffZone
            // 
            this.actionList.SetAction(this.tsbAddTariffZone, this.actionAddTariffZone);
            this.tsbAddTariffZone.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAddTariffZone.Image = global::Melrevio.CZGForms.Properties.Resources.add_2;
            resources.ApplyResources(this.tsbAddTariffZone, "tsbAddTariffZone");
            this.tsbAddTariffZone.Name = "tsbAddTariffZone";
            // 
            // tsbTzMerge
            // 
            this.actionList.SetAction(this.tsbTzMerge, this.actionMergeTariff);
            this.tsbTzMerge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbTzMerge.Image = global::Melrevio.CZGForms.Properties.Resources.merge;
            resources.ApplyResources(this.tsbTzMerge, "tsbTzMerge");
            this.tsbTzMerge.Name = "tsbTzMerge";
            // 
            // tsbTzSplit
            // 
            this.actionList.SetAction(this.tsbTzSplit, this.actionSplitTariff);
            this.tsbTzSplit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbTzSplit.Image = global::Melrevio.CZGForms.Properties.Resources.split;
            resources.ApplyResources(this.tsbTzSplit, "tsbTzSplit");
            this.tsbTzSplit.Name = "tsbTzSplit";
            // 
            // gbCategory
            // 
            this.gbCategory.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.gbCategory, "gbCategory");
            this.gbCategory.Name = "gbCategory";
            this.gbCategory.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.mcExt, 0, 1);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.listViewDaysCategory);
            this.panel2.Controls.Add(this.tsDaysCategory);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // listViewDaysCategory
            // 
            this.listViewDaysCategory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmnHeader});
            this.listViewDaysCategory.ContextMenuStrip = this.cmsForCategory;
            resources.ApplyResources(this.listViewDaysCategory, "listViewDaysCategory");
            this.listViewDaysCategory.FullRowSelect = true;
            this.listViewDaysCategory.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewDaysCategory.HideSelection = false;
            this.listViewDaysCategory.LabelEdit = true;
            this.listViewDaysCategory.MultiSelect = false;
            this.listViewDaysCategory.Name = "listViewDaysCategory";
            this.listViewDaysCategory.OwnerDraw = true;
            this.listViewDaysCategory.UseCompatibleStateImageBehavior = false;
            this.listViewDaysCategory.View = System.Windows.Forms.View.List;
            this.listViewDaysCategory.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewDaysCategory_AfterLabelEdit);
            this.listViewDaysCategory.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listViewDaysCategory_DrawItem);
            this.listViewDaysCategory.SelectedIndexChanged += new System.EventHandler(this.listViewDaysCategory_SelectedIndexChanged);
            this.listViewDaysCategory.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewDaysCategory_KeyDown);
            this.listViewDaysCategory.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewDaysCategory_MouseClick);
            this.listViewDaysCategory.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewDaysCategory_MouseUp);
            this.listViewDaysCategory.Resize += new System.EventHandler(this.listViewDaysCategory_Resize);
            // 
            // clmnHeader
            // 
            resources.ApplyResources(this.clmnHeader, "clmnHeader");
            // 
            // cmsForCategory
            // 
            this.cmsForCategory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenuItemAddCategory,
            this.tsMenuItemRemoveCategory,
            this.tsMenuItemApply});
            this.cmsForCategory.Name = "contextMenuStrip1";
            this.cmsForCategory.ShowImageMargin = false;
            resources.ApplyResources(this.cmsForCategory, "cmsForCategory");
            this.cmsForCategory.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripForCategory_Opening);
            // 
            // tsMenuItemAddCategory
            // 
            this.actionList.SetAction(this.tsMenuItemAddCategory, this.actionAddCategory);
            this.tsMenuItemAddCategory.Name = "tsMenuItemAddCategory";
            resources.ApplyResources(this.tsMenuItemAddCategory, "tsMenuItemAddCategory");
            // 
            // tsMenuItemRemoveCategory
            // 
            this.actionList.SetAction(this.tsMenuItemRemoveCategory, this.actionRemoveCategory);
            this.tsMenuItemRemoveCategory.Name = "tsMenuItemRemoveCategory";
            resources.ApplyResources(this.tsMenuItemRemoveCategory, "tsMenuItemRemoveCategory");
            // 
            // tsMenuItemApply
            // 
            this.actionList.SetAction(this.tsMenuItemApply, this.actionApplyCategory);
            this.tsMenuItemApply.Name = "tsMenuItemApply";
            resources.ApplyResources(this.tsMenuItemApply, "tsMenuItemApply");
            // 
            // tsDaysCategory
            // 
            this.tsDaysCategory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnAddCategory,
            this.tsBtnRemoveCategory,
            this.tsbCategoryRename,
            this.tsbApplyCategory});
            resources.ApplyResources(this.tsDaysCategory, "tsDaysCategory");
            this.tsDaysCategory.Name = "tsDaysCategory";
            // 
            // tsBtnAddCategory
            // 
            this.actionList.SetAction(this.tsBtnAddCategory, this.actionAddCategory);
            this.tsBtnAddCategory.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnAddCategory.Image = global::Melrevio.CZGForms.Properties.Resources.add_2;
            resources.ApplyResources(this.tsBtnAddCategory, "tsBtnAddCategory");
            this.tsBtnAddCategory.Name = "tsBtnAddCategory";
            // 
            // tsBtnRemoveCategory
            // 
            this.actionList.SetAction(this.tsBtnRemoveCategory, this.actionRemoveCategory);
            this.tsBtnRemoveCategory.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsBtnRemoveCategory, "tsBtnRemoveCategory");
            this.tsBtnRemoveCategory.Name = "tsBtnRemoveCategory";
            // 
            // tsbCategoryRename
            // 
            this.actionList.SetAction(this.tsbCategoryRename, this.actionCategoryChangeName);
            this.tsbCategoryRename.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCategoryRename.Image = global::Melrevio.CZGForms.Properties.Resources.pencils;
            resources.ApplyResources(this.tsbCategoryRename, "tsbCategoryRename");
            this.tsbCategoryRename.Name = "tsbCategoryRename";
            // 
            // tsbApplyCategory
            // 
            this.actionList.SetAction(this.tsbApplyCategory, this.actionApplyCategory);
            this.tsbApplyCategory.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbApplyCategory.Image = global::Melrevio.CZGForms.Properties.Resources.setting;
            resources.ApplyResources(this.tsbApplyCategory, "tsbApplyCategory");
            this.tsbApplyCategory.Name = "tsbApplyCategory";
            // 
            // mcExt
            // 
            this.mcExt.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.mcExt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mcExt.ContextMenuStrip = this.cmsForCalendar;
            resources.ApplyResources(this.mcExt, "mcExt");
            this.mcExt.Name = "mcExt";
            this.mcExt.SelectedDate = new System.DateTime(2024, 3, 25, 0, 0, 0, 0);
            // 
            // cmsForCalendar
            // 
            this.cmsForCalendar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiReturnDateNow,
            this.tsmiSetCategory});
            this.cmsForCalendar.Name = "cmsForCalendar";
            this.cmsForCalendar.ShowImageMargin = false;
            resources.ApplyResources(this.cmsForCalendar, "cmsForCalendar");
            this.cmsForCalendar.Opening += new System.ComponentModel.CancelEventHandler(this.cmsForCalendar_Opening);
            // 
            // tsmiReturnDateNow
            // 
            this.tsmiReturnDateNow.Name = "tsmiReturnDateNow";
            resources.ApplyResources(this.tsmiReturnDateNow, "tsmiReturnDateNow");
            // 
            // tsmiSetCategory
            // 
            this.tsmiSetCategory.Name = "tsmiSetCategory";
            resources.ApplyResources(this.tsmiSetCategory, "tsmiSetCategory");
            // 
            // gbPointOptions
            // 
            this.gbPointOptions.Controls.Add(this.gbTariffEnable);
            this.gbPointOptions.Controls.Add(this.groupBoxCounter);
            this.gbPointOptions.Controls.Add(this.groupBoxIntegrationTime);
            resources.ApplyResources(this.gbPointOptions, "gbPointOptions");
            this.gbPointOptions.Name = "gbPointOptions";
            this.gbPointOptions.TabStop = false;
            // 
            // gbTariffEnable
            // 
            this.gbTariffEnable.Controls.Add(this.labelTariff);
            this.gbTariffEnable.Controls.Add(this.checkBoxTariff);
            resources.ApplyResources(this.gbTariffEnable, "gbTariffEnable");
            this.gbTariffEnable.Name = "gbTariffEnable";
            this.gbTariffEnable.TabStop = false;
            // 
            // labelTariff
            // 
            resources.ApplyResources(this.labelTariff, "labelTariff");
            this.labelTariff.Name = "labelTariff";
            this.labelTariff.Click += new System.EventHandler(this.labelTariff_Click);
            // 
            // checkBoxTariff
            // 
            resources.ApplyResources(this.checkBoxTariff, "checkBoxTariff");
            this.checkBoxTariff.Name = "checkBoxTariff";
            this.checkBoxTariff.UseVisualStyleBackColor = true;
            this.checkBoxTariff.CheckedChanged += new System.EventHandler(this.checkBoxTariff_CheckedChanged);
            // 
            // groupBoxCounter
            // 
            this.groupBoxCounter.Controls.Add(this.comboBoxCounter);
            resources.ApplyResources(this.groupBoxCounter, "groupBoxCounter");
            this.groupBoxCounter.Name = "groupBoxCounter";
            this.groupBoxCounter.TabStop = false;
            // 
            // comboBoxCounter
            // 
            this.comboBoxCounter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCounter.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxCounter, "comboBoxCounter");
            this.comboBoxCounter.Name = "comboBoxCounter";
            this.comboBoxCounter.SelectedIndexChanged += new System.EventHandler(this.comboBoxCounter_SelectedIndexChanged);
            // 
            // groupBoxIntegrationTime
            // 
            this.groupBoxIntegrationTime.Controls.Add(this.comboBoxIntegrationTime);
            resources.ApplyResources(this.groupBoxIntegrationTime, "groupBoxIntegrationTime");
            this.groupBoxIntegrationTime.Name = "groupBoxIntegrationTime";
            this.groupBoxIntegrationTime.TabStop = false;
            // 
            // comboBoxIntegrationTime
            // 
            this.comboBoxIntegrationTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIntegrationTime.FormattingEnabled = true;
            this.comboBoxIntegrationTime.Items.AddRange(new object[] {
            resources.GetString("comboBoxIntegrationTime.Items"),
            resources.GetString("comboBoxIntegrationTime.Items1"),
            resources.GetString("comboBoxIntegrationTime.Items2"),
            resources.GetString("comboBoxIntegrationTime.Items3"),
            resources.GetString("comboBoxIntegrationTime.Items4"),
            resources.GetString("comboBoxIntegrationTime.Items5"),
            resources.GetString("comboBoxIntegrationTime.Items6"),
            resources.GetString("comboBoxIntegrationTime.Items7"),
            resources.GetString("comboBoxIntegrationTime.Items8"),
            resources.GetString("comboBoxIntegrationTime.Items9"),
            resources.GetString("comboBoxIntegrationTime.Items10"),
            resources.GetString("comboBoxIntegrationTime.Items11"),
            resources.GetString("comboBoxIntegrationTime.Items12")});
            resources.ApplyResources(this.comboBoxIntegrationTime, "comboBoxIntegrationTime");
            this.comboBoxIntegrationTime.Name = "comboBoxIntegrationTime";
            this.comboBoxIntegrationTime.SelectedIndexChanged += new System.EventHandler(this.comboBoxIntegrationTime_SelectedIndexChanged);
            // 
            // actionList
            // 
            this.actionList.Actions.Add(this.actionAddEMP);
            this.actionList.Actions.Add(this.actionRemoveEMP);
            this.actionList.Actions.Add(this.actionAddCategory);
            this.actionList.Actions.Add(this.actionRemoveCategory);
            this.actionList.Actions.Add(this.actionApplyCategory);
            this.actionList.Actions.Add(this.actionAddTariffZone);
            this.actionList.Actions.Add(this.actionMergeTariff);
            this.actionList.Actions.Add(this.actionSplitTariff);
            this.actionList.Actions.Add(this.actionCopyEMPSettings);
            this.actionList.Actions.Add(this.actionExport);
            this.actionList.Actions.Add(this.actionImport);
            this.actionList.Actions.Add(this.actionCategoryChangeName);
            this.actionList.Actions.Add(this.actionEmpChangeName);
            this.actionList.ContainerControl = this;
            // 
            // actionAddEMP
            // 
            this.actionAddEMP.Execute += new System.EventHandler(this.actionAddEMP_Execute);
            this.actionAddEMP.Update += new System.EventHandler(this.actionAddEMP_Update);
            // 
            // actionRemoveEMP
            // 
            this.actionRemoveEMP.Execute += new System.EventHandler(this.actionRemoveEMP_Execute);
            this.actionRemoveEMP.Update += new System.EventHandler(this.actionRemoveEMP_Update);
            // 
            // actionEmpChangeName
            // 
            this.actionEmpChangeName.Execute += new System.EventHandler(this.actionEmpChangeName_Execute);
            this.actionEmpChangeName.Update += new System.EventHandler(this.actionEmpChangeName_Update);
            // 
            // actionCopyEMPSettings
            // 
            this.actionCopyEMPSettings.Execute += new System.EventHandler(this.actionCopyEMPSettings_Execute);
            this.actionCopyEMPSettings.Update += new System.EventHandler(this.actionCopyEMPSettings_Update);
            // 
            // actionExport
            // 
            this.actionExport.Execute += new System.EventHandler(this.actionExport_Execute);
            this.actionExport.Update += new System.EventHandler(this.actionExport_Update);
            // 
            // actionImport
            // 
            this.actionImport.Execute += new System.EventHandler(this.actionImport_Execute);
            this.actionImport.Update += new System.EventHandler(this.actionImport_Update);
            // 
            // actionAddTariffZone
            // 
            this.actionAddTariffZone.Execute += new System.EventHandler(this.actionAddTariffZone_Execute);
            this.actionAddTariffZone.Update += new System.EventHandler(this.actionAddTariffZone_Update);
            // 
            // actionMergeTariff
            // 
            this.actionMergeTariff.Execute += new System.EventHandler(this.actionMergeTariff_Execute);
            this.actionMergeTariff.Update += new System.EventHandler(this.actionMergeTariff_Update);
            // 
            // actionSplitTariff
            // 
            this.actionSplitTariff.Execute += new System.EventHandler(this.actionSplitTariff_Execute);
            this.actionSplitTariff.Update += new System.EventHandler(this.actionSplitTariff_Update);
            // 
            // actionAddCategory
            // 
            this.actionAddCategory.Execute += new System.EventHandler(this.actionAddCategory_Execute);
            this.actionAddCategory.Update += new System.EventHandler(this.actionAddCategory_Update);
            // 
            // actionRemoveCategory
            // 
            this.actionRemoveCategory.Execute += new System.EventHandler(this.actionRemoveCategory_Execute);
            this.actionRemoveCategory.Update += new System.EventHandler(this.actionRemoveCategory_Update);
            // 
            // actionApplyCategory
            // 
            this.actionApplyCategory.Execute += new System.EventHandler(this.actionApplyCategory_Execute);
            this.actionApplyCategory.Update += new System.EventHandler(this.actionApplyCategory_Update);
            // 
            // actionCategoryChangeName
            // 
            this.actionCategoryChangeName.Execute += new System.EventHandler(this.actionCategoryChangeName_Execute);
            this.actionCategoryChangeName.Update += new System.EventHandler(this.actionCategoryChangeName_Update);
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewComboBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            // 
            // ElectricityMetering
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainSplitContainer);
            this.Name = "ElectricityMetering";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ElectricityMetering_KeyDown);
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel1.PerformLayout();
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).EndInit();
            this.mainSplitContainer.ResumeLayout(false);
            this.cmsForEMP.ResumeLayout(false);
            this.tsEMP.ResumeLayout(false);
            this.tsEMP.PerformLayout();
            this.gbTariffMain.ResumeLayout(false);
            this.gbTariffMain.PerformLayout();
            this.gbTariff.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PB)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTariffZone)).EndInit();
            this.cmsForTariffZones.ResumeLayout(false);
            this.tsTariffZone.ResumeLayout(false);
            this.tsTariffZone.PerformLayout();
            this.gbCategory.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.cmsForCategory.ResumeLayout(false);
            this.tsDaysCategory.ResumeLayout(false);
            this.tsDaysCategory.PerformLayout();
            this.cmsForCalendar.ResumeLayout(false);
            this.gbPointOptions.ResumeLayout(false);
            this.gbTariffEnable.ResumeLayout(false);
            this.gbTariffEnable.PerformLayout();
            this.groupBoxCounter.ResumeLayout(false);
            this.groupBoxIntegrationTime.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).EndInit();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Designer-created controls; their text, sizes and positions come from the resource file
        /// through ApplyResources.
        /// </summary>
        private System.Windows.Forms.SplitContainer mainSplitContainer;
        private System.Windows.Forms.ToolStrip tsEMP;
        private System.Windows.Forms.ToolStripButton tsbAddEMP;
        private System.Windows.Forms.ToolStripButton tsbRemoveEMP;
        /// <summary>
        /// Holds the thirteen actions registered in InitializeComponent; a bound tool item runs its
        /// action's Execute handler, and each Update handler below recomputes Enabled for the
        /// action and its items.
        /// </summary>
        private Crad.Windows.Forms.Actions.ActionList actionList;
        private Crad.Windows.Forms.Actions.Action actionAddEMP;
        private Crad.Windows.Forms.Actions.Action actionRemoveEMP;
        private System.Windows.Forms.ContextMenuStrip cmsForEMP;
        private System.Windows.Forms.ToolStripMenuItem AddToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RemoveToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBoxCounter;
        private System.Windows.Forms.ComboBox comboBoxCounter;
        private System.Windows.Forms.GroupBox groupBoxIntegrationTime;
        private System.Windows.Forms.ComboBox comboBoxIntegrationTime;
        private System.Windows.Forms.GroupBox gbTariffEnable;
        private System.Windows.Forms.Label labelTariff;
        private System.Windows.Forms.CheckBox checkBoxTariff;
        private System.Windows.Forms.GroupBox gbTariff;
        private System.Windows.Forms.GroupBox gbCategory;
        private System.Windows.Forms.ListView listViewEMP;
        private System.Windows.Forms.GroupBox gbTariffMain;
        private System.Windows.Forms.GroupBox gbPointOptions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.DataGridView dgvTariffZone;
        private System.Windows.Forms.ToolStrip tsTariffZone;
        private System.Windows.Forms.ToolStripButton tsbAddTariffZone;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.ListView listViewDaysCategory;
        private MonthCalendarExtension mcExt;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStrip tsDaysCategory;
        private System.Windows.Forms.ToolStripButton tsBtnAddCategory;
        private System.Windows.Forms.ToolStripButton tsBtnRemoveCategory;
        private System.Windows.Forms.ContextMenuStrip cmsForCategory;
        private Crad.Windows.Forms.Actions.Action actionAddCategory;
        private Crad.Windows.Forms.Actions.Action actionRemoveCategory;
        private Crad.Windows.Forms.Actions.Action actionAddTariffZone;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemAddCategory;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemRemoveCategory;
        private System.Windows.Forms.ToolStripMenuItem tsMenuItemApply;
        private System.Windows.Forms.ContextMenuStrip cmsForTariffZones;
        private System.Windows.Forms.ToolStripMenuItem tsmiAddTariff;
        private System.Windows.Forms.ToolStripMenuItem tsmiMergeTariffs;
        private System.Windows.Forms.ToolStripMenuItem tsmiSplitTariff;
        private Crad.Windows.Forms.Actions.Action actionApplyCategory;
        private Crad.Windows.Forms.Actions.Action actionMergeTariff;
        private Crad.Windows.Forms.Actions.Action actionSplitTariff;
        private System.Windows.Forms.Label labelTariffInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.ToolStripButton tsbCopySettings;
        private Crad.Windows.Forms.Actions.Action actionCopyEMPSettings;
        private System.Windows.Forms.ToolStripButton tsbExport;
        private System.Windows.Forms.ToolStripButton tsbImport;
        private Crad.Windows.Forms.Actions.Action actionExport;
        private Crad.Windows.Forms.Actions.Action actionImport;
        private System.Windows.Forms.ContextMenuStrip cmsForCalendar;
        private System.Windows.Forms.ToolStripMenuItem tsmiReturnDateNow;
        private System.Windows.Forms.ToolStripMenuItem tsmiSetCategory;
        /// <summary>
        /// Column 0 of the zone grid; column 1 is the end time and column 2 the tariff combo box,
        /// an order the edit and formatting handlers rely on when they compare column indexes.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnTariffStartTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnTariffEndTime;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnTariff;
        /// <summary>
        /// Canvas for the tariff timeline drawn in PB_Paint; its height is reset at the end of each
        /// paint to fit the number of tariff rows.
        /// </summary>
        private System.Windows.Forms.PictureBox PB;
        private System.Windows.Forms.ColumnHeader clmnHeader;
        private System.Windows.Forms.ColumnHeader clmnEmpHeader;
        private System.Windows.Forms.ToolStripButton tsbTzMerge;
        private System.Windows.Forms.ToolStripButton tsbCategoryRename;
        private System.Windows.Forms.ToolStripButton tsbTzSplit;
        private Crad.Windows.Forms.Actions.Action actionCategoryChangeName;
        private System.Windows.Forms.ToolStripButton tsbEmpChangeName;
        private Crad.Windows.Forms.Actions.Action actionEmpChangeName;
        private System.Windows.Forms.ToolStripButton tsbApplyCategory;

        #endregion

        #region Init

        /// <summary>
        /// Sets up the view before any document is attached; the view model and calendar events
        /// come later, in OnInitalizing.
        /// </summary>
        public ElectricityMetering()
        {
            InitializeComponent();

            // Starts the calendar on today, replacing the date set in InitializeComponent.
            mcExt.SelectedDate = DateTime.Now;

            // The lists show one column each, so it is widened to the full list width; the Resize
            // handlers keep it that way.
            listViewEMP.Columns[0].Width = listViewEMP.Width;
            listViewDaysCategory.Columns[0].Width = listViewDaysCategory.Width;

            // Both lists are owner-drawn with a gradient per item, and double buffering keeps the
            // redraw from flickering.
            SetControlDoubleBuffered.SetDoubleBufferedValue(new Control[] { listViewEMP, listViewDaysCategory }, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Base Methods

        /// <summary>
        /// Creates the view model and wires the calendar events. The menu item and calendar events
        /// are removed before they are added, so running this again does not subscribe those
        /// handlers twice.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            _viewModel = new ElectricityMeteringPointsViewModel(this);
            // Gives the calendar a delegate that recolours the visible month;
            // actionApplyCategory_Execute invokes it after assigning categories.
            mcExt.SetDayColor += UpdateDaysCategoryColor;

            tsmiReturnDateNow.Click -= OnReturnDateNow;
            tsmiReturnDateNow.Click += OnReturnDateNow;

            mcExt.SelectedUnusedYear -= OnSelectedUnusedYear;
            mcExt.SelectedUnusedYear += OnSelectedUnusedYear;

            mcExt.SelectedDateChanged -= OnSelectedDateChanged;
            mcExt.SelectedDateChanged += OnSelectedDateChanged;
        }

        /// <summary>
        /// Only the ND4 and ND8 licenses set the flag; under any other license, adding and removing
        /// points and choosing the counter stay disabled.
        /// </summary>
        protected override void ApplyLicensePermissions()
        {
            base.ApplyLicensePermissions();
            _license = this.CzgDocument.License == Melrevio.Common.CzgGeneratorLicense.CZG2_ND4 ||
                       this.CzgDocument.License == Melrevio.Common.CzgGeneratorLicense.CZG2_ND8;
        }

        /// <summary>
        /// UpdateEMPList picks the current point and fills its parameters, so it must run before
        /// the tariff plan is loaded. Colours are applied last because UpdateDataOnTheTariffPlan
        /// may first move the calendar to the point's remembered date.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();

            UpdateEMPList();
            UpdateControlsProperty();
            UpdateDataOnTheTariffPlan();
            UpdateDaysCategoryColor();
        }

        #endregion

        #region Actions

        /// <summary>
        /// Removal needs the license and at least one point; comparing the null-conditional chain
        /// with true makes a missing configuration count as disabled.
        /// </summary>
        private void actionRemoveEMP_Update(object sender, EventArgs e)
        {
            tsbRemoveEMP.Enabled = actionRemoveEMP.Enabled = _license && CZGConfig?.ElectricityMeteringPointList?.Any() == true;
        }

        /// <summary>
        /// After removal, the first remaining point becomes current, or null when none remain, and
        /// the whole view is refreshed.
        /// </summary>
        private void actionRemoveEMP_Execute(object sender, EventArgs e)
        {
            _viewModel.RemovePoint(_viewModel.CurrentEMP);
            _viewModel.CurrentEMP = CZGConfig.ElectricityMeteringPointList.FirstOrDefault();
            UpdateView();

            // With no points left there is no remembered date to restore, so the calendar goes
            // back to today.
            if (CZGConfig.ElectricityMeteringPointList.IsEmpty())
                mcExt.SelectedDate = DateTime.Now;
        }

        /// <summary>
        /// At most 20 points; if the configuration or list is null, the lifted comparison with 20
        /// yields false and the button is disabled.
        /// </summary>
        private void actionAddEMP_Update(object sender, EventArgs e)
        {
            tsbAddEMP.Enabled = actionAddEMP.Enabled =
                _license && CZGConfig?.ElectricityMeteringPointList?.Count < 20;
        }

        /// <summary>
        /// The view model creates the point; the full refresh then lists it and fills the panels.
        /// </summary>
        private void actionAddEMP_Execute(object sender, EventArgs e)
        {
            _viewModel.AddPoint();
            UpdateView();
        }

        /// <summary>
        /// Copying needs at least one other point to copy to, and the current point must have
        /// tariff accounting on.
        /// </summary>
        private void actionCopyEMPSettings_Update(object sender, EventArgs e)
        {
            tsbCopySettings.Enabled = CZGConfig?.ElectricityMeteringPointList?.Count > 1 &&
                                     _viewModel.CurrentEMP.TariffAccounting;
        }

        /// <summary>
        /// Shows a modal checklist of point names and returns the points whose names were checked,
        /// or an empty list on cancel. With filter true (copy), the current point is left out and
        /// nothing is pre-checked. With filter false (import), every point is listed and
        /// pre-checked. Checked names are matched back to points by name, so the result depends on
        /// names being unique, which the rename handler checks.
        /// </summary>
        private List<ElectricityMeteringPoint> OptionForm(string description, bool filter = true)
        {
            var modifiedPoints = new List<ElectricityMeteringPoint>();

            using (Form form = new Form()
                   {
                       StartPosition = FormStartPosition.CenterParent,
                       Width = 300,
                       Height = 180,
                       FormBorderStyle = FormBorderStyle.FixedSingle,
                       MaximizeBox = false,
                       MinimizeBox = false,
                       Text = description
                   })
            {
                TableLayoutPanel tlPanel = new TableLayoutPanel()
                                           {
                                               ColumnCount = 1,
                                               RowCount = 2,
                                               Dock = DockStyle.Fill
                                           };

                CheckedListBox cbl = new CheckedListBox()
                                     {
                                         Dock = DockStyle.Fill, CheckOnClick = true
                                     };

                // A deferred query; it is enumerated once, while the names are added to the
                // checklist.
                var result = !filter ? CZGConfig.ElectricityMeteringPointList : CZGConfig.ElectricityMeteringPointList
                                                                                        .Where(
                                                                                            e =>
                                                                                                e != _viewModel
                                                                                                   .CurrentEMP);

                foreach (var emp in result)
                    cbl.Items.Add(emp.Name);

                // Import targets start fully checked so that a plain OK imports into every point.
                if (!filter)
                    for (int i = 0; i < cbl.Items.Count; i++)
                        cbl.SetItemChecked(i, true);

                Button btnOk = new Button() { Text = Resources.OK, DialogResult = DialogResult.OK };
                Button btnClose = new Button() { Text = Resources.Cancel, DialogResult = DialogResult.Cancel };

                // With RightToLeft the flow starts at the right edge, so Close, added first, ends
                // up rightmost with OK to its left.
                FlowLayoutPanel panelBtn = new FlowLayoutPanel()
                                           {
                                               RightToLeft = RightToLeft.Yes,
                                               Height = 30,
                                               Dock = DockStyle.Right
                                           };
                panelBtn.Controls.Add(btnClose);
                panelBtn.Controls.Add(btnOk);

                tlPanel.Controls.Add(cbl);
                tlPanel.Controls.Add(panelBtn);

                form.Controls.Add(tlPanel);
                // Enter confirms and Esc cancels through AcceptButton and CancelButton, which
                // return the buttons' DialogResult values.
                form.AcceptButton = btnOk;
                form.CancelButton = btnClose;

                if (form.ShowDialog() != DialogResult.OK)
                    return modifiedPoints;

                // CheckedItems holds the name strings added above, so the cast to string matches
                // every item; the list keeps configuration order.
                modifiedPoints = CZGConfig.ElectricityMeteringPointList.Where(emp => cbl.CheckedItems
                                                                                        .Cast<string>()
                                                                                        .Contains(emp.Name))
                                          .ToList();
            }

            return modifiedPoints;
        }

        /// <summary>
        /// The dialog title includes the source point's name; nothing is copied when no target is
        /// checked.
        /// </summary>
        private void actionCopyEMPSettings_Execute(object sender, EventArgs e)
        {
            var emps = OptionForm(string.Format(Resources.EM_CopySettings, _viewModel.CurrentEMP.Name));
            if (emps.Any())
                _viewModel.ElectricityMeteringPointCopySettings(emps);
        }

        /// <summary>
        /// Import only requires that some point exists; unlike add and remove, it does not check
        /// the license.
        /// </summary>
        private void actionImport_Update(object sender, EventArgs e)
            => tsbImport.Enabled = actionImport.Enabled = CZGConfig.ElectricityMeteringPointList.Any();

        /// <summary>
        /// Asks for an XML file first and then for the target points; the file is read only once at
        /// least one point is chosen. Cancelling the file dialog returns before the final refresh,
        /// while cancelling the point dialog still reaches it.
        /// </summary>
        private void actionImport_Execute(object sender, EventArgs e)
        {
            var fileExplorerDialog = new OpenFileDialog { Filter = Features.StringFullXmlFilter };
            using (var openDialog = fileExplorerDialog)
            {
                if (openDialog.ShowDialog() != DialogResult.OK) return;

                var emps = OptionForm(Resources.EM_Import, false);

                if (emps.Any())
                {
                    // Stays empty unless loading or importing throws; it decides whether the
                    // success message is shown.
                    var error = string.Empty;

                    XmlDocument doc = new XmlDocument();
                    // With the resolver cleared, the XML load does not fetch external entities or
                    // DTDs. A file that fails to load is reported like any other import error.
                    doc.XmlResolver = null;

                    try
                    {
                        // Loading and importing share one try block, so a file that fails to parse
                        // and an import the view model rejects both produce the same error
                        // message.
                        doc.Load(openDialog.FileName);
                        _viewModel.ImportSettings(emps, doc);
                    }
                    catch (Exception ex)
                    {
                        error = ex.Message;
                        Melrevio.Common.Common.ShowError(string.Format(Resources.EM_ImportError, ex.Message));
                    }

                    if (string.IsNullOrEmpty(error))
                        Melrevio.Common.Common.ShowInfo(Resources.EM_ImportSettings);
                }
            }
            // Reloads categories, zones and colours so that any imported settings for the current
            // point become visible.
            UpdateDataOnTheTariffPlan();
        }

        /// <summary>
        /// Export is offered only when the current point has tariff accounting on; with no current
        /// point the comparison is false.
        /// </summary>
        private void actionExport_Update(object sender, EventArgs e)
            => tsbExport.Enabled = actionExport.Enabled = _viewModel.CurrentEMP?.TariffAccounting == true;

        /// <summary>
        /// Writes the current point's calendar to the chosen file. An exception is shown as an
        /// error and not rethrown, and the point's panels are refreshed afterwards unless the
        /// dialog was cancelled.
        /// </summary>
        private void actionExport_Execute(object sender, EventArgs e)
        {
            var fileExplorerDialog = new SaveFileDialog {Filter = Features.StringFullXmlFilter };
            using (var saveDialog = fileExplorerDialog)
            {
                if (saveDialog.ShowDialog() != DialogResult.OK) return;
                try
                {
                    _viewModel.CurrentEMP.ExportCalendarFromEMP(saveDialog.FileName);
                }
                catch (Exception exc)
                {
                    Melrevio.Common.Common.ShowError(string.Format(Resources.EM_ExportError, exc.Message));
                }
            }
            UpdateCurrentEMPView();
        }

        /// <summary>
        /// At most 8 categories per point; with no current point, the lifted comparison yields
        /// false.
        /// </summary>
        private void actionAddCategory_Update(object sender, EventArgs e)
        {
            tsBtnAddCategory.Enabled = actionAddCategory.Enabled =
                _viewModel.CurrentEMP?.CategoryList?.Count < 8;
        }

        /// <summary>
        /// Reloads the category list, zones and calendar colours so the new category appears.
        /// </summary>
        private void actionAddCategory_Execute(object sender, EventArgs e)
        {
            _viewModel.AddNewCategory();
            UpdateDataOnTheTariffPlan();
        }

        /// <summary>
        /// At least one category must always remain, so removal needs more than one category and a
        /// current category.
        /// </summary>
        private void actionRemoveCategory_Update(object sender, EventArgs e)
        {
            tsBtnRemoveCategory.Enabled = actionRemoveCategory.Enabled =
                _viewModel.CurrentEMP?.CategoryList?.Count > 1 &&
                _viewModel.CurrentCategory is not null;
        }

        /// <summary>
        /// Removing the category can change which one is selected, so the tariff plan is reloaded
        /// afterwards.
        /// </summary>
        private void actionRemoveCategory_Execute(object sender, EventArgs e)
        {
            _viewModel.RemoveCategory();
            UpdateDataOnTheTariffPlan();
        }

        /// <summary>
        /// Needs fewer than 8 zones in the category, a current zone and exactly one selected grid
        /// row; the result enables the action, its button and its menu item together.
        /// </summary>
        private void actionAddTariffZone_Update(object sender, EventArgs e)
        {
            tsbAddTariffZone.Enabled = actionAddTariffZone.Enabled = tsmiAddTariff.Enabled =
                _viewModel.CurrentCategory?.TariffZones.Count < 8
                && _viewModel.CurrentTariffZone is not null 
                && dgvTariffZone.SelectedRows.Count == 1;
        }

        /// <summary>
        /// Any exception from the view model is shown as a warning, and the grid is then not
        /// rebuilt.
        /// </summary>
        private void actionAddTariffZone_Execute(object sender, EventArgs e)
        {
            try
            {
                _viewModel.AddNewTariffZone();
                UpdateTariffZonesInfo();
            }
            catch (Exception exc)
            {
                Melrevio.Common.Common.ShowWarning(string.Format(Resources.EM_AddTZError, exc.Message));
            }
        }

        /// <summary>
        /// Each row's Tag holds its zone. The selected zones are sorted by start time so the view
        /// model receives them in time order whatever order the selection reports. The Update
        /// handler has already ensured the rows are adjacent.
        /// </summary>
        private void actionMergeTariff_Execute(object sender, EventArgs e)
        {
            var selTariffs = dgvTariffZone.SelectedRows.OfType<DataGridViewRow>()
                                          .Select(r => r.Tag)
                                          .OfType<TariffZone>()
                                          .OrderBy(tz => tz.TimeStart)
                                          .ToList();

            _viewModel.MergeTariffZones(selTariffs);
            UpdateTariffZonesInfo();
        }

        /// <summary>
        /// The view model splits its current zone, which CellClick and the arrow keys keep in step
        /// with the selected row.
        /// </summary>
        private void actionSplitTariff_Execute(object sender, EventArgs e)
        {
            _viewModel.SplitTariffZones();
            UpdateTariffZonesInfo();
        }

        /// <summary>
        /// Rename acts on the first selected item; the list allows only one selection.
        /// </summary>
        private void actionCategoryChangeName_Update(object sender, EventArgs e)
            => actionCategoryChangeName.Enabled = tsbCategoryRename.Enabled = listViewDaysCategory.SelectedItems.Count > 0;

        /// <summary>
        /// Starts in-place editing; the new text is checked in listViewDaysCategory_AfterLabelEdit.
        /// </summary>
        private void actionCategoryChangeName_Execute(object sender, EventArgs e)
            => listViewDaysCategory.SelectedItems[0].BeginEdit();

        /// <summary>
        /// Starts in-place editing; the new text is checked in EMPlistView_AfterLabelEdit.
        /// </summary>
        private void actionEmpChangeName_Execute(object sender, EventArgs e)
            => listViewEMP.SelectedItems[0].BeginEdit();

        private void actionEmpChangeName_Update(object sender, EventArgs e)
            => tsbEmpChangeName.Enabled = actionEmpChangeName.Enabled = listViewEMP.SelectedItems.Count > 0;

        /// <summary>
        /// Applying needs a selected category, which the selection handler has made current.
        /// </summary>
        private void actionApplyCategory_Update(object sender, EventArgs e)
            => actionApplyCategory.Enabled = tsbApplyCategory.Enabled = listViewDaysCategory.SelectedItems.Count > 0;

        /// <summary>
        /// Opens a dialog in which each weekday label toggles between black and red on click, and a
        /// Month or Year radio button picks the range. On OK the red labels become DayOfWeek
        /// values. The view model gives the current category to those weekdays in the month or year
        /// of the calendar's selected date, and the calendar is recoloured. Cancel, or OK with no
        /// weekday marked, changes nothing.
        /// </summary>
        private void actionApplyCategory_Execute(object sender, EventArgs e)
        {
            // Labels run Monday to Sunday; after the dialog, a label's list index is turned into a
            // DayOfWeek.
            var weekDays = new[]
                            {
                                Resources.Week_Mon, Resources.Week_Tue, Resources.Week_Wed, Resources.Week_Thu,
                                Resources.Week_Fri, Resources.Week_Sat, Resources.Week_Sun
                            }
                .Select(day => new Label() { Text = day, AutoSize = true, Font = new Font(this.Font, FontStyle.Bold) }).ToList();

            using (Form form = new Form()
                   {
                       StartPosition = FormStartPosition.CenterParent,
                       Width = 280,
                       Height = 190,
                       FormBorderStyle = FormBorderStyle.FixedSingle,
                       MinimizeBox = false,
                       MaximizeBox = false,
                       Text = string.Format(Resources.EM_SelectCategory, _viewModel.CurrentCategory.Name)
                   })
            {
                TableLayoutPanel tlPanel = new TableLayoutPanel()
                                           {
                                               ColumnCount = 1,
                                               RowCount = 4,
                                               Dock = DockStyle.Fill
                                           };

                FlowLayoutPanel plWeekDays = new FlowLayoutPanel()
                                             {
                                                 RightToLeft = RightToLeft.No, Height = 20,
                                                 Padding = new Padding() { Top = 5, Bottom = 5 },
                                                 Dock = DockStyle.Top,
                                                 Anchor = AnchorStyles.None, AutoSize = true
                                             };

                foreach (var wd in weekDays)
                {
                    // Compares ARGB values rather than Color instances, because Color equality
                    // also compares the colour's name. A label that is black in ARGB terms turns
                    // red; any other colour turns black.
                    wd.Click += (o, agrs) =>
                                {
                                    if (o is Label label)
                                        label.ForeColor = label.ForeColor.ToArgb() == Color.Black.ToArgb()
                                                              ? Color.Red
                                                              : Color.Black;
                                };
                    plWeekDays.Controls.Add(wd);
                }

                FlowLayoutPanel plChekBoxes = new FlowLayoutPanel()
                                              {
                                                  Padding = new Padding() { Top = 5, Bottom = 5 },
                                                  Dock = DockStyle.Top,
                                                  Anchor = AnchorStyles.None, AutoSize = true
                                              };

                Label applyToLabel = new Label()
                                     {
                                         Anchor = AnchorStyles.None, AutoSize = true,
                                         TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                                         Text = Resources.EM_ApplyTo
                                     };

                // Month is the default range.
                RadioButton monthRb = new RadioButton() { Text = Resources.EM_Month, AutoSize = true, Checked = true };
                RadioButton yearRb = new RadioButton() { Text = Resources.EM_Year, AutoSize = true };

                Label attentionLabel = new Label()
                                       {
                                           Anchor = AnchorStyles.None, AutoSize = true,
                                           TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                                           Font = new Font(this.Font, FontStyle.Italic),
                                           Text = Resources.EM_Attention
                                       };

                Button btnOk = new Button() { Text = Resources.OK, DialogResult = DialogResult.OK };
                Button btnClose = new Button() { Text = Resources.Cancel, DialogResult = DialogResult.Cancel };

                FlowLayoutPanel panelBtn = new FlowLayoutPanel()
                                           {
                                               RightToLeft = System.Windows.Forms.RightToLeft.Yes,
                                               Height = 30,
                                               Dock = DockStyle.Right
                                           };
                panelBtn.Controls.Add(btnClose);
                panelBtn.Controls.Add(btnOk);

                // The table stacks weekday labels, range choice, notice and buttons in rows 0 to
                // 3.
                tlPanel.Controls.Add(plWeekDays, 0, 0);

                plChekBoxes.Controls.Add(applyToLabel);
                plChekBoxes.Controls.Add(monthRb);
                plChekBoxes.Controls.Add(yearRb);

                tlPanel.Controls.Add(plChekBoxes, 0, 1);

                tlPanel.Controls.Add(attentionLabel, 0, 2);
                tlPanel.Controls.Add(panelBtn, 0, 3);

                form.Controls.Add(tlPanel);
                form.AcceptButton = btnOk;
                form.CancelButton = btnClose;

                if (form.ShowDialog() != DialogResult.OK) return;

                // Index 0 (Monday) maps to (0 + 1) % 7 = 1, which is DayOfWeek.Monday, and index 6
                // (Sunday) maps to 7 % 7 = 0, which is DayOfWeek.Sunday.
                var dayOfWeeks = weekDays.Where(l => l.ForeColor.ToArgb() == Color.Red.ToArgb())
                                         .Select(l => (DayOfWeek)((weekDays.IndexOf(l) + 1) % 7)).ToList();

                if (dayOfWeeks.IsEmpty())
                    return;

                // Passes true when the Month option is checked and false for Year.
                _viewModel.ApplyCategoryToDays(mcExt.SelectedDate, dayOfWeeks, monthRb.Checked);
                // Invokes the calendar's recolour delegate, to which OnInitalizing subscribes
                // UpdateDaysCategoryColor.
                mcExt.SetDayColor?.Invoke();
            }
        }

        /// <summary>
        /// Merging needs at least two selected rows that form one unbroken run. For example, rows
        /// 2, 3 and 4 differ by 1 each and enable the merge, while rows 1 and 3 differ by 2 and
        /// disable it.
        /// </summary>
        private void actionMergeTariff_Update(object sender, EventArgs e)
        {
            var hasIsolatedTariff = false;
            var indexes = dgvTariffZone.SelectedRows.Cast<DataGridViewRow>().Select(row => row.Index)
                                       .OrderBy(x => x).ToList();

            if (indexes.Count > 1)
            {
                for (int i = 0; i < indexes.Count - 1; i++)
                {
                    if (indexes[i + 1] - indexes[i] != 1)
                    {
                        hasIsolatedTariff = true;
                        break;
                    }
                }
            }

            tsbTzMerge.Enabled = tsmiMergeTariffs.Enabled = actionMergeTariff.Enabled = indexes.Count > 1 && !hasIsolatedTariff;
        }

        /// <summary>
        /// A zone can be split only when one row is selected, its Period is over 10 (minutes, on
        /// the 1440-per-day scale PB_Paint uses), and the category has room for another zone.
        /// </summary>
        private void actionSplitTariff_Update(object sender, EventArgs e)
        {
            tsbTzSplit.Enabled = tsmiSplitTariff.Enabled = actionSplitTariff.Enabled =
                dgvTariffZone.SelectedRows.Count == 1 &&
                _viewModel.CurrentTariffZone?.Period > 10
                && _viewModel.CurrentCategory?.TariffZones?.Count < 8;
        }

        #endregion

        #region Events
        
        /// <summary>
        /// Menu command that brings the calendar back to today.
        /// </summary>
        private void OnReturnDateNow(object sender, EventArgs e) => mcExt.SelectedDate = DateTime.Now;

        /// <summary>
        /// Handles the calendar's SelectedUnusedYear event by having the current point's calendar
        /// add day entries for the whole selected year; without a current point, nothing happens.
        /// </summary>
        private void OnSelectedUnusedYear(object sender, EventArgs e)
        {
            var emp = _viewModel.CurrentEMP;
            if (emp is null)
                return;
            emp.EmpCalendar.AddFullYearDayExts(mcExt.SelectedDate.Year);
        }

        /// <summary>
        /// Remembers the date for each point, so UpdateDataOnTheTariffPlan can restore it when that
        /// point is shown again.
        /// </summary>
        private void OnSelectedDateChanged(object sender, EventArgs e)
        {
            if (_viewModel.CurrentEMP is not null)
                _viewModel.CurrentEMP.LastSelectedDate = mcExt.SelectedDate;
        }

        #endregion

        #region Update State

        /// <summary>
        /// Colours each day of the month containing the selected date with its category colour. A
        /// missing point, calendar or month list does nothing, but a day without a category throws,
        /// so every day in the month must carry one.
        /// </summary>
        private void UpdateDaysCategoryColor()
        {
            _viewModel.CurrentEMP?.EmpCalendar?.GetMonthDays(mcExt.SelectedDate)?.Each(day =>
                {
                    if (day.Category == null) throw new ArgumentNullException("Category");
                    mcExt.SetColorToDate(day.Date, day.Category.CategoryColor);
                });
        }

        /// <summary>
        /// The counter combo follows the license; the tariff checkbox, the integration time and the
        /// whole right panel need at least one point.
        /// </summary>
        private void UpdateControlsProperty()
        {
            comboBoxCounter.Enabled = _license;
            checkBoxTariff.Enabled = mainSplitContainer.Panel2.Enabled =
                comboBoxIntegrationTime.Enabled = CZGConfig.ElectricityMeteringPointList.Any();
        }

        /// <summary>
        /// Detaches the change handlers while the combo boxes and checkbox are filled from the
        /// current point. Setting DataSource, SelectedItem and Checked raises change events, which
        /// would write the values straight back to the view model; the checkbox handler would also
        /// call this method again. The tariff plan is loaded only when the point uses tariff
        /// accounting.
        /// </summary>
        private void UpdateCurrentEMPView()
        {
            Unsubscribe();

            UpdateCounterParameter();
            UpdateIntegrationTimeParameter();
            UpdateTariffAccountingParameter();
            UpdateVisibilityTariffPanel();

            Subscribe();

            if (_viewModel.CurrentEMP?.TariffAccounting == true)
                UpdateDataOnTheTariffPlan();
        }

        #region EMP Parameters

        /// <summary>
        /// Rebuilds the point list from the configuration and restores the selection by row
        /// position rather than by point; an index past the end falls back to row 0.
        /// </summary>
        private void UpdateEMPList()
        {
            int index = 0;
            if (listViewEMP.SelectedItems.Count > 0)
                index = listViewEMP.Items.IndexOf(listViewEMP.SelectedItems[0]);

            // Suppresses repainting while the list is refilled; the finally block makes sure
            // EndUpdate runs even if filling throws.
            listViewEMP.BeginUpdate();
            try
            {
                listViewEMP.Items.Clear();
                foreach (var point in CZGConfig.ElectricityMeteringPointList)
                {
                    var itemEmp = listViewEMP.Items.Add(point.Name);
                    itemEmp.Tag = point;
                }
            }
            finally
            {
                listViewEMP.EndUpdate();
            }

            // With no points, the tariff group and calendar are hidden and the rest of the refresh
            // is skipped.
            if (CZGConfig.ElectricityMeteringPointList.IsEmpty())
            {
                mcExt.Visible = gbTariffMain.Visible = false;
                return;
            }
                
            // Falls back to the first point when none is current.
            _viewModel.CurrentEMP = _viewModel.CurrentEMP ?? CZGConfig.ElectricityMeteringPointList.FirstOrDefault();

            if(_viewModel.CurrentEMP is null)
                return;

            // Stores the calendar's date on the current point before the row is selected.
            _viewModel.CurrentEMP.LastSelectedDate = mcExt.SelectedDate;

            if (index < 0 || index >= listViewEMP.Items.Count)
                index = 0;

            // Selecting the row raises SelectedIndexChanged, whose handler makes that row's point
            // current and fills its panels.
            listViewEMP.Items[index].Selected = true;
            listViewEMP.Items[index].Focused = true;

            // Fills the parameter controls for whichever point is current by now.
            UpdateCurrentEMPView();
        }

        /// <summary>
        /// Must be paired with Subscribe, as in UpdateCurrentEMPView. Removing a handler that is
        /// not attached does nothing, but adding one twice would make every change run it twice.
        /// </summary>
        private void Unsubscribe()
        {
            comboBoxCounter.SelectedIndexChanged -= comboBoxCounter_SelectedIndexChanged;
            comboBoxIntegrationTime.SelectedIndexChanged -= comboBoxIntegrationTime_SelectedIndexChanged;
            checkBoxTariff.CheckedChanged -= checkBoxTariff_CheckedChanged;
        }

        /// <summary>
        /// Reattaches exactly the three handlers that Unsubscribe removed.
        /// </summary>
        private void Subscribe()
        {
            comboBoxCounter.SelectedIndexChanged += comboBoxCounter_SelectedIndexChanged;
            comboBoxIntegrationTime.SelectedIndexChanged += comboBoxIntegrationTime_SelectedIndexChanged;
            checkBoxTariff.CheckedChanged += checkBoxTariff_CheckedChanged;
        }

        /// <summary>
        /// Offers only protections whose base protect name equals the electricity metering protect
        /// name, each shown by name with the protect object as its value. It then selects the entry
        /// whose text starts with the name of the protect equal to the point's Protect. FindString
        /// returns -1 when nothing matches or the name is null, and the combo then keeps its
        /// default selection.
        /// </summary>
        private void UpdateCounterParameter()
        {
            if (_viewModel.CurrentEMP is null)
                return;

            List<ComboBoxDataItem> counterSource = new List<ComboBoxDataItem>();
            counterSource.AddRange(CZGConfig.ProtectList
                                            .Where(i => i.LzgProtect.BaseProtectName.Equals(Features.ElectricityMeteringProtectName))
                                            .Select(item => new ComboBoxDataItem(item.Name, item))
                                            .ToList());
            comboBoxCounter.DataSource = counterSource;
            comboBoxCounter.DisplayMember = "Txt";
            comboBoxCounter.ValueMember = "Val";

            int index = comboBoxCounter.FindString(CZGConfig.ProtectList.FirstOrDefault(p => p.Equals(_viewModel.CurrentEMP.Protect))?.Name);
            if (index != -1) comboBoxCounter.SelectedItem = comboBoxCounter.Items[index];
        }

        /// <summary>
        /// Values are minutes, with 0 meaning off. Selection matches the point's IntegrationTime by
        /// text prefix, so list order matters. For 1, the text "1 …" comes before "10 …" and is
        /// found first. For 0, no entry starts with "0" unless the Off text does, so the combo
        /// keeps the first item it selects after binding, which is Off.
        /// </summary>
        private void UpdateIntegrationTimeParameter()
        {
            if (_viewModel.CurrentEMP is null)
                return;

            comboBoxIntegrationTime.DataSource = new List<ComboBoxDataItem>()
                                                 {
                                                     new(Resources.IntegrationTimeParamOff, 0),
                                                     new($"1 {Resources.EM_Minute}", 1),
                                                     new($"2 {Resources.EM_Minutes}", 2),
                                                     new($"3 {Resources.EM_Minutes}", 3),
                                                     new($"4 {Resources.EM_Minutes}", 4),
                                                     new($"5 {Resources.EM_Minutes2}", 5),
                                                     new($"6 {Resources.EM_Minutes2}", 6),
                                                     new($"10 {Resources.EM_Minutes2}", 10),
                                                     new($"12 {Resources.EM_Minutes2}", 12),
                                                     new($"15 {Resources.EM_Minutes2}", 15),
                                                     new($"20 {Resources.EM_Minutes2}", 20),
                                                     new($"30 {Resources.EM_Minutes2}", 30),
                                                     new($"60 {Resources.EM_Minutes2}", 60)
                                                 };
            comboBoxIntegrationTime.DisplayMember = "Txt";
            comboBoxIntegrationTime.ValueMember = "Val";

            int index = comboBoxIntegrationTime.FindString(_viewModel.CurrentEMP.IntegrationTime.ToString());
            if (index != -1) comboBoxIntegrationTime.SelectedItem = comboBoxIntegrationTime.Items[index];
        }

        /// <summary>
        /// With no current point, the checkbox reads as unchecked.
        /// </summary>
        private void UpdateTariffAccountingParameter() => checkBoxTariff.Checked = _viewModel.CurrentEMP?.TariffAccounting ?? false;

        /// <summary>
        /// The tariff group and the calendar are shown exactly when the checkbox is checked.
        /// </summary>
        private void UpdateVisibilityTariffPanel() => gbTariffMain.Visible = mcExt.Visible = checkBoxTariff.Checked;

        #endregion

        #region Data On The Tariff Plan

        /// <summary>
        /// Does nothing unless the current point has tariff accounting on. Otherwise it reloads the
        /// categories, whose selection also picks the current category, and then the zone grid.
        /// Finally it moves the calendar to the point's remembered date and recolours that month.
        /// </summary>
        private void UpdateDataOnTheTariffPlan()
        {
            if (_viewModel.CurrentEMP?.TariffAccounting != true)
                return;

            UpdateCategoriesInfo();
            UpdateTariffZonesInfo();
            mcExt.SelectedDate = _viewModel.CurrentEMP.LastSelectedDate;
            UpdateDaysCategoryColor();
        }

        /// <summary>
        /// Rebuilds the category list and keeps the selected position by index. Each item holds its
        /// DayCategory in Tag and its colour as BackColor, which DrawListViewItem uses for the
        /// gradient.
        /// </summary>
        private void UpdateCategoriesInfo()
        {
            int index = 0;
            if (listViewDaysCategory.SelectedItems.Count > 0)
                index = listViewDaysCategory.Items.IndexOf(listViewDaysCategory.SelectedItems[0]);

            listViewDaysCategory.BeginUpdate();
            try
            {
                listViewDaysCategory.Items.Clear();
                foreach (var item in _viewModel.CurrentEMP.CategoryList)
                {
                    var catIndex = listViewDaysCategory.Items.Add(item.Name);
                    catIndex.Tag = item;
                    catIndex.BackColor = item.CategoryColor;
                }
            }
            finally
            {
                listViewDaysCategory.EndUpdate();
            }

            if (index < 0 || index >= listViewDaysCategory.Items.Count)
                index = 0;
            // Selecting the item raises SelectedIndexChanged, which makes this category current
            // and rebuilds the zone grid for it.
            listViewDaysCategory.Items[index].Selected = true;
        }

        /// <summary>
        /// Rebuilds the zone grid for the current category from scratch. The index of the topmost
        /// selected row is kept, reset to 0 if it is out of range, and the zone at that index
        /// becomes current. The tariff column shows the text of the tariff whose value equals the
        /// zone's TariffNumber, or null if none matches. The timeline is repainted at the end.
        /// </summary>
        private void UpdateTariffZonesInfo()
        {
            var comboBoxTariffItemModels = CZGConfig.ElectricityMeteringPointList.Tariffs;
            // The != false test covers three cases. No category or no zone list gives null, which
            // is not false, so the method returns. An empty list gives true and returns. Only a
            // non-empty list gives false and continues.
            if (comboBoxTariffItemModels == null || _viewModel.CurrentCategory?.TariffZones?.IsEmpty() != false)
            {
                return;
            }

            int rowIndex = 0;
            if (dgvTariffZone.SelectedRows.Count > 0)
                rowIndex = dgvTariffZone.SelectedRows.Cast<DataGridViewRow>().OrderBy(x => x.Index).First().Index;

            clmnTariff.DisplayMember = "Txt";
            clmnTariff.ValueMember = "Val";
            clmnTariff.DataSource = comboBoxTariffItemModels;

            dgvTariffZone.Rows.Clear();
            foreach (var tariffZone in _viewModel.CurrentCategory.TariffZones)
            {
                var rIndex = dgvTariffZone.Rows.Add();

                var row = dgvTariffZone.Rows[rIndex];
                // Times are written as HH:mm text; CellFormatting replaces the last row's end with
                // 24:00.
                row.Cells[0].Value = tariffZone.TimeStart.ToString("HH:mm");
                row.Cells[1].Value = tariffZone.TimeEnd.ToString("HH:mm");
                row.Cells[2].Value = comboBoxTariffItemModels.FirstOrDefault(t => t.Val == tariffZone.TariffNumber)?.Txt;
                row.Tag = tariffZone;
            }

            if (_viewModel.CurrentCategory.TariffZones.Any())
            {
                // Clearing first leaves exactly one selected row, which the add and split actions
                // require.
                dgvTariffZone.ClearSelection();
                if (rowIndex < 0 || rowIndex >= _viewModel.CurrentCategory.TariffZones.Count)
                    rowIndex = 0;
                _viewModel.CurrentTariffZone = _viewModel.CurrentCategory.TariffZones[rowIndex];
                dgvTariffZone.Rows[rowIndex].Selected = true;
                // Moves the grid's current cell to the reselected row, so keyboard moves start
                // from the selection.
                dgvTariffZone.CurrentCell = dgvTariffZone[0, rowIndex];
            }

            PB.Refresh();
        }

        #endregion

        #endregion

        #region Handlers

        /// <summary>
        /// Clicking empty space clears the selection while items remain; that case is ignored, so
        /// the current point stays, and EMPlistView_MouseUp restores the selection. Only an empty
        /// list clears the current point.
        /// </summary>
        private void EMPlistView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewEMP.SelectedItems.Count == 0 && listViewEMP.Items.Count > 0)
                return;

            _viewModel.CurrentEMP = listViewEMP.SelectedItems.Count > 0
                                        ? (ElectricityMeteringPoint)listViewEMP.SelectedItems[0].Tag
                                        : null;
            UpdateCurrentEMPView();
        }

        /// <summary>
        /// Clicking the label toggles the checkbox, which runs the CheckedChanged handler.
        /// </summary>
        private void labelTariff_Click(object sender, EventArgs e) => checkBoxTariff.Checked = !checkBoxTariff.Checked;

        /// <summary>
        /// Writes the new flag to the view model and then rebuilds the point panels, which shows or
        /// hides the tariff group and loads the plan when accounting is turned on.
        /// </summary>
        private void checkBoxTariff_CheckedChanged(object sender, EventArgs e)
        {
            if (_viewModel.CurrentEMP is null)
                return;

            _viewModel.ChangeTariffAccountingParameter(checkBoxTariff.Checked);
            UpdateCurrentEMPView();
        }

        /// <summary>
        /// Passes the selected entry's value, the protect object set as Val in
        /// UpdateCounterParameter, to the view model.
        /// </summary>
        private void comboBoxCounter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_viewModel.CurrentEMP is null)
                return;

            _viewModel.ChangeCounterParameter((CzgProtect2)((ComboBoxDataItem)comboBoxCounter.SelectedItem).Val);
        }

        /// <summary>
        /// Val holds the minute count. It is turned into text and parsed back, and a failed parse
        /// leaves the point unchanged.
        /// </summary>
        private void comboBoxIntegrationTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_viewModel.CurrentEMP is null)
                return;

            var strTime = ((ComboBoxDataItem)comboBoxIntegrationTime.SelectedItem).Val.ToString();
            if (int.TryParse(strTime, out var time))
                _viewModel.ChangeIntegrationTimeParameter(time);
        }

        /// <summary>
        /// Checks the trimmed new name. A null or empty label cancels quietly; a null label is what
        /// the list reports when editing ends without a change. A name already in use, or one
        /// longer than 18 characters, cancels with an error. Otherwise the view model renames the
        /// current point. Cancelling restores the old text in the list.
        /// </summary>
        private void EMPlistView_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (_viewModel.CurrentEMP is null)
                return;

            var newName = e.Label?.Trim();
            if (string.IsNullOrEmpty(newName))
            {
                e.CancelEdit = true;
            }
            else if (_viewModel.CheckNameForDuplicates(newName))
            {
                e.CancelEdit = true;
                Melrevio.Common.Common.ShowError(Resources.EM_PointNameTaken);
            }
            else if (newName.Length > 18)
            {
                e.CancelEdit = true;
                Melrevio.Common.Common.ShowError(string.Format(Resources.EM_NameMaxLength, 18));
            }
            else
            {
                _viewModel.ChangePointName(_viewModel.CurrentEMP, newName);
            }
        }

        /// <summary>
        /// F2 starts renaming the selected point, the same as the rename button.
        /// </summary>
        private void EMPlistView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.F2 && listViewEMP.SelectedItems.Count > 0)
                listViewEMP.SelectedItems[0].BeginEdit();
        }

        /// <summary>
        /// Delete removes from whichever list has focus. It repeats the conditions of the matching
        /// Update handlers because it calls the Execute handlers directly and so bypasses their
        /// Enabled state.
        /// </summary>
        private void ElectricityMetering_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
                return;

            if (listViewEMP.Focused && _license && CZGConfig?.ElectricityMeteringPointList?.Any() == true)
                actionRemoveEMP_Execute(null, null);

            else if (listViewDaysCategory.Focused &&
                     _viewModel.CurrentEMP?.CategoryList?.Count > 1 &&
                     _viewModel.CurrentCategory is not null)
                actionRemoveCategory_Execute(null, null);
        }

        /// <summary>
        /// Uses the same checks as renaming a point, with a 15-character limit. Duplicates are
        /// looked for only among the current point's categories, and the length error is shown as a
        /// warning.
        /// </summary>
        private void listViewDaysCategory_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (_viewModel.CurrentEMP is null || _viewModel.CurrentCategory is null)
                return;

            var categoryNewName = e.Label?.Trim();

            if (string.IsNullOrEmpty(categoryNewName))
            {
                e.CancelEdit = true;
            }
            else if (_viewModel.CurrentEMP.CategoryList.CheckNameForDuplicate(categoryNewName))
            {
                e.CancelEdit = true;
                Melrevio.Common.Common.ShowError(Resources.EM_NameTaken);
            }
            else if (categoryNewName.Length > 15)
            {
                e.CancelEdit = true;
                Melrevio.Common.Common.ShowWarning(string.Format(Resources.EM_NameMaxLength, 15));
            }
            else
            {
                _viewModel.CategoryChangeName(_viewModel.CurrentCategory, categoryNewName);
            }
        }

        /// <summary>
        /// F2 starts renaming the selected category.
        /// </summary>
        private void listViewDaysCategory_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.F2 && listViewDaysCategory.SelectedItems.Count > 0)
                listViewDaysCategory.SelectedItems[0].BeginEdit();
        }

        /// <summary>
        /// The menu items copy the Enabled state that the action Update handlers have already set
        /// on the toolbar buttons; Apply needs only a current category.
        /// </summary>
        private void contextMenuStripForCategory_Opening(object sender, CancelEventArgs e)
        {
            tsMenuItemAddCategory.Enabled = tsBtnAddCategory.Enabled;
            tsMenuItemRemoveCategory.Enabled = tsBtnRemoveCategory.Enabled;
            tsMenuItemApply.Enabled = _viewModel.CurrentCategory is not null;
        }

        /// <summary>
        /// A cleared selection is ignored, so the current category stays. A new selection becomes
        /// current, its name goes into the tariff group title, and the grid is rebuilt for it.
        /// </summary>
        private void listViewDaysCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewDaysCategory.SelectedItems.Count > 0 && 
                listViewDaysCategory.SelectedItems[0].Tag is DayCategory category)
            {
                _viewModel.CurrentCategory = category;

                gbTariff.Text = string.Format(Resources.EM_TariffShedule 
                                            , category.Name);
                
                UpdateTariffZonesInfo();
            }
        }

        /// <summary>
        /// Restores a selection after a click on empty space, using the focused item or, if no item
        /// has focus, the first item.
        /// </summary>
        private void listViewDaysCategory_MouseUp(object sender, MouseEventArgs e)
        {
            int index = 0;
            if (listViewDaysCategory.FocusedItem is not null)
                index = listViewDaysCategory.FocusedItem.Index;

            if (listViewDaysCategory.SelectedItems.Count == 0)
            {
                listViewDaysCategory.Items[index].Selected = true;
                listViewDaysCategory.Items[index].Focused = true;
            }
        }

        /// <summary>
        /// Header clicks report index -1 and are ignored. The row's zone becomes current only if it
        /// still belongs to the current category; otherwise the current zone is cleared, which
        /// disables add and split until a valid row is clicked.
        /// </summary>
        private void dgvTariffZone_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.ColumnIndex >= dgvTariffZone.ColumnCount ||
                e.RowIndex < 0 || e.RowIndex >= dgvTariffZone.RowCount)
            {
                return;
            }

            var tariff = dgvTariffZone.Rows[e.RowIndex].Tag as TariffZone;
            _viewModel.CurrentTariffZone = tariff is not null && _viewModel.CurrentCategory.TariffZones.Contains(tariff) ? tariff : null;
        }

        /// <summary>
        /// Re-selects the focused point after a click on empty space cleared the selection, so a
        /// point stays selected.
        /// </summary>
        private void EMPlistView_MouseUp(object sender, MouseEventArgs e)
        {
            if (listViewEMP.FocusedItem is null) 
                return;
            
            if (listViewEMP.SelectedItems.Count == 0)
                listViewEMP.FocusedItem.Selected = true;
        }

        /// <summary>
        /// Handling the event, even with an empty body, stops the grid from showing its default
        /// error dialog for values that do not fit a column, for example a combo cell value that is
        /// not among its items.
        /// </summary>
        private void dgvTariffZone_DataError(object sender, DataGridViewDataErrorEventArgs e) { }

        /// <summary>
        /// Only the two time columns are handled; the tariff combo edits freely. The first row's
        /// start and the last row's end cannot be edited. With three columns, Columns.Count - 2 is
        /// 1, the end-time column. Any other time cell shows a red hint that input is rounded.
        /// </summary>
        private void dgvTariffZone_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex > 1)
                return;

            labelTariffInfo.ForeColor = Color.Red;

            if (e.RowIndex == 0 && e.ColumnIndex == 0 ||
                e.RowIndex == dgvTariffZone.Rows.Count - 1 && e.ColumnIndex == dgvTariffZone.Columns.Count - 2)
            {
                labelTariffInfo.Text = Resources.EM_CurrentCellNotEdit;
                e.Cancel = true;
            }
            else
            {
                labelTariffInfo.Text = Resources.EM_TimeRound;
            }
        }

        /// <summary>
        /// Parses the edited cell and sends the change to the view model. Every rejected input
        /// throws into the catch, which cancels the edit. BeginInvoke puts off rebuilding the grid
        /// until this event has returned, so rows are not cleared while the grid is still finishing
        /// the edit.
        /// </summary>
        private void dgvTariffZone_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                var row = dgvTariffZone.Rows[e.RowIndex];
                var cell = row.Cells[e.ColumnIndex];
                var tariffZone = (TariffZone)row.Tag;

                var text = cell.Value?.ToString();
                if (text is null)
                    throw new Exception();

                // A tariff cell is applied only when its value parses as an int.
                if (cell.OwningColumn == clmnTariff && int.TryParse(text, out int tNumber))
                {
                    _viewModel.ChangeTariffZoneTariffNumber(tNumber);
                }
                else
                {
                    // Accepts "H" or "H:M". Minutes above 50 roll over to the next hour at 0;
                    // other minutes round to the nearest ten, with a remainder of 5 rounding down.
                    // For example, 7:46 becomes 7:50, 7:45 and 7:44 become 7:40, and 7:53 becomes
                    // 8:00. 23:55 becomes hour 24, fails the range check and is cancelled.
                    var splitResult = text.Split(':');

                    if (splitResult.Length > 2)
                        throw new Exception();

                    // Stays 0 for hour-only input such as "7", which means 7:00.
                    int min = 0;
                    if (splitResult.Length == 1 && int.TryParse(splitResult[0], out int hour))
                    {
                        if (hour < 0 || hour > 23)
                            throw new Exception();
                    }
                    else if (splitResult.Length == 2 && int.TryParse(splitResult[0], out hour) &&
                             int.TryParse(splitResult[1], out min))
                    {
                        if (min > 50)
                        {
                            min = 0;
                            hour++;
                        }
                        else
                        {
                            int remainder = min % 10;
                            if (remainder != 0)
                                min = remainder > 5 ? min + 10 - remainder : min - remainder;
                        }

                        if (hour < 0 || hour > 23)
                            throw new Exception();
                    }
                    else
                        throw new Exception();

                    // The new time keeps the date of the zone's current start, so only the time of
                    // day changes; the flag tells the view model whether the start or the end is
                    // being set.
                    _viewModel.ChangeTariffZoneParameter(new DateTime(
                                                             tariffZone.TimeStart.Year,
                                                             tariffZone.TimeStart.Month,
                                                             tariffZone.TimeStart.Day,
                                                             hour, min, 0),
                                                         cell.OwningColumn == clmnTariffStartTime);
                }
            }
            catch
            {
                dgvTariffZone.CancelEdit();
            }
            BeginInvoke(new MethodInvoker(UpdateTariffZonesInfo));
        }

        /// <summary>
        /// Clears the rounding hint when the cell loses focus.
        /// </summary>
        private void dgvTariffZone_CellLeave(object sender, DataGridViewCellEventArgs e) => labelTariffInfo.Text = string.Empty;

        /// <summary>
        /// The last row's end cell is set to 24:00 text on every format pass. Time cells take the
        /// changed-value colour when their time parameter is marked changed, or when the zone is
        /// not in its owner's ElementList.OldList. For that second case, the first row's start and
        /// the last row's end are left out.
        /// </summary>
        private void dgvTariffZone_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == clmnTariffEndTime.Index && e.RowIndex == dgvTariffZone.RowCount - 1)
                dgvTariffZone[e.ColumnIndex, e.RowIndex].Value = Midnight;

            if (e.ColumnIndex == clmnTariff.Index)
                return;

            bool edit = false;

            if (dgvTariffZone.Rows[e.RowIndex].Tag is not TariffZone tz)
                return;

            if (e.ColumnIndex == clmnTariffStartTime.Index)
                edit = tz?.timeStart_Param.IsChanged == true;
            else if (e.ColumnIndex == clmnTariffEndTime.Index)
                edit = tz?.timeEnd_Param.IsChanged == true;

            bool addEdit = !tz.Owner.ElementList.OldList.Contains(tz);

            // True for the first row's start cell and the last row's end cell, with the last row
            // found from the owner's Count.
            bool lastEnd = e.ColumnIndex == clmnTariffStartTime.Index && e.RowIndex == 0 ||
                  e.ColumnIndex == clmnTariffEndTime.Index && e.RowIndex == tz.Owner.Count - 1;

            if (edit || addEdit && !lastEnd)
                e.CellStyle.ForeColor = Settings.Default.ChangedValueForeColor;
        }

        /// <summary>
        /// Rebuilds the Set category submenu each time the menu opens, with one item per category
        /// of the current point and the DayCategory in its Tag. Clicking an item gives that
        /// category to every day selected in the calendar and recolours the month.
        /// </summary>
        private void cmsForCalendar_Opening(object sender, CancelEventArgs e)
        {
            tsmiSetCategory.DropDownItems.Clear();
            ToolStripItem[] toolStripItems = new ToolStripItem[_viewModel.CurrentEMP.CategoryList.Count];
            for (int i = 0; i < toolStripItems.Length; i++)
            {
                toolStripItems[i] = new ToolStripMenuItem
                                    {Text = _viewModel.CurrentEMP.CategoryList[i].Name, Tag = _viewModel.CurrentEMP.CategoryList[i]};
                toolStripItems[i].Click += (object o, EventArgs args) =>
                {
                    if (o is not ToolStripMenuItem tsMenuItem || tsMenuItem.Tag is not DayCategory category)
                    {
                        Melrevio.Common.Common.ShowError(Resources.EM_SetDayCategoryError);
                        return;
                    }

                    _viewModel.SetCategoryForSelectedDays(mcExt.SelectedDates, category);
                    UpdateDaysCategoryColor();
                };
            }
            tsmiSetCategory.DropDownItems.AddRange(toolStripItems);
        }

        /// <summary>
        /// Arrow keys move the grid's selection without a cell click, so the current zone is moved
        /// here to the neighbouring row. Nothing changes at the top or bottom row, or when more
        /// than one row is selected.
        /// </summary>
        private void dgvTariffZone_KeyDown(object sender, KeyEventArgs e)
        {
            if (dgvTariffZone.SelectedRows.Count != 1)
                return;

            var selectedRowIndex = dgvTariffZone.SelectedRows[0].Index;

            switch (e.KeyData)
            {
                case Keys.Up:
                    if (selectedRowIndex<=0)
                        return;

                    _viewModel.CurrentTariffZone = (TariffZone)dgvTariffZone.Rows[selectedRowIndex - 1].Tag;
                    break;
                case Keys.Down:
                    if (selectedRowIndex >= _viewModel.CurrentCategory.TariffZones.Count - 1)
                        return;

                    _viewModel.CurrentTariffZone = (TariffZone)dgvTariffZone.Rows[selectedRowIndex + 1].Tag;
                    break;
                default:
                    return;
            }
        }

        private void listViewDaysCategory_DrawItem(object sender, DrawListViewItemEventArgs e) => DrawListViewItem(sender, e);

        private void listViewEMP_DrawItem(object sender, DrawListViewItemEventArgs e) => DrawListViewItem(sender, e);

        /// <summary>
        /// Fills each item with a horizontal gradient from its BackColor to white; category items
        /// set their colour there and point items do not set one. The text is red when the name
        /// parameter is marked changed and black otherwise, and the selected item gets a dashed
        /// blue outline.
        /// </summary>
        private void DrawListViewItem(object sender, DrawListViewItemEventArgs e)
        {
            using (LinearGradientBrush brush = new LinearGradientBrush(
                       e.Bounds, e.Item.BackColor, Color.White, 0F))

            using (Pen pen = new Pen(Color.RoyalBlue))
            {
                var isChanged = e.Item.Tag is ElectricityMeteringPoint emp ? emp.Name_Param.IsChanged :
                    e.Item.Tag is DayCategory dayCategory ? dayCategory.Name_Param.IsChanged : false;

                pen.DashStyle = DashStyle.Dash;
                e.Graphics.FillRectangle(brush, e.Bounds);
                e.Graphics.DrawString(e.Item.Text, Font, !isChanged ? Brushes.Black : Brushes.Red, e.Bounds);
                if (e.Item.Selected)
                    e.Graphics.DrawRectangle(pen, e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 5, e.Bounds.Height - 1);
            }
        }

        /// <summary>
        /// Keeps the single column as wide as the list.
        /// </summary>
        private void listViewEMP_Resize(object sender, EventArgs e) => listViewEMP.Columns[0].Width = listViewEMP.Width;

        private void listViewDaysCategory_Resize(object sender, EventArgs e) => listViewDaysCategory.Columns[0].Width = listViewDaysCategory.Width;

        /// <summary>
        /// Repaints the timeline whenever the box changes size, including the height change made at
        /// the end of PB_Paint.
        /// </summary>
        private void PB_Resize(object sender, EventArgs e) => PB.Refresh();
        
        /// <summary>
        /// Raises every segment at or below minWidth to minWidth and takes the added width from the
        /// wider segments, in proportion to how far each exceeds minWidth, so the total stays the
        /// same. Example with minWidth 15 and widths [5, 35, 60]: the shortfall is 10 and the
        /// excesses 20 and 45 sum to 65. So 35 loses 10 × 20/65 ≈ 3.08 and 60 loses 10 × 45/65 ≈
        /// 6.92, giving [15, 31.92, 53.08]. Null or empty input throws.
        /// </summary>
        private static List<float> RecalculateWidths(List<float> data, float minWidth)
        {
            if (data == null || data.IsEmpty())
                throw new ArgumentNullException(nameof(data));

            Dictionary<int, float> distantTariff = new Dictionary<int, float>();
            Dictionary<int, float> closeTariff = new Dictionary<int, float>();

            for (var i = 0; i < data.Count; i++)
                if (data[i] > minWidth)
                    distantTariff.Add(i, data[i]);
                else
                    closeTariff.Add(i, data[i]);

            var sumWithoutMinWidth = distantTariff.Values.Sum(i => i - minWidth);
            Dictionary<float, float> percentageForwardDif = distantTariff.Values.Select(x => x - minWidth).Distinct()
                                                                         .ToDictionary(x => x,
                                                                             x => x / sumWithoutMinWidth * 100);

            // The total shortfall divided by 100, so multiplying by a percentage share gives
            // pixels to remove.
            var sumPercentageCloseTariff = (closeTariff.Values.Count * minWidth - closeTariff.Values.Sum()) / 100;

            var correctData = new float[data.Count];
            for (int i = 0; i < data.Count; i++)
                if (closeTariff.ContainsKey(i))
                    correctData[i] = minWidth;
                else
                {
                    if (!distantTariff.TryGetValue(i, out var leter))
                        continue;
                    if (percentageForwardDif.TryGetValue(leter - minWidth, out var pfd))
                        correctData[i] = leter - sumPercentageCloseTariff * pfd;
                }

            return correctData.ToList();
        }

        /// <summary>
        /// Draws the current category's day as a timeline. A 50-pixel top strip holds vertical time
        /// labels and an 80-pixel left column holds tariff names. The grid has one 20-pixel row per
        /// tariff number and one column per zone. Zones are filled blue in their tariff's row, and
        /// the box height is then set to fit the rows.
        /// </summary>
        private void PB_Paint(object sender, PaintEventArgs e)
        {
            Rectangle rectLegend = new Rectangle(0, 0, PB.Width, 50);
            Rectangle rectLegendVertical = new Rectangle(0, 50, 80, PB.Height - rectLegend.Height);
            Rectangle rectSchedule = new Rectangle(80, rectLegend.Height, PB.Width - rectLegendVertical.Width - 20,
                                                   PB.Height - rectLegend.Height - 10);
                
            var currentTariffZone = _viewModel.CurrentCategory.TariffZones;
            // The indexing below depends on n contiguous zones in time order giving n + 1 distinct
            // boundary times, so labels and columns line up.
            var uniqueTimes = currentTariffZone.SelectMany(x => new[] {x.TimeStart, x.TimeEnd}).Distinct().ToList();

            // Each zone's share of the 1440-minute day across the schedule width; for example, on
            // a 600-pixel schedule a 360-minute zone gets round(600 × 360 / 1440) = 150 pixels.
            var tariffsRange = currentTariffZone
                .Select(tz => (float) Math.Round((rectSchedule.Width * tz.Period) / 1440F)).ToList();

            // Columns narrower than 15 pixels are widened so short zones stay visible.
            if (tariffsRange.Any(x => x < 15))
                tariffsRange = RecalculateWidths(tariffsRange, 15F);

            // The leading 0 lets index i give the offset before time label i, and index i + 1 the
            // width of zone i.
            tariffsRange.Insert(0, 0);

            // One row per distinct TariffNumber, in ascending order.
            var scheduleTariff = currentTariffZone.OrderBy(x => x.TariffNumber).GroupBy(x => x.TariffNumber)
                                                  .ToDictionary(g => g.Key, g => g.ToList());

            StringFormat sf = new StringFormat(StringFormatFlags.DirectionVertical);

            using (Pen periodPen = new Pen(Color.LightGray, 2))
            {
                float wWall = 0F;
                for (var i = 0; i < uniqueTimes.Count; i++)
                {
                    var timeStrFormat = uniqueTimes[i].ToString("HH:mm");
                    // The final boundary is shown as 24:00.
                    if (i + 1 == uniqueTimes.Count)
                        timeStrFormat = Midnight;

                    wWall += tariffsRange[i];
                    // Each label is shifted left by just over half its height, which is its width
                    // once turned vertical, so the text is roughly centred on its boundary.
                    e.Graphics.DrawString(timeStrFormat, Font, Brushes.Black,
                                          rectSchedule.X - e.Graphics.MeasureString(timeStrFormat, Font).Height * 0.55F + wWall, 10,
                                          sf);
                }
                    
                float hWall = 0F;
                // First pass: grey outlines for every column in each tariff row, with the tariff
                // label drawn once at the row's left.
                foreach (var tariff in scheduleTariff)
                {
                    wWall = 0F;
                    bool drawTariffNumber = true;
                    for (int i = 0; i < uniqueTimes.Count; i++)
                    {
                        float x = rectSchedule.X + wWall;
                        float y = rectSchedule.Y + hWall;

                        e.Graphics.DrawRectangle(periodPen, x, y, tariffsRange[i], 20);

                        wWall += tariffsRange[i];

                        if (!drawTariffNumber)
                            continue;

                        var tariffNumber = string.Format(CultureInfo.InvariantCulture, Resources.EM_TariffNumber, tariff.Key);
                        // Offset that centres the label text vertically in the 20-pixel row.
                        var textSize = (20 - e.Graphics.MeasureString(tariffNumber, Font).Height) * 0.5F;
                        e.Graphics.DrawString(tariffNumber, Font, Brushes.Black, 10, rectSchedule.Y + textSize + hWall);

                        drawTariffNumber = false;
                    }

                    hWall += 20;
                }

                hWall = 0F;
                // Second pass: fills zone i in a row when one of that tariff's zones starts at
                // uniqueTimes[i], which is zone i's start when zones are in time order.
                foreach (var tariff in scheduleTariff)
                {
                    wWall = 0F;
                    for (int i = 0; i < currentTariffZone.Count; i++)
                    {
                        float x = rectSchedule.X + wWall;
                        float y = rectSchedule.Y + hWall;

                        if (tariff.Value.Any(t => t.TimeStart == uniqueTimes[i]))
                            e.Graphics.FillRectangle(Brushes.CornflowerBlue, x + 1, y + 1, tariffsRange[i + 1] - 2, 18);

                        wWall += tariffsRange[i + 1];
                    }

                    hWall += 20;
                }
            }

            // 50 pixels plus 20 per tariff row; for example, three tariffs give 110. When this
            // changes the height, Resize fires and PB_Resize repaints at the new size.
            PB.Height = (int) (rectLegend.Height + scheduleTariff.Count * 20F);
        }

        private void listViewDaysCategory_MouseClick(object sender, MouseEventArgs e) => ListViewMouseClick(sender, e);
        private void listViewEMP_MouseClick(object sender, MouseEventArgs e) => ListViewMouseClick(sender, e);

        /// <summary>
        /// Left-clicks select and focus the item under the pointer, found by hit-testing item
        /// bounds; both lists share this.
        /// </summary>
        private static void ListViewMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            if (sender is not ListView listView)
                return;

            var item = listView.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Bounds.Contains(e.Location));
            if (item is not null)
            {
                listView.Items[item.Index].Selected = true;
                listView.Items[item.Index].Focused = true;
            }
        }

        #endregion
    }
}
