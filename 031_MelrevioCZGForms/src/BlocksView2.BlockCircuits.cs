/*
 * Fills the block-circuit grid, the switchgear-module grid and the settings-template combo box
 * from CZGConfig, and applies a chosen programmable value to a set of circuits. It also sorts the
 * block list for display and maps list-view items to blocks through their Tag. Every grid and
 * combo update reads shared configuration (ProgrammableValues, PhysicalValueList, CzgVersion,
 * BlockList). The edit or selection handler is detached before rebinding and attached again
 * afterwards, so the handler does not process values set by code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.PhysicalValuesContainer;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib;
using Syrotec.AltFXtension;
using WeifenLuo.WinFormsUI.Docking;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG;
using System.Collections.ObjectModel;
using ProgrammableValueItem = System.Collections.Generic.KeyValuePair<string, Melrevio.CZGLib.CZG2.CzgProgrammableValue>;
using PhysicalValueItem = System.Collections.Generic.KeyValuePair<string, Melrevio.CZGLib.CZG.IPhysicalValue>;
using CZGVersion = Melrevio.CZGLib.CZG.Version.CZGVersion;

namespace Melrevio.CZGForms
{
	// ReSharper disable UnusedMember.Global
	public partial class BlocksView2 : CzgDocumentView2
	{
		private void UpdateColumnPresetDIBlocks()
		{
			// The edit handler is detached while the combo column gets a fresh list and is
			// attached again after, so any CellEndEdit raised during rebinding is not processed.
			dataGrdVwBlockBits.CellEndEdit -= dataGrdVwBlockBits_CellEndEdit;

			columnPresetDIBlocks.DataSource = CZGConfig.ProgrammableValues.Select(x => new ProgrammableValueItem(x.Name, x)).ToList();
			
			dataGrdVwBlockBits.CellEndEdit += dataGrdVwBlockBits_CellEndEdit;
		}

		private void UpdatePresetDIColumn()
		{
			dataGridViewSwitchgearControl.CellEndEdit -= dataGridViewSwitchgearControl_CellEndEdit;
			
			presetDIColumn.DataSource = CZGConfig.ProgrammableValues.Select(x => new ProgrammableValueItem(x.Name, x)).ToList();

			dataGridViewSwitchgearControl.CellEndEdit += dataGridViewSwitchgearControl_CellEndEdit;
		}

		private void UpdateComboBoxSettingsTemplate()
		{
			// A hidden panel is not refreshed.
			if (!panelSettingsTemplate.Visible) return;

			// The current selection is saved before the data source is replaced, so it can be
			// restored below.
			var @params = comboBoxSettingsTemplate.SelectedValue as CzgProgrammableValue;
			comboBoxSettingsTemplate.SelectedValueChanged -= comboBoxSettingsTemplate_SelectedValueChanged;

			// загружаем источник данных
			var sourceData = GetSettingsTemplateDataSource();
			// An empty source leaves the combo's old data in place.
			if (!sourceData.Any()) return;
			
			comboBoxSettingsTemplate.DataSource = sourceData;

			// The old selection is kept only if it is still in ProgrammableValues. Otherwise the
			// first circuit's template of a supply-and-control block is used. Failing that
			// (another block type, no circuits or a null template), the first programmable value
			// is used.
			comboBoxSettingsTemplate.SelectedValue = @params != null && CZGConfig.ProgrammableValues.Contains(@params) 
				? @params 
				: ((CurrentBlock as CzgSupplyAndControlBlock)?.Circuits.FirstOrDefault())?.SettingsTemplate ?? CZGConfig.ProgrammableValues.FirstOrDefault();

			comboBoxSettingsTemplate.SelectedValueChanged += comboBoxSettingsTemplate_SelectedValueChanged;
		}

		private void UpdateSwitchgearControlBlock(CzgSwitchgearControlBlock digitalBlock)
		{
			// Any open edit is cancelled before the row count changes, so it is not committed into
			// a row that is being rewritten.
			dataGridViewSwitchgearControl.CancelEdit();
			dataGridViewSwitchgearControl.RowCount = digitalBlock.Modules.Count;

			foreach (var module in digitalBlock.Modules)
			{
				var index = module.Index;
				// Filling stops at the first module whose Index has no row. Modules are therefore
				// expected to carry indexes 0..Count-1.
				if (dataGridViewSwitchgearControl.RowCount <= index)
					return;

				dataGridViewSwitchgearControl[0, index].Value = (index + 1).ToString(CultureInfo.CurrentCulture);
				dataGridViewSwitchgearControl[1, index].Value = module.Name;
				dataGridViewSwitchgearControl[columnStateOutRelay.Index, index].Value = module.StateOutRelayCircuit.Name;
				dataGridViewSwitchgearControl[columnStateDiscreteInput.Index, index].Value = module.StateDiscreteInputCircuit.Name;
				dataGridViewSwitchgearControl[columnModuleErrors.Index, index].Value = module.ModuleErrorsCircuit.Name;
				dataGridViewSwitchgearControl[columnDelaysDiscreteInput.Index, index].Value = module.DelaysDiscreteInput.Name;
				dataGridViewSwitchgearControl[columnInverseDV.Index, index].Value =
					module.StateDiscreteInputCircuit.Inverse;
				dataGridViewSwitchgearControl[columnMaxWorkDtUUK.Index, index].Value =
					module.StateDiscreteInputCircuit.MaxWorkDt_UUK;
				dataGridViewSwitchgearControl[columnWorkDtUUK.Index, index].Value =
					module.StateDiscreteInputCircuit.WorkDt_UUK;

				dataGridViewSwitchgearControl.CellEndEdit -= dataGridViewSwitchgearControl_CellEndEdit;
				// Only physical values in the module owner's unit are offered. The "None" entry
				// sits at position 0 with a null value, so a null DelaysOutRelay shows as None.
				// The list is assigned to the whole column on each pass.
				var list = CZGConfig.PhysicalValueList.Where(x => x.Value.Unit == module.Owner.Unit).Select(x => new PhysicalValueItem(x.Value.Name, x.Value)).ToList();
				list.Insert(0, new PhysicalValueItem(Properties.Resources.BlocksView2_None, null));
				columnDelaysOutRelay.DataSource = list;
				dataGridViewSwitchgearControl[columnDelaysOutRelay.Index, index].Value = module.DelaysOutRelay;
				dataGridViewSwitchgearControl.CellEndEdit += dataGridViewSwitchgearControl_CellEndEdit;

				dataGridViewSwitchgearControl[presetDIColumn.Index, index].Value = 
					module.StateDiscreteInputCircuit.SettingsTemplate;

				// The preset column is shown only for switchgear group 1.
				dataGridViewSwitchgearControl.Columns[presetDIColumn.Index].Visible = digitalBlock.SgrGroup == 1;
			}
		}

		/// <summary>
		/// Inputs and outputs blocks also list their extended blocks. Their circuits continue the
		/// same row numbering, so 8 circuits plus one extended block of 8 fill rows 1..16. The grid
		/// must already have enough rows, because filling stops at the first circuit without a row.
		/// </summary>
		public void UpdateBlockCircuits(CzgDigitalBlock block)
		{
			int counter = 0;
			var blockList = new List<CzgDigitalBlock>();
			blockList.Add(block);
			if (block is CzgDigitalInputsBlock || block is CzgDigitalOutputsBlock)
				blockList.AddRange(block.ExtendedBlocks);

			foreach (var b in blockList)
			{
				// Circuits of the wave-fault input and output blocks are read-only. These column
				// settings apply to the whole column, so the ones left after the loop belong to
				// the last block in the list.
				var readOnly = b.In(CZGConfig.BlockList.WaveFaultBlock?.InputBlock, CZGConfig.BlockList.WaveFaultBlock?.OutputBlock);
				dataGrdVwBlockBits.Columns[columnBlockBitWorkDtInMs.Index].ReadOnly = readOnly;
				dataGrdVwBlockBits.Columns[columnBlockBitReturnDtInMs.Index].ReadOnly = readOnly;
				dataGrdVwBlockBits.CellEndEdit -= dataGrdVwBlockBits_CellEndEdit;
				dataGrdVwBlockBits.Columns[columnBitName.Index].ReadOnly = readOnly;
				dataGrdVwBlockBits.CellEndEdit += dataGrdVwBlockBits_CellEndEdit;
				dataGrdVwBlockBits.DefaultCellStyle.BackColor = readOnly
					? Features.ReadOnlyCellBackColor
					: Color.White;
				foreach (var bit in b.Circuits)
				{
					if (dataGrdVwBlockBits.RowCount <= counter) return;

					dataGrdVwBlockBits[0, counter].Value = (counter + 1).ToString();
					dataGrdVwBlockBits[1, counter].Value = bit.Name;

					var bitRelay = bit as CzgRelayBlockCircuit;
					var recept = bit as CzgReceptBlockCircuit2;
					dataGrdVwBlockBits[ColumnRelay.Index, counter].Value = bitRelay != null && bitRelay.Relay;
					// Only receive circuits have a work delay. Any other circuit shows 0, and its
					// cell is locked.
					dataGrdVwBlockBits[columnBlockBitWorkDtInMs.Index, counter].Value = recept != null ? (int)recept.WorkDt.TotalMilliseconds : 0;
					dataGrdVwBlockBits[columnBlockBitWorkDtInMs.Index, counter].ReadOnly = recept == null | readOnly;
					// A relay's return delay takes precedence. For a circuit that is neither relay
					// nor receive circuit, the cell keeps whatever value it had before.
					if (bitRelay != null)
					{
						dataGrdVwBlockBits[columnBlockBitReturnDtInMs.Index, counter].Value = (int) bitRelay.ReturnDt.TotalMilliseconds;
					}
					else if (recept != null)
					{
						dataGrdVwBlockBits[columnBlockBitReturnDtInMs.Index, counter].Value = (int) recept.ReturnDt.TotalMilliseconds;
					}

					if (clmnPulse.Visible)
					{
						// A non-receive circuit gets a null pulse value.
						dataGrdVwBlockBits[clmnPulse.Index, counter].Value = recept?.Impulse;
						if (clmnPulse.ReadOnly) 
							dataGrdVwBlockBits[clmnPulse.Index, counter].Style.BackColor = Features.ReadOnlyCellBackColor;
					}

#pragma warning disable 612
					if (b.ProgrammedInputSupport && CZGConfig.CzgVersion >= (CZGVersion)"4.5.0.9" && CZGConfig.CzgVersion < (CZGVersion)"4.5.1.1")
					{
						dataGrdVwBlockBits[clmnThreshold.Index, counter].Value = bit.Threshold;
						dataGrdVwBlockBits[clmnReleaseThreshold.Index, counter].Value = bit.ReleaseThreshold;
						dataGrdVwBlockBits[clmnStartImpulsVoltage.Index, counter].Value = bit.StartImpulsVoltage;
						dataGrdVwBlockBits[clmnRestartImpulsVoltage.Index, counter].Value = bit.RestartImpulsVoltage;
						dataGrdVwBlockBits[clmnCurrentDuration.Index, counter].Value = bit.CurrentDuration;
						dataGrdVwBlockBits[clmnCurrentAmp.Index, counter].Value = bit.CurrentAmp;
						dataGrdVwBlockBits[clmnTriggeredCurrent.Index, counter].Value = bit.TriggeredCurrent;
						dataGrdVwBlockBits[clmnUnTriggeredCurrent.Index, counter].Value = bit.UnTriggeredCurrent;	
					}
#pragma warning restore 612

					if (b.ProgrammedInputSupport && CZGConfig.CzgVersion >= (CZGVersion)"4.5.1.1")
						dataGrdVwBlockBits[columnPresetDIBlocks.Index, counter].Value = bit.SettingsTemplate;

					counter++;
				}
			}
		}

		/// <summary>
		/// A non-null value copies all eight electrical parameters into each circuit.
		/// SettingsTemplate is always assigned, so passing null clears the template link but leaves
		/// the parameters unchanged.
		/// </summary>
		public void UpdateCircuits(ReadOnlyCollection<CzgDigitalBlockCircuit> circuits, CzgProgrammableValue value)
		{
			if (value != null)
			{
				foreach (var bit in circuits)
				{
					bit.Threshold = value.Threshold;
					bit.ReleaseThreshold = value.ReleaseThreshold;
					bit.StartImpulsVoltage = value.StartImpulseVoltage;
					bit.RestartImpulsVoltage = value.RestartImpulseVoltage;
					bit.CurrentDuration = value.CurrentDuration;
					bit.CurrentAmp = value.CurrentAmp;
					bit.TriggeredCurrent = value.TriggeredCurrent;
					bit.UnTriggeredCurrent = value.UnTriggeredCurrent;
				}
			}

			foreach (var bit in circuits)
				bit.SettingsTemplate = value;
		}

		private List<KeyValuePair<string, CzgProgrammableValue>> GetSettingsTemplateDataSource()
		{
			var result = new List<KeyValuePair<string, CzgProgrammableValue>>();

			if (CZGConfig.CzgVersion < (CZGVersion)"4.5.1.1")
			{
				result.Add(new KeyValuePair<string, CzgProgrammableValue>(Properties.Resources.BlocksView2_Custom, null));
			}

			// With no programmable values, the result is either just "Custom" or empty. An empty
			// result makes UpdateComboBoxSettingsTemplate return early.
			if (CZGConfig.ProgrammableValues.Count == 0)
				return result;

			// заполняем источник данных
			result.AddRange(
				CZGConfig.ProgrammableValues.Select(a => new KeyValuePair<string, CzgProgrammableValue>(a.Name, a)).ToList()
				);
			return result;
		}

		private IEnumerable<CzgBlock2> GetBlocksSortedByName()
		{
			// Virtual blocks are removed before sorting and appended afterwards, grouped as
			// virtual inputs, virtual analog inputs, then output virtual blocks. Virtual blocks of
			// any other type are not returned.
			var blockList2 = CZGConfig.BlockList.Except(CZGConfig.BlockList.VirtualBlocks).ToList();
			blockList2.Sort((b1, b2) =>
			{
				// Blocks without a cassette sort last.
				if (b1.Cassette == null)
					return b2.Cassette == null ? 0 : 1;
				
				if (b2.Cassette == null)
					return -1;
				
				// Ties are broken in order by cassette sort index, leading letters, first number
				// and plain ordinal name, so "DI2" comes before "DI10".
				var prefix = b1.Cassette.IndexForSortName - b2.Cassette.IndexForSortName;
				if (prefix != 0)
					return prefix;

				prefix = string.CompareOrdinal(GetBlockNameLiteralPrefix(b1.Name), GetBlockNameLiteralPrefix(b2.Name));
				if (prefix != 0)
					return prefix;

				var suffix = GetBlockNameNumberSuffix(b1.Name) - GetBlockNameNumberSuffix(b2.Name);
				if (suffix != 0)
					return suffix;

				var r = string.CompareOrdinal(b1.Name, b2.Name);
				// When names still tie, the shorter name comes first even against the ordinal
				// order. For example, "DI01a" against "DI1": the ordinal result is negative, but
				// "DI01a" is longer, so the method returns 1 and "DI1" comes first.
				if (r < 0 && b1.Name.Length > b2.Name.Length)
					return 1;

				if (r > 0 && b1.Name.Length < b2.Name.Length)
					return -1;

				return r;
			});

			return blockList2
				.Concat(CZGConfig.BlockList.VirtualBlocks.OfType<CzgVirtualInputsBlock>())
				.Concat(CZGConfig.BlockList.VirtualBlocks.OfType<CzgVirtualAnalogInputBlock>())
				.Concat(CZGConfig.BlockList.VirtualBlocks.OfType<CzgOutputVirtualBlock>());
		}

		private static int GetBlockNameNumberSuffix(string blockName)
		{
			// This matches the first run of digits anywhere in the name, not only at the end, so
			// "K12A3" gives 12. A name without digits gives 0.
			var match = Regex.Match(blockName, @"(?<NumberSuffix>\d+)");
			if (match.Success)
			{
				var s = match.Groups["NumberSuffix"].Value;
				return int.Parse(s);
			}
			return 0;
		}

		private static string GetBlockNameLiteralPrefix(string blockName)
		{
			// These are the leading non-digit characters. A name that starts with a digit gives an
			// empty prefix.
			var match = Regex.Match(blockName, @"^(?<LiteralPrefix>\D+)");
			return match.Success ? match.Groups["LiteralPrefix"].Value : string.Empty;
		}

		private ListViewItem GetBlockListItem(CzgBlock2 block)
		{
			// The item is found by the reference stored in Tag, with a linear scan. Null is
			// returned when the block has no item.
			return lstVwBlocks.Items.Cast<ListViewItem>().FirstOrDefault(itm => itm.Tag == block);
		}

		private static CzgBlock2 GetListItemBlock(ListViewItem blockItem)
		{
			return blockItem.Tag as CzgBlock2;
		}

		private IList<CzgBlock2> GetSelectedBlocks()
		{
			return lstVwBlocks.SelectedItems.Cast<ListViewItem>().Select(itm => (CzgBlock2)itm.Tag).ToList();
		}

		private void SetSelectedBlocks(IEnumerable<CzgBlock2> blocks)
		{
			// The old selection is cleared first, and blocks without a list item are skipped.
			// Focus moves to the first selected item, so keyboard navigation starts there.
			lstVwBlocks.SelectedItems.Clear();
			foreach (var block in blocks)
			{
				var blockItem = GetBlockListItem(block);
				if (blockItem != null) blockItem.Selected = true;
			}
			if (lstVwBlocks.SelectedItems.Count > 0)
				lstVwBlocks.FocusedItem = lstVwBlocks.SelectedItems[0];
		}

		public override bool IsCzgCommandsTemplateRealized => true;
	}
}
