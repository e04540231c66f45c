/*
 * Checks the SNTP entry in a CzgConfig2 Ethernet protocol list and adds errors or a warning to the
 * verification result. Only the first protocol flagged IsSntp is checked. The rule returns early
 * when there is no such protocol or it has no additional parameters. Server addresses are checked
 * as dotted quads, and the server count is checked for one exact CZG version, with an automatic
 * resolver attached. When the protocol is enabled, parameter values are checked against their
 * limits, and enabled servers sharing an address and port draw a warning.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    // ReSharper disable once InconsistentNaming
    class SNTPProtocolVerificationRule : CzgConfigVerificationRule
    {
        public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var czgConfig2 = czgConfig as CzgConfig2;
            if (czgConfig2 == null || czgConfig2.EthernetProtocols == null || !czgConfig2.EthernetProtocols.Any(prt => prt.IsSntp))
                return;

            var czgEthernetProtocol = czgConfig2.EthernetProtocols.FirstOrDefault(prt => prt.IsSntp);

            if (czgEthernetProtocol == null || czgEthernetProtocol.AdditionalParameters == null || !czgEthernetProtocol.AdditionalParameters.Any())
                return;

            // адреса серверов
            var ipAdressList = czgEthernetProtocol.AdditionalParameters
                .Where(prt => (prt.Limit != null) && (prt.Limit.Name == "EthernetProtocols_SNTP_0"))
                .Select(prt => prt.Value.ToString()).ToList();

            // Addresses are the values of parameters whose limit is named
            // EthernetProtocols_SNTP_0. If no parameter carries that limit, the value of the first
            // parameter is checked as the only address.
            if (!ipAdressList.Any())
                ipAdressList.Add(czgEthernetProtocol.AdditionalParameters[0].Value.ToString());

            foreach (string ipAdressString in ipAdressList)
            {

                var ipParts = ipAdressString.Split('.').ToList();
                var isWrong = ipParts.Count != 4;

                foreach (string part in ipParts)
                {
                    int value;
                    if (!(Int32.TryParse(part, out value) && (value >= 0) && (value <= 255)))
                        isWrong = true;
                }
                if (isWrong)
                    verificationResult.AddErrorMessage(Properties.Resources.SNTPProtocolVerificationRule_IPAddresIsNotCorrect);
            }

            // количество серверов
            if (czgConfig2.Versions[CZGVersionType.CZG] == "4.5.0.7" &&
                czgEthernetProtocol.AdditionalParameters.Count > 1 &&
                czgEthernetProtocol.AdditionalParameters[1].Value.ToString() == "2")
                verificationResult.AddErrorMessage(Properties.Resources.SNTPProtocolVerificationRule_CountSeverIncorrectly,
                     GetRegistrationImosProblemResolver(), true);
            
            // параметры протокола

            if (czgEthernetProtocol.Enabled)
            {
                // One flag collects failures from all parameters, so at most one error is added
                // however many values are out of range.
                var isWrong = false;
                foreach (var parameter in czgEthernetProtocol.AdditionalParameters)
                {
                    // Parameters with no limit are skipped, as is the parameter whose limit is the
                    // EthernetProtocols_SNTP_6 entry. Only Range and IPAdress limits are checked
                    // below; other limit types pass.
                    if (parameter.Limit == null || parameter.Limit == czgConfig2.LZGConfig.LimitsList["EthernetProtocols_SNTP_6"])
                    {
                        continue;
                    }
                    
                    if (parameter.Limit.LimitType == LzgLimitType.Range)
                    {
                        // Dots and commas both become the current culture's decimal separator
                        // before parsing, so "1.5" and "1,5" both read as 1.5 in any culture. The
                        // value is wrong if it does not parse, exceeds Max or falls below Min.
                        double value;
                        // заменяем разделители значений (точка или запятая)
                        if (!(double.TryParse((parameter.Value.ToString()).Replace(".", ",").
                            Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), out value) && (value <= (parameter.Limit as LzgLimitRange).Max)) || 
                            (value < (parameter.Limit as LzgLimitRange).Min))
                            isWrong = true;
                    }
                    else if (parameter.Limit.LimitType == LzgLimitType.IPAdress)
                    {
                        IPAddress ipAddress;
                        // IPAddress.TryParse is used here rather than the four-part split above,
                        // so any form it accepts passes this check.
                        if (!IPAddress.TryParse(parameter.Value.ToString(), out ipAddress))
                            isWrong = true;
                    }
                }
                if(isWrong)
                    verificationResult.AddErrorMessage(Properties.Resources.SNTPProtocolVerificationRule_ValueParameterInvalid);
            }
            // повторяющиеся сервера

            var unicService = czgConfig2.LZGConfig.LimitsList["EthernetProtocols_SNTP_4"];
            // The duplicate-server check runs only when the protocol is enabled and the
            // EthernetProtocols_SNTP_4 limit exists with a default value of "1".
            if (unicService != null && unicService.DefaultValue == "1" && czgEthernetProtocol.Enabled)
            {
                List<string> listAdressPortString = new List<string>();
                var serverEnabled = false;
                foreach (CzgEthernetProtocolAdditionalParameter parameter in czgEthernetProtocol.AdditionalParameters)
                {
                    if (parameter.Limit != null)
                    {
                        if(parameter.Limit == czgConfig2.LZGConfig.LimitsList["EthernetProtocols_SNTP_4"])
                        {
                            // The flag value is cast straight to bool, so a parameter with this
                            // limit must hold a boxed bool.
                            serverEnabled = (bool)parameter.Value;
                            if (serverEnabled)
                                listAdressPortString.Add(String.Empty);   
                        }
                    
                        // An address or port seen before any true flag would index -1 and throw;
                        // one seen after a false flag is skipped because serverEnabled is false.
                        if(parameter.Limit == czgConfig2.LZGConfig.LimitsList["EthernetProtocols_SNTP_0"] && serverEnabled)
                            listAdressPortString[listAdressPortString.Count - 1] = parameter.Value.ToString();
                        if(parameter.Limit == czgConfig2.LZGConfig.LimitsList["EthernetProtocols_SNTP_1"] && serverEnabled)
                            listAdressPortString[listAdressPortString.Count - 1] += ':' + parameter.Value.ToString();
                    }
                }

                if (listAdressPortString.GroupBy(x => x).Where(group => group.Count() > 1).Any())
                    verificationResult.AddWarningMessage(Properties.Resources.SNTPProtocolVerificationRule_IPaddressAndServerPortUnique);
            }
        }

        private static CzgConfigVerificationErrorResolver GetRegistrationImosProblemResolver()
        {
            var act = new Action<CzgConfig2>(
                       conf =>
                       {
                           var ethernetProtocol = conf.EthernetProtocols.FirstOrDefault(p => p.IsSntp);

                           // The fix sets the second additional parameter of the first SNTP
                           // protocol to 4. It does nothing when that protocol or parameter is
                           // absent.
                           if (ethernetProtocol != null && 
                               ethernetProtocol.AdditionalParameters != null &&
                               ethernetProtocol.AdditionalParameters.Count > 1)

                               ethernetProtocol.AdditionalParameters[1].Value = 4; // 4 сервера

                       });

            return new DelegateCzgConfigVerificationErrorResolver(act, Properties.Resources.SNTPProtocolVerificationRule_FixIt);
        }
    }
}
