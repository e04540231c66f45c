using System.Globalization;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Protects
{
  internal class CZGCallIzmSaveAlgorithm_4_0_4_0 : CZGCallIzmSaveAlgorithm
  {
    #region Overrides of CZGCallIzmSaveAlgorithm

    protected override void SaveElementData(IETALElementWriter elementWriter, CZGCallIzm element)
    {
      IETALWriter elementDocumentWriter = elementWriter.DocumentWriter;

      string sectionName = elementWriter.SectionName;
      string elementKey = elementWriter.ElementKey;

      CZGCallIzm czgCallIzm = element;

      elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 0, czgCallIzm.Name);
      // The title is wrapped in quotes, and the loader strips exactly one quote from each end.
      elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 1, 
                                                  string.Format(CultureInfo.InvariantCulture, "\"{0}\"", czgCallIzm.LcdTitle));

      // Parameters 2 to 4 are always the literal "r". The shown loader does not read them.
      elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 2, "r");
      elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 3, "r");
      elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 4, "r");

      // The kind is written as an integer at parameter 5, where the loader reads it first to
      // choose how to build the element.
      elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 5, (int)czgCallIzm.CallIzmType);

      #region Сохранение уставки телеизмерения в соответствии с её видом

      if (czgCallIzm.CallIzmType == CZGCallIzmType.Analog)
      {
        CZGAnalogCallIzm analogCallIzm = (CZGAnalogCallIzm) czgCallIzm;

        elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 6, analogCallIzm.SmoothCoeff);
        // The vector is written as Index + 1, and the loader subtracts 1 and range-checks it.
        elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 7, analogCallIzm.Vector.Index + 1);
        elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 8, (int) analogCallIzm.VectorModuleUnitType);
        elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 9, (int)analogCallIzm.VectorMeasuringType);
      }
      else if (czgCallIzm.CallIzmType == CZGCallIzmType.Protect)
      {
        CZGProtectCallIzm protectCallIzm = (CZGProtectCallIzm)czgCallIzm;
        elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 6, protectCallIzm.SmoothCoeff);
        // The protection number at 7 and the protect setpoint kind at 8 are shared by all three
        // protect setpoint kinds.
        elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 7, protectCallIzm.Protect.Index + 1);
        elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 8, (int) protectCallIzm.ProtectCallIzmType);
        if (protectCallIzm.ProtectCallIzmType == CZGProtectCallIzmType.ProtectMeasuring)
        {
          CzgProtectMeasuringCallIzm protectMeasCallIzm = (CzgProtectMeasuringCallIzm)protectCallIzm;
          elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 9, protectMeasCallIzm.ProtectMeasuring.Index + 1);
        }
        else if (protectCallIzm.ProtectCallIzmType == CZGProtectCallIzmType.ProtectOutput)
        {
          CzgProtectOutputCallIzm protectOutputCallIzm = (CzgProtectOutputCallIzm)protectCallIzm;
          // The pluses setpoint is written as 1 and a real output as Index + 2, so that output 0
          // is stored as 2. This is the reverse of the loader's mapping.
          int idx = protectOutputCallIzm.Pluses ? 1 : protectOutputCallIzm.ProtectOutput.Index + 2;
          elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 9, idx);
        }
        else if (protectCallIzm.ProtectCallIzmType == CZGProtectCallIzmType.ProtectInput)
        {
          CzgProtectInputCallIzm protectInputCallIzm = (CzgProtectInputCallIzm)protectCallIzm;
          elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 9, protectInputCallIzm.ProtectInput.Index + 1);
          // The phase index is written 1-based, and parameters 11 and 12 carry the module unit
          // type and the measuring type.
          elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 10, protectInputCallIzm.ProtectInputPhaseIndex + 1);

          elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 11, (int)protectInputCallIzm.ProtectInputModuleUnitType);
          elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 12, (int)protectInputCallIzm.MeasuringType);
        }
      }
      else if (czgCallIzm.CallIzmType == CZGCallIzmType.SwitchResource)
      {
        CzgSwitchResourceCallIzm switchResourceCallIzm = (CzgSwitchResourceCallIzm)czgCallIzm;
        // Switch number, switch setpoint kind and phase number take positions 6 to 8, matching
        // what the loader reads for switches.
        elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 6, switchResourceCallIzm.Switch.Index + 1);
        elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 7, (int)switchResourceCallIzm.SwitchCallIzmType);
        elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 8, switchResourceCallIzm.SwitchPhase.IndexInTheSwitch + 1);

        // The point and current unit are written only for the table kinds; every other switch kind
        // writes nothing at 9 and 10.
        if ((switchResourceCallIzm.SwitchCallIzmType == SwitchCallIzmType.OffTable) ||
            (switchResourceCallIzm.SwitchCallIzmType == SwitchCallIzmType.OnTable))
        {
          elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 9, switchResourceCallIzm.PointIndex + 1);
          elementDocumentWriter.WriteElementParameter(sectionName, elementKey, 10, (int)switchResourceCallIzm.CurrentMeasuringUnit);
        }
      }

      #endregion
    }

    #endregion
  }
}
