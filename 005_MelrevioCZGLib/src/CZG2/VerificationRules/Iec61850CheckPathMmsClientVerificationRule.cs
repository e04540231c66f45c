using System.Linq;
using IEC61850TreeModel.Classes.IEC61850Project;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
	/// <summary>
	/// Проверка уникальности путей клиента MMS
	/// </summary>
	class Iec61850CheckPathMmsClientVerificationRule : CzgConfigVerificationRule
	{
		public sealed override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
		{
			var checkedCzgConfig = czgConfig as CzgConfig2;
			if (checkedCzgConfig != null && checkedCzgConfig.CzgVersion >= "4.5.0.9")
			{
				var mmsClient = checkedCzgConfig.MmsClientSettings?.MMSClient;
				if (mmsClient == null)
					return;

				var allPaths = mmsClient.GetAllMMSFcda().Select(mms => mms.Path).ToArray();
				// A duplicate shrinks the distinct count: for the paths a, b, a, the distinct
				// count is 2 against a total of 3.
				if (allPaths.Distinct().Count() != allPaths.Count())
					verificationResult.AddErrorMessage(Resources.ErrorIec61850MmsClientSamePath);
			}
		}
	}
}
