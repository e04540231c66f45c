using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2
{
  class CzgSoftSettingsLoadAlgorithm_4_5_1_0 : CzgSoftSettingsLoadAlgorithm_4_5_0_9
  {
    protected override void
    LoadComponentData( IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent )
    {
      base.LoadComponentData( czgLoader, sectionName, czgComponent );

      var trigueredVal = czgLoader.ReadElementParameterAsInt( sectionName, "ThresholdTrigger", 0, 0 );
      CzgConfig2 owner = OwnerHelper.GetOwner<CzgConfig2>( czgComponent );
      // The stored number is a 1-based position in the owner's programmable values. Example: 2
      // picks ProgrammableValues[1]; 0, or a number past the end, leaves ThresholdTrigger
      // unchanged.
      if ( trigueredVal > 0 && !( owner.ProgrammableValues.Count < trigueredVal ) )
        czgComponent.ThresholdTrigger = owner.ProgrammableValues[ trigueredVal - 1 ];
    }
  }

  class CzgSoftSettingsLoadAlgorithm_4_5_1_1: CzgSoftSettingsLoadAlgorithm_4_5_1_0
  {
    private const string cpLogicEnabledParamName      = "CpLogicEnabled";
    private const string cpLogicPeriodParamName       = "CpLogicRecalculationPeriodMs";
    private const string defaultMenuItemSubNumParamName = "DefaultMenuItemNum";
    /// <summary>
    /// Programmable values must reach the Loaded state before this runs, because the inherited
    /// trigger lookup indexes into them.
    /// </summary>
    protected override void DefineComponentsRequiredForLoad( CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required )
    {
      base.DefineComponentsRequiredForLoad( czgConfig, required );
      required.ComponentWithState( czgConfig.ProgrammableValues, CzgComponentLoadState.Loaded );
    }

    protected override void
    LoadComponentData( IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent )
    {
      base.LoadComponentData( czgLoader, sectionName, czgComponent );

      // Missing parameters fall back to true, 100 and 0; the menu item number is read from slot 1,
      // not 0.
      czgComponent.CPLogicEnabled               = czgLoader.ReadElementParameterAsBool( sectionName, cpLogicEnabledParamName, 0, true );
      czgComponent.CpLogicRecalculationPeriodMs = czgLoader.ReadElementParameterAsInt ( sectionName, cpLogicPeriodParamName, 0, 100 );
      czgComponent.DefaultMenuItemSubNum        = czgLoader.ReadElementParameterAsInt ( sectionName, defaultMenuItemSubNumParamName, 1, 0 );
    }

  }//class
}//namespace
