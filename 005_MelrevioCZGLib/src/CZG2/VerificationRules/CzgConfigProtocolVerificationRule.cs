using System;
using System.Linq;
using Syrotec.AltFXtension;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Выполняет проверку параметров включенных протоколов
    /// </summary>
    class CzgConfigProtocolVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// Выполняет проверку правильности конфигурации протоколов
        /// </summary>
        /// <param name="czgConfig">конфигурация</param>
        /// <param name="verificationResult">результаты проверки</param>
        public sealed override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var czgCfg = (CzgConfig2)czgConfig;

            #region Проверка параметров PTP - протокола

            var ptpProtocol = czgCfg.EthernetProtocols.FirstOrDefault(p => p.IsPTP);
            if (ptpProtocol != null)
            {
                if (ptpProtocol.Enabled && (czgCfg.BlockList.CpuBlock == null || !czgCfg.BlockList.CpuBlock.LzgBlock.HirshmannExists) &&
                    czgCfg.CzgVersion < (CZGVersion)"5.0.0.1")
                    verificationResult.AddWarningMessage(Resources.CzgConfigProtocol_PTPProtocolCanNotBeTurned);

                var ptpProtocolParameters = ptpProtocol.AdditionalParameters.Where(x => x.Limit is LzgLimitRange);

                ptpProtocolParameters.Each(parameter =>
                {
                    var range = parameter.Limit as LzgLimitRange;
                    if (range == null)
                        return;
                    double res;
                    // The value is parsed from its text with the current culture. A value that
                    // does not parse, is below Min or is above Max gets a warning, so with Min 0
                    // and Max 10, both 12 and non-numeric text warn while 5 does not.
                    var firstCheck = double.TryParse(parameter.Value.ToString(), out res);
                    if (!(firstCheck && !(res < range.Min)) || res > range.Max)
                        verificationResult.AddWarningMessage(string.Format(Resources.CzgConfigProtocolVerificationRule_ParamerterRangeVerify, range.ParamName, ptpProtocol.Name, range.Min, range.Max, System.Globalization.CultureInfo.CurrentCulture));
                });
            }

            #endregion

            #region Проверка базового индекса в протоколе IEC 103

            int res_num;
            var protocol103 =
                czgCfg.SerialProtocols.FirstOrDefault(p => p.LzgProgramProtocol.IsIec103);
            // Parameter 9 must exist and be true before the indexes are checked, and its Value is
            // cast straight to bool.
            if (czgConfig.CzgVersion >= (CZGVersion)"4.5.0.7" && protocol103 != null)
                if (protocol103.AdditionalParameters.Count > 9 && ((bool)protocol103.AdditionalParameters[9].Value))
                {
                    // Each of parameters 5 to 8 that parses as int must have both its high byte
                    // and its low byte non-zero, so 0x0102 passes while 0x0100 and 0x00FF fail.
                    // Only one error is reported because the loop stops at the first failure, and
                    // values that do not parse are skipped.
                    for (var i = 5; i <= 8; i++)
                        if (int.TryParse(protocol103.AdditionalParameters[i].Value.ToString(), out res_num) && ((0xFF00 & res_num) == 0 || (0xFF & res_num) == 0))
                        {
                            verificationResult.AddErrorMessage(Resources.TerminalSettingsView2_InvalidBaseAddressProtocol103);
                            break;
                        }
                }

            #endregion

            if (czgConfig.CzgVersion >= (CZGVersion)"5.0.0.1")
            {
                // Проверка выбора интерфейсов для тех протоколов, настройка которых доступна при выборе интерфейсов в конфигураторах уровня привязки
                foreach (var ethernetProtocol in czgCfg.EthernetProtocols)
                {
                    var parametersForCheck =
                        from parameter in ethernetProtocol.AdditionalParameters
                        where parameter.Name.In(
                            "EthernetProtocols_PTP_17",
                            "EthernetProtocols_61850_SV_IN_0",
                            "EthernetProtocols_61850_9",
                            "EthernetProtocols_61850_10")
                        select parameter;

                    foreach (var parameter in parametersForCheck)
                    {
                        var interfaceEnumWithValue = parameter.Limit as LzgLimitEnumWithValue;
                        if (interfaceEnumWithValue == null)
                            continue;

                        // The parameter's value is matched to an enum entry by name, and the
                        // entry's own Value is the interface number. An unmatched or non-numeric
                        // entry skips the check.
                        var currentValue = interfaceEnumWithValue.Values.FirstOrDefault(
                            enumWithValue => enumWithValue.Name.Equals(parameter.Value));
                        int interfaceNumber;
                        if (int.TryParse(currentValue?.Value, out interfaceNumber))
                        {
                            // The number indexes the configuration's Ethernet interfaces, and a
                            // disabled interface gives an error naming the protocol, the parameter
                            // and the interface.
                            CZGInterface interface2CZG = czgCfg.InterfaceList.GetEthernetInterfaces()[interfaceNumber];
                            if (!interface2CZG.Enable)
                                verificationResult.AddErrorMessage(string.Format(Resources.CzgConfigProtocolVerificationRule_Verify_ProtocolInterfaceErrorMsg, ethernetProtocol.Name, interfaceEnumWithValue.ParamName, interface2CZG.Name));
                        }
                    }
                }
            }
        }

    }
}
