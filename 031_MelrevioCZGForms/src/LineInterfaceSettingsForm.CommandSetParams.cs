/*
 * Builds the command set page of the line interface settings form and routes view refreshes to the
 * page that is showing. OnInitalizing gives the view model the config and command manager, stores
 * the line interface block, and runs the page loaders in a fixed order. LoadCommandSetParams
 * gathers the designer controls and creates extra controls for parts beyond the third. It keeps
 * every control in parallel lists where position i is part i / 2 and interface i % 2. It then
 * copies stored values into the controls before wiring their events. OnUpdatingView refreshes only
 * the selected tab, and only when a line interface block exists and the client is a digital
 * interface unit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGForms
{
    public partial class LineInterfaceSettingsForm : CzgDocumentViewBase
    {
        /// <summary>
        /// Builds a new list on every read, one entry per line interface in LineInterfaces order,
        /// so index 0 is the first interface and index 1 the second. It yields null when the config
        /// or its interface settings object is null. LoadCommandSetParams reads it several times
        /// per loop pass, so the projection runs again on each read.
        /// </summary>
        List<LineInterfaceCommandSetParams> CommandSetParams
        {
            get { return this.CzgConfig?.UpaskInterfaceSettings?.LineInterfaces.Select(x => x.CommandSetParams).ToList(); }
        }

        /// <summary>
        /// Uses the same projection as CommandSetParams, taking each interface's time-slot list,
        /// and is null when the config or settings object is missing.
        /// </summary>
        List<LineInterfaceTimeSlotList> TimeSlots
        {
            get { return this.CzgConfig?.UpaskInterfaceSettings?.LineInterfaces.Select(x => x.TimeSlotParams).ToList(); }
        }

        /// <summary>
        /// Holds one matrix command object for the whole settings object rather than one per
        /// interface; EditIMOSList reads its ImosCommands list.
        /// </summary>
        public LineInterfaceMatrixCommands MatrixCommand
        {
            get { return this.CzgConfig?.UpaskInterfaceSettings?.MatrixCommand; }
        }

        /// <summary>
        /// Lists the SFP module parameters of each line interface in LineInterfaces order and is
        /// rebuilt on every read.
        /// </summary>
        List<LineInterfaceSfpModule> SfpModules
        {
            get { return this.CzgConfig?.UpaskInterfaceSettings?.LineInterfaces.Select(x => x.SfpModuleParams).ToList(); }
        }

        /// <summary>  
        /// Control lists, that are not initialized in the designer  
        /// </summary>  
        List<Panel> groupList = new List<Panel>();
        /// <summary>
        /// Holds one group box per interface per part, in the same interleaved order as the command
        /// set control lists below.
        /// </summary>
        List<GroupBox> groupCommandList = new List<GroupBox>();
        /// <summary>
        /// The eight command set lists from here are indexed alike: position i is part i / 2 and
        /// interface i % 2, so index 3 is part 1, second interface. Positions 0–5 are designer
        /// controls, and generated parts are appended after them in the same order.
        /// </summary>
        List<CheckBox> cbEnablCmdTransmList = new List<CheckBox>();
        List<CheckBox> cbEnablCmdRecList = new List<CheckBox>();
        List<NumericUpDown> nbTransmAddrList = new List<NumericUpDown>();
        List<NumericUpDown> nbRecAddrList = new List<NumericUpDown>();
        List<ComboBox> cbCmdCntList = new List<ComboBox>();
        List<ComboBox> cbCmdReservList = new List<ComboBox>();
        List<NumericUpDown> nbTransmAddrReservList = new List<NumericUpDown>();
        List<NumericUpDown> nbRecAddrReservList = new List<NumericUpDown>();
        protected List<CzgImos2> _receiverCommandList = new List<CzgImos2>();
        protected List<CzgImos2> _transmitterCommandList = new List<CzgImos2>();
        List<int>[] _firstReservCommands = new List<int>[2];
        List<int>[] _secondReservCommands = new List<int>[2];
        /// <summary>
        /// The six SFP lists below are indexed up to SfpModuleCount * 2 - 1 by the event wiring
        /// methods, so each must hold at least that many controls.
        /// </summary>
        List<CheckBox> cbControlList = new List<CheckBox>();
        List<ComboBox> cbSettingList = new List<ComboBox>();
        List<NumericUpDown> nbThresHoldUpErrList = new List<NumericUpDown>();
        List<NumericUpDown> nbThresHoldDownErrList = new List<NumericUpDown>();
        List<NumericUpDown> nbThresHoldUpWarnList = new List<NumericUpDown>();
        List<NumericUpDown> nbThresHoldDownWarnList = new List<NumericUpDown>();
        List<GroupBox> gbSFPModuleList = new List<GroupBox>();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The designer controls must exist before the view model is built, because the view model
        /// is handed this form.
        /// </summary>
        public LineInterfaceSettingsForm()
        {
            InitializeComponent();
            _viewModel = new LineInterfaceViewModel(this);
        }

        /// <summary>
        /// Removes exactly the handlers that InitializeSFPModuleControlEvents adds, over the same
        /// SfpModuleCount * 2 range. While detached, setting values on these controls raises no
        /// change handlers here. Removing a handler that is not attached does nothing, so calling
        /// this twice is harmless.
        /// </summary>
        void UnInitializeSFPModuleControlEvents()
        {
            for (int i = 0; i < this.CzgConfig.UpaskInterfaceSettings.SfpModuleCount * 2; i++)
            {
                nbThresHoldUpErrList[i].ValueChanged -= nbThresHoldUpErr_ValueChanged;
                nbThresHoldDownErrList[i].ValueChanged -= nbThresHoldDownErr_ValueChanged;
                nbThresHoldUpWarnList[i].ValueChanged -= nbThresHoldUpWarn_ValueChanged;
                nbThresHoldDownWarnList[i].ValueChanged -= nbThresHoldDownWarn_ValueChanged;
                cbSettingList[i].SelectedIndexChanged -= cbSetting_SelectedIndexChanged;
                cbControlList[i].CheckedChanged -= cbControl_CheckedChanged;
            }
            this.cbSpeed.SelectedIndexChanged -= this.cbSpeed_SelectedIndexChanged;
            this.cbSpeedInterfTwo.SelectedIndexChanged -= this.cbSpeedTwo_SelectedIndexChanged;
        }

        /// <summary>
        /// Adding is not guarded, so each extra call without a matching
        /// UnInitializeSFPModuleControlEvents attaches the handlers again and they then run more
        /// than once per change.
        /// </summary>
        void InitializeSFPModuleControlEvents()
        {
            for (int i = 0; i < this.CzgConfig.UpaskInterfaceSettings.SfpModuleCount*2; i++)
            {
                nbThresHoldUpErrList[i].ValueChanged += nbThresHoldUpErr_ValueChanged;
                nbThresHoldDownErrList[i].ValueChanged += nbThresHoldDownErr_ValueChanged;
                nbThresHoldUpWarnList[i].ValueChanged += nbThresHoldUpWarn_ValueChanged;
                nbThresHoldDownWarnList[i].ValueChanged += nbThresHoldDownWarn_ValueChanged;
                cbSettingList[i].SelectedIndexChanged += cbSetting_SelectedIndexChanged;
                cbControlList[i].CheckedChanged += cbControl_CheckedChanged;
            }
            this.cbSpeed.SelectedIndexChanged += this.cbSpeed_SelectedIndexChanged;
            this.cbSpeedInterfTwo.SelectedIndexChanged += this.cbSpeedTwo_SelectedIndexChanged;
        }

        /// <summary>
        /// LineInterfaceBlock must be set before LoadCommandSetParams, which writes its
        /// PartSignalCount and reads it in CommandSetParamVisible. The view model gets the config
        /// before any loader runs.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            _viewModel.CzgConfig = this.CzgConfig;
            _viewModel.CommandManager = this.CzgCommandManager;
            LineInterfaceBlock = this.CzgConfig.BlockList.LineInterfaceBlock;
            LoadSettingsForm();
            LoadCommandSetParams();
            LoadCommandSettings();
            LoadMatrixCommand();
            LoadTimeSlots();
            LoadSfpModuleParameters();
        }

        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            _viewModel.Update();
            // The cast reads Client from the base config type. If there is no block, or the client
            // is not a digital interface unit, only the view model refreshes.
            if (LineInterfaceBlock != null && ((CzgConfigBase)CzgConfig).Client.IsDigitalInterfaceUnit)
            {
                UpdateInterfaceParameters();
                UpdateEnableLineInterfaceParameters();
            }
        }

        private void UpdateInterfaceParameters()
        {
            // Switches on the selected page's TabIndex property, not on its position in TabPages,
            // so the page TabIndex values must stay 0–5 in this order. Any other value refreshes
            // nothing.
            switch (tabControl.SelectedTab.TabIndex)
            {
                case 0:
                    UpdateGeneralParameters();
                    break;
                case 1:
                    UpdateCommandSetParameters();
                    break;
                case 2:
                    UpdateCommandSettings();
                    break;
                case 3:
                    UpdateMatrixCommandSettings();
                    break;
                case 4:
                    UpdateTimeSlots();
                    break;
                case 5:
                    UpdateSFPModuleParameters();
                    break;
            }
        }

        /// <summary>
        /// Shows the first PartSignalCount panels of groupList in list order and hides the rest.
        /// For example, with PartSignalCount 2 and four panels, panels 0 and 1 are shown and 2 and
        /// 3 hidden. It returns early when partCount already equals PartSignalCount, and it does
        /// not update partCount itself.
        /// </summary>
        public void CommandSetParamVisible(bool updateControl = false)
        {
            if (partCount == LineInterfaceBlock.PartSignalCount)
                return;
            int index = 0;
            groupList.Each(g => g.Visible = LineInterfaceBlock.PartSignalCount > index++);
        }

        /// <summary>
        /// Opens the IMOS editor on one entry of MatrixCommand.ImosCommands. An index at or beyond
        /// Count throws ArgumentOutOfRangeException before the editor is created.
        /// </summary>
        private void EditIMOSList(int imosIndex,bool isAddRemoveEnabled)
        {
            var imosList = MatrixCommand.ImosCommands;
            if (imosIndex >= imosList.Count)
                throw new ArgumentOutOfRangeException("imosIndex", imosIndex, Resources.IndexIsOutOfRange);
            // The using block disposes the editor once Execute returns.
            using (var frm = new CzgImosEditor2
                       {
                           MatrixType = CZGIMOSEditorForm.TypeMatrix.CommandFormationMatrix
                       })
            {
                frm.CzgDocument = this.CzgDocument;
                frm.UsingImosByOffMatrixVisible = true;
                frm.ImosAddRemoveEnabled = isAddRemoveEnabled;
                frm.MatrixType = CZGIMOSEditorForm.TypeMatrix.CommandFormationMatrix;
                frm.Text = Resources.CommandFormationMatrixEditor;
                // A negative index passes null to Execute instead of an existing entry.
                var imos = imosIndex >= 0 ? imosList[imosIndex] : null;
                frm.Font = this.Font;
                frm.Execute(CZGConfig, imos);
            }
        }

        /// <summary>
        /// Must run once per form. Each call appends to the control lists and creates the extra
        /// panels again, which would break the i = 2 * part + interface indexing.
        /// </summary>
        public void LoadCommandSetParams()
        {
            LzgLimitsList limits = CzgConfig.LZGConfig.LimitsList;
            cbCmdCount.ValueMember = cbCmdCountSecondInterface.ValueMember = cbCmdReserv.ValueMember = cbCmdReservSecondInterface.ValueMember = "Value";
            cbCmdCount.DisplayMember = cbCmdCountSecondInterface.DisplayMember = cbCmdReserv.DisplayMember = cbCmdReservSecondInterface.DisplayMember = "Name";
            // Tags 0 and 1 give each first-part designer control its position in the control
            // lists. Generated controls get the same kind of value as dicIndex.
            cbEnableCmdTransm.Tag = cbEnableCmdRec.Tag = nbTransmAddr.Tag = nbRecAddr.Tag = cbCmdCount.Tag = cbCmdReserv.Tag = nbTransAddrReserv.Tag = nbRecAddrReserv.Tag = 0;
            cbEnableCmdTransmSecondInterface.Tag = cbEnableCmdRecSecondInterface.Tag = nbTransmAddrSecondInterface.Tag = nbRecAddrSecondInterface.Tag = cbCmdCountSecondInterface.Tag = cbCmdReservSecondInterface.Tag = nbTransAddrReservSecondInterface.Tag = nbRecAddrReservSecondInterface.Tag = 1;

            // Controls are added interface by interface within each part (first, second, then the
            // next part), which produces the interleaved index order the loop at the end relies
            // on.
            cbEnablCmdTransmList.Add(cbEnableCmdTransm);
            cbEnablCmdTransmList.Add(cbEnableCmdTransmSecondInterface);
            cbEnablCmdTransmList.Add(cbEnableCmdTransm2);
            cbEnablCmdTransmList.Add(cbEnableCmdTransm2SecondInterface);
            cbEnablCmdTransmList.Add(cbEnableCmdTransm3);
            cbEnablCmdTransmList.Add(cbEnableCmdTransm3SecondInterface);

            cbEnablCmdRecList.Add(cbEnableCmdRec);
            cbEnablCmdRecList.Add(cbEnableCmdRecSecondInterface);
            cbEnablCmdRecList.Add(cbEnableCmdRec2);
            cbEnablCmdRecList.Add(cbEnableCmdRec2SecondInterface);
            cbEnablCmdRecList.Add(cbEnableCmdRec3);
            cbEnablCmdRecList.Add(cbEnableCmdRec3SecondInterface);

            nbTransmAddrList.Add(nbTransmAddr);
            nbTransmAddrList.Add(nbTransmAddrSecondInterface);
            nbTransmAddrList.Add(nbTransmAddr2);
            nbTransmAddrList.Add(nbTransmAddr2SecondInterface);
            nbTransmAddrList.Add(nbTransmAddr3);
            nbTransmAddrList.Add(nbTransmAddr3SecondInterface);

            nbRecAddrList.Add(nbRecAddr);
            nbRecAddrList.Add(nbRecAddrSecondInterface);
            nbRecAddrList.Add(nbRecAddr2);
            nbRecAddrList.Add(nbRecAddr2SecondInterface);
            nbRecAddrList.Add(nbRecAddr3);
            nbRecAddrList.Add(nbRecAddr3SecondInterface);

            cbCmdCntList.Add(cbCmdCount);
            cbCmdCntList.Add(cbCmdCountSecondInterface);
            cbCmdCntList.Add(cbCmdCount2);
            cbCmdCntList.Add(cbCmdCount2SecondInterface);
            cbCmdCntList.Add(cbCmdCount3);
            cbCmdCntList.Add(cbCmdCount3SecondInterface);

            cbCmdReservList.Add(cbCmdReserv);
            cbCmdReservList.Add(cbCmdReservSecondInterface);
            cbCmdReservList.Add(cbCmdReserv2);
            cbCmdReservList.Add(cbCmdReserv2SecondInterface);
            cbCmdReservList.Add(cbCmdReserv3);
            cbCmdReservList.Add(cbCmdReserv3SecondInterface);

            nbTransmAddrReservList.Add(nbTransAddrReserv);
            nbTransmAddrReservList.Add(nbTransAddrReservSecondInterface);
            nbTransmAddrReservList.Add(nbTransAddrReserv2);
            nbTransmAddrReservList.Add(nbTransAddrReserv2SecondInterface);
            nbTransmAddrReservList.Add(nbTransAddrReserv3);
            nbTransmAddrReservList.Add(nbTransAddrReserv3SecondInterface);
            nbRecAddrReservList.Add(nbRecAddrReserv);
            nbRecAddrReservList.Add(nbRecAddrReservSecondInterface);
            nbRecAddrReservList.Add(nbRecAddrReserv2);
            nbRecAddrReservList.Add(nbRecAddrReserv2SecondInterface);
            nbRecAddrReservList.Add(nbRecAddrReserv3);
            nbRecAddrReservList.Add(nbRecAddrReserv3SecondInterface);
            // Group boxes follow the same interleaved order, so groupCommandList[i] frames the
            // controls at position i of the other lists.
            groupCommandList.Add(gbLine1_16_FirstInterface);
            groupCommandList.Add(gbLine1_16_SecondInterface);
            groupCommandList.Add(gbLine17_32_FirstInterface);
            groupCommandList.Add(gbLine17_32_SecondInterface);
            groupCommandList.Add(gbLine33_48_FirstInterface);
            groupCommandList.Add(gbLine33_48_SecondInterface);
            int maxPartCount = CzgConfig.UpaskInterfaceSettings.MaxPartCount;

            // groupList holds one panel per part; the three designer panels are parts 0–2.
            groupList.Add(pnCommandSetParams1_16);
            groupList.Add(pnCommandSetParams17_32);
            groupList.Add(pnCommandSetParams33_48);

            // Parts from 3 up to MaxPartCount - 1 get generated controls. When MaxPartCount is 3
            // or less this loop does not run.
            for (int i = 3; i < maxPartCount; i++)
            {
                // The panel's TabIndex records its part number and is used to sort the panels at
                // the end of the method. Its size and dock style copy the first designer panel,
                // with 5 extra pixels of height.
                Panel newPanel = new Panel
                {
                    Parent = tpCommandSetOptions,
                    Size = new Size(pnCommandSetParams1_16.Size.Width, pnCommandSetParams1_16.Size.Height + 5),
                    Dock = pnCommandSetParams1_16.Dock,
                    Text = "pn " + i,
                    Name = "pn " + i,
                    TabIndex = i
                };
                Panel pn = newPanel;
                // The title gives the 16-wide range for the part; for i = 3 that is 49–64. It is
                // placed 5 pixels down inside the panel.
                GroupBox gb = new GroupBox()
                {
                    Text = string.Format(Melrevio.CZGLib.Properties.Resources.CommandSetParameters, i * 16 + 1, (i + 1) * 16),
                    Parent = pn,
                    Size = gbCmdParams1_16.Size,
                    Location = new Point(0, 5),
                    Dock = DockStyle.None
                };
                // The for loop variable is one variable for the whole loop, so the lambda below
                // uses this per-pass copy of i.
                int idx = i;
                pn.Controls.Add(gb);
                groupList.Add(pn);
                // Copies the text and position of each label in the first designer group box, so
                // generated parts show the same captions in the same places.
                gbCmdParams1_16.Controls.OfType<Label>().Each(lab => gb.Controls.Add(new Label()
                {
                    Text = lab.Text,
                    Parent = gb,
                    Location = lab.Location,
                    AutoSize = true
                }));
                int lineInterfaceCount = 2;
                // Creates one group box per interface, placed where the first part's two interface
                // boxes are.
                Enumerable.Range(0, lineInterfaceCount).Each(ind =>
                    {
                        GroupBox newGroup = new GroupBox()
                        {
                            Text = String.Format(Melrevio.CZGLib.Properties.Resources.LineInterface, ind + 1),
                            Location = ind == 0 ? gbLine1_16_FirstInterface.Location : gbLine1_16_SecondInterface.Location,
                            Size = gbLine1_16_SecondInterface.Size
                        };
                        gb.Controls.Add(newGroup);
                        groupCommandList.Add(newGroup);
                        // Gives the position these controls take in the lists. For i = 3 the first
                        // interface gets 6 and the second 7. This matches the append order,
                        // because parts 0–2 fill positions 0–5.
                        int dicIndex = lineInterfaceCount*idx + ind;
                        // Each interface box holds eight controls with TabIndex t to t + 7, and
                        // the second interface starts 8 later than the first.
                        int t = Features.CommandSetSignalsCount*idx + 8*ind;
                        CheckBox cbEnableCmdTransm1 = new CheckBox()
                        {
                            Location = this.cbEnableCmdTransm.Location,
                            Tag = dicIndex,
                            AutoSize = true,
                            TabIndex = t
                        };
                        CheckBox cbEnableCmdRec1 = new CheckBox()
                        {
                            Location = this.cbEnableCmdRec.Location,
                            Tag = dicIndex,
                            AutoSize = true,
                            TabIndex = t + 1
                        };
                        NumericUpDown nbTransmAddr1 = new NumericUpDown()
                        {
                            Location = this.nbTransmAddr.Location,
                            Size = this.nbTransmAddr.Size,
                            Tag = dicIndex,
                            TabIndex = t + 2
                        };
                        NumericUpDown nbRecAddr1 = new NumericUpDown()
                        {
                            Location = this.nbRecAddr.Location,
                            Size = this.nbRecAddr.Size,
                            Tag = dicIndex,
                            TabIndex = t + 3
                        };
                        ComboBox cbCmdCount1 = new ComboBox()
                        {
                            Location = this.cbCmdCount.Location,
                            Size = this.cbCmdCount.Size,
                            Tag = dicIndex,
                            TabIndex = t + 4
                        };
                        ComboBox cbCmdReserv1 = new ComboBox()
                        {
                            Location = this.cbCmdReserv.Location,
                            Size = this.cbCmdReserv.Size,
                            Tag = dicIndex,
                            TabIndex = t + 5
                        };
                        NumericUpDown nbTransmAddrReserv1 = new NumericUpDown()
                        {
                            Location = this.nbTransAddrReserv.Location,
                            Size = this.nbTransAddrReserv.Size,
                            Tag = dicIndex,
                            TabIndex = t + 6
                        };
                        NumericUpDown nbRecAddrReserv1 = new NumericUpDown()
                        {
                            Location = this.nbRecAddrReserv.Location,
                            Size = this.nbRecAddrReserv.Size,
                            Tag = dicIndex,
                            TabIndex = t + 7
                        };
                        newGroup.Controls.Add(cbEnableCmdTransm1);
                        newGroup.Controls.Add(cbEnableCmdRec1);
                        newGroup.Controls.Add(nbTransmAddr1);
                        newGroup.Controls.Add(nbRecAddr1);
                        newGroup.Controls.Add(cbCmdCount1);
                        newGroup.Controls.Add(cbCmdReserv1);
                        newGroup.Controls.Add(nbTransmAddrReserv1);
                        newGroup.Controls.Add(nbRecAddrReserv1);
                        
                        cbEnablCmdTransmList.Add(cbEnableCmdTransm1);
                        cbEnablCmdRecList.Add(cbEnableCmdRec1);
                        nbTransmAddrList.Add(nbTransmAddr1);
                        nbRecAddrList.Add(nbRecAddr1);
                        cbCmdCntList.Add(cbCmdCount1);
                        cbCmdReservList.Add(cbCmdReserv1);
                        nbTransmAddrReservList.Add(nbTransmAddrReserv1);
                        nbRecAddrReservList.Add(nbRecAddrReserv1);
                        // DropDownList limits the boxes to items from their data source, as the
                        // loop below expects when it sets SelectedIndex.
                        cbCmdCount1.DropDownStyle = ComboBoxStyle.DropDownList;
                        cbCmdReserv1.DropDownStyle = ComboBoxStyle.DropDownList;
                        // Only the two check boxes get their handlers here; the other generated
                        // controls are wired in the loop below.
                        cbEnableCmdRec1.CheckedChanged += cbEnableCmdRec_CheckedChanged;
                        cbEnableCmdTransm1.CheckedChanged += cbEnableCmdTrans_CheckedChanged;
                    });
            }
            // Loads stored values into every command set control, generated or designer. The lists
            // must hold at least MaxPartCount * 2 entries.
            for (int i = 0; i < maxPartCount * 2; i++)
            {
                // Splits the flat index into interface and part; for i = 5 that is interface 1,
                // part 2.
                int indexOfDicWithCommandSet = i % 2;
                int indexOfCommandSet = i / 2;

                NumericUpDown nbRecAddr = nbRecAddrList[i];
                NumericUpDown nbTransAddr = nbTransmAddrList[i];
                // Maximum comes from the LZG limits and is set before Value, because NumericUpDown
                // throws ArgumentOutOfRangeException for a Value above Maximum.
                nbRecAddrReservList[i].Maximum = nbTransmAddrReservList[i].Maximum = nbTransAddr.Maximum = nbRecAddr.Maximum = (decimal)(limits.DIU_CommandSetParamAddresLimit.Max);
                nbTransmAddrList[i].Value = CommandSetParams[indexOfDicWithCommandSet].TransmAddr_Param[indexOfCommandSet].Value;
                nbRecAddrList[i].Value = CommandSetParams[indexOfDicWithCommandSet].RecAddr_Param[indexOfCommandSet].Value;
                // Handlers are attached only after Value is set, so loading stored values does not
                // raise nbAddrTrans_ValueChanged or nbAddrRec_ValueChanged.
                nbTransmAddrList[i].ValueChanged += nbAddrTrans_ValueChanged;
                nbTransmAddrList[i].Validating += nbLoopbackTimeThresHold_Validating;
                nbRecAddrList[i].ValueChanged += nbAddrRec_ValueChanged;
                nbRecAddrList[i].Validating += nbLoopbackTimeThresHold_Validating;
                cbCmdReservList[i].ValueMember = cbCmdCntList[i].ValueMember = "Value";
                cbCmdReservList[i].DisplayMember = cbCmdCntList[i].DisplayMember = "Name";
                // ValueMember and DisplayMember are set before DataSource, so items bind to Value
                // and show Name. Each box gets its own list from ToList.
                cbCmdCntList[i].DataSource = limits.DIO_CommandCountValues.Values.ToList();
                // The reserve choices depend on the interface: interface 0 uses
                // CommandReservValues and interface 1 uses CommandReservValuesTwo.
                cbCmdReservList[i].DataSource = indexOfDicWithCommandSet == 0 ?
                                                LineInterfaceData.CommandReservValues.Values.ToList() :
                                                LineInterfaceData.CommandReservValuesTwo.Values.ToList();
                // Any stored count above zero selects item 1 and zero or less selects item 0. A
                // stored 3, for example, shows item 1.
                cbCmdCntList[i].SelectedIndex = CommandSetParams[indexOfDicWithCommandSet].CmdCount_Param[indexOfCommandSet].Value > 0 ? 1 : 0;
                // The stored reserve value is used directly as the item index, so it must be below
                // the item count of the reserve list for that interface.
                cbCmdReservList[i].SelectedIndex = CommandSetParams[indexOfDicWithCommandSet].CmdReserv_Param[indexOfCommandSet].Value;
                // These handlers are attached after the indexes are set, so the initial selection
                // does not trigger them.
                cbCmdCntList[i].SelectedIndexChanged += cbCmdCount_SelectedIndexChanged;
                cbCmdReservList[i].SelectedIndexChanged += cbReservCmd_SelectedIndexChanged;
                nbRecAddrReservList[i].Value = CommandSetParams[indexOfDicWithCommandSet].RecAddrReserv_Param[indexOfCommandSet].Value;
                nbTransmAddrReservList[i].Value = CommandSetParams[indexOfDicWithCommandSet].TransAddrReserv_Param[indexOfCommandSet].Value;
                nbRecAddrReservList[i].ValueChanged += nbReservAddrRec_ValueChanged;
                nbRecAddrReservList[i].Validating += nbLoopbackTimeThresHold_Validating;
                nbTransmAddrReservList[i].ValueChanged += nbReservAddrTrans_ValueChanged;
                nbTransmAddrReservList[i].Validating += nbLoopbackTimeThresHold_Validating;
            }
            // Uses integer division, so a remainder is dropped. If CommandSetSignalsCount were 16,
            // then 48 signals give 3 parts and 40 give 2.
            LineInterfaceBlock.PartSignalCount = LineInterfaceBlock.SignalsCount / Features.CommandSetSignalsCount;
            // Clear removes every control on the page, including the designer panels, before all
            // panels are added back.
            tpCommandSetOptions.Controls.Clear();
            // Adds panels from the highest part number to the lowest. WinForms lays out the last
            // added docked control nearest the edge, so with top docking part 0 ends up first.
            tpCommandSetOptions.Controls.AddRange(groupList.OrderByDescending(x=>x.TabIndex).ToArray());
            // Applies visibility for the new PartSignalCount unless partCount already equals it.
            CommandSetParamVisible(true);
        }
    }
}
