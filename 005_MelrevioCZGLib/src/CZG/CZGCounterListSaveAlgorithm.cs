/*
 * Writes each counter's number as parameter 0 of its element, which is the slot the load algorithm
 * reads back.
 */
namespace Melrevio.CZGLib.CZG
{
    class CZGCounterListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CZGCounterList, CZGCounter>
    {
        protected override void SaveElementData(ETAL.IETALElementWriter elementWriter, CZGCounter element)
        {
            elementWriter.WriteParameter(0, element.Value);
        }
    }
}
