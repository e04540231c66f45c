using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Класс для проверки конфигурации параметров конфигурации на выбор источника управления оборудованием
    /// </summary>
    class CzgConfigControlModeSourceVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// Выполняет проверку шлюза на выбор источника управления оборудованием.
        /// </summary>
        /// <param name="czgConfig">Конфигурационный файл</param>
        /// <param name="verificationResult">Результат проверки, в который добавляются найденные ошибки</param>
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // The cast assumes this rule is only run on CzgConfig2 instances; any other ICzgConfig
            // implementation throws InvalidCastException here.
            CzgConfig2 configuration = (CzgConfig2)czgConfig;
            // The error applies only in Imos control mode; other modes pass even with no
            // local-control signal chosen.
            if (configuration.ControlModeSource.ControlMode == CzgControlSourceMode.Imos && configuration.ControlModeSource.LocalControlImos == null)
            {
                // The message carries no target object (null), and the two flags are false.
                verificationResult.AddErrorMessage(Resources.CzgConfigControlModeSourceVerificationRule_LocalControlModeNotSelected, null, false, false);
            }
        }
    }
}
