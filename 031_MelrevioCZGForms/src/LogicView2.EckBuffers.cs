/*
 * Keeps the logic scheme's electronic-key console elements in step with the configuration's
 * electronic-key blocks. SyncEckBufferReadyBits handles the non-LCD blocks, one
 * ESwitchKeyLogicElement per block matched by name. SyncLcdEckBufferReadyBits handles the first
 * LCD block with a single LcdESwitchKeyLogicElement, which may sit inside a HiddenContainer
 * subscheme. Both create a missing element at (50, 50) and push it down to a free spot, then grow
 * or shrink its outputs to match the button count. On first load they copy saved labels back into
 * the configuration, then rename outputs, relocate connectors and relink them by label. Both do
 * nothing when the element list is null or ECK is unsupported.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Crad.Windows.Forms.Actions;
using Melrevio.ARMLib;
using Melrevio.Common;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CzgServices;
using Melrevio.UUtils;
using ZedGraph;
using LogicEditor.Graph.LogicElements;
using static LogicEditor.Graph.LogicElements.LogicSchemeObject;
using static Melrevio.CZGLib.Features;
using Resources = Melrevio.Common.Properties.Resources;

namespace Melrevio.CZGForms
{
	public partial class LogicView2 : LogicViewForm
	{
		/// <summary>
		/// Runs only outside a batch change of the block list. Each non-LCD block is handled in
		/// turn, and a return inside the loop ends the whole sync, leaving later blocks for the
		/// next call.
		/// </summary>
		private void SyncEckBufferReadyBits()
		{
			if (!this.CZGConfig.BlockList.InBatchChanging && this.Elements != null && this.CZGConfig.ECKSupported())
			{
				var notLcdBlocks = this.CZGConfig.BlockList.ESwitchKeysBlocksNotLcd;
				// Clears every ESwitchKeyLogicElement when there are no non-LCD blocks, or when
				// more than one of them is marked EckRegBits; the loop below then rebuilds them
				// from the blocks.
				if (notLcdBlocks?.Any<CzgESwitchKeysBlock>() != true || this.Elements.Count((LogicSchemeElement x) => x is ESwitchKeyLogicElement eswitchKeyLogicElement2 && eswitchKeyLogicElement2.ReceptionChainElement == ReceptionChainElementType.EckRegBits) > 1) DeleteElementsRange(this.Elements.OfType<ESwitchKeyLogicElement>().ToList<ESwitchKeyLogicElement>(), true);
				using (var enumerator = notLcdBlocks.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						var czgBlock1 = enumerator.Current;

						{
							// The order of this button list sets the output order: button j is
							// compared with output j when outputs are inserted below.
							var eswitchs = czgBlock1.GetButtons(true, true);
							var eswitchsLogic = this.LogicScheme.Elements.OfType<ESwitchKeyLogicElement>().ToList<ESwitchKeyLogicElement>();
							// The element for this block is the first key element whose Name
							// equals the block's name.
							var receptCircuitsLogicElement = eswitchsLogic.FirstOrDefault((ESwitchKeyLogicElement x) => x.Name.Equals(czgBlock1.Name));
                            // Binds the found element to the current block instance, so the
                            // reference comparison in the surplus check below treats it as
                            // belonging to this block.
                            if (receptCircuitsLogicElement != null) receptCircuitsLogicElement.ESwitchKeysBlock = czgBlock1;
							if (receptCircuitsLogicElement?.ESwitchKeysBlock != null && receptCircuitsLogicElement.ESwitchKeysBlock.Name != czgBlock1.Name)
							{
								DeleteElement(Elements.FirstOrDefault(x => x.Equals(receptCircuitsLogicElement)));
								return;
							}

							// Each pass deletes at most one element not bound to this block. The
							// list is rebuilt every pass, so with 3 elements and 2 blocks the
							// first pass deletes one and the second pass finds 2 against 2 and
							// deletes nothing.
							if (eswitchsLogic.Count > notLcdBlocks.Count)
							{
								DeleteElement(eswitchsLogic.FirstOrDefault(x => !ReferenceEquals(x.ESwitchKeysBlock, czgBlock1)));
								this.SchemeChanged = true;
							}

							// A block with no buttons gets no element, and the loop moves on to
							// the next block.
							if (eswitchs.Count == 0)
							{
								DeleteElement(receptCircuitsLogicElement);
								this.SchemeChanged = true;
								continue;
							}

							if (receptCircuitsLogicElement == null)
							{
								// Width is fixed at 200, and height is one ImosDividerHeight per
								// button.
								var size = new Size(200, ImosDividerHeight * eswitchs.Count);
								receptCircuitsLogicElement = new ESwitchKeyLogicElement(new Point(50, 50), size)
								{
									Name = czgBlock1.Name,
									ReceptionChainElement = ReceptionChainElementType.EckBufferReadyBits,
									Config = CZGConfig,
									ESwitchKeysBlock = czgBlock1
								};
								AddElement(receptCircuitsLogicElement, false);
								// The element is placed at (50, 50) first, then shifted down until
								// it clears every non-flex element.
								receptCircuitsLogicElement.MoveTo(new Point(50, 50));
								this.SchemeChanged = true;
								MoveElementDownToFreePosition(receptCircuitsLogicElement, this.LogicScheme.Elements.Where(element => !element.IsFlex), true);
							}

							receptCircuitsLogicElement.Config = CZGConfig; // на случай, если префикс устройства поменялся, заново отображаем кастомный шильдик
							// Shows the console address through the SignalConsoleEck format, or 1
							// when the element has no block.
							receptCircuitsLogicElement.Tag = string.Format(CultureInfo.CurrentCulture, Resources.SignalConsoleEck, receptCircuitsLogicElement.ESwitchKeysBlock?.ConsoleAddress ?? 1);

							// Growing: an output is inserted at j whenever position j is missing
							// or its label differs from button j's SignalNameFsAddress.
							// Outputs.Count is reread each step, so insertions shift the old
							// outputs right. With labels [A, C] and buttons [A, B, C], j = 1
							// inserts an output at 1, which moves C to index 2, where it matches.
							if (receptCircuitsLogicElement.Outputs.Count < eswitchs.Count)
							{
								for (var j = 0; j < eswitchs.Count; j++)
								{
									if (j >= receptCircuitsLogicElement.Outputs.Count || eswitchs[j].SignalNameFsAddress != receptCircuitsLogicElement.Outputs[j].Label) receptCircuitsLogicElement.InsertOutput(j); // если при чтении из файла вывод поменяется местами с другим выводом
								}
							}

							// Shrinking removes only one output per call: the first whose label
							// differs from the button at the same index or lies past the end of
							// the button list. With [A, B, C] against [A, C], B goes; with [A, C,
							// D] against [A, C], D goes.
							if (receptCircuitsLogicElement.Outputs.Count > eswitchs.Count)
							{
								var labels = receptCircuitsLogicElement.Outputs.Select(x => x.Label).ToList();
								var configLabels = czgBlock1.GetButtons(true, true).Select(x => x.SignalNameFsAddress).ToList();
								for (var i = 0; i < labels.Count; i++)
								{
									if (i > configLabels.Count - 1 || !labels[i].Equals(configLabels[i]))
									{
										receptCircuitsLogicElement.RemoveOutput(receptCircuitsLogicElement.Outputs[i]);
										break;
									}
								}
							}

							// On first load the saved output labels win and are written into the
							// buttons. If the counts differ, the method returns with IsFirstLoad
							// still set, so the copy is retried on the next call.
							if (receptCircuitsLogicElement.IsFirstLoad)
							{
								if (eswitchs.Count != receptCircuitsLogicElement.Outputs.Count) return;
								for (var j = 0; j < eswitchs.Count; j++)
								{
									eswitchs[j].SignalNameFsAddress = receptCircuitsLogicElement.Outputs[j].Label;
								}

								receptCircuitsLogicElement.IsFirstLoad = false;
							}

							// i1 walks the outputs in button order. It covers every section button
							// with InpOutPosition first, then the first button of each
							// SectionButton entry whose first button has InpOutPosition. The
							// number of such buttons must not exceed Outputs.Count.
							var i1 = 0;
							foreach (var section in czgBlock1.Section)
							{
								foreach (var keysButtons in section.ESwitchKeysButton)
								{
									foreach (var buttons in keysButtons.Buttons.Where(x => x.InpOutPosition))
									{
										// The name is "Key: Position" when both parts are
										// non-blank, otherwise the two parts joined directly: "S1"
										// and "On" give "S1: On", while "S1" and "" give "S1".
										receptCircuitsLogicElement.Outputs[i1].InOutName = string.IsNullOrWhiteSpace(keysButtons.SectionButtonKeyName) || string.IsNullOrWhiteSpace(buttons.NamePositionKey) ? string.Format("{0}{1}", keysButtons.SectionButtonKeyName, buttons.NamePositionKey) : string.Format("{0}: {1}", keysButtons.SectionButtonKeyName, buttons.NamePositionKey);
										receptCircuitsLogicElement.Outputs[i1].IsEnableKeyButton = buttons.InpOutPosition;
										receptCircuitsLogicElement.Outputs[i1].Label = buttons.SignalNameFsAddress;
										i1++;
									}
								}
							}

							foreach (var sectionButton in czgBlock1.SectionButton)
							{
								foreach (var keysButtons in sectionButton.ESwitchKeysButton.Where(x => x.Buttons[0].InpOutPosition))
								{
									receptCircuitsLogicElement.Outputs[i1].InOutName = string.IsNullOrWhiteSpace(keysButtons.SectionButtonKeyName) ? string.Empty : keysButtons.SectionButtonKeyName;
									receptCircuitsLogicElement.Outputs[i1].IsEnableKeyButton = keysButtons.Buttons[0].InpOutPosition;
									receptCircuitsLogicElement.Outputs[i1].Label = keysButtons.Buttons[0].SignalNameFsAddress;
									i1++;
								}
							}

							// Connectors are laid out again for the final output list before
							// linking to other elements by matching labels.
							receptCircuitsLogicElement.RelocateConnectors();
							this.LogicScheme.LinkConnectorsOfElementByLabels(receptCircuitsLogicElement);
							receptCircuitsLogicElement.IsFirstLoad = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Does nothing only when a batch change is running while LCD blocks exist; with no LCD
		/// blocks it still proceeds, so leftover LCD elements can be removed.
		/// </summary>
		private void SyncLcdEckBufferReadyBits()
		{
			if (this.CZGConfig.BlockList.InBatchChanging && this.CZGConfig.BlockList.ESwitchKeysBlocksLcd?.Any() == true || this.Elements == null || !this.CZGConfig.ECKSupported()) return;

			var lcdCzgBlock = this.CZGConfig.BlockList.ESwitchKeysBlocksLcd?.FirstOrDefault();
			// The button count is the first LCD block's enabled-button count; with no LCD block it
			// falls back to the number of electronic keys in the settings.
			var buttons = lcdCzgBlock?.GetButtonsNoTypeButtonEnableCount ?? this.CZGConfig.ElectronicKeysSettings.ElectronicKeyList.Count;
			// A zero count deletes every LCD key element. A missing block or a zero count ends the
			// method here.
			if (buttons == 0) DeleteElementsRange(this.Elements.OfType<LcdESwitchKeyLogicElement>().ToList<LcdESwitchKeyLogicElement>(), true);
			if (lcdCzgBlock == null || buttons == 0) return;
			var container = LogicScheme.Elements.OfType<HiddenContainer>().FirstOrDefault();
			// The console element is searched by the SignalLcdEckConsole name, first in the first
			// HiddenContainer's subscheme and then at the top level.
			var el = container?.Subscheme.Elements.OfType<LcdESwitchKeyLogicElement>().FirstOrDefault(x => x.Name.Equals(Resources.SignalLcdEckConsole));
			el ??= LogicScheme.Elements.OfType<LcdESwitchKeyLogicElement>().FirstOrDefault(x => x.Name.Equals(Resources.SignalLcdEckConsole));
			var receptCircuitsLogicElement = el;
			if (receptCircuitsLogicElement == null)
			{
				var size = new Size(150, ImosDividerHeight * buttons);
				receptCircuitsLogicElement = new LcdESwitchKeyLogicElement(new Point(50, 50), size)
				{
					Name = Resources.SignalLcdEckConsole,
					ReceptionChainElement = ReceptionChainElementType.EckRegBits,
					Config = CZGConfig
				};
				
				// A new element is inserted before the first ESwitchKeyLogicElement, so the LCD
				// console comes ahead of the non-LCD consoles in element order; with none present
				// it is appended.
				if (this.Elements.Any(x => x is ESwitchKeyLogicElement)) InsertElement(receptCircuitsLogicElement, this.Elements.IndexOf(this.Elements.FirstOrDefault(x => x is ESwitchKeyLogicElement))); else AddElement(receptCircuitsLogicElement, false);
				receptCircuitsLogicElement.MoveTo(new Point(50, 50));
				this.SchemeChanged = true;
				MoveElementDownToFreePosition(receptCircuitsLogicElement, LogicScheme.Elements.Where(element => !element.IsFlex), true);
			}
			var buttonsNames = lcdCzgBlock.GetButtons(true, true);
			var count = 0;
			receptCircuitsLogicElement.Config = CZGConfig; // на случай, если префикс устройства поменялся, заново отображаем кастомный шильдик
			receptCircuitsLogicElement.Tag = Resources.SignalLcdEckConsole;

			// Padding: missing positions get empty outputs, and an output is inserted where an
			// existing one's CzgTag differs from the button's ImosAddress. The loop stops as soon
			// as the output count reaches the button count.
			if (receptCircuitsLogicElement.Outputs.Count < buttons)
			{
				var i = 0;
				while (i < buttons && receptCircuitsLogicElement.Outputs.Count < buttons)
				{
					if (i >= receptCircuitsLogicElement.Outputs.Count)
					{
						receptCircuitsLogicElement.AddEmptyOutput();
					}
					else
					{
						if ((string?)receptCircuitsLogicElement.Outputs[i]?.CzgTag != buttonsNames[i].ImosAddress)
							receptCircuitsLogicElement.InsertOutput(i); // если при чтении из файла вывод поменяется местами с другим выводом
					}

					i++;
				}
			}

			// Tags are refreshed only when the counts agree. Labels are taken from the
			// configuration except on first load, where the saved labels are kept for the
			// write-back below.
			if (receptCircuitsLogicElement.Outputs.Count == buttonsNames.Count)
			{
				for (var i = 0; i < buttonsNames.Count; i++)
				{
					receptCircuitsLogicElement.Outputs[i].CzgTag = buttonsNames[i].ImosAddress;
					if (!receptCircuitsLogicElement.IsFirstLoad) receptCircuitsLogicElement.Outputs[i].Label = buttonsNames[i].SignalNameFsAddress;
					
				}
			}

			var lcd = lcdCzgBlock.LzgBlock as LzgESwitchKeyBlock;
			// Only an LzgESwitchKeyBlock with IsINDBlock counts as an indicator; anything else
			// takes the non-indicator naming below.
			var isIndicate = lcd?.IsINDBlock ?? false;

			// Trimming starts at the first output whose tag no longer matches the enabled buttons'
			// ImosAddress list, or at index buttons when all earlier ones match. It then removes
			// Outputs.Count - buttons outputs from there. With buttons = 2, tags [a, x, b] and
			// labels [a, b], i = 1 and one output goes, leaving [a, b].
			if (receptCircuitsLogicElement.Outputs.Count > buttons)
			{
				var i = 0;
				var labels = buttonsNames.Where(x => x.InpOutPosition).Select(x => x.ImosAddress).ToArray();
				// OfType<string> skips outputs whose tag is null, so indexes here can drift from
				// output indexes when such outputs exist.
				var configLabels = receptCircuitsLogicElement.Outputs.Select(x => x.CzgTag).OfType<string>().ToList();
				for (var j = 0; j < configLabels.Count; j++)
				{
					if (j > buttons - 1 || !configLabels[j].Equals(labels[j]))
					{
						i = j;
						break;
					}
				}
				
				receptCircuitsLogicElement.RemoveRanageOutputAt(i, receptCircuitsLogicElement.Outputs.Count - buttons);
			}

			// Non-blank saved labels overwrite the buttons' signal names. A count mismatch returns
			// early and leaves IsFirstLoad set for a later retry.
			if (receptCircuitsLogicElement.IsFirstLoad)
			{
				var buttonsProp = lcdCzgBlock.GetButtons(true, true);
				if (buttonsProp.Count != receptCircuitsLogicElement.Outputs.Count) return;
				for (var j = 0; j < buttonsProp.Count; j++)
				{
					if (!string.IsNullOrWhiteSpace(receptCircuitsLogicElement.Outputs[j].Label)) buttonsProp[j].SignalNameFsAddress = receptCircuitsLogicElement.Outputs[j].Label;
				}

				receptCircuitsLogicElement.IsFirstLoad = false;
			}

			// count walks the outputs across enabled sections in button order. For non-indicator
			// blocks the label is read from buttonsNames[count], so this walk must follow the same
			// order as GetButtons.
			foreach (var sectionButton in lcdCzgBlock.Section)
			{
				foreach (var keysButtons in sectionButton.ESwitchKeysButton.Where(x => x.IsSectionEnabled))
				{
					foreach (var buttonName in keysButtons.Buttons.Where(x => x.InpOutPosition))
					{
						if (isIndicate) receptCircuitsLogicElement.Outputs[count].InOutName = string.IsNullOrWhiteSpace(keysButtons.SectionButtonKeyName) || string.IsNullOrWhiteSpace(buttonName.NamePositionKey) ? string.Format("{0}{1}", keysButtons.SectionButtonKeyName, buttonName.NamePositionKey) : string.Format("{0}: {1}", keysButtons.SectionButtonKeyName, buttonName.NamePositionKey);
						else
						{
							receptCircuitsLogicElement.Outputs[count].InOutName = buttonName.Owner.SectionButtonKeyName;
							receptCircuitsLogicElement.Outputs[count].Label = buttonsNames[count].SignalNameFsAddress;
						}
						receptCircuitsLogicElement.Outputs[count].IsEnableKeyButton = buttonName.InpOutPosition;
						count++;
					}
				}
			}

			receptCircuitsLogicElement.RelocateConnectors();
			this.LogicScheme.LinkConnectorsOfElementByLabels(receptCircuitsLogicElement);
		}
	}
}
