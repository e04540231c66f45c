/*
 * Extends the base Modbus client loader so that, after the header fields are read, it also loads
 * localized names from resources. These are the server name, each data element name (keyed DA{i})
 * and each data set name (keyed DS{i}) inside the client's section. The DA and DS numbering is
 * rebuilt from the client's data sets exactly as the saver builds it, so each key resolves to the
 * same object that was saved under it.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgModbusClientListLoadAlgorithm_4_5_0_9 : CzgModbusClientListLoadAlgorithm
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgModbusClient element)
        {
            base.LoadElementData(elementReader, element);
            // Both resource steps derive their keys from element.DataSetList, so they rely on the
            // data sets already being loaded.
            LoadModbusClientListResources(elementReader, element);
            LoadClientDatasResources(elementReader, element);
            LoadClientDataSetsResources(elementReader, element);
        }

        protected virtual void LoadModbusClientListResources(IETALElementReader elementReader, CzgModbusClient element)
        {
            elementReader.ReadNamedParameterFromResource(0, string.Empty, element.ServerName_Param);
        }

        protected virtual void LoadClientDatasResources(IETALElementReader elementReader, CzgModbusClient element)
        {
            var loader = elementReader.DocumentReader;
            // Rebuilds the section name from the client's list position, which matches the key
            // used on load only when position + 1 equals that key.
            var clientComponentName = ("ModbusClient" + (element.Index + 1));
            ModbusElementList<ModbusClientDataSet> dataSetList = element.DataSetList;
            // Data sets, then requests, then data, with duplicates removed: the same derivation as
            // the saver, so DA{i} names the same object. Data reached by no data set gets no name
            // read.
            var requestsList = dataSetList.SelectMany(x => x.Requests).Distinct().ToList();
            var dataList = requestsList.SelectMany(x => x.DataList).Distinct().ToList();
            1.UpTo(dataList.Count)
            .Each(i =>
            {
                ModbusClientData param = dataList[i - 1];
                string dataKey = "DA" + i;
                loader.ReadElementNamedParameterFromResource(clientComponentName, dataKey, 0, string.Empty, param.DataElementName_Param);
            });
        }

        /// <summary>
        /// Data set names are keyed DS{i} by the data set's position in DataSetList, matching the
        /// saver's numbering.
        /// </summary>
        protected virtual void LoadClientDataSetsResources(IETALElementReader elementReader, CzgModbusClient element)
        {
            var loader = elementReader.DocumentReader;
            var clientComponentName = ("ModbusClient" + (element.Index + 1));
            ModbusElementList<ModbusClientDataSet> dataSetList = element.DataSetList;
            1.UpTo(dataSetList.Count)
            .Each(i =>
            {
                ModbusClientDataSet dataSet = dataSetList[i - 1];
                string dataSetKey = "DS" + i;
                loader.ReadElementNamedParameterFromResource(clientComponentName, dataSetKey, 0, string.Empty, dataSet.DataSetName_Param);
            });
        }
    }
}
