using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Protects
{
  internal class CZGCallIzmLoadAlgorithm_4_0_4_0 : CZGCallIzmLoadAlgorithm
  {
    #region Implementation of CZGCallIzmLoadAlgorithmBase<CZGCallIzmList,CZGCallIzm>

    protected override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, CZGCallIzm element)
    {
      CZGCallIzm czgCallIzm = element;

      // Parameter 0 is the name and parameter 1 is the LCD title; both are read with string.Empty
      // as the last argument.
      czgCallIzm.Name = czgLoader.ReadElementParameterAsString(componentName, elementKey, 0, string.Empty);

      string lcdTitle = czgLoader.ReadElementParameterAsString(componentName, elementKey, 1, string.Empty);
      // The save algorithm writes the title wrapped in quotes, so one leading and one trailing
      // quote are stripped here. Example: "\"U1\"" becomes "U1".
      if (lcdTitle.StartsWith("\"", StringComparison.Ordinal) &&
          lcdTitle.EndsWith("\"", StringComparison.Ordinal))
      {
        lcdTitle = lcdTitle.Remove(0, 1);
        // A title that is a single quote character both starts and ends with a quote. After the
        // first Remove it is empty, and this check stops Remove(-1) from throwing.
        if(lcdTitle.Length > 0)
          lcdTitle = lcdTitle.Remove(lcdTitle.Length - 1, 1);
      }
      czgCallIzm.LcdTitle = lcdTitle;

      #region Инициализация в соответсвии с видом уставки телеизмерения

      // The kind comes from the element that CreateElements already built, not from the file
      // again.
      if (czgCallIzm.CallIzmType == CZGCallIzmType.Analog)
      {
        CZGAnalogCallIzm analogCallIzm = (CZGAnalogCallIzm)czgCallIzm;

        // Parameter 6 is read with a last argument of 0, whereas the constructor starts
        // SmoothCoeff at 1.0.
        analogCallIzm.SmoothCoeff = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 6, 0);
        // Parameter 8 is cast straight to the enum, so any stored integer is accepted.
        analogCallIzm.VectorModuleUnitType = (CzgCallIzmVectorModuleUnitType)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 8, 0);
      }
      else if (czgCallIzm.CallIzmType == CZGCallIzmType.Protect)
      {
        CZGProtectCallIzm protectCallIzm = (CZGProtectCallIzm)czgCallIzm;
        protectCallIzm.SmoothCoeff = czgLoader.ReadElementParameterAsDouble(componentName, elementKey, 6, 0);

        // Of the protect setpoint kinds, only input setpoints carry a module unit type, at
        // parameter 11.
        if (protectCallIzm.ProtectCallIzmType == CZGProtectCallIzmType.ProtectInput)
        {
          CzgProtectInputCallIzm protectInputCallIzm = (CzgProtectInputCallIzm)protectCallIzm;
          protectInputCallIzm.ProtectInputModuleUnitType = (CzgCallIzmVectorModuleUnitType)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 11, 0);
        }
      }
      else if (czgCallIzm.CallIzmType == CZGCallIzmType.SwitchResource)
      {
        CzgSwitchResourceCallIzm czgSwitchResourceCallIzm = (CzgSwitchResourceCallIzm)czgCallIzm;
        // Only the OffTable and OnTable kinds store a current measuring unit, at parameter 10.
        if ((czgSwitchResourceCallIzm.SwitchCallIzmType == SwitchCallIzmType.OffTable) ||
            (czgSwitchResourceCallIzm.SwitchCallIzmType == SwitchCallIzmType.OnTable))
        {
          czgSwitchResourceCallIzm.CurrentMeasuringUnit = (SwitchCallIzmCurrentMeasuringUnit)
                                                          czgLoader.ReadElementParameterAsInt(componentName, elementKey, 10, 0);
        }
      }

      #endregion
    }

    protected override void CreateElements(IETALReader czgLoader, string componentName, CZGCallIzmList component)
    {
      CZGCallIzmList czgCallIzmList = component;

      // The vector and protection lists come from the configuration that owns this list. They are
      // used to turn file indexes into objects.
      CZGVectorList czgVectorList = czgCallIzmList.Owner.GetComponent<CZGVectorList>();
      CZGProtectList czgProtectList = czgCallIzmList.Owner.GetComponent<CZGProtectList>();

      int elementsCount = czgLoader.GetElementsCount(componentName);
      for (int i = 0; i < elementsCount; i++)
      {
        // Element keys are the strings "1" to "N", written with the invariant culture so digits do
        // not depend on the locale.
        string elementKey = (i + 1).ToString(CultureInfo.InvariantCulture);

        // Parameter 5 holds the kind. Any value other than the three handled kinds creates no
        // element.
        CZGCallIzmType callIzmType = (CZGCallIzmType)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 5, 0);
        if (callIzmType == CZGCallIzmType.Analog)
        {
          // Parameter 7 is a 1-based vector number. A value of 0 becomes -1 and is rejected.
          int vectorIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 7, 0) - 1;
          if ((vectorIndex < 0) || (vectorIndex >= czgVectorList.Count))
            throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementKey, 7, string.Empty);

          // The measuring type at parameter 9 goes to the constructor, because VectorMeasuringType
          // has no public setter.
          CzgCallIzmVectorMeasuringType vectorMeasType =
            (CzgCallIzmVectorMeasuringType)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 9, 0);

          czgCallIzmList.AddAnalogCallIzm(czgVectorList[vectorIndex], vectorMeasType);
        }
        else if (callIzmType == CZGCallIzmType.Protect)
        {
          // For protect setpoints, parameter 7 is a 1-based protection number.
          int protectIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 7, 0) - 1;
          if (protectIndex < 0 || protectIndex >= czgProtectList.Count)
            throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementKey, 7, Resources.CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверный_номер_защиты_);

          CZGProtect protect = czgCallIzmList.Owner.ProtectList[protectIndex];

          CZGProtectCallIzmType protectCallIzmType = (CZGProtectCallIzmType)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 8, 0);
          // Parameter 9 is 1-based. What it indexes depends on the protect setpoint kind read from
          // parameter 8.
          int protectMeasIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 9, 0) - 1;
          switch (protectCallIzmType)
          {
            case CZGProtectCallIzmType.ProtectInput:
              if (protectMeasIndex < 0 || protectMeasIndex >= protect.InputList.Count)
                throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementKey, 9, Resources.CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверный_номер_измерения_защиты_);

              CZGProtectInput input = protect.InputList[protectMeasIndex];
              // The input phase at parameter 10 is stored 1-based and converted to 0-based here.
              int inputMeasPhaseIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 10, 0) - 1;
              CzgCallIzmVectorMeasuringType vectorMeasType =
                (CzgCallIzmVectorMeasuringType)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 12, 0);

              czgCallIzmList.AddProtectInputCallIzm(input, inputMeasPhaseIndex, vectorMeasType);
              break;

            case CZGProtectCallIzmType.ProtectMeasuring:
              if (protectMeasIndex < 0 || protectMeasIndex >= protect.MeasuringList.Count)
                throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementKey, 9, Resources.CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверный_номер_измерения_защиты_);

              czgCallIzmList.AddProtectCallIzm(protect.MeasuringList[protectMeasIndex]);
              break;

            case CZGProtectCallIzmType.ProtectOutput:
              // For outputs the file value 1 means the pluses setpoint. A value k of 2 or more
              // means output k - 2. Example: a stored 3 gives protectMeasIndex 2 and outputIndex
              // 1.
              if (protectMeasIndex == 0)
                czgCallIzmList.AddProtectOuputPlusesCallIzm(protect);
              else
              {
                int outputIndex = protectMeasIndex - 1;
                if (outputIndex < 0 || outputIndex >= protect.OutputList.Count)
                  throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementKey, 9, Resources.CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверый_номер_выхода_защиты_);

                czgCallIzmList.AddProtectCallIzm(protect.OutputList[outputIndex]);
              }
              break;
          }
        }
        else if (callIzmType == CZGCallIzmType.SwitchResource)
        {
          // Switch setpoints use a different layout: parameter 6 is the switch number, 7 the
          // setpoint kind, 8 the phase number.
          SwitchCallIzmType switchCallIzmType = (SwitchCallIzmType)czgLoader.ReadElementParameterAsInt(componentName, elementKey, 7, 0);

          int switchIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 6, 0) - 1;
          if (switchIndex >= czgCallIzmList.Owner.SwitchList.Count)
            throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementKey, 6, Resources.CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверный_индекс_переключателя_);

          CZGSwitch czgSwitch = czgCallIzmList.Owner.SwitchList[switchIndex];
          int phaseIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 8, 0) - 1;
          if (phaseIndex >= czgSwitch.PhaseCount)
            throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, elementKey, 8, Resources.CZGCallIzmLoadAlgorithm_4_0_4_0_CreateElements_Неверный_индекс_фазы_переключателя_);

          CZGSwitchPhase phase = czgSwitch.GetPhase(phaseIndex);
          CzgSwitchResourceCallIzm call = null;
          // A Resource setpoint has no point. Every other switch kind reads a 1-based point number
          // from parameter 9.
          if (switchCallIzmType == SwitchCallIzmType.Resource)
            call = new CzgSwitchResourceCallIzm(czgCallIzmList, phase);
          else
          {
            int pointIndex = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 9, 0) - 1;
            call = new CzgSwitchResourceCallIzm(czgCallIzmList, phase, switchCallIzmType, pointIndex);
          }
          // The element is built here rather than by the list, so Add is what puts it in sorted
          // position.
          czgCallIzmList.Add(call);
        }
      }
    }

    /// <summary>
    /// Adds to the base requirements that the switch list must be in the Loaded state, because
    /// CreateElements looks up switches and their phases.
    /// </summary>
    protected override void DefineComponentsRequiredForCreate(CZGConfig czgConfig, IRequiredComponentForLoadAccepter required)
    {
      base.DefineComponentsRequiredForCreate(czgConfig, required);

      required.ComponentWithState(czgConfig.SwitchList, CzgComponentLoadState.Loaded);
    }

    #endregion

  }
}
