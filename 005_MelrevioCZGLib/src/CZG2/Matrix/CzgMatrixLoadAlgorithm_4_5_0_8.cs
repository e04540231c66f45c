/*
 * Adds the FS address after the base reads: Ru comes from parameter 7 and En from parameter 18,
 * the positions the 4_3_0_0 saver writes, and the pair then goes through CheckLanguage.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	internal class CzgMatrixLoadAlgorithm_4_5_0_8 : CzgMatrixLoadAlgorithm_4_5_0_7
	{
		protected override void LoadImosProperties(IETALElementReader elementReader, CzgImos2 imos, CzgConfig2 czgConfig)
		{
			base.LoadImosProperties(elementReader, imos, czgConfig);
			
			imos.FSAddress_Param.Ru = elementReader.ParameterAsString(7, String.Empty);
			imos.FSAddress_Param.En = elementReader.ParameterAsString(18, String.Empty);
			imos.FSAddress_Param.CheckLanguage();
		}
	}
}
