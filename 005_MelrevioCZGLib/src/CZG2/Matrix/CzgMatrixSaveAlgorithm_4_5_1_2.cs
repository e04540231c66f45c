using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;
using System;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	class CzgMatrixSaveAlgorithm_4_5_1_2 : CzgMatrixSaveAlgorithm_4_5_1_1
	{
		protected override void SaveImosPropertiesAfterMatrixValues( IETALElementWriter elementWriter, ref int paramIndex, CzgImos2 imos )
		{
			base.SaveImosPropertiesAfterMatrixValues( elementWriter, ref paramIndex, imos );
			var iw = elementWriter.DocumentWriter;
			// Written at the current paramIndex without advancing it, so a following override that
			// pre-increments writes at the next index.
			iw.WriteElementParameter( elementWriter.SectionName, elementWriter.ElementKey, paramIndex, imos.ChangeOscillographyEnabled);
		}

		protected override void SaveImosProperties( IETALElementWriter elementWriter, CzgImos2 imos )
		{
			base.SaveImosProperties( elementWriter, imos );

			var iw = elementWriter.DocumentWriter;
			//2 - ид. follows. 3,4 - properties


			var iwSect = elementWriter.SectionName;
			var iwKey = elementWriter.ElementKey;
			int followsId = 0;
			int prop1 = 0;
			int prop2 = 0;
			
			// Rows without a discrete signal write 0 to parameters 2–4. Other types leave through
			// default and write nothing here, leaving those parameters to later overrides.
			if ( imos.DiscreteSignal != null )
			{
				switch ( imos.DiscreteSignal.SignalType )
				{
					case CzgDiscreteSignalType.ButtonEckKeySignal:
					case CzgDiscreteSignalType.ButtonLcdEckKeySignal:
						followsId = 7;
						var buttonEckKey = ( imos.DiscreteSignal as CzgEckDigitalSignal )?.Signal;
						prop1 = 2; //ЭШ
						// 1-based position of the key among the buttons of all e-switch key blocks
						// in list order; 0 when not found.
						prop2 = imos.Owner.Owner.BlockList.ESwitchKeyBlockList.OfType<CzgESwitchKeysBlock>()
							.SelectMany( x => x.GetButtons() ).ToList().IndexOf( buttonEckKey ) + 1;
						break;

					case CzgDiscreteSignalType.ParametersLineSignal:
						followsId = 8;
						prop1 = ( imos.DiscreteSignal as CzgWaveFaultLinesSignal )?.LineIndex + 1 ?? 1;
						break;

					case CzgDiscreteSignalType.BlockStateDiagSignal:
						followsId = 10;
						var blockStateDiagSignal = imos.DiscreteSignal as CzgBlockStateDiagDiscreteSignal;
						prop1 = blockStateDiagSignal?.Block.Index ?? 1;
						prop2 = blockStateDiagSignal?.Signal.Index + 1 ?? 1;
						break;

					case CzgDiscreteSignalType.BlockStatExtSignal:
						followsId = 11;
						var blockExtDiscreteSignal = imos.DiscreteSignal as CzgBlockExtStateDiscreteSignal;
						prop1 = blockExtDiscreteSignal?.Block.Index ?? 0;
						prop2 = blockExtDiscreteSignal?.Signal.Index + 1 ?? 1;
						break;

					default:
						return;
				}
			}

			iw.WriteElementParameter( iwSect, iwKey, 2, followsId );
			iw.WriteElementParameter( iwSect, iwKey, 3, prop1 );
			iw.WriteElementParameter( iwSect, iwKey, 4, prop2 );
		}

		protected override void SaveCPSignals( IETALElementWriter elementWriter, CzgImos2 imos )
		{

			base.SaveCPSignals( elementWriter, imos );
			if ( imos?.DiscreteSignal == null )
				return;

			// Overwrites parameter 4 for IEC 104 client signals with the signal's index in its
			// discrete signal.
			switch ( imos.DiscreteSignal.SignalType )
			{

				case CzgDiscreteSignalType.Iec104ClientSignal:
					//ТУ (4 Iec104 signal ID)
					elementWriter.WriteParameter( 4, ( ( CzgIec104DiscreteSignal )imos.DiscreteSignal ).Signal.IndexInDiscreteSignal );
					break;
			}
		}
	}
}
