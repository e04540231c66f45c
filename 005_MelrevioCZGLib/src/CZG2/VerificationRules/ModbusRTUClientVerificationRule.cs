/*
 * For each serial protocol that has a parameter named "SerialProtocols_ModbusRTUclient_0", checks
 * that the mask in the parameter's value selects only existing Modbus clients. The value is turned
 * into a mask through the parameter's limit, cast to LzgLimitFlagsSet. It is then compared with a
 * mask that has one bit for each entry in ModBusClients. A failure is a warning when the rule was
 * built with isARM true and an error otherwise.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class ModbusRTUClientVerificationRule: CzgConfigVerificationRule
    {
        /// <summary>
        /// Chooses between a warning and an error; set once by the constructor.
        /// </summary>
        bool _isARM = false;

        public ModbusRTUClientVerificationRule(bool isARM)
        {
            _isARM = isARM;
        }


        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            CzgConfig2 cfg = czgConfig as CzgConfig2;
            // Returns with no messages for a non-CzgConfig2 configuration, null SerialProtocols,
            // or when no protocol has the parameter.
            if (!(cfg != null && cfg.SerialProtocols != null) || cfg.SerialProtocols.Count(prt => prt.AdditionalParameters.Any(par => par.Name == "SerialProtocols_ModbusRTUclient_0")) == 0)
                return;

            var prtList = cfg.SerialProtocols.Where(prt => prt.AdditionalParameters.Any(par => par.Name == "SerialProtocols_ModbusRTUclient_0")).ToList();
            prtList.ForEach(prt =>
            {
                var par = prt.AdditionalParameters.FirstOrDefault(p => p.Name == "SerialProtocols_ModbusRTUclient_0");
                int clientsCount = cfg.ModBusClients.Count();
                // maxMask is built as 2^clientsCount − 1: with 3 clients it is 1+2+4 = 7, so a
                // mask of 8, which selects a fourth client, fails.
                ulong maxMask = 0;
                ulong bit = 1;
                for (int i = 0; i < clientsCount; i++)
                {
                    maxMask += bit;
                    bit *= 2;
                }
                if (par != null)
                {
                    ulong mask = ((LzgLimitFlagsSet)par.Limit).GetMaskByStringValue(par.Value.ToString());
                    // With no clients, every mask is reported, even 0.
                    if (mask > maxMask || clientsCount == 0)
                    {
                        if (_isARM)
                            verificationResult.AddWarningMessage(Resources.ModbusRTUClientIncorrectMask);
                        else
                            verificationResult.AddErrorMessage(Resources.ModbusRTUClientIncorrectMask);
                    }
                }
            });
        }
    }
}
