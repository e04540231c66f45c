namespace Melrevio.CZGLib.CZG2.Iec61850
{
    using Melrevio.CZGLib.CZG2.LogicOutputs;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.ETAL;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class IecDataSetListSaveAlgorithm_4_5_1_1 : IecDataSetListSaveAlgorithm_4_5_0_9
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, IecDataSetList czgComponent)
        {
            // Maps the three slow-logic output discrete types to the fixed codes written into Type
            // for IsCPSignal entries.
            var cpTypes = new Dictionary<CzgDiscreteSignalType, int>
            {
                { CzgDiscreteSignalType.SL_Out_Bool,
                    17},
                { CzgDiscreteSignalType.SL_Out_DP,
                    18},
                { CzgDiscreteSignalType.SL_Out_Float,
                    19}
            };
            string str = czgComponent.ComponentName + "_";
            foreach (IecDataSet set in czgComponent)
            {
                string name = str + (set.Index + 1);
                componentWriter.DocumentWriter.SetComponentType(name, czgComponent.ComponentName);
                componentWriter.DocumentWriter.SetElementKeyAlignment(name, ETALParameterAlignment.Left);
                IETALSectionWriter writer2 = componentWriter.DocumentWriter.WriteSection(name);
                var list = set.Signals.Where(x => x.DataIndex >= 0).ToList();
                writer2.WriteElement("Params")
                    .WriteParameter(0, set.Name)
                    .WriteParameter(1, (int)set.DataSetType)
                    .WriteParameter(2, set.DataSetStructureType)
                    .WriteParameter(3, list.Count());

                foreach (int i in Enumerable.Range(0, list.Count()))
                {
                    IecSignal signal = list[i];

                    // The as-cast gives null for signals that are not CzgImos2, and those take the
                    // else branch with their own SignalType.
                    var typeParam = signal.Signal as CzgImos2;
                    if (typeParam != null && typeParam.IsCPSignal)//сохраняем СП как Imos
                    {//то, что потомак Imos - еще не значит, что это Imos
                        var discreteSignal = typeParam;
                        int type;
                        if (cpTypes.TryGetValue(discreteSignal.DiscreteSignal.SignalType, out type))
                        {
                            writer2.WriteElement("Type").WriteParameter(i, type);
                        }
                    }
                    else
                    {
                        writer2.WriteElement("Type").WriteParameter(i, (int)signal.SignalType);
                    }

                    // The Index branch is chosen separately from the Type branch above, by
                    // IecSignalType and the wrapped object.
                    if (signal.SignalType == IecSignalType.GooseIn)
                    {
                        if (signal.Signal is InGoosePacketDataEntry entry)
                        {
                            writer2.WriteElement("Index").WriteParameter(i, entry.IndexInGoose + 1);
                        }
                    }
                    else if (signal.SignalType == IecSignalType.IMOS &&
                        signal.Signal is CzgImos2 imosSignal &&
                        imosSignal.IsSlowLogicOutput)//здесь только СЛ, а СП исключены
                    {
                        // The index stays 0 when the discrete signal is not a
                        // CzgSlowLogicOutputSignal or its type is not one of the three, and then 1
                        // is written.
                        int slSignalIndex = 0;
                        CzgSlowLogicOutputItem slOutputItem = (imosSignal.DiscreteSignal as CzgSlowLogicOutputSignal)?.Signal;
                        if (slOutputItem != null)
                            if (imosSignal.DiscreteSignal.SignalType == CzgDiscreteSignalType.SL_Out_Bool)
                                slSignalIndex = slOutputItem.Owner.Where(x => x.SignalType == LogicSignalType.@bool).ToList().IndexOf(slOutputItem);
                            else if (imosSignal.DiscreteSignal.SignalType == CzgDiscreteSignalType.SL_Out_DP)
                                slSignalIndex = slOutputItem.Owner.Where(x => x.SignalType == LogicSignalType.dp).ToList().IndexOf(slOutputItem);
                            else if (imosSignal.DiscreteSignal.SignalType == CzgDiscreteSignalType.SL_Out_Float)
                                slSignalIndex = slOutputItem.Owner.Where(x => x.SignalType == LogicSignalType.@float).ToList().IndexOf(slOutputItem);
                        //нумерация 0-based. С учетом возрастающего индекса пишем индекс в списке
                        writer2.WriteElement("Index").WriteParameter(i, slSignalIndex + 1);
                    }
                    else
                    {
                        // Remaining signals keep DataIndex + 1.
                        writer2.WriteElement("Index").WriteParameter(i, list[i].DataIndex + 1);
                    }
                }
            }
        }
    }
}
