using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Switch
{
    internal class CZGSwitchPhaseLoadAlgorithm_4_2_0_0 : Melrevio.CZGLib.CZG.Switch.CZGSwitchPhaseLoadAlgorithm_4_0_5_1
    {
        protected override void DefineComponentsRequiredForLoad(CzgConfigBase czgConfig, CzgComponentLoadAlgorithmBase<CZGSwitchPhaseList, CzgConfigBase>.IRequiredComponentForLoadAccepter required)
        {
            // The config is cast to CzgConfig2, so this algorithm applies only to configurations
            // of that type. Phases are loaded after the chain list reaches the Loaded state.
            required.ComponentWithState(((CzgConfig2) czgConfig).ChainList, CzgComponentLoadState.Loaded);
        }
    }

    internal class CZGSwitchPhaseLoadAlgorithm_4_5_1_1 : CZGSwitchPhaseLoadAlgorithm_4_2_0_0
    {
        protected override void LoadSwitchPhaseConditions(IETALReader czgLoader, string componentName, string elementKey, ref int paramIndex, CZGSwitchPhase switchPhase)
        {
            // Existing conditions are cleared because a single condition is read and added for
            // each phase.
            switchPhase.SwitchConditions.Clear();
            int switchConditionType = czgLoader.ReadElementParameterAsInt(componentName, elementKey, paramIndex++);
            int parameterNum = czgLoader.ReadElementParameterAsInt(componentName, elementKey, paramIndex++);
            SwitchConditionType sct = SwitchConditionType.None;
            // Code 1 means ImosAnalyzing and has no subtype field. Code 2 reads a subtype and
            // shifts it up by one to get the enum value. Any other code leaves None.
            switch (switchConditionType)
            {
                case 1:
                    sct = SwitchConditionType.ImosAnalyzing;
                    break;
                case 2:
                    sct = (SwitchConditionType)(czgLoader.ReadElementParameterAsInt(componentName, elementKey, paramIndex++, 1) + 1);
                    break;
            }
            // Only the two analysing types are accepted. None, or any other shifted subtype, fails
            // the load here.
            if (sct != SwitchConditionType.ImosAnalyzing && sct != SwitchConditionType.GooseAnalyzing)
                throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementKey, paramIndex, Resources.CZGSwitchPhaseLoadAlgorithm_LoadSwitchPhaseConditions_Неизвестный_тип_условия_переключения_переключателя_);

            // Every expected slot starts as "0", so a stored count below the expected one leaves
            // the remaining slots at "0".
            var parameters = Enumerable.Repeat("0", GetSwitchConditionParameterCount(sct)).ToArray<object>();
            // At most the expected count is read. With a stored count of 2, slots 0 and 1 come
            // from the file and slots 2 and 3 stay "0". With a stored count of 6, only four are
            // read and paramIndex stops after the fourth.
            foreach (int i in Enumerable.Range(0, System.Math.Min(GetSwitchConditionParameterCount(sct), parameterNum)))
                parameters[i] = czgLoader.ReadElementParameterAsString(componentName, elementKey, paramIndex++);
            switchPhase.SwitchConditions.Add(new CZGSwitchCondition(switchPhase.SwitchConditions, sct, parameters));

        }

        /// <summary>
        /// Number of condition parameters this loader expects; it sizes the array filled above.
        /// </summary>
        protected override int GetSwitchConditionParameterCount(Melrevio.CZGLib.CZG.Switch.SwitchConditionType switchConditionType)
        {
            switch (switchConditionType)
            {
                case Melrevio.CZGLib.CZG.Switch.SwitchConditionType.ImosAnalyzing:
                case Melrevio.CZGLib.CZG.Switch.SwitchConditionType.GooseAnalyzing:
                    return 4;
                default:
                    return 0;
            }
        }
    }

    internal class CZGSwitchPhaseSaveAlgorithm_4_5_1_1 : CZGSwitchPhaseSaveAlgorithm_4_0_5_1
    {
        /// <summary>
        /// Type code written for every saved condition; the loader reads a subtype after code 2.
        /// </summary>
        private const int TypeC = 2;

        protected override void SaveSwitchPhaseConditions(ETAL.IETALWriter etalSaver, string componentName, string elementKey, ref int paramIndex, CZGSwitchPhase switchPhase)
        {
            // Only the first condition of the phase is written.
            var condition = switchPhase.SwitchConditions[0];
            etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, TypeC);

            int parameterCount = GetSwitchConditionParameterCount(condition.Type);
            // The count written is the one expected for the type. The parameters written below are
            // limited to those the condition actually holds.
            etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, parameterCount);
            // Subtype 1 marks GooseAnalyzing and 0 marks any other type.
            etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, condition.Type == SwitchConditionType.GooseAnalyzing ? 1 : 0);

            var parameters = new System.Collections.Generic.List<object>();
            for (int i = 0; i < System.Math.Min(parameterCount, condition.Parameters.Count); i++)
            {
                parameters.Add(condition.Parameters[i]);
            }

            foreach (var p in parameters)
            {
                // Object references are written as one-based numbers: an imos with Index 3 becomes
                // 4, and a GOOSE entry with IndexInGoose 0 becomes 1. Null is written as "0", and
                // anything else as its string form.
                switch (p)
                {
                    case null:
                        etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, "0");
                        break;
                    case ICzgImos importImosElement:
                        etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, importImosElement.Index + 1);
                        break;
                    case InGoosePacketDataEntry gOOSEPDEntry:
                        {
                            etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, gOOSEPDEntry.IndexInGoose + 1);
                            break;
                        }
                    default:
                        etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, p.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Expected parameter count used by the saver above.
        /// </summary>
        protected override int GetSwitchConditionParameterCount(Melrevio.CZGLib.CZG.Switch.SwitchConditionType switchConditionType)
        {
            switch (switchConditionType)
            {
                case Melrevio.CZGLib.CZG.Switch.SwitchConditionType.ImosAnalyzing:
                case Melrevio.CZGLib.CZG.Switch.SwitchConditionType.GooseAnalyzing:
                    return 5;
                default:
                    return 0;
            }
        }
    }

    internal class CZGSwitchPhaseSaveAlgorithm_5_0_0_0 : CZGSwitchPhaseSaveAlgorithm_4_0_5_1
    {
        
    }
}
