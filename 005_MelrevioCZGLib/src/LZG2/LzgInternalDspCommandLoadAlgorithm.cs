/*
 * Creates one internal DSP command per element of the list's section. Names come from parameters 0
 * and 1 and are then overlaid from resources. Six signal flags are set from parameters 7 through
 * 12, each defaulting to false when missing. The other five flags of LzgInternalDspCommand are not
 * read here and keep false.
 */
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
  internal class LzgInternalDspCommandLoadAlgorithm : ILZGComponentLoadAlgorithm
  {
    #region ILZGComponentLoadAlgorithm Members

    public void Load(IETALReader lzgReader, LzgComponent component)
    {
      Load(lzgReader, (LzgInternalDspCommandList)component);
    }

    protected virtual void Load(IETALReader lzgReader, LzgInternalDspCommandList internalDspList)
    {
      string componentName = internalDspList.ComponentName;
      // Определение размерности массива
      int internalDspCount = lzgReader.GetElementsCount(componentName);
      for (int commandIndx = 0; commandIndx < internalDspCount; commandIndx++)
      {
        // Elements are 1-based in the reader, so loop index 0 reads element 1.
        int commandFileIndx = commandIndx + 1;
        var intNspCommand = new LzgInternalDspCommand
                            {
                              Name_Param =
                              {
                                Ru = lzgReader.ReadElementParameterAsString(componentName, commandFileIndx, 0, string.Empty),
                                En = lzgReader.ReadElementParameterAsString(componentName, commandFileIndx, 1, string.Empty)
                              }
                            };

        // This runs after the plain names are set, so the resource read can overlay them.
        lzgReader.ReadElementNamedParameterFromResource(componentName, commandFileIndx, 0, string.Empty, intNspCommand.Name_Param);

        // Parameters 2 to 6 are not read by this loader.
        intNspCommand.SignalRPA = lzgReader.ReadElementParameterAsBool(componentName, commandFileIndx, 7, false);
        intNspCommand.SignalECS_AER = lzgReader.ReadElementParameterAsBool(componentName, commandFileIndx, 8, false);
        intNspCommand.SignalBS = lzgReader.ReadElementParameterAsBool(componentName, commandFileIndx, 9, false);
        intNspCommand.SignalRPA635 = lzgReader.ReadElementParameterAsBool(componentName, commandFileIndx, 10, false);
        intNspCommand.SignalECSLapnu = lzgReader.ReadElementParameterAsBool(componentName, commandFileIndx, 11, false);
        intNspCommand.SignalCommDevice = lzgReader.ReadElementParameterAsBool(componentName, commandFileIndx, 12, false);
        // A command is appended only after all its fields are filled, so the list order follows
        // element order.
        internalDspList.Add(intNspCommand);
      }
    }
    #endregion
  }
}
