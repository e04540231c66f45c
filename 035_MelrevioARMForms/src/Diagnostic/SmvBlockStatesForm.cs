/*
 * Builds a read-only grid of sampled-value block state flags from a CzgConfig2 and keeps it
 * updated from the terminal's memory reader. InitializeConfig lists the common states (Type 0)
 * first. It then repeats the ASDU states (Type 1) for each data-set name of the first SV block,
 * tagging each flag cell with its bit position. It also subscribes this form as a memory reader
 * client. Handle and UpdateData turn each reply into bits and write the tagged bit into every flag
 * cell. Assigning Term or calling UpdateConfig rebuilds the grid, and closing the form
 * unsubscribes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Properties;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks.SV;

namespace Melrevio.ARMForms.Diagnostic
{
    /// <summary>
    /// Форма отображения состояний входов блока выборки.
    /// </summary>
    public sealed partial class SmvBlockStatesForm : BaseForm, ISubscriber, IFontSupport, ITerminalSupport
    {
        /// <summary>
        /// Client id registered with MemoryReader.Add; UpdateData only refreshes cells when the
        /// reply carries this id.
        /// </summary>
        private const int SmvInputPropertiesId = 0;

        private Font m_UserFont;

        private Terminal _term;

        public SmvBlockStatesForm()
        {
            InitializeComponent();
            TabText = Text;
        }

        public Font UserFont
        {
            get { return m_UserFont; }
            set
            {
                m_UserFont = value;
                Font = value;
            }
        }

        /// <summary>
        /// Assigning the same terminal again is ignored; a non-null terminal triggers a grid
        /// rebuild from its Config91.
        /// </summary>
        public Terminal Term
        {
            get { return _term; }
            set
            {
                if (_term == value)
                    return;
                _term = value;

                if (_term != null)
                    InitializeConfig(_term, _term.Config91);
            }
        }

        /// <summary>
        /// Removes this form from the old terminal's reader before switching; a config that is not
        /// a CzgConfig2 reaches InitializeConfig as null and leaves the grid unchanged.
        /// </summary>
        public void UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            if (_term != null)
                _term.MemoryReader.ExplicitRemove(this);

            _term = terminal;
            InitializeConfig(terminal, newconfig as CzgConfig2);
        }

        private void InitializeConfig(Terminal terminal, CzgConfig2 config)
        {
            // При первоначальной инициализации блоков Term == null.
            if (config == null)
                return;
            if (config.Versions[CZGVersionType.CZG] < (CZGVersion)"4.5.0.5")
                return;

            CzgSvBlock svBlock = config.BlockList.GetBlocksOfType(LzgBlockType2.Module_SmvInput).Where(block => block is CzgSvBlock).Cast<CzgSvBlock>().ToList().FirstOrDefault();
            if (svBlock == null) return;
            
            diagnosticSVDataGridView.SuspendLayout();
            diagnosticSVDataGridView.Rows.Clear();

            // Интересуют только "Общие" входы и входы ASDU.
            var states = config.LZGConfig.SmvBlockStatesList;
            List<string> asdus = svBlock.GetDataSetNames();

            // inputNameIndex counts every state, hidden ones included, and is the bit position;
            // inputDataIndex counts only shown rows and is the grid row. Example: states shown,
            // hidden, shown go to rows 0 and 1 with Tags 0 and 2.
            int inputNameIndex = 0;
            int inputDataIndex = 0;
            LzgSmvBlockStates[] commonStates = states.Where(s => s.Type == 0).ToArray();
            int commonRows = commonStates.Count(x => x.ShowInArm);
            // Rows are added before filling so the indexed cell assignments below refer to
            // existing rows.
            diagnosticSVDataGridView.Rows.Add(commonRows);
            foreach (LzgSmvBlockStates smvBlockStates in commonStates)
            {
                if (smvBlockStates.ShowInArm)
                {
                    diagnosticSVDataGridView[FlagNameColumn.Index, inputDataIndex].Value = smvBlockStates.DataName;
                    diagnosticSVDataGridView[FlagDescriptionColumn.Index, inputDataIndex].Value = smvBlockStates.Name;
                    diagnosticSVDataGridView[FlagStateColumn.Index, inputDataIndex].Tag = inputNameIndex;
                    inputDataIndex++;
                }
                inputNameIndex++;
            }

            // The first cell spans two columns and all common rows, giving the block title one
            // merged cell.
            DataGridViewTextBoxCellEx asduColumnCommon = (DataGridViewTextBoxCellEx)diagnosticSVDataGridView[0, 0];
            asduColumnCommon.Value = string.Format("{0} {1}", Resources.SmvBlockStatesForm_Block_status, svBlock.LzgName);
            asduColumnCommon.ColumnSpan = 2;
            asduColumnCommon.RowSpan = commonRows;

            LzgSmvBlockStates[] asduStates = states.Where(s => s.Type == 1).ToArray();
            int asduRows = asduStates.Count(x => x.ShowInArm);
            // Groups of shown ASDU states, used to merge cells of the group column for each ASDU.
            var asduStatesByGroup = asduStates.Where(x => x.ShowInArm).GroupBy(s => s.Group).ToArray();
            int asduMaxRowIndex = 0;
            int asduInputOffset = 0;
            // Each data-set name gets its own copy of the ASDU rows; inputNameIndex keeps growing,
            // so each copy reads bits that follow the previous one.
            foreach (string asduName in asdus)
            {
                diagnosticSVDataGridView.Rows.Add(asduRows);
                // gr is the first row of this ASDU's block and advances by each group's size.
                int gr = inputDataIndex;

                DataGridViewTextBoxCellEx asduColumn = (DataGridViewTextBoxCellEx)diagnosticSVDataGridView[asduNameColumn.Index, inputDataIndex];
                asduColumn.RowSpan = asduRows;
                asduColumn.Value = asduName;
                asduColumn.IsVerticalTextOrientation = true;

                foreach (LzgSmvBlockStates smvBlockStates in asduStates)
                {
                    if (smvBlockStates.ShowInArm)
                    {
                        diagnosticSVDataGridView[FlagNameColumn.Index, inputDataIndex].Value = smvBlockStates.DataName;
                        diagnosticSVDataGridView[FlagDescriptionColumn.Index, inputDataIndex].Value = smvBlockStates.Name;
                        diagnosticSVDataGridView[FlagStateColumn.Index, inputDataIndex].Tag = inputNameIndex;
                        inputDataIndex++;
                    }
                    inputNameIndex++;
                }

                // The ASDU is chosen by asduMaxRowIndex, not by loop position: an IU data set is
                // consumed by two names, first with offset 0, then with offset 4.
                var asdu = svBlock.ASDUs[asduMaxRowIndex];
                foreach (var group in asduStatesByGroup)
                {
                    DataGridViewTextBoxCellEx asduGroupColumn = (DataGridViewTextBoxCellEx)diagnosticSVDataGridView[GroupChannelColumn.Index, gr];
                    asduGroupColumn.RowSpan = group.Count();
                    // Group key 1 is labelled as common; any other key selects the real chains
                    // whose SV output uses this ASDU with Index equal to key minus 2 plus the
                    // offset. For example, key 3 with offset 4 gives Index 5.
                    if (group.Key == 1)
                    {
                        asduGroupColumn.Value = Resources.SmvBlockStatesForm_Common;
                    }
                    else
                    {
                        var chains = config.ChainList.OfType<CzgRealChain2>().Where(c => c.SensorOutput is CzgSvSensorOutput
                                    && ((CzgSvSensorOutput)c.SensorOutput).ASDU == asdu
                                    && ((CzgSvSensorOutput)c.SensorOutput).Index == group.Key - 2
                                    + asduInputOffset
                            ).ToArray();
                        asduGroupColumn.Value = string.Join(", ", chains.Select(ch => ch.FullName));
                    }
                    gr = gr + group.Count();
                }

                // After the first pass over an IU data set, the offset becomes 4 and the same ASDU
                // is reused. Otherwise the code moves to the next ASDU and resets the offset.
                if (asdu.DataSetType == SVDataSetType.IU && asduInputOffset == 0)
                    asduInputOffset = 4;
                else
                {
                    asduMaxRowIndex++;
                    asduInputOffset = 0;
                }
            }

            // Without memory map entry 118 no subscription is made and the flag cells are never
            // filled.
            var memmapsblockstate = terminal.MemMapManager[118];
            if (memmapsblockstate != null)
                terminal.MemoryReader.Add(
                    new MemReaderInfo(memmapsblockstate.Address, memmapsblockstate.Size,
                        terminal.TerminalMeasuresPeriod, null), this, SmvInputPropertiesId);
            diagnosticSVDataGridView.ResumeLayout();
        }

        public void Handle(List<Byte> data, MemReaderInfo memreaderinfo, Int32 clientid)
        {
            // The first four bytes of the reply are dropped; the remaining bytes hold the state
            // bits.
            UpdateData(data.Skip(4), clientid);
        }

        private void UpdateData(IEnumerable<Byte> data, Int32 clientid)
        {
            var cfg = Term.Config91;
            // BitArray numbers bits from the least significant bit of each byte, so Tag n reads
            // bit n % 8 of byte n / 8.
            var status = new BitArray(data.ToArray());
            if (cfg == null)
                return;
            switch (clientid)
            {
                case SmvInputPropertiesId:
                    // Every grid row received a Tag during the build, so each flag cell has a bit
                    // index to read.
                    for (int i = 0; i < diagnosticSVDataGridView.Rows.Count; i++)
                    {
                        var cell = diagnosticSVDataGridView[FlagStateColumn.Index, i];
                        cell.Value = status[(int)cell.Tag];
                    }
                    break;
            }
        }

        /// <summary>
        /// Read errors are ignored, and the cells keep their last values.
        /// </summary>
        public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
        }

        /// <summary>
        /// Unsubscribes on close so the reader stops delivering data to a closed form.
        /// </summary>
        private void SmvBlockStatesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_term == null) return;
            _term.MemoryReader.ExplicitRemove(this);
        }
    }
}
