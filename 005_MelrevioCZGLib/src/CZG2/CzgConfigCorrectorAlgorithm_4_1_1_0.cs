using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigCorrectorAlgorithm_4_1_1_0 : CzgConfigCorrectorAlgorithm_4_1_0_0
    {
        protected override void Correct(CzgConfig2 czgConfig)
        {
            if (czgConfig == null) throw new ArgumentNullException(nameof(czgConfig));

            base.Correct(czgConfig);

            SetIndicationMatrixValuesForC16(czgConfig);
            CorrectImosFSAddresses(czgConfig);
            CorrectProtectsAnalogInputsBindings(czgConfig);
        }

        /// <summary>
        /// В С16 в матрице при активации C16 МДО должна выдаваться по любой защите
        /// </summary>
        /// <param name="czgConfig"></param>
        public virtual void SetIndicationMatrixValuesForC16(CzgConfig2 czgConfig)
        {
            if (czgConfig == null) throw new ArgumentNullException(nameof(czgConfig));

            // Only the first indication block is used. The explicit cast throws
            // InvalidCastException if that block is not a CzgIndicationBlock.
            CzgIndicationBlock indicationBlock = (CzgIndicationBlock) czgConfig.BlockList.GetBlocksOfType(LzgBlockType2.Module_Indication).FirstOrDefault();
            if (indicationBlock == null) return;

            CzgMatrix2 matrix = czgConfig.Matrix;
            // Index 15 is the sixteenth imos because the list is zero-based. With 12 imoses, for
            // example, imos is null and nothing is changed.
            CzgImos2 imos = matrix.ImosList.Count >= 16 ? czgConfig.Matrix.ImosList[15] : null;
            if (imos == null) return;

            foreach (CzgIndicationBlockCircuit indicationBlockCircuit in indicationBlock.Circuits)
            {
                // This sets the cell for every circuit to true, overwriting whatever was there.
                // Cells in other imos rows are not touched.
                matrix.SetMatrixValue(imos, indicationBlockCircuit, true);
            }
        }

        /// <summary>
        /// Корректировать ФС адреса на языке
        /// </summary>
        /// <param name="lang">язык ФС адреса</param>
        /// <param name="imos">Имос, который корректируем</param>
        /// <param name="imosAddress">значение ФС адреса</param>
        /// <param name="correctAddress">правильное значение ФС адреса</param>
        public void CorrectImosFsAddressesLang(CzgLangsMask lang, CzgImos2 imos, string imosAddress, string correctAddress)
        {
            // The comparison is ordinal, so a difference only in letter case still counts as a
            // change. Equal strings cause no log entry and no write.
            if (string.CompareOrdinal(imosAddress, correctAddress) != 0)
            {
                // The log shows imos.Index + 1, so the first imos appears as number 1.
                LogInfo(string.Format(CultureInfo.CurrentCulture, Resources.CzgConfigCorrectorAlgorithm_CorrectImosFSAddresses, imos.Index + 1, imosAddress, correctAddress));
                // Only Ru, En and Es are written. Any other mask value is still logged but leaves
                // the parameter unchanged.
                switch (lang)
                {
                    case CzgLangsMask.Ru: { imos.FSAddress_Param.Ru = correctAddress; break; }
                    case CzgLangsMask.En: { imos.FSAddress_Param.En = correctAddress; break; }
                    case CzgLangsMask.Es: { imos.FSAddress_Param.Es = correctAddress; break; }
                }
            }
        }

        /// <summary>
        /// В матрице в imos сигналов прогдлять ФС адрес у дискретного сигнала
        /// </summary>
        /// <param name="czgConfig">конфигурация терминала</param>
        private void CorrectImosFSAddresses(CzgConfig2 czgConfig)
        {
            foreach (CzgImos2 imos in czgConfig.Matrix.ImosList)
            {
                CzgDiscreteSignal discreteSignal = imos.DiscreteSignal;
                // An imos with no discrete signal keeps its FS addresses as they are.
                if (discreteSignal == null) continue;

                // The texts start as the current values. A signal type with no case here, or a
                // case that breaks on the version check, therefore produces no change in the calls
                // below.
                string rusText = imos.FSAddress_Param.Ru;
                string enText = imos.FSAddress_Param.En;
                string esText = imos.FSAddress_Param.Es;
                switch (discreteSignal.SignalType)
                {
                    case CzgDiscreteSignalType.ServiceSignal:
                    {
                        LzgServiceSignal lzgServiceSignal = ((CzgServiceSignalDiscreteSignal)discreteSignal).ServiceSignal;

                        if (czgConfig.CzgVersion >= "4.5.0.8") break;

                        rusText = "С" + (lzgServiceSignal.Index + 1);
                        enText = "S" + (lzgServiceSignal.Index + 1);
                        esText = enText;
                        break;
                    }
                    case CzgDiscreteSignalType.InstrumentMovementOutput:
                    {
						int lzgInstrumenMovementIndex = ((CzgInstrumentMovementOutputDiscreteSignal)discreteSignal).InstrumentMovementOutputIndex;

                        // The version cutoff is the same as for service signals. Below it, output
                        // index 0 gives "Б1" and "B1".
                        if (czgConfig.CzgVersion >= "4.5.0.8") break;

                        rusText = "Б" + (lzgInstrumenMovementIndex + 1);
                        enText = "B" + (lzgInstrumenMovementIndex + 1);
                        esText = enText;
                        break;
                    }
                    case CzgDiscreteSignalType.ProtectOnOff:
                    {
                        CzgProtectDiscreteSignal protectDiscreteSignal = (CzgProtectDiscreteSignal)discreteSignal;

                        if (czgConfig.CzgVersion >= "4.5.0.8") break;

                        rusText = protectDiscreteSignal.Protect.FSLabelRu;
                        enText = protectDiscreteSignal.Protect.FSLabelEn;
                        esText = protectDiscreteSignal.Protect.FSLabelEs;
                        break;
                    }
                    // This case has no version check, so protect output addresses are taken from
                    // the protect output in every version.
                    case CzgDiscreteSignalType.ProtectOutput:
                    {
                        CzgProtectOutputDiscreteSignal protectOutputDiscreteSignal = (CzgProtectOutputDiscreteSignal)discreteSignal;
                        rusText = protectOutputDiscreteSignal.ProtectOutput.FSAddressRu;
                        enText = protectOutputDiscreteSignal.ProtectOutput.FSAddressEn;
                        esText = protectOutputDiscreteSignal.ProtectOutput.FSAddressEs;
                        break;
                    }
                }

                // Each language is compared and written separately, so only the languages whose
                // text actually differs are logged.
                CorrectImosFsAddressesLang(CzgLangsMask.Ru, imos, imos.FSAddress_Param.Ru, rusText);
                CorrectImosFsAddressesLang(CzgLangsMask.En, imos, imos.FSAddress_Param.En, enText);
                CorrectImosFsAddressesLang(CzgLangsMask.Es, imos, imos.FSAddress_Param.Es, esText);
            }
        }

        /// <summary>
        /// Корректировать привязки аналоговых входов защит к каналам
        /// </summary>
        /// <param name="czgConfig">конфигурация терминала</param>
        private static void CorrectProtectsAnalogInputsBindings(CzgConfig2 czgConfig)
        {
            CzgChainsList2 chains = czgConfig.ChainList;
            foreach (CzgProtect2 protect in czgConfig.ProtectList)
            {
                foreach (CzgProtectInput2 input in protect.Inputs)
                {
                    LzgProtectInput2 lzgInput = input.LzgInput;

                    // A three-phase input can bind only to chains whose group holds at least 3
                    // chains; any other input needs only 1. For example, a chain in a 2-chain
                    // group is rejected for a three-phase input.
                    int minPhasesCount = lzgInput.PhaseUsing == ProtectInputPhaseUsingType.Three ? 3 : 1;
                    IList<SensorInputType> allowedSensorInputTypes = input.AllowedBindingSensorInputTypes;
                    IList<CzgChainMode> allowedChainModes = input.AllowedBindingChainModes;

                    // An ordinary chain is allowed only if it matches all three filters: sensor
                    // input type, the group's chain mode, and the group size.
                    List<CzgChain2> allowedChains = chains.Where(item => allowedSensorInputTypes.Contains(item.SensorInputType))
                                                          .Where(item => allowedChainModes.Contains(item.ChainGroup.ChainMode))
                                                          .Where(item => item.ChainGroup.Chains.Count >= minPhasesCount)
                                                          .ToList();
                    // Telemetry chains skip the mode and size filters. Their type is Current when
                    // the analog input type is Current and Voltage otherwise. A telemetry chain
                    // that is not a CzgTelemetryChain yields null here and so counts as Voltage.
                    allowedChains.AddRange(chains.Where(chain => chain.ChainGroup.ChainType == CzgChainType2.Telemetry)
                                                 .Where(item => allowedSensorInputTypes.Contains((item as CzgTelemetryChain)?.VAnalogInput.InputType == ChainInputType.Current ? SensorInputType.Current : SensorInputType.Voltage)));

                    // An unbound input is left as it is. A binding outside the allowed list is
                    // only cleared, never replaced with another chain.
                    if (input.Binding != null && !allowedChains.Contains(input.Binding))
                    {
                        input.Binding = null;
                    }
                }
            }
        }
    }
}
