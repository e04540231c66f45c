/*
 * Shows the terminal's recorded events in a grid, filtered by the checked event types, an optional
 * date range and a name substring, and ordered by timestamp. UpdateView rebuilds the shown list
 * from the registrator. It runs after construction, the filter button, an import and the end of a
 * device read. Import loads an .evt file into the registrator, and export saves only the events
 * currently shown. A device read goes through the terminal's command manager, and its callback
 * refreshes the view on the UI thread and hides the waiting form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using HFTUIClasses.Classes;
using HFTransceiverClasses;
using HFTUIClasses.Properties;
using HFTProtocols.Classes;

namespace HFTUIClasses.Controls
{
    public class TermEventsCtrl : UserControl, ITerminal, IUpdatable, IDisposable, IUpdateSubscriber
    {
        #region Private properties

        /// <summary>
        /// Set only by the terminal constructor; UpdateView reads its Events collection.
        /// </summary>
        private HFTEventRegistrator registrator;
        /// <summary>
        /// Replaced on every UpdateView; it is the grid's data source, the list each EventVM
        /// searches for its row number, and the set that export writes.
        /// </summary>
        List<EventVM> dataSource;

        /// <summary>
        /// Обработчик для получения обновлений
        /// </summary>
        public UpdateDelegate UpdateSubscriberHandler { get; set; }

        public HFTTerminal Terminal { get; }

        public static string Title => Resources.HFTMonitor_EventRecorder;

        /// <summary>
        /// Конструктор
        /// </summary>
        public TermEventsCtrl(HFTTerminal terminal) : this()
        {
            Terminal = terminal;
            registrator = Terminal.EventRegistrator;

            // AutoGenerateColumns is false, so these FieldName mappings are the only bindings;
            // each name must match an EventVM property, e.g. column "State" reads StateName.
            gvEvents.Columns["Event"].FieldName = "EventName";
            gvEvents.Columns["Device"].FieldName = "Device";
            gvEvents.Columns["Num"].FieldName = "Num";
            gvEvents.Columns["DateTime"].FieldName = "DateTime";
            gvEvents.Columns["State"].FieldName = "StateName";

            // Both pickers show a checkbox, so these start values only limit the list once the
            // user checks a bound.
            dtFrom.Value = dtTo.Value = DateTime.Now;
            UpdateView();
        }

        public TermEventsCtrl()
        {
            InitializeComponent();
            // Tags the four designer items with enum values 0–3 in item order, so the item order
            // must match the RegEventTypes numbering; UpdateView casts these tags back.
            for (int i = 0; i < 4; i++)
                cblEventTypes.Items[i].Tag = (EventEnums.RegEventTypes)i;
            gvEvents.AutoGenerateColumns = false;
        }
        #endregion
        #region Export-Import
        private void btnImport_Click(object sender, EventArgs e)
        {
            var od = new OpenFileDialog();
            od.Filter = "EVT | *.evt";

            using (var d = od)
            {
                // A cancelled dialog or blank path returns without reloading or refreshing.
                if (d.ShowDialog() != DialogResult.OK || d.FileName.Trim() == string.Empty)
                    return;
                Terminal.EventRegistrator.LoadEvents(d.FileName);
            }
            UpdateView();
        }

        private void btnFilter_Click(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            // Nothing to export before the first refresh or when the filter matches nothing.
            if (dataSource == null || !dataSource.Any())
                return;

            var sfd = new SaveFileDialog();
            sfd.Filter = "Events file (*.evt) | *.evt";

            using (var d = sfd)
            {
                if (d.ShowDialog() != DialogResult.OK || d.FileName.Trim() == string.Empty)
                    return;
                // Writes the RegEvent objects behind the filtered, time-ordered rows, not every
                // event in the registrator.
                HFTEventRegistrator.SaveEvents(d.FileName, dataSource.Select(x => x.Event).ToList());
            }
        }

        private void gvEvents_ToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            var cell = sender as GridDataCellElement;
            // Tooltips are produced only for cells in the State column.
            if (cell == null || cell.ColumnIndex != gvEvents.Columns["State"].Index)
                return;

            var item = cell.RowInfo == null ? null : cell.RowInfo.DataBoundItem as EventVM;
            if (item == null)
                return;

            e.ToolTip.InitialDelay = 0;
            e.ToolTip.ShowAlways = true;
            e.ToolTip.ToolTipTitle = Resources.ToolTipState;
            // The state text is comma-separated, and each part gets its own tooltip line, e.g.
            // "A,B" shows as two lines.
            e.ToolTipText = item.StateName.Replace(",", Environment.NewLine);
        }


        #endregion
        #region Public methods
        /// <summary>
        /// Обновление состояния контрола
        /// </summary>
        public void UpdateView()
        {
            dataSource = new List<EventVM>();
            // With no type checked this list is empty, so no event passes the filter.
            var types = cblEventTypes.CheckedItems.Select(x => (EventEnums.RegEventTypes) x.Tag).ToList();

            // Both date bounds are inclusive and apply only when their checkbox is ticked. The
            // name test is a case-insensitive substring match on the trimmed text, and empty text
            // matches all. Dates are compared on RtcDT, not on the displayed DateTime.
            dataSource.AddRange(registrator.Events.Where(x => types.Contains(x.EventType) &&
                                                              (!dtFrom.Checked || x.RtcDT >= dtFrom.Value) && 
                                                              (!dtTo.Checked || x.RtcDT <= dtTo.Value) && 
                                                              (string.IsNullOrEmpty(tbFilterName.Text.Trim()) || x.Name.ToLower().Contains(tbFilterName.Text.ToLower().Trim())))
                .OrderBy(x => x.RtcDT).Select(x => new EventVM(x, dataSource, x.Device)));

            gvEvents.DataSource = dataSource;

            // The read-from-device group is shown only for an online terminal.
            gbTerminal.Visible = Terminal != null && Terminal.IsOnline;

            btnExport.Enabled = dataSource.Any();

            lblEvents.Text = Resources.TermEventsCtrlEventsCount + dataSource.Count;
        }
        #endregion
        #region Private methods
        private void ReadAllEvents()
        {
            // CmdCompletedCallBack runs when the command finishes; until then the waiting form
            // stays up.
            Terminal.CommandManager.ReadAllEvents(CmdCompletedCallBack);
        }
        #endregion
        #region IDisposable
        /// <summary>
        /// Освобождение памяти занятой контролом
        /// </summary>
        public void Dispose()
        {
            base.Dispose();
        }

        private void btnReadAllEvents_Click(object sender, EventArgs e)
        {
            try
            {
                // The waiting form is hidden here only if starting the read throws; otherwise
                // CmdCompletedCallBack hides it.
                Forms.WaitingForm.Show(Resources.TermEventsCtrlReadingEvents);
                ReadAllEvents();
            }
            catch
            {
                Forms.WaitingForm.Hide();
            }
        }

        private void CmdCompletedCallBack(HFTModbusCommand cmd, bool result)
        {
            // Invoke runs the refresh on the control's UI thread, because the grid and the waiting
            // form must be touched there.
            this.Invoke(new Action(() =>
            {
                UpdateView();
                Forms.WaitingForm.Hide();
            }));
        }

        /// <summary>
        /// Disposes the designer container, which owns imgList, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private IContainer components = null;

        private Telerik.WinControls.UI.RadGridView gvEvents;
        private Telerik.WinControls.UI.RadCheckedListBox cblEventTypes;
        private Telerik.WinControls.UI.RadScheduler radScheduler1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private Telerik.WinControls.UI.RadGroupBox gbFilter;
        private Telerik.WinControls.UI.RadGroupBox gbTerminal;
        private Telerik.WinControls.UI.RadButton btnReadAllEvents;
        private Telerik.WinControls.UI.RadGroupBox gbFile;
        private Telerik.WinControls.UI.RadButton btnImport;
        private Telerik.WinControls.UI.RadButton btnExport;
        private Telerik.WinControls.UI.RadButton btnFilter;
        private System.Windows.Forms.ImageList imgList;
        private Telerik.WinControls.UI.RadDateTimePicker dtTo;
        private Telerik.WinControls.UI.RadDateTimePicker dtFrom;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox3;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox2;
        private Telerik.WinControls.UI.RadGroupBox radGroupBox1;
        private Telerik.WinControls.UI.RadTextBox tbFilterName;
        private Telerik.WinControls.UI.RadLabel lblEvents;

        /// <summary>
        /// Builds the layout. All four type items start checked, and the grid sorts ascending by
        /// DateTime.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TermEventsCtrl));
            Telerik.WinControls.UI.ListViewDataItem listViewDataItem1 = new Telerik.WinControls.UI.ListViewDataItem("Журнал срабатываний");
            Telerik.WinControls.UI.ListViewDataItem listViewDataItem2 = new Telerik.WinControls.UI.ListViewDataItem("Журнал оперативный");
            Telerik.WinControls.UI.ListViewDataItem listViewDataItem3 = new Telerik.WinControls.UI.ListViewDataItem("Журнал технологический ");
            Telerik.WinControls.UI.ListViewDataItem listViewDataItem4 = new Telerik.WinControls.UI.ListViewDataItem("Журнал АК");
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn5 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.Data.SortDescriptor sortDescriptor1 = new Telerik.WinControls.Data.SortDescriptor();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            Telerik.WinControls.UI.SchedulerDailyPrintStyle schedulerDailyPrintStyle1 = new Telerik.WinControls.UI.SchedulerDailyPrintStyle();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            lblEvents = new Telerik.WinControls.UI.RadLabel();
            gbFilter = new Telerik.WinControls.UI.RadGroupBox();
            radGroupBox3 = new Telerik.WinControls.UI.RadGroupBox();
            dtFrom = new Telerik.WinControls.UI.RadDateTimePicker();
            dtTo = new Telerik.WinControls.UI.RadDateTimePicker();
            radLabel2 = new Telerik.WinControls.UI.RadLabel();
            radLabel1 = new Telerik.WinControls.UI.RadLabel();
            radGroupBox2 = new Telerik.WinControls.UI.RadGroupBox();
            cblEventTypes = new Telerik.WinControls.UI.RadCheckedListBox();
            radGroupBox1 = new Telerik.WinControls.UI.RadGroupBox();
            tbFilterName = new Telerik.WinControls.UI.RadTextBox();
            btnFilter = new Telerik.WinControls.UI.RadButton();
            gbTerminal = new Telerik.WinControls.UI.RadGroupBox();
            btnReadAllEvents = new Telerik.WinControls.UI.RadButton();
            gbFile = new Telerik.WinControls.UI.RadGroupBox();
            btnImport = new Telerik.WinControls.UI.RadButton();
            btnExport = new Telerik.WinControls.UI.RadButton();
            gvEvents = new Telerik.WinControls.UI.RadGridView();
            radScheduler1 = new Telerik.WinControls.UI.RadScheduler();
            imgList = new System.Windows.Forms.ImageList(components);
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(lblEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gbFilter)).BeginInit();
            gbFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(radGroupBox3)).BeginInit();
            radGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(dtFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dtTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radLabel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radGroupBox2)).BeginInit();
            radGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(cblEventTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radGroupBox1)).BeginInit();
            radGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(tbFilterName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gbTerminal)).BeginInit();
            gbTerminal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(btnReadAllEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gbFile)).BeginInit();
            gbFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(btnImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(btnExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gvEvents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(gvEvents.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(radScheduler1)).BeginInit();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(splitContainer1, "splitContainer1");
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(lblEvents);
            splitContainer1.Panel1.Controls.Add(gbFilter);
            splitContainer1.Panel1.Controls.Add(gbTerminal);
            splitContainer1.Panel1.Controls.Add(gbFile);
            splitContainer1.Panel2.Controls.Add(gvEvents);
            // 
            // lblEvents
            // 
            resources.ApplyResources(lblEvents, "lblEvents");
            lblEvents.Name = "lblEvents";
            // 
            // gbFilter
            // 
            gbFilter.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            gbFilter.Controls.Add(radGroupBox3);
            gbFilter.Controls.Add(radGroupBox2);
            gbFilter.Controls.Add(radGroupBox1);
            gbFilter.Controls.Add(btnFilter);
            resources.ApplyResources(gbFilter, "gbFilter");
            gbFilter.Name = "gbFilter";
            gbFilter.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 144, 228, 291);
            // 
            // radGroupBox3
            // 
            radGroupBox3.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            radGroupBox3.Controls.Add(dtFrom);
            radGroupBox3.Controls.Add(dtTo);
            radGroupBox3.Controls.Add(radLabel2);
            radGroupBox3.Controls.Add(radLabel1);
            resources.ApplyResources(radGroupBox3, "radGroupBox3");
            radGroupBox3.Name = "radGroupBox3";
            radGroupBox3.RootElement.ControlBounds = new System.Drawing.Rectangle(2, 182, 224, 74);
            // 
            // dtFrom
            // 
            resources.ApplyResources(dtFrom, "dtFrom");
            dtFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            dtFrom.Name = "dtFrom";
            dtFrom.RootElement.ControlBounds = new System.Drawing.Rectangle(38, 21, 181, 20);
            dtFrom.ShowCheckBox = true;
            dtFrom.ShowUpDown = true;
            dtFrom.TabStop = false;
            dtFrom.Value = new System.DateTime(2021, 8, 11, 11, 54, 9, 446);
            // 
            // dtTo
            // 
            resources.ApplyResources(dtTo, "dtTo");
            dtTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            dtTo.Name = "dtTo";
            dtTo.RootElement.ControlBounds = new System.Drawing.Rectangle(38, 47, 181, 20);
            dtTo.ShowCheckBox = true;
            dtTo.ShowUpDown = true;
            dtTo.TabStop = false;
            dtTo.Value = new System.DateTime(2021, 8, 11, 11, 54, 10, 749);
            // 
            // radLabel2
            // 
            resources.ApplyResources(radLabel2, "radLabel2");
            radLabel2.Name = "radLabel2";
            radLabel2.RootElement.ControlBounds = new System.Drawing.Rectangle(7, 48, 21, 18);
            // 
            // radLabel1
            // 
            resources.ApplyResources(radLabel1, "radLabel1");
            radLabel1.Name = "radLabel1";
            radLabel1.RootElement.ControlBounds = new System.Drawing.Rectangle(7, 22, 13, 18);
            // 
            // radGroupBox2
            // 
            radGroupBox2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            radGroupBox2.Controls.Add(cblEventTypes);
            resources.ApplyResources(radGroupBox2, "radGroupBox2");
            radGroupBox2.Name = "radGroupBox2";
            radGroupBox2.RootElement.ControlBounds = new System.Drawing.Rectangle(2, 69, 224, 113);
            // 
            // cblEventTypes
            // 
            resources.ApplyResources(cblEventTypes, "cblEventTypes");
            cblEventTypes.HorizontalScrollState = Telerik.WinControls.UI.ScrollState.AlwaysHide;
            listViewDataItem1.CheckState = Telerik.WinControls.Enumerations.ToggleState.On;
            listViewDataItem1.Text = "Журнал срабатываний";
            listViewDataItem2.CheckState = Telerik.WinControls.Enumerations.ToggleState.On;
            listViewDataItem2.Text = "Журнал оперативный";
            listViewDataItem3.CheckState = Telerik.WinControls.Enumerations.ToggleState.On;
            listViewDataItem3.Text = "Журнал технологический ";
            listViewDataItem4.CheckState = Telerik.WinControls.Enumerations.ToggleState.On;
            listViewDataItem4.Text = "Журнал АК";
            cblEventTypes.Items.AddRange(new Telerik.WinControls.UI.ListViewDataItem[] {
                listViewDataItem1,
                listViewDataItem2,
                listViewDataItem3,
                listViewDataItem4});
            cblEventTypes.Name = "cblEventTypes";
            cblEventTypes.RootElement.ControlBounds = new System.Drawing.Rectangle(2, 18, 220, 93);
            // 
            // radGroupBox1
            // 
            radGroupBox1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            radGroupBox1.Controls.Add(tbFilterName);
            resources.ApplyResources(radGroupBox1, "radGroupBox1");
            radGroupBox1.Name = "radGroupBox1";
            radGroupBox1.RootElement.ControlBounds = new System.Drawing.Rectangle(2, 18, 224, 51);
            // 
            // tbFilterName
            // 
            resources.ApplyResources(tbFilterName, "tbFilterName");
            tbFilterName.Name = "tbFilterName";
            tbFilterName.RootElement.ControlBounds = new System.Drawing.Rectangle(5, 21, 214, 20);
            // 
            // btnFilter
            // 
            resources.ApplyResources(btnFilter, "btnFilter");
            btnFilter.Name = "btnFilter";
            btnFilter.RootElement.ControlBounds = new System.Drawing.Rectangle(6, 259, 218, 27);
            btnFilter.Click += new System.EventHandler(btnFilter_Click);
            // 
            // gbTerminal
            // 
            gbTerminal.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            gbTerminal.Controls.Add(btnReadAllEvents);
            resources.ApplyResources(gbTerminal, "gbTerminal");
            gbTerminal.Name = "gbTerminal";
            gbTerminal.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 87, 228, 57);
            // 
            // btnReadAllEvents
            // 
            resources.ApplyResources(btnReadAllEvents, "btnReadAllEvents");
            btnReadAllEvents.Name = "btnReadAllEvents";
            btnReadAllEvents.RootElement.ControlBounds = new System.Drawing.Rectangle(5, 21, 218, 26);
            btnReadAllEvents.Click += new System.EventHandler(btnReadAllEvents_Click);
            // 
            // gbFile
            // 
            gbFile.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            gbFile.Controls.Add(btnImport);
            gbFile.Controls.Add(btnExport);
            resources.ApplyResources(gbFile, "gbFile");
            gbFile.Name = "gbFile";
            gbFile.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 228, 87);
            // 
            // btnImport
            // 
            resources.ApplyResources(btnImport, "btnImport");
            btnImport.Name = "btnImport";
            btnImport.RootElement.ControlBounds = new System.Drawing.Rectangle(5, 21, 218, 24);
            btnImport.Click += new System.EventHandler(btnImport_Click);
            // 
            // btnExport
            // 
            resources.ApplyResources(btnExport, "btnExport");
            btnExport.Name = "btnExport";
            btnExport.RootElement.ControlBounds = new System.Drawing.Rectangle(5, 51, 218, 24);
            btnExport.Click += new System.EventHandler(btnExport_Click);
            // 
            // gvEvents
            // 
            resources.ApplyResources(gvEvents, "gvEvents");
            // 
            // 
            // 
            gvEvents.MasterTemplate.AllowAddNewRow = false;
            gvEvents.MasterTemplate.AllowCellContextMenu = false;
            gvEvents.MasterTemplate.AllowColumnChooser = false;
            gvEvents.MasterTemplate.AllowColumnHeaderContextMenu = false;
            gvEvents.MasterTemplate.AllowColumnReorder = false;
            gvEvents.MasterTemplate.AllowDeleteRow = false;
            gvEvents.MasterTemplate.AllowDragToGroup = false;
            gvEvents.MasterTemplate.AllowEditRow = false;
            gvEvents.MasterTemplate.AllowRowHeaderContextMenu = false;
            gvEvents.MasterTemplate.AllowRowResize = false;
            gridViewTextBoxColumn1.AllowReorder = false;
            gridViewTextBoxColumn1.AllowSort = false;
            resources.ApplyResources(gridViewTextBoxColumn1, "gridViewTextBoxColumn1");
            gridViewTextBoxColumn1.Name = "Num";
            gridViewTextBoxColumn1.ReadOnly = true;
            gridViewTextBoxColumn1.Width = 40;
            resources.ApplyResources(gridViewTextBoxColumn2, "gridViewTextBoxColumn2");
            gridViewTextBoxColumn2.Name = "Device";
            gridViewTextBoxColumn2.ReadOnly = true;
            gridViewTextBoxColumn2.Width = 100;
            gridViewTextBoxColumn3.AllowFiltering = false;
            gridViewTextBoxColumn3.AllowGroup = false;
            gridViewTextBoxColumn3.AllowHide = false;
            gridViewTextBoxColumn3.AllowSearching = false;
            gridViewTextBoxColumn3.DataType = typeof(System.DateTime);
            resources.ApplyResources(gridViewTextBoxColumn3, "gridViewTextBoxColumn3");
            gridViewTextBoxColumn3.Name = "DateTime";
            gridViewTextBoxColumn3.ReadOnly = true;
            gridViewTextBoxColumn3.SortOrder = Telerik.WinControls.UI.RadSortOrder.Ascending;
            gridViewTextBoxColumn3.UseDataTypeConverterWhenSorting = true;
            gridViewTextBoxColumn3.Width = 150;
            resources.ApplyResources(gridViewTextBoxColumn4, "gridViewTextBoxColumn4");
            gridViewTextBoxColumn4.Name = "Event";
            gridViewTextBoxColumn4.ReadOnly = true;
            gridViewTextBoxColumn4.Width = 250;
            resources.ApplyResources(gridViewTextBoxColumn5, "gridViewTextBoxColumn5");
            gridViewTextBoxColumn5.Name = "State";
            gridViewTextBoxColumn5.ReadOnly = true;
            gridViewTextBoxColumn5.Width = 150;
            gvEvents.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
                gridViewTextBoxColumn1,
                gridViewTextBoxColumn2,
                gridViewTextBoxColumn3,
                gridViewTextBoxColumn4,
                gridViewTextBoxColumn5});
            gvEvents.MasterTemplate.ShowFilteringRow = false;
            gvEvents.MasterTemplate.ShowRowHeaderColumn = false;
            sortDescriptor1.PropertyName = "DateTime";
            gvEvents.MasterTemplate.SortDescriptors.AddRange(new Telerik.WinControls.Data.SortDescriptor[] {
                sortDescriptor1});
            gvEvents.MasterTemplate.ViewDefinition = tableViewDefinition1;
            gvEvents.Name = "gvEvents";
            gvEvents.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 803, 690);
            gvEvents.ShowGroupPanel = false;
            gvEvents.ShowGroupPanelScrollbars = false;
            gvEvents.ToolTipTextNeeded += new Telerik.WinControls.ToolTipTextNeededEventHandler(gvEvents_ToolTipTextNeeded);
            // 
            // radScheduler1
            // 
            radScheduler1.Culture = new System.Globalization.CultureInfo("ru-RU");
            resources.ApplyResources(radScheduler1, "radScheduler1");
            radScheduler1.Name = "radScheduler1";
            schedulerDailyPrintStyle1.AppointmentFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            schedulerDailyPrintStyle1.DateEndRange = new System.DateTime(2021, 8, 15, 0, 0, 0, 0);
            schedulerDailyPrintStyle1.DateHeadingFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            schedulerDailyPrintStyle1.DateStartRange = new System.DateTime(2021, 8, 10, 0, 0, 0, 0);
            schedulerDailyPrintStyle1.PageHeadingFont = new System.Drawing.Font("Microsoft Sans Serif", 22F, System.Drawing.FontStyle.Bold);
            radScheduler1.PrintStyle = schedulerDailyPrintStyle1;
            radScheduler1.RootElement.ControlBounds = new System.Drawing.Rectangle(70, 54, 500, 500);
            // 
            // imgList
            // 
            imgList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(imgList, "imgList");
            imgList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // TermEventsCtrl
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(splitContainer1);
            Name = "TermEventsCtrl";
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(splitContainer1)).EndInit();
            splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(lblEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gbFilter)).EndInit();
            gbFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(radGroupBox3)).EndInit();
            radGroupBox3.ResumeLayout(false);
            radGroupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(dtFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dtTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radLabel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radGroupBox2)).EndInit();
            radGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(cblEventTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radGroupBox1)).EndInit();
            radGroupBox1.ResumeLayout(false);
            radGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(tbFilterName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gbTerminal)).EndInit();
            gbTerminal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(btnReadAllEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gbFile)).EndInit();
            gbFile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(btnImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(btnExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gvEvents.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(gvEvents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(radScheduler1)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        #region Events

        /// <summary>
        /// Grid row wrapper around one RegEvent. It exposes the bound column values and keeps the
        /// list it belongs to so it can report its position.
        /// </summary>
        private class EventVM
        {
            private List<EventVM> Owner { get; }
            public RegEvent Event { get; }

            public EventVM(RegEvent evt, List<EventVM> owner, string deviceName)
            {
                Event = evt;
                Owner = owner;
                Device = deviceName;
                // Keeps RtcDT only to the second and then adds Millis, so RtcDT 12:00:05.900 with
                // Millis 250 displays as 12:00:05.250.
                DateTime = new DateTime(Event.RtcDT.Year, Event.RtcDT.Month, Event.RtcDT.Day,
                        Event.RtcDT.Hour, Event.RtcDT.Minute, Event.RtcDT.Second).AddMilliseconds(Event.Millis);
            }

            public string Device           { get; }
            public string EventName        => Event.Name;
            public string StateName        => Event.State;
            /// <summary>
            /// The 1-based position in the owner list is looked up on every read, e.g. the third
            /// event shows "3". It follows the RtcDT order used when the list was filled.
            /// </summary>
            public string Num              => (Owner.IndexOf(this) + 1).ToString();
            public DateTime  DateTime      { get; private set; }
        }

        #endregion

    }
}
