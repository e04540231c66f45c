namespace Melrevio.CZGLib.CZG2.Matrix
{
	class CzgMatrixSaveAlgorithm_5_0_0_2 : CzgMatrixSaveAlgorithm_4_5_0_9
	{
		/// <summary>
		/// Derives from 4_5_0_9 rather than 4_5_1_3, so the trailing flag follows 4_5_0_9's layout.
		/// </summary>
		protected override void SaveImosPropertiesAfterMatrixValues( ETAL.IETALElementWriter elementWriter, ref int paramIndex, CzgImos2 imos )
		{
			base.SaveImosPropertiesAfterMatrixValues( elementWriter, ref paramIndex, imos );
			ETAL.IETALWriter iw = elementWriter.DocumentWriter;
			iw.WriteElementParameter( elementWriter.SectionName, elementWriter.ElementKey, paramIndex++, imos.StartRecordEthernetTrafficEnabled );
		}
	}
}
