using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CZGLib.CZG2
{
	internal class CzgModbusClientListSaveAlgorithm_4_5_1_3 : CzgModbusClientListSaveAlgorithm_4_5_1_1
	{
		protected override void SaveClientDatas(IETALWriter czgSaver, string componentName, List<ModbusClientData> dataList, List<ModbusClientDataSource> dataSourcesList, List<ModbusClientDataRecivier> dataReciviersList)
		{
			base.SaveClientDatas(czgSaver, componentName, dataList, dataSourcesList, dataReciviersList);

			// UpTo counts from 1 to Count, so the key gets a one-based suffix while i - 1 indexes
			// the list.
			EnumerableExtension.Each(
					FixnumExtension.UpTo(1, dataList.Count),
					delegate(int i)
					{
						ModbusClientData currentData = dataList[i - 1];

						string elementKey = daElementey + i;

						var config = OwnerHelper.GetOwner<CzgConfig2>(currentData);
						// Returning here exits only the delegate for this element, so parameter 13
						// is skipped for it and the loop goes on.
						if (config == null)
							return;

						ReceivingSettlementCycleSignal settCycle = config.SettlementCycle.SettlementCycleSignals
							.OfType<ReceivingSettlementCycleSignal>()
							.FirstOrDefault(x => x.SourceReceivingSignal.Equals(currentData));

						czgSaver.WriteElementParameter(
							componentName,
							elementKey,
							13,
							settCycle != null ? settCycle.IndexOfType : 0 );
					});

		}
	}
}
