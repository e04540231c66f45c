/*
 * Writes each switch's signal sources and indexes as element parameters into the component's
 * section, after the base algorithm's output. Each switch owns four consecutive element slots. For
 * every slot it writes a source type code and a 1-based index for the state signals, enable
 * open/close, substitution sign and local control, with 0 meaning no signal. The index depends on
 * the source type: an Imos's own Index, a position in a list of Imos filtered by discrete signal
 * type, or a GOOSE entry's IndexInGoose. Receiver values are written once per switch, after its
 * four slots.
 */
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
	internal class CzgSwitchControlsSaveAlgorithm_4_5_1_1 : CzgSwitchControlsSaveAlgorithm_4_5_1_0
	{
		/// <summary>
		/// The base call runs first, so the parameters below are added to the section the base has
		/// already filled.
		/// </summary>
		protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSwitchControls czgComponent)
		{
			base.SaveComponentData(componentWriter, czgComponent);
			IETALWriter documentWriter = componentWriter.DocumentWriter;
			string sectionName = componentWriter.SectionName;
			int switchCount = czgComponent.Count;
			// Without an owning CzgConfig2 the filtered lists cannot be built, so only the base
			// output is written.
			CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(czgComponent);
			if (config == null)
			{
				return;
			}
			// A signal's 1-based position in this list, in Matrix.ImosList order, is the index
			// written for Sl_Bool sources. Imos with a null DiscreteSignal never match.
			List<CzgImos2> slBoolImos = (from x in config.Matrix.ImosList
				where x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.SL_Out_Bool
				select x).ToList<CzgImos2>();
			List<CzgImos2> slDpImos = (from x in config.Matrix.ImosList
				where x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.SL_Out_DP
				select x).ToList<CzgImos2>();
			for (int i = 0; i < switchCount; i++)
			{
				// Equals i * 4, so switch 2 uses element indexes 8 to 11.
				int baseIndex = i << 2;
				for (int j = 0; j < 4; j++)
				{
					// Slot 0 uses the switch's state source type and slots 1-3 use its phase state
					// source type. The Off and On source parameters get the same value.
					SwitchSignalSourceType sourceType = ((j == 0) ? czgComponent[i].StateSignalSourceType : czgComponent[i].PhaseStateSignalSourceType);
					documentWriter.WriteElementParameter(sectionName, "OffSignalSrc", baseIndex + j, (int)sourceType);
					documentWriter.WriteElementParameter(sectionName, "OnSignalSrc", baseIndex + j, (int)sourceType);
					int offIndex = 0;
					int onIndex = 0;
					// For a source type with no case here, such as VirtualInput, both indexes stay
					// 0.
					switch (sourceType)
					{
					case SwitchSignalSourceType.Imos:
					{
						CzgImos2 offImos = czgComponent[i].OffOrDpStateSignals[j] as CzgImos2;
						// Adds one so that matrix index 0 is written as 1 and 0 can mean no
						// signal.
						offIndex = ((offImos != null) ? (offImos.Index + 1) : 0);
						CzgImos2 onImos = czgComponent[i].OnStateSignals[j] as CzgImos2;
						onIndex = ((onImos != null) ? (onImos.Index + 1) : 0);
						break;
					}
					case SwitchSignalSourceType.Sl_Bool:
					{
						CzgImos2 offImos = czgComponent[i].OffOrDpStateSignals[j] as CzgImos2;
						// IndexOf returns -1 for an Imos that is not in slBoolImos, so that Imos
						// is written as 0, the same as no signal.
						offIndex = ((offImos != null) ? (slBoolImos.IndexOf(offImos) + 1) : 0);
						CzgImos2 onImos = czgComponent[i].OnStateSignals[j] as CzgImos2;
						onIndex = ((onImos != null) ? (slBoolImos.IndexOf(onImos) + 1) : 0);
						break;
					}
					case SwitchSignalSourceType.Sl_Dp:
					{
						CzgImos2 dpImos = czgComponent[i].OffOrDpStateSignals[j] as CzgImos2;
						// A double-point source has a single signal in OffOrDpStateSignals, so the
						// same index is written for both off and on.
						onIndex = (offIndex = ((dpImos == null) ? 0 : (slDpImos.IndexOf(dpImos) + 1)));
						break;
					}
					case SwitchSignalSourceType.InGoose_Dp:
					case SwitchSignalSourceType.InGoose_Bool:
					{
						InGoosePacketDataEntry offEntry = czgComponent[i].OffOrDpStateSignals[j] as InGoosePacketDataEntry;
						// Both indexes start from the off entry. For InGoose_Bool, onIndex is then
						// replaced by the OnStateSignals entry's index.
						onIndex = (offIndex = ((offEntry == null) ? 0 : (offEntry.IndexInGoose + 1)));
						if (sourceType == SwitchSignalSourceType.InGoose_Bool)
						{
							InGoosePacketDataEntry onEntry = czgComponent[i].OnStateSignals[j] as InGoosePacketDataEntry;
							onIndex = ((onEntry != null) ? (onEntry.IndexInGoose + 1) : 0);
						}
						break;
					}
					}
					documentWriter.WriteElementParameter(sectionName, "OffSignalIdx", baseIndex + j, offIndex);
					documentWriter.WriteElementParameter(sectionName, "OnSignalIdx", baseIndex + j, onIndex);
					// The enable source type is set per switch, so all four slots get the same
					// value.
					sourceType = czgComponent[i].OnOffEnableSourceType;
					documentWriter.WriteElementParameter(sectionName, "EnableOpenSrc", baseIndex + j, (int)sourceType);
					documentWriter.WriteElementParameter(sectionName, "EnableCloseSrc", baseIndex + j, (int)sourceType);
					// Sl_Dp, InGoose_Dp and other types have no case here, so no EnableOpenIdx or
					// EnableCloseIdx is written for that slot.
					switch (sourceType)
					{
					case SwitchSignalSourceType.Imos:
					{
						CzgImos2 openImos = czgComponent[i].EnableOpenIndexes[j] as CzgImos2;
						documentWriter.WriteElementParameter(sectionName, "EnableOpenIdx", baseIndex + j, (openImos != null) ? (openImos.Index + 1) : 0);
						CzgImos2 closeImos = czgComponent[i].EnableCloseIndexes[j] as CzgImos2;
						documentWriter.WriteElementParameter(sectionName, "EnableCloseIdx", baseIndex + j, (closeImos != null) ? (closeImos.Index + 1) : 0);
						break;
					}
					case SwitchSignalSourceType.Sl_Bool:
					{
						CzgImos2 openImos = czgComponent[i].EnableOpenIndexes[j] as CzgImos2;
						int index = ((openImos != null) ? (slBoolImos.IndexOf(openImos) + 1) : 0);
						documentWriter.WriteElementParameter(sectionName, "EnableOpenIdx", baseIndex + j, index);
						CzgImos2 closeImos = czgComponent[i].EnableCloseIndexes[j] as CzgImos2;
						index = ((closeImos != null) ? (slBoolImos.IndexOf(closeImos) + 1) : 0);
						documentWriter.WriteElementParameter(sectionName, "EnableCloseIdx", baseIndex + j, index);
						break;
					}
					case SwitchSignalSourceType.InGoose_Bool:
					{
						InGoosePacketDataEntry openEntry = czgComponent[i].EnableOpenIndexes[j] as InGoosePacketDataEntry;
						int index = ((openEntry != null) ? (openEntry.IndexInGoose + 1) : 0);
						documentWriter.WriteElementParameter(sectionName, "EnableOpenIdx", baseIndex + j, index);
						InGoosePacketDataEntry closeEntry = czgComponent[i].EnableCloseIndexes[j] as InGoosePacketDataEntry;
						index = ((closeEntry != null) ? (closeEntry.IndexInGoose + 1) : 0);
						documentWriter.WriteElementParameter(sectionName, "EnableCloseIdx", baseIndex + j, index);
						break;
					}
					}
					// offIndex is reused here; for a source type with no case it is reset to 0
					// and written as SubstitutionSignIdx.
					offIndex = 0;
					// The substitution source type is also per switch and is repeated in each
					// slot.
					sourceType = czgComponent[i].SubstitutionSignSourceType;
					documentWriter.WriteElementParameter(sectionName, "SubstitutionSignSrc", baseIndex + j, (int)sourceType);
					switch (sourceType)
					{
					case SwitchSignalSourceType.Imos:
					{
						CzgImos2 substitutionImos = czgComponent[i].SubstitutionSignIndexes[j] as CzgImos2;
						offIndex = ((substitutionImos != null) ? (substitutionImos.Index + 1) : 0);
						break;
					}
					case SwitchSignalSourceType.Sl_Bool:
					{
						CzgImos2 substitutionImos = czgComponent[i].SubstitutionSignIndexes[j] as CzgImos2;
						offIndex = ((substitutionImos != null) ? (slBoolImos.IndexOf(substitutionImos) + 1) : 0);
						break;
					}
					case SwitchSignalSourceType.InGoose_Bool:
					{
						InGoosePacketDataEntry substitutionEntry = czgComponent[i].SubstitutionSignIndexes[j] as InGoosePacketDataEntry;
						offIndex = ((substitutionEntry != null) ? (substitutionEntry.IndexInGoose + 1) : 0);
						break;
					}
					}
					documentWriter.WriteElementParameter(sectionName, "SubstitutionSignIdx", baseIndex + j, offIndex);
					// Resetting here stops the substitution index from being written as LocalIdx
					// when the local source type has no case below.
					offIndex = 0;
					// As with the state signals, slot 0 uses the local control source and slots
					// 1-3 use the phase local control source.
					sourceType = ((j == 0) ? czgComponent[i].LocalControlSourceType : czgComponent[i].PhaseLocalControlSourceType);
					documentWriter.WriteElementParameter(sectionName, "LocalSrc", baseIndex + j, (int)sourceType);
					switch (sourceType)
					{
					case SwitchSignalSourceType.Imos:
					{
						CzgImos2 localImos = czgComponent[i].LocalControlIndexes[j] as CzgImos2;
						offIndex = ((localImos != null) ? (localImos.Index + 1) : 0);
						break;
					}
					case SwitchSignalSourceType.Sl_Bool:
					{
						CzgImos2 localImos = czgComponent[i].LocalControlIndexes[j] as CzgImos2;
						offIndex = ((localImos != null) ? (slBoolImos.IndexOf(localImos) + 1) : 0);
						break;
					}
					case SwitchSignalSourceType.InGoose_Bool:
					{
						InGoosePacketDataEntry localEntry = czgComponent[i].LocalControlIndexes[j] as InGoosePacketDataEntry;
						offIndex = ((localEntry != null) ? (localEntry.IndexInGoose + 1) : 0);
						break;
					}
					}
					documentWriter.WriteElementParameter(sectionName, "LocalIdx", baseIndex + j, offIndex);
					// Only the receiver source types are written per slot. The receiver values
					// follow after the loop.
					sourceType = czgComponent[i].OnOffSignalSourceType;
					documentWriter.WriteElementParameter(sectionName, "OffReceiverSrc", baseIndex + j, (int)sourceType);
					documentWriter.WriteElementParameter(sectionName, "OnReceiverSrc", baseIndex + j, (int)sourceType);
				}
				// Only element 0 of OffSignalIndexes and OnSignalIndexes is used. Source types
				// other than Imos and VirtualInput write no receiver values.
				SwitchSignalSourceType onOffSignalSourceType = czgComponent[i].OnOffSignalSourceType;
				switch (onOffSignalSourceType)
				{
				case SwitchSignalSourceType.Imos:
				{
					// The receiver index is the 1-based position among the Imos of the bool
					// slow-logic inputs. This list is rebuilt for every switch.
					List<CzgImos2> slowLogicBoolImos = (from x in config.SlowLogicInputs
						where x.SignalType == LogicSignalType.@bool
						select x.Imos).ToList<CzgImos2>();
					CzgImos2 offImos = czgComponent[i].OffSignalIndexes[0] as CzgImos2;
					int index = ((offImos != null) ? (slowLogicBoolImos.IndexOf(offImos) + 1) : 0);
					// The Imos receiver value goes in slot 2. Slots 0, 1 and 3 are written below
					// as empty strings.
					documentWriter.WriteElementParameter(sectionName, "OffReceiver", baseIndex + 2, index);
					CzgImos2 onImos = czgComponent[i].OnSignalIndexes[0] as CzgImos2;
					index = ((onImos != null) ? (slowLogicBoolImos.IndexOf(onImos) + 1) : 0);
					documentWriter.WriteElementParameter(sectionName, "OnReceiver", baseIndex + 2, index);
					new List<int>
					{
						0,
						1,
						3
					}.ForEach(delegate(int x)
					{
						documentWriter.WriteElementParameter(sectionName, "OffReceiver", baseIndex + x, string.Empty);
						documentWriter.WriteElementParameter(sectionName, "OnReceiver", baseIndex + x, string.Empty);
					});
					break;
				}
				case SwitchSignalSourceType.VirtualInput:
				{
					// Slot 0 gets the 1-based position of the circuit's owning block among the
					// virtual input blocks, and slot 1 gets the circuit's Index plus one. The
					// explicit cast throws if the owner is not a CzgVirtualInputsBlock.
					List<CzgVirtualInputsBlock> virtualInputBlocks = czgComponent.Owner.BlockList.OfType<CzgVirtualInputsBlock>().ToList<CzgVirtualInputsBlock>();
					CzgReceptBlockCircuit2 offCircuit = czgComponent[i].OffSignalIndexes[0] as CzgReceptBlockCircuit2;
					documentWriter.WriteElementParameter(sectionName, "OffReceiver", baseIndex, (offCircuit != null) ? (virtualInputBlocks.IndexOf((CzgVirtualInputsBlock)offCircuit.Owner) + 1) : 0);
					documentWriter.WriteElementParameter(sectionName, "OffReceiver", baseIndex + 1, (offCircuit != null) ? (offCircuit.Index + 1) : 0);
					(baseIndex + 2).UpTo(baseIndex + 3).Each(delegate(int x)
					{
						documentWriter.WriteElementParameter(sectionName, "OffReceiver", x, string.Empty);
					});
					CzgReceptBlockCircuit2 onCircuit = czgComponent[i].OnSignalIndexes[0] as CzgReceptBlockCircuit2;
					documentWriter.WriteElementParameter(sectionName, "OnReceiver", baseIndex, (onCircuit != null) ? (virtualInputBlocks.IndexOf((CzgVirtualInputsBlock)onCircuit.Owner) + 1) : 0);
					documentWriter.WriteElementParameter(sectionName, "OnReceiver", baseIndex + 1, (onCircuit != null) ? (onCircuit.Index + 1) : 0);
					(baseIndex + 2).UpTo(baseIndex + 3).Each(delegate(int x)
					{
						documentWriter.WriteElementParameter(sectionName, "OnReceiver", x, string.Empty);
					});
					break;
				}
				}
			}
		}
	}
}
