using System.Linq;
using System.Collections.Generic;

using Melrevio.CZGLib.ETAL;


namespace Melrevio.CZGLib.CZG2
{
  class CzgSerialProtocolListSaveAlgorithm_4_5_1_1 :
    CzgSerialProtocolListSaveAlgorithm_4_5_0_3
  {
    protected override void
    SaveElementData( IETALElementWriter elementWriter, CzgSerialProtocol element )
    {
      base.SaveElementData( elementWriter, element );

      var dDTSensorProtocol = element as CzgDDTSensorProtocol;

      if( null == dDTSensorProtocol )
        return;

      var doc = elementWriter.DocumentWriter;

      doc.WriteElementParameter( elementWriter.SectionName
                               , elementWriter.ElementKey
                               , 4
                               , element.ProtocolIndex );

      const string DDTSectionKey = "DDTsensorsClients";

      IEnumerable<CzgDDTSensorProtocol> ddtSenserList = dDTSensorProtocol.Owner
                             .OfType<CzgDDTSensorProtocol>();

      // This matches the loader's numbering: the first DDT sensor protocol in the owner's list is
      // 1, whatever plain serial protocols come before it.
      var ddtSensorIndex = ddtSenserList.ToList()
                                        .IndexOf( dDTSensorProtocol ) + 1;;

      doc.WriteElementParameter( DDTSectionKey
                                               , ddtSensorIndex
                                               , 0
                                               , dDTSensorProtocol.TimeOut );

      // NOTE относится к какому DDTSensorProtocol
      var sectionKey = "DDTsensors" + ddtSensorIndex;

      doc.NewComponentPart( sectionKey, "DDTsensors" );
      doc.SetComponentType( sectionKey, "DDTsensorsSettings" );

      // Sensor elements are numbered from 1 in list order, with address, polling resolution and
      // decrease in slots 0 to 2.
      var elementIndex = 1;
      foreach ( var d in dDTSensorProtocol.CzgDDTSensorList )
      {
        doc.WriteElementParameter( sectionKey
                                 , elementIndex
                                 , 0
                                 , d.SensorNetworkAddress );

        doc.WriteElementParameter( sectionKey
                                 , elementIndex
                                 , 1
                                 , d.PollingResolution );

        doc.WriteElementParameter( sectionKey
                                 , elementIndex
                                 , 2
                                 , d.Decrease );

        elementIndex++;
      }
    }
  }
}
