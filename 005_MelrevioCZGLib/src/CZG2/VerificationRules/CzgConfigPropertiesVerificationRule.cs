using System;

using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class CzgConfigPropertiesVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// The limits are inclusive, because the checks use &gt;: a 31-character delivery name
        /// passes and a 32-character one fails.
        /// </summary>
        public const int MaxLenDeliveryName = 31;

        public const int MaxLenProtectedObject = 31;

        /// <summary>
        /// This limit is shared by Name in both version branches and by CubicleName.
        /// </summary>
        public const int MaxLenShkafName = 19;

        /// <summary>
        /// When true, every finding goes through AddWarningMessage instead of AddErrorMessage.
        /// </summary>
        private readonly bool _isARM;

        public CzgConfigPropertiesVerificationRule(bool isARM)
        {
            _isARM = isARM;
        }

        public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // A configuration that is not a CzgConfigBase gets no checks at all.
            var czgBase = czgConfig as CZG.CzgConfigBase;
            if (czgBase == null)
                return;

            var client = czgBase.Client;

            // наименование поставки
            if (string.IsNullOrEmpty(client.DeliveryName))
            {
                // An empty or null value is reported without a resolver.
                if (_isARM)
                    verificationResult.AddWarningMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Не_задано_наименование_поставки_);
                else
                    verificationResult.AddErrorMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Не_задано_наименование_поставки_);
            }
            else
            {
                if (client.DeliveryName.Length > MaxLenDeliveryName)
                {
                    if (_isARM)
                        verificationResult.AddWarningMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Наименование_поставки__превышает_31_символ, GetProblemResolverDeliveryName(czgBase.CzgVersion < (CZGVersion)"4.1.0.0"));
                    else
                        verificationResult.AddErrorMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Наименование_поставки__превышает_31_символ, GetProblemResolverDeliveryName(czgBase.CzgVersion < (CZGVersion)"4.1.0.0"));
                }    
            }

            // защищаемый обьект
            if (string.IsNullOrEmpty(client.ProtectObject))
            {
                if (_isARM)
                    verificationResult.AddWarningMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Не_задан_защищаемый_объект_);
                else
                    verificationResult.AddErrorMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Не_задан_защищаемый_объект_);
            }
            else
            {
                // Follows the delivery name pattern, with its own limit and resolver.
                if (client.ProtectObject.Length > MaxLenProtectedObject)
                {
                    if (_isARM)
                        verificationResult.AddWarningMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Защищаемый_объект__превышает_31_символ, GetProblemResolverProtectedObject(czgBase.CzgVersion < (CZGVersion)"4.1.0.0"));
                    else
                        verificationResult.AddErrorMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Защищаемый_объект__превышает_31_символ, GetProblemResolverProtectedObject(czgBase.CzgVersion < (CZGVersion)"4.1.0.0"));
                }
            }

            if (czgConfig.CzgVersion < (CZGVersion)"4.5.0.7") // версия для ЭРА3
            {
                // наименование шкафа
                if (string.IsNullOrEmpty(client.Name))
                {
                    if (_isARM)
                        verificationResult.AddWarningMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Не_задано_наименование_шкафа_);
                    else
                        verificationResult.AddErrorMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Не_задано_наименование_шкафа_);
                }
                else
                {
                    // GetProblemResolverName always picks the cabinet-name description in this
                    // branch, because the version is below 4.5.0.7.
                    if (client.Name.Length > MaxLenShkafName)
                    {
                        if (_isARM)
                            verificationResult.AddWarningMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Наименование_шкафа__превышает_19_символов, GetProblemResolverName(czgBase));
                        else
                            verificationResult.AddErrorMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Наименование_шкафа__превышает_19_символов, GetProblemResolverName(czgBase));
                    }
                }

                // номер шкафа
                if (client.Num > 65535)
                {
                    // Only the upper bound is tested, so 65536 or more fails. The message shows
                    // the range 0 to ushort.MaxValue, and no resolver is offered.
                    if (_isARM)
                        verificationResult.AddWarningMessage(string.Format(Resources.CzgConfigPropertiesVerificationRule_Verify_Номер_шкафа_должен_быть_в_диапазоне___0___1__, 0, ushort.MaxValue));
                    else
                        verificationResult.AddErrorMessage(string.Format(Resources.CzgConfigPropertiesVerificationRule_Verify_Номер_шкафа_должен_быть_в_диапазоне___0___1__, 0, ushort.MaxValue));
                }

                // уникальный номер
                if (client.UniqueNum > 65535)
                {
                    // Same bound and message format as Num, with no resolver.
                    if (_isARM)
                        verificationResult.AddWarningMessage(string.Format(Resources.CzgConfigPropertiesVerificationRule_Verify_Уникальный_номер_шкафа_должен_быть_в_диапазоне___0___1__, 0, ushort.MaxValue));
                    else
                        verificationResult.AddErrorMessage(string.Format(Resources.CzgConfigPropertiesVerificationRule_Verify_Уникальный_номер_шкафа_должен_быть_в_диапазоне___0___1__, 0, ushort.MaxValue));
                }

                // Returning here skips every check below.
                return;
            }

            // для ЭК
            // наименование терминала
            if (string.IsNullOrEmpty(client.Name))
            {
                if (_isARM)
                    verificationResult.AddWarningMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Не_задано_наименование_терминала);
                else
                    verificationResult.AddErrorMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Не_задано_наименование_терминала);
            }
            else
            {
                if (client.Name.Length > MaxLenShkafName)
                {
                    if (_isARM)
                        verificationResult.AddWarningMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Наименование_терминала__превышает_19_символов, GetProblemResolverName(czgBase));
                    else
                        verificationResult.AddErrorMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Наименование_терминала__превышает_19_символов, GetProblemResolverName(czgBase));
                }
            }

            // наименование шкафа
            if (client.CubicleName.Length > MaxLenShkafName)
            {
                // CubicleName only gets a length check, so an empty cubicle name is not reported.
                // Its resolver always targets CzgConfig2, which matches this branch running only
                // from 4.5.0.7.
                if (_isARM)
                    verificationResult.AddWarningMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Наименование_шкафа__превышает_19_символов, GetProblemResolverCabinetName());
                else
                    verificationResult.AddErrorMessage(Resources.CzgConfigPropertiesVerificationRule_Verify_Длина_поля__Наименование_шкафа__превышает_19_символов, GetProblemResolverCabinetName());
            }

            // заводской номер
            if (client.Num > 65535)
            {
                // In this branch Num is reported as the terminal's factory number, and UniqueNum
                // below uses the cabinet factory number message.
                if (_isARM)
                    verificationResult.AddWarningMessage(string.Format(Resources.CzgConfigPropertiesVerificationRule_Verify_Заводской_номер_терминала_должен_быть_в_диапазоне___0___1__, 0, ushort.MaxValue));
                else
                    verificationResult.AddErrorMessage(string.Format(Resources.CzgConfigPropertiesVerificationRule_Verify_Заводской_номер_терминала_должен_быть_в_диапазоне___0___1__, 0, ushort.MaxValue));
            }

            // уникальный номер шкафа
            if (client.UniqueNum > 65535)
            {
                if (_isARM)
                    verificationResult.AddWarningMessage(string.Format(Resources.CzgConfigPropertiesVerificationRule_Verify_Заводской_номер_шкафа_должен_быть_в_диапазоне___0___1__, 0, ushort.MaxValue));
                else
                    verificationResult.AddErrorMessage(string.Format(Resources.CzgConfigPropertiesVerificationRule_Verify_Заводской_номер_шкафа_должен_быть_в_диапазоне___0___1__, 0, ushort.MaxValue));
            }
        }

        private static CzgConfigVerificationErrorResolver GetProblemResolverDeliveryName(bool _isSerie100)
        {
            return _isSerie100
                ? new DelegateCzgConfigVerificationErrorResolver((CZG.CZGConfig czg) => czg.Client.DeliveryName = czg.Client.DeliveryName.Substring(0, MaxLenDeliveryName),
                                      Resources.CzgConfigPropertiesVerificationRule_GetProblemResolverDeliveryName_Сокращение_наименования_поставки)
                : new DelegateCzgConfigVerificationErrorResolver((CzgConfig2 czg) => czg.Client.DeliveryName = czg.Client.DeliveryName.Substring(0, MaxLenDeliveryName),
                                      Resources.CzgConfigPropertiesVerificationRule_GetProblemResolverDeliveryName_Сокращение_наименования_поставки);
        }

        /// <summary>
        /// Works like GetProblemResolverDeliveryName, but for ProtectObject and
        /// MaxLenProtectedObject.
        /// </summary>
        private static CzgConfigVerificationErrorResolver GetProblemResolverProtectedObject(bool _isSerie100)
        {
            return _isSerie100 ? new DelegateCzgConfigVerificationErrorResolver((CZG.CZGConfig czg) => czg.Client.ProtectObject = czg.Client.ProtectObject.Substring(0, MaxLenProtectedObject),
                                      Resources.CzgConfigPropertiesVerificationRule_GetProblemResolverProtectedObject_Сокращение_наименования_защищаемого_объекта)
                : new DelegateCzgConfigVerificationErrorResolver((CzgConfig2 czg) => czg.Client.ProtectObject = czg.Client.ProtectObject.Substring(0, MaxLenProtectedObject),
                                      Resources.CzgConfigPropertiesVerificationRule_GetProblemResolverProtectedObject_Сокращение_наименования_защищаемого_объекта);
        }

        private static CzgConfigVerificationErrorResolver GetProblemResolverName(CZG.CzgConfigBase czgConfigBase)
        {
            DelegateCzgConfigVerificationErrorResolver result;
            if (czgConfigBase.CzgVersion >= (CZGVersion)"4.1.0.0")
            {
                Action<CzgConfig2> del = czg => czg.Client.Name = czg.Client.Name.Substring(0, MaxLenShkafName);
                result = new DelegateCzgConfigVerificationErrorResolver(del,
                    czgConfigBase.CzgVersion >= (CZGVersion)"4.5.0.7"
                        ? Resources.CzgConfigPropertiesVerificationRule_GetProblemResolverTerminalName_Сокращение_наименования_терминала
                        : Resources.CzgConfigPropertiesVerificationRule_GetProblemResolverShkafName_Сокращение_наименования_шкафа);
            }
            else
            {
                result = new DelegateCzgConfigVerificationErrorResolver(
                    (CZG.CZGConfig czg) => czg.Client.Name = czg.Client.Name.Substring(0, MaxLenShkafName),
                    Resources.CzgConfigPropertiesVerificationRule_GetProblemResolverShkafName_Сокращение_наименования_шкафа);
            }
            return result;
        }

        /// <summary>
        /// Cuts CubicleName to MaxLenShkafName characters and reuses the cabinet-name description.
        /// </summary>
        private static CzgConfigVerificationErrorResolver GetProblemResolverCabinetName()
        {
            return new DelegateCzgConfigVerificationErrorResolver(
                (CzgConfig2 czg) => czg.Client.CubicleName = czg.Client.CubicleName.Substring(0, MaxLenShkafName),
                Resources.CzgConfigPropertiesVerificationRule_GetProblemResolverShkafName_Сокращение_наименования_шкафа);
        }
    }
}
