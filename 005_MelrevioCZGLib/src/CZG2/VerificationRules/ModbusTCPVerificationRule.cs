/*
 * Validates the client-count parameter of Ethernet Modbus TCP protocols, but only for
 * configurations below version 5.0.0.1. The allowed range comes from the LZG limit when that limit
 * is an LzgLimitRange, and is 1..5 otherwise. Each protocol that fails adds its own error.
 */
using System.Linq;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class ModbusTCPVerificationRule : CzgConfigVerificationRule
    {
        public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var cfg = czgConfig as CzgConfig2;
            if (cfg?.EthernetProtocols == null || cfg.EthernetProtocols.Count(prt => prt.IsModbusTCP) == 0)
                return;


            if (czgConfig.CzgVersion < "5.0.0.1")
                cfg.EthernetProtocols.Where(prt => prt.IsModbusTCP).ToList().ForEach(prt =>
                {
                    var lzgValue = cfg.LZGConfig.LimitsList["EthernetProtocols_ModbusTCP_0"];

                    // The parameter is matched under either of two names. Protocols that carry
                    // neither are skipped.
                    var par = prt.AdditionalParameters.FirstOrDefault(par2 => par2.Name == "EthernetProtocols_ModbusTCP_0" || par2.Name == "Количество клиентов");
                    if (par == null)
                        return;

                    var parValue = 0;
                    // A null or non-integer value fails regardless of the range.
                    var flag = par.Value == null || !int.TryParse(par.Value.ToString(), out parValue);
                    // These defaults apply when the LZG limit is missing or is not a range. For
                    // example, a value of 7 with no range reports an error quoting 1 and 5.
                    double maxValue = 5;
                    double minValue = 1;

                    if (lzgValue != null)
                    {
                        var range = lzgValue as LzgLimitRange;
                        if (range != null)
                        {
                            maxValue = range.Max;
                            minValue = range.Min;
                        }
                    }

                    if (flag || parValue < minValue || parValue > maxValue)
                        verificationResult.AddErrorMessage(string.Format(Resources.ModbusTCPVerificationRule_Verify_NumberOfClientsForModbusTCPProtocol, minValue, maxValue)); //Значение параметра "Количество клиентов" для протоколов типа "Modbus TCP" должно лежать в допустимом диапазоне
                });
        }
    }
}
