using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.ETAL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.Blocks
{
	/// <summary>
	/// Сохраняет блоки Czg конфига в формате czg версии 4.5.1.3
	/// </summary>
	internal class CzgBlocksSaveAlgorithm_4_5_1_3 : CzgBlocksSaveAlgorithm_4_5_1_2
	{
		#region Implementation

		/// <inheritdoc/>
		protected override void SaveElementData(IETALElementWriter elementWriter, CzgBlock2 element)
		{
			base.SaveElementData(elementWriter, element);

			// Parameters 0–2 of element 1 must stay in the order that LoadBlockData reads them:
			// function, signals count, location stripes. Parameter 3 is a reserve slot that the
			// loader never reads.
			if (element is CzgDigitalProcessBlock dsp)
			{
				IETALWriter writer = elementWriter.DocumentWriter;
				string sectionName = dsp.Name;
				writer.NewComponentPart(sectionName, "DigitalProcessUnit");
				writer.SetComponentType(sectionName, "BlockBits2");
				writer.WriteElementParameter(sectionName, 1, 0, (int) dsp.Function);
				writer.WriteElementParameter(sectionName, 1, 1, dsp.SignalsCount);
				writer.WriteElementParameter(sectionName, 1, 2, (int)dsp.LocStripes);
				writer.WriteElementParameter(sectionName, 1, 3, Features.CzgReserve);
			}

			// The loader reads only parameter 0, the signals count, so parameters 1 and 2 are
			// reserve padding.
			if (element is CzgLineInterfaceBlock linterf)
			{
				IETALWriter writer = elementWriter.DocumentWriter;
				string sectionName = linterf.Name;
				writer.NewComponentPart(sectionName, "LineInterfaceBlock");
				writer.SetComponentType(sectionName, "BlockBits2");
				writer.WriteElementParameter(sectionName, 1, 0, linterf.SignalsCount);
				writer.WriteElementParameter(sectionName, 1, 1, Features.CzgReserve);
				writer.WriteElementParameter(sectionName, 1, 2, Features.CzgReserve);
			}
		}
		#endregion
	}

	/// <summary>
	/// Загружает блоки в формате czg версии 4.5.1.3
	/// </summary>
	internal class CzgBlocksLoadAlgorithm_4_5_1_3 : CzgBlocksLoadAlgorithm_4_5_1_2
	{
		#region Implementation

		/// <inheritdoc/>
		protected override void LoadBlockData(IETALElementReader elementReader, CzgBlock2 block)
		{
			// Element 1 is read only when the section named after the block exists. Otherwise the
			// values set by the base load stay as they are.
			base.LoadBlockData(elementReader, block);

			//Цифровой процессинг
			if (block is CzgDigitalProcessBlock dsp && elementReader.DocumentReader!.SectionExists(block.Name))
			{
				dsp.SetFunction((UPASKFunction) elementReader.DocumentReader.Section(block.Name).Element("1").Parameter(0).AsInt(1));
				dsp.SetSignalsCount(elementReader.DocumentReader.Section(block.Name).Element("1").Parameter(1).AsInt(32));
				dsp.LocStripes = (DigitalProcessingData.LocationStripes) elementReader.DocumentReader.Section(block.Name).Element("1").Parameter(2).AsInt(1);
			}

			//Линейный интерфейс
			if (block is CzgLineInterfaceBlock linterf && elementReader.DocumentReader!.SectionExists(block.Name))
				linterf.SetSignalsCount(elementReader.DocumentReader.Section(block.Name).Element("1").Parameter(0).AsInt(32));
		}
		#endregion
		}

	/// <summary>
	/// Сохраняет <see cref="Blocks.CzgBlock2"/> конфига в формате czg версии 4.5.1.4
	/// </summary>
	internal class CzgBlocksSaveAlgorithm_4_5_1_4 : CzgBlocksSaveAlgorithm_4_5_1_3
	{
		#region Implementation

		/// <inheritdoc/>
		protected override void SaveSVSensorBlock(IETALWriter czgSaver, string sectionName, CzgSvBlock sensorBlockSmvModified)
		{
			// The base writes the section first, then this override adds the CP SV rows and parts.
			base.SaveSVSensorBlock(czgSaver, sectionName, sensorBlockSmvModified);
			CzgConfig2 czg = sensorBlockSmvModified.GetOwner<CzgConfig2>() ?? throw new NullReferenceException("czg");

			// For configs that are not CP SV, nothing beyond the base output is written.
			if (!czg.IsCpSvVersion())
				return;

			// Every real chain contributes one entry. A chain whose sensor output is not a
			// CzgSvSensorOutput becomes a null entry because of the `as` cast.
			CzgSvSensorOutput[] allChainsSv = czg.ChainList
				.OfType<CzgRealChain2>()
				.Select(c => c.SensorOutput as CzgSvSensorOutput)
				.ToArray();

			// Rows start at element 1. ASDUs that have an OwnerReservationSv are skipped, because
			// their data goes into parameters 18–23 of their owner's row. For ASDUs [A, reserve
			// child of A, C], A becomes element 1 and C becomes element 2.
			int index = 1;
			foreach (CzgSvBlockASDU asdu in sensorBlockSmvModified.ASDUs)
			{
				if(asdu.OwnerReservationSv != null)
					continue;

				czgSaver.WriteElementParameter(sectionName, index, 0, asdu.SVID.MAC_Address);//MAC адрес.
				czgSaver.WriteElementParameter(sectionName, index, 1, asdu.SVID.SMV_ID);//IDАСДУ
				czgSaver.WriteElementParameter(sectionName, index, 2, asdu.AppIdDec);//apid
				czgSaver.WriteElementParameter(sectionName, index, 3, asdu.SliceFrequency);//slice
				czgSaver.WriteElementParameter(sectionName, index, 4, (long)asdu.SVConfigVersion);//APDU_Config
				czgSaver.WriteElementParameter(sectionName, index, 5, asdu.EnableVlan ? 1 : 0);//vlan_enable
				czgSaver.WriteElementParameter(sectionName, index, 6, asdu.IdVlan);//vlan
				czgSaver.WriteElementParameter(sectionName, index, 7, asdu.DelayReturnToMainStream);
				czgSaver.WriteElementParameter(sectionName, index, 8, asdu.SensorOutputs.Count);
				czgSaver.WriteElementParameter(sectionName, index, 9, (int)asdu.CurrentMask);
				czgSaver.WriteElementParameter(sectionName, index, 10, (int)asdu.VoltageMask);
				czgSaver.WriteElementParameter(sectionName, index, 11, (int)asdu.TypeChannelMaskEnable);
				czgSaver.WriteElementParameter(sectionName, index, 12, (int)asdu.TypeChannelMask);
				czgSaver.WriteElementParameter(sectionName, index, 13, (long)asdu.FilterChannelMask);//FilterChannelMask
				czgSaver.WriteElementParameter(sectionName, index, 14, (int)GetMaskChainsSensorAsdu(asdu, allChainsSv));
				czgSaver.WriteElementParameter(sectionName, index, 15, asdu.LsbI);
				czgSaver.WriteElementParameter(sectionName, index, 16, asdu.LsbU);
				// Parameter 17 tells the reader whether parameters 18–23 hold the reservation
				// child's data or reserve padding.
				czgSaver.WriteElementParameter(sectionName, index, 17, asdu.IsReservationSV ? 1 : 0);

                if (asdu.IsReservationSV)
				{
					czgSaver.WriteElementParameter(sectionName, index, 18, asdu.ChildReservationSv!.SVID.MAC_Address);//Резерв
					czgSaver.WriteElementParameter(sectionName, index, 19, asdu.ChildReservationSv.SVID.SMV_ID);//Резерв
					czgSaver.WriteElementParameter(sectionName, index, 20, asdu.ChildReservationSv.AppIdDec);//Резерв
					czgSaver.WriteElementParameter(sectionName, index, 21, (long)asdu.ChildReservationSv.SVConfigVersion);//Резерв
					czgSaver.WriteElementParameter(sectionName, index, 22, asdu.ChildReservationSv.EnableVlan);//Резерв
					czgSaver.WriteElementParameter(sectionName, index, 23, asdu.ChildReservationSv.IdVlan);//Резерв
				}
				else
				{
					// Padding keeps every row at the same 24 parameters, whether or not the ASDU
					// has a reservation child.
					czgSaver.WriteElementParameter(sectionName, index, 18, Features.CzgReserve);//Резерв
					czgSaver.WriteElementParameter(sectionName, index, 19, Features.CzgReserve);//Резерв
					czgSaver.WriteElementParameter(sectionName, index, 20, Features.CzgReserve);//Резерв
					czgSaver.WriteElementParameter(sectionName, index, 21, Features.CzgReserve);//Резерв
					czgSaver.WriteElementParameter(sectionName, index, 22, Features.CzgReserve);//Резерв
					czgSaver.WriteElementParameter(sectionName, index, 23, Features.CzgReserve);//Резерв
				}
				index++;
			}

			// The trailing parts below are written only when the block has at least one ASDU.
			if (!sensorBlockSmvModified.ASDUs.IsEmpty())
			{
				czgSaver.NewComponentPart(sectionName, "SmvPackageAgeLimitCP");
				czgSaver.WriteElementParameter(sectionName, CzgFeaturesSv.PacketTtlLoadSave, 0, czg.Soft.SmvPackageAgeLimit);

				czgSaver.NewComponentPart(sectionName, "SVDataSet");
				// Data set entries restart at 0 and skip reservation children, so entry i matches
				// row element i+1.
				index = 0;
                foreach (CzgSvBlockASDU asdu in sensorBlockSmvModified.ASDUs)
				{
                    if (asdu.OwnerReservationSv != null)
                        continue;
                    czgSaver.WriteElementParameter(sectionName, CzgFeaturesSv.DataSetLoadSave, index, (int)asdu.DataSetType);
					index++;
				}

				czgSaver.NewComponentPart(sectionName, "SVControlBlock");
				index = 0;
				// This loop does not skip reservation children, so when children exist its indices
				// run ahead of the data set indices.
				foreach (CzgSvBlockASDU asdu in sensorBlockSmvModified.ASDUs)
				{
					czgSaver.WriteElementParameter(sectionName, CzgFeaturesSv.ControlBlockLoadSave, index, asdu.ControlBlock);
					index++;
				}

				#region virtual_sv

				czgSaver.NewComponentPart(sectionName, "SvVirtualBlocksCount");
				czgSaver.WriteElementParameter(sectionName, "SV_VIRTUAL_COUNT", 0, sensorBlockSmvModified.VirtualBlocksCount);

				czgSaver.NewComponentPart(sectionName, "SvAsduName");
				index = 0;
				foreach (var asdu in sensorBlockSmvModified.ASDUs)
				{
					// A name is skipped only for a child that is not itself a reservation owner.
					// The index advances only when a name is written.
					if (asdu.OwnerReservationSv != null && asdu.IsReservationSV == false)
						continue;

					czgSaver.WriteElementParameter(sectionName, CzgFeaturesSv.AsduNameLoadSave, index++, asdu.NameOfAsdu);
				}

				#endregion
			}

			#region EthernetId

			// This part is written even when the block has no ASDUs.
			czgSaver.NewComponentPart(sectionName, "SvEthernetId");
			List<CZGInterface> list = czg.InterfaceList
				.Where(x => x.IsSmvInputBlock)
				.ToList();

			// The value is the interface's 1-based position among SMV input interfaces. If the
			// block's interface is not in that list, IndexOf returns -1 and 0 is written.
			czgSaver.WriteElementParameter(sectionName, "SV_ETHERNET_ID", 0, list.IndexOf(sensorBlockSmvModified.EhtInterface) + 1);

			#endregion
		}

		/// <summary>
		/// Получить сохраняемую маску из всех возможных каналов основного АСДУ
		/// </summary>
		/// <param name="asdu">аску, которая проверяется</param>
		/// <param name="allChainsSv">все возможные каналы</param>
		/// <returns>биты маски в которых выбраные каналы</returns>
		private ushort GetMaskChainsSensorAsdu(CzgSvBlockASDU asdu, CzgSvSensorOutput[] allChainsSv)
		{
			if (allChainsSv.IsEmpty())
				return 0;

			// Bit i is set when the ASDU's i-th sensor output is one of the real chains' outputs.
			// For outputs [x, y, z] with only y missing from the chains, the mask is 0b101 = 5.
			ushort mask = 0;
			var sensorOutputs = asdu.SensorOutputs;
			for (int i = 0; i < sensorOutputs.Count; i++)
			{
				if (allChainsSv.Contains(sensorOutputs[i]))
					mask |= (ushort)(1 << i);
			}
			return mask;
		}

		#endregion
	}
}
