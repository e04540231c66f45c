using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Inf;
using Melrevio.CZGLib.CZG2.Matrix;
using System;
using System.Linq;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм корректировки конфигурации цифровой защиты, v2, v4.5.0.8.
    /// </summary>
    internal class CzgConfigCorrectorAlgorithm_4_5_0_8 : CzgConfigCorrectorAlgorithm_4_5_0_7
    {
        /// <summary>
        /// Корректировка конфигурации цз.
        /// </summary>
        /// <param name="czgConfig">Конфигурация цз.</param>
        protected override void Correct(CzgConfig2 czgConfig)
        {
            if (czgConfig == null)
                throw new ArgumentNullException("czgConfig");
            base.Correct(czgConfig);
            // CorrectSwitchControlsTypes does not check czgConfig for null itself; it relies on
            // the check at the top of this method.
            CorrectSwitchControlsTypes(czgConfig);
            CorrectEquipmentImosSettings(czgConfig);
        }

        /// <summary>
        /// Корректировка типов управления выключателями.
        /// </summary>
        /// <param name="czgConfig">Конфигурация.</param>
        public virtual void CorrectSwitchControlsTypes(CzgConfig2 czgConfig)
        {
            if (czgConfig.SwitchControls != null)
            {
                // Only the ThreePhaseCommonDrive subtype is changed. All other subtypes keep their
                // value.
                foreach (var switchControl in czgConfig.SwitchControls)
                    if (switchControl.SubType == SwitchControlSubType.ThreePhaseCommonDrive)
                        switchControl.SubType = SwitchControlSubType.ThreePhaseSplitDrive;
            }
        }

        /// <summary>
        /// Добавление недостающих настроек оборудования для сигналов матрицы.
        /// </summary>
        /// <param name="config">Конфигурация.</param>
        public virtual void CorrectEquipmentImosSettings(CzgConfig2 config)
        {
            foreach (var imos in config.Matrix.ImosList)
            {
                // Entries with a null Imos never match, so a signal referenced only by such
                // entries still gets a new setting.
                if (!config.InfEquipmentImosSettingList.Any(e => e.Imos != null && e.Imos.Equals(imos)))
                {
                    // The new setting is inserted at imos.Index, so its position in the list
                    // follows the signal's index in the matrix.
                    config.InfEquipmentImosSettingList.Insert(imos.Index, new EquipmentImosSetting(config.InfEquipmentImosSettingList, imos));
                }

                if (!config.HdrEquipmentImosSettingList.Any(e => e.Imos != null && e.Imos.Equals(imos)))
                {
                    config.HdrEquipmentImosSettingList.Insert(imos.Index, new Melrevio.CZGLib.CZG2.Hdr.EquipmentImosSetting(config.HdrEquipmentImosSettingList, imos));
                }
            }
        }
    }
}
