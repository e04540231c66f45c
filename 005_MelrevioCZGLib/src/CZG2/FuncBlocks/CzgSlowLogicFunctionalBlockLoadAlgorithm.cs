/*
 * Loads functional blocks without the FunctionalBlockLE section and takes logic-element data from
 * the CpLogicLE section instead. A CpLogicLE record belongs to a block when its parameter 1 equals
 * the count of LogicElementsCP plus the block's Index plus 1, and its parameter 12 is nonzero.
 * Records are scanned in order with one cursor shared by all of the block's logic elements. Each
 * matching record supplies the next setting value of the current logic element and overwrites its
 * name, descriptions, belonging, editability and limits.
 */
using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.FuncBlocks
{
    class CzgSlowLogicFunctionalBlockLoadAlgorithm : CzgFunctionalBlockLoadAlgorithm_4_5_1_1
    {
        /// <summary>
        /// Left empty so the base's FunctionalBlockLE load does not run.
        /// </summary>
        protected override void LoadElementsFromAdditionalComponents(IETALReader czgLoader, CzgFunctionalBlockList component)
        {
        }

        protected override void LoadElementData(IETALElementReader elementReader, CzgFunctionalBlock fBlock)
        {
            base.LoadElementData(elementReader, fBlock);

            elementReader.ReadNamedParameterFromResource(6, string.Empty, fBlock.Name_Param);

            var logicElementsLoader = elementReader.DocumentReader.Section("CpLogicLE");

            var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(fBlock);
            // Without an owning config only the block's own data is loaded.
            if (czgConfig == null)
                return;

            var czgProtFuncElementsCount = czgConfig.LogicElementsCP.Count;

            // E.g. with 10 elements in LogicElementsCP and a block at Index 2, records with
            // parameter 1 equal to 13 belong to this block.
            var indexOfCtrlProtectSignal = czgProtFuncElementsCount + fBlock.Index + 1;

            // One less than the count, so the loop examines records 1 to count−1.
            var logicElementReaderCount = logicElementsLoader.GetElementsCount() - 1;
            // i is not reset per logic element: each logic element continues scanning where the
            // previous one stopped.
            var i = 1;
            foreach (var logicElement in fBlock.LogicElements.Select(e => e.LogicElement))
            {
                var j = 0;
                // Moves to the next logic element once it has SettingCount values or the records
                // run out.
                while (i <= logicElementReaderCount && j < logicElement.SettingCount)
                {
                    var ler = logicElementsLoader.Element(i);
                    var receivedIndex = ler.ParameterAsInt(1, -1);

                    // Skips records of other blocks, and records whose parameter 12 is 0 or
                    // missing.
                    if (receivedIndex != indexOfCtrlProtectSignal
                        || ler.ParameterAsInt(12, 0) == 0)
                    {
                        ++i;
                        continue;
                    }

                    // Each matching record overwrites these fields, so the last match for a logic
                    // element decides them; only the setting value goes to a new slot.
                    logicElement.Name = ler.ParameterAsString(4);
                    logicElement.Descriprion_Param.Ru = ler.ParameterAsString(5);
                    logicElement.Descriprion_Param.En = ler.ParameterAsString(6);
                    logicElement.Belonging = (Belonging)ler.ParameterAsInt(7);
                    logicElement.SettingChangeable = (ler.ParameterAsInt(8) != 0);
                    logicElement.SetSetting(j++, ler.ParameterAsDouble(9));
                    logicElement.MinSettingValue = ler.ParameterAsDouble(10);
                    logicElement.MaxSettingValue = ler.ParameterAsDouble(11);
                    ++i;
                }
            }
        }
    }
}
