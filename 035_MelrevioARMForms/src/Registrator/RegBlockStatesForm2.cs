/*
 * Shows the signal state of selected output, indication and digital-input blocks at one
 * registrator event, one panel per block in a horizontal row. Assigning Term fills m_Blocks from
 * the configuration and creates a panel for each through a factory. SetSlice then cuts each
 * block's bytes out of the event slice and passes them to its panel. A block's byte position is
 * its registrator group offset, from GetRegistratorGroupIndexInSlice, plus its place in the layout
 * for its kind. SetSlice only reaches blocks loaded by the last Term assignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARM;
using Melrevio.ARM.Registrator;
using Melrevio.ARMForms.Controls;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Terminals.TerminalE3;
using System.Drawing;
using Melrevio.ARMLib.Debug;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.Common;
using Melrevio.Common.Properties;

namespace Melrevio.ARMForms.Registrator
{
    /// <summary>
    /// Описание состояний срудыных блоков
    /// </summary>
    public class RegBlockStatesForm2 : WeifenLuo.WinFormsUI.Docking.DockContent, IFontSupport
    {
        public RegBlockStatesForm2()
        {
            InitializeComponent();
        }

        Terminal m_Terminal = null;

        public Terminal Term
        {
            get
            {
                return m_Terminal;
            }

            set
            {
                // The same terminal keeps the current panels. Any other value, including null,
                // removes them all from the form and empties both lists.
                if (m_Terminal == value) return;
                m_Terminal = value;

                foreach (SignalsPanel1 panel in m_BlockPanels)
                    Controls.Remove(panel);
                m_BlockPanels.Clear();
                m_Blocks.Clear();

                if (m_Terminal == null) return;

                //обновление формы
                if (m_Terminal.Config != null)
                {
                    // Output-type blocks come first, followed by the digital input blocks, and
                    // panels are created in this same order.
                    m_Blocks.AddRange(
                                      m_Terminal.Config91.BlockList.Where(
                                                                          t =>
                                                                          t.BlockType == LzgBlockType2.Module_VOutput
                                                                          || t.BlockType
                                                                             == LzgBlockType2.Module_Indication
                                                                          || t.BlockType == LzgBlockType2.Module_BinaryOutput
                                                                          || t.BlockType
                                                                             ==
                                                                             LzgBlockType2.
                                                                             ComplexOutput).ToList());
                    m_Blocks.AddRange(m_Terminal.Config91.BlockList.GetDigitalInputsBlocks);
                    // Panels are laid out left to right at the top of the form, each placed right
                    // after the previous one's width.
                    int Pos = 0;
                    foreach (SignalsPanel1 b in m_Blocks.Select(
                                                                t => BlockPanelFactory2.GetBlockPanel(m_Terminal.Config91, t))
                        )
                    {
                        m_BlockPanels.Add(b);
                        Controls.Add(b);
                        b.Location = new Point(Pos, 0);
                        Pos += b.Width;
                    }
                }
                else
                {
                    DebugManager.AppendDebugMessageWithLevel(Properties.Resources.RegistratorForm2_RegistratorForm2_Регистратор_событий + " " +ARMLib.Properties.Resources.RegBlockStatesForm2_NoConfiguration, DebugLevel.Error);
                }
            }
        }

        readonly List<SignalsPanel1> m_BlockPanels = new List<SignalsPanel1>();
        readonly List<CzgBlock2> m_Blocks = new List<CzgBlock2>();

        Font m_UserFont = null;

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
        /// Finds the panel showing the given block by comparing block references on the six panel
        /// types that expose CZGBlock. It returns null for any other panel or when nothing matches,
        /// and SetSlice then skips that block.
        /// </summary>
        SignalsPanel1 GetBlockPanel(CzgBlock2 czgBlock)
        {
            foreach (var bp in m_BlockPanels)
            {
                if (bp is IndicationBlockPanel2All &&
                    ((IndicationBlockPanel2All)bp).CZGBlock == czgBlock)
                    return bp;
                if (bp is DigitalOutputBlockPanel2 &&
                    ((DigitalOutputBlockPanel2)bp).CZGBlock == czgBlock)
                    return bp;
                if (bp is DigitalInputBlockPanel2 &&
                    ((DigitalInputBlockPanel2)bp).CZGBlock == czgBlock)
                    return bp;
                if (bp is DigitalInOutBlockPanel2 &&
                    ((DigitalInOutBlockPanel2)bp).CZGBlock == czgBlock)
                    return bp;
                if (bp is VirtualBlockPanel2 &&
                    ((VirtualBlockPanel2)bp).CZGBlock == czgBlock)
                    return bp;
                if (bp is ControlBlockPanel2 &&
                    ((ControlBlockPanel2)bp).CZGBlock == czgBlock)
                    return bp;
            }

            return null;
        }

        /// <summary>
        /// Устанавливает срез для панелей
        /// </summary>
        /// <param name="regevent"></param>
        public void SetSlice(RegEvent regevent)
        {
            try
            {
                if (regevent.Owner is Registrator_3_0_0_1)
                {
                    foreach (var czgBlock in m_Blocks)
                    {
                        var bp = GetBlockPanel(czgBlock);
                        if (bp == null) continue;
                        // Byte offset in the slice where this block's registrator group starts.
                        int blockValuesIndex = GetRegistratorGroupIndexInSlice(czgBlock);

                        bp.SetValues(0, 0);

                        //обработка индикации
                        IndicationBlockPanel2All indicationBlockPanel1 = bp as IndicationBlockPanel2All;
                        if (indicationBlockPanel1 != null)
                        {
                            // Indication data uses one 16-bit word per 16 circuits, rounded up; 40
                            // circuits give 3 words, i.e. 6 bytes.
                            var countWord = (int)Math.Ceiling(((CzgDigitalBlock)indicationBlockPanel1.CZGBlock).CircuitCount / (double)16);
                            // The slice must extend strictly beyond those bytes. Otherwise the
                            // exception is logged by the catch below and the remaining blocks are
                            // not processed.
                            if (regevent.slice != null && regevent.slice.Length > blockValuesIndex + countWord * 2)
                            {
                                byte[] array = regevent.slice.Skip(blockValuesIndex).Take(countWord * 2).ToArray();
                                // BitArray numbers bits from the lowest bit of the first byte
                                // upward, so bit n of the array is bit n % 8 of byte n / 8.
                                System.Collections.BitArray ba = new System.Collections.BitArray(array);


                                indicationBlockPanel1.SetIndicationBlockValues(ba);
                            }
                            else
                                throw new IndexOutOfRangeException("blockValuesIndex + countWord * 2");

                            continue;
                        }

                        //обработка упраления
                        var cpItem = bp as ControlBlockPanel2;
                        if (cpItem != null)
                        {
                            ControlBlockPanel2 cp = (ControlBlockPanel2)cpItem;
                            // Control blocks take a 4-byte value read from the very start of their
                            // group.
                            cp.SetValues(BitConverter.ToUInt32(regevent.slice, blockValuesIndex), 0);
                            continue;
                        }

                        //обработка дискретных входов
                        if ((czgBlock is CzgDigitalBlock) && bp is DigitalInputBlockPanel2)
                        {
                            // Each digital input block has a 2-byte slot after a 2-byte lead-in,
                            // in the order of the configuration's input list; the block at
                            // position 2 starts at group offset + 2 + 4 = + 6.
                            CzgDigitalBlock blockDigitalInput = (CzgDigitalBlock)czgBlock;
                            //так как попорядку, то достаточно просто смещения от первого дискретного входа
                            blockValuesIndex += 2 + Term.Config91.BlockList.GetDigitalInputsBlocks.ToList().IndexOf(blockDigitalInput) * 2;

                            // Combined input/output blocks also pass the input bit mask of their
                            // underlying block as a third argument.
                            if (blockDigitalInput is CzgDigitalInputsOutputsBlock)
                                bp.SetValues(BitConverter.ToUInt32(regevent.slice, blockValuesIndex), 0, (uint)((LzgDigitalInputsOutputsBlock)((CzgDigitalBlock)blockDigitalInput as CzgDigitalInputsOutputsBlock).LzgBlock).InputBitsMask);
                            else
                                bp.SetValues(BitConverter.ToUInt32(regevent.slice, blockValuesIndex), 0);

                            continue;
                        }

                        //обработка ккомпактные флаги, числовые сигнализация, число с индикацией
                        //новая схема работы
                        // а) блоки входных сигналов: КФ, ЧС, ЧИ, все упорядочены, каж¬дый входной сигнал имеет отображение в ЧС, ЧИ, СКФ в порядке их IEC адресов. 
                        // б) блоки выходных бинарных сигналов: СВС, ВИМ все упорядочены, каждый выход¬ной бинарный сигнал имеет отображение в ВИМ в порядке их IEC адресов.

                        var dblocks = Term.Config91.BlockList.GetBlocksOfType(LzgBlockType2.Module_BinaryOutput);

                        // dblocks ends up listing binary output, then binary in/out, then
                        // indication blocks, and its order sets each block's 2-byte slot below.
                        var outputBlocks = Term.Config91.BlockList.GetBlocksOfType(LzgBlockType2.Module_BinaryInOut);
                        foreach (var item in outputBlocks)
                            dblocks.Add(item);
                        outputBlocks = Term.Config91.BlockList.GetBlocksOfType(LzgBlockType2.Module_Indication);
                        foreach (var item in outputBlocks)
                            dblocks.Add(item);
                        // outputBlocks is reloaded with the in/out blocks only; below, it decides
                        // which mask is passed.
                        outputBlocks = Term.Config91.BlockList.GetBlocksOfType(LzgBlockType2.Module_BinaryInOut);

                        // The indication block's words come first after the group start; with 20
                        // circuits it takes 2 words, so 4 bytes are skipped.
                        if (Term.Config91.BlockList.IndicationBlock != null)
                            blockValuesIndex += (int)Math.Ceiling(Term.Config91.BlockList.IndicationBlock.CircuitCount / (double)16) * 2;//после индикации

                        // Then 2 bytes per preceding block in dblocks; continuing the example, the
                        // block at position 3 starts at group offset + 4 + 6 = + 10.
                        blockValuesIndex += dblocks.IndexOf(czgBlock) * 2;//остальные
                        // In/out blocks pass their output bit mask as a third argument; the others
                        // pass only the value.
                        if (outputBlocks.Contains(czgBlock))
                            bp.SetValues(BitConverter.ToUInt32(regevent.slice, blockValuesIndex), 0, (uint)((LzgDigitalInputsOutputsBlock)((CzgDigitalBlock)((DigitalInOutBlockPanel2)bp).CZGBlock).LzgBlock).OutputBitsMask);
                        else
                            bp.SetValues(BitConverter.ToUInt32(regevent.slice, blockValuesIndex), 0);
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors, including the indication range check, are logged instead of rethrown;
                // blocks handled before the failure keep their new values.
                ARMLib.Debug.DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_RegBlockStatesSetError + exp.Message + Environment.NewLine + exp.StackTrace, DebugLevel.Error);
            }
        }

        /// <summary>
        /// Returns a block's group offset in the slice as the summed sizes of all groups listed
        /// before it. Each group takes its event count rounded up to whole 32-bit words, 4 bytes
        /// each.
        /// </summary>
        int GetRegistratorGroupIndexInSlice(
            CzgBlock2 czgBlock)
        {
            string rgName = string.Empty;
            // Binary in/out, binary output, virtual output and indication blocks belong to the
            // MatrixOut group; complex output, additional power supply and analog output blocks
            // belong to Prc.
            switch (czgBlock.BlockType)
            {
                case LzgBlockType2.Module_BinaryInOut://упр
                    rgName = "MatrixOut";
                    break;
                case LzgBlockType2.ComplexOutput:
                case LzgBlockType2.AdditionalPowerSupply:
                case LzgBlockType2.AnalogOutput:
                    rgName = "Prc";
                    break;

                case LzgBlockType2.Module_BinaryOutput:
                    rgName = "MatrixOut";
                    break;
                case LzgBlockType2.Module_VOutput://СВС
                    rgName = "MatrixOut";
                    break;
                case LzgBlockType2.Module_Indication:
                    rgName = "MatrixOut";
                    break;
            }
            int RegGroupIndex = 0;

            CZGLib.CZG.Registrator.CZGRegistratorGroup RegGroup = m_Terminal.Config91.Registrator[rgName];

            // If the configuration returns no group for the name, the offset stays 0.
            if (RegGroup != null)
            {
                foreach (CZGLib.CZG.Registrator.CZGRegistratorGroup rg in m_Terminal.Config91.Registrator)
                {
                    if (rg == RegGroup)
                        break;
                    // Groups of 40 and 10 events ahead of the target give 2 * 4 + 1 * 4 = 12
                    // bytes.
                    RegGroupIndex += (int)Math.Ceiling((double)rg.EventCount / 32) * 4;
                }
            }
            return RegGroupIndex;
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container, when present, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegBlockStatesForm2));
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RegBlockStatesForm2";
            this.ResumeLayout(false);
        }
    }
}
