/*
 * Checks the Modbus client bindings of a CzgConfig2 and writes the problems it finds into the
 * verification result. Verify first validates the server index of each Ethernet Modbus TCP client.
 * It then looks for serial Modbus RTU clients that have no server chosen. Last, it gathers the
 * names of servers that more than one client points at: TCP clients sharing a number, RTU clients
 * whose flag masks overlap, and a TCP number that also appears in an RTU mask. getServerName turns
 * each number into a server name. The _isARM flag given at construction decides whether the first
 * two findings are errors or warnings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class ModbusTCPClientVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// Swaps severity: a bad TCP index becomes a warning and a blank RTU server becomes an
        /// error when true, and the reverse when false.
        /// </summary>
        private bool _isARM = false;

        public ModbusTCPClientVerificationRule(bool isARM)
        {
            _isARM = isARM;
        }

        public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var cfg = czgConfig as CzgConfig2;
            // Without at least one Ethernet Modbus TCP client, none of the checks below run, the
            // serial RTU checks included.
            if (cfg?.EthernetProtocols == null || cfg.EthernetProtocols.Count(prt => prt.IsModbusTCPClient) == 0)
                return;
            // True if any TCP client's index is bad: the parameter is missing or not an integer,
            // lies outside 1..64 when it has no limit, lies outside Min..Max of an LzgLimitRange,
            // or exceeds the number of ModBusClients. For example, "3" with only two ModBusClients
            // fails.
            var measureRequestRule = cfg.EthernetProtocols.Where(prt => prt.IsModbusTCPClient).ToList().Any(prt =>
            {
                var additionalParameter = prt.AdditionalParameters
                    .Where(par => par.Name == "EthernetProtocols_ModbusTCPclient_0")
                    .FirstOrDefault();

                var index = 0;
                var flag = false;

                if (additionalParameter == null)
                    flag = true;
                if (!flag && !int.TryParse((additionalParameter.Value).ToString(), out index))
                    flag = true;
                if (!flag && additionalParameter.Limit == null)
                    flag |= index < 1 || index > 64;

                // When the limit is not a range, lzgLimitRange is null and the lifted comparisons
                // are false, so only the ModBusClients count check applies.
                var lzgLimitRange = additionalParameter?.Limit as LzgLimitRange;
                return flag || index < lzgLimitRange?.Min || index > lzgLimitRange?.Max || index > cfg.ModBusClients.Count;
            });

            if (measureRequestRule)
            {
                if (_isARM)
                    verificationResult.AddWarningMessage(Resources.ModbusTCPClientIncorrectIndex);
                else
                    verificationResult.AddErrorMessage(Resources.ModbusTCPClientIncorrectIndex);
            }

            // Despite the variable name, this selects RTU clients whose server parameter is absent
            // or blank.
            var modbusRTUClientIsNotNull = cfg.SerialProtocols.Where(prt =>
            {
                if (!prt.LzgProgramProtocol.IsModbusRTUClient)
                    return false;
                var serialProtocolAdditionalParameter = prt.AdditionalParameters
                    .Where(par => par.Name == "SerialProtocols_ModbusRTUclient_0")
                    .FirstOrDefault();
                return serialProtocolAdditionalParameter == null || string.IsNullOrWhiteSpace(serialProtocolAdditionalParameter.Value.ToString());
            });
            if (modbusRTUClientIsNotNull.Any())
            {
                var errorMessage = Resources.ModbusRTUClientNotNullSever;
                if (_isARM)
                    verificationResult.AddErrorMessage(errorMessage);
                else
                    verificationResult.AddWarningMessage(errorMessage);
            }

            // Only clients with at least one parameter are kept, because the loops below read
            // AdditionalParameters[0] as the server reference.
            var ethernetProtocols = cfg.EthernetProtocols
                .Where(protocol =>
                    protocol.LzgProgramProtocol.IsModbusTcpClient && protocol.AdditionalParameters.Any()).ToList();
            var serialProtocols =
                cfg.SerialProtocols.Where(protocol =>
                    protocol.LzgProgramProtocol.IsModbusRTUClient && protocol.AdditionalParameters.Any()).ToList();
            var errorList = new List<string>();

            // Compares each pair of TCP clients, skipping empty values and "0". Three clients on
            // server 2 form three pairs, so that name is added three times.
            for (var i = 0; i < ethernetProtocols.Count; i++)
            {
                var firstParam = ethernetProtocols[i].AdditionalParameters[0].Value.ToString();
                for (var j = i + 1; j < ethernetProtocols.Count; j++)
                {
                    if (!string.IsNullOrEmpty(firstParam) && firstParam == ethernetProtocols[j].AdditionalParameters[0].Value.ToString() && firstParam != 0.ToString())
                        errorList.Add(getServerName(Convert.ToInt32(firstParam), cfg));
                }
            }

            // Only RTU clients whose first parameter is limited by an LzgLimitFlagsSet contribute
            // a bit mask of selected servers.
            var maskList = new List<int>();
            cfg.SerialProtocols.Where(p => p.LzgProgramProtocol.IsModbusRTUClient).ToList().ForEach(p =>
            {
                if (!(p.AdditionalParameters[0].Limit is LzgLimitFlagsSet lzg))
                    return;
                maskList.Add((int)lzg.GetMaskByStringValue(p.AdditionalParameters[0].Value.ToString()));
            });

            for (var i = 0; i < maskList.Count; i++)
            {
                for (var j = i + 1; j < maskList.Count; j++)
                    if ((maskList[i] & maskList[j]) != 0)
                    {
                        // Each bit shared by two masks marks a server. Masks 0b0110 and 0b0100
                        // overlap in bit 2, which adds the server with id 3.
                        var bitArray = new System.Collections.BitArray(new int[] { maskList[i] & maskList[j] });
                        for (var k = 0; k < bitArray.Count; k++)
                            if (bitArray[k])
                                errorList.Add(getServerName(k + 1, cfg));
                    }
            }

            foreach (var ethernet in ethernetProtocols)
            {
                // A non-integer first parameter ends the whole Verify call here, so the combined
                // warning below is not emitted.
                if (!int.TryParse(ethernet.AdditionalParameters[0].Value.ToString(), out var id))
                    return;
                foreach (var serial in serialProtocols)
                {
                    if (!(serial.AdditionalParameters[0].Limit is LzgLimitFlagsSet limitFlagsSet))
                        continue;
                    var flags = limitFlagsSet.GetMaskByStringValue(serial.AdditionalParameters[0].Value.ToString());
                    for (var j = 0; j < limitFlagsSet.Values.Count; j++)
                    {
                        // Flag value j stands for server j+1. A TCP id of j+1 whose flag is set in
                        // an RTU mask means both clients use that server.
                        if ((limitFlagsSet.Values[j].AddingMask & flags) != 0 && id == j + 1)
                            errorList.Add(getServerName(id, cfg));
                    }
                }
            }

            if (errorList.Any())
                verificationResult.AddWarningMessage(string.Format(Resources.SeveralModbusClientsAreBoundServer, GetJoinString(errorList)));

        }

        /// <summary>
        /// Maps a 1-based server id to the ModBusClient whose zero-based Index is id-1, so id 3
        /// finds Index 2. Returns an empty string when there is no match.
        /// </summary>
        private static string getServerName(int id, CzgConfig2 cfg)
        {
            var modbusClient = cfg.ModBusClients.FirstOrDefault(client => client.Index == id - 1);
            return modbusClient != null ? modbusClient.ServerName : string.Empty;
        }
    }
}
