/*
 * Extends the base Modbus client saver so that, after the element and the client section are
 * written, it also writes localized names to resources. These are the server name, each data
 * element name under DA{i} and each data set name under DS{i} in the client's section. The keys
 * use the base class's numbering, so they match the elements just written and the keys the
 * matching loader reads.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using System.Linq;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgModbusClientListSaveAlgorithm_4_5_0_9 : CzgModbusClientListSaveAlgorithm
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgModbusClient element)
        {
            // The base call runs first, so the client section and its DA and DS elements exist
            // before names are attached to them.
            base.SaveElementData(elementWriter, element);
            SaveModbusClientListResources(elementWriter, element);
            SaveClientDatasResources(elementWriter, element);
            SaveClientDataSetsResources(elementWriter, element);
        }

        protected virtual void SaveModbusClientListResources(IETALElementWriter elementWriter, CzgModbusClient element)
        {
            elementWriter.WriteNamedParameterToResource(0, element.ServerName_Param);
        }

        protected virtual void SaveClientDatasResources(IETALElementWriter elementWriter, CzgModbusClient element)
        {
            var czgSaver = elementWriter.DocumentWriter;

            // Same section name the base saver used, built from the client's position + 1.
            var clientComponentName = "ModbusClient" + (element.Index + 1);
            ModbusElementList<ModbusClientDataSet> dataSetList = element.DataSetList;
            // Derived exactly as in the base saver, so DA{i} here is the data element written as
            // DA{i} there.
            var requestsList = dataSetList.SelectMany(x => x.Requests).Distinct().ToList();
            var dataList = requestsList.SelectMany(x => x.DataList).Distinct().ToList();
            1.UpTo(dataList.Count)
            .Each(i =>
            {
                var param = dataList[i - 1];
                var parameterKey = daElementey + i;
                czgSaver.WriteElementNamedParameterToResource(clientComponentName, parameterKey, 0, param.DataElementName_Param);
            });
        }

        protected virtual void SaveClientDataSetsResources(IETALElementWriter elementWriter, CzgModbusClient element)
        {
            var czgSaver = elementWriter.DocumentWriter;

            // Data set numbering is the position in DataSetList + 1, the same numbering the base
            // saver uses for DS.
            var clientComponentName = "ModbusClient" + (element.Index + 1);
            ModbusElementList<ModbusClientDataSet> dataSetList = element.DataSetList;
            1.UpTo(dataSetList.Count)
            .Each(i =>
            {
                var param = dataSetList[i - 1];
                var parameterKey = "DS" + i;
                czgSaver.WriteElementNamedParameterToResource(clientComponentName, parameterKey, 0, param.DataSetName_Param);
            });
        }

    }
}
