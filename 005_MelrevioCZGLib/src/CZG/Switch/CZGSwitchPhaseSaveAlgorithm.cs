/*
 * Writes one switch phase as a flat row of positional parameters: the owning switch number, the
 * name, four reserved slots, the switch vector list, the first switch condition with its
 * parameters, then the Off and On start-switch lists. A running paramIndex carries the next free
 * position from helper to helper, so the call order in SaveSwitchPhase fixes the layout. The
 * helpers are virtual, so a derived save algorithm can change one section or rewrite positions
 * afterwards.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Switch
{
    class CZGSwitchPhaseSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CZGSwitchPhaseList, CZGSwitchPhase>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CZGSwitchPhase element)
        {
            IETALWriter writer = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;

            SaveSwitchPhase(writer, sectionName, elementKey, element);
        }

        protected virtual void SaveSwitchPhase(IETALWriter etalSaver, string componentName, string elementKey, CZGSwitchPhase switchPhase)
        {
            // Номер выключателя, которому принадлежит фаза
            etalSaver.WriteElementParameter(componentName, elementKey, 0, switchPhase.OwningSwitch.Index + 1);

            // Название фазы
            etalSaver.WriteElementParameter(componentName, elementKey, 1, switchPhase.Name);

            // Резерв
            etalSaver.WriteElementParameter(componentName, elementKey, 2, "r");

            // Резерв
            etalSaver.WriteElementParameter(componentName, elementKey, 3, "r");

            // Резерв
            etalSaver.WriteElementParameter(componentName, elementKey, 4, "r");

            // Резерв
            etalSaver.WriteElementParameter(componentName, elementKey, 5, "r");

            // Vectors start at position 6. SaveSwitchVectors takes the index by value, so the
            // caller advances it by one slot for the count plus one slot per vector: with 2
            // vectors, positions 6, 7 and 8 are used and paramIndex becomes 9.
            int paramIndex = 6;
            SaveSwitchVectors(etalSaver, componentName, elementKey, paramIndex, switchPhase);
            paramIndex += 1 + switchPhase.SwitchVectors.Count;

            // From here on, the helpers take paramIndex by ref and advance it themselves;
            // continuing the example, the condition type goes to position 9 and its parameter
            // count to position 10.
            SaveSwitchPhaseConditions(etalSaver, componentName, elementKey, ref paramIndex, switchPhase);

            SaveSwitchPhaseStartSwitches(etalSaver, componentName, elementKey, ref paramIndex, switchPhase, SwitchTableInfoType.Off);
            SaveSwitchPhaseStartSwitches(etalSaver, componentName, elementKey, ref paramIndex, switchPhase, SwitchTableInfoType.On);
        }

        protected virtual void SaveSwitchVectors(IETALWriter etalSaver, string componentName, string elementKey, int paramIndex, CZGSwitchPhase switchPhase)
        {
            etalSaver.WriteElementParameter(componentName, elementKey, paramIndex, switchPhase.SwitchVectors.Count);
            for (int i = 0; i < switchPhase.SwitchVectors.Count; i++)
                etalSaver.WriteElementParameter(componentName, elementKey, paramIndex + 1 + i, switchPhase.SwitchVectors[i].Index + 1); /// +1, т.к. в этом параметре номер вектора считается с единицы
        }

        protected virtual int GetSwitchConditionParameterCount(SwitchConditionType switchConditionType)
        {
            // Only ImosAnalyzing conditions carry parameters, two of them; every other type writes
            // just its type and a count of 0.
            return switchConditionType == SwitchConditionType.ImosAnalyzing ? 2 : 0; 
        }

        protected virtual void SaveSwitchPhaseConditions(IETALWriter etalSaver, string componentName, string elementKey, ref int paramIndex, CZGSwitchPhase switchPhase)
        {
            // Only the first condition of the phase is written; any further conditions are not
            // saved by this method.
            var switchCondition = switchPhase.SwitchConditions[0];

            // Тип условия на ТУ/ТС
            etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, (int)switchPhase.SwitchConditions[0].Type);
            // Количество параметров условия на ТУ/ТС
            int conditionParamsCount = GetSwitchConditionParameterCount(switchCondition.Type);
            etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, conditionParamsCount);

            // Параметры условия на ТУ/ТС
            var readyParameters = new System.Collections.Generic.List<object>();
            // Writes exactly the declared count; if the condition has fewer parameters, the
            // missing values are stored as null.
            for (int i = 0; i < conditionParamsCount; i++)
            {
                if (i < switchCondition.Parameters.Count)
                    readyParameters.Add(switchCondition.Parameters[i]);
                else
                    readyParameters.Add(null);
            }

            // Each slot is written as a string: an ICzgImos as its 1-based index, a padding null
            // as "0", and anything else through ToString. In the example, an ImosAnalyzing
            // condition fills positions 11 and 12, so the Off list count lands at position 13.
            foreach (var switchConditionParameter in readyParameters)
            {
                var imos = switchConditionParameter as CZGConceptModel.Matrix.ICzgImos;
                if (imos != null)
                {
                   var imosIndex = imos.Index + 1;
                    etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, imosIndex.ToString());
                }
                else if (switchConditionParameter == null)
                    etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, "0");
                else
                    etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, switchConditionParameter.ToString());
            }
        }

        protected virtual void SaveSwitchPhaseStartSwitches(IETALWriter etalSaver, string componentName, string elementKey, ref int paramIndex, CZGSwitchPhase switchPhase, SwitchTableInfoType type)
        {
            CZGSwitchStartSwitchesList list = null;
            switch (type)
            {
                case SwitchTableInfoType.Off:
                    list = switchPhase.SwitchStartSwitchesOff;
                    break;
                case SwitchTableInfoType.On:
                    list = switchPhase.SwitchStartSwitchesOn;
                    break;
            }

            // Type values other than Off and On leave list null, and the method then returns
            // without writing anything or moving paramIndex.
            if (list == null) return;

            // Число ТУ (для кого рег. 101), в цикле запуска кот. будет проверяться текущее ТУ на выполнение алгоритма коммутаций
            etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, list.Count);

            // Индексы ТУ (для кого рег. 101), в цикле запуска кот. будет проверяться текущее ТУ на выполнение алгоритма коммутаций
            for (int i = 0; i < list.Count; i++) etalSaver.WriteElementParameter(componentName, elementKey, paramIndex++, list[i]);
        }
    }
}
