/*
 * Edits the IEC 104 server settings through a tree on the left and a set of panels on the right.
 * Which panels are visible depends on the type stored in the selected tree node's Tag. The tree is
 * rebuilt from the page view model: one root holds the command groups, and each client gets its
 * own root with one child per client group. A command group shows a grid bound to the command view
 * models, and a client shows three property grids that are validated field by field. A client
 * group shows transmission combo properties and a virtual-mode signals grid, with seventeen filter
 * buttons laid out over its columns. OnUpdatingView drives refreshes, and UpdateSelectedNode keeps
 * the tree selection and the view model's SelectedNode in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.ViewModels.Iec104Server;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGForms.Views
{
    #region Представления

    /// <summary>
    /// Document view whose setup is split in two: the constructor builds the controls and column
    /// maps, and OnInitalizing creates the page view model and the property items that depend on
    /// it.
    /// </summary>
    public class Iec104ServerView : CzgDocumentView2
    {
        #region Поля

        /// <summary>
        /// Created in OnInitalizing, not in the constructor, so every action and event handler that
        /// reads it expects initialization to have already run.
        /// </summary>
        private Iec104ServerPageViewModel _pageViewModel;
        /// <summary>
        /// Filter buttons of signalsPanel in reverse Controls order: index 0 is btnSignalsFilter
        /// and indexes 1 to 16 are btnFilterG1 to btnFilterG16, so button k sits over and toggles
        /// group k.
        /// </summary>
        private readonly Button[] _buttons;
        /// <summary>
        /// Index of the signals grid column whose header the mouse was last over, or -1 anywhere
        /// else; written by dgvSignals_MouseMove and read by the set/unset-all context menu.
        /// </summary>
        private int _selectedColumn;
        /// <summary>
        /// Maps a signals grid column index to the Iec104ClientSignalViewModel property shown in
        /// it; a column without a key has no property and is skipped by the virtual-mode handlers
        /// and by SetAllParams.
        /// </summary>
        private readonly Dictionary<int, string> _propertiesNames;

        #endregion

        #region Элементы управления

        /// <summary>
        /// Owns ActionList and both context menus and is disposed in Dispose.
        /// </summary>
        private IContainer components = null;
        private ActionList ActionList;
        private Panel MainPanel;
        private Panel PanelTreeView;
        private TreeView TreeView;
        private ContextMenuStrip cmsTreeView;
        private CollapsablePanel CP_Param3;
        private CollapsablePanel CP_Param2;
        private CollapsablePanel CP_Param1;
        private PropertiesView OtherPropertyView;
        private PropertiesView AsduPropertyView;
        private ToolStripMenuItem tsmiAdd;
        private ToolStripMenuItem tsmiRemove;
        private Crad.Windows.Forms.Actions.Action actAddClient;
        private Crad.Windows.Forms.Actions.Action actRemoveClient;
        private GroupBox ControlCommandsGB;
        private ToolStrip tsControlCommands;
        private DataGridView dgvCommands;
        private ToolStripButton tsbAddCommand;
        private ToolStripButton tsbRemoveCommand;
        private Crad.Windows.Forms.Actions.Action actAddCommand;
        private Crad.Windows.Forms.Actions.Action actRemoveCommand;
        private CollapsablePanel CP_SignalsList;
        private CollapsablePanel CP_TransmissionProperties;
        private Crad.Windows.Forms.Actions.Action actFilterSignals;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private PropertiesView TcpPropertyView;
        private PropertiesView GroupPropView;
        private DataGridView dgvSignals;
        private Panel signalsPanel;
        private Button btnSignalsFilter;
        private Button btnFilterG1;
        private Button btnFilterG16;
        private Button btnFilterG15;
        private Button btnFilterG14;
        private Button btnFilterG13;
        private Button btnFilterG12;
        private Button btnFilterG11;
        private Button btnFilterG10;
        private Button btnFilterG9;
        private Button btnFilterG8;
        private Button btnFilterG7;
        private Button btnFilterG6;
        private Button btnFilterG5;
        private Button btnFilterG4;
        private Button btnFilterG3;
        private Button btnFilterG2;
        private ContextMenuStrip cmsSignals;
        private ToolStripMenuItem tsmiSetAll;
        private ToolStripMenuItem tsmiUnsetAll;
        private Crad.Windows.Forms.Actions.Action actFilterGroups;
        private Panel ParamsPanel;
        private DataGridViewTextBoxColumn clmnCommandName;
        private DataGridViewTextBoxColumn clmnCommandAddress;
        private DataGridViewComboBoxColumn clmnCommandCtlModel;
        private DataGridViewTextBoxColumn clmnDesc;
        private DataGridViewTextBoxColumn clmnAddress;
        private DataGridViewCheckBoxColumn clmnGeneral;
        private DataGridViewCheckBoxColumn clmnSporadic;
        private DataGridViewCheckBoxColumn clmnPeriodic;
        private DataGridViewCheckBoxColumn clmnGroup1;
        private DataGridViewCheckBoxColumn clmnGroup2;
        private DataGridViewCheckBoxColumn clmnGroup3;
        private DataGridViewCheckBoxColumn clmnGroup4;
        private DataGridViewCheckBoxColumn clmnGroup5;
        private DataGridViewCheckBoxColumn clmnGroup6;
        private DataGridViewCheckBoxColumn clmnGroup7;
        private DataGridViewCheckBoxColumn clmnGroup8;
        private DataGridViewCheckBoxColumn clmnGroup9;
        private DataGridViewCheckBoxColumn clmnGroup10;
        private DataGridViewCheckBoxColumn clmnGroup11;
        private DataGridViewCheckBoxColumn clmnGroup12;
        private DataGridViewCheckBoxColumn clmnGroup13;
        private DataGridViewCheckBoxColumn clmnGroup14;
        private DataGridViewCheckBoxColumn clmnGroup15;
        private DataGridViewCheckBoxColumn clmnGroup16;

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор.
        /// </summary>
        public Iec104ServerView()
        {
            // Must run first: everything below reads designer-created controls and the column
            // indexes they got when added to the grids.
            InitializeComponent();

            // With auto-generation off, binding CommandViewModels in OnInitalizing fills only the
            // three designer columns instead of adding one column for every public property of the
            // command view model.
            dgvCommands.AutoGenerateColumns = false;
            // Double buffering is turned on for the tree, both grids and the button strip, which
            // are repainted on every refresh and button move.
            SetControlDoubleBuffered.SetDoubleBufferedValue(
                new Control[] { TreeView, dgvCommands, dgvSignals, signalsPanel }, true);

            // signalsPanel received btnFilterG16 down to btnFilterG1 and then btnSignalsFilter, so
            // reversing yields btnSignalsFilter, btnFilterG1, …, btnFilterG16, the order that
            // SetUpDgvPanel and the filter handlers index into.
            _buttons = signalsPanel.Controls.OfType<Button>().Reverse().ToArray();
            // Column indexes exist only after InitializeComponent added the columns, so the map is
            // built here: Desc is 0, Address 1, General 2, Sporadic 3, Periodic 4, and Group1 to
            // Group16 are 5 to 20.
            _propertiesNames = new Dictionary<int, string>
            {

                {clmnDesc.Index, nameof(Iec104ClientSignalViewModel.Description)},
                {clmnAddress.Index, nameof(Iec104ClientSignalViewModel.Iec104Address)},
                {clmnGeneral.Index, nameof(Iec104ClientSignalViewModel.GeneralInterrogation)},
                {clmnSporadic.Index, nameof(Iec104ClientSignalViewModel.SporadicTransmission)},
                {clmnPeriodic.Index, nameof(Iec104ClientSignalViewModel.PeriodicTransmission)},
                {clmnGroup1.Index, nameof(Iec104ClientSignalViewModel.Group1)},
                {clmnGroup2.Index, nameof(Iec104ClientSignalViewModel.Group2)},
                {clmnGroup3.Index, nameof(Iec104ClientSignalViewModel.Group3)},
                {clmnGroup4.Index, nameof(Iec104ClientSignalViewModel.Group4)},
                {clmnGroup5.Index, nameof(Iec104ClientSignalViewModel.Group5)},
                {clmnGroup6.Index, nameof(Iec104ClientSignalViewModel.Group6)},
                {clmnGroup7.Index, nameof(Iec104ClientSignalViewModel.Group7)},
                {clmnGroup8.Index, nameof(Iec104ClientSignalViewModel.Group8)},
                {clmnGroup9.Index, nameof(Iec104ClientSignalViewModel.Group9)},
                {clmnGroup10.Index, nameof(Iec104ClientSignalViewModel.Group10)},
                {clmnGroup11.Index, nameof(Iec104ClientSignalViewModel.Group11)},
                {clmnGroup12.Index, nameof(Iec104ClientSignalViewModel.Group12)},
                {clmnGroup13.Index, nameof(Iec104ClientSignalViewModel.Group13)},
                {clmnGroup14.Index, nameof(Iec104ClientSignalViewModel.Group14)},
                {clmnGroup15.Index, nameof(Iec104ClientSignalViewModel.Group15)},
                {clmnGroup16.Index, nameof(Iec104ClientSignalViewModel.Group16)}
            };
        }

        #endregion

        #region Инициализация

        /// <summary>
        /// Creates the page view model, passing UpdateTreeView as its callback, then wires the
        /// command grid and fills the four property views, ending with every panel hidden until a
        /// node is selected.
        /// </summary>
        protected override void OnInitalizing()
        {
            // The base initialization runs before any of this view's bindings are made.
            base.OnInitalizing();

            // Создание и инициализация ViewModel страницы.
            _pageViewModel = new Iec104ServerPageViewModel(this,
                UpdateTreeView);

            // Инициализация коллекции команд ViewModels и панели свойств.
            clmnCommandName.DataPropertyName = nameof(Iec104CommandViewModel.Name);
            // Only Name and Address are mapped to properties; the combo column below gets its own
            // data source and value mapping.
            clmnCommandAddress.DataPropertyName = nameof(Iec104CommandViewModel.Address);
            // The combo lists CtlModels as key/value pairs: the Key text is displayed and the
            // Value object is written to the command's Model property.
            clmnCommandCtlModel.DataSource = _pageViewModel.CtlModels;
            clmnCommandCtlModel.DisplayMember = nameof(KeyValuePair<string, Melrevio.CZGLib.LZG2.LzgCtlModelBase>.Key);
            clmnCommandCtlModel.ValueMember = nameof(KeyValuePair<string, Melrevio.CZGLib.LZG2.LzgCtlModelBase>.Value);
            clmnCommandCtlModel.DataPropertyName = nameof(Iec104CommandViewModel.Model);
            // The grid is bound only after every column has its DataPropertyName, so the rows fill
            // the columns as soon as they appear.
            dgvCommands.DataSource = _pageViewModel.CommandViewModels;

            // Создание свойств tcp-соединения.
            TcpPropertyView.Items.AddRange(new[]
            {
                new PropertiesViewItem
                {
                    // Item order is significant: TcpPropertyView_PropertyValueCellValidating
                    // switches on item index 0 Name, 1 LocalPort, 2 TimeOut, 3 Address, 4 Port, so
                    // reordering these items changes which rule checks which field.
                    PropertyTitle = Resources.Iec104S_P_Name,
                    DataPropertyName = nameof(Iec104ClientViewModel.Name),
                    ToolTipText = Resources.Iec104S_NameDesc
                },
                new PropertiesViewItem
                {
                    PropertyTitle = Resources.Iec104S_P_LocalPort,
                    DataPropertyName = nameof(Iec104ClientViewModel.LocalPort),
                    ToolTipText = Resources.Iec104S_LocalPortDesc
                },
                new PropertiesViewItem
                {
                    PropertyTitle = Resources.Iec104S_P_TimeOut,
                    DataPropertyName = nameof(Iec104ClientViewModel.TimeOut),
                    ToolTipText = Resources.Iec104S_TimeOutDesc
                },
                new PropertiesViewItem
                {
                    PropertyTitle = Resources.Iec104S_P_ClientAddress,
                    DataPropertyName = nameof(Iec104ClientViewModel.Address),
                    ToolTipText = Resources.Iec104S_ClientAddressDesc
                },
                new PropertiesViewItem
                {
                    PropertyTitle = Resources.Iec104S_P_ClientPort,
                    DataPropertyName = nameof(Iec104ClientViewModel.Port),
                    ToolTipText = Resources.Iec104S_ClientPortDesc
                }
            });

            // Создание свойств ASDU.
            AsduPropertyView.Items.AddRange(new[]
            {
                new PropertiesViewItem
                {
                    // AsduPropertyView_PropertyValueCellValidating relies on this order: 0
                    // AsduAddressSize, 1 FieldSize, 2 AddressSize.
                    PropertyTitle = Resources.Iec104S_P_AsduAddressSize,
                    DataPropertyName = nameof(Iec104ClientViewModel.AsduAddressSize),
                    ToolTipText = Resources.Iec104S_AsduAddressSizeDesc
                },
                new PropertiesViewItem
                {
                    PropertyTitle = Resources.Iec104S_P_FieldSize,
                    DataPropertyName = nameof(Iec104ClientViewModel.FieldSize),
                    ToolTipText = Resources.Iec104S_FieldSizeDesc
                },
                new PropertiesViewItem
                {
                    PropertyTitle = Resources.Iec104S_P_ObjInfoAddrSize,
                    DataPropertyName = nameof(Iec104ClientViewModel.AddressSize),
                    ToolTipText = Resources.Iec104S_ObjInfoAddressSizeDesc
                }
            });

            // Создание свойств соединения.
            OtherPropertyView.Items.AddRange(new[]
            {
                new PropertiesViewItem
                {
                    // OtherPropertyView_PropertyValueCellValidating relies on this order. Indexes
                    // 0 to 6 are numeric fields (index 2 is Time1, 3 is Time2, 4 is Time3), and 7
                    // and 8 are the two check boxes, which it skips.
                    PropertyTitle = Resources.Iec104S_P_MaxApduCount,
                    DataPropertyName = nameof(Iec104ClientViewModel.MaxApduNumber),
                    ToolTipText = Resources.Iec104S_MaxApduDesc
                },
                new PropertiesViewItem
                {
                    PropertyTitle = Resources.Iec104S_P_SendAck,
                    DataPropertyName = nameof(Iec104ClientViewModel.SendingACK),
                    ToolTipText = Resources.Iec104S_SendAckDesc
                },
                new PropertiesViewItem
                {
                    PropertyTitle = Resources.Iec104S_P_T1,
                    DataPropertyName = nameof(Iec104ClientViewModel.Time1),
                    ToolTipText = Resources.Iec104S_T1Desc
                },
                new PropertiesViewItem
                {
                    PropertyTitle = Resources.Iec104S_P_T2,
                    DataPropertyName = nameof(Iec104ClientViewModel.Time2),
                    ToolTipText = Resources.Iec104S_T2Desc
                },
                new PropertiesViewItem
                {
                    PropertyTitle = Resources.Iec104S_P_T3,
                    DataPropertyName = nameof(Iec104ClientViewModel.Time3),
                    ToolTipText = Resources.Iec104S_T3Desc
                },
                new PropertiesViewItem
                {
                    PropertyTitle = Resources.Iec104S_P_SendingInterval,
                    DataPropertyName = nameof(Iec104ClientViewModel.Interval),
                    ToolTipText = Resources.Iec104S_SendIntervalDesc
                },
                new PropertiesViewItem
                {
                    PropertyTitle = Resources.Iec104S_P_GeneralAsduAddress,
                    DataPropertyName = nameof(Iec104ClientViewModel.GeneralAddressAsdu),
                    ToolTipText = Resources.Iec104S_GeneralAsduAddressDesc
                },
                new PropertiesViewCheckBoxItem
                {
                    PropertyTitle = Resources.Iec104S_P_BufferingEvents,
                    DataPropertyName = nameof(Iec104ClientViewModel.BufferingEvents),
                    ToolTipText = Resources.Iec104S_BuffEventsDesc
                },
                new PropertiesViewCheckBoxItem
                {
                    PropertyTitle = Resources.Iec104S_P_SendOscill,
                    DataPropertyName =nameof(Iec104ClientViewModel.SendingOscill),
                    ToolTipText = Resources.Iec104S_SendOscillDesc
                }
            });

            // Создание свойств групп.
            GroupPropView.Items.AddRange(new[]
            {
                new PropertiesViewComboBoxItem
                {
                    // The combo items get no DataSource here; UpdateSelectedNode assigns the
                    // selected group's TypesDs to each one whenever a group node is chosen. The
                    // sixteen group titles append the group number to the same resource text.
                    PropertyTitle = Resources.Iec104S_transmissionRequest,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.RequestedTransmission),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GeneralInteg,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.GeneralInterrogation),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_Sporadic,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.SporadicTransmission),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_Periodic,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.PeriodicTransmission),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 1,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup1),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 2,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup2),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 3,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup3),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 4,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup4),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 5,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup5),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 6,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup6),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 7,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup7),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 8,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup8),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 9,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup9),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 10,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup10),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 11,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup11),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 12,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup12),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 13,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup13),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 14,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup14),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 15,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup15),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
                new PropertiesViewComboBoxItem
                {
                    PropertyTitle = Resources.Iec104S_GroupSurvey + 16,
                    DataPropertyName = nameof(Iec104ClientGroupViewModel.InterrogationOfGroup16),
                    DisplayMember = nameof(KeyValuePair<string, SendRequestType>.Key),
                    ValueMember = nameof(KeyValuePair<string, SendRequestType>.Value)
                },
            });

            // Скрытие параметров.
            HideAllProperty();
        }

        /// <summary>
        /// Designer layout. ActionList binds menu items and buttons to actions, whose Update
        /// handlers keep their enabled state and colours current. signalsPanel adds btnFilterG16
        /// down to btnFilterG1 and then btnSignalsFilter, the order the constructor reverses into
        /// _buttons. dgvSignals runs in VirtualMode and gets and stores its cell values through
        /// CellValueNeeded and CellValuePushed. The collapse, expand and column-width handlers are
        /// wired here, before the constructor has filled _buttons.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(Iec104ServerView));
            var signalsHeaderStyle = new DataGridViewCellStyle();
            var signalsCellStyle = new DataGridViewCellStyle();
            var signalsRowHeaderStyle = new DataGridViewCellStyle();
            var commandsHeaderStyle = new DataGridViewCellStyle();
            var commandsCellStyle = new DataGridViewCellStyle();
            var commandsRowHeaderStyle = new DataGridViewCellStyle();
            var commandNameStyle = new DataGridViewCellStyle();
            var commandAddressStyle = new DataGridViewCellStyle();
            var textColumn1Style = new DataGridViewCellStyle();
            var textColumn2Style = new DataGridViewCellStyle();
            var addressStyle = new DataGridViewCellStyle();
            ActionList = new ActionList(components);
            actAddClient = new Crad.Windows.Forms.Actions.Action();
            actRemoveClient = new Crad.Windows.Forms.Actions.Action();
            actAddCommand = new Crad.Windows.Forms.Actions.Action();
            actRemoveCommand = new Crad.Windows.Forms.Actions.Action();
            actFilterSignals = new Crad.Windows.Forms.Actions.Action();
            actFilterGroups = new Crad.Windows.Forms.Actions.Action();
            tsmiAdd = new ToolStripMenuItem();
            tsmiRemove = new ToolStripMenuItem();
            tsbAddCommand = new ToolStripButton();
            tsbRemoveCommand = new ToolStripButton();
            btnFilterG1 = new Button();
            btnFilterG16 = new Button();
            btnFilterG15 = new Button();
            btnFilterG14 = new Button();
            btnFilterG13 = new Button();
            btnFilterG12 = new Button();
            btnFilterG11 = new Button();
            btnFilterG10 = new Button();
            btnFilterG9 = new Button();
            btnFilterG8 = new Button();
            btnFilterG7 = new Button();
            btnFilterG6 = new Button();
            btnFilterG5 = new Button();
            btnFilterG4 = new Button();
            btnFilterG3 = new Button();
            btnFilterG2 = new Button();
            btnSignalsFilter = new Button();
            MainPanel = new Panel();
            ParamsPanel = new Panel();
            CP_SignalsList = new CollapsablePanel();
            dgvSignals = new DataGridView();
            cmsSignals = new ContextMenuStrip(components);
            tsmiSetAll = new ToolStripMenuItem();
            tsmiUnsetAll = new ToolStripMenuItem();
            signalsPanel = new Panel();
            CP_TransmissionProperties = new CollapsablePanel();
            GroupPropView = new PropertiesView();
            CP_Param3 = new CollapsablePanel();
            OtherPropertyView = new PropertiesView();
            CP_Param2 = new CollapsablePanel();
            AsduPropertyView = new PropertiesView();
            CP_Param1 = new CollapsablePanel();
            TcpPropertyView = new PropertiesView();
            ControlCommandsGB = new GroupBox();
            dgvCommands = new DataGridView();
            clmnCommandName = new DataGridViewTextBoxColumn();
            clmnCommandAddress = new DataGridViewTextBoxColumn();
            clmnCommandCtlModel = new DataGridViewComboBoxColumn();
            tsControlCommands = new ToolStrip();
            PanelTreeView = new Panel();
            TreeView = new TreeView();
            cmsTreeView = new ContextMenuStrip(components);
            dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            dataGridViewComboBoxColumn1 = new DataGridViewComboBoxColumn();
            clmnDesc = new DataGridViewTextBoxColumn();
            clmnAddress = new DataGridViewTextBoxColumn();
            clmnGeneral = new DataGridViewCheckBoxColumn();
            clmnSporadic = new DataGridViewCheckBoxColumn();
            clmnPeriodic = new DataGridViewCheckBoxColumn();
            clmnGroup1 = new DataGridViewCheckBoxColumn();
            clmnGroup2 = new DataGridViewCheckBoxColumn();
            clmnGroup3 = new DataGridViewCheckBoxColumn();
            clmnGroup4 = new DataGridViewCheckBoxColumn();
            clmnGroup5 = new DataGridViewCheckBoxColumn();
            clmnGroup6 = new DataGridViewCheckBoxColumn();
            clmnGroup7 = new DataGridViewCheckBoxColumn();
            clmnGroup8 = new DataGridViewCheckBoxColumn();
            clmnGroup9 = new DataGridViewCheckBoxColumn();
            clmnGroup10 = new DataGridViewCheckBoxColumn();
            clmnGroup11 = new DataGridViewCheckBoxColumn();
            clmnGroup12 = new DataGridViewCheckBoxColumn();
            clmnGroup13 = new DataGridViewCheckBoxColumn();
            clmnGroup14 = new DataGridViewCheckBoxColumn();
            clmnGroup15 = new DataGridViewCheckBoxColumn();
            clmnGroup16 = new DataGridViewCheckBoxColumn();
            ((ISupportInitialize)ActionList).BeginInit();
            MainPanel.SuspendLayout();
            ParamsPanel.SuspendLayout();
            CP_SignalsList.SuspendLayout();
            ((ISupportInitialize)dgvSignals).BeginInit();
            cmsSignals.SuspendLayout();
            signalsPanel.SuspendLayout();
            CP_TransmissionProperties.SuspendLayout();
            CP_Param3.SuspendLayout();
            CP_Param2.SuspendLayout();
            CP_Param1.SuspendLayout();
            ControlCommandsGB.SuspendLayout();
            ((ISupportInitialize)dgvCommands).BeginInit();
            tsControlCommands.SuspendLayout();
            PanelTreeView.SuspendLayout();
            cmsTreeView.SuspendLayout();
            SuspendLayout();
            //
            // ActionList
            //
            ActionList.Actions.Add(actAddClient);
            ActionList.Actions.Add(actRemoveClient);
            ActionList.Actions.Add(actAddCommand);
            ActionList.Actions.Add(actRemoveCommand);
            ActionList.Actions.Add(actFilterSignals);
            ActionList.Actions.Add(actFilterGroups);
            ActionList.ContainerControl = this;
            //
            // actAddClient
            //
            resources.ApplyResources(actAddClient, "actAddClient");
            actAddClient.Execute += actAddClient_Execute;
            //
            // actRemoveClient
            //
            resources.ApplyResources(actRemoveClient, "actRemoveClient");
            actRemoveClient.Execute += actRemoveClient_Execute;
            //
            // actAddCommand
            //
            actAddCommand.Image = Resources.AddPlus;
            resources.ApplyResources(actAddCommand, "actAddCommand");
            actAddCommand.Execute += actAddCommand_Execute;
            //
            // actRemoveCommand
            //
            actRemoveCommand.Image = Resources.Delete1;
            resources.ApplyResources(actRemoveCommand, "actRemoveCommand");
            actRemoveCommand.Execute += actRemoveCommand_Execute;
            actRemoveCommand.Update += actRemoveCommand_Update;
            //
            // actFilterSignals
            //
            actFilterSignals.Image = Resources.Filter;
            actFilterSignals.Execute += actFilterSignals_Execute;
            actFilterSignals.Update += actFilterSignals_Update;
            //
            // actFilterGroups
            //
            actFilterGroups.Image = Resources.Filter;
            actFilterGroups.Update += actFilterGroups_Update;
            //
            // tsmiAdd
            //
            ActionList.SetAction(tsmiAdd, actAddClient);
            tsmiAdd.Name = "tsmiAdd";
            resources.ApplyResources(tsmiAdd, "tsmiAdd");
            //
            // tsmiRemove
            //
            ActionList.SetAction(tsmiRemove, actRemoveClient);
            tsmiRemove.Name = "tsmiRemove";
            resources.ApplyResources(tsmiRemove, "tsmiRemove");
            //
            // tsbAddCommand
            //
            ActionList.SetAction(tsbAddCommand, actAddCommand);
            tsbAddCommand.BackColor = SystemColors.Control;
            tsbAddCommand.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbAddCommand.Image = Resources.AddPlus;
            resources.ApplyResources(tsbAddCommand, "tsbAddCommand");
            tsbAddCommand.Name = "tsbAddCommand";
            //
            // tsbRemoveCommand
            //
            ActionList.SetAction(tsbRemoveCommand, actRemoveCommand);
            tsbRemoveCommand.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbRemoveCommand.Image = Resources.Delete1;
            resources.ApplyResources(tsbRemoveCommand, "tsbRemoveCommand");
            tsbRemoveCommand.Name = "tsbRemoveCommand";
            //
            // btnFilterG1
            //
            ActionList.SetAction(btnFilterG1, actFilterGroups);
            resources.ApplyResources(btnFilterG1, "btnFilterG1");
            btnFilterG1.FlatAppearance.BorderSize = 0;
            btnFilterG1.Image = Resources.Filter;
            btnFilterG1.Name = "btnFilterG1";
            btnFilterG1.UseVisualStyleBackColor = true;
            btnFilterG1.Click += btnFilters_Click;
            //
            // btnFilterG16
            //
            ActionList.SetAction(btnFilterG16, actFilterGroups);
            resources.ApplyResources(btnFilterG16, "btnFilterG16");
            btnFilterG16.FlatAppearance.BorderSize = 0;
            btnFilterG16.Image = Resources.Filter;
            btnFilterG16.Name = "btnFilterG16";
            btnFilterG16.UseVisualStyleBackColor = true;
            btnFilterG16.Click += btnFilters_Click;
            //
            // btnFilterG15
            //
            ActionList.SetAction(btnFilterG15, actFilterGroups);
            resources.ApplyResources(btnFilterG15, "btnFilterG15");
            btnFilterG15.FlatAppearance.BorderSize = 0;
            btnFilterG15.Image = Resources.Filter;
            btnFilterG15.Name = "btnFilterG15";
            btnFilterG15.UseVisualStyleBackColor = true;
            btnFilterG15.Click += btnFilters_Click;
            //
            // btnFilterG14
            //
            ActionList.SetAction(btnFilterG14, actFilterGroups);
            resources.ApplyResources(btnFilterG14, "btnFilterG14");
            btnFilterG14.FlatAppearance.BorderSize = 0;
            btnFilterG14.Image = Resources.Filter;
            btnFilterG14.Name = "btnFilterG14";
            btnFilterG14.UseVisualStyleBackColor = true;
            btnFilterG14.Click += btnFilters_Click;
            //
            // btnFilterG13
            //
            ActionList.SetAction(btnFilterG13, actFilterGroups);
            resources.ApplyResources(btnFilterG13, "btnFilterG13");
            btnFilterG13.FlatAppearance.BorderSize = 0;
            btnFilterG13.Image = Resources.Filter;
            btnFilterG13.Name = "btnFilterG13";
            btnFilterG13.UseVisualStyleBackColor = true;
            btnFilterG13.Click += btnFilters_Click;
            //
            // btnFilterG12
            //
            ActionList.SetAction(btnFilterG12, actFilterGroups);
            resources.ApplyResources(btnFilterG12, "btnFilterG12");
            btnFilterG12.FlatAppearance.BorderSize = 0;
            btnFilterG12.Image = Resources.Filter;
            btnFilterG12.Name = "btnFilterG12";
            btnFilterG12.UseVisualStyleBackColor = true;
            btnFilterG12.Click += btnFilters_Click;
            //
            // btnFilterG11
            //
            ActionList.SetAction(btnFilterG11, actFilterGroups);
            resources.ApplyResources(btnFilterG11, "btnFilterG11");
            btnFilterG11.FlatAppearance.BorderSize = 0;
            btnFilterG11.Image = Resources.Filter;
            btnFilterG11.Name = "btnFilterG11";
            btnFilterG11.UseVisualStyleBackColor = true;
            btnFilterG11.Click += btnFilters_Click;
            //
            // btnFilterG10
            //
            ActionList.SetAction(btnFilterG10, actFilterGroups);
            resources.ApplyResources(btnFilterG10, "btnFilterG10");
            btnFilterG10.FlatAppearance.BorderSize = 0;
            btnFilterG10.Image = Resources.Filter;
            btnFilterG10.Name = "btnFilterG10";
            btnFilterG10.UseVisualStyleBackColor = true;
            btnFilterG10.Click += btnFilters_Click;
            //
            // btnFilterG9
            //
            ActionList.SetAction(btnFilterG9, actFilterGroups);
            resources.ApplyResources(btnFilterG9, "btnFilterG9");
            btnFilterG9.FlatAppearance.BorderSize = 0;
            btnFilterG9.Image = Resources.Filter;
            btnFilterG9.Name = "btnFilterG9";
            btnFilterG9.UseVisualStyleBackColor = true;
            btnFilterG9.Click += btnFilters_Click;
            //
            // btnFilterG8
            //
            ActionList.SetAction(btnFilterG8, actFilterGroups);
            resources.ApplyResources(btnFilterG8, "btnFilterG8");
            btnFilterG8.FlatAppearance.BorderSize = 0;
            btnFilterG8.Image = Resources.Filter;
            btnFilterG8.Name = "btnFilterG8";
            btnFilterG8.UseVisualStyleBackColor = true;
            btnFilterG8.Click += btnFilters_Click;
            //
            // btnFilterG7
            //
            ActionList.SetAction(btnFilterG7, actFilterGroups);
            resources.ApplyResources(btnFilterG7, "btnFilterG7");
            btnFilterG7.FlatAppearance.BorderSize = 0;
            btnFilterG7.Image = Resources.Filter;
            btnFilterG7.Name = "btnFilterG7";
            btnFilterG7.UseVisualStyleBackColor = true;
            btnFilterG7.Click += btnFilters_Click;
            //
            // btnFilterG6
            //
            ActionList.SetAction(btnFilterG6, actFilterGroups);
            resources.ApplyResources(btnFilterG6, "btnFilterG6");
            btnFilterG6.FlatAppearance.BorderSize = 0;
            btnFilterG6.Image = Resources.Filter;
            btnFilterG6.Name = "btnFilterG6";
            btnFilterG6.UseVisualStyleBackColor = true;
            btnFilterG6.Click += btnFilters_Click;
            //
            // btnFilterG5
            //
            ActionList.SetAction(btnFilterG5, actFilterGroups);
            resources.ApplyResources(btnFilterG5, "btnFilterG5");
            btnFilterG5.FlatAppearance.BorderSize = 0;
            btnFilterG5.Image = Resources.Filter;
            btnFilterG5.Name = "btnFilterG5";
            btnFilterG5.UseVisualStyleBackColor = true;
            btnFilterG5.Click += btnFilters_Click;
            //
            // btnFilterG4
            //
            ActionList.SetAction(btnFilterG4, actFilterGroups);
            resources.ApplyResources(btnFilterG4, "btnFilterG4");
            btnFilterG4.FlatAppearance.BorderSize = 0;
            btnFilterG4.Image = Resources.Filter;
            btnFilterG4.Name = "btnFilterG4";
            btnFilterG4.UseVisualStyleBackColor = true;
            btnFilterG4.Click += btnFilters_Click;
            //
            // btnFilterG3
            //
            ActionList.SetAction(btnFilterG3, actFilterGroups);
            resources.ApplyResources(btnFilterG3, "btnFilterG3");
            btnFilterG3.FlatAppearance.BorderSize = 0;
            btnFilterG3.Image = Resources.Filter;
            btnFilterG3.Name = "btnFilterG3";
            btnFilterG3.UseVisualStyleBackColor = true;
            btnFilterG3.Click += btnFilters_Click;
            //
            // btnFilterG2
            //
            ActionList.SetAction(btnFilterG2, actFilterGroups);
            resources.ApplyResources(btnFilterG2, "btnFilterG2");
            btnFilterG2.FlatAppearance.BorderSize = 0;
            btnFilterG2.Image = Resources.Filter;
            btnFilterG2.Name = "btnFilterG2";
            btnFilterG2.UseVisualStyleBackColor = true;
            btnFilterG2.Click += btnFilters_Click;
            //
            // btnSignalsFilter
            //
            ActionList.SetAction(btnSignalsFilter, actFilterSignals);
            resources.ApplyResources(btnSignalsFilter, "btnSignalsFilter");
            btnSignalsFilter.FlatAppearance.BorderSize = 0;
            btnSignalsFilter.Image = Resources.Filter;
            btnSignalsFilter.Name = "btnSignalsFilter";
            btnSignalsFilter.UseVisualStyleBackColor = true;
            //
            // MainPanel
            //
            resources.ApplyResources(MainPanel, "MainPanel");
            MainPanel.Controls.Add(ParamsPanel);
            MainPanel.Controls.Add(PanelTreeView);
            MainPanel.Name = "MainPanel";
            //
            // ParamsPanel
            //
            ParamsPanel.Controls.Add(CP_SignalsList);
            ParamsPanel.Controls.Add(CP_TransmissionProperties);
            ParamsPanel.Controls.Add(CP_Param3);
            ParamsPanel.Controls.Add(CP_Param2);
            ParamsPanel.Controls.Add(CP_Param1);
            ParamsPanel.Controls.Add(ControlCommandsGB);
            resources.ApplyResources(ParamsPanel, "ParamsPanel");
            ParamsPanel.Name = "ParamsPanel";
            //
            // CP_SignalsList
            //
            resources.ApplyResources(CP_SignalsList, "CP_SignalsList");
            CP_SignalsList.CollapsableHeight = 150;
            CP_SignalsList.Collapsed = false;
            CP_SignalsList.Controls.Add(dgvSignals);
            CP_SignalsList.Controls.Add(signalsPanel);
            CP_SignalsList.Name = "CP_SignalsList";
            CP_SignalsList.AfterCollapsed += Properties_AfterCollapsedOrAfterExpended;
            CP_SignalsList.AfterExpended += Properties_AfterCollapsedOrAfterExpended;
            //
            // dgvSignals
            //
            dgvSignals.AllowUserToAddRows = false;
            dgvSignals.AllowUserToDeleteRows = false;
            dgvSignals.AllowUserToResizeRows = false;
            dgvSignals.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgvSignals.BorderStyle = BorderStyle.None;
            signalsHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            signalsHeaderStyle.BackColor = SystemColors.Control;
            signalsHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            signalsHeaderStyle.ForeColor = SystemColors.WindowText;
            signalsHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            signalsHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            signalsHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgvSignals.ColumnHeadersDefaultCellStyle = signalsHeaderStyle;
            dgvSignals.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvSignals.Columns.AddRange(new DataGridViewColumn[]
            {
                clmnDesc, clmnAddress, clmnGeneral, clmnSporadic, clmnPeriodic,
                clmnGroup1, clmnGroup2, clmnGroup3, clmnGroup4, clmnGroup5, clmnGroup6, clmnGroup7, clmnGroup8,
                clmnGroup9, clmnGroup10, clmnGroup11, clmnGroup12, clmnGroup13, clmnGroup14, clmnGroup15, clmnGroup16
            });
            dgvSignals.ContextMenuStrip = cmsSignals;
            signalsCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            signalsCellStyle.BackColor = SystemColors.Window;
            signalsCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            signalsCellStyle.ForeColor = SystemColors.ControlText;
            signalsCellStyle.SelectionBackColor = SystemColors.Highlight;
            signalsCellStyle.SelectionForeColor = SystemColors.HighlightText;
            signalsCellStyle.WrapMode = DataGridViewTriState.False;
            dgvSignals.DefaultCellStyle = signalsCellStyle;
            resources.ApplyResources(dgvSignals, "dgvSignals");
            dgvSignals.Name = "dgvSignals";
            signalsRowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            signalsRowHeaderStyle.BackColor = SystemColors.Control;
            signalsRowHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            signalsRowHeaderStyle.ForeColor = SystemColors.WindowText;
            signalsRowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            signalsRowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            signalsRowHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgvSignals.RowHeadersDefaultCellStyle = signalsRowHeaderStyle;
            dgvSignals.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dgvSignals.VirtualMode = true;
            dgvSignals.CellContentClick += dgvSignals_CellContentClick;
            dgvSignals.CellFormatting += dgvSignals_CellFormatting;
            dgvSignals.CellValueNeeded += DgvSignalsOnCellValueNeeded;
            dgvSignals.CellValuePushed += DgvSignalsOnCellValuePushed;
            dgvSignals.ColumnWidthChanged += dgvSignals_ColumnWidthChanged;
            dgvSignals.CurrentCellDirtyStateChanged += dgvSignals_CurrentCellDirtyStateChanged;
            dgvSignals.MouseMove += dgvSignals_MouseMove;
            //
            // cmsSignals
            //
            cmsSignals.Items.AddRange(new ToolStripItem[] { tsmiSetAll, tsmiUnsetAll });
            cmsSignals.Name = "contextMenuStrip1";
            cmsSignals.ShowImageMargin = false;
            resources.ApplyResources(cmsSignals, "cmsSignals");
            cmsSignals.Opening += cmsSignals_Opening;
            //
            // tsmiSetAll
            //
            tsmiSetAll.Name = "tsmiSetAll";
            resources.ApplyResources(tsmiSetAll, "tsmiSetAll");
            tsmiSetAll.Click += tsmiSetAll_Click;
            //
            // tsmiUnsetAll
            //
            tsmiUnsetAll.Name = "tsmiUnsetAll";
            resources.ApplyResources(tsmiUnsetAll, "tsmiUnsetAll");
            tsmiUnsetAll.Click += tsmiUnsetAll_Click;
            //
            // signalsPanel
            //
            resources.ApplyResources(signalsPanel, "signalsPanel");
            signalsPanel.Controls.Add(btnFilterG16);
            signalsPanel.Controls.Add(btnFilterG15);
            signalsPanel.Controls.Add(btnFilterG14);
            signalsPanel.Controls.Add(btnFilterG13);
            signalsPanel.Controls.Add(btnFilterG12);
            signalsPanel.Controls.Add(btnFilterG11);
            signalsPanel.Controls.Add(btnFilterG10);
            signalsPanel.Controls.Add(btnFilterG9);
            signalsPanel.Controls.Add(btnFilterG8);
            signalsPanel.Controls.Add(btnFilterG7);
            signalsPanel.Controls.Add(btnFilterG6);
            signalsPanel.Controls.Add(btnFilterG5);
            signalsPanel.Controls.Add(btnFilterG4);
            signalsPanel.Controls.Add(btnFilterG3);
            signalsPanel.Controls.Add(btnFilterG2);
            signalsPanel.Controls.Add(btnFilterG1);
            signalsPanel.Controls.Add(btnSignalsFilter);
            signalsPanel.Name = "signalsPanel";
            //
            // CP_TransmissionProperties
            //
            CP_TransmissionProperties.CollapsableHeight = 100;
            CP_TransmissionProperties.Collapsed = false;
            CP_TransmissionProperties.Controls.Add(GroupPropView);
            resources.ApplyResources(CP_TransmissionProperties, "CP_TransmissionProperties");
            CP_TransmissionProperties.Name = "CP_TransmissionProperties";
            CP_TransmissionProperties.AfterCollapsed += Properties_AfterCollapsedOrAfterExpended;
            CP_TransmissionProperties.AfterExpended += Properties_AfterCollapsedOrAfterExpended;
            //
            // GroupPropView
            //
            resources.ApplyResources(GroupPropView, "GroupPropView");
            GroupPropView.BackgroundColor = SystemColors.AppWorkspace;
            GroupPropView.Name = "GroupPropView";
            GroupPropView.PropertyValueColumnWidth = 61;
            GroupPropView.ScrollBars = ScrollBars.Both;
            GroupPropView.SelectedObject = null;
            GroupPropView.ValueColumnAutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            GroupPropView.ValueColumnContentAlignment = DataGridViewContentAlignment.MiddleLeft;
            //
            // CP_Param3
            //
            CP_Param3.CollapsableHeight = 80;
            CP_Param3.Collapsed = false;
            CP_Param3.Controls.Add(OtherPropertyView);
            resources.ApplyResources(CP_Param3, "CP_Param3");
            CP_Param3.Name = "CP_Param3";
            //
            // OtherPropertyView
            //
            resources.ApplyResources(OtherPropertyView, "OtherPropertyView");
            OtherPropertyView.BackgroundColor = SystemColors.AppWorkspace;
            OtherPropertyView.Name = "OtherPropertyView";
            OtherPropertyView.PropertyValueColumnWidth = 124;
            OtherPropertyView.ScrollBars = ScrollBars.Both;
            OtherPropertyView.SelectedObject = null;
            OtherPropertyView.ValueColumnAutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            OtherPropertyView.ValueColumnContentAlignment = DataGridViewContentAlignment.MiddleCenter;
            OtherPropertyView.PropertyValueCellValidating += OtherPropertyView_PropertyValueCellValidating;
            //
            // CP_Param2
            //
            CP_Param2.CollapsableHeight = 80;
            CP_Param2.Collapsed = false;
            CP_Param2.Controls.Add(AsduPropertyView);
            resources.ApplyResources(CP_Param2, "CP_Param2");
            CP_Param2.Name = "CP_Param2";
            //
            // AsduPropertyView
            //
            resources.ApplyResources(AsduPropertyView, "AsduPropertyView");
            AsduPropertyView.BackgroundColor = SystemColors.AppWorkspace;
            AsduPropertyView.Name = "AsduPropertyView";
            AsduPropertyView.PropertyValueColumnWidth = 124;
            AsduPropertyView.ScrollBars = ScrollBars.Both;
            AsduPropertyView.SelectedObject = null;
            AsduPropertyView.ValueColumnAutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            AsduPropertyView.ValueColumnContentAlignment = DataGridViewContentAlignment.MiddleCenter;
            AsduPropertyView.PropertyValueCellValidating += AsduPropertyView_PropertyValueCellValidating;
            //
            // CP_Param1
            //
            CP_Param1.CollapsableHeight = 82;
            CP_Param1.Collapsed = false;
            CP_Param1.Controls.Add(TcpPropertyView);
            resources.ApplyResources(CP_Param1, "CP_Param1");
            CP_Param1.Name = "CP_Param1";
            //
            // TcpPropertyView
            //
            resources.ApplyResources(TcpPropertyView, "TcpPropertyView");
            TcpPropertyView.BackgroundColor = SystemColors.AppWorkspace;
            TcpPropertyView.Name = "TcpPropertyView";
            TcpPropertyView.PropertyValueColumnWidth = 124;
            TcpPropertyView.ScrollBars = ScrollBars.Both;
            TcpPropertyView.SelectedObject = null;
            TcpPropertyView.ValueColumnAutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            TcpPropertyView.ValueColumnContentAlignment = DataGridViewContentAlignment.MiddleCenter;
            TcpPropertyView.PropertyValueCellValidating += TcpPropertyView_PropertyValueCellValidating;
            //
            // ControlCommandsGB
            //
            resources.ApplyResources(ControlCommandsGB, "ControlCommandsGB");
            ControlCommandsGB.Controls.Add(dgvCommands);
            ControlCommandsGB.Controls.Add(tsControlCommands);
            ControlCommandsGB.Name = "ControlCommandsGB";
            ControlCommandsGB.TabStop = false;
            //
            // dgvCommands
            //
            dgvCommands.AllowUserToAddRows = false;
            dgvCommands.AllowUserToDeleteRows = false;
            dgvCommands.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvCommands.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgvCommands.BorderStyle = BorderStyle.None;
            commandsHeaderStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            commandsHeaderStyle.BackColor = SystemColors.Control;
            commandsHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            commandsHeaderStyle.ForeColor = SystemColors.WindowText;
            commandsHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            commandsHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            commandsHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgvCommands.ColumnHeadersDefaultCellStyle = commandsHeaderStyle;
            dgvCommands.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvCommands.Columns.AddRange(new DataGridViewColumn[] { clmnCommandName, clmnCommandAddress, clmnCommandCtlModel });
            commandsCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            commandsCellStyle.BackColor = SystemColors.Window;
            commandsCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            commandsCellStyle.ForeColor = SystemColors.ControlText;
            commandsCellStyle.SelectionBackColor = SystemColors.Highlight;
            commandsCellStyle.SelectionForeColor = SystemColors.HighlightText;
            commandsCellStyle.WrapMode = DataGridViewTriState.False;
            dgvCommands.DefaultCellStyle = commandsCellStyle;
            resources.ApplyResources(dgvCommands, "dgvCommands");
            dgvCommands.Name = "dgvCommands";
            commandsRowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            commandsRowHeaderStyle.BackColor = SystemColors.Control;
            commandsRowHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 204);
            commandsRowHeaderStyle.ForeColor = SystemColors.WindowText;
            commandsRowHeaderStyle.SelectionBackColor = SystemColors.Highlight;
            commandsRowHeaderStyle.SelectionForeColor = SystemColors.HighlightText;
            commandsRowHeaderStyle.WrapMode = DataGridViewTriState.True;
            dgvCommands.RowHeadersDefaultCellStyle = commandsRowHeaderStyle;
            dgvCommands.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgvCommands.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgvCommands.VirtualMode = true;
            dgvCommands.CellFormatting += dgvCommands_CellFormatting;
            dgvCommands.DataError += dgvCommands_DataError;
            //
            // clmnCommandName
            //
            clmnCommandName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            commandNameStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            clmnCommandName.DefaultCellStyle = commandNameStyle;
            resources.ApplyResources(clmnCommandName, "clmnCommandName");
            clmnCommandName.Name = "clmnCommandName";
            //
            // clmnCommandAddress
            //
            clmnCommandAddress.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            commandAddressStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            commandAddressStyle.BackColor = Color.LightGray;
            clmnCommandAddress.DefaultCellStyle = commandAddressStyle;
            resources.ApplyResources(clmnCommandAddress, "clmnCommandAddress");
            clmnCommandAddress.Name = "clmnCommandAddress";
            clmnCommandAddress.ReadOnly = true;
            //
            // clmnCommandCtlModel
            //
            clmnCommandCtlModel.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            clmnCommandCtlModel.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(clmnCommandCtlModel, "clmnCommandCtlModel");
            clmnCommandCtlModel.Name = "clmnCommandCtlModel";
            clmnCommandCtlModel.Resizable = DataGridViewTriState.True;
            clmnCommandCtlModel.SortMode = DataGridViewColumnSortMode.Automatic;
            //
            // tsControlCommands
            //
            tsControlCommands.Items.AddRange(new ToolStripItem[] { tsbAddCommand, tsbRemoveCommand });
            resources.ApplyResources(tsControlCommands, "tsControlCommands");
            tsControlCommands.Name = "tsControlCommands";
            //
            // PanelTreeView
            //
            PanelTreeView.Controls.Add(TreeView);
            resources.ApplyResources(PanelTreeView, "PanelTreeView");
            PanelTreeView.Name = "PanelTreeView";
            //
            // TreeView
            //
            TreeView.ContextMenuStrip = cmsTreeView;
            resources.ApplyResources(TreeView, "TreeView");
            TreeView.FullRowSelect = true;
            TreeView.HideSelection = false;
            TreeView.Name = "TreeView";
            TreeView.NodeMouseClick += TreeView_NodeMouseClick;
            //
            // cmsTreeView
            //
            cmsTreeView.Items.AddRange(new ToolStripItem[] { tsmiAdd, tsmiRemove });
            cmsTreeView.Name = "cmsTreeView";
            cmsTreeView.ShowImageMargin = false;
            resources.ApplyResources(cmsTreeView, "cmsTreeView");
            cmsTreeView.Opening += cmsTreeView_Opening;
            //
            // dataGridViewTextBoxColumn1
            //
            dataGridViewTextBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            textColumn1Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewTextBoxColumn1.DefaultCellStyle = textColumn1Style;
            resources.ApplyResources(dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            //
            // dataGridViewTextBoxColumn2
            //
            dataGridViewTextBoxColumn2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            textColumn2Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            textColumn2Style.BackColor = Color.LightGray;
            dataGridViewTextBoxColumn2.DefaultCellStyle = textColumn2Style;
            resources.ApplyResources(dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            dataGridViewTextBoxColumn2.ReadOnly = true;
            //
            // dataGridViewComboBoxColumn1
            //
            dataGridViewComboBoxColumn1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            dataGridViewComboBoxColumn1.Resizable = DataGridViewTriState.True;
            dataGridViewComboBoxColumn1.SortMode = DataGridViewColumnSortMode.Automatic;
            //
            // clmnDesc
            //
            clmnDesc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(clmnDesc, "clmnDesc");
            clmnDesc.Name = "clmnDesc";
            clmnDesc.ReadOnly = true;
            //
            // clmnAddress
            //
            clmnAddress.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            addressStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            clmnAddress.DefaultCellStyle = addressStyle;
            resources.ApplyResources(clmnAddress, "clmnAddress");
            clmnAddress.Name = "clmnAddress";
            clmnAddress.ReadOnly = true;
            clmnAddress.Resizable = DataGridViewTriState.False;
            //
            // clmnGeneral
            //
            clmnGeneral.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGeneral, "clmnGeneral");
            clmnGeneral.Name = "clmnGeneral";
            clmnGeneral.Resizable = DataGridViewTriState.False;
            //
            // clmnSporadic
            //
            clmnSporadic.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnSporadic, "clmnSporadic");
            clmnSporadic.Name = "clmnSporadic";
            clmnSporadic.Resizable = DataGridViewTriState.False;
            //
            // clmnPeriodic
            //
            clmnPeriodic.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnPeriodic, "clmnPeriodic");
            clmnPeriodic.Name = "clmnPeriodic";
            clmnPeriodic.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup1
            //
            clmnGroup1.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup1, "clmnGroup1");
            clmnGroup1.Name = "clmnGroup1";
            clmnGroup1.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup2
            //
            clmnGroup2.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup2, "clmnGroup2");
            clmnGroup2.Name = "clmnGroup2";
            clmnGroup2.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup3
            //
            clmnGroup3.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup3, "clmnGroup3");
            clmnGroup3.Name = "clmnGroup3";
            clmnGroup3.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup4
            //
            clmnGroup4.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup4, "clmnGroup4");
            clmnGroup4.Name = "clmnGroup4";
            clmnGroup4.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup5
            //
            clmnGroup5.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup5, "clmnGroup5");
            clmnGroup5.Name = "clmnGroup5";
            clmnGroup5.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup6
            //
            clmnGroup6.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup6, "clmnGroup6");
            clmnGroup6.Name = "clmnGroup6";
            clmnGroup6.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup7
            //
            clmnGroup7.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup7, "clmnGroup7");
            clmnGroup7.Name = "clmnGroup7";
            clmnGroup7.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup8
            //
            clmnGroup8.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup8, "clmnGroup8");
            clmnGroup8.Name = "clmnGroup8";
            clmnGroup8.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup9
            //
            clmnGroup9.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup9, "clmnGroup9");
            clmnGroup9.Name = "clmnGroup9";
            clmnGroup9.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup10
            //
            clmnGroup10.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup10, "clmnGroup10");
            clmnGroup10.Name = "clmnGroup10";
            clmnGroup10.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup11
            //
            clmnGroup11.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup11, "clmnGroup11");
            clmnGroup11.Name = "clmnGroup11";
            clmnGroup11.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup12
            //
            clmnGroup12.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup12, "clmnGroup12");
            clmnGroup12.Name = "clmnGroup12";
            clmnGroup12.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup13
            //
            clmnGroup13.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup13, "clmnGroup13");
            clmnGroup13.Name = "clmnGroup13";
            clmnGroup13.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup14
            //
            clmnGroup14.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup14, "clmnGroup14");
            clmnGroup14.Name = "clmnGroup14";
            clmnGroup14.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup15
            //
            clmnGroup15.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup15, "clmnGroup15");
            clmnGroup15.Name = "clmnGroup15";
            clmnGroup15.Resizable = DataGridViewTriState.False;
            //
            // clmnGroup16
            //
            clmnGroup16.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            resources.ApplyResources(clmnGroup16, "clmnGroup16");
            clmnGroup16.Name = "clmnGroup16";
            clmnGroup16.Resizable = DataGridViewTriState.False;
            //
            // Iec104ServerView
            //
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(MainPanel);
            Name = "Iec104ServerView";
            ((ISupportInitialize)ActionList).EndInit();
            MainPanel.ResumeLayout(false);
            ParamsPanel.ResumeLayout(false);
            ParamsPanel.PerformLayout();
            CP_SignalsList.ResumeLayout(false);
            ((ISupportInitialize)dgvSignals).EndInit();
            cmsSignals.ResumeLayout(false);
            signalsPanel.ResumeLayout(false);
            CP_TransmissionProperties.ResumeLayout(false);
            CP_TransmissionProperties.PerformLayout();
            CP_Param3.ResumeLayout(false);
            CP_Param3.PerformLayout();
            CP_Param2.ResumeLayout(false);
            CP_Param2.PerformLayout();
            CP_Param1.ResumeLayout(false);
            CP_Param1.PerformLayout();
            ControlCommandsGB.ResumeLayout(false);
            ControlCommandsGB.PerformLayout();
            ((ISupportInitialize)dgvCommands).EndInit();
            tsControlCommands.ResumeLayout(false);
            tsControlCommands.PerformLayout();
            PanelTreeView.ResumeLayout(false);
            cmsTreeView.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Действия

        #region Команды

        /// <summary>
        /// No tree refresh follows because the command nodes come from the Iec104CommandGroup enum,
        /// not from the commands themselves.
        /// </summary>
        private void actAddCommand_Execute(object sender, EventArgs e) => _pageViewModel.AddCommand();

        /// <summary>
        /// Enabled only when at least one row is selected and none of the selected commands is
        /// read-only; selecting two rows where one command has IsReadOnly disables removal.
        /// </summary>
        private void actRemoveCommand_Update(object sender, EventArgs e) =>
            actRemoveCommand.Enabled = SelectedCommands.Any() && !SelectedCommands.Any(c => c.Command.IsReadOnly);

        /// <summary>
        /// The view model receives the underlying Command objects, not their view models, as an
        /// array.
        /// </summary>
        private void actRemoveCommand_Execute(object sender, EventArgs e) =>
            _pageViewModel.RemoveCommand(SelectedCommands.Select(c => c.Command).ToArray());

        /// <summary>
        /// Evaluated lazily, so each Any or Select call re-reads the grid's current SelectedRows.
        /// </summary>
        private IEnumerable<Iec104CommandViewModel> SelectedCommands =>
            dgvCommands.SelectedRows.Cast<DataGridViewRow>().
                Select(row => row.DataBoundItem as Iec104CommandViewModel);

        #endregion

        #region Клиенты

        /// <summary>
        /// Adding a client adds a root node, so the tree is rebuilt right after.
        /// </summary>
        private void actAddClient_Execute(object sender, EventArgs e)
        {
            _pageViewModel.AddClient();
            UpdateTreeView();
        }

        /// <summary>
        /// RemoveClient is called without arguments; the menu item bound to this action is enabled
        /// only when the view model's selected node is a client and more than one client exists
        /// (see cmsTreeView_Opening).
        /// </summary>
        private void actRemoveClient_Execute(object sender, EventArgs e)
        {
            _pageViewModel.RemoveClient();
            UpdateTreeView();
        }

        #endregion

        #region Фильтры

        /// <summary>
        /// The button keeps the normal colour only when TypesIsEqual is true; it turns DarkSeaGreen
        /// otherwise, including when no group is selected, because null falls back to false.
        /// </summary>
        private void actFilterSignals_Update(object sender, EventArgs e)
        {
            btnSignalsFilter.BackColor = _pageViewModel.SelectedGroupViewModel?.TypesIsEqual ?? false
                ? SystemColors.Control : Color.DarkSeaGreen;
        }

        private void actFilterSignals_Execute(object sender, EventArgs e)
        {
            // The dialog starts from the group's full list of signal types with its current
            // selection checked.
            using (var dialog = new Iec104ServerSignalTypesDialog(_pageViewModel.SelectedGroupViewModel.AllSignalTypes,
                _pageViewModel.SelectedGroupViewModel.SelectedSignalTypes))
            {
                // Cancelling keeps the current type selection and skips the refresh.
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                _pageViewModel.SelectedGroupViewModel.SelectedSignalTypes = dialog.SelectedTypes;
            }
            // A new type filter can change how many signals the group lists, so the virtual row
            // count is recomputed and the header buttons are re-placed.
            UpdateDgvSignalView();
            SetUpDgvPanel();
        }

        /// <summary>
        /// Does nothing while no group is selected, leaving the buttons in their previous state.
        /// </summary>
        private void actFilterGroups_Update(object sender, EventArgs e)
        {
            if (_pageViewModel.SelectedGroupViewModel == null)
                return;
            // Starts at 1 to skip btnSignalsFilter; _buttons[i] shows group state i - 1, so
            // _buttons[3] (btnFilterG3) reflects GetGroupState(2).
            for (int i = 1; i < _buttons.Length; i++)
            {
                // All sixteen group buttons are disabled when the selected group has no signals.
                _buttons[i].Enabled = _pageViewModel.SelectedGroupViewModel.Group.Signals.Any();
                _buttons[i].BackColor = _pageViewModel.SelectedGroupViewModel.GetGroupState(i - 1)
                    ? Color.DarkSeaGreen
                    : SystemColors.Control;
            }
        }

        #endregion

        #endregion

        #region Методы

        #region Обновление отображения

        /// <summary>
        /// Rebuilds the tree from the view model, but only when the freshly built tree differs from
        /// the shown one, and tries to keep the same selection by its position.
        /// </summary>
        private void UpdateTreeView()
        {
            // The path of the selection is taken before the rebuild, because the nodes are about
            // to be replaced by clones and the old node objects leave the tree.
            int[] pathIndexes = TreeView.SelectedNode.GetPathIndexes();

            //Проверка дерева на совпадение с текущим
            TreeView tree = LoadTreeView();
            // Skipping an identical tree avoids clearing and re-adding nodes, which would reset
            // the tree and rebind every panel through UpdateSelectedNode.
            if (!TreeView.IsTreeEqual(tree))
            {
                TreeView.BeginUpdate();
                try
                {
                    // The nodes are cloned because a TreeNode can belong to only one TreeView, and
                    // the temporary tree still holds the originals.
                    TreeView.Nodes.Clear();
                    foreach (TreeNode node in tree.Nodes)
                        TreeView.Nodes.Add((TreeNode) node.Clone());
                    TreeView.ExpandAll();
                    // The selection is restored by child positions, for example the path of client
                    // 2, group 1 reselects whichever node now sits at that place.
                    TreeView.RestoreSelectedNodeByPathIndexes(pathIndexes);
                    // Pushes the restored node to the view model and rebinds the panels to it.
                    UpdateSelectedNode(TreeView.SelectedNode);
                }
                finally
                {
                    // In a finally block so the tree resumes painting even if the rebuild throws.
                    TreeView.EndUpdate();
                }
            }

            // Runs even when the tree was unchanged: with no selected node, every panel is hidden.
            if (TreeView.SelectedNode == null)
                SetControlsProperty(null);
        }

        /// <summary>
        /// Builds a detached tree whose node Tags decide the panels: an Iec104CommandGroup value, a
        /// CzgIec104Client or a CzgIec104ClientGroup; the commands root itself has no Tag.
        /// </summary>
        private TreeView LoadTreeView()
        {
            TreeView tree = new TreeView();

            // The commands root is always added first, so client roots start at index 1, which the
            // path-based selection restore depends on.
            TreeNode command = new TreeNode { Text = Resources.Iec104S_ManageCommands };
            tree.Nodes.Add(command);

            // One child per enum value, in the order Enum.GetValues returns them; the display name
            // is looked up by the value's integer.
            foreach (Iec104CommandGroup group in Enum.GetValues(typeof(Iec104CommandGroup)))
            {
                TreeNode cmdGroup = new TreeNode
                {
                    Text = CzgIec104CommandList.GetGroupName((int)group),
                    Tag = group
                };
                command.Nodes.Add(cmdGroup);
            }

            // One root per client in the view model's order, each with a child per group of that
            // client.
            foreach (CzgIec104Client client in _pageViewModel.Clients)
            {
                TreeNode list = new TreeNode { Text = client.Name, Tag = client };
                tree.Nodes.Add(list);

                foreach (CzgIec104ClientGroup grp in client.Groups)
                {
                    TreeNode group = new TreeNode
                    {
                        Text = CzgIec104ClientGroupList.GetGroupName(grp.GroupType),
                        Tag = grp
                    };
                    list.Nodes.Add(group);
                }
            }

            return tree;
        }

        /// <summary>
        /// Runs from OnUpdatingView after a possible rebuild; for command groups it assigns the
        /// node currently in the tree to the view model's SelectedNode, and it does nothing for
        /// other node types.
        /// </summary>
        private void UpdateCommands()
        {
            if (TreeView.SelectedNode?.Tag is Iec104CommandGroup)
                _pageViewModel.SelectedNode = TreeView.SelectedNode;
        }

        private void UpdateClientProperties()
        {
            // Applies only while a client node is selected.
            if (!(TreeView.SelectedNode?.Tag is CzgIec104Client))
                return;
            // Виджеты пересоздаются, поэтому надо обновить их значения полностью.
            TcpPropertyView.Refresh();
            AsduPropertyView.Refresh();
            OtherPropertyView.Refresh();
        }

        private void UpdateGroupProperty()
        {
            // Applies only while a client group node is selected.
            if (!(TreeView.SelectedNode?.Tag is CzgIec104ClientGroup))
                return;
            // The node is re-assigned before GroupPropView refreshes and the signals grid reads
            // SelectedGroupViewModel.
            _pageViewModel.SelectedNode = TreeView.SelectedNode;
            // Виджеты пересоздаются, поэтому надо обновить их значения полностью.
            GroupPropView.Refresh();
            // Re-reads the signal count and the description column width for the selected group.
            UpdateDgvSignalView();
        }
        #endregion

        #region Настройка панели параметров
        /// <summary>
        /// Скрывает все параметры.
        /// </summary>
        private void HideAllProperty()
        {
            // A single chained assignment hides all six panels; it is used after initialization
            // and for any Tag that matches no case below.
            ControlCommandsGB.Visible = CP_Param1.Visible = CP_Param2.Visible =
            CP_Param3.Visible = CP_SignalsList.Visible =
            CP_TransmissionProperties.Visible = false;
        }

        /// <summary>
        /// Настраивает панель свойств в соответствии с выбранным узлом.
        /// </summary>
        /// <param name="tag">Тег выбранного узла.</param>
        private void SetControlsProperty(object tag)
        {
            // The Tag type picks the panels: a command group shows only the commands box, a client
            // shows the three parameter panels, and a client group shows the transmission and
            // signals panels.
            switch (tag)
            {
                case Iec104CommandGroup group:
                    // Команды
                    ControlCommandsGB.Visible = true;
                    CP_Param1.Visible = CP_Param2.Visible = CP_Param3.Visible = false;
                    CP_SignalsList.Visible = CP_TransmissionProperties.Visible = false;
                    break;
                case CzgIec104Client _:
                    // Настройки клиента
                    CP_Param1.Visible = true;
                    CP_Param2.Visible = true;
                    CP_Param3.Visible = true;
                    ControlCommandsGB.Visible = CP_SignalsList.Visible = false;
                    CP_TransmissionProperties.Visible = false;
                    // Начальная высота CollapsablePanel - она сбивается если двигаешь или закрываешь группу
                    CP_Param1.CollapsableHeight = CP_Param1.PreferredSize.Height;
                    CP_Param2.CollapsableHeight = CP_Param2.PreferredSize.Height;
                    CP_Param3.CollapsableHeight = CP_Param3.PreferredSize.Height;
                    break;
                case CzgIec104ClientGroup group:
                    ControlCommandsGB.Visible = CP_Param1.Visible = CP_Param2.Visible =
                    CP_Param3.Visible = false;
                    CP_TransmissionProperties.Visible = CP_SignalsList.Visible = true;
                    // Начальная высота CollapsablePanel - она сбивается если двигаешь или закрываешь группу
                    CP_TransmissionProperties.CollapsableHeight = CP_TransmissionProperties.PreferredSize.Height;
                    // The signals panel gets the rest of the view's height: a 600-pixel view with
                    // a 180-pixel transmission panel gives it 420.
                    CP_SignalsList.CollapsableHeight = Height - CP_TransmissionProperties.Height;
                    // The panel sizes have just changed, so the filter buttons are re-placed over
                    // the columns.
                    SetUpDgvPanel();
                    break;
                default:
                    // Всё скрыть
                    HideAllProperty();
                    break;
            }
        }

        /// <summary>
        /// Places btnSignalsFilter centred over the row header and each group button centred over
        /// its Group column.
        /// </summary>
        private void SetUpDgvPanel()
        {
            // The handlers that call this are wired in InitializeComponent, before the constructor
            // assigns _buttons, so an unassigned or empty array ends the call.
            if (_buttons == null || _buttons.IsEmpty())
                return;
            // With a 40-pixel row header and a 20-pixel button, x is (40 - 20) / 2 = 10.
            _buttons[0].Location = new Point((dgvSignals.RowHeadersWidth - _buttons[0].Width) / 2, 0);
            // 5 is the index of clmnGroup1, after Desc, Address, General, Sporadic and Periodic.
            int i = 5;
            foreach (Button button in _buttons.Skip(1))
            {
                // Row header width plus the widths of the first i columns gives the left edge of
                // column i. With a 40-pixel header and column widths 200, 60, 50, 50 and 50,
                // column 5 starts at 450; a 30-pixel column and a 20-pixel button put the button
                // at 455.
                int sum = dgvSignals.Columns.Cast<DataGridViewColumn>().Take(i).Sum(column => column.Width) +
                          dgvSignals.RowHeadersWidth;
                button.Location = new Point(sum + (dgvSignals.Columns[i++].Width - button.Width) / 2, 0);
            }
        }
        #endregion

        #region Работа с сигналами

        /// <summary>
        /// Sets or clears one property on every signal of the selected group, for the column whose
        /// header was under the mouse. For example, the Group3 header (index 7) maps to Group3; -1
        /// maps to nothing, so only the grid refresh runs.
        /// </summary>
        private void SetAllParams(bool flag)
        {
            if (_propertiesNames.TryGetValue(_selectedColumn, out string property))
                _pageViewModel.SelectedGroupViewModel.SetAllSignals(property, flag);
            // Ends any cell edit in progress so the repaint takes every cell's value from
            // CellValueNeeded.
            dgvSignals.EndEdit();
            dgvSignals.Refresh();
        }

        /// <summary>
        /// In virtual mode, RowCount alone decides how many rows exist, and cell values are fetched
        /// only when a row is painted.
        /// </summary>
        private void UpdateDgvSignalView()
        {
            dgvSignals.RowCount = _pageViewModel.SelectedGroupViewModel.Signals.Count;
            // Setting a different width raises ColumnWidthChanged, which stores the width back in
            // the view model and re-places the filter buttons.
            clmnDesc.Width = _pageViewModel.SelectedGroupViewModel.DescriptionColumnWidth;
            dgvSignals.Refresh();
        }
        #endregion

        /// <summary>
        /// Makes the node current in both the tree and the view model, binds the matching property
        /// views, and then shows the matching panels; a null node hides everything.
        /// </summary>
        private void UpdateSelectedNode(TreeNode node)
        {
            // The view model's SelectedNode is assigned before its selected client or group view
            // model is read in the switch below.
            TreeView.SelectedNode =  _pageViewModel.SelectedNode = node;
            switch (node?.Tag)
            {
                case CzgIec104Client _:
                    // All three client property views share one object, SelectedClientViewModel,
                    // and each shows a different subset of its properties.
                    TcpPropertyView.SelectedObject = AsduPropertyView.SelectedObject =
                        OtherPropertyView.SelectedObject = _pageViewModel.SelectedClientViewModel;
                    break;
                case CzgIec104ClientGroup grp:
                    // Groups of type ChangeMoment get an extra suffix on the signals panel title.
                    CP_SignalsList.Title = grp.GroupType == Iec104SignalGroup.ChangeMoment ? 
                        $"{Resources.IEC104S_SignalsForTransmission} - {Resources.IEC104S_SignalsForTransmission_CM}" 
                        : Resources.IEC104S_SignalsForTransmission;
                    // Every combo item in the transmission panel lists the options from the
                    // selected group's TypesDs.
                    GroupPropView.Items.OfType<PropertiesViewComboBoxItem>()
                        .Each(p => p.DataSource = _pageViewModel.SelectedGroupViewModel.TypesDs);
                    GroupPropView.SelectedObject = _pageViewModel.SelectedGroupViewModel;
                    UpdateDgvSignalView();
                    break;
            }
            // Panel visibility is set last, after the property views have their new objects.
            SetControlsProperty(node?.Tag);
        }
        #endregion

        #region Переопределения

        /// <summary>
        /// The view models are refreshed first, so the tree is built from current clients. The
        /// three selection-dependent refreshes then update only the panel that matches the selected
        /// node, and the final call fixes which panels are visible.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            _pageViewModel.UpdateViewModels();
            UpdateTreeView();
            UpdateCommands();
            UpdateClientProperties();
            UpdateGroupProperty();
            SetControlsProperty(TreeView.SelectedNode?.Tag);
        }

        /// <summary>
        /// Disposes the designer container, and with it ActionList and the context menus, before
        /// the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Обработчики событий

        #region Команды

        /// <summary>
        /// Only errors in the Name column show the exception message and cancel the edit, putting
        /// back the previous value; because a handler is attached, errors from other columns
        /// produce no message.
        /// </summary>
        private void dgvCommands_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.ColumnIndex == clmnCommandName.Index)
            {
                Common.Common.ShowError(e.Exception.Message);
                dgvCommands.CancelEdit();
            }
        }

        private void dgvCommands_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells have a row index of -1.
            if (e.RowIndex < 0)
                return;
            DataGridViewRow row = dgvCommands.Rows[e.RowIndex];
            // While a command group is selected, a read-only command locks its whole row and greys
            // it out.
            if (_pageViewModel.SelectedNode?.Tag is Iec104CommandGroup &&
                row.DataBoundItem is Iec104CommandViewModel command && command.Command.IsReadOnly)
            {
                row.ReadOnly = true;
                row.DefaultCellStyle.BackColor = Features.NotEnabledBackColor;
            }
            else if (e.ColumnIndex == clmnCommandName.Index && e.RowIndex >= 0 &&
                     e.RowIndex < _pageViewModel.CommandViewModels.Count)
                e.CellStyle.BackColor =
                    _pageViewModel.CommandViewModels[e.RowIndex]?.Command.Name_Param.IsChanged ?? false ?
                        Features.ChangedCellBackColor : Features.ReadWriteCellBackColor;
        }
        #endregion

        #region Сигналы
        /// <summary>
        /// Заполняет dgv данными.
        /// </summary>
        private void DgvSignalsOnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            // Only the check-box columns, General (index 2) through Group16 (index 20), are stored
            // back, and only for rows within the signal list. SetParamValue receives just the
            // property name, not the pushed value.
            if (!(e.RowIndex >= 0 && e.RowIndex < _pageViewModel.SelectedGroupViewModel.Signals.Count &&
                  e.ColumnIndex >= clmnGeneral.Index && e.ColumnIndex <= clmnGroup16.Index) ||
                !_propertiesNames.TryGetValue(e.ColumnIndex, out string property))
                    return;
            _pageViewModel.SelectedGroupViewModel.Signals[e.RowIndex].SetParamValue(property);
            // The whole grid is repainted because the change can alter the colours of cells
            // through CellFormatting.
            dgvSignals.Refresh();
        }

        /// <summary>
        /// Расставляет данные по ячейкам dgv.
        /// </summary>
        private void DgvSignalsOnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Serves every mapped column, Description and Address included; for rows outside the
            // list, the value is left empty.
            if (!(e.RowIndex >= 0 && e.RowIndex < _pageViewModel.SelectedGroupViewModel.Signals.Count) ||
                !_propertiesNames.TryGetValue(e.ColumnIndex, out string property))
                    return;
            Iec104ClientSignalViewModel signal = _pageViewModel.SelectedGroupViewModel.Signals[e.RowIndex];
            e.Value = signal.GetParamValue(property);
        }

        private void dgvSignals_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The Description and Address columns always get the read-only colours.
            if (e.ColumnIndex.In(new[] { clmnDesc.Index, clmnAddress.Index }))
            {
                e.CellStyle.BackColor = Features.ReadOnlyCellBackColor;
                e.CellStyle.ForeColor = Features.ReadOnlyCellForeColor;
            }
            // Returns for header cells, columns outside Desc to Group16, and rows past the signal
            // list.
            if (!(e.ColumnIndex >= clmnDesc.Index && e.ColumnIndex <= clmnGroup16.Index && e.RowIndex >= 0) ||
                !(e.RowIndex < _pageViewModel.SelectedGroupViewModel.Signals.Count))
                return;
            // The column index is passed along, so SignalInGroupIsChange decides per column
            // whether this cell shows the changed colour; the colour goes on the cell's own Style.
            dgvSignals[e.ColumnIndex, e.RowIndex].Style.BackColor =
                Iec104ClientSignalViewModel.SignalInGroupIsChange(_pageViewModel.
                    SelectedGroupViewModel.Signals[e.RowIndex].Signal, e.ColumnIndex) ?
                Features.ChangedCellBackColor : Features.ReadWriteCellBackColor;
        }

        private void dgvSignals_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits a check-box change at once, so CellValuePushed runs on each click rather
            // than only when the current cell moves.
            if (dgvSignals.IsCurrentCellDirty && dgvSignals.CurrentCell is DataGridViewCheckBoxCell)
                dgvSignals.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void dgvSignals_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Returns for rows outside the list and columns before General or after Group16.
            if (!(e.RowIndex >= 0 && e.RowIndex < _pageViewModel.SelectedGroupViewModel.Signals.Count &&
                  e.ColumnIndex >= clmnGeneral.Index) || e.ColumnIndex > clmnGroup16.Index)
                return;
            // Commits the check-box edit again on a content click within the checked range.
            if (dgvSignals.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
                dgvSignals.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }
        #endregion

        #region Widget-ы

        private void cmsTreeView_Opening(object sender, CancelEventArgs e)
        {
            // Adding is allowed while the client count is below
            // CzgIec104ClientList.MaxClientsCount.
            tsmiAdd.Enabled = _pageViewModel.Clients.Count < CzgIec104ClientList.MaxClientsCount;
            // Removing needs a selected client node and more than one client, so the last client
            // can never be removed from this menu.
            tsmiRemove.Enabled = _pageViewModel.Clients.Count > 1 &&
                                 _pageViewModel.SelectedNode?.Tag is CzgIec104Client;
        }

        private void TreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only NodeMouseClick is wired on TreeView in InitializeComponent; clicking the node
            // that is already selected is ignored, which avoids rebinding the panels.
            if (TreeView.SelectedNode != e.Node)
                UpdateSelectedNode(e.Node);
        }

        private void TcpPropertyView_PropertyValueCellValidating(object sender, PropertiesViewCellValidatingEventArgs e)
        {
            // Validation applies only while a client node is selected; otherwise every value is
            // accepted.
            if (!(TreeView.SelectedNode?.Tag is CzgIec104Client client))
                return;
            // The value stays 0 for the non-numeric items, Name and Address.
            int digit = 0;
            // Items 1, 2 and 4 (LocalPort, TimeOut, Port) must parse as integers before any range
            // check.
            if (e.PropertyItem.Index.In(new[] { 1, 2, 4 }) && !int.TryParse(e.FormattedValue.ToString(), out digit))
            {
                Common.Common.ShowError(Resources.Iec104S_Error_Format);
                e.Cancel = true;
                return;
            }
            string error = string.Empty;
            switch (e.PropertyItem.Index)
            {
                case 0:
                    Iec104ClientViewModel.ValidateName(client, e.FormattedValue.ToString(), out error);
                    break;
                case 1:
                    // The local port must not be used by any other configured client: if another
                    // client already listens on 2404, entering 2404 here fails with the busy-port
                    // message.
                    if (CZGConfig.Iec104ClientList.FirstOrDefault(s => s != client && s.LocalPort == digit) != null)
                    {
                        error = string.Format(Resources.Iec104S_BusyPort, digit);
                        break;
                    }
                    // CheckingOutOfRange reports a failure through its error output; the local
                    // port is limited to 1 to 65535.
                    Iec104ClientViewModel.CheckingOutOfRange(client, digit, out error, 1, 65535);
                    break;
                case 2:
                    // The timeout is limited to 1 to 120.
                    Iec104ClientViewModel.CheckingOutOfRange(client, digit, out error, 1, 120);
                    break;
                case 3:
                    // IPAddress.TryParse accepts both IPv4 and IPv6 text.
                    if (!IPAddress.TryParse(e.FormattedValue.ToString(), out IPAddress _))
                        error = Resources.Iec104S_IpFormatError;
                    break;
                case 4:
                    // The client port may be 0 to 65535.
                    Iec104ClientViewModel.CheckingOutOfRange(client, digit, out error, 0, 65535);
                    break;
            }
            // An empty error accepts the value; otherwise the message is shown and the edit is
            // cancelled, which keeps the cell in edit mode.
            if (string.IsNullOrEmpty(error))
                return;
            Common.Common.ShowError(error);
            e.Cancel = true;
        }

        private void AsduPropertyView_PropertyValueCellValidating(object sender, PropertiesViewCellValidatingEventArgs e)
        {
            if (!(TreeView.SelectedNode?.Tag is CzgIec104Client client))
                return;
            // Every ASDU item is numeric, so a non-integer is rejected before the switch.
            if (!int.TryParse(e.FormattedValue.ToString(), out int digit))
            {
                Common.Common.ShowError(Resources.Iec104S_Error_Format);
                e.Cancel = true;
                return;
            }
            string error = string.Empty;
            switch (e.PropertyItem.Index)
            {
                case 0:
                case 1:
                    // The ASDU address size and the field size are limited to 1 to 2.
                    Iec104ClientViewModel.CheckingOutOfRange(client, digit, out error, 1, 2);
                    break;
                case 2:
                    // The object information address size is limited to 1 to 3.
                    Iec104ClientViewModel.CheckingOutOfRange(client, digit, out error, 1, 3);
                    break;
            }
            if (string.IsNullOrEmpty(error))
                return;
            Common.Common.ShowError(error);
            e.Cancel = true;
        }

        private void OtherPropertyView_PropertyValueCellValidating(object sender, PropertiesViewCellValidatingEventArgs e)
        {
            // Items 7 and 8 are the check boxes and are never validated; without a selected client
            // nothing is checked.
            if (e.PropertyItem.Index.In(new[] { 7, 8 }) || !(TreeView.SelectedNode?.Tag is CzgIec104Client client))
                return;
            int digit = 0;
            // Items 0 to 6 must parse as integers.
            if (e.PropertyItem.Index.InRange(0, 6) && !int.TryParse(e.FormattedValue.ToString(), out digit))
            {
                Common.Common.ShowError(Resources.Iec104S_Error_Format);
                e.Cancel = true;
                return;
            }
            string error = string.Empty;
            switch (e.PropertyItem.Index)
            {
                case 0:
                case 1:
                    // The maximum APDU count and the acknowledgement count are limited to 1 to
                    // 32767.
                    Iec104ClientViewModel.CheckingOutOfRange(client, digit, out error, 1, 32767);
                    break;
                case 5:
                    // The sending interval may be 0 to 32767.
                    Iec104ClientViewModel.CheckingOutOfRange(client, digit, out error, 0, 32767);
                    break;
                case 2:
                    // Time1 must be greater than the client's current Time2: with Time2 = 10,
                    // entering 10 fails, while 30 goes on to the 1 to 255 range check in case 4.
                    if (digit <= client.Time2)
                        error = Resources.Iec104S_t1t2ValueError;
                    else
                        goto case 4;
                    break;
                case 3:
                    // Time2 must be below the current Time1: with Time1 = 15, entering 15 fails,
                    // while 12 goes on to the range check.
                    if (digit < client.Time1)
                        goto case 4;
                    error = Resources.Iec104S_t2t1ValueError;
                    break;
                case 4:
                    // Shared range for Time1, Time2 and Time3: 1 to 255.
                    Iec104ClientViewModel.CheckingOutOfRange(client, digit, out error, 1, 255);
                    break;
                case 6:
                    // The general ASDU address is limited to 1 to 65535.
                    Iec104ClientViewModel.CheckingOutOfRange(client, digit, out error, 1, 65535);
                    break;
            }
            if (string.IsNullOrEmpty(error))
                return;
            Common.Common.ShowError(error);
            e.Cancel = true;
        }

        private void btnFilters_Click(object sender, EventArgs e)
        {
            if (!(sender is Button button))
                return;
            // 0й пропускается, т.к. он не является флагом.
            int index = Array.IndexOf(_buttons.Skip(1).ToArray(), button);
            if (index == -1)
                return;
            _pageViewModel.SelectedGroupViewModel.SetGroupState(index);
            // The group filter can change which signals are listed, so the rows and button
            // positions are recomputed.
            UpdateDgvSignalView();
            SetUpDgvPanel();
        }

        private void cmsSignals_Opening(object sender, CancelEventArgs e)
        {
            // Set and unset all are offered only when rows exist and the right-click was on the
            // header of a column after Address, that is, on General or a later check-box column.
            tsmiSetAll.Enabled = tsmiUnsetAll.Enabled =
                dgvSignals.Rows.Count > 0 && _selectedColumn > clmnAddress.Index;
        }

        private void tsmiSetAll_Click(object sender, EventArgs e) => SetAllParams(true);

        private void tsmiUnsetAll_Click(object sender, EventArgs e) => SetAllParams(false);

        /// <summary>
        /// After either panel collapses or expands, the signals panel takes the height left below
        /// the transmission panel, and the buttons follow the new layout.
        /// </summary>
        private void Properties_AfterCollapsedOrAfterExpended(object sender, EventArgs e)
        {
            CP_SignalsList.CollapsableHeight = Height - CP_TransmissionProperties.Height;
            SetUpDgvPanel();
        }

        private void dgvSignals_MouseMove(object sender, MouseEventArgs e)
        {
            // Reset on every move, so only a pointer that is over a column header leaves a column
            // index for the context menu.
            _selectedColumn = -1;
            DataGridView.HitTestInfo hit = dgvSignals.HitTest(e.X, e.Y);
            if (hit.Type == DataGridViewHitTestType.ColumnHeader)
                _selectedColumn = hit.ColumnIndex;
        }

        /// <summary>
        /// Runs for any column's width change: it stores the current Description width so
        /// UpdateDgvSignalView can restore it, then re-places the buttons over the shifted columns.
        /// </summary>
        private void dgvSignals_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            _pageViewModel.SetDescriptionColumnWidth(clmnDesc.Width);
            SetUpDgvPanel();
        }
        #endregion

        #endregion
    }
    #endregion
}
