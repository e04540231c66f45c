/*
 * Reads the ManufacterInformation section into a LzgManufactureInformationList. Each element
 * becomes one entry whose Data_Param starts from the plain text in parameter 0, then receives a
 * named resource read for the same parameter.
 */
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.LZG2
{
    class LzgManufacterInformationLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        #region ILZGComponentLoadAlgorithm Members

        public void Load(ETAL.IETALReader lzgReader, LzgComponent component)
        {
            this.Load(lzgReader, (LzgManufactureInformationList)component);
        }

        #endregion

        protected void Load(ETAL.IETALReader lzgReader, LzgManufactureInformationList manufactureInformationList)
        {
            var componentName = manufactureInformationList.ComponentName;
            var numRecords = lzgReader.GetElementsCount(componentName);

            for (var intRecordNumber = 0; intRecordNumber < numRecords; intRecordNumber++)
            {
                var manufactureInformation = new LzgManufactureInformation();
                // The plain text of parameter 0 is passed as the first constructor argument, and
                // the other two language texts start empty.
                manufactureInformation.Data_Param = new LZGLangStringParameter(lzgReader.ReadElementParameterAsString(componentName, intRecordNumber + 1, 0), "","");

                manufactureInformationList.Add(manufactureInformation);

                // This targets the entry by list index, so it is the entry just added only when
                // the list started empty.
                lzgReader.ReadElementNamedParameterFromResource(
                        componentName,
                        intRecordNumber + 1,
                        0,
                        string.Empty,
                        manufactureInformationList[intRecordNumber].Data_Param);
            }
        }
    }
}
