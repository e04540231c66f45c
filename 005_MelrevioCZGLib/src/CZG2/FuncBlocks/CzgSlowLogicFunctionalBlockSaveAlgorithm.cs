using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.FuncBlocks
{
    class CzgSlowLogicFunctionalBlockSaveAlgorithm : CzgFunctionalBlockSaveAlgorithm_4_5_1_1
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgFunctionalBlock element)
        {
            base.SaveElementData(elementWriter, element);

            elementWriter.WriteNamedParameterToResource(6, element.Name_Param);
        }

        /// <summary>
        /// Left empty so no logic-element records are written for these blocks.
        /// </summary>
        protected override void SaveLogicElementData(IETALElementWriter elementWriter, CzgFunctionalBlockLogicElement element)
        {
        }
    }
}
