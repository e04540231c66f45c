/*
 * Adds a component part for transceiver blocks on top of everything the inherited algorithm writes
 * for the element. After the base call, a CzgTransceiverBlock gets a part named after the block
 * with a single row, key 1. That row holds function, signal count and transfer method as
 * parameters 0 to 2 and the literal "r" in parameters 3 to 5, and the part is typed "BlockBits2".
 * Blocks of other kinds get nothing extra.
 */
namespace Melrevio.CZGLib.CZG2.Blocks
{
    class CzgBlocksSaveAlgorithm_4_5_0_6 : CzgBlocksSaveAlgorithm_4_5_0_3
    {
        protected override void SaveElementData(Melrevio.CZGLib.ETAL.IETALElementWriter elementWriter, CzgBlock2 element)
        {
            base.SaveElementData(elementWriter, element);

            var etalSaver = elementWriter.DocumentWriter;
            if (element is CzgTransceiverBlock tcBlock)
            {
                etalSaver.NewComponentPart(tcBlock.Name, "TrancieverBlock");
                etalSaver.WriteElementParameter(tcBlock.Name, 1, 0, (int)tcBlock.Function);
                etalSaver.WriteElementParameter(tcBlock.Name, 1, 1, tcBlock.SignalsCount);
                etalSaver.WriteElementParameter(tcBlock.Name, 1, 2, (int)tcBlock.TransferMethod);
                etalSaver.WriteElementParameter(tcBlock.Name, 1, 3, "r"); //for compatibilities with lastest versions
                etalSaver.WriteElementParameter(tcBlock.Name, 1, 4, "r"); //for compatibilities with lastest versions
                etalSaver.WriteElementParameter(tcBlock.Name, 1, 5, "r"); //for compatibilities with lastest versions
                etalSaver.SetComponentType(tcBlock.Name, "BlockBits2");
            }
        }
    }
}
