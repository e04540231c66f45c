/*
 * Applies single edits to blocks and their circuits as commands run through ExecuteCommand. Most
 * methods first compare the new value with the current one and return early when nothing changes.
 * The assignment then runs inside a command action with a formatted description, and afterwards
 * the view is refreshed and CZGConfig.BlockList is notified where needed. Extended blocks follow
 * their parent's name, cassette and address. Bit-name edits can share one
 * BeginBatchChanging/EndBatchChanging pair. A console-address edit swaps addresses with the block
 * that already holds the requested one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.UUtils;
using NLog;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGForms
{
	public partial class BlocksView2 : CzgDocumentView2
	{
		#region ChangeCurrentBlockXXX

		private void ChangeCurrentBlockName(string newName)
		{
			// The ordinal comparison means a change of letter case alone still counts as a rename.
			if (CurrentBlock == null || string.CompareOrdinal(CurrentBlock.Name, newName) == 0)
			{
				return;
			}

			ExecuteCommand(
				Melrevio.CZGForms.Properties.Resources.BlocksView2_ChangeCurrentBlockName_Изменение_имени_блока__0__на__1_,
				CurrentBlock.Name, newName)
				.WithArguments(CurrentBlock, newName)
				.Action((argBlock, argNewName) =>
				{
					// The extended blocks are renamed before the parent, because Replace must
					// still see the parent's old name; for example, parent "B1" renamed to "B2"
					// turns "B1_x" into "B2_x". Every occurrence of the old name inside the
					// extended name is replaced.
					argBlock.ExtendedBlocks.Each(x =>
					{
						x.OwnerBlock = argBlock;
						x.Name = x.Name.Replace(argBlock.Name, argNewName);
					});
					argBlock.Name = argNewName;
				});
			// These calls run after the command, so the view and the digital-block listeners see
			// the new name.
			UpdateView();
			CZGConfig.BlockList.OnDigitalBlockUpdate();
		}

		private void ChangeBlockCassette(CzgBlock2 block, LzgCassette newCassette)
		{
			if (block.Cassette == newCassette)
			{
				return;
			}

			// A returned address of 0 is taken to mean the target cassette has no free address for
			// this library block, and the change is refused.
			int newAddress = CZGConfig.BlockList.GetFirstFreeAddressInCassette(newCassette, block.LzgBlock);
			if (newAddress == 0)
			{
				MessageBox.Show(
					Melrevio.CZGForms.Properties.Resources.BlocksView2_ChangeBlockCassette_Ошибка_при_изменении_кассеты__в_кассете_нет_свободных_адресов_,
					Melrevio.CZGForms.Properties.Resources.BlocksView2_ChangeBlockCassette_Изменение_кассеты_блока,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			ExecuteCommand(
				Melrevio.CZGForms.Properties.Resources.BlocksView2_ChangeBlockCassette_Изменение_кассеты_блока__0_,
				block.Name)
				.WithArguments(block, newCassette, newAddress)
				.Action((argBlock, argNewCassette, argNewAddress) =>
					{
						// The extended blocks of the block argument are moved together with it.
						argBlock.ExtendedBlocks.Each(x =>
						{
							x.Cassette = argNewCassette;
							// Each extended block takes the other address of the parent's pair:
							// new address 4 gives 3, and new address 5 gives 6.
							x.BlockAddress = argNewAddress + (argNewAddress % 2 == 0 ? -1 : 1);
						});
						argBlock.Cassette = argNewCassette;
						argBlock.BlockAddress = argNewAddress;
						// This recalculation runs after the parent's own address is set, so it
						// works from the new address.
						if (argBlock is CzgWaveFaultCalcBlock czgWaveFaultCalcBlock)
							czgWaveFaultCalcBlock.RecalculateBlockAddressForWaveIzmerBlocks();
					}
				);
			// Any pending cell edit in the general-parameters grid is committed before that grid
			// is refreshed.
			dataGrdVwBlockGeneralParameters.EndEdit();
			UpdateCurrentBlockParametersView();
			CZGConfig.BlockList.OnDigitalBlockUpdate();
		}

		private void ChangeCurrentBlockAddress(int newAddress)
		{
			// Unlike the cassette change, this method does not refresh the view or notify
			// BlockList afterwards.
			if (CurrentBlock == null || CurrentBlock.BlockAddress == newAddress)
			{
				return;
			}

			ExecuteCommand(
				Melrevio.CZGForms.Properties.Resources.BlocksView2_ChangeCurrentBlockAddress_Изменение_адреса_блока__0__на__1_,
				CurrentBlock.Name, newAddress)
				.WithArguments(CurrentBlock, newAddress)
				.Action((argBlock, argAddress) =>
					{
						if (argBlock.ExtendedBlocks.Any())
						{
							// Extended blocks use the same pairing rule as in ChangeBlockCassette:
							// an even address gives the address below it, and an odd address gives
							// the one above it.
							argBlock.ExtendedBlocks.Each(x => x.BlockAddress = argAddress + (argAddress % 2 == 0 ? -1 : 1));
						}

						argBlock.BlockAddress = argAddress;
					}
				);
		}

		void ChangeCurrentBlockBitName(CzgDigitalBlock block, int bitIndex, string newName, bool changing = false)
		{
			if (block == null)
				return;

			// Electronic keys are numbered in one run across every virtual block whose library
			// name contains "VInput_OpKeys".
			var virtBlocks = block.Owner.VirtualBlocks.Where(x => x.LzgName.Contains("VInput_OpKeys")).ToList();

			// The key index is bitIndex plus the circuit counts of the virtual blocks listed
			// before this one. For example, if two earlier blocks have 8 circuits each, bit 2 maps
			// to key 18. If the block is not in the list, IndexOf returns -1, Take gives nothing,
			// and the index equals bitIndex.
			int eKeyIndex = bitIndex + virtBlocks.Take(virtBlocks.IndexOf(block)).OfType<CzgDigitalBlock>().Sum(x => x.CircuitCount);

			var curCircuit = block.Circuits[bitIndex];

			if (string.CompareOrdinal(curCircuit.Name, newName) == 0)
				return;

			// When changing is true, the caller has already opened a batch and will close it, so
			// this method does not open another.
			if(!changing)
				CZGConfig.BlockList.BeginBatchChanging();

			ExecuteCommand(
				string.Format(CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.BlocksView2_ChangeCurrentBlockBitName_Изменение_имени_бита___0__блока__1__на__2_, curCircuit.Index + 1, block.Name, newName),
				() =>
				{
					block.Circuits[bitIndex].Name = newName;
					// The electronic key name is mirrored only when CurrentBlock, and not the
					// block argument, is one of the operator-key virtual blocks.
					if (virtBlocks.Any(x => x == CurrentBlock))
						block.Owner.Owner.ElectronicKeysSettings.ElectronicKeyList[eKeyIndex].Name = newName;
				});

			if (!changing)
				CZGConfig.BlockList.EndBatchChanging();
		}

		void ChangeCurrentBlockBitRelay(CzgDigitalBlock block, int bitIndex, bool newValue)
		{
			if (block == null || block.Circuits[bitIndex].Relay == newValue)
				return;

			var curCircuit = block.Circuits[bitIndex];

			// The circuit object itself is passed as the command argument, so the action changes
			// that same circuit.
			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.BlocksView2_ChangeCurrentBlockBitRelay_Изменение_реле_бита___0__блока__1_,
					curCircuit.Index + 1,
					block.Name)
					.WithArguments(curCircuit, newValue)
					.Action((argCircuit, argRelay) =>
						{
							argCircuit.Relay = argRelay;
						}
					);
		}

		private void ChangeLzgBlock(CzgBlock2 block, LzgBlock2 lzgBlock)
		{
			if (block.LzgBlock == lzgBlock)
			{
				return;
			}
			LzgSensorSmv2 newSV;
			// A sensor library block is refused when another block of the same type already uses a
			// sensor whose software compatibility flag differs; the block being edited is
			// excluded before checking.
			if ((newSV = lzgBlock as LzgSensorSmv2) != null &&
			    CZGConfig.BlockList.Where(x => x.BlockType == lzgBlock.BlockType && x != block).Any(
				    x => x.BlockType == lzgBlock.BlockType && x.LzgBlock is LzgSensorSmv2 smv &&
				         newSV.IsSoftwareCompatibility != smv.IsSoftwareCompatibility))
			{
				// блок не выбирается если уже выбран блок ТЧ выборки
				Common.Common.ShowError(string.Format(Melrevio.CZGForms.Properties.Resources.BlockSelectError, lzgBlock.Name), MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				// After a refusal, the view is refreshed while the block keeps its previous
				// library block.
				UpdateView();
				return;
			}


			ExecuteCommand(
						Melrevio.CZGForms.Properties.Resources.BlocksView2_ChangeLzgBlock_Изменение_библиотечного_блока_).
						WithArguments(block, lzgBlock).
						Action((blockParam, lzgBlockParam) => blockParam.LzgBlock = lzgBlockParam);
			UpdateView();
			// Replacing the library block can change the block's circuits, so the recept circuit
			// list is rebuilt and digital-block listeners are notified.
			CZGConfig.BlockList.UpdateReceptCircuitList(false);
			CZGConfig.BlockList.OnDigitalBlockUpdate();
		}

		private void ChangeConsoleAddress(CzgESwitchKeysBlock block, int consoleAddress)
		{
			if (block == null || block.ConsoleAddress == consoleAddress)
			{
				return;
			}

			// This looks for any ESwitchKeys block that already uses the requested console
			// address; the result is null when the address is free.
			var blockWhoseConsoleAddrEqualNewVal = CZGConfig.BlockList.OfType<CzgESwitchKeysBlock>().FirstOrDefault(x => x.ConsoleAddress == consoleAddress);
			var bufferNewAddr =
				Enumerable.Range(1, 255).FirstOrDefault(x => CZGConfig.BlockList.OfType<CzgESwitchKeysBlock>().Where(y => y != blockWhoseConsoleAddrEqualNewVal).All(z => x != z.ConsoleAddress));
			// The old address is captured before the command runs so that the other block can
			// receive it. For example, if block A has 3 and block B has 5, requesting 5 for A
			// leaves A at 5 and B at 3.
			var newSwapAdr = block.ConsoleAddress;
			if (blockWhoseConsoleAddrEqualNewVal == null)
			{

				// выбранный блок может и не меняться
				ExecuteCommand(
					Melrevio.CZGForms.Properties.Resources.BlocksView2_ChangeLzgBlock_Изменение_библиотечного_блока_).
					WithArguments(block, consoleAddress).
					Action((blockParam, consoleAddrParam) => { blockParam.ConsoleAddress = consoleAddrParam;});

			}
			else
			{

				ExecuteCommand(
					Melrevio.CZGForms.Properties.Resources.BlocksView2_ChangeLzgBlock_Изменение_библиотечного_блока_).
					WithArguments(block, consoleAddress).
					Action((blockParam, consoleAddrParam) =>
					{
						blockParam.ConsoleAddress = consoleAddrParam;
						blockWhoseConsoleAddrEqualNewVal.ConsoleAddress = newSwapAdr;
					});
			}
			// The console list is re-sorted after either branch, because an address has changed.
			CZGConfig.ESwitchKeyBlockParameters.SortImosConsoleEck();
		}

		private void ChangeEthernetInterfaceSv(CzgSvBlock block, CZGInterface czgInterface)
		{
			if (czgInterface == null || block == null)
			{
				return;
			}
			ExecuteCommand(Properties.Resources.NetworkInterfaceChangeSv).Action(
				() =>
				{
					block.EhtInterface = czgInterface;
				});
			// Interface presence is recomputed after the new interface is assigned, and then the
			// parameter panel is redrawn to match.
			CZGConfig.UpdateInterfacesPresence();
			UpdateCurrentBlockParametersView();
		}

		private void ChangeReceptCircuitsWorkDt(IList<CzgReceptBlockCircuit2> circuits, TimeSpan newWorkDt)
		{
			// Null, empty or already-equal lists skip the command, so no empty undo step is
			// recorded.
			if (circuits == null || !circuits.Any() ||
			    circuits.All(item => item.WorkDt == newWorkDt))
			{
				return;
			}

			ExecuteCommand(
					Melrevio.CZGForms.Properties.Resources.BlocksView2_ChangeReceptCircuitsWorkDt_Изменение_сраб_DT_приёмных_цепей_)
				.WithArguments(circuits, newWorkDt)
				.Action((circuitsParam, workDtParam) =>
					{
						foreach (CzgReceptBlockCircuit2 item in circuitsParam)
						{
							item.WorkDt = workDtParam;
						}
					}
				);

			// A single-circuit edit is assumed to be already shown by the cell being edited, so
			// the full parameter view is refreshed only for multi-circuit edits.
			if (circuits.Count > 1)
				UpdateCurrentBlockParametersView();
		}

		private void ChangeReceptCircuits(CzgDigitalBlock czgDigitalBlock, CzgProgrammableValue czgProgrammableValue)
		{
			// A block with no circuits passes this check, because All returns true on an empty
			// sequence, so nothing is executed.
			if (czgDigitalBlock.Circuits.All(x => x.SettingsTemplate == czgProgrammableValue))
				return;
			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.ProgrammedInputsParameterEditing, () =>
			{
				// UpdateCircuits applies the template to the whole circuit list inside one
				// command, giving a single undo step.
				UpdateCircuits(czgDigitalBlock.Circuits, czgProgrammableValue);
			});
		}

		private void ChangeReceptCircuitsThreshold(CzgDigitalBlockCircuit circuit, int value)
		{
			if (circuit == null || circuit.Threshold == value)
			{
				return;
			}

			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.ProgrammedInputsParameterEditing)
				.WithArguments(circuit, value)
				.Action((circuitParam, val) =>
					{
						circuit.Threshold = val;
					}
				);
		}

		private void ChangeReceptCircuitsReleaseThreshold(CzgDigitalBlockCircuit circuit, int value)
		{
			if (circuit == null || circuit.ReleaseThreshold == value)
			{
				return;
			}

			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.ProgrammedInputsParameterEditing)
				.WithArguments(circuit, value)
				.Action((circuitParam, val) =>
					{
						circuit.ReleaseThreshold = val;
					}
				);
		}

		private void ChangeReceptCircuitsStartImpulsVoltage(CzgDigitalBlockCircuit circuit, int value)
		{
			if (circuit == null || circuit.StartImpulsVoltage == value)
			{
				return;
			}

			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.ProgrammedInputsParameterEditing)
				.WithArguments(circuit, value)
				.Action((circuitParam, val) =>
					{
						circuit.StartImpulsVoltage = val;
					}
				);
		}

		private void ChangeReceptCircuitsRestartImpulsVoltage(CzgDigitalBlockCircuit circuit, int value)
		{
			if (circuit == null || circuit.RestartImpulsVoltage == value)
			{
				return;
			}

			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.ProgrammedInputsParameterEditing)
				.WithArguments(circuit, value)
				.Action((circuitParam, val) =>
					{
						circuit.RestartImpulsVoltage = val;
					}
				);
		}

		private void ChangeReceptCircuitsCurrentDuration(CzgDigitalBlockCircuit circuit, int value)
		{
			if (circuit == null || circuit.CurrentDuration == value)
			{
				return;
			}

			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.ProgrammedInputsParameterEditing)
				.WithArguments(circuit, value)
				.Action((circuitParam, val) =>
					{
						circuit.CurrentDuration = val;
					}
				);
		}

		private void ChangeReceptCircuitsCurrentAmp(CzgDigitalBlockCircuit circuit, int value)
		{
			if (circuit == null || circuit.CurrentAmp == value)
			{
				return;
			}

			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.ProgrammedInputsParameterEditing)
				.WithArguments(circuit, value)
				.Action((circuitParam, val) =>
					{
						circuit.CurrentAmp = val;
					}
				);
		}

		private void ChangeReceptCircuitsTriggeredCurrent(CzgDigitalBlockCircuit circuit, double value)
		{
			// The tolerance is Double.Epsilon, so only values that are practically identical count
			// as unchanged.
			if (circuit == null || Math.Abs(circuit.TriggeredCurrent - value) < Double.Epsilon)
			{
				return;
			}

			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.ProgrammedInputsParameterEditing)
				.WithArguments(circuit, value)
				.Action((circuitParam, val) =>
					{
						circuit.TriggeredCurrent = val;
					}
				);
		}

		private void ChangeReceptCircuitsUnTriggeredCurrent(CzgDigitalBlockCircuit circuit, double value)
		{
			// The same near-exact comparison as for TriggeredCurrent is used here.
			if (circuit == null || Math.Abs(circuit.UnTriggeredCurrent - value) < Double.Epsilon)
			{
				return;
			}

			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.ProgrammedInputsParameterEditing)
				.WithArguments(circuit, value)
				.Action((circuitParam, val) =>
					{
						circuit.UnTriggeredCurrent = val;
					}
				);
		}

		private void ChangeReceptCircuitsSettingsTemplateCurrent(CzgDigitalBlockCircuit circuit, CzgProgrammableValue value)
		{
			if (circuit == null || circuit.SettingsTemplate == value)
			{
				return;
			}

			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.ProgrammedInputsParameterEditing)
				.WithArguments(circuit, value)
				.Action((circuitParam, val) =>
					{
						circuit.SettingsTemplate = val;
					}
				);
			// The template combo box is refreshed after the command so it shows the newly assigned
			// template.
			UpdateComboBoxSettingsTemplate();
		}

		private void ChangeReceptCircuitsImpulse(CzgReceptBlockCircuit2 circuit, bool value)
		{
			if (circuit == null || circuit.Impulse == value)
			{
				return;
			}

			ExecuteCommand(Melrevio.CZGForms.Properties.Resources.BlocksView2_ChangeReceptCircuitImpulse)
				.WithArguments(circuit, value)
				.Action((circuitParam, impulse) =>
					{
						circuit.Impulse = impulse;
					}
				);
		}

		#endregion
	}
}
