using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;

using Syrotec.AltFXtension;

using System;

namespace Melrevio.CZGLib.CZG2
{
  class CzgProgrammableValueTemplateListLoadAlgorithm_4_5_1_1 :
    CzgElementListComponentLoadAlgorithm2< CzgProgrammableValueTemplateList, CzgProgrammableValue >
  {
    protected override void
    CreateElements( IETALSectionReader componentReader, CzgProgrammableValueTemplateList component )
    {
      // Clearing drops the values seeded from the LZG config, so the element count matches the
      // file exactly.
      component.ClearAll();
      var count   = componentReader.GetElementsCount();
      count.Times( () => component.AddValue( new CzgProgrammableValue() ) );
    }

    protected override void
    LoadElementData( IETALElementReader elementReader, CzgProgrammableValue element )
    {
      // Slots 0 and 1 fill the Ru and En strings first; the named resource read right after can
      // overwrite the name parameter.
      element.Name_Param.Ru              = elementReader.ParameterAsString( 0 );
      element.Name_Param.En              = elementReader.ParameterAsString( 1 );
      elementReader.ReadNamedParameterFromResource( 0, string.Empty, element.Name_Param );
      element.Threshold                  = elementReader.ParameterAsInt   ( 5 );
      element.ReleaseThreshold           = elementReader.ParameterAsInt   ( 6 );
      element.StartImpulseVoltage        = elementReader.ParameterAsInt   ( 7 );
      element.RestartImpulseVoltage      = elementReader.ParameterAsInt   ( 8 );
      element.CurrentDuration            = elementReader.ParameterAsInt   ( 9 );
      element.CurrentAmp                 = elementReader.ParameterAsInt   ( 10 );
      // Slots 11 and 12 are read as double to match the properties.
      element.TriggeredCurrent           = elementReader.ParameterAsDouble( 11 );
      element.UnTriggeredCurrent         = elementReader.ParameterAsDouble( 12 );
      // Slot 20 holds the template type as its integer value.
      element.Type                       = (TemplateType)elementReader.ParameterAsInt( 20 );
    }
  }
}
