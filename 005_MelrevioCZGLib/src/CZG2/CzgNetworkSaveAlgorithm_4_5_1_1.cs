using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.CZG2
{
  class CzgNetworkSaveAlgorithm_4_5_1_1 :
     CzgNetworkSaveAlgorithm_4_5_0_3
  {
    protected override void
    SaveEthernetSettings( IETALWriter czgSaver, string componentName, string eth, CzgNetwork czgComponent )
    {
      base.SaveEthernetSettings( czgSaver, componentName, eth, czgComponent );

      var cont = czgComponent.Owner.Soft.TerminalNetworkSettings;
      for( var ethNo = 0; ethNo < cont.EthernetPorts.Count; ethNo++ )
      {
        var ethPort = cont.EthernetPorts[ ethNo ];
        var ethParam = eth + ( ethNo + 1 );
        // The flag is stored as the text "1" or "0".
        czgSaver.WriteElementParameter( componentName, ethParam, 3, ethPort.IsActiveGateWay ? "1" : "0" );
      }//for
    }//SaveEthernetSettings
  }
}
