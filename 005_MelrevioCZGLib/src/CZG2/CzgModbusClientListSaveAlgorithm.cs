/*
 * Saves each Modbus client. The header fields go into the client's element, and a separate section
 * "ModbusClient{n}" of type ModbusClientTemplate holds the parts DS, R, DA, S and DE. The lower
 * lists are derived downward from the data sets with duplicates removed, so an object shared by
 * several owners is written once and referenced elsewhere by its 1-based position. Anything not
 * reachable from a data set is not saved. The loader reads these parts back in reverse dependency
 * order.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgModbusClientListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgModbusClients, CzgModbusClient>
    {
        /// <summary>
        /// Key prefix for data elements. The subclass uses it as well, so resource keys match the
        /// DA elements written here.
        /// </summary>
        protected const string daElementey = "DA";

        protected override void SaveElementData(IETALElementWriter elementWriter, CzgModbusClient element)
        {
            var czgSaver = elementWriter.DocumentWriter;
            string componentName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;

            czgSaver.WriteElementParameter(componentName, elementKey, 0, element.ServerName_Param.Ru);
            czgSaver.WriteElementParameter(componentName, elementKey, 1, element.ServerName_Param.En);
            czgSaver.WriteElementParameter(componentName, elementKey, 2, element.TerminalAdress);
            czgSaver.WriteElementParameter(componentName, elementKey, 3, element.ResponseTime);
            czgSaver.WriteElementParameter(componentName, elementKey, 4, element.ReconnectPeriod);
            czgSaver.WriteElementParameter(componentName, elementKey, 5, element.ErrorRequestCountBeforeDisconnect);
            czgSaver.WriteElementParameter(componentName, elementKey, 6, element.Endian);

            // The section number is the client's position + 1, which the loader and the resource
            // methods also compute.
            var clientComponentName = "ModbusClient" + (element.Index + 1);
            ModbusElementList<ModbusClientDataSet> dataSetList = element.DataSetList;
            // Requests, data, sources and receivers are all derived from the data sets, so
            // cross-references written below resolve within these same lists.
            List<ModbusClientRequest> requestsList = dataSetList.SelectMany(x => x.Requests).Distinct().ToList();
            List<ModbusClientData> dataList = requestsList.SelectMany(x => x.DataList).Distinct().ToList();
            List<ModbusClientDataSource> dataSourcesList = dataList.Select(x => x.DataSource).Distinct().ToList();
            List<ModbusClientDataRecivier> dataReciviersList = dataList.Select(x => x.DataReceiver).Distinct().ToList();
            czgSaver.NewComponentPart(clientComponentName, "DS");
            SaveClientDataSets(czgSaver, clientComponentName, dataSetList, requestsList);
            czgSaver.NewComponentPart(clientComponentName, "R");
            SaveClientRequests(czgSaver, clientComponentName, requestsList, dataList);
            czgSaver.NewComponentPart(clientComponentName, daElementey);
            SaveClientDatas(czgSaver, clientComponentName, dataList, dataSourcesList, dataReciviersList);
            czgSaver.NewComponentPart(clientComponentName, "S");
            SaveClientDataSources(czgSaver, clientComponentName, dataSourcesList);
            czgSaver.NewComponentPart(clientComponentName, "DE");
            SaveClientDataRecivierss(czgSaver, clientComponentName, dataReciviersList);
            czgSaver.SetComponentType(clientComponentName, "ModbusClientTemplate");
        }

        /// <summary>
        /// DE layout: type, a constant 2 at position 1 that the loader skips, then Param1 and
        /// Param2.
        /// </summary>
        protected virtual void SaveClientDataRecivierss(IETALWriter czgSaver, string componentName, List<ModbusClientDataRecivier> dataReciviersList)
        {
            1.UpTo(dataReciviersList.Count)
            .Each(i =>
            {
                ModbusClientDataRecivier param = dataReciviersList[i - 1];
                var parameterKey = "DE" + i;
                int j = 0;
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.Type);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, 2);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.Param1);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.Param2);
            });
        }

        /// <summary>
        /// S has the same layout as DE: type, constant 2, Param1, Param2.
        /// </summary>
        protected virtual void SaveClientDataSources(IETALWriter czgSaver, string componentName, List<ModbusClientDataSource> dataSourcesList)
        {
            1.UpTo(dataSourcesList.Count)
            .Each(i =>
            {
                ModbusClientDataSource param = dataSourcesList[i - 1];
                var parameterKey = "S" + i;
                int j = 0;
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.Type);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, 2);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.Param1);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.Param2);
            });
        }

        /// <summary>
        /// DA layout: names, element type, ModbusFunction at position 3, 1-based source and
        /// receiver numbers, then function parameters.
        /// </summary>
        protected virtual void SaveClientDatas(IETALWriter czgSaver, string componentName, List<ModbusClientData> dataList, List<ModbusClientDataSource> dataSourcesList, List<ModbusClientDataRecivier> dataReciviersList)
        {
            1.UpTo(dataList.Count)
            .Each(i =>
            {
                ModbusClientData param = dataList[i - 1];
                string parameterKey = daElementey + i;
                int j = 0;
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.DataElementName_Param.Ru);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.DataElementName_Param.En);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.ElementType);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.ModbusFunction);
                // dataSourcesList was built from these same data, so IndexOf finds the source and
                // the written number is at least 1. The same holds for the receiver on the next
                // line.
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, dataSourcesList.IndexOf(param.DataSource) + 1);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, dataReciviersList.IndexOf(param.DataReceiver) + 1);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.FunctionParameter1);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.FunctionParameter2);
                // FunctionParameter3 and 4 are written only for functions 1, 2 and 5. For other
                // functions the element ends after position 7.
                if (new[] { 1, 2, 5 }.Contains(param.ModbusFunction))
                {
                    czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.FunctionParameter3);
                    czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.FunctionParameter4);
                }
            });
        }

        /// <summary>
        /// R layout: Modbus function, data count n, then n 1-based DA numbers.
        /// </summary>
        protected virtual void SaveClientRequests(IETALWriter czgSaver, string componentName, List<ModbusClientRequest> requestsList, List<ModbusClientData> dataList)
        {
            1.UpTo(requestsList.Count)
            .Each(i =>
            {
                var param = requestsList[i - 1];
                var parameterKey = "R" + i;
                int j = 0;
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.ModbusFunction);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.DataList.Count);
                foreach (ModbusClientData data in param.DataList)
                {
                    // Throws ArgumentOutOfRangeException instead of writing the number 0 when the
                    // data is not in dataList.
                    if (dataList.IndexOf(data) < 0) throw new System.ArgumentOutOfRangeException();
                    czgSaver.WriteElementParameter(componentName, parameterKey, j++, dataList.IndexOf(data) + 1);
                }
            });
        }

        /// <summary>
        /// DS layout: names, retry period, repeat count on error, request count n, then n 1-based R
        /// numbers. The loader reads the same positions.
        /// </summary>
        protected virtual void SaveClientDataSets(IETALWriter czgSaver, string componentName, CzgList<ModbusClientDataSet> dataSetList, List<ModbusClientRequest> requestsList)
        {
            1.UpTo(dataSetList.Count)
            .Each(i =>
            {
                var param = dataSetList[i - 1];
                var parameterKey = "DS" + i;
                int j = 0;
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.DataSetName_Param.Ru);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.DataSetName_Param.En);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.RetryPeriod);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.RepeatCountOnError);
                czgSaver.WriteElementParameter(componentName, parameterKey, j++, param.Requests.Count);
                foreach (ModbusClientRequest request in param.Requests)
                {
                    if (requestsList.IndexOf(request) < 0) throw new System.ArgumentOutOfRangeException();
                    czgSaver.WriteElementParameter(componentName, parameterKey, j++, requestsList.IndexOf(request) + 1);
                }
            });
        }
    }
}
