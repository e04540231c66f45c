/*
 * Writes one matrix row into ETAL sections. Non-CP rows go to a section named after the owner
 * component as properties, matrix values and further properties that share one running parameter
 * index. CP rows go to "CpSignals", and CP keyboard rows also go to "KeyboardEvents". Non-flex
 * rows that are FP rows or DSP signals may add a "RegFpToCpLogic" entry linking them to a bool
 * slow-logic input. Element keys are 1-based positions in filtered copies of the owner list, so
 * the owner's row order decides every key.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.SlowLogic;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	class CzgMatrixSaveAlgorithm_4_5_1_1 : CzgMatrixSaveAlgorithm_4_5_0_9
	{
		protected override void SaveElementData( IETALElementWriter elementWriter, CzgMatrixRow2 element )
		{
			CzgImos2 imos = element.Imos;

			// Only non-flex rows that are plain FP rows or DSP CP signals can be mapped, and
			// SaveFptoCpMap may still write nothing.
			if ( !imos.IsFlex && (!imos.IsCPSignal || imos.DiscreteSignal.SignalType == CzgDiscreteSignalType.DSPSignal) )
				SaveFptoCpMap( elementWriter, imos );

			if ( !imos.IsCPSignal )
			{
				// The key is the row's 1-based position among non-CP rows: for rows [A (CP), B,
				// C], C gets key 2.
				IETALElementWriter valuesWriter = elementWriter.DocumentWriter.WriteSection( element.Owner.ComponentName )
					.WriteElement( element.Owner.Where( x => !x.Imos.IsCPSignal ).ToList().IndexOf( element ) + 1 );

				SaveImosProperties( valuesWriter, imos );
				// paramIndex is passed by ref through both calls, so the after-values step starts
				// wherever SaveMatrixValues leaves it.
				int paramIndex = MatrixValuesParamIndex;
				SaveMatrixValues( valuesWriter, element, ref paramIndex );
				SaveImosPropertiesAfterMatrixValues( valuesWriter, ref paramIndex, imos );
			}
			else
			{
				if ( imos.IsCPSignal )
				{
					IETALElementWriter cpWriter = elementWriter.DocumentWriter.WriteSection( "CpSignals" )
						.WriteElement( element.Owner.Where( x => x.Imos.IsCPSignal ).ToList().IndexOf( element ) + 1 );

					SaveCPSignals( cpWriter, imos );
				}

				// Reached only for CP rows; a keyboard row is written twice, once in each section,
				// with its own 1-based key among keyboard rows.
				if ( imos.DiscreteSignal?.SignalType == CzgDiscreteSignalType.Keyboard )
				{
					IETALElementWriter cpWriter = elementWriter.DocumentWriter.WriteSection( "KeyboardEvents" )
						.WriteElement( element.Owner.Where( x => x.Imos.DiscreteSignal?.SignalType == CzgDiscreteSignalType.Keyboard ).ToList().IndexOf( element ) + 1 );

					SaveKeyboardEvents( cpWriter, imos );
				}
			}
		}

		/// <summary>
		/// Keys for "RegFpToCpLogic" elements live on the instance and run 1, 2, 3 across all rows
		/// saved through it; a key is used only when an element is actually written.
		/// </summary>
		int RegFpToCpLogicElementKey = 1;
		/// <summary>
		/// Writes three parameters: 0 is the source kind (1 for FP rows, 0 for DSP CP signals), 1
		/// is the 1-based source index, and 2 is the 1-based index of the matching bool slow-logic
		/// input. Rows without such an input write nothing.
		/// </summary>
		protected virtual void SaveFptoCpMap( IETALElementWriter elementWriter, CzgImos2 imos )
		{
			CzgConfig2 config = imos.GetOwner<CzgConfig2>();
			if ( config == null || imos == null || imos.IsFlex )
				return;

			CzgSlowLogicInputItemList slcInputs = config.SlowLogicInputs;
			CzgSlowLogicInputItem slcInput = slcInputs.FirstOrDefault( x => x.Imos == imos && x.SignalType == LogicSignalType.@bool );
			if ( slcInput == null )
				return;

			IETALElementWriter writer = elementWriter.DocumentWriter.WriteSection( "RegFpToCpLogic" )
						.WriteElement( RegFpToCpLogicElementKey++ );

			if ( !imos.IsCPSignal )
			{
				writer.WriteParameter( 0, 1 );
				var imosFpList = config.Matrix.ImosList.Where( x => !x.IsCPSignal && !x.IsFlex).ToList();
				writer.WriteParameter( 1, imosFpList.IndexOf( imos ) + 1);
			}
			else if ( imos.DiscreteSignal?.SignalType == CzgDiscreteSignalType.DSPSignal )
			{
				writer.WriteParameter( 0, 0 );

				var dspSignal = imos.DiscreteSignal as CzgDSPDiscreteSignal;
				CzgDspStateSignal dspStateSignal = dspSignal?.Signal;
				// A DSP state that is not in the list gives IndexOf -1, so 0 is written.
				writer.WriteParameter( 1,  config.DspStates.IndexOf(dspStateSignal) + 1);
			}

			int slcInputIndex = slcInputs.Where( x => x.SignalType == LogicSignalType.@bool ).ToList()
						.IndexOf( slcInput );

			writer.WriteParameter( 2, slcInputIndex + 1 );
		}

		
		/// <summary>
		/// Parameter 0 is the name. Parameter 1 is the 1-based index, among bool slow-logic inputs,
		/// of the first input bound to this row, or 0 when that input is not among them.
		/// </summary>
		protected virtual void SaveKeyboardEvents( IETALElementWriter elementWriter, CzgImos2 imos )
		{
			elementWriter.WriteParameter( 0, imos.Name );

			CzgConfig2 config = imos.GetOwner<CzgConfig2>();
			if ( config == null )
				return;

			var input = config.SlowLogicInputs.FirstOrDefault( i => i.Imos == imos && imos != null );
			var modbusLogicInpit = config.SlowLogicInputs.Where( i => i.SignalType == LogicSignalType.@bool ).ToList().IndexOf( input );
			elementWriter.WriteParameter( 1, modbusLogicInpit + 1 );
		}

		/// <summary>
		/// Layout: 0 and 1 are the Russian and English names, 2 is the signal type code, 3 is the
		/// FS address, 4 and 5 are type-specific references, and 6 to 10 are the oscillography and
		/// ASU flags. Rows without a discrete signal write nothing.
		/// </summary>
		protected virtual void SaveCPSignals( IETALElementWriter elementWriter, CzgImos2 imos )
		{
			if ( imos?.DiscreteSignal == null )
				return;

			elementWriter.WriteParameter( 0, imos.Name_Param.Ru );
			elementWriter.WriteParameter( 1, imos.Name_Param.En );
			elementWriter.WriteNamedParameterToResource( 0, imos.Name_Param );
			elementWriter.WriteParameter( 2, ( int )imos.DiscreteSignal.SignalType );
			elementWriter.WriteParameter( 3, imos.FSAddress);

			// Default for parameter 5; the InGOOSE, MMS, FCDA and Modbus cases write parameter 5
			// again.
			elementWriter.WriteParameter( 5, "r" );

			switch ( imos.DiscreteSignal.SignalType )
			{
				case CzgDiscreteSignalType.SL_Out_Bool:
				case CzgDiscreteSignalType.SL_Out_DP:
				case CzgDiscreteSignalType.SL_Out_Float:
					CzgSlowLogicOutputSignal slOut = ( CzgSlowLogicOutputSignal )imos.DiscreteSignal;
					elementWriter.WriteParameter( 4, slOut.Signal.Index );
					break;

				case CzgDiscreteSignalType.InGOOSE_Bool:
				case CzgDiscreteSignalType.InGOOSE_DP:
				case CzgDiscreteSignalType.InGOOSE_Float:
				case CzgDiscreteSignalType.InGOOSE_NotReg:
					CzgInGooseSignal inGoose = ( CzgInGooseSignal )imos.DiscreteSignal;
					elementWriter.WriteParameter( 4, inGoose.Signal.Owner.Index );
					elementWriter.WriteParameter( 5, inGoose.Signal.Index );
					break;

				case CzgDiscreteSignalType.InGooseValiditySignal:
					CzgInGooseValiditySignal inGooseValidity = ( CzgInGooseValiditySignal )imos.DiscreteSignal;
					elementWriter.WriteParameter( 4, inGooseValidity.Signal.Index );
					break;

				case CzgDiscreteSignalType.CalcMeas_Float:
					CzgCalcMeasFloatSignal cmSig = ( CzgCalcMeasFloatSignal )imos.DiscreteSignal;
					elementWriter.WriteParameter( 4, cmSig.Signal?.Index ?? 0 );
					break;

				case CzgDiscreteSignalType.DSPSignal:
					CzgDSPDiscreteSignal dspSig = ( CzgDSPDiscreteSignal )imos.DiscreteSignal;
					elementWriter.WriteParameter( 4, dspSig.Signal?.Index ?? 0 );
					break;

				case CzgDiscreteSignalType.SSFSignal:
					CzgSSFDiscreteSignal ssfSig = ( CzgSSFDiscreteSignal )imos.DiscreteSignal;
					elementWriter.WriteParameter( 4, ssfSig.Signal.Index );
					break;

				case CzgDiscreteSignalType.Mnemonic:
					CzgMnemonicSignal mnemonicSignal = ( CzgMnemonicSignal )imos.DiscreteSignal;
					elementWriter.WriteParameter( 4, mnemonicSignal.Number );
					break;

				case CzgDiscreteSignalType.Keyboard:
					CzgKeyboardSignal kbSignal = ( CzgKeyboardSignal )imos.DiscreteSignal;
					elementWriter.WriteParameter( 4, kbSignal.Signal.Index );
					break;

				case CzgDiscreteSignalType.MMS:
					CzgMMSSignal mmsSignal = ( CzgMMSSignal )imos.DiscreteSignal;
					elementWriter.WriteParameter( 4, mmsSignal.SwitchControl.Index );
					elementWriter.WriteParameter( 5, ( int )mmsSignal.SwitchSignalType );
					break;

				case CzgDiscreteSignalType.MMS_Fcda_Bool:
				case CzgDiscreteSignalType.MMS_Fcda_Float:
					CzgMmsFcdaSignal mmsFCDA = ( CzgMmsFcdaSignal )imos.DiscreteSignal;
					elementWriter.WriteParameter( 4, "0" );
					elementWriter.WriteParameter( 5, mmsFCDA.MmsClientOfVariableTable.Id );
					break;

				case CzgDiscreteSignalType.AnalogInputSignal:
				case CzgDiscreteSignalType.AngAnalogInputSignal:
					CzgBaseAnalogInputSignal analog = ( CzgBaseAnalogInputSignal )imos.DiscreteSignal;
					elementWriter.WriteParameter( 4, analog.Chain.Index );
					break;

				case CzgDiscreteSignalType.ModbusClientDataBool:
				case CzgDiscreteSignalType.ModbusClientDataFloat:
					CzgBaseModbusSignal modbusSignal = ( CzgBaseModbusSignal )( imos.DiscreteSignal );
					ModbusClientData modbusData = modbusSignal.Data;
					// When no indexes are found, parameters 4 and 5 are skipped, so only the
					// default "r" has been written to parameter 5.
					int[] indexfar = CzgModbusClient.GetIndexesForData( modbusData );
					if ( indexfar == null )
					{
						break;
					}

					// Packs two indexes into one int with the first in the low 16 bits; << binds
					// tighter than |, so [3, 2] gives 3 | 131072 = 131075.
					int signalIndex = indexfar[ 0 ] | indexfar[ 1 ] << 16;
					elementWriter.WriteParameter( 4, signalIndex );
					signalIndex = indexfar[ 2 ] | indexfar[ 3 ] << 16;
					elementWriter.WriteParameter( 5, signalIndex );
					break;

				case CzgDiscreteSignalType.Iec103Primary_Bool:
				case CzgDiscreteSignalType.Iec103Primary_Float:
					var iec103ns = imos.Owner.Owner.Iec103Slaves.AllVariables.ToList();
					// 1-based position among the Iec103Slaves variables reached through the row's
					// owners; 0 when not found.
					elementWriter.WriteParameter( 4, iec103ns.IndexOf( (( CzgIec103PrimaryDiscreteSignal )( imos.DiscreteSignal )).Signal ) + 1 );
					break;
			}

			elementWriter.WriteParameter( 6, imos.OscillographyStartEnabled );
			elementWriter.WriteParameter( 7, imos.Oscillography );
			elementWriter.WriteParameter( 8, imos.OscillographyStart0to1 );
			elementWriter.WriteParameter( 9, imos.OscillographyStart1to0 );
			elementWriter.WriteParameter( 10, imos.FixingInAsu );
		}
	}
}
