/*
 * Runs one more round of fixes on a CzgConfig2, after the base corrector's own pass. It matches
 * the wave-fault Ethernet protocols to whether a wave-fault block exists. It lines up IMOS matrix
 * rows with the electronic switch key buttons, first for the LCD block and then for the remote
 * control blocks. It also resets button first states, renumbers and readdresses the extended
 * digital input blocks, and fills in protect versions whose major number is zero. Correct runs
 * these steps in a fixed order on the same config, so later steps see the IMOS rows and button
 * flags that earlier steps rewrote.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text.RegularExpressions;

using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.TWFL;
using System.Globalization;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
	class CzgConfigCorrectorAlgorithm_4_5_1_2 : CzgConfigCorrectorAlgorithm_4_5_1_1
	{
		/// <summary>
		/// The base pass runs first so these fixes apply to a config already corrected by the
		/// inherited rules. CorrectImosLcdCount drops repeated LCD rows before
		/// CorrectImosFsAddresLcd rewrites rows by position.
		/// </summary>
		protected override void Correct ( CzgConfig2 czgConfig )
		{
			if ( czgConfig == null )
				throw new ArgumentNullException ( "czgConfig" );

			base.Correct ( czgConfig );

			CorrectWaveFaultEthernetProtocols ( czgConfig );
			CorrectImosLcdCount ( czgConfig );
			CorrectImosFsAddresLcd ( czgConfig );
			CorrectImosFsAddresRemouteControl ( czgConfig );
			CorrectImosSignalESwitchKeys ( czgConfig );
			CorrectFirstStateESwitchKeys ( czgConfig );

			// Network interfaces are initialised only when the list is empty, so any existing
			// interfaces are kept.
			if ( !czgConfig.WaveFaultLocationParameters.NetWorkInterfaces.Any () )
				czgConfig.WaveFaultLocationParameters.InitNetWorkInterfaces ();

			czgConfig.WaveFaultLocationParameters.UpdateImosOscillographyEnabled ( true );
			czgConfig.WaveFaultLocationParameters.UpdateChainOscillographyEnabled ();
			CorrectBlockBI ( czgConfig );
			CorrectProtectsVersion ( czgConfig );
		}

		protected override void CorrectSoftSettings ( CzgConfig2 czgConfig )
		{
			base.CorrectSoftSettings ( czgConfig );

			const String cassetteName = "C1";
			// Switch key blocks not in a cassette whose name contains "C1" are moved to the first
			// such cassette of the LZG config. If there is none, FirstOrDefault leaves their
			// Cassette null.
			List<CzgBlock2> czgBlocks = czgConfig.BlockList.Where ( x => x is CzgESwitchKeysBlock ).ToList ();

			for ( int blocksIndex = 0; blocksIndex < czgBlocks.Count; blocksIndex++ )
				if ( czgBlocks [ blocksIndex ].Cassette.Name.Contains ( cassetteName ) )
					continue;
				else
					czgBlocks [ blocksIndex ].Cassette = czgConfig.LZGConfig.CassetteList.FirstOrDefault ( x => x.Name.Contains ( cassetteName ) );

			CzgHardTimeSyncSettings2 hardTimeSettings = czgConfig.WaveFaultLocationParameters.HardTimeSettings;

			// The period is compared by total seconds with the allowed values. A value not in the
			// list becomes the first allowed value, or 1 second when the list is empty.
			if ( !CzgHardTimeSyncSettings2.SyncSignalPeriodAvailableValues.Select ( x => x.TotalSeconds ).Contains ( hardTimeSettings.SyncSignalPeriod.TotalSeconds ) )
				hardTimeSettings.SyncSignalPeriod = CzgHardTimeSyncSettings2.SyncSignalPeriodAvailableValues.Count > 0 ? CzgHardTimeSyncSettings2.SyncSignalPeriodAvailableValues [ 0 ] : TimeSpan.FromSeconds ( 1 );

			int minValue; int maxValue;

			// Missing limits fall back to 15..500 ms, and the cast truncates fractional limits.
			// With those defaults, a delay of 10 ms becomes 15 and 600 ms becomes 500.
			minValue = ( int ) ( czgConfig.LZGConfig.LimitsList.Soft_PPS_Sinch_2?.Min ?? 15 );
			maxValue = ( int ) ( czgConfig.LZGConfig.LimitsList.Soft_PPS_Sinch_2?.Max ?? 500 );
			hardTimeSettings.TimeDelay = TimeSpan.FromMilliseconds ( Math.Min ( maxValue, Math.Max ( minValue, hardTimeSettings.TimeDelay.TotalMilliseconds ) ) );


			// Calibration is clamped the same way, with defaults of 0..250 ms.
			minValue = ( int ) ( czgConfig.LZGConfig.LimitsList.Soft_PPS_Sinch_3?.Min ?? 0 );
			maxValue = ( int ) ( czgConfig.LZGConfig.LimitsList.Soft_PPS_Sinch_3?.Max ?? 250 );
			hardTimeSettings.Calibration = TimeSpan.FromMilliseconds ( Math.Min ( maxValue, Math.Max ( minValue, hardTimeSettings.Calibration.TotalMilliseconds ) ) );


			minValue = ( int ) ( czgConfig.LZGConfig.LimitsList.Soft_PPS_Sinch_5?.Min ?? 0 );
			maxValue = ( int ) ( czgConfig.LZGConfig.LimitsList.Soft_PPS_Sinch_5?.Max ?? 50 );
			// The default text is parsed with the current culture and falls back to "25".
			var defaultValue = int.Parse ( czgConfig.LZGConfig.LimitsList.Soft_PPS_Sinch_5?.DefaultValue ?? "25", CultureInfo.CurrentCulture );

			// Unlike the two clamps above, an out-of-range deviation is replaced by the default
			// instead of being clamped. With the fallbacks 0..50, a value of 60 ms becomes 25 ms.
			if ( hardTimeSettings.SyncPeriodDeviation.TotalMilliseconds < minValue || hardTimeSettings.SyncPeriodDeviation.TotalMilliseconds > maxValue )
				hardTimeSettings.SyncPeriodDeviation = new TimeSpan ( 0, 0, 0, 0, defaultValue );
		}

		protected virtual void CorrectWaveFaultEthernetProtocols ( CzgConfig2 czgConfig )
		{
			CzgEthernetProtocol waveFaultProtocol = czgConfig.EthernetProtocols.FirstOrDefault ( x => x.IsWaveFultBlock );
			Boolean isNoUseWavefault = czgConfig.BlockList.WaveFaultBlock == null;

			// Nothing changes when the two sides agree: either the block is absent and there is no
			// protocol, or the block is present and a protocol exists.
			if ( isNoUseWavefault == ( waveFaultProtocol == null ) )
				return;

			// Without the block, only the first wave-fault protocol found is removed. With the
			// block, one protocol is added per wave-fault program protocol of the LZG config,
			// disabled but with program sync on.
			if ( isNoUseWavefault )
				czgConfig.EthernetProtocols.Remove ( waveFaultProtocol );
			else
			{
				var waveFaultProtocols = czgConfig.LZGConfig.ProgramProtocols
					.Where ( p => p.IsWaveFaultProtocol );

				foreach ( LzgProgramProtocol waveFaultProtocolBlock in waveFaultProtocols )
					czgConfig.EthernetProtocols.Add ( new CzgEthernetProtocol ( waveFaultProtocolBlock )
					{
						Enabled = false,
						ProgramSyncEnabled = true
					} );
			}
		}

		protected virtual void CorrectImosLcdCount ( CzgConfig2 czgConfig )
		{
			CzgESwitchKeysBlock printESKBlocks = czgConfig.BlockList.ESwitchKeysBlocksLcd.FirstOrDefault ();

			if ( printESKBlocks == null )
				return;

			List<ESwitchKeyButtonName> blockButtonWithoutTypeButton
				= printESKBlocks.GetButtons ( true, false );

			// A row counts as an LCD key row if it has the LCD key signal type, or if it is
			// untyped and its address matches one of the block's buttons.
			var imosEckSignals = czgConfig.Matrix.ImosList
				.Where ( x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ButtonLcdEckKeySignal ||
							  ( x.DiscreteSignal == null &&
								blockButtonWithoutTypeButton.Any ( b => b.ImosAddress == x.FSAddress ) ) );

			// When the number of rows already equals the block's enabled button count, the rows
			// are left as they are.
			if ( imosEckSignals.Count () == printESKBlocks.GetButtonsNoTypeButtonEnableCount )
				return;

			// The rows removed are those left after Except takes out the rows DistinctByField
			// returns for each FSAddress.
			List<CzgImos2> intersectingImosList = imosEckSignals
				.Except ( imosEckSignals.DistinctByField ( x => x.FSAddress ) ).ToList ();

			foreach ( CzgImos2 imos in intersectingImosList )
				czgConfig.Matrix.RemoveRow ( imos );
		}

		protected virtual void CorrectImosFsAddresLcd ( CzgConfig2 czgConfig )
		{
			// Start is the Index of the first LCD key row, either typed or untyped with an address
			// of PP plus one to three digits. It is 0 when no row matches, so a start at index 0
			// also ends the method.
			Int32 start = czgConfig.Matrix.ImosList
					.FirstOrDefault ( x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ButtonLcdEckKeySignal
						|| ( x.DiscreteSignal == null &&
							Regex.IsMatch ( x.FSAddress, "^PP\\d{1,3}$" ) ) )?.Index ?? 0;

			var lcdSignal = czgConfig.BlockList.ESwitchKeysBlocksLcd.FirstOrDefault ();

			if ( start == 0 || lcdSignal == null )
				return;

			var allImosList = lcdSignal.GetButtons ( true, true );
			var count = Math.Min ( lcdSignal.GetButtonsNoTypeButtonEnableCount, allImosList.Count );

			for ( int i = 0; i < count; i++ )
			{
				var index = start + i;

				// Index is used as a position in ImosList, so consecutive rows get consecutive
				// button addresses. For example, with start 5 and count 3, rows 5, 6 and 7 receive
				// the addresses of buttons 0, 1 and 2.
				czgConfig.Matrix.ImosList [ index ].FSAddress = allImosList [ i ].ImosAddress;

				if ( czgConfig.Matrix.ImosList [ index ].DiscreteSignal == null )
					czgConfig.Matrix.ImosList [ index ].DiscreteSignal = new CzgEckDigitalSignal ( CzgDiscreteSignalType.ButtonLcdEckKeySignal );
			}
		}

		protected virtual void CorrectImosFsAddresRemouteControl ( CzgConfig2 czgConfig )
		{
			var remoteControlSignals = czgConfig.BlockList.ESwitchKeysBlocksNotInd;

			foreach ( var block in remoteControlSignals )
			{
				var allImosList = block.GetButtons ( true, true );

				if ( allImosList.IsEmpty () )
					continue;

				// The first row of a block is found either by the address of its first button or
				// by the prefix "E" followed by its console address. For console address 3 the
				// prefix is "E3".
				var start = czgConfig.Matrix.ImosList.FirstOrDefault
						( x => x.FSAddress.Contains ( allImosList [ 0 ].ImosAddress ) ||
							x.FSAddress.StartsWith ( string.Format ( CultureInfo.CurrentCulture, "E{0}", block.ConsoleAddress ) ) )?.Index ?? 0;

				if ( start == 0 )
					continue;

				// From that row on, one row per button is overwritten in button order.
				for ( int i = 0; i < allImosList.Count; i++ )
					czgConfig.Matrix.ImosList [ start + i ].FSAddress = allImosList [ i ].ImosAddress;
			}
		}

		protected virtual void CorrectImosSignalESwitchKeys ( CzgConfig2 config )
		{
			// The expected order puts the LCD block's buttons first, then the other switch key
			// blocks sorted by console address. Without an LCD block, only the sorted blocks are
			// used.
			List<ESwitchKeyButtonName> allImosList = config.BlockList.ESwitchKeysBlocksLcd.Any () ?
					config.BlockList.ESwitchKeysBlocksLcd.FirstOrDefault ()?.GetButtons ( true, true )
					.Concat ( config.BlockList.OfType<CzgESwitchKeysBlock> ().Except ( config.BlockList.ESwitchKeysBlocksLcd )
					.OrderBy ( x => x.ConsoleAddress ).SelectMany ( x => x.GetButtons () ) ).ToList ()
					: config.BlockList.OfType<CzgESwitchKeysBlock> ().OrderBy ( x => x.ConsoleAddress )
					.SelectMany ( x => x.GetButtons () ).ToList ();

			if ( allImosList == null || allImosList.IsEmpty () )
				return;

			int i = 0;

			var eckSignals = config.Matrix.ImosList
					.Where ( x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ButtonLcdEckKeySignal )
					.Concat ( config.Matrix.ImosList
					.Where ( x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ButtonEckKeySignal ) ).ToList ();

			// The rows are pruned only when the number of rows differs from the number of buttons
			// with InpOutPosition set.
			if ( allImosList?.Count ( x => x.InpOutPosition ) != eckSignals.Count )
			{
				for ( int j = 0; j < eckSignals.Count; j++ )
				{
					var eckSignal = eckSignals [ j ];

					if ( allImosList.Select ( x => x.ImosAddress ).Any ( x => x.Equals ( eckSignal.FSAddress ) ) )
						continue;

					config.Matrix.RemoveRowAt ( eckSignal.Index );
					// Rows whose address matches no button are removed from the matrix and from
					// the list. The j-- makes the next pass read the element that moved into the
					// freed slot.
					eckSignals.RemoveAt ( j-- );
				}
			}

			// The remaining rows are paired with buttons in order, up to the number of buttons,
			// and each row takes its button's address.
			foreach ( var signal in eckSignals.Take ( allImosList.Count ) )
			{
				var imosSignal = allImosList [ i ];

				if ( !signal.FSAddress.Equals ( imosSignal.ImosAddress ) )
					signal.FSAddress = imosSignal.ImosAddress;

				// Only empty names are filled. When both parts are non-blank the name takes the
				// form "section: key", otherwise the two parts are joined with no separator.
				if ( string.IsNullOrEmpty ( signal.Name ) )
					signal.Name = !string.IsNullOrWhiteSpace ( imosSignal.NamePositionKey ) && !string.IsNullOrWhiteSpace ( imosSignal.Owner.SectionButtonKeyName ) ?
							string.Format ( CultureInfo.CurrentCulture, "{0}: {1}", imosSignal.Owner.SectionButtonKeyName, imosSignal.NamePositionKey ) :
							string.Format ( CultureInfo.CurrentCulture, "{0}{1}", imosSignal.Owner.SectionButtonKeyName, imosSignal.NamePositionKey );

				i++;
			}

			// If ESwitchKeyBlockList has any block, the method stops here. Otherwise every LCD and
			// remote key row is removed in a single batch, and the console key rows are sorted.
			if ( config.BlockList.ESwitchKeyBlockList.Any () )
				return;

			var eckSignalsToRemove = config.Matrix.ImosList.Where ( x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ButtonLcdEckKeySignal || 
								x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ButtonEckKeySignal ).ToList ();

			config.Matrix.BegindEndBathchChangingAction ( () =>
			{
				foreach ( var signal in eckSignalsToRemove )
					config.Matrix.RemoveRow ( signal );
			} );

			config.ESwitchKeyBlockParameters.SortImosConsoleEck ();
		}

		protected virtual void CorrectFirstStateESwitchKeys ( CzgConfig2 config )
		{
			// In blocks that are not LCD, a button group with no InpOutPosition on any of its
			// buttons has StateFirstTurned cleared on all of them.
			foreach ( var remoteControlBlock in config.BlockList.ESwitchKeysBlocksNotLcd )
				foreach ( var section in remoteControlBlock.Section )
					foreach ( var button in section.ESwitchKeysButton.Where ( x => x.Buttons.All ( b => !b.InpOutPosition ) && 
																					x.Buttons.Any ( b => b.GetStateFirstTurned ) ) )
						button.Buttons.Each ( x => x.StateFirstTurned = false );

			var lcdBlock = config.BlockList.ESwitchKeysBlocksLcd?.FirstOrDefault ()?.Section.FirstOrDefault ();

			if ( lcdBlock == null )
				return;

			// When indication measurings exist, every LCD button is first set to InpOutPosition
			// true. Then the buttons each measuring refers to are set back to false.
			if ( config.IndicationMeasurings.Any () )
			{
				lcdBlock.ESwitchKeysButton.Each ( x => x.Buttons.Each ( e => e.InpOutPosition = true ) );

				// ButtonIndex counts from 1 here, and 0 means none, so ButtonIndex 2 refers to
				// ESwitchKeysButton[1].
				foreach ( var indicationMeasuring in config.IndicationMeasurings.Where ( x => x.ButtonIndex > 0 ) )
					lcdBlock.ESwitchKeysButton [ indicationMeasuring.ButtonIndex - 1 ].Buttons.Each ( x => x.InpOutPosition = false );
			}

			if ( config.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.ECK )
				config.SettingSuiteList.Where ( x => x.SourceSignalIndex != -1 ).Each ( sig => lcdBlock.ESwitchKeysButton [ sig.SourceSignalIndex ].Buttons.Each ( x => x.InpOutPosition = false ) );

			// In ECK1 control mode the first LCD button group is cleared, as it serves as the
			// control source.
			if ( config.ControlModeSource.ControlMode == CzgControlSourceMode.ECK1 )
			{
				var remouteControlBlock = lcdBlock.ESwitchKeysButton.FirstOrDefault ();

				if ( remouteControlBlock == null )
					return;

				remouteControlBlock.Buttons.Each ( x => x.InpOutPosition = false );
			}
		}

		protected virtual void CorrectBlockBI ( CzgConfig2 config )
		{
			// The whole step is skipped if any recept circuit block has an AddedBlockCount of 1 or
			// less.
			if ( config.BlockList.ReceptCircuitBlockList.Any ( x => x.LzgBlock.AddedBlockCount <= 1 ) )
				return;

			// Only blocks whose names do not match the extended-block pattern are handled; their
			// extended blocks are reached through ExtendedBlocks.
			var digitalBlocksIter = config.BlockList.ReceptCircuitBlockList.Where ( x => !Regex.IsMatch ( x.Name, Features.PatternFindExtendedDigitalBlock ) );

			foreach ( var digitalBlock in digitalBlocksIter )
			{
				var digitalExtendedBlocks = ( digitalBlock as CzgDigitalInputsBlock )?.ExtendedBlocks.ToList ();

				// The start row is the IMOS row whose address equals the IMOS address of the
				// block's first circuit.
				var startReceptImos = config.Matrix.ImosList.FirstOrDefault ( x => x.FSAddress?.Equals ( ( digitalBlock.Circuits.FirstOrDefault () as CzgReceptBlockCircuit2 )?.GetImos?.FSAddress ) ?? false );

				if ( startReceptImos == null || digitalExtendedBlocks == null || digitalExtendedBlocks.Count < 1 )
					continue;


				// The prefix is the address text before the first '.', so "D5.1" gives "D5". With
				// no '.', IndexOf returns -1 and the prefix is empty.
				String prefixImosName = new String ( startReceptImos.FSAddress.Take ( startReceptImos.FSAddress.IndexOf ( '.' ) ).ToArray () );

				for ( Int32 extendedIndex = 0; extendedIndex < digitalExtendedBlocks.Count; extendedIndex++ )
				{
					int numFirstCircuit = digitalBlock.CircuitCount + 1;
					var receptCircuits = digitalExtendedBlocks [ extendedIndex ].Circuits.OfType<CzgReceptBlockCircuit2> ();

					// An extended block is left alone if any of its circuits already carries the
					// prefix, since it counts as already renumbered.
					if ( receptCircuits.FirstOrDefault ( x => x.GetImos != null && x.GetImos.FSAddress.StartsWith ( String.Format ( "{0}.", prefixImosName ) ) ) != null )
						continue;

					foreach ( var circuit in receptCircuits )
					{
						var imos = circuit.GetImos;
						if ( imos == null )
							continue;

						// numFirstCircuit starts anew for each extended block. With CircuitCount
						// 16, the first block gets 17..32 and the second gets 16+17 = 33 onward.
						imos.FSAddress = String.Format ( "{0}.{1}", prefixImosName, ( extendedIndex * digitalBlock.CircuitCount ) + numFirstCircuit++ );
					}
				}

				if ( digitalBlock.ExtendedBlocks.Any () )
				{
					// An extended block is expected next to its main block: below an even address
					// and above an odd one. For one extended block, address 4 expects 3 and
					// address 5 expects 6.
					var containsEvenBlocks = digitalBlock.BlockAddress % 2 == 0;

					var firstExtendedBlock = digitalBlock.ExtendedBlocks.FirstOrDefault ();

					if ( ( containsEvenBlocks && firstExtendedBlock?.BlockAddress == digitalBlock.BlockAddress - 1 ) ||
						 ( !containsEvenBlocks && firstExtendedBlock?.BlockAddress == digitalBlock.BlockAddress + 1 ) )
						continue;

					var extendedAddrs = Enumerable.Range ( digitalBlock.BlockAddress + ( containsEvenBlocks ? -1 : 1 ), digitalBlock.ExtendedBlocks.Count ).ToList ();
					// The occupied addresses are those of all blocks in the same owner, together
					// with the addresses of their extended blocks.
					var occupiedAddr = digitalBlock.Owner.Select ( j => j.BlockAddress ).Concat ( digitalBlock.Owner.OfType<CzgDigitalInputsBlock> ().Where ( x => x.ExtendedBlocks.Any () )
						.SelectMany ( x => x.ExtendedBlocks ).Select ( x => x.BlockAddress ) ).ToList ();

					// On a clash an error is logged and the addresses stay as they were. Otherwise
					// the extended blocks take the computed addresses in order.
					if ( extendedAddrs.Any ( x => occupiedAddr.Contains ( x ) ) )
						LogError ( String.Format ( Properties.Resources.ErrorDigitalBlockAddres_BlockAddresOccupied, digitalBlock.LzgBlock ) );
					else
					{
						int extendedBlockIndex = 0;
						digitalBlock.ExtendedBlocks.Each ( x => x.BlockAddress = extendedAddrs [ extendedBlockIndex++ ] );
					}
				}
			}
		}

		protected virtual void CorrectProtectsVersion ( CzgConfig2 config )
		{
			if ( config.ProtectList.All ( p => p.Version.Major != 0 ) )
				return;

			foreach ( var protect in config.ProtectList.Where ( x => x.Version.Major == 0 ) )
				protect.Version = new CZG.Version.CZGVersion ( 1, 0, 0, 0 );

			LogInfo ( Properties.Resources.VersionAdjustments );
		}
	}
}
