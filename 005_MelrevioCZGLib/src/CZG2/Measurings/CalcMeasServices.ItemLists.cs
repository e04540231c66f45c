/*
 * Builds lists of item labels from a configuration and maps a chosen label back to 1-based index
 * strings. The label lists cover GOOSE input entries, switch phases and Modbus clients. Each
 * ITEMVALUES method formats candidate labels with InsertTemplate, compares them with `value` and
 * yields the indexes of the first match, container first and element second. On no match it yields
 * nothing. All methods are lazy iterators, so the configuration is read only when the result is
 * enumerated, and they share no state besides InsertTemplate.
 */
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Protects;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    /// <summary>
    /// Сервисные утилиты и функции для расчётных измерений
    /// </summary>
    public static partial class CalcMeasServices
    {        
        /// <summary>
        /// Обозначения входных сигналов по ГООСЕ
        /// </summary>
        public static IEnumerable<string> GOOSE_IN_ITEMNAMES(CzgConfig2 config)
        {
            //             -Формат:
            //               GOOSE_IN_[номерПакета] : [номерСигналаВПакете] [произвольноеИмя]
            if (config?.Iec61850Settings?.InGooseSettings?.PacketSettings is null) yield break;
            // Packets and their entries are numbered from 1 in the label. For example, the second
            // entry of the first packet gives "GOOSE_IN_1 : 2 " followed by that entry's
            // PacketName.
            for (int i = 0; i < config.Iec61850Settings.InGooseSettings.PacketSettings.Count; i++)
            {
                InGoosePacketSettings ipck = config.Iec61850Settings.InGooseSettings.PacketSettings[i];
                for (int j = 0; j < ipck.DataEntries.Count; j++)
                {
                    InGoosePacketDataEntry ind = ipck.DataEntries[j];
                    yield return "GOOSE_IN_" + (i + 1) + " : " + (j + 1) + " " + ind.PacketName;
                }
            }
        }

        /// <summary>
        /// Индексы входных сигналов по ГООСЕ
        /// </summary>
        public static IEnumerable<string> GOOSE_IN_ITEMVALUES(CzgConfig2 config, string value)
        {
            // см GOOSE_IN_ITEMNAMES
            if (config?.Iec61850Settings?.InGooseSettings?.PacketSettings is null) yield break;
            for (int i = 0; i < config.Iec61850Settings.InGooseSettings.PacketSettings.Count; i++)
            {
                InGoosePacketSettings ipck = config.Iec61850Settings.InGooseSettings.PacketSettings[i];
                for (int j = 0; j < ipck.DataEntries.Count; j++)
                {
                    // The label is built without the entry name because `value` may match either
                    // the short form or the form with the name appended; both are checked below.
                    var str = "GOOSE_IN_" + (i + 1) + " : " + (j + 1);
                    if (value == string.Format(InsertTemplate, str) ||
                        value == string.Format(InsertTemplate, str + " " + ipck.DataEntries[j].PacketName))
                    {
                        // The packet number is yielded, then the entry number, and the search
                        // stops at the first match. For the label "GOOSE_IN_1 : 2" this yields "1"
                        // and then "2".
                        yield return (i + 1).ToString(CultureInfo.InvariantCulture);
                        yield return (j + 1).ToString(CultureInfo.InvariantCulture);
                        yield break;
                    }
                }
            }
        }

        /// <summary>
        /// Индексы цепей трёхфазной линейной группы
        /// </summary>
        public static IEnumerable<string> CHAIN_GROUP_ITEMVALUES(CzgConfig2 config, string value)
        {
            // Only linear groups of exactly three chains qualify. The group's current name and
            // Name_Param.OldValue are both tried, so a value formatted with the previous group
            // name still resolves.
            CzgChain2? chain = config.ChainList.FirstOrDefault(ch => ch.ChainGroup.Chains.Count == 3 && ch.ChainGroup.ChainMode == CzgChainMode.Linear &&
                                                                     (string.Format(CultureInfo.InvariantCulture, InsertTemplate, ch.ChainGroup.Name) == value ||
                                                                      string.Format(CultureInfo.InvariantCulture, InsertTemplate, ch.ChainGroup.Name_Param.OldValue) == value));
            if (chain is null) yield break;
            foreach (CzgChain2 groupChain in chain.ChainGroup.Chains)
            {
                // Each chain's Index plus one is yielded in the order of the group's Chains list,
                // which holds three entries here.
                yield return (groupChain.Index + 1).ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Индексы расчётных величин защит
        /// </summary>
        public static IEnumerable<string> PROTECT_CALCMEAS_ITEMVALUES(CzgConfig2 config, string value)
        {
            // Labels take the form "protectName:measurandName". This search only picks the protect
            // that owns a matching measurand; the measurand itself is located next with the same
            // comparison.
            CzgProtect2? prt = config.ProtectList.FirstOrDefault(x => x.CalculatedMeasurands.Any(cm => string.Format(InsertTemplate, x.Name + ":" + cm.Name) == value));
            if (prt is null) yield break;
            CzgProtectCalculatedMeasurand? measurand = prt.CalculatedMeasurands.FirstOrDefault(cm => string.Format(InsertTemplate, prt.Name + ":" + cm.Name) == value);
            if (measurand is null) yield break;
            // The protect number is yielded first, then the measurand number, both 1-based. For
            // example, Index 0 and Index 2 give "1" and "3".
            yield return (prt.Index + 1).ToString();
            yield return (measurand.Index + 1).ToString();
        }

        /// <summary>
        /// Индексы уставок защит
        /// </summary>
        public static IEnumerable<string> PROTECT_SETTING_ITEMVALUES(CzgConfig2 config, string value)
        {
            // Unlike the measurand lookup, the protect number is yielded before the setting is
            // searched. The second search repeats the predicate that matched here, so it finds the
            // first matching setting of the same protect.
            CzgProtect2? prt = config.ProtectList.FirstOrDefault(x => x.Settings.Any(cm => string.Format(InsertTemplate, x.Name + ":" + cm.Name) == value));
            if (prt is null) yield break;
            yield return (prt.Index + 1).ToString();
            CzgProtectSetting2? setting = prt.Settings.FirstOrDefault(cm => string.Format(InsertTemplate, prt.Name + ":" + cm.Name) == value);
            if (setting is null) yield break;
            yield return (setting.Index + 1).ToString();
        }

        /// <summary>
        /// Индекс расчётного измерения
        /// </summary>
        public static IEnumerable<string> CALCMEAS_ITEMVALUES(CzgConfig2 config, string value)
        {
            // The whole label is the setting name, and the result is a single 1-based index.
            CalculatedMeasuringSetting? setting = config.CalculatedMeasuringSettingList.FirstOrDefault(x => string.Format(InsertTemplate, x.Name) == value);
            if (setting is null) yield break;
            yield return (setting.Index + 1).ToString();
        }

        /// <summary>
        /// Обозначения входных сигналов "Реле отключено" (0) или "Выключатель выключен" (0) для фаз A, B, C и N.
        /// </summary>
        public static IEnumerable<string> MODBUS_ODS_ITEMNAMES(CzgConfig2 config)
        {
            // Switches are visited in list order and each of their phases gives one label,
            // "switchName phaseName".
            foreach (CZGSwitch? _switch in config.SwitchList)
            {
                foreach (CZGSwitchPhase phase in _switch.Phases)
                {
                    yield return _switch.Name + " " + phase.Name;
                }
            }
        }

        /// <summary>
        /// Обозначения входных сигналов Modbus
        /// </summary>
        public static IEnumerable<string> MODBUS_IN_ITEMNAMES(CzgConfig2 config)
        {
            if (config?.ModBusClients is null) yield break;
            foreach (CzgModbusClient? client in config.ModBusClients)
            {
                // A client is listed only if at least one of its distinct data elements is a read
                // that is either Boolean or a Word with a uint16, uint8, int16 or int8 element.
                // Distinct drops request and data objects that repeat across data sets before the
                // check.
                if (client.DataSetList.SelectMany(r => r.Requests).Distinct().SelectMany(r => r.DataList).Distinct().Any(r => r.Direction == ModbusClientDataDirection.Read && (r.Type == ModbusClientDataTypeEnum.Word && r.ElementType == ModbusClientDataElementType.uint16 ||
                                                                   r.Type == ModbusClientDataTypeEnum.Word && r.ElementType == ModbusClientDataElementType.uint8 ||
                                                                   r.Type == ModbusClientDataTypeEnum.Word && r.ElementType == ModbusClientDataElementType.int16 ||
                                                                   r.Type == ModbusClientDataTypeEnum.Word && r.ElementType == ModbusClientDataElementType.int8 ||
                                                                   r.Type == ModbusClientDataTypeEnum.Boolean)) is false)
                {
                    continue;
                }
                // The server name is the label, and several clients with equal names produce
                // repeated labels.
                yield return client.ServerName;
            }
        }

        /// <summary>
        /// Обозначения входных сигналов Modbus
        /// </summary>
        public static IEnumerable<string> MODBUS_OUT_ITEMNAMES(CzgConfig2 config)
        {
            if (config?.ModBusClients is null) yield break;
            foreach (CzgModbusClient modbusClient in config.ModBusClients)
            {
                // A client having any non-numeric data element name is skipped; later clients are
                // still listed.
                if (modbusClient.DataSetList.SelectMany(r => r.Requests).Distinct().SelectMany(r => r.DataList).Distinct().Any(r => uint.TryParse(r.DataElementName, out uint res) is false) is true)
                {
                    continue;
                }
                // A client with no data elements at all passes the check above, because Any over
                // an empty sequence is false.
                yield return modbusClient.ServerName;
            }
        }


        /// <summary>
        /// Finds the first client that has a data element whose "serverName:dataElementName" label,
        /// formatted with InsertTemplate, equals `value`.
        /// </summary>
        public static IEnumerable<string> MODBUS_IN_ITEMVALUES(CzgConfig2 config, string value)
        {
            CzgModbusClient? client = config.ModBusClients.FirstOrDefault(x =>
            {
                List<ModbusClientRequest> requests = x.DataSetList.SelectMany(r => r.Requests).Distinct().ToList();
                List<string> names = requests.SelectMany(r => r.DataList).Distinct().Select(r => string.Format(InsertTemplate, x.ServerName + ":" + r.DataElementName)).ToList();
                return names.Contains(value);
            });
            if (client is null)
            {
                //"Нет Modbus клиентов"
                yield break;
            }
            // The client number is 1-based; if the element search below fails, only this value is
            // produced.
            yield return (client.Index + 1).ToString();
            var data = client.DataSetList.SelectMany(r => r.Requests).Distinct().SelectMany(r => r.DataList).Distinct().FirstOrDefault(r => string.Format(InsertTemplate, client.ServerName + ":" + r.DataElementName) == value);
            if (data is null)
            {
                yield break;
            }
            int parameterIndex = data.ParameterIndex;
            // ParameterIndex is yielded unchanged, without the +1 applied to every other index in
            // these methods.
            yield return parameterIndex.ToString();
        }

        public static IEnumerable<string> MODBUS_OUT_ITEMVALUES(CzgConfig2 config, string value)
        {
            if (config?.ModBusClients is null)
            {
                //Нет Modbus клиентов
                yield break;
            }

            // A client matches only if its ServerName parses as an unsigned integer and no data
            // element name parses as an int. It must also have a label built from the first
            // element of the first request of the first data set that equals `value`. Only the
            // client number is yielded.
            CzgModbusClient? client = config.ModBusClients.FirstOrDefault(x => uint.TryParse(x.ServerName, out uint res) &&
                                                                                x.DataSetList.SelectMany(r => r.Requests).Distinct().All(r => r.DataList.Distinct().All(r => int.TryParse(r.DataElementName, out int res) is false)) &&
                                                                                string.Format(InsertTemplate,
                                                                                x.ServerName + ":" + x.DataSetList.FirstOrDefault().Requests.FirstOrDefault().DataList.FirstOrDefault().DataElementName) == value);
            if (client is null)
            {
                yield break;
            }
            yield return (client.Index + 1).ToString();
        }
    }
}
