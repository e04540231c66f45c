/*
 * Saving and loading steps for calculated measurings, each built on an earlier version: every
 * override runs the base method first and then adds its own numbered parameters. The 4_5_1_1 save
 * step finds the measuring's slow logic input through the owning configuration's matrix and stores
 * its position. The 4_5_1_2 pair adds the oscillography flag as parameter 28, read on load and
 * written on save.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    /// <summary>
    /// Алгоритм сохранения 4_5_1_1
    /// </summary>
    class CalculatedMeasuringListSaveAlgorithm_4_5_1_1 : CalculatedMeasuringListSaveAlgorithm_4_5_0_9
    {
        /// <summary>
        /// Сохранение данных элемента
        /// </summary>
        protected override void SaveElementData(IETALElementWriter elementWriter, CalculatedMeasuring element)
        {
            base.SaveElementData(elementWriter, element);
            elementWriter.WriteParameter(26, 2);
            CzgConfig2 czgConfig2 = OwnerHelper.GetOwner<CzgConfig2>(element);
            // Finds the matrix entry whose discrete signal is a float signal wrapping this
            // measuring. The result is null when the element has no CzgConfig2 owner or no entry
            // matches.
            CzgImos2 imos = czgConfig2?.Matrix.ImosList
                .FirstOrDefault(x => (x.DiscreteSignal as CzgCalcMeasFloatSignal)?.Signal == element);
            CzgSlowLogicInputItem slowLogicInputItem = czgConfig2?.SlowLogicInputs
                .FirstOrDefault(x => x.Imos == imos && imos != null);
            if (slowLogicInputItem == null)
            {
                elementWriter.WriteParameter(27, 0);
            }
            else
            {
                // The stored value is a 1-based position among float-type inputs only, so 0 means
                // "no link". For example, an item that is third among the float inputs writes 3.
                // An item that is not float-type gets -1 from IndexOf, so it also writes 0.
                int indexInSlowLogicInputs = czgConfig2.SlowLogicInputs
                    .Where(x => x.SignalType == LogicSignalType.@float)
                    .ToList()
                    .IndexOf(slowLogicInputItem);
                elementWriter.WriteParameter(27, indexInSlowLogicInputs + 1);
            }
        }
    }

    class CalculatedMeasuringListLoadAlgorithm_4_5_1_2 : CalculatedMeasuringListLoadAlgorithm_4_5_0_9
    {
        protected override void LoadElementData(IETALElementReader elementReader, CalculatedMeasuring element)
        {
            base.LoadElementData(elementReader, element);
            // Files saved without parameter 28 load with the flag set to true.
            element.ChangeOscillographyEnabled = elementReader.ParameterAsBool(28, true);
        }
    }

    class CalculatedMeasuringListSaveAlgorithm_4_5_1_2 : CalculatedMeasuringListSaveAlgorithm_4_5_1_1
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CalculatedMeasuring element)
        {
            base.SaveElementData(elementWriter, element);
            elementWriter.WriteParameter(28, element.ChangeOscillographyEnabled);
        }
    }
}
