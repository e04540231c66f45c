using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.VerificationRules;
using Melrevio.CZGLib.CZG.VerificationRules;

namespace Melrevio.CZGLib.CzgVerification
{
    /// <summary>
    /// Выполняет проверку CZG конфигурации.
    /// </summary>
    public sealed class CzgConfigVerifier
    {
        /// <summary>
        /// Набор проверок конфигурации 0.6 и выше.
        /// </summary>
        private readonly CzgConfigVerificationRule[] m_VerificationRules_v06 = new CzgConfigVerificationRule[]
        {
            new CheckForUnsupportedProtects(), //Проверка списка защит, для которых поддерживаются остальные проверки
            new ProtectInputsMustBeBinded(), // Нужные входы задействованных защит должны быть соединены
            new ProtectSettingsUnitShouldBeCorrect(), //Проверка единиц измерения уставок
            new ProtectExecutionPeriodCorrect(), //Проверка периодов выполнения
            new CZG2.VerificationRules.ProtectUstavkaValueMustBeInRange(), // Значения уставок задействованных защит должны быть в заданном диапазоне
            new CzgConfigPropertiesVerificationRule(false), //Правила проверки свойств конфигурации
            new CzgConfigPropertiesNameVerificationRule(), //Проверка информации о конфигурации (поля, заполняемые при создании)
            new CzgConfigOscillographySettingsVerificationRule(), //Проверка установленных параметров регистратора
            new CzgConfigFlashVerificationRule(), //Правила проверки данных по Flash памяти       
            new CzgConfigMatrixOffVerificationRule(), //Проверка отключения матрицы по умолчанию
            new CzgConfigDataSetsVerificationRule(), //Проверка набора данных
            new CzgConfigSettingsSetVerificationRule(), // Проверка установленных доп. комплектов уставок
            new CzgConfigEthernetPortsVerificationRule(), //Проверка Ethernet-портов
            new CzgConfigModbusClientsVerificationRule(), //Проверка Modbus клиентов
            new CalculatedMeasuringsVerificationRule(), //Проверка расчетных измерений
            new CheckDeviceNameFor61850VerificationRule(), //Проверка уникальности предоставляемых ЦУ имен устройств в системе.
            new Iec61850AnalogDataSetsVerificationRule(false), //Проверка предоставляемых АЦУ
            new Iec61850DiscreteDataSetsVerificationRule(false), //Проверка предоставляемых ТС
            new Iec61850OutGooseVerificationRule(), //Проверка предоставляемых ГО
            new Iec61850InGooseVerificationRule(false), // Проверка принимаемых ГС
            new Iec61850SampledValuesVerificationRule(), //Проверка SampledValues
            new Iec61850CheckPathMmsClientVerificationRule(), //Проверка использования в АЦУ/ТС выдаваемых протоколом IEC61850-8-1 (MMS) данных
            new IdVerificationRule(), //Проверка уникальности полей ID во всей конфигурации
            new CzgConfigChainsVerificationRule(false), //Проверка конфигурации цепей
            new CzgConfigSampledValueBlockDependenciesVerificationRule(), //Правила Проверки ТТ и ТН на вход модулей sv
            new ModbusTCPVerificationRule(), // Проверка заданных параметров клиентов ModBusTCP и их использование
            new ModbusTCPClientVerificationRule(false), // Проверка заполнения регистров векторов и ТН в ModbusTCP_Client
            new ModbusRTUClientVerificationRule(false), // Проверка заполнения регистров векторов и ТН в ModbusRTU_Client
            new SNTPProtocolVerificationRule(), // Правила проверки протокола SNTP
            new FunctionalCodeVerificationRule(), //Проверка корректности задания кодов МЭК
            new CzgUserDataVerificationRule(), //Проверка назначения прибора
            new BlockReportVerificationRule(), //Проверка корректности протокола блока связи
            new InterfaceSwitchingVerificationRule(), //Проверка коммутации ПО интерфейсам
            new SwitchResourceVerificationRule(), //Проверка ресурса выключателя
            new TestRelayVerificationRule(), //Проверка параметров выходного реле “Работа”.
            new HardTimeSyncSettingsVerificationRule(), //Проверка наличия режима старший-младший у срочной синхронизации времени при использовании ПО Упаск
            new FraquencyGroupVerificationRule(), //Проверка групп по частоте   
            new CzgConfigCalcMeasureVerificationRule(), //Проверка расчетных каналов
            new CzgConfigImosVerificationRule(),
            new CzgConfigSwitchControlVerificationRule(), //Проверка конфигурации выключателей
            new CzgConfigBlocksVerificationRule(), //Правила проверки настроек блоков.
            new CzgConfigMnemopictVerificationRule(), //Правила проверки мнемосхем
            new CzgConfigMnemopictImagesVerificationRule(false), //Правила проверки мнемосхемы и изображений
            new CzgLogicElementVerificationRule(), //Правила проверки логических элементов.        
            new CzgConfigProtocolVerificationRule(), //Проверка настроек протоколов
            new CzgConfigOscillographySliceSizeVerificationRule(), //Проверка Осциллограмм 110 подстанций
            new CzgConfigControlModeSourceVerificationRule(), //Проверка источника Режима управления выключателем
            new CzgConfigRegistratorVerificationRule(), //Правила проверки регистратора;
            new SoftwareSynchronizationVerificationRule(), //Проверка наличия WAIT  TimeSet при использовании ПО Упаск
            new ProjectParametersVerificationRule(), //Проверка наличия в проекте параметров, нужных для расчетов
            new UPASKParametersVeryficationRule(), //Проверка правильности записи при конфигурировании с USPD
            new CzgControlPermissionVerificationRule(), //Правила проверки входов разрешения перехода на управление с АРМ
            new CzgWaveFaultLocationVerificationRule(), //Проверка входов модуля обратного хода ДФОВ.
            new CzgVectorGroupCorrectorVerificationRule(), //Проверка группового корректора векторов.
            new CzgElectricityMeteringVerificationRule(), //Проверка устройства учета электроэнергии.
            new CzgSCycleSignalsVerificationRule(), //Проверка входов программных циклов
            new CzgMeasurementLoggerVerificationRule(), //Проверка регистратора измерений
            new CzgIec60870_5_104VerificationRule(), //Проверка кодов 104 протокола
            new PresenceSlowLogicVerification(), //Проверка наличия медленной логики
            new CzgConfigSvVerificationRule(), //Проверка настроек SV
            new CzgProtectVersionsVerificationRule() //Проверка версий защит
        };

        /// <summary>
        /// Набор проверок конфигурации v05.
        /// </summary>
        private readonly CzgConfigVerificationRule[] m_VerificationRules_v05 = new CzgConfigVerificationRule[]
        {
            new NecessaryProtectInputsMustBeBinded(),
            new ProtectInputMustBeBindedOnAppropriateVectorType(),
            new CZG.VerificationRules.ProtectUstavkaValueMustBeInRange(),
            new RealVectorsShouldBeInOrderWithRealChains(),
            new CzgConfigPropertiesVerificationRule(false),
            new VectorGroupsOrderedRule(),
            new CzgConfigBlocksVerificationRule(),
        };

        /// <summary>
        /// Набор проверок конфигурации 0.6 и выше для загрузки с АРМа
        /// </summary>
        private readonly CzgConfigVerificationRule[] m_ARMVerificationRules_v06 = new CzgConfigVerificationRule[]
        {
            new ProtectInputsMustBeBinded(), // Нужные входы задействованных защит должны быть соединены 
            new CZG2.VerificationRules.ProtectUstavkaValueMustBeInRange(), // Значения уставок задействованных защит должны быть в заданном диапазоне
            new ProtectExecutionPeriodCorrect(), // Проверка периодов выполнения
            new CzgConfigPropertiesVerificationRule(true), //Проверка информации о конфигурации
            new CzgConfigFlashVerificationRule(), // Правила проверки данных по Flash памяти
            new CzgConfigMatrixOffVerificationRule(), // Проверка отключения матрицы по умолчанию
            new CzgConfigDataSetsVerificationRule(), // Проверка набора данных
            new CzgConfigSettingsSetVerificationRule(), // Проверка установленных доп. комплектов уставок
            new CzgConfigEthernetPortsVerificationRule(), // Проверка Ethernet-портов
            new CzgConfigModbusClientsVerificationRule(), // Проверка Modbus-клиентов
            new CalculatedMeasuringsVerificationRule(), // Проверка расчетных измерений
            new CheckDeviceNameFor61850VerificationRule(), //Проверка уникальности предоставляемых ЦУ имен устройств в системе.
            new Iec61850AnalogDataSetsVerificationRule(true), // Проверка предоставляемых АЦУ
            new Iec61850DiscreteDataSetsVerificationRule(true), // Проверка предоставляемых ТС
            new Iec61850OutGooseVerificationRule(), // Проверка предоставляемых ГО
            new Iec61850InGooseVerificationRule(true), // Проверка принимаемых ГС
            new Iec61850SampledValuesVerificationRule(), //Проверка SampledValues
            new ModbusTCPClientVerificationRule(true), // Проверка заполнения регистров векторов и ТН в Modbus-клиенте
            new ModbusRTUClientVerificationRule(true), // Проверка заполнения регистров векторов и ТН в Modbus-клиенте
            new SNTPProtocolVerificationRule(), // Правила проверки протокола SNTP
            new BlockReportVerificationRule(), // Проверка корректности протокола блока связи
            new CzgUserDataVerificationRule(), // Проверка назначения прибора
            new InterfaceSwitchingVerificationRule(), // Проверка коммутации ПО интерфейсам
            new HardTimeSyncSettingsVerificationRule(), // Проверка наличия режима старший-младший у срочной синхронизации времени при использовании ПО Упаск
            new IdVerificationRule(), // Проверка уникальности полей ID во всей конфигурации
            new CzgConfigChainsVerificationRule(true), // Проверка конфигурации цепей
            new CzgLogicElementVerificationRule(), // Правила проверки логических элементов.
            new CzgConfigSwitchControlVerificationRule(), //Проверка конфигурации выключателей
            new CzgConfigProtocolVerificationRule(), // Проверка настроек протоколов
            new CzgConfigOscillographySliceSizeVerificationRule(), // Проверка осциллограмм 110 подстанций
            new CzgConfigMnemopictImagesVerificationRule(true), // Правила проверки мнемосхемы и изображений
            new CzgConfigRegistratorVerificationRule(), // Правила проверки регистратора
            new SoftwareSynchronizationVerificationRule(), // Проверка наличия WAIT  TimeSet при использовании ПО Упаск
            new CzgControlPermissionVerificationRule(), // Правила проверки входов разрешения перехода на управление с АРМ
            new CzgWaveFaultLocationVerificationRule(), // Проверка входов модуля обратного хода ДФОВ.
            new CzgVectorGroupCorrectorVerificationRule(), // Проверка группового корректора векторов.
            new CzgSCycleSignalsVerificationRule(), // Проверка входов программных циклов

            new UPASKParametersVeryficationRule(), // Проверка правильности записи при конфигурировании с USPD
            new CzgElectricityMeteringVerificationRule(), // Проверка устройства учета электроэнергии.
            new PresenceSlowLogicVerification(), //Проверка наличия медленной логики
            new CzgConfigSampledValueBlockDependenciesVerificationRule(),//Правила Проверки ТТ и ТН на вход модулей sv
        };


        /// <summary>
        /// Набор проверок конфигурации v05 для загрузки с АРМа
        /// </summary>
        private readonly CzgConfigVerificationRule[] m_ARMVerificationRules_v05 = new CzgConfigVerificationRule[]
        {
            new NecessaryProtectInputsMustBeBinded(),
            new ProtectInputMustBeBindedOnAppropriateVectorType(),
            new CZG.VerificationRules.ProtectUstavkaValueMustBeInRange(),
            new CzgConfigPropertiesVerificationRule(true),
        };
        private IEnumerable<CzgConfigVerificationRule> GetVerificationRules(ICzgConfig czgConfig)
        {
            // Any configuration type ordered below v06 uses the v05 rules; v06 and every later
            // type use the v06 set.
            return czgConfig.ConfigType < CzgConfigType.v06_Cf_Target_FreqIndependent ? m_VerificationRules_v05 : m_VerificationRules_v06;
        }

        private IEnumerable<CzgConfigVerificationRule> GetVerificationRulesForARM(ICzgConfig czgConfig)
        {
            // Same version split as the full check, but with the shorter rule sets used when
            // uploading from the operator workstation.
            return czgConfig.ConfigType < CzgConfigType.v06_Cf_Target_FreqIndependent ? m_ARMVerificationRules_v05 : m_ARMVerificationRules_v06;
        }

        /// <summary>
        /// Выполнить проверку конфигурации czgConfig
        /// </summary>
        /// <param name="czgConfig">Проверяемая конфигурация</param>
        public CzgConfigVerificationResult Verify(ICzgConfig czgConfig)
        {
            // Checked up front, because the version lookup below reads ConfigType from the
            // configuration.
            if (czgConfig == null) throw new ArgumentNullException("czgConfig");

            // The rule arrays are instance fields, so each verifier makes its own rule objects and
            // reuses them for every call.
            IEnumerable<CzgConfigVerificationRule> verificationRules = GetVerificationRules(czgConfig);
            // Each call gets a fresh result, so messages from earlier checks never carry over.
            CzgConfigVerificationResult result = new CzgConfigVerificationResult();

            // Rules run in array order, and that order is the order of messages in the result.
            foreach (CzgConfigVerificationRule verificationRule in verificationRules)
            {
                try
                {
                    // Every rule adds to the same result object, so one rule's messages can't be
                    // told apart from another's except by their text.
                    verificationRule.Verify(czgConfig, result);
                }
                catch (Exception ex)
                {
                    // A rule that throws is logged and reported as an error, and the loop goes on;
                    // any messages it added before failing remain in the result.
                    czgConfig.Logger.Info(verificationRule + ex.Message);
                    result.AddErrorMessage(verificationRule + ex.Message);
                }
            }

            // An empty result means that no rule added anything and none of them threw.
            return result;
        }

        /// <summary>
        /// Выполняет проверку конфигурации по набору правил, проверяемых при загрузке с АРМа
        /// </summary>
        /// <param name="czgConfig"> Конфигурация. </param>
        /// <returns> Результат проверки конфигурации.</returns>
        public CzgConfigVerificationResult VerifyForArm(ICzgConfig czgConfig)
        {
            // Same argument check as Verify.
            if (czgConfig == null) throw new ArgumentNullException("czgConfig");

            IEnumerable<CzgConfigVerificationRule> verificationRules = GetVerificationRulesForARM(czgConfig);
            CzgConfigVerificationResult result = new CzgConfigVerificationResult();

            foreach (CzgConfigVerificationRule verificationRule in verificationRules)
            {
                // Unlike Verify, there is no exception handling here: the first rule that throws
                // stops the whole check and the exception reaches the caller with no result.
                verificationRule.Verify(czgConfig, result);
            }

            return result;
        }
    }
}
