using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.FuncBlocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme;
using Melrevio.CZGLib.CZG2.PhysicalValuesContainer;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Protocols.CalcMeasVarTable;
using Melrevio.CZGLib.CZG2.Protocols.MMSClient;
using Melrevio.CZGLib.CZG2.SlowLogic;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZG2.Switch;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Реализует алгоритм сохранения конфигурации КЗГ версии 4.5.1.1
    /// </summary>
    class CzgConfigSaveAlgorithm_4_5_1_1 : CzgConfigSaveAlgorithm_4_5_1_0
    {
        /// <summary>
        /// Сохраняет КЗГ в Etal
        /// </summary>
        /// <param name="saver">ETAL-писатель</param>
        /// <param name="czgConfig">Сохраняемая конфигурация</param>
        public override void Save(IETALWriter saver, CzgConfig2 czgConfig)
        {
            base.Save(saver, czgConfig);

            // The sections below are written unconditionally, so each of these collections is
            // expected to be non-null even when it holds no items.
            GetConfigResourcesSaveAlgorithm().Save(saver, czgConfig.ConfigResources);
            GetCzgProgrammableValueTemplateListSaveAlgorithm().Save(saver, czgConfig.ProgrammableValues);
            GetPhysicalValueListSaveAlgorithm().Save(saver, czgConfig.PhysicalValueList);
            GetCalcMeasVarTableSaveAlgorithm().Save(saver, czgConfig.CalculatedMeasuringList);
            GetAdditionalInformationListSaveAlgorithm().Save(saver, czgConfig.AdditionalInformationList);
            GetManufacturInformationSaveAlgorithm().Save(saver, czgConfig.ManufacterInformationList);
            GetCzgSlowLogicOutputsSaveAlgorithm().Save(saver, czgConfig.SlowLogicOutputs);
            GetCzgSlowLogicInputsSaveAlgorithm().Save(saver, czgConfig.SlowLogicInputs);
            GetCPLogicElementsSaveAlgorithm().Save(saver, czgConfig.LogicElementsCP);
            GetCzgSlowLogicFunctionalBlockSaveAlgorithm().Save(saver, czgConfig.FunctionalBlocksSL);

            // Without a CPU block there is nothing to say whether the second Hirschmann switch
            // exists, so its section is skipped rather than dereferencing a null block.
            if (czgConfig.BlockList.CpuBlock != null)
            {
                if (czgConfig.BlockList.CpuBlock.LzgBlock.HirshmannExists2)
                {
                    // The component type is declared before the data is saved so that the writer
                    // records this section under the "Hirschmann" type with the "Hirschmann2"
                    // name.
                    saver.SetComponentType("Hirschmann2", "Hirschmann");
                    GetCzgHirschmannSaveAlgorithm().Save(saver, czgConfig.Hirschmann2);
                }
            }

            // Only the first SV sensor block is examined; an empty list yields null and the third
            // Hirschmann section is simply not written.
            var firstOrDefault = czgConfig.BlockList.SVSensorBlocks.FirstOrDefault();
            // The conditional access and the explicit comparison with true make a missing block,
            // or a block of another type, count as "no switch" instead of throwing.
            if ((firstOrDefault?.LzgBlock as LzgSensorSmv2)?.HirshmannExists == true)
            {
                // This section reuses the same Hirschmann save algorithm as above, told apart from
                // the second switch only by its component name.
                saver.SetComponentType("Hirschmann3", "Hirschmann");
                GetCzgHirschmannSaveAlgorithm().Save(saver, czgConfig.Hirschmann3);
            }
        }

        /// <summary>
        /// Возвращает алгоритм сохранения сигналов линий обслуживания
        /// </summary>
        /// <returns>Алгоритм сохранения</returns>
        protected override CzgServiceSignalsAssignmentSaveAlgorithm GetServiceSignalsAssignmentSaveAlgorithm()
        {
            return new CzgServiceSignalsAssignmentSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списка блоков
        /// </summary>
        /// <returns>Алгоритм сохранения</returns>
        protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
        {
            return new CzgBlocksSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списка протоколов последовательных интерфейсов
        /// </summary>
        /// <returns>Алгоритм сохранения</returns>
        protected override CzgSerialProtocolListSaveAlgorithm GetCzgSerialProtocolsSaveAlgorithm()
        {
            return new CzgSerialProtocolListSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списка шаблонов программных величин
        /// </summary>
        /// <returns>Алгоритм сохранения</returns>
        protected virtual CzgProgrammableValueTemplateListSaveAlgorithm_4_5_1_1 GetCzgProgrammableValueTemplateListSaveAlgorithm() 
        {
            // The new virtual getters let later versions substitute a newer saver for sections
            // that first appear in 4.5.1.1.
            return new CzgProgrammableValueTemplateListSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списка защит
        /// </summary>
        /// <returns>Алгоритм сохранения</returns>
        protected override CzgProtectsListSaveAlgorithm_4_1_0_0 GetProtectListSaveAlgorithm()
        {
            return new CzgProtectsListSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списка физических величин
        /// </summary>
        /// <returns>Алгоритм для сохранения списка</returns>
        protected virtual CzgPhysicalValueListSaveAlgorithm GetPhysicalValueListSaveAlgorithm()
        {
            return new CzgPhysicalValueListSaveAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списка ИМЗ для протоколов
        /// </summary>
        /// <returns>Алгоритм сохранения списка ИМЗ для протоколов</returns>
        protected virtual CalcMeasVarTableSaveAlgorithm GetCalcMeasVarTableSaveAlgorithm() 
        {
            return new CalcMeasVarTableSaveAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения клиентских настроек
        /// </summary>
        /// <returns>Алгоритм сохранения клиентских настроек</returns>
        protected override CZGClientSaveAlgorithm GetClientSaveAlgorithm()
        {
            return new CzgClientSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// This saver is used for the additional information list written in Save.
        /// </summary>
        protected virtual CzgAdditionalInformationSaveAlgorithm GetAdditionalInformationListSaveAlgorithm()
        {
            return new CzgAdditionalInformationSaveAlgorithm();
        }

        /// <summary>
        /// This saver is used for the manufacturer information list written in Save.
        /// </summary>
        protected virtual CzgManufacturInformationSaveAlgorithm GetManufacturInformationSaveAlgorithm()
        {
            return new CzgManufacturInformationSaveAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения регистратора
        /// </summary>
        /// <returns>Алгоритм сохранения регистратора</returns>
        protected override CZGRegistratorSaveAlgorithm GetRegistratorSaveAlgorithm()
        {
            return new CzgRegistratorSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списка логических элементов
        /// </summary>
        /// <returns>Алгоритм сохранения списка логических элементов</returns>
        protected override CzgLogicElementsSaveAlgorithm_4_1_0_0 GetLogicElementsSaveAlgorithm()
        {
            return new CzgLogicElementsSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списка функциональных блоков
        /// </summary>
        /// <returns>Алгоритм сохранения списка функциональных блоков</returns>
        protected override CzgFunctionalBlockSaveAlgorithm GetCzgFunctionalBlockSaveAlgorithm()
        {
            return new CzgFunctionalBlockSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения качества сетей
        /// </summary>
        /// <returns>Алгоритм сохранения списка качества сетей</returns>
        protected override CzgNetworkSaveAlgorithm_4_5_0_2 GetNetworkSaveAlgorithm()
        {
            return new CzgNetworkSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списка медленн.фун.блоков
        /// </summary>
        /// <returns>Алгоритм сохранения списка медленн.фун.блоков</returns>
        protected virtual CzgSlowLogicFunctionalBlockSaveAlgorithm GetCzgSlowLogicFunctionalBlockSaveAlgorithm()
        {
            return new CzgSlowLogicFunctionalBlockSaveAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения программных настроек
        /// </summary>
        /// <returns>Алгоритм сохранения программных настроек</returns>
        protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
        {
            return new CzgSoftSettingsSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения медленн.выходов
        /// </summary>
        /// <returns>Алгоритм сохранения списка медленн.выходов</returns>
        protected virtual CzgSlowLogicOutputsSaveAlgorithm GetCzgSlowLogicOutputsSaveAlgorithm()
        {
            return new CzgSlowLogicOutputsSaveAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения медленн.входов
        /// </summary>
        /// <returns>Алгоритм сохранения списка медленн.входов</returns>
        protected virtual CzgSlowLogicInputsSaveAlgorithm GetCzgSlowLogicInputsSaveAlgorithm()
        {
            return new CzgSlowLogicInputsSaveAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения матрицы
        /// </summary>
        /// <returns>Алгоритм сохранения матрицы</returns>
        protected override CzgMatrixSaveAlgorithm_4_1_0_0 GetMatrixSaveAlgorithm()
        {
            return new CzgMatrixSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списка ЦП логических элементов
        /// </summary>
        /// <returns>Алгоритм сохранения списка ЦП логических элементов</returns>
        protected virtual CzgCPLogicElementsSaveAlgorithm GetCPLogicElementsSaveAlgorithm()
        {
            return new CzgCPLogicElementsSaveAlgorithm();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения Iec61850EA для приёма Goose
        /// </summary>
        /// <returns>Алгоритм сохранения Iec61850EA для приёма Goose</returns>
        protected override InGooseSettingsSaveAlgorithm GetIec61850InGooseSettingsSaveAlgorithm()
        {
            return new InGooseSettingsSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения шаблонов схем выключателей
        /// </summary>
        /// <returns>Алгоритм сохранения шаблонов схем выключателей</returns>
        protected override CZGSwitchPhaseSaveAlgorithm GetSwitchPhaseSaveAlgorithm()
        {
            return new CZGSwitchPhaseSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списка расчётных измерений
        /// </summary>
        /// <returns>Алгоритм сохранения списка расчётных измерений</returns>
        protected override CalculatedMeasuringListSaveAlgorithm_4_1_0_0 GetCalculatedMeasuringListSaveAlgorithm()
        {
            return new CalculatedMeasuringListSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения итоговой мнемосхемы
        /// </summary>
        /// <returns>Итоговая мнемосхема</returns>
        protected override MnemoSchemeSaveAlgorithm GetMnemoSchemeElementsSaveAlgorithm()
        {
            return new MnemoSchemeSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения выключателей управлении
        /// </summary>
        /// <returns>Алгоритм сохранения выключателей для управлении</returns>
        protected override CzgSwitchControlsSaveAlgorithm GetCzgSwitchControlsSaveAlgoritm()
        {
            return new CzgSwitchControlsSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списков сигналов
        /// </summary>
        /// <returns>Алгоритм сохранения списка сигналов</returns>
        protected override IecDataSetListSaveAlgorithm GetIec61850DataSetListSaveAlgorithm()
        {
            return new IecDataSetListSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// This getter is not called from Save in this class, so overriding it has no effect on
        /// what this version writes.
        /// </summary>
        protected virtual IecDataSetListForSyncDataModelSaveAlgorithm_4_5_1_1 GetIec61850DataSetListForSyncDataModelSaveAlgorithm()
        {
            return new IecDataSetListForSyncDataModelSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения состояний СШФ
        /// </summary>
        /// <returns>Алгоритм сохранения состояний СШФ</returns>
        protected override CzgSSFStatesSaveAlgorithm GetCzgSSFStateSaveAlgorithm()
        {
            return new CzgSsfStatesSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списка сигналов телеизмерений
        /// </summary>
        /// <returns>Алгоритм для сохранения списка телеизмерений</returns>
        protected override IndicationMeasuringsSaveAlgorithm_4_1_1_0 GetIndicationMeasuringsSaveAlgorithm()
        {
            return new IndicationMeasuringsSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списка входных цепей
        /// </summary>
        /// <returns>Алгоритм для сохранения списка входных цепей</returns>
        protected override CzgChainsSaveAlgorithm_4_1_0_0 GetChainListSaveAlgorithm()
        {
            return new CzgChainsSaveAlgorithm_4_5_1_1();
        }

        /// <summary>
        /// Возвращает алгоритм сохранения списка клиентов ModbusTCP
        /// </summary>
        /// <returns>Алгоритм сохранения списка клиентов ModbusTCP</returns>
        protected override CzgModbusClientListSaveAlgorithm GetModbusClientsSaveAlgorithm()
        {
            return new CzgModbusClientListSaveAlgorithm_4_5_1_1();
        }

        /// <inheritdoc />
        protected override CzgMMSClientSaveAlgorithm GetCzgMMSClientSaveAlgorithm() => new CzgMMSClientSaveAlgorithm_4_5_1_1();
    }
}
