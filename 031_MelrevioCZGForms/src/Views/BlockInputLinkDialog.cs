/*
 * Lets the user link a block input either to an input circuit of a digital block or to a
 * logical-signal IMOS entry, both taken from a CzgConfig2. Each combo box starts with a "None"
 * entry. UpdateView runs whenever either selection changes and keeps the two choices exclusive by
 * resetting and disabling the other box. Callers read the result through SelectedImos,
 * SelectedBlock and SelectedBit, and can check CanBeShown first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms.Views
{
	public sealed partial class BlockInputLinkDialog : Form
	{
		private CzgConfig2 _config = null;
		private string _none = @"None";

		/// <summary>
		/// Rebuilt from the config on each access, and its order must match the names loaded into
		/// cbBlock after the None entry.
		/// </summary>
		public List<CzgDigitalBlock> BlockList => _config.BlockList.Where(b => b.BlockType.In(LzgBlockType2.DigitalBlock, LzgBlockType2.ExtendMemoryBlock, LzgBlockType2.ExtendedDigitalBlock, LzgBlockType2.RSTrigger))
			.OfType<CzgDigitalBlock>().ToList();

		public CzgImos2[] LogicalSignalImoses => _config.Matrix.ImosList.Where(
			item => item.DiscreteSignal != null && item.DiscreteSignal.SignalType == CzgDiscreteSignalType.LogicalSignal).ToArray();

		public bool CanBeShown => BlockList.Any() || LogicalSignalImoses.Any();

		public CzgImos2 SelectedImos
		{
			get => cbImos.SelectedItem as CzgImos2;
			set => cbImos.SelectedItem = (object) value ?? _none;
		}

		public CzgDigitalBlock SelectedBlock
		{
			// Index 0 is the None entry, so combo index 3 maps to BlockList[2].
			get => cbBlock.SelectedIndex <= 0 ? null : BlockList[cbBlock.SelectedIndex - 1];
			set
			{
				var index = BlockList.IndexOf(value);
				if (index < 0)
				{
					// A block not found in BlockList, null included, selects None.
					cbBlock.SelectedIndex = 0;
				}
				else
				{
					// Changing SelectedIndex raises SelectedValueChanged, which also runs
					// UpdateView.
					cbBlock.SelectedIndex = index + 1;
					if (SelectedBlock == null)
					{
						cbBlockInput.DataSource = null;
					}
					else
						UpdateView();
				}
			}
		}

		public int SelectedBit
		{
			// The value is the circuit's position in the list built by UpdateView, and -1 means no
			// block is selected.
			get => SelectedBlock != null ? (int) cbBlockInput.SelectedValue : -1;
			set
			{
				if (SelectedBlock != null) cbBlockInput.SelectedValue = value;
			}
		}

		public BlockInputLinkDialog(CzgConfig2 config)
		{
			InitializeComponent();
			_config = config;
			if (_config == null)
			{
				btnOk.Enabled = cbImos.Enabled = cbBlockInput.Enabled = cbBlock.Enabled = false;
			}
			else
			{
				cbBlock.Items.Clear();
				cbBlock.Items.Add(_none);
				cbBlock.Items.AddRange(BlockList.Select(b => b.Name).ToArray());
				cbImos.Items.Clear();
				cbImos.Items.Add(_none);
				// Configs below this version get no IMOS choice, so the box is hidden and the form
				// shrinks to the two panels' preferred heights.
				if (config.CzgVersion >= (CZGVersion) @"4.5.0.7")
					cbImos.Items.AddRange(LogicalSignalImoses);
				else
				{
					label3.Visible = cbImos.Visible = false;
					ClientSize = new System.Drawing.Size(ClientSize.Width,
						pnData.PreferredSize.Height + pnOk.PreferredSize.Height);
				}
			}
		}

		private void UpdateView()
		{
			if (SelectedBlock == null)
			{
				cbBlockInput.DataSource = null;
				cbBlockInput.Enabled = false;
				cbImos.Enabled = true;
				if (SelectedImos == null)
					cbBlock.Enabled = true;
				else
				{
					// Choosing an IMOS clears the block choice and locks the block box until IMOS
					// returns to None.
					cbBlock.SelectedItem = _none;
					cbBlock.Enabled = false;
				}
			}
			else
			{
				cbImos.SelectedItem = _none;
				cbImos.Enabled = false;

				cbBlockInput.DisplayMember = @"Value";
				cbBlockInput.ValueMember = @"Key";
				// Inputs of the block and of its extended blocks form one list, so two circuits A
				// and B show as "1 : A" and "2 : B" with keys 0 and 1.
				var blockCircuits = SelectedBlock.Circuits.Concat(SelectedBlock.ExtendedBlocks.SelectMany(b => b.Circuits)).OfType<CzgDigitalInputBlockCircuit>()
					.ToList();
				cbBlockInput.DataSource = blockCircuits.Select(c =>
				{
					var i = blockCircuits.IndexOf(c);
					return new KeyValuePair<int, string>(i, (i + 1) + @" : " + c.Name);
				}).ToList();
				cbBlockInput.Enabled = true;
			}
		}

		private void cbBlock_SelectedValueChanged(object sender, EventArgs e)
		{
			UpdateView();
		}

		private void cbImos_Format(object sender, ListControlConvertEventArgs e)
		{
			// Items are either IMOS objects or the None string.
			e.Value = e.ListItem is CzgImos2 item ? $@"{item.FSAddress}: {item.Name}" : _none;
		}

		private void cbImos_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateView();
		}
	}
}
