/*
 * After the base loaders, reads language-dependent texts through ReadNamedParameterFromResource.
 * Name is read at position 0, and the FS address at position 7 goes into the same FSAddress_Param
 * that the 4_5_0_8 loader filled, before CheckLanguage runs.
 */
using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	internal class CzgMatrixLoadAlgorithm_4_5_0_9 : CzgMatrixLoadAlgorithm_4_5_0_8
	{
		protected override void LoadImosProperties(IETALElementReader elementReader, CzgImos2 imos, CzgConfig2 czgConfig)
		{
			base.LoadImosProperties(elementReader, imos, czgConfig);
			elementReader.ReadNamedParameterFromResource(0, String.Empty, imos.Name_Param);
			elementReader.ReadNamedParameterFromResource(7, String.Empty, imos.FSAddress_Param);
			imos.FSAddress_Param.CheckLanguage();
		}

		protected override void LoadImosPropertiesAfterMatrixValues(IETALElementReader elementReader, CzgImos2 imos, ref int paramIndex)
		{
			base.LoadImosPropertiesAfterMatrixValues(elementReader, imos, ref paramIndex);
			// The 4_5_0_6 base has just moved paramIndex past its five slots, so paramIndex - 5 is
			// the first name slot and paramIndex - 2 is the fourth. The fourth is read into a new
			// object that nothing keeps.
			elementReader.ReadNamedParameterFromResource((paramIndex - 5), string.Empty, imos.OscillographyControlSignalName_Param);
			elementReader.ReadNamedParameterFromResource((paramIndex - 2), string.Empty, new LangStringParameter(string.Empty, string.Empty, string.Empty, null));
		}
	}
}
