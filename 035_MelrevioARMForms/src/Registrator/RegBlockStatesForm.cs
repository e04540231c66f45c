/*
 * Shows, as a row of docked block panels, which outputs of each configured block were active at
 * one registrator event. Assigning Term rebuilds the panels from the terminal's block list. Only
 * after that can SetSlice map the bits of an event slice through the configuration matrix onto
 * those panels. The panel and block lists are shared by the two and are rebuilt together on every
 * terminal change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARM;

using Melrevio.ARM.Registrator;
using Melrevio.ARMForms.Controls;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG.Blocks;
using System.Drawing;
using Melrevio.Common;
using Melrevio.ARMLib.Debug;
using Melrevio.Common.Properties;

namespace Melrevio.ARMForms.Registrator
{
	/// <summary>
	/// Описание состояний рудыных блоков
	/// </summary>
	public class RegBlockStatesForm : WeifenLuo.WinFormsUI.Docking.DockContent, IFontSupport
	{
		public RegBlockStatesForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Terminal whose configuration supplies the blocks and the matrix; null until Term is
		/// assigned.
		/// </summary>
		Terminal m_Terminal = null;

		public Terminal Term
		{
			get
			{
				return m_Terminal;
			}

			set
			{
				// Reassigning the same terminal keeps the existing panels. Any other value,
				// including null, removes every panel from the form and empties both lists.
				if (m_Terminal == value) return;
				m_Terminal = value;

				foreach (BlockPanel panel in m_BlockPanels)
					Controls.Remove(panel);
				m_BlockPanels.Clear();
				m_Blocks.Clear();

				if (m_Terminal == null) return;
				
				//обновление формы
				if (m_Terminal.Config != null)
				{
				    // Only blocks with an address above 0 and a ReceptBlockNumber below 1 get a
				    // panel.
				    foreach (CZGBlock b in m_Terminal.Config81.BlockList.Where(czgBlock => czgBlock.Address > 0 && czgBlock.ReceptBlockNumber < 1))
					    m_Blocks.Add(b);
                    if (m_Terminal.Config.Versions.GetVersion(CZGLib.CZG.Version.CZGVersionType.CZG) < (CZGLib.CZG.Version.CZGVersion)"4.0.2.0")
						m_Blocks.Sort(new Controls.BlockComparerByName<CZGBlock>());
					else
						m_Blocks.Sort(new Controls.BlockComparerByNum<CZGBlock>());

					// Panels are placed left to right at the top edge, each starting where the
					// previous one ends; for widths 120 and 80 the third panel starts at x = 200.
					int Pos = 0;
					foreach (BlockPanel b in m_Blocks.Select(t => new BlockPanel(t)))
					{
						m_BlockPanels.Add(b);
						Controls.Add(b);
						b.Location = new Point(Pos, 0);
						Pos += b.Width;
					}
				}
				else
                    DebugManager.AppendDebugMessageWithLevel(Properties.Resources.RegistratorForm2_RegistratorForm2_Регистратор_событий + " " + ARMLib.Properties.Resources.RegBlockStatesForm2_NoConfiguration, DebugLevel.Error);
			}
		}

		readonly List<BlockPanel> m_BlockPanels = new List<BlockPanel>();
		readonly List<CZGBlock> m_Blocks = new List<CZGBlock>();

		Font m_UserFont = null;

		/// <summary>
		/// Keeps the chosen font and applies it to the form itself.
		/// </summary>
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
        /// Устанавливает срез для панелей
        /// </summary>
        /// <param name="regevent"></param>
        public void SetSlice(RegEvent regevent)
        {
            try
            {
                if (regevent.Owner is Registrator_1_0_0_0 || regevent.Owner is Registrator_2_0_0_0)
                {
                    bool setAllBitSrab = false;

                    foreach (BlockPanel blockPanel in m_BlockPanels)
                    {
                        // Each panel is cleared, then rebuilt as the OR of the output bits of
                        // every active signal at this block's address.
                        blockPanel.SetValues(0, 0);
                        // index counts every group entry, enabled or not, and selects the matrix
                        // row, while j is the position across all entries and selects the slice
                        // bit.
                        int index = 0;

                        for (int j = 0; j < regevent.Owner.RegDatas.Count; j++)
                            if (regevent.Owner.RegDatas[j].GroupNo == 0)
                            {
                                if (regevent.Owner.RegDatas[j].Enable)
                                {
                                    var imos = m_Terminal.Config81.Matrix[index];

                                    // Bit j sits in byte j / 8 at position j % 8; for j = 10 that
                                    // is byte 1, mask 4.
                                    if ((regevent.slice[j / 8] & (1 << j % 8)) != 0)
                                    {
                                        blockPanel.SetValues(blockPanel.GetUintValue(0)
                                                             | imos.MatrixRow[blockPanel.CZGBlock.Address].OutputBits, 0);

                                        // The flag turns on once any active signal sets a bit of
                                        // the block's OutputFixMask, and only if the block has at
                                        // least one circuit.
                                        if (!setAllBitSrab)
                                            setAllBitSrab = blockPanel.CZGBlock.Circuits.Any(t =>
                                                                                             (blockPanel.CZGBlock.OutputFixMask & imos.MatrixRow[blockPanel.CZGBlock.Address].OutputBits ) != 0);
                                    }
                                }
                                index++;
                            }
                    }

                    // When that happened, the panel of the SrabBits block gets the SrabBits
                    // circuit mask ORed onto its computed value.
                    if (setAllBitSrab)
                        foreach (BlockPanel bp in m_BlockPanels)
                            if (bp.CZGBlock == m_Terminal.Config81.Soft.SrabBits.Block)
                                bp.SetValues(bp.GetUintValue(0) | m_Terminal.Config81.Soft.SrabBits.CircuitSetMask, 0);
                }
                else if (regevent.Owner is Registrator_3_0_0_0 || regevent.Owner is Registrator_3_0_0_1)
                {
                    bool setAllBitSrab = false;

                    foreach (BlockPanel blockPanel in m_BlockPanels)
                    {
                        blockPanel.SetValues(0, 0);
                        int index = 0;

                        for (int j = 0; j < regevent.Owner.RegDatas.Count; j++)
                        {
                            if (regevent.Owner.RegDatas[j].GroupNo == 1)
                            {
                                if (regevent.Owner.RegDatas[j].Enable)
                                {
                                    var imos = m_Terminal.Config81.Matrix[index];

                                    if ((regevent.slice[j / 8] & (1 << j % 8)) != 0)
                                    {
                                        blockPanel.SetValues(blockPanel.GetUintValue(0)
                                                             | imos.MatrixRow[blockPanel.CZGBlock.Address].OutputBits, 0);

                                        if (!setAllBitSrab)
                                            setAllBitSrab = blockPanel.CZGBlock.Circuits.Any(t =>
                                                                                             (blockPanel.CZGBlock.OutputFixMask & imos.MatrixRow[blockPanel.CZGBlock.Address].OutputBits) != 0);
                                    }
                                }
                                index++;
                            }
                        }
                    }

                    if (setAllBitSrab)
                        foreach (BlockPanel bp in m_BlockPanels)
                            if (bp.CZGBlock == m_Terminal.Config81.Soft.SrabBits.Block)
                                bp.SetValues(bp.GetUintValue(0) | m_Terminal.Config81.Soft.SrabBits.CircuitSetMask, 0);
                }
            }
            catch (Exception exp)
            {
                // Any exception during decoding is logged rather than rethrown, so panels updated
                // before it keep their new values.
                ARMLib.Debug.DebugManager.AppendDebugMessageWithLevel(Melrevio.Common.Properties.Resources.Melrevio_ARM_RegBlockStatesSetError + exp.Message + Environment.NewLine + exp.StackTrace, DebugLevel.Error);
            }
        }

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes the designer container, when one exists, before the base form.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegBlockStatesForm));
			this.SuspendLayout();
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "RegBlockStatesForm";
			this.ResumeLayout(false);
		}
	}
}
