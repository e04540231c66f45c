using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
  //Загружает основные параметры. Если часть парметров загружается из ресурсов, то этот метод нужно перегружать и вызывать base.Load
  internal class LzgEckCommandsLoadAlgorithm : ILZGComponentLoadAlgorithm
  {
    #region ILZGComponentLoadAlgorithm Members

    public void Load(IETALReader lzgReader, LzgComponent component)
    {
      // The cast throws InvalidCastException if the component is not an LzgECKCommands.
      Load(lzgReader, (LzgECKCommands)component);
    }

    protected virtual void Load(IETALReader lzgLoader, LzgECKCommands eckCommands)
    {
      string componentName = eckCommands.ComponentName;
      int count = lzgLoader.GetElementsCount(componentName);
      // Element indices here are 1-based (1..count), and a count of 0 adds nothing.
      foreach (int indx in Enumerable.Range(1, count))
      {
        LzgECKCommand eckCommand = new LzgECKCommand();
        eckCommands.Add(eckCommand);
        eckCommand.Name_Param.Ru = lzgLoader.ReadElementParameterAsString(componentName, indx, 0,
                                                                          string.Empty);
        eckCommand.Name_Param.En = lzgLoader.ReadElementParameterAsString(componentName, indx, 1,
                                                                          string.Empty);
        eckCommand.AllowClickCallButton = lzgLoader.ReadElementParameterAsBool(componentName, indx, 2, false);
      }
    }
    #endregion
  }

  internal class LzgEckCommandsLoadAlgorithm_4_1_0_9 : LzgEckCommandsLoadAlgorithm
  {
    protected override void Load(IETALReader lzgLoader, LzgECKCommands eckCommands)
    {
      base.Load(lzgLoader, eckCommands);
      string componentName = eckCommands.ComponentName;
      int count = lzgLoader.GetElementsCount(componentName);
      foreach (int indx in Enumerable.Range(1, count))
      {
        // Element indx maps to list position indx - 1 because base.Load appended one command per
        // element in the same order. This holds only if the list was empty before the base call.
        lzgLoader.ReadElementNamedParameterFromResource(componentName, indx, 0, string.Empty, eckCommands[indx - 1].Name_Param);
      }
    }
  }

  internal class LzgEckCommandsLoadAlgorithm_5_0_0_2 : LzgEckCommandsLoadAlgorithm_4_1_0_9
  {
  }
}
