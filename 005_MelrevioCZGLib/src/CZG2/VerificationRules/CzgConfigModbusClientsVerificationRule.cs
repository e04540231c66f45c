using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Проверяет правильность конфигурации Modbus клиентов
    /// </summary>
    class CzgConfigModbusClientsVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// Типы функций Modbus
        /// </summary>
        private enum ModbusFunction
        {
            /// <summary>
            /// The get modbus read coil status
            /// </summary>
            GET_MODBUS_READ_COIL_STATUS = 1,
            /// <summary>
            /// The get modbus read input status
            /// </summary>
            GET_MODBUS_READ_INPUT_STATUS = 2,
            /// <summary>
            /// The get modbus read registers
            /// </summary>
            GET_MODBUS_READ_REGISTERS = 3,
            /// <summary>
            /// The get modbus read input registers
            /// </summary>
            GET_MODBUS_READ_INPUT_REGISTERS = 4,
            /// <summary>
            /// The get modbus force multiple coils
            /// </summary>
            GET_MODBUS_FORCE_MULTIPLE_COILS = 15,
            /// <summary>
            /// The get modbus force multiple registers
            /// </summary>
            GET_MODBUS_FORCE_MULTIPLE_REGISTERS = 16,
        }

        /// <summary>
        /// Выполняет проверку правильности конфигурации Modbus клиентов
        /// </summary>
        /// <param name="czgConfig">конфигурация</param>
        /// <param name="verificationResult">результаты проверки</param>
        public sealed override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // A configuration of any other ICzgConfig type makes this cast throw
            // InvalidCastException.
            var czgCfg = (CzgConfig2)czgConfig;

            // 1 условие - проверяем, есть ли в конфигурации клиент Modbus
            if (
                !czgCfg.EthernetProtocols.Any(
                    x => x.LzgProgramProtocol.IsModbusTcpClient) &&
                !czgCfg.SerialProtocols.Any(
                    x => x.LzgProgramProtocol.IsModbusRTUClient))
            {
                // Without any Modbus TCP or RTU client protocol the rule reports nothing, even when
                // Modbus clients are configured.
                return;
            }

            //Новый код. С версии контроллера 4.4
            if (
                czgCfg.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.4.0.0" && czgCfg.ModBusClients.Count > 0
                )
            {
                int dataType;
                // The as-cast leaves typeData null when this limit is not an enum with values, and
                // a null typeData later skips the per-item size checks.
                LzgLimitEnumWithValue typeData = czgCfg.LZGConfig.LimitsList["MobdusClient_Data_2"] as LzgLimitEnumWithValue;
                var indexType = new Regex(@"[\d]+");

                // dataSize maps an element type position to a bit width. Each enum value's name
                // gives the first run of digits in it, so a name containing 32 yields 32 and a
                // name with no digits yields 1. Positions follow the enum order, and
                // dataSize[x.ElementType] below relies on ElementType being such a position.
                List<int> dataSize = typeData != null ? typeData.Values.Select(x => int.TryParse(indexType.Match(x.Name).Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out dataType) ? dataType : 1).ToList() : null;
                // A server name is added once for an empty dataset list, once per empty dataset
                // and once per empty request, so one client can appear several times in the
                // warning.
                var nameClinets = new List<string>();
                foreach (CzgModbusClient client in czgCfg.ModBusClients)
                {
                    string nameClinet = client.ServerName;
                    if (!client.DataSetList.Any())
                    {
                        //Если ни одного набора данных нет - подсказывем
                        nameClinets.Add(client.ServerName);
                    }

                    foreach (ModbusClientDataSet clientDataset in client.DataSetList)
                    {
                        string nameDataSet = clientDataset.DataSetName;
                        if (!clientDataset.Requests.Any())
                        {
                            //Если ни одного запроса нет - подсказывем
                            nameClinets.Add(client.ServerName);
                        }

                        foreach (ModbusClientRequest request in clientDataset.Requests)
                        {
                            List<string> errorMessages;
                            // Each failed request validation produces one error whose text is the
                            // resource prefix followed by the request's messages, each on its own
                            // line.
                            if (!request.Validate(out errorMessages))
                                verificationResult.AddErrorMessage(string.Format(CultureInfo.InvariantCulture, Resources.CzgConfigModbusClientsVerificationRule_Verify_Error_in_the_Modbus_parameters__ + " " + errorMessages.Aggregate((msg, err) => msg + string.Format("\n{0}", err))));

                            if (!request.DataList.Any())
                            {
                                //Если ни одного запроса нет - подсказывем
                                nameClinets.Add(client.ServerName);
                            }
                            else
                            {
                                // The protocol check can only fail when typeData is null, because
                                // the rule already returned without a Modbus client protocol.
                                if (typeData == null || !czgCfg.EthernetProtocols.Any(x => x.LzgProgramProtocol.IsModbusTcpClient) && !czgCfg.SerialProtocols.Any(x => x.LzgProgramProtocol.IsModbusRTUClient)) { continue; }
                                // indexes collects parameter indexes as a comma-terminated list,
                                // and the last comma is cut off when the warning is built.
                                string indexes = "";
                                int id = request.ModbusFunction;
                                // An item is listed when its Param2, read as hex after dropping
                                // its first two characters, exceeds 2 to the power of the larger
                                // of 16 and its type's bit width. For a 32-bit type the bound is
                                // 2^32, so 0x1FFFFFFFF (8589934591) is flagged, while types of 16
                                // bits or less all share the bound 65536.
                                request.DataList.Where(x => !string.IsNullOrEmpty(x.DataSource.Param2)).Where(x => UInt64.Parse(x.DataSource.Param2.Remove(0, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture) > Math.Pow(2, Math.Max(16, dataSize[x.ElementType]))).Each(x =>
                                                                           {
                                        indexes += x.ParameterIndex + ",";
                                    });
                                if (!string.IsNullOrEmpty(indexes))
                                    verificationResult.AddWarningMessage(
                                        string.Format(CultureInfo.InvariantCulture, Resources.ModbusClientRequest_MaskaValidate, client.ServerName + " - " + nameDataSet + " - " + string.Format(Resources.ModBusClientFunction, id), indexes.Remove(indexes.Length - 1)));
                                // dlina is the number of 16-bit words that the element at the
                                // highest address adds to the span, and max is the largest allowed
                                // span. The default of 2000 stays for the bit read functions 1 and
                                // 2, where dlina stays 0.
                                int dlina = 0;
                                int max = 2000;
                                if (id.In((int)ModbusFunction.GET_MODBUS_READ_COIL_STATUS, (int)ModbusFunction.GET_MODBUS_READ_INPUT_STATUS, (int)ModbusFunction.GET_MODBUS_READ_REGISTERS, (int)ModbusFunction.GET_MODBUS_READ_INPUT_REGISTERS))
                                {
                                    // maxParam and minParam take the source addresses without
                                    // their two-character prefix, pick the last and first by
                                    // string order, and then parse them as hex, so the addresses
                                    // are ordered as strings.
                                    uint maxParam =
                                        UInt32.Parse(
                                            request.DataList.Select(x => x.DataSource.Param1.Remove(0, 2))
                                                .Where(x => !string.IsNullOrEmpty(x))
                                                .OrderByDescending(x => x)
                                                .First(),
                                            NumberStyles.HexNumber,
                                            CultureInfo.InvariantCulture);

                                    uint minParam =
                                        UInt32.Parse(
                                            request.DataList.Select(x => x.DataSource.Param1.Remove(0, 2))
                                                .Where(x => !string.IsNullOrEmpty(x))
                                                .OrderBy(x => x)
                                                .First(),
                                            NumberStyles.HexNumber,
                                            CultureInfo.InvariantCulture);

                                    // For register reads, the element type at the highest address
                                    // sets how many registers it occupies: a 32-bit type gives
                                    // ceil(32/16) = 2 and a 1-bit type gives 1. With that 2,
                                    // addresses 0x0000 to 0x007B give 123 - 0 + 2 = 125, which
                                    // passes, and moving the top address to 0x007C gives 126 and
                                    // an error.
                                    if (id.In((int)ModbusFunction.GET_MODBUS_READ_REGISTERS, (int)ModbusFunction.GET_MODBUS_READ_INPUT_REGISTERS))
                                    {
                                        // The element type comes from the element at the highest
                                        // address.
                                        dlina = (int)Math.Ceiling(dataSize[
                                                    (request.DataList.OrderByDescending(x => x.DataSource.Param1)
                                                        .Select(x => x.ElementType))
                                                        .First()] / 16d);
                                        max = 125; //максимальная граница размера запроса обмена контроллер-хост по протоколу Modbus для Fc3,4
                                    }
                                    // The subtraction runs in uint before widening to long. The
                                    // error names the client and dataset, the function code and
                                    // the limit.
                                    if (maxParam - minParam + (long)dlina > max)
                                        verificationResult.AddErrorMessage(
                                            string.Format(
                                                CultureInfo.InvariantCulture,
                                                Resources.ModbusClientRequest_Validate_0_Function,
                                                client.ServerName + " - " + nameDataSet, id, max));
                                }
                                else if (id.In((int)ModbusFunction.GET_MODBUS_FORCE_MULTIPLE_REGISTERS, (int)ModbusFunction.GET_MODBUS_FORCE_MULTIPLE_COILS))
                                {
                                    // For function 15 the top coil counts once, so addresses 0
                                    // through 1967 give 1967 + 1 = 1968 and pass, while 0 through
                                    // 1968 fail.
                                    if (id == (int)ModbusFunction.GET_MODBUS_FORCE_MULTIPLE_COILS)
                                    {
                                        max = 1968; //1968 - максимальное количество флагов для записи в Modbus RTU сервер
                                        dlina = 1;
                                    }
                                    else
                                    {
                                        max = 123; //максимальная граница размера запроса обмена контроллер-хост по протоколу Modbus для Fc16 и Fc19
                                        // This takes the element type at the highest receiver
                                        // address among the items that have one.
                                        dlina = (int)Math.Ceiling(dataSize[
                                                    ((request.DataList.Where(
                                                        x => !string.IsNullOrEmpty(x.DataReceiver.Param1))
                                                        .OrderByDescending(x => x.DataReceiver.Param1)).Select(x => x.ElementType)).First()] / 16d);
                                    }

                                    // Write functions measure the span over receiver addresses and
                                    // skip items without one, using the same prefix stripping and
                                    // string ordering as the read case.
                                    uint maxAdress =
                                        UInt32.Parse(
                                            request.DataList.Where(x => !string.IsNullOrEmpty(x.DataReceiver.Param1))
                                                .Select(x => x.DataReceiver.Param1.Remove(0, 2))
                                                .OrderByDescending(x => x)
                                                .First(),
                                            NumberStyles.HexNumber,
                                            CultureInfo.InvariantCulture);

                                    uint minAdress =
                                        UInt32.Parse(
                                            request.DataList.Where(x => !string.IsNullOrEmpty(x.DataReceiver.Param1))
                                                .Select(x => x.DataReceiver.Param1.Remove(0, 2))
                                                .OrderBy(x => x)
                                                .First(),
                                            NumberStyles.HexNumber,
                                            CultureInfo.InvariantCulture);

                                    // For function 16, a 16-bit type at the top adds 1, so a span
                                    // of 122 plus 1 reaches the 123 limit and still passes.
                                    if (maxAdress - minAdress + (long)dlina > max)
                                        verificationResult.AddErrorMessage(
                                            string.Format(
                                                CultureInfo.InvariantCulture,
                                                Resources.ModbusClientRequest_Validate_16_Function,
                                                client.ServerName + " - " + nameDataSet, id, max));
                                }
                            }
                        }
                    }

                }
                // A single warning lists all collected client names once every client has been
                // walked.
                if (nameClinets.Any())
                    verificationResult.AddWarningMessage(
                        string.Format(CultureInfo.InvariantCulture, Resources.CzgModbusClients_DataCanNotBeProcessed,
                            GetJoinString(nameClinets)));
            }
            //Старый код. До версии контроллера 4.4
            else
            {
                // This branch also runs for version 4.4 and later when there are no clients; the
                // list is then empty and no warning is added.
                List<string> nameClinets = NotDataAllModBusClients(czgCfg);
                if (nameClinets.Any())
                    verificationResult.AddWarningMessage(string.Format(CultureInfo.InvariantCulture, Resources.CzgModbusClients_DataCanNotBeProcessed, GetJoinString(nameClinets)));
            }
        }

        /// <summary>
        /// Determines whether [not data all mod bus clients] [the specified CZG CFG].
        /// </summary>
        /// <param name="czgCfg">The CZG CFG.</param>
        /// <returns>List -заголовки пустых клиентов.</returns>
        private static List<string> NotDataAllModBusClients(CzgConfig2 czgCfg)
        {
            // This is the same emptiness walk as the newer path, without request validation or
            // size checks. A name is added for a client with no datasets, for each dataset without
            // requests, and for each request without data items.
            var nameClinets = new List<string>();
            foreach (CzgModbusClient client in czgCfg.ModBusClients)
            {
                if (!client.DataSetList.Any())
                {
                    //Если ни одного набора данных нет - подсказывем
                    nameClinets.Add(client.ServerName);
                }

                foreach (ModbusClientDataSet clientDataset in client.DataSetList)
                {
                    if (!clientDataset.Requests.Any())
                    {
                        //Если ни одного запроса нет - подсказывем
                        nameClinets.Add(client.ServerName);
                    }

                    foreach (ModbusClientRequest request in clientDataset.Requests)
                        if (!request.DataList.Any())
                        {
                            //Если ни одного запроса нет - подсказывем
                            nameClinets.Add(client.ServerName);
                        }
                }
            }
            return nameClinets;
        }
    }
}
