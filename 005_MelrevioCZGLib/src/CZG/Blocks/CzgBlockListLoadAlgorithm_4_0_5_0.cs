/*
 * Extends recept circuit loading with links to cabinet objects. After the base loads a digital
 * block circuit, a recept circuit reads three 1-based indices, where 0 stands for no link.
 * Parameter 1 picks an element of the LZG cabinet element list, parameter 3 picks one of that
 * element's available states, and parameter 4 picks a digital cabinet input. Each index is decoded
 * as the stored value minus one. A value past the end of its list raises a range load exception
 * rather than leaving the link unset.
 */
using System.Linq;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Blocks
{
  internal class CzgBlockListLoadAlgorithm_4_0_5_0 : CZGBlockListLoadAlgorithm_4_0_3_0
  {
    #region Overrides of CZGBlockListLoadAlgorithm

    protected override void LoadDigitalBlockCircuit(IETALReader czgLoader,
      string componentName,
      int circuitKey,
      CZGBlockCircuit circuit)
    {
      base.LoadDigitalBlockCircuit(czgLoader, componentName, circuitKey, circuit);

      if (circuit.CircuitType == Block8Type.Recept)
      {
        var receptCircuit = (CZGReceptCircuit)circuit;

        #region Загрузка шкафного элемента
        CzgCabinetElement shkfElement = null;
        // A stored 3 gives index 2, the third cabinet element; a stored 0 gives -1 and leaves the
        // switch null.
        var shkfElementIndex = czgLoader.ReadElementParameterAsInt(componentName, circuitKey, 1, 0) - 1;
        if (shkfElementIndex >= 0)
        {
          var cabinetElementList = receptCircuit.Block.Owner.Owner.LZGConfig.CabinetElementList;
          if (shkfElementIndex >= cabinetElementList.Count)
          {
            throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, circuitKey.ToString(), 0,
              Resources.CzgBlockListLoadAlgorithm_4_0_5_0_LoadDigitalBlockCircuit_В_LZG_не_найден_элемент_шкафа_);
          }
          var lzgCabinetElement = cabinetElementList[shkfElementIndex];
          // A new wrapper is built around the LZG element, and it takes its name from parameter 2
          // of this circuit.
          shkfElement = new CzgCabinetElement(lzgCabinetElement);
          shkfElement.Name = czgLoader.ReadElementParameterAsString(componentName, circuitKey, 2, string.Empty);
        }
        receptCircuit.CabinetDigitalInputSwitch = shkfElement;
        #endregion

        #region Загрузка активного состояния шкафного элемента
        var activeStateIndex = czgLoader.ReadElementParameterAsInt(componentName, circuitKey, 3, 0) - 1;
        LzgCabinetElementState lzgCabinetElementState = null;
        // The state index is ignored when no cabinet element was loaded, because states are looked
        // up in the wrapper's AvailableStates.
        if ((activeStateIndex >= 0) && (shkfElement != null))
        {
          if (activeStateIndex >= shkfElement.AvailableStates.Count)
          {
            throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, circuitKey.ToString(), 3,
              Resources.CzgBlockListLoadAlgorithm_4_0_5_0_LoadDigitalBlockCircuit_Не_найдено_состояние_шкафного_элемента_);
          }
          lzgCabinetElementState = shkfElement.AvailableStates[activeStateIndex];
        }
        receptCircuit.ShakfDigitalInputActiveState = lzgCabinetElementState;
        #endregion

        // The digital input link is read only for circuits listed in their block's ReceptCircuits;
        // this method does not assign the property on other circuits.
        if (receptCircuit.Block.ReceptCircuits.Contains(receptCircuit))
        {
          //Загрузка цифрового входа
          var inputIndex = czgLoader.ReadElementParameterAsInt(componentName, circuitKey, 4, 0) - 1;
          CzgDigitalCabinetInput digitalCabinetInput = null;
          if (inputIndex >= 0)
          {
            var digitalCabinetInputList = receptCircuit.Block.Owner.Owner.DigitalCabinetInputList;
            if (inputIndex >= digitalCabinetInputList.Count)
            {
              throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, circuitKey.ToString(), 4,
                Resources.CzgBlocksLoadAlgorithm_4_1_0_0_LoadReceptBlockCircuit_Не_найден_цифровой_вход_шкафа_);
            }
            digitalCabinetInput = digitalCabinetInputList[inputIndex];
          }
          receptCircuit.DigitalCabinetInput = digitalCabinetInput;
        }
      }
    }

    #endregion

    /// <summary>
    /// The inputs list must already have its elements created, because parameter 4 indexes into it
    /// while circuits load.
    /// </summary>
    protected override void DefineComponentsRequiredForLoad(CZGConfig czgConfig, IRequiredComponentForLoadAccepter required)
    {
      base.DefineComponentsRequiredForLoad(czgConfig, required);

      required.ComponentWithState(czgConfig.DigitalCabinetInputList,
        CzgComponentLoadState.ElementsCreated);
    }
  }
}
