using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMForms.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.ARMLib.Terminals;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Memory;

namespace Melrevio.ARMForms.Diagnostic
{
    public sealed class DiagnosticBlocksForm2 : Common.BaseForm, ITerminalSupport, ISubscriber, Common.IFontSupport
    {
        const int DefaultHeight = 50;

        Terminal _term;

        #region Design

        private CollapsablePanel collapsablePanelBlocks;
        private CollapsablePanel collapsablePanelErrors;

        private DataGridView dataGridBlocks;
        private DataGridView dataGridErrors;

        private DataGridViewTextBoxColumn columnBlockName;
        private DataGridViewTextBoxColumn columnBlockType;
        private DataGridViewTextBoxColumn columnBlockState;

        private DataGridViewTextBoxColumn columnHeaderCode;
        private DataGridViewTextBoxColumn columnHeaderType;
        private DataGridViewTextBoxColumn columnHeaderMessage;

        #endregion

        //ctor
        public DiagnosticBlocksForm2()
        {
            InitializeComponent();
            TabText = Text;
            columnBlockName.Width = 110;
            columnBlockType.Width = 110;
            columnBlockState.Width = 200;
            columnHeaderCode.Width = 70;
            columnHeaderType.Width = 100;
            columnHeaderMessage.Width = 300;

            columnHeaderType.DefaultCellStyle.BackColor =
            columnHeaderMessage.DefaultCellStyle.BackColor =
                columnHeaderCode.DefaultCellStyle.BackColor =
                    columnBlockState.DefaultCellStyle.BackColor =
                        columnBlockType.DefaultCellStyle.BackColor =
                            columnBlockName.DefaultCellStyle.BackColor =
                                Features.ReadOnlyCellBackColor;
        }

        #region ITerminalSupport Members

        public Terminal Term
        {
            get { return _term; }
            set
            {
                if (_term == value) return;
                _term = value;
                if (_term != null)
                {
                    InitializeConfig(_term, _term.Config91);
                }
            }
        }

        #endregion

        #region ISubscriber Members

        /// <summary>
        /// Обновление конфигурации
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="newconfig"></param>
        public void UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            if (terminal != null)
            {
                _term.MemoryReader.ExplicitRemove(this);
                InitializeConfig(terminal, newconfig as CzgConfig2);
            }
        }

        /// <summary>
        /// Обработка нового значения
        /// </summary>
        /// <param name="data"></param>
        public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            UpdateData(data.Skip(4));
        }

        /// <summary>
        /// Обработка ошибки
        /// </summary>
        /// <param name="data"></param>
        public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
        }

        #endregion

        /// <summary>
        /// Инициализация конфигурации
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="config"></param>
        private void InitializeConfig(Terminal terminal, CzgConfig2 config)
        {
            if (config == null)
                return;

            var blocksData = terminal.MemMapManager[(int)LZGMemoryMapType.HardwareDiagnosis];
            int panelStep = collapsablePanelBlocks.Height - dataGridBlocks.Height;
            int mp = terminal.TerminalMeasuresPeriod;

            terminal.MemoryReader.Add(
                new MemReaderInfo(
                    blocksData.Address,
                    blocksData.Size,
                    mp,
                    null),
                this);

            var blocks = _term.Config91.BlockList.Where(b => b.IsPhysical && (int)b.LzgBlock.BlockTypeDescription.ErrorIndicationType != 0).ToList();

            dataGridBlocks.RowCount = blocks.Count;

            foreach (var item in blocks)
            {
                int idx = blocks.IndexOf(item);
                dataGridBlocks[columnBlockName.Index, idx].Value = item.Name;
                dataGridBlocks[columnBlockType.Index, idx].Value = item.LzgName;
            }

            var maxHeight = 550;
            var deviceHeight = dataGridBlocks.RowCount > 0 ? ((dataGridBlocks.RowCount + 1) * panelStep) + DefaultHeight : DefaultHeight;
            if (deviceHeight > maxHeight)
            {
                collapsablePanelBlocks.AutoScroll = true;
                deviceHeight = maxHeight;
            }

            collapsablePanelBlocks.Height = deviceHeight;
        }

        /// <summary>
        /// Обновление данных
        /// </summary>
        /// <param name="data"></param>
        private void UpdateData(IEnumerable<byte> data)
        {
            if (_term == null)
                return;

            var localData = data as byte[] ?? data.ToArray();

            var in1 = new BitArray(localData.Take(6).ToArray());
            var in2 = new BitArray(localData.Skip(6).Take(6).ToArray());

            var flmcnt = BitConverter.ToUInt16(localData, 20);
            var zinitcnt = BitConverter.ToUInt16(localData, 22);

            int offset = 32;

            var targetBlocks = _term.Config91.BlockList.Where(b => b.IsPhysical).ToList();
            int blockIndex = 0;

            for (int i = 0; i < targetBlocks.Count; i++)
            {
                var countMeasure = 1;
                if (targetBlocks[i].LzgBlock.BlockType == LzgBlockType2.RegSSF)
                    countMeasure = zinitcnt;

                else if (targetBlocks[i].LzgBlock.BlockType == LzgBlockType2.RegStateDSP)
                    countMeasure = flmcnt;

                var mea1 = new BitArray(localData.Skip(offset).Take(countMeasure * 2).ToArray());
                offset += (countMeasure * 2);

                var lzgBlock = targetBlocks[i].LzgBlock;

                if (lzgBlock.BlockTypeDescription.ErrorIndicationType == LzgBlockErrorIndicationType.None)
                    continue;

                List<LzgBlockErrorCode> errors;
                List<string> state;

                LzgBlockTypeDescription.GetBlockStateStr(in1[i], in2[i], lzgBlock, mea1, out state, out errors);

                dataGridBlocks[columnBlockState.Index, blockIndex].Value = string.Join("\r\n", state);
                dataGridBlocks.Rows[blockIndex].Tag = errors;

                blockIndex++;
            }

            UpdateSelected();
        }

        private void dataGridBlocks_SelectionChanged(object sender, EventArgs e)
        {
            UpdateSelected();
        }

        private void UpdateSelected()
        {
            dataGridErrors.RowCount = 0;

            if (Term == null || Term.Config91 == null)
                return;

            CzgConfig2 config = Term.Config91;

            foreach (DataGridViewRow row in dataGridBlocks.Rows)
            {
                var cells = row.Cells.OfType<DataGridViewTextBoxCell>();
                if (cells.All(x => !x.Selected))
                    continue;

                var errors = (List<LzgBlockErrorCode>)row.Tag;

                //модификация отображения сообщения из спецификации по ошибке, если спецификация создана для версий 4.5.0.5 и выше
                if (errors != null && errors.Any())
                {
                    dataGridErrors.RowCount = errors.Count;
                    foreach (var error in errors)
                    {
                        int idx = errors.IndexOf(error);
                        dataGridErrors[columnHeaderCode.Index, idx].Value = error.Code.ToString();

                        if (config.CzgVersion >= (CZGVersion)"4.5.0.5" && error.RegStateKey > 0)
                        {
                            switch (error.SectionKey)
                            {
                                case @"RegStateDSP":
                                    var signalParamsDSP = config.DspStates[error.RegStateKey - 1];
                                    if (signalParamsDSP.IsCustomParams)
                                    {
                                        dataGridErrors[columnHeaderType.Index, idx].Value = (signalParamsDSP.Type == (int)StateSignalType.External)
                                            ? Resources.DiagnosticBlocksForm2_UpdateSelected_Error
                                            : ((signalParamsDSP.Type == (int)StateSignalType.Warning)
                                                ? Resources.DiagnosticBlocksForm2_UpdateSelected_Warning
                                                : Resources.DiagnosticBlocksForm2_UpdateSelected_Inf);

                                        dataGridErrors[columnHeaderMessage.Index, idx].Value = signalParamsDSP.LzgStateDspSignal.Name;
                                    }
                                    else
                                    {
                                        var stateDSP = config.LZGConfig.RegStateDSPList.FirstOrDefault(x => x.Index == error.RegStateKey - 1);
                                        var fCode = Convert.ToInt32(Common.Cryptography.Decrypt(Term.Config91.Client.FunctionalityCode, string.Empty));
                                        if (fCode > 0 && stateDSP != null)
                                        {
                                            error.IsError = (stateDSP.Defaults[fCode - 1].Type == (int)StateSignalType.External);
                                            dataGridErrors[columnHeaderType.Index, idx].Value =
                                            (error.IsError)
                                                ? Resources.DiagnosticBlocksForm2_UpdateSelected_Error
                                                : Resources.DiagnosticBlocksForm2_UpdateSelected_Warning;
                                        }
                                        else
                                            dataGridErrors[columnHeaderType.Index, idx].Value = Resources.DiagnosticBlocksForm2_UpdateSelected_FunctionalityCodeNotSet;

                                        dataGridErrors[columnHeaderMessage.Index, idx].Value = (stateDSP != null) ? stateDSP.Name : string.Empty;
                                    }
                                    break;
                                case @"RegSSF":
                                    var signalParamsSSF = config.SSFStates[error.RegStateKey - 1];
                                    if (signalParamsSSF.IsCustomParams)
                                    {
                                        dataGridErrors[columnHeaderType.Index, idx].Value = (signalParamsSSF.Type == (int)StateSignalType.External)
                                            ? Resources.DiagnosticBlocksForm2_UpdateSelected_Error
                                            : ((signalParamsSSF.Type == (int)StateSignalType.Warning)
                                                ? Resources.DiagnosticBlocksForm2_UpdateSelected_Warning
                                                : Resources.DiagnosticBlocksForm2_UpdateSelected_Inf);

                                        dataGridErrors[columnHeaderMessage.Index, idx].Value = signalParamsSSF.LzgStateSSFSignal.Name;
                                    }
                                    else
                                    {
                                        var stateSSF = config.LZGConfig.RegSSFList.FirstOrDefault(x => x.Index == error.RegStateKey - 1);
                                        var fCode = Convert.ToInt32(Common.Cryptography.Decrypt(Term.Config91.Client.FunctionalityCode, string.Empty));
                                        if (fCode > 0 && stateSSF != null)
                                        {
                                            error.IsError = (stateSSF.Defaults[fCode - 1].Type == (int)StateSignalType.External);
                                            dataGridErrors[columnHeaderType.Index, idx].Value =
                                                (error.IsError)
                                                    ? Resources.DiagnosticBlocksForm2_UpdateSelected_Error
                                                    : Resources.DiagnosticBlocksForm2_UpdateSelected_Warning;
                                        }
                                        else
                                            dataGridErrors[columnHeaderType.Index, idx].Value = Resources.DiagnosticBlocksForm2_UpdateSelected_FunctionalityCodeNotSet;

                                        dataGridErrors[columnHeaderMessage.Index, idx].Value = (stateSSF != null) ? stateSSF.Name : string.Empty;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        //старая версия спецификации
                        else
                        {
                            dataGridErrors[columnHeaderType.Index, idx].Value = (error.IsError) ?
                                                                                    Resources.DiagnosticBlocksForm2_UpdateSelected_Error :
                                                                                    Resources.DiagnosticBlocksForm2_UpdateSelected_Warning;
                            dataGridErrors[columnHeaderMessage.Index, idx].Value = error.Message;
                        }
                    }
                }

                collapsablePanelErrors.Title = string.Format(Resources.DiagnosticBlocksForm2_UpdateSelected_ErrorPanelTitle, row.Cells[columnBlockName.Index].Value);
            }

            this.collapsablePanelErrors.Visible = dataGridErrors.RowCount > 0;
        }

        #region IFontSupport Members

        Font _userFont;

        public Font UserFont
        {
            get { return _userFont; }
            set
            {
                _userFont = value;
                Font = value;
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiagnosticBlocksForm2));
            this.collapsablePanelErrors = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dataGridErrors = new System.Windows.Forms.DataGridView();
            this.collapsablePanelBlocks = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dataGridBlocks = new System.Windows.Forms.DataGridView();
            this.columnBlockName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnBlockType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnBlockState = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnHeaderCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnHeaderType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnHeaderMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.collapsablePanelErrors.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridErrors)).BeginInit();
            this.collapsablePanelBlocks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBlocks)).BeginInit();
            this.SuspendLayout();
            // 
            // collapsablePanelErrors
            // 
            this.collapsablePanelErrors.CollapsableHeight = 192;
            this.collapsablePanelErrors.Collapsed = false;
            this.collapsablePanelErrors.Controls.Add(this.dataGridErrors);
            resources.ApplyResources(this.collapsablePanelErrors, "collapsablePanelErrors");
            this.collapsablePanelErrors.Name = "collapsablePanelErrors";
            // 
            // dataGridErrors
            // 
            this.dataGridErrors.AllowUserToAddRows = false;
            this.dataGridErrors.AllowUserToDeleteRows = false;
            this.dataGridErrors.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridErrors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridErrors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnHeaderCode,
            this.columnHeaderType,
            this.columnHeaderMessage});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridErrors.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridErrors, "dataGridErrors");
            this.dataGridErrors.Name = "dataGridErrors";
            // 
            // collapsablePanelBlocks
            // 
            this.collapsablePanelBlocks.CollapsableHeight = 291;
            this.collapsablePanelBlocks.Collapsed = false;
            this.collapsablePanelBlocks.Controls.Add(this.dataGridBlocks);
            resources.ApplyResources(this.collapsablePanelBlocks, "collapsablePanelBlocks");
            this.collapsablePanelBlocks.Name = "collapsablePanelBlocks";
            // 
            // dataGridBlocks
            // 
            this.dataGridBlocks.AllowUserToAddRows = false;
            this.dataGridBlocks.AllowUserToDeleteRows = false;
            this.dataGridBlocks.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridBlocks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridBlocks.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnBlockName,
            this.columnBlockType,
            this.columnBlockState});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridBlocks.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dataGridBlocks, "dataGridBlocks");
            this.dataGridBlocks.Name = "dataGridBlocks";
            this.dataGridBlocks.SelectionChanged += new System.EventHandler(this.dataGridBlocks_SelectionChanged);
            // 
            // columnBlockName
            // 
            resources.ApplyResources(this.columnBlockName, "columnBlockName");
            this.columnBlockName.Name = "columnBlockName";
            this.columnBlockName.ReadOnly = true;
            // 
            // columnBlockType
            // 
            resources.ApplyResources(this.columnBlockType, "columnBlockType");
            this.columnBlockType.Name = "columnBlockType";
            this.columnBlockType.ReadOnly = true;
            // 
            // columnBlockState
            // 
            resources.ApplyResources(this.columnBlockState, "columnBlockState");
            this.columnBlockState.Name = "columnBlockState";
            this.columnBlockState.ReadOnly = true;
            // 
            // columnHeaderCode
            // 
            resources.ApplyResources(this.columnHeaderCode, "columnHeaderCode");
            this.columnHeaderCode.Name = "columnHeaderCode";
            this.columnHeaderCode.ReadOnly = true;
            // 
            // columnHeaderType
            // 
            resources.ApplyResources(this.columnHeaderType, "columnHeaderType");
            this.columnHeaderType.Name = "columnHeaderType";
            this.columnHeaderType.ReadOnly = true;
            // 
            // columnHeaderMessage
            // 
            resources.ApplyResources(this.columnHeaderMessage, "columnHeaderMessage");
            this.columnHeaderMessage.Name = "columnHeaderMessage";
            this.columnHeaderMessage.ReadOnly = true;
            // 
            // DiagnosticBlocksForm2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.collapsablePanelErrors);
            this.Controls.Add(this.collapsablePanelBlocks);
            this.Name = "DiagnosticBlocksForm2";
            this.collapsablePanelErrors.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridErrors)).EndInit();
            this.collapsablePanelBlocks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBlocks)).EndInit();
            this.ResumeLayout(false);

        }

        System.ComponentModel.IContainer components = null;
        #endregion
    }
}
