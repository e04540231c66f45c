/*
 * Adds follow parameters 2–4 for UPASK and line-interface signal kinds, another flag after the
 * matrix values, and settlement-cycle and HFPP table ids for CP rows. SaveImosProperties relies on
 * the inherited switch. The type sets of the two switches do not overlap, so for any type at most
 * one of them writes parameters 2–4, and both write zeros when there is no discrete signal.
 */
using System;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	class CzgMatrixSaveAlgorithm_4_5_1_3 : CzgMatrixSaveAlgorithm_4_5_1_2
	{
		protected override void SaveImosProperties( IETALElementWriter elementWriter, CzgImos2 imos )
		{
			base.SaveImosProperties( elementWriter, imos );

			var iw = elementWriter.DocumentWriter;

			var iwSect = elementWriter.SectionName;
			var iwKey = elementWriter.ElementKey;
			int followsId = 0;
			int prop1 = 0;
			int prop2 = 0;

			// Group 6 covers the UPASK service and operative signals and group 9 the two line
			// interfaces; prop1 picks the item within the group.
			if ( imos.DiscreteSignal != null )
			{
				switch ( imos.DiscreteSignal.SignalType )
				{
					// К0006 (6, 1, Адрес сигнала) ИО-К в ВЧС-КЗ(П)-Ур
					case CzgDiscreteSignalType.ServiceReceiverUpaskSignal:
						followsId = 6;
						prop1 = 1;
						
						// A failed cast or a missing service signal makes the ?. chain null, and
						// prop2 becomes 0.
						var receiverSrv = (imos.DiscreteSignal as CzgReceiverServiceDiscreteSignal)?.ServiceSignal;
						// Service signals are written 1-based, with 0 when missing: Index 4 gives
						// 5.
						prop2 = receiverSrv != null ? receiverSrv.Index + 1 : 0;
						break;

					// К0006 (6, 2, Адрес сигнала) ИО-ПРД в ВЧС-КЗ(П)-Ур
					case CzgDiscreteSignalType.ServiceTransmitterUpaskSignal:
						followsId = 6;
						prop1 = 2;
						
						var transmitterSrv = (imos.DiscreteSignal as CzgTransmitterServiceDiscreteSignal)?.ServiceSignal;
						prop2 = transmitterSrv != null ? transmitterSrv.Index + 1 : 0;
						break;

					// К0006 (6, 7, Адрес сигнала) ИО-Защ в ВЧС-КЗ(П)-Ур
					case CzgDiscreteSignalType.DigitalProtectServiceSignal:
						followsId = 6;
						prop1 = 7;
						
						var protectionSrv = (imos.DiscreteSignal as CzgDigitalProtectServiceDiscreteSignal)?.ServiceSignal;
						prop2 = protectionSrv != null ? protectionSrv.Index + 1 : 0;
						break;

					// К0006 (6, 3, Адрес сигнала) Сигнал К-приема ВЧС-КЗ(П)-Ур
					case CzgDiscreteSignalType.ReceiverUpaskSignal:
						followsId = 6;
						prop1 = 3;

						var receiverSig = (imos.DiscreteSignal as CzgReceiverDiscreteSignal)?.Signal;
						// Operative receiver and transmitter signals are offset by 2, with 1 when
						// missing: Index 0 gives 2.
						prop2 = receiverSig != null ? receiverSig.Index + 2 : 1;
						break;

					// К0006 (6, 4, Адрес сигнала) Сигнал ПРД ВЧС-КЗ(П)-Ур
					case CzgDiscreteSignalType.TransmitterUpaskSignal:
						followsId = 6;
						prop1 = 4;

						var trancieverSig = (imos.DiscreteSignal as CzgTransmitterDiscreteSignal)?.Signal;
						prop2 = trancieverSig != null ? trancieverSig.Index + 2 : 1;
						break;

					// К0006 (6, 5, Адрес сигнала) Сигнал К-приема дискретный ВЧС-КЗ(П)-Ур
					case CzgDiscreteSignalType.RecDigitalUpaskSignal:
						followsId = 6;
						prop1 = 5;

						var transmitterRecDig = (imos.DiscreteSignal as CzgRecDigitalSignal)?.Signal;
						// Discrete receive and transmit signals use the plain 1-based rule again.
						prop2 = transmitterRecDig != null ? transmitterRecDig.Index + 1 : 0;
						break;

					// К0006 (6, 6, Адрес сигнала) Сигнал ПРД дискретный ВЧС-КЗ(П)-Ур
					case CzgDiscreteSignalType.TransDigitalUpaskSignal:
						followsId = 6;
						prop1 = 6;

						var receiverTransDig = (imos.DiscreteSignal as CzgTransDigitalSignal)?.Signal;
						prop2 = receiverTransDig != null ? receiverTransDig.Index + 1 : 0;
						break;

					// Д0009 (9,1, Адрес сигнала) ИО-ЛИ1 в Линейный интерфейс
					case CzgDiscreteSignalType.LineIface1UpaskSignal:
						followsId = 9;
						prop1 = 1;

						var liface1Srv = (imos.DiscreteSignal as CzgLineInterface1DiscreteSignal)?.ServiceSignal;
						// Every line-interface item writes Index + 1, or 0 when the signal or the
						// cast is missing.
						prop2 = liface1Srv != null ? liface1Srv.Index + 1 : 0;
						break;

					// Д0009 (9,2, Id сигнала) Сигнал оперативный приемный Интерфейса ЛИ1 в Линейный интерфейс.
					case CzgDiscreteSignalType.ReceiverLineIface1UpaskSignal:
						followsId = 9;
						prop1 = 2;

						var liface1RecSig = (imos.DiscreteSignal as CzgReceiverLineIface1DiscreteSignal)?.Signal;
						prop2 = liface1RecSig != null ? liface1RecSig.Index + 1 : 0;
						break;
						
					// Д0009 (9,3, Id сигнала) Сигнал оперативный передающий Интерфейса ЛИ1 в Линейный интерфейс.
					case CzgDiscreteSignalType.TransmitterLineIface1UpaskSignal:
						followsId = 9;
						prop1 = 3;

						var liface1TransSig = (imos.DiscreteSignal as CzgTransmitterLineIface1DiscreteSignal)?.Signal;
						prop2 = liface1TransSig != null ? liface1TransSig.Index + 1 : 0;
						break;

					// Д0009 (9,4, Id сигнала) ИО-ЛИ2 в Линейный интерфейс
					case CzgDiscreteSignalType.LineIface2UpaskSignal:
						followsId = 9;
						prop1 = 4;

						var liface2Srv = (imos.DiscreteSignal as CzgLineInterface2DiscreteSignal)?.ServiceSignal;
						prop2 = liface2Srv != null ? liface2Srv.Index + 1 : 0;
						break;

					// Д0009 (9,5, Id сигнала) Сигнал оперативный приемный Интерфейса ЛИ2 в Линейный интерфейс.
					case CzgDiscreteSignalType.ReceiverLineIface2UpaskSignal:
						followsId = 9;
						prop1 = 5;

						var liface2RecSig = (imos.DiscreteSignal as CzgReceiverLineIface2DiscreteSignal)?.Signal;
						prop2 = liface2RecSig != null ? liface2RecSig.Index + 1 : 0;
						break;

					// Д0009 (9,6, Id сигнала) Сигнал оперативный передающий Интерфейса ЛИ2 в Линейный интерфейс.
					case CzgDiscreteSignalType.TransmitterLineIface2UpaskSignal:
						followsId = 9;
						prop1 = 6;

						var liface2TransSig = (imos.DiscreteSignal as CzgTransmitterLineIface2DiscreteSignal)?.Signal;
						prop2 = liface2TransSig != null ? liface2TransSig.Index + 1 : 0;
						break;

					default:
						// Types handled by the base, or by neither switch, return here, so the
						// base's values for parameters 2–4 stand.
						return;
				}
			}

			// Reached when there is no discrete signal, writing 0 to all three, or after a matched
			// case.
			iw.WriteElementParameter( iwSect, iwKey, 2, followsId );
			iw.WriteElementParameter( iwSect, iwKey, 3, prop1 );
			iw.WriteElementParameter( iwSect, iwKey, 4, prop2 );
		}

		protected override void SaveImosPropertiesAfterMatrixValues( IETALElementWriter elementWriter, ref int paramIndex, CzgImos2 imos )
		{
			base.SaveImosPropertiesAfterMatrixValues( elementWriter, ref paramIndex, imos );
			var iw = elementWriter.DocumentWriter;
			iw.WriteElementParameter( elementWriter.SectionName, elementWriter.ElementKey, ++paramIndex, imos.UsedByMatrixCommand );
		}

		protected override void SaveCPSignals( IETALElementWriter elementWriter, CzgImos2 imos )
		{
			if ( imos?.DiscreteSignal == null )
				return;

			// The base writes parameter 2 as the signal type code; the cases below write
			// parameters 2 and 4 again for settlement-cycle and HFPP signals.
			base.SaveCPSignals( elementWriter, imos );

			switch ( imos.DiscreteSignal.SignalType )
			{
				// ЦУВ-СК (4 id_eck, Индекс сигнала циклов) ЦУВ-СК или ЦУВ-СКО
				case CzgDiscreteSignalType.SettlementCycleSignal:
				case CzgDiscreteSignalType.ServiceSettlementCycleSignal:
					CzgSettlementDiscreteSignal digSignal = ( CzgSettlementDiscreteSignal )imos.DiscreteSignal;

					//ЦУВ-СК (2 - Id таблицы, 4 - сигнал цикла)									
					int signalTableId = digSignal.Signal is SpecificAutoSettlementSignal ? 35 : 38; // 35 - `ЦУВ-СК видом`, 38 - `ЦУВ-СКО`
					elementWriter.WriteParameter( 2, signalTableId );
					// Cycle signals are written 1-based: Index 0 gives 1.
					elementWriter.WriteParameter( 4, digSignal.Signal.Index + 1 );
					break;

				case CzgDiscreteSignalType.HFPP_Float:
					//ЭСХФ-СК (2 - Id таблицы, 4 - сигнал цикла)
					elementWriter.WriteParameter( 2, 50 );
					elementWriter.WriteParameter( 4, 1 );
					break;

			}
		}

	}




}
