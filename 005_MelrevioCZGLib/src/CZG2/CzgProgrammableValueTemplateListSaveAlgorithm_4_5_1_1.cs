using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
  class CzgProgrammableValueTemplateListSaveAlgorithm_4_5_1_1
   : CzgElementListComponentSaveAlgorithm<CzgProgrammableValueTemplateList, CzgProgrammableValue>
  {
    protected override void
    SaveElementData(IETALElementWriter elementWriter, CzgProgrammableValue element)
    {
      string sectName = element.Owner.ComponentName;
      IETALWriter docW = elementWriter.DocumentWriter;
      // Element keys are 1-based, so the element at Index 0 is written under key 1.
      int index = element.Index + 1;

      docW.WriteElementParameter(sectName, index, 0, element.Name_Param.Ru);
      docW.WriteElementParameter(sectName, index, 1, element.Name_Param.En);
      docW.WriteElementNamedParameterToResource( sectName, index, 0, element.Name_Param );

      docW.WriteElementParameter( sectName, index, 5, element.Threshold );
      docW.WriteElementParameter( sectName, index, 6, element.ReleaseThreshold );
      docW.WriteElementParameter( sectName, index, 7, element.StartImpulseVoltage );
      docW.WriteElementParameter( sectName, index, 8, element.RestartImpulseVoltage);
      docW.WriteElementParameter( sectName, index, 9, element.CurrentDuration );
      docW.WriteElementParameter( sectName,index,10, element.CurrentAmp );
      docW.WriteElementParameter( sectName,index,11, element.TriggeredCurrent );
      docW.WriteElementParameter( sectName,index,12, element.UnTriggeredCurrent );
      // The enum is stored as an int, and the loader casts it back.
      docW.WriteElementParameter( sectName,index,20, (int)element.Type);


    }
  }
}
