/*
 * Extends the inherited matrix-row load by reading FS address names from parameters 7 and 18, a
 * protection group from parameter 16 and, for protect-calculated signals, an IEC name from
 * parameter 17.
 */
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	class CzgMatrixLoadAlgorithm_4_3_0_0 : CzgMatrixLoadAlgorithm_4_2_0_0
	{
		protected override void LoadImosProperties( ETAL.IETALElementReader elementReader, CzgImos2 imos, CzgConfig2 czgConfig )
		{
			base.LoadImosProperties( elementReader, imos, czgConfig );

			imos.FSAddress_Param.Ru = elementReader.ParameterAsString( 7 );
			imos.FSAddress_Param.En = elementReader.ParameterAsString( 18);

			// Parameter 16 is 1-based, so a stored 0 gives -1 and leaves ProtectionGroup as the
			// base set it.
			int groupIndex = elementReader.ParameterAsInt( 16 ) - 1;
			if ( groupIndex.InRange( 0, czgConfig.ProtectGroupList.Count - 1 ) )
				imos.ProtectionGroup = czgConfig.ProtectGroupList[ groupIndex ];

			if ( imos.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ProtectCalculatedSignal )
			{
				imos.Iec61860Name = elementReader.Parameter( 17 ).AsString();
			}
		}

		protected override void DefineComponentsRequiredForLoad( CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required )
		{
			base.DefineComponentsRequiredForLoad( czgConfig, required );
			required.ComponentWithState( czgConfig.ProtectGroupList, CZG.CzgComponentLoadState.ElementsCreated );
		}
	}
}
