/*
 * Declares, as one part of the partial ChainsView2 class, the state of a Windows Forms document
 * view that derives from CzgDocumentView2 and implements IChainsView2 and IView. It holds one
 * compile-time constant, a readonly view-model reference, four readonly property items, several
 * plain flags, a binding source and two view update action slots. The remaining fields are typed
 * as list, grid, combo box, tool strip, menu, panel and action controls.
 */
using System;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib;
using Melrevio.UUtils;
using Action = Crad.Windows.Forms.Actions.Action;

namespace Melrevio.CZGForms.Views {
    public partial class ChainsView2 : CzgDocumentView2, IChainsView2, IView {
        /// <summary>
        /// Compile-time constant 1. A const is substituted at each place it is used, so changing
        /// this value changes every index taken from it at once.
        /// </summary>
        private const int CollumnIndexAnalogInput = 1;

        /// <summary>
        /// Readonly, so only an initializer or a constructor can set it, and the view keeps one
        /// view-model instance for its whole lifetime. The object it points to can still change its
        /// own state.
        /// </summary>
        private readonly ChainsViewModel2 _chainsViewModel;

        /// <summary>
        /// Starts false, as any bool field does, until code sets it.
        /// </summary>
        private bool _updatingChainPhaseItemList;

        /// <summary>
        /// These four property items are readonly references, each fixed after construction, though
        /// the items themselves stay mutable.
        /// </summary>
        private readonly PropertiesViewItem _chainNominalViewItem;
        private readonly PropertiesViewItem _chainDeadbandViewItem;
        private readonly PropertiesViewItem _chainDeadbandValueViewItem;
        private readonly PropertiesViewItem _chainVisibleViewItem;
        /// <summary>
        /// Both mode flags start false. Unlike the readonly fields above them, they can be changed
        /// at any time after construction.
        /// </summary>
        private bool limitedMode;
        private bool isAddEnabledMode;

        #region Binding Sources

        /// <summary>
        /// Not readonly, so the binding source can be replaced later. It is null until something
        /// assigns it.
        /// </summary>
        private BindingSource _samples;

        #endregion

        #region Control States

        /// <summary>
        /// Starts false until set.
        /// </summary>
        private bool m_lstVwChainsSizeChanged;

        #endregion

        #region View Update Actions

        /// <summary>
        /// Both slots are typed by the IViewUpdateAction interface nested in CzgDocumentViewBase,
        /// so they can hold any object that implements it. They start null.
        /// </summary>
        private CzgDocumentViewBase.IViewUpdateAction _viewUpdateAction_UpdateCurrentChainPhaseParameters;
        private CzgDocumentViewBase.IViewUpdateAction _viewUpdateAction_UpdateChainPhaseItemsTitles;

        #endregion

        /// <summary>
        /// Starts at 0 like any int field, so before its first assignment it cannot be told apart
        /// from a stored index of 0.
        /// </summary>
        private int oldLstVwChainsSelectedItemsIndex;
        private SplitContainer splitContainer1;
        private ListView lstVwChains;
        private ToolStrip toolStrip1;
        private ColumnHeader columnHeader1;
        private Panel pnlChainParameters;
        private GroupBox grpBxGeneralParameters;
        private GroupBox grpBxRealChainSignal;
        private Label label2;
        private Label label1;
        private ComboBox cmbBxSensorOutputs;
        private ComboBox cmbBxSensors;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private GroupBox grpBxCalcChainFunction;
        private Label label3;
        private Label label4;
        private DataGridView dtGrdVwChainFunctionParameters;
        private ToolStripButton tlStrpBtnRemoveChain;
        private ActionList actionList1;
        /// <summary>
        /// Action here resolves to Crad.Windows.Forms.Actions.Action through the using alias, not
        /// to the System.Action delegate that the System import would otherwise make ambiguous.
        /// </summary>
        private Action actAddRealChian;
        private Action actRemoveChainPhases;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem createCalculatedChainToolStripMenuItem;
        private ToolStripMenuItem tlStrpMnuItmCreateLinearChain;
        private ToolStripMenuItem tlStrpMnuItmAddPhases;
        private ToolStripMenuItem tlStrpMnuItmToNominal;
        private Action actCreateLinearChainGroup11;
        private Action actCreateToNominalChain;
        private RichTextBox txtBxChainFunction;
        private ToolStripMenuItem toolStripMenuItem1;
        private Action actMoveChainsUp;
        private Action actMoveChainsDown;
        private ToolStripButton tsBtnUp;
        private ToolStripButton tsBtnDown;
        private Action actEditFrequencyGroups;
        private ToolStripButton tsFreqGroup;
        private BindingSource bindingSrcSensorOutputs;
        private GroupBox grpBxRealChainAnalogInputs;
        private DataGridView dtGrdVwAnalogInputs;
        private GroupBox grpBxCreatingVector;
        private TableLayoutPanel tableLayoutPanel1;
        private CheckBox chkBxCreatingVector;
        private Label lblHarmonicForCreatingVector;
        private ComboBox cmbBxHarmonicForCreatingVector;
        private Label lblSampleForCreatingVector;
        private ComboBox cmbBxSampleForCreatingVector;
        private PropertiesView propViewChainGeneralParameters;
        private ToolStripMenuItem calculateChainsToolStripMenuItem;
        private ToolStripMenuItem cntxMnuItmCreateVirtualChain;
        private GroupBox grpBxVirtualChainSourceChain;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label5;
        private TextBox txtBxVirtualSrcChain;
        private Action actMultiplyChainByNumber;
        private ToolStripMenuItem toolStripMenuItem2;
        private Action actEnableChainFromIMOS;
        private ToolStripMenuItem toolStripMenuItem3;
        private Label label7;
        private ComboBox comboBoxSensorOutputDiapason;
        private Label chainFunctionDescriptionLabel;
        private DataGridViewTextBoxColumn Column9;
        /// <summary>
        /// A combo box column, unlike the text box columns declared with it, so its cells offer a
        /// choice from a list rather than free text.
        /// </summary>
        private DataGridViewComboBoxColumn Column10;
        private ToolStripButton tsBtnAnalogSignalGroups;
        private Action actCreateLinearChainGroup1;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripButton tsbCreateTelemetryChain;
        private GroupBox gbTelemetrySignal;
        private ComboBox cbVirtualAnalogInput;
        private ComboBox cbVirtualAnalog;
        private Label label8;
        private Label label6;
        private Action actCreateUCF;
        private ToolStripMenuItem toolStripMenuItemUCF;
        private Label labelSV;
        private ComboBox cbASDU;
        private GroupBox gbASU;
        private CheckBox checkBoxUseRange;
        private PropertiesView propViewRangeLimits;
        private Button btnEditLimitsRange;
        /// <summary>
        /// Public, unlike every other field here, so code outside the class can reach this
        /// properties view directly.
        /// </summary>
        public PropertiesView propViewAsuParams;
        private GroupBox gbOscill;
        private PropertiesView propViewOscill;
        private ToolStripMenuItem toolStripMenuItemCreateVirtualChain;
        private Action actionCreateVirtualCalcChain;
        private CheckBox chkBxReverseCurrent;
        private ToolStripSplitButton tsbAddChain;
        private ToolStripMenuItem miCreateRealSignal;
        private ToolStripMenuItem miCreateCalcSignal;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuItem11;
        private ToolStripMenuItem miCreateVirtualSignal;
        private ToolStripMenuItem miAddSignals;
        private ToolStripMenuItem miSubtractSignals;
        private Action actAddSignals;
        private Action actSubtractSignals;
        private Action actCreateVirtualSignal;
        private Action actCreateCalcSignal;
        private Panel panel2;
        private Panel panel1;
        private Panel panel9;
        private Panel panel8;
        private Panel panel7;
        private Panel panel15;
        private Panel panel13;
        private Panel panel14;
        private Panel panel12;
        private Panel panel11;
        private Panel panel10;
        private Panel panel16;
        private Panel panel3;
        private Panel panel4;
        private Panel panel5;
        private Panel panel6;
        private ToolStripButton vectorGroupCorrectorButton;
        /// <summary>
        /// A control type from the Melrevio.CZGForms.Controls namespace imported above, rather than
        /// a standard Windows Forms control like the fields around it.
        /// </summary>
        private VectorGroupCorrectorControl vectorGroupCorrectorControl;
        private Action actAddEnableChainsFromImos;
        private ToolStripMenuItem toolStripMenuItem12;
        private ToolStripMenuItem tlStrpMnuItmAddEnableChainsImosSignal;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
    }
}
