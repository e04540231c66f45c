using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Version;

using System.Linq;

namespace Melrevio.CZGLib.CZG2
{
  class CzgNetworkLoadAlgorithm_4_5_1_1 :
     CzgNetworkLoadAlgorithm_4_5_0_3
  {
    protected override void
    LoadEthernetSettings( IETALReader           czgLoader
                        , string                sectionName
                        , string                elementKey
                        , CzgTerminalNetworkSettings component )
    {
      base.LoadEthernetSettings( czgLoader, sectionName, elementKey, component );

      for( var ethNo = 0; ethNo < component.EthernetPorts.Count; ethNo++ )
      {
        var ethPort      = component.EthernetPorts[ ethNo ];
        var ethParamKey  = elementKey + ( ethNo + 1 );
        ethPort.IsActiveGateWay = czgLoader.ReadElementParameterAsBool( sectionName, ethParamKey, 3, false );
      }//for
      // If no port is flagged, the first one becomes the active gateway, so a non-empty list
      // always has one; an empty list is left as is.
      if( !component.EthernetPorts.Any( x => x.IsActiveGateWay ) && ( component.EthernetPorts.Count > 0 ) )
        component.EthernetPorts[0].IsActiveGateWay = true;
    }//LoadEthernetSettings
  }//class CzgNetworkLoadAlgorithm_4_5_1_1
}//namespace
