/*
 * Holds the state and control fields of a settings form derived from CzgDocumentViewBase, plus two
 * read-only views onto its configuration. CzgConfig re-casts the inherited CZGConfig to CzgConfig2
 * on every read. GeneralParams starts from that cast, steps through UpaskInterfaceSettings and
 * LineInterfaces, and gathers each entry's GeneralParams into a fresh list. Most controls come in
 * pairs: a field with a stem such as cbSpeed sits beside one ending in Two, InterfTwo or
 * SecondInterface, so a setting declared for one side is declared again for the other. Protected
 * fields are reachable from subclasses, and public ones from any code holding the form.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGForms.Controls;
using Melrevio.UUtils;

namespace Melrevio.CZGForms
{
    public partial class LineInterfaceSettingsForm : CzgDocumentViewBase
    {      
        /// <summary>
        /// No initializer is given, so this stays null until some code assigns it, and any member
        /// that reads it before then sees null.
        /// </summary>
        private LineInterfaceViewModel _viewModel;
        /// <summary>
        /// Public and writable from any code holding the form, with no property wrapper, so nothing
        /// here is notified when it is replaced; it is also null until assigned.
        /// </summary>
        public CzgLineInterfaceBlock LineInterfaceBlock;
        /// <summary>
        /// The explicit 0 matches the default for an int field, so removing the initializer would
        /// not change the starting value; like partCount below, it is a public int field that
        /// outside code can overwrite.
        /// </summary>
        public int partSignalCount = 0;
        /// <summary>
        /// With no access modifier this is private inside the class; unlike partSignalCount and
        /// partCount it is hidden from callers, and it starts at the default 0.
        /// </summary>
        int userCommandCount;
        /// <summary>
        /// Being const, this 0 is fixed at compile time. ColIndex_Imos below also equals 0, so
        /// using one in place of the other gives the same number now but would diverge if either
        /// constant were changed.
        /// </summary>
        const int RowIndex_ImosStart = 0;
        public int partCount = 0;
        /// <summary>
        /// Private constant, usable only inside this class; keep it distinct from
        /// RowIndex_ImosStart even though both are 0 today.
        /// </summary>
        const int ColIndex_Imos = 0;

        private TabPage tpMatrixCommand;
        private Panel pnCommandTable;
        /// <summary>
        /// These numbered columns are declared out of numeric order: text box columns run from 13
        /// down to 1 with 3 placed last, and check box and combo box columns are interleaved
        /// between them. The order of fields in a class has no effect on the order of columns in a
        /// grid, so don't infer display order from here.
        /// </summary>
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn3;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        private DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private Label label27;
        private Label label3;
        private Label label28;
        /// <summary>
        /// Protected rather than private, so a form derived from this one can read or change this
        /// combo box directly; the same holds for every other protected control field below.
        /// </summary>
        protected ComboBox cbTypeInterface;
        private Label label2;
        /// <summary>
        /// This check box column is declared apart from its siblings 1 to 3 above, among labels and
        /// group boxes.
        /// </summary>
        private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn4;
        private Label label1;
        private GroupBox gbTransmitter;
        protected TableLayoutPanel mainTableLayoutPanel;
        private GroupBox gbReciever;
        private Label label16;
        protected CheckBox cbEnableLoopbackTest;
        protected NumericUpDown nbLoopbackTimeThresHold;
        protected TabPage tpCommonParameters;
        private TabControl tabControl;
        private TabPage tpCommandTable;
        private GroupBox groupBox1;
        private Label cbDataByte;
        private Label label6;
        private Label label9;
        protected ComboBox cbSpeed;
        protected ComboBox cbDataBytes;
        private GroupBox gbLineInterfac;
        private GroupBox gbLineInterfacTwo;
        protected ComboBox cbTypeLineInterfaceTwo;
        protected CheckBox cbEnableLineInterfaceTwo;
        protected ComboBox cbSyncLineInterfaceTwo;
        protected ComboBox cbTypeLineInterface;
        protected CheckBox cbEnableLineInterface;
        /// <summary>
        /// Public, while its pair cbSyncLineInterfaceTwo is protected, so code outside the class
        /// hierarchy can reach this combo box but not its pair.
        /// </summary>
        public ComboBox cbSyncLineInterface;
        private GroupBox gbLoopTest;
        private GroupBox gbLoopTestTwo;
        protected CheckBox cbEnableLoopbackTestInterfTwo;
        protected NumericUpDown nbLoopbackTimeThresHoldInterfTwo;
        private GroupBox gbSpeedTwo;
        protected ComboBox cbSpeedInterfTwo;
        protected ComboBox cbDataBytesInterfTwo;
        protected ComboBox cbTypeInterfaceTwo;
        private GroupBox gbSpeed;
        private TabPage tpCommandSetOptions;
        private Panel panel1;
        private GroupBox gbSecondInterfaceCommand;
        private Label lbSecondCommand;
        private LinkLabel linkLbSecondCommand;
        private GroupBox gbFirstInterfaceCommand;
        private Label lbFirstCommand;
        private LinkLabel linkLbFirstCommand;
        private DataGridView dtGrdViewCommandsSecondLineInterface;
        private TabPage tpTimeSlots;
        private Panel panelSecondLineInterfaceSettings;
        protected Button button2;
        private Panel panelLineInterfaceSettings;
        protected Button btnResetDefaultLineInterface1;
        private Panel panelSecondLineInterfaceTransferDuration;
        private Label label18;
        protected NumericUpDown udDurationAllCommandLine2;
        protected Button btnSetTransferDelayLine2ForCommands;
        private Panel panelLineInterfaceTransferDuration;
        protected Button btnSetTransferDelayLine1ForCommands;
        protected NumericUpDown udDurationAllCommandLine1;
        private Label label21;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem toolStripMatrixInputs;
        private Panel pnMatrix;
        private GroupBox groupBoxMatrix;
        private LinkLabel linkMatrix;
        private Label lbMatrix;
        /// <summary>
        /// Public and typed as DataGridViewMatrix rather than DataGridView, so outside code can
        /// reach any members that type adds; the other four grids declared here are private or
        /// protected.
        /// </summary>
        public DataGridViewMatrix dataGridViewMatrix;
        private Panel panel3;
        protected Button btnAddSignals;
        protected Button btnDefaultSetting;
        /// <summary>
        /// Starts the first of three command-set blocks. Each block declares the same eight-field
        /// group twice, once plain and once with a SecondInterface suffix: four NumericUpDown, two
        /// CheckBox and two ComboBox. Blocks differ only by a digit before the suffix: none here, 2
        /// in the 17_32 block and 3 in the 33_48 block, so nbRecAddr, nbRecAddr2 and nbRecAddr3
        /// line up across the blocks. That gives 3 blocks × 2 sides × 8 = 48 controls.
        /// </summary>
        private Panel pnCommandSetParams1_16;
        private GroupBox gbCmdParams1_16;
        private Label label4;
        private Label label5;
        private Label label7;
        private Label label38;
        private Label label39;
        private Label label40;
        private Label label41;
        private Label label42;
        private GroupBox gbLine1_16_SecondInterface;
        private NumericUpDown nbRecAddrReservSecondInterface;
        private NumericUpDown nbTransAddrReservSecondInterface;
        private NumericUpDown nbRecAddrSecondInterface;
        private NumericUpDown nbTransmAddrSecondInterface;
        private CheckBox cbEnableCmdRecSecondInterface;
        private ComboBox cbCmdCountSecondInterface;
        private CheckBox cbEnableCmdTransmSecondInterface;
        private ComboBox cbCmdReservSecondInterface;
        private GroupBox gbLine1_16_FirstInterface;
        private NumericUpDown nbRecAddrReserv;
        private NumericUpDown nbTransAddrReserv;
        private NumericUpDown nbRecAddr;
        private NumericUpDown nbTransmAddr;
        private CheckBox cbEnableCmdRec;
        private ComboBox cbCmdCount;
        private CheckBox cbEnableCmdTransm;
        private ComboBox cbCmdReserv;
        protected DataGridView dtGrdViewCommandsLineInterface;
        private Panel panel2;
        private GroupBox gbSecondInterfaceTimeSlots;
        private Label lbSecondTimeSlot;
        private LinkLabel linkLbSecondTimeSlot;
        private GroupBox gbFirstInterfaceTimeSlots;
        private Label lbFirstTimeSlot;
        private LinkLabel linkLbFirstTimeSlot;
        private Panel pnSettingsTimeSlot;
        private Panel pnSecondSettingsTimeSlot;
        private Panel pnFirstSettingsTimeSlot;
        protected Button btnSetDefaultFirstInterface;
        /// <summary>
        /// Both time-slot grids are protected, while dtGrdViewCommandsSecondLineInterface is
        /// private, so subclasses can reach these two but not that one.
        /// </summary>
        protected DataGridView dtGrdVwSecondInterfaceTimeSlot;
        protected DataGridView dtGrdVwFirstInterfaceTimeSlot;
        /// <summary>
        /// The second time-slot grid's columns are one text column followed by nineteen
        /// DataGridViewCheckBoxNoCacheColumn fields. These are numbered 1 to 19, except that
        /// clmnSecondTelemehanic stands where 7 would be.
        /// </summary>
        private DataGridViewTextBoxColumn clmnSecondTimeSlot;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn1;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn2;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn3;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn4;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn5;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn6;
        private DataGridViewCheckBoxNoCacheColumn clmnSecondTelemehanic;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn8;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn9;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn10;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn11;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn12;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn13;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn14;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn15;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn16;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn17;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn18;
        private DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn19;
        /// <summary>
        /// The first grid mirrors that count with descriptive names: one text column, then 6
        /// command columns, 1 clmnFirstTelemehanic, 6 ReservFirst and 6 ReservTwo columns. That
        /// makes 6 + 1 + 6 + 6 = 19 check box columns, matching the second grid's 1 to 6,
        /// clmnSecondTelemehanic and 8 to 19.
        /// </summary>
        private DataGridViewTextBoxColumn clmnFirstTimeSlot;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstCommand_1_16;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstCommand_17_32;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstCommand_33_48;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstCommand_49_64;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstCommand_65_80;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstCommand_81_96;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstTelemehanic;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstReservFirstCommand_1_16;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstReservFirstCommand_17_32;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstReservFirstCommand_33_48;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstReservFirstCommand_49_64;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstReservFirstCommand_65_80;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstReservFirstCommand_81_96;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstReservTwoCommand_1_16;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstReservTwoCommand_17_32;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstReservTwoCommand_33_48;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstReservTwoCommand_49_64;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstReservTwoCommand_65_80;
        private DataGridViewCheckBoxNoCacheColumn clmnFirstReservTwoCommand_81_96;
        protected Button btnSetDefaultSecondInterface;
        private TabPage tpModuleSFP;
        private GroupBox groupBox2;
        private Panel panel4;
        private GroupBox groupBox14;
        /// <summary>
        /// Threshold controls follow for five quantities (Temp, Voltage, Current, TransmitterPower,
        /// ReceiverPower) on two sides (First, Second). Each of the ten sets holds one Control
        /// check box, four ThresHold NumericUpDowns (DownWarn, UpWarn, DownErr, UpErr) and one
        /// Setting combo box, so 10 × 6 = 60 controls. Their declarations are not grouped by set,
        /// so search by name when changing one.
        /// </summary>
        private GroupBox gbReceiverPowerSecondLineInterface;
        private GroupBox gbReceiverPowerFirstLineInterface;
        private GroupBox groupBox11;
        private GroupBox gbTransmitterPowerSecondLineInterface;
        private GroupBox gbTransmitterPowerFirstLineInterface;
        private GroupBox groupBox6;
        private GroupBox gbCurrentSecondLineInterface;
        private GroupBox gbCurrentFirstLineInterface;
        private GroupBox groupBox3;
        private GroupBox gbVoltageFirstLineInterface;
        private Label label14;
        private Label label15;
        private Label label19;
        private Label label20;
        private Label label22;
        private Label label23;
        private GroupBox gbTempSecondLineInterface;
        private GroupBox gbTempFirstLineInterface;
        /// <summary>
        /// The first side's temperature set is split: its four thresholds and cbFirstTempSetting
        /// are here, while cbFirstTempControl is declared much further down, after the second
        /// side's temperature fields.
        /// </summary>
        private NumericUpDown nbFirstTempThresHoldDownWarn;
        private NumericUpDown nbFirstTempThresHoldUpWarn;
        private NumericUpDown nbFirstTempThresHoldDownErr;
        private NumericUpDown nbFirstTempThresHoldUpErr;
        private ComboBox cbFirstTempSetting;
        private Label label49;
        private Label label24;
        private Label label25;
        private Label label26;
        private Label label29;
        private Label label30;
        private Label label31;
        private Label label43;
        private Label label44;
        private Label label45;
        private Label label46;
        private Label label47;
        private Label label48;
        private Label label32;
        private Label label33;
        private Label label34;
        private Label label35;
        private Label label36;
        private Label label37;
        private CheckBox cbSecondReceiverPowerControl;
        private NumericUpDown nbSecondReceiverPowerThresHoldDownWarn;
        private NumericUpDown nbSecondReceiverPowerThresHoldUpWarn;
        private NumericUpDown nbSecondReceiverPowerThresHoldDownErr;
        private NumericUpDown nbSecondReceiverPowerThresHoldUpErr;
        private ComboBox cbSecondReceiverPowerSetting;
        private CheckBox cbFirstReceiverPowerControl;
        private NumericUpDown nbFirstReceiverPowerThresHoldDownWarn;
        private NumericUpDown nbFirstReceiverPowerThresHoldUpWarn;
        private NumericUpDown nbFirstReceiverPowerThresHoldDownErr;
        private NumericUpDown nbFirstReceiverPowerThresHoldUpErr;
        private ComboBox cbFirstReceiverPowerSetting;
        private CheckBox cbSecondTransmitterPowerControl;
        private NumericUpDown nbSecondTransmitterPowerThresHoldDownWarn;
        private NumericUpDown nbSecondTransmitterPowerThresHoldUpWarn;
        private NumericUpDown nbSecondTransmitterPowerThresHoldDownErr;
        private NumericUpDown nbSecondTransmitterPowerThresHoldUpErr;
        private ComboBox cbSecondTransmitterPowerSetting;
        private CheckBox cbFirstTransmitterPowerControl;
        private NumericUpDown nbFirstTransmitterPowerThresHoldDownWarn;
        private NumericUpDown nbFirstTransmitterPowerThresHoldUpWarn;
        private NumericUpDown nbFirstTransmitterPowerThresHoldDownErr;
        private NumericUpDown nbFirstTransmitterPowerThresHoldUpErr;
        private ComboBox cbFirstTransmitterPowerSetting;
        private CheckBox cbSecondCurrentControl;
        private NumericUpDown nbSecondCurrentThresHoldDownWarn;
        private NumericUpDown nbSecondCurrentThresHoldUpWarn;
        private NumericUpDown nbSecondCurrentThresHoldDownErr;
        private NumericUpDown nbSecondCurrentThresHoldUpErr;
        private ComboBox cbSecondCurrentSetting;
        private CheckBox cbFirstCurrentControl;
        private NumericUpDown nbFirstCurrentThresHoldDownWarn;
        private NumericUpDown nbFirstCurrentThresHoldUpWarn;
        private NumericUpDown nbFirstCurrentThresHoldDownErr;
        private NumericUpDown nbFirstCurrentThresHoldUpErr;
        private ComboBox cbFirstCurrentSetting;
        /// <summary>
        /// The voltage group box for the second side is declared here, well after
        /// gbVoltageFirstLineInterface, which sits beside groupBox3.
        /// </summary>
        private GroupBox gbVoltageSecondLineInterface;
        private CheckBox cbSecondVoltageControl;
        private NumericUpDown nbSecondVoltageThresHoldDownWarn;
        private NumericUpDown nbSecondVoltageThresHoldUpWarn;
        private NumericUpDown nbSecondVoltageThresHoldDownErr;
        private NumericUpDown nbSecondVoltageThresHoldUpErr;
        private ComboBox cbSecondVoltageSetting;
        private CheckBox cbFirstVoltageControl;
        private NumericUpDown nbFirstVoltageThresHoldDownWarn;
        private NumericUpDown nbFirstVoltageThresHoldUpWarn;
        private NumericUpDown nbFirstVoltageThresHoldDownErr;
        private NumericUpDown nbFirstVoltageThresHoldUpErr;
        private ComboBox cbFirstVoltageSetting;
        private ComboBox cbSecondTempSetting;
        private CheckBox cbSecondTempControl;
        private NumericUpDown nbSecondTempThresHoldDownWarn;
        private NumericUpDown nbSecondTempThresHoldUpWarn;
        private NumericUpDown nbSecondTempThresHoldDownErr;
        private NumericUpDown nbSecondTempThresHoldUpErr;
        private CheckBox cbFirstTempControl;
        private Panel pnCommandSetParams17_32;
        private GroupBox gbCmdParams17_32;
        private Label label52;
        private Label label53;
        private Label label54;
        private Label label55;
        private Label label56;
        private Label label57;
        private Label label58;
        private Label label59;
        private GroupBox gbLine17_32_SecondInterface;
        private NumericUpDown nbRecAddrReserv2SecondInterface;
        private NumericUpDown nbTransAddrReserv2SecondInterface;
        private NumericUpDown nbRecAddr2SecondInterface;
        private NumericUpDown nbTransmAddr2SecondInterface;
        private CheckBox cbEnableCmdRec2SecondInterface;
        private ComboBox cbCmdCount2SecondInterface;
        private CheckBox cbEnableCmdTransm2SecondInterface;
        private ComboBox cbCmdReserv2SecondInterface;
        private GroupBox gbLine17_32_FirstInterface;
        private NumericUpDown nbRecAddrReserv2;
        private NumericUpDown nbTransAddrReserv2;
        private NumericUpDown nbRecAddr2;
        private NumericUpDown nbTransmAddr2;
        private CheckBox cbEnableCmdRec2;
        private ComboBox cbCmdCount2;
        private CheckBox cbEnableCmdTransm2;
        private ComboBox cbCmdReserv2;
        private Panel pnCommandSetParams33_48;
        /// <summary>
        /// Unlike gbCmdParams1_16 and gbCmdParams17_32, the group box of the third command-set
        /// block has the generic name groupBox4.
        /// </summary>
        private GroupBox groupBox4;
        private Label label60;
        private Label label61;
        private Label label62;
        private Label label63;
        private Label label64;
        private Label label65;
        private Label label66;
        private Label label67;
        private GroupBox gbLine33_48_SecondInterface;
        private NumericUpDown nbRecAddrReserv3SecondInterface;
        private NumericUpDown nbTransAddrReserv3SecondInterface;
        private NumericUpDown nbRecAddr3SecondInterface;
        private NumericUpDown nbTransmAddr3SecondInterface;
        private CheckBox cbEnableCmdRec3SecondInterface;
        private ComboBox cbCmdCount3SecondInterface;
        private CheckBox cbEnableCmdTransm3SecondInterface;
        private ComboBox cbCmdReserv3SecondInterface;
        private GroupBox gbLine33_48_FirstInterface;
        private NumericUpDown nbRecAddrReserv3;
        private NumericUpDown nbTransAddrReserv3;
        private NumericUpDown nbRecAddr3;
        private NumericUpDown nbTransmAddr3;
        private CheckBox cbEnableCmdRec3;
        private ComboBox cbCmdCount3;
        private CheckBox cbEnableCmdTransm3;
        private ComboBox cbCmdReserv3;
        private Label label8;
        private Label label10;
        private Label label11;
        private Label label12;
        private Label label13;
        private Label label17;
        private GroupBox gbSecondInOutFunction;
        private CheckBox cbSecondInOutFunction;
        private GroupBox gbFirstInOutFunction;
        private CheckBox cbFirstInOutFunction;
        /// <summary>
        /// The two command grids' columns differ in type. Here the second side's receive and
        /// transfer in/out columns are DataGridViewCheckBoxNoCacheColumn, whereas clmnRecInOut and
        /// clmnTransferInOut below use the standard DataGridViewCheckBoxColumn. Only the input
        /// binding column is NoCache on both sides, so cell code shared between the two grids
        /// cannot assume one column class.
        /// </summary>
        private DataGridViewTextBoxColumn clmnCmdNoTwo;
        private DataGridViewCheckBoxNoCacheColumn clmnRecInOutTwo;
        private DataGridViewCheckBoxNoCacheColumn clmnTransferInOutTwo;
        private DataGridViewComboBoxColumn clmnTransferModeTwo;
        private DataGridViewTextBoxColumn clmnTransferDurationTwo;
        private DataGridViewCheckBoxNoCacheColumn clmnInputBindingTwo;
        /// <summary>
        /// Both parity combo boxes are protected; the Two variant is declared before its pair.
        /// </summary>
        protected ComboBox cbControlParityTwo;
        protected ComboBox cbControlParity;
        private DataGridViewTextBoxColumn clmnCmdNo;
        private DataGridViewCheckBoxColumn clmnRecInOut;
        private DataGridViewCheckBoxColumn clmnTransferInOut;
        private DataGridViewComboBoxColumn clmnTransferMode;
        private DataGridViewTextBoxColumn clmnTransferDuration;
        private DataGridViewCheckBoxNoCacheColumn clmnInputBinding;
        private GroupBox groupBox5;
        private GroupBox groupBox7;
        protected CheckBox cbByteShiftTwo;
        private GroupBox groupBox8;
        protected CheckBox cbByteShift;
        private Label label51;

        /// <summary>
        /// Re-casts the inherited CZGConfig on every read, with no caching, so it always reflects
        /// whatever the base currently holds; it is only usable when that object really is a
        /// CzgConfig2.
        /// </summary>
        public CzgConfig2 CzgConfig
        {
            get { return (CzgConfig2)CZGConfig; }
        }

        /// <summary>
        /// With no access modifier this property is private to the class. CzgConfig and
        /// UpaskInterfaceSettings are both reached null-conditionally: if either is null, the whole
        /// chain, including Select and ToList, is skipped and the property returns null, so readers
        /// must check for null rather than for an empty list. LineInterfaces itself is dereferenced
        /// directly, so it must be non-null whenever UpaskInterfaceSettings is.
        /// </summary>
        List<LineInterfaceParams> GeneralParams
        {
            // Select keeps the order of LineInterfaces, and ToList builds a new list on every
            // read. For example, with two entries the result has two items, entry 0's
            // GeneralParams first and entry 1's second, and adding or removing items in that list
            // leaves LineInterfaces untouched.
            get => CzgConfig?.UpaskInterfaceSettings?.LineInterfaces.Select(x => x.GeneralParams).ToList();            
        }
    }
}
