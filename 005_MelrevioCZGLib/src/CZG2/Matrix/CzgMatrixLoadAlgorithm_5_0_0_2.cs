/*
 * After the inherited after-values step, reads one more bool at paramIndex, advances it, and
 * assigns it to both StartRecordEthernetTrafficEnabled and RegistratorJournalEnabled.
 */
namespace Melrevio.CZGLib.CZG2.Matrix
{
	internal class CzgMatrixLoadAlgorithm_5_0_0_2 : CzgMatrixLoadAlgorithm_4_5_0_9
	{
		protected override void LoadImosPropertiesAfterMatrixValues( ETAL.IETALElementReader elementReader, CzgImos2 imos, ref int paramIndex )
		{
			base.LoadImosPropertiesAfterMatrixValues( elementReader, imos, ref paramIndex );
			imos.StartRecordEthernetTrafficEnabled = imos.RegistratorJournalEnabled = elementReader.ParameterAsBool( paramIndex++ );
		}
	}
}
