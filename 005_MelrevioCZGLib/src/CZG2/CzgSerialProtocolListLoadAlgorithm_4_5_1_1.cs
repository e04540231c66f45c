using System.Linq;

using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZGFileIO;

using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2
{
  class CzgSerialProtocolListLoadAlgorithm_4_5_1_1 :
    CzgSerialProtocolListLoadAlgorithm_4_5_0_2
  {
    protected override void
    CreateElements( IETALSectionReader componentReader, CzgSerialProtocolList component )
    {
      var protocolListInLzg = component.Owner.LZGConfig.ProgramProtocols;

      component.Clear();

      1.UpTo( componentReader.GetElementsCount() )
       .Each( elementKey => {

        var elementReader = componentReader.Element( elementKey );

        // Slot 0 is checked against the range 1..ProgramProtocols.Count with the given message,
        // then turned into a 0-based index. Example: 3 selects protocolListInLzg[2].
        var protocolIndex = CZGLoadChecking
                            .WithCheckingInRange(  elementReader.Parameter( 0 ), 1, protocolListInLzg.Count, "Protocol in LZG NOT found!" )
                            .AsInt(0) - 1;

        var lzgProgramProtocol = protocolListInLzg[ protocolIndex ];

        // The second argument counts protocols already added for the same LZG protocol, so the
        // first one gets 0 and the next gets 1.
        var protocol = lzgProgramProtocol.IsDDTSensor
                       ? new CzgDDTSensorProtocol( lzgProgramProtocol
                                                 , component.Where( p => p.LzgProgramProtocol == lzgProgramProtocol )
                                                            .Count() )
                       : new CzgSerialProtocol( lzgProgramProtocol
                                              , component.Where( p => p.LzgProgramProtocol == lzgProgramProtocol )
                                                         .Count() );

        component.Add( protocol );
      });
    }

    protected override void
    LoadElementData( IETALElementReader elementReader, CzgSerialProtocol element )
    {
      base.LoadElementData( elementReader, element );

      var dDTSensorProtocol = element as CzgDDTSensorProtocol;

      if ( null == dDTSensorProtocol )
        return;

      element.ProtocolIndex = elementReader.ParameterAsInt( 4 );

      var ddtsenserList = element.Owner.OfType<CzgDDTSensorProtocol>().ToList();

      // n is this protocol's 1-based position among DDT sensor protocols only, the same numbering
      // the save algorithm uses.
      var ddtSensorIndex = ddtsenserList.IndexOf( dDTSensorProtocol ) + 1;

      IETALSectionReader clientSettingsSection = elementReader.DocumentReader.Section( "DDTsensorsClients" );

      // 20 is passed as the fallback timeout.
      dDTSensorProtocol.TimeOut = clientSettingsSection.Element( ddtSensorIndex )
                                                       .ParameterAsInt( 0, 20 );

      var sectionKey = "DDTsensors" + ddtSensorIndex;
      IETALSectionReader sensorsSection = elementReader.DocumentReader.Section( sectionKey );

      foreach( var key in sensorsSection.GetElementsKeys())
      {
        var sensor = new CzgDDTSensor();
        dDTSensorProtocol.CzgDDTSensorList.AddSensor( sensor );
        // Each stored key adds one sensor. Its address falls back to the sensor's Index, polling
        // resolution to true, and decrease to 20.
        sensor.SensorNetworkAddress = sensorsSection.Element( key )
                                                    .ParameterAsInt( 0, sensor.Index );
        sensor.PollingResolution = sensorsSection.Element( key )
                                                 .ParameterAsBool( 1, true );
        sensor.Decrease = sensorsSection.Element( key )
                                        .ParameterAsInt( 2, 20 );
      }
    }
  }
}
