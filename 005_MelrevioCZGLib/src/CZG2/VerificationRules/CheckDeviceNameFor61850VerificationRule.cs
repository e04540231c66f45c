/*
 * Reports an error when the first IEC 61850 Ethernet protocol has at least six additional
 * parameters and the one at index 5 is empty or whitespace. The error carries a resolver that
 * fills in that value. The resolver repeats the same test on the config it receives before it
 * writes, so it changes nothing on a config that is already filled.
 */
using System.Linq;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class CheckDeviceNameFor61850VerificationRule : CzgConfigVerificationRule
    {
        public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            CzgConfig2 config = (CzgConfig2)czgConfig;

            var iec61850Ethernet = config.EthernetProtocols.FirstOrDefault(p => p.IsIec61850);
            // Count > 5 guards the access at index 5; protocols with fewer parameters pass without
            // error.
            if (iec61850Ethernet != null && 
                iec61850Ethernet.AdditionalParameters.Count > 5 &&
                string.IsNullOrEmpty(iec61850Ethernet.AdditionalParameters[5].Value.ToString().Trim()))
            {
                verificationResult.AddErrorMessage(Resources.EmptyDeviceNameFor61850, GetProblemResolver());
            }
        }

        /// <summary>
        /// The replacement is the default value of the LZG limit EthernetProtocols_61850_5 when
        /// that limit exists, otherwise "IED_001". ApplyingNameFor61850Device describes the action.
        /// </summary>
        private static CzgConfigVerificationErrorResolver GetProblemResolver()
        {
            return new DelegateCzgConfigVerificationErrorResolver(czg =>
                                                                      {
                                                                          var iec61850Ethernet = czg.EthernetProtocols.FirstOrDefault(p => p.IsIec61850);
                                                                          // Trim never returns null, so comparing with
                                                                          // string.Empty matches the IsNullOrEmpty test used
                                                                          // in Verify.
                                                                          if (iec61850Ethernet != null &&
                                                                              iec61850Ethernet.AdditionalParameters.Count > 5 &&
                                                                              iec61850Ethernet.AdditionalParameters[5].Value.ToString().Trim() == string.Empty)
                                                                          {
                                                                              iec61850Ethernet.AdditionalParameters[5].Value =
                                                                                  czg.LZGConfig.LimitsList["EthernetProtocols_61850_5"] != null
                                                                                      ? czg.LZGConfig.LimitsList["EthernetProtocols_61850_5"].DefaultValue.ToString()
                                                                                      : "IED_001";
                                                                          }
                                                                      },
                                                                      Resources.ApplyingNameFor61850Device);
        }
    }
}
