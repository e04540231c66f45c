/*
 * Loads the Modbus client list. For each client element it opens that client's own section
 * "ModbusClient{k}" and reads its sub-lists in dependency order: sources (S), receivers (DE), data
 * (DA), requests (R) and data sets (DS). The order matters because each later list resolves its
 * references as 1-based positions in the lists loaded before it. DA points to S and DE, R points
 * to DA, and DS points to R. LoadElementData fills the client's header fields from its element in
 * the component section.
 */
using System;
using System.Collections.Generic;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgModbusClientListLoadAlgorithm : CzgElementListComponentLoadAlgorithm2<CzgModbusClients, CzgModbusClient>
    {
        protected override void CreateElements(IETALSectionReader componentReader, CzgModbusClients component)
        {
            // Keys run from 1 up to the element count, in step with the list[i - 1] indexing used
            // with UpTo elsewhere. The client's section is found by appending that key.
            1.UpTo(componentReader.GetElementsCount())
            .Each(elementKey =>
            {
                var modbusClient = new CzgModbusClient();
                var clientSectionReader = componentReader.DocumentReader.Section("ModbusClient" + elementKey);
                var dataSourcesList = LoadDataSource(clientSectionReader, modbusClient);
                var dataRecivierList = LoadDataRecivier(clientSectionReader, modbusClient);
                var dataList = LoadData(dataSourcesList, dataRecivierList, clientSectionReader, modbusClient);
                var requestsList = LoadRequests(dataList, clientSectionReader, modbusClient);
                LoadDataSets(requestsList, modbusClient, clientSectionReader);
                // The client is added only after all its sub-lists are built, so the
                // ModbusClientChanged event raised by Add sees a complete client.
                component.Add(modbusClient);
            });
        }

        /// <summary>
        /// DS layout: 0 Russian name, 1 English name, 2 retry period, 3 repeat count on error, 4
        /// request count n, then n 1-based request numbers. For example, "…,…,1000,3,2,1,3" links
        /// R1 and R3, which are requestsList[0] and [2].
        /// </summary>
        protected virtual void LoadDataSets(IList<ModbusClientRequest> requestsList, CzgModbusClient modbusClient, IETALSectionReader modbusClientSection)
        {
            // The count comes from element names matching the pattern DS plus digits. The loop
            // assumes they are numbered DS1..DSn with no gaps.
            int dsCount = modbusClientSection.GetElementsCount(@"^DS\d+$");
            for (int i = 1; i <= dsCount; i++)
            {
                IETALElementReader dsReader = modbusClientSection.Element("DS" + i);
                var dataSet = new ModbusClientDataSet(modbusClient);
                dataSet.DataSetName_Param.Ru = dsReader.ParameterAsString(0);
                dataSet.DataSetName_Param.En = dsReader.ParameterAsString(1);
                dataSet.RetryPeriod = dsReader.ParameterAsInt(2);
                dataSet.RepeatCountOnError = dsReader.ParameterAsInt(3);
                int rCount = dsReader.ParameterAsInt(4);
                for (int r = 0; r < rCount; r++)
                {
                    dataSet.Requests.Add(requestsList[dsReader.ParameterAsInt(5 + r) - 1]);
                }
                dataSet.AcceptChanges();
                dataSet.RegisterChildEntityRequests();
                modbusClient.DataSetList.Add(dataSet);
            }
        }

        /// <summary>
        /// R layout: 0 Modbus function, which is passed to the constructor, 1 data count n, then n
        /// 1-based DA numbers resolved against dataList.
        /// </summary>
        protected virtual IList<ModbusClientRequest> LoadRequests(IList<ModbusClientData> dataList, IETALSectionReader modbusClientSection, CzgModbusClient modbusClient)
        {
            var requestsList = new List<ModbusClientRequest>();
            int rCount = modbusClientSection.GetElementsCount(@"^R\d+$");
            for (int i = 1; i <= rCount; i++)
            {
                IETALElementReader rReader = modbusClientSection.Element("R" + i);
                int modbusFunction = rReader.ParameterAsInt(0);
                int dataCount = rReader.ParameterAsInt(1);
                var request = new ModbusClientRequest(modbusClient, modbusFunction);
                for (int d = 0; d < dataCount; d++)
                {
                    request.DataList.Add(dataList[rReader.ParameterAsInt(2 + d) - 1]);
                }
                request.AcceptChanges();
                request.RegisterChildEntityDataList();
                requestsList.Add(request);
            }
            return requestsList;
        }

        /// <summary>
        /// DA layout: 0/1 Russian/English name, 2 element type, 3 a value passed to the
        /// constructor, 4 source number into S, 5 receiver number into DE, 6–9 function parameters.
        /// </summary>
        protected virtual IList<ModbusClientData> LoadData(IList<ModbusClientDataSource> dataSourcesList, IList<ModbusClientDataRecivier> dataRecivierList, IETALSectionReader modbusClientSection, CzgModbusClient modbusClient)
        {
            var dataList = new List<ModbusClientData>();
            int daCount = modbusClientSection.GetElementsCount(@"^DA\d+$");
            for (int i = 1; i <= daCount; i++)
            {
                IETALElementReader elementReader = modbusClientSection.Element("DA" + i);
                // The saver writes ModbusFunction at position 3, and that value is handed to the
                // constructor here.
                int dataeleminetKey = elementReader.ParameterAsInt(3);
                var data = new ModbusClientData(modbusClient, dataeleminetKey);
                data.DataElementName_Param.Ru = elementReader.ParameterAsString(0);
                data.DataElementName_Param.En = elementReader.ParameterAsString(1);
                data.ElementType = elementReader.ParameterAsInt(2);
                // Source and receiver numbers are 1-based, so 1 selects the first S or DE loaded
                // above.
                data.DataSource = dataSourcesList[elementReader.ParameterAsInt(4) - 1];
                data.DataReceiver = dataRecivierList[elementReader.ParameterAsInt(5) - 1];
                data.FunctionParameter1 = elementReader.ParameterAsString(6);
                data.FunctionParameter2 = elementReader.ParameterAsString(7);
                data.FunctionParameter3 = elementReader.ParameterAsString(8);
                data.FunctionParameter4 = elementReader.ParameterAsString(9);
                data.AcceptChanges();
                data.RegisterChildEntityData();
                dataList.Add(data);
            }
            return dataList;
        }

        /// <summary>
        /// S layout: 0 type, 2 and 3 parameters, defaulting to empty. Position 1 is not read; the
        /// saver writes a constant 2 there.
        /// </summary>
        protected virtual IList<ModbusClientDataSource> LoadDataSource(IETALSectionReader modbusClientSection, CzgModbusClient modbusClient)
        {
            var dataSourcesList = new List<ModbusClientDataSource>();
            int sCount = modbusClientSection.GetElementsCount(@"^S\d+$");
            for (int i = 1; i <= sCount; i++)
            {
                IETALElementReader elementReader = modbusClientSection.Element("S" + i);
                var dataSource = new ModbusClientDataSource(modbusClient);
                dataSource.Type = elementReader.ParameterAsInt(0);
                dataSource.Param1 = elementReader.ParameterAsString(2, string.Empty);
                dataSource.Param2 = elementReader.ParameterAsString(3, string.Empty);
                dataSourcesList.Add(dataSource);
            }
            return dataSourcesList;
        }

        /// <summary>
        /// DE has the same layout as S: 0 type, position 1 unread, 2 and 3 parameters defaulting to
        /// empty.
        /// </summary>
        protected virtual IList<ModbusClientDataRecivier> LoadDataRecivier(IETALSectionReader modbusClientSection, CzgModbusClient modbusClient)
        {
            var dataRecivierList = new List<ModbusClientDataRecivier>();
            int deCount = modbusClientSection.GetElementsCount(@"^DE\d+$");
            for (int i = 1; i <= deCount; i++)
            {
                IETALElementReader elementReader = modbusClientSection.Element("DE" + i);
                var dataRecivier = new ModbusClientDataRecivier(modbusClient);
                dataRecivier.Type = elementReader.ParameterAsInt(0);
                dataRecivier.Param1 = elementReader.ParameterAsString(2, string.Empty);
                dataRecivier.Param2 = elementReader.ParameterAsString(3, string.Empty);
                dataRecivierList.Add(dataRecivier);
            }
            return dataRecivierList;
        }

        /// <summary>
        /// Client header layout in the component element: 0/1 Russian/English server name, 2
        /// terminal address, 3 response time, 4 reconnect period, 5 error request count before
        /// disconnect, 6 endian.
        /// </summary>
        protected override void LoadElementData(IETALElementReader elementReader, CzgModbusClient element)
        {
            element.ServerName_Param.Ru = elementReader.ParameterAsString(0);
            element.ServerName_Param.En = elementReader.ParameterAsString(1);
            element.TerminalAdress = elementReader.ParameterAsInt(2);
            element.ResponseTime = elementReader.ParameterAsInt(3);
            element.ReconnectPeriod = elementReader.ParameterAsInt(4);
            element.ErrorRequestCountBeforeDisconnect = elementReader.ParameterAsInt(5);
            element.Endian = elementReader.ParameterAsInt(6);
            element.AcceptChanges();
            element.RegisterChildEntityDataSetList();
        }
    }
}
