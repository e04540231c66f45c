/*
 * Collects the protection, logic element, matrix and calculated-value parameters of a
 * configuration into one read-only list for comparing settings groups. OnUpdate fills the base
 * Settings and LogicElements group by group, then appends ungrouped items and merges in matrix
 * rows from AddMatrixElements. It disables every entry and keeps the result in _allSettings.
 * UpdateSettings filters that master list into Settings. Setting OnlyDifferent re-runs the filter
 * without rebuilding, so it relies on _allSettings from a prior update; before any update the
 * filter would run on a null list.
 */
namespace Arm4.View
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZG2.Logic;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.CZG2.Protects;
    using Melrevio.CzgServices.Properties;
    using Melrevio.CzgServices.Reports;

    /// <summary>
    /// Класс-помощник для вывода защит и очередей выводов в дифференциальных настройках.
    /// </summary>
    internal class SettingsGroupsDiff : ProtectParametersViewModel
    {
        #region Fields

        /// <summary>
        /// Master list rebuilt on each update; Settings is always a filtered selection from it.
        /// </summary>
        private List<ParameterViewModelBase> _allSettings;
        bool _onlyDifferent;

        #endregion

        /// <summary>
        /// A null group is passed to the base, so all content comes from OnUpdate.
        /// </summary>
        public SettingsGroupsDiff()
            : base((CzgProtectGroup)null)
        {
        }

        /// <summary>
        /// Показать только различающиеся параметры
        /// </summary>
        public bool OnlyDifferent
        {
            get { return _onlyDifferent; }
            set
            {
                _onlyDifferent = value;
                UpdateSettings();
            }
        }

        #region Реализация abstract методов базового класса

        protected override void OnUpdate(CzgConfig2 config)
        {
            _allSettings = new List<ParameterViewModelBase>();
            // Settings and LogicElements are recreated on every update, before the helper calls
            // below receive the config.
            Settings = new List<ParameterViewModelBase>();
            LogicElements = new List<ParameterViewModelBase>();
            foreach (var group in config.ProtectGroupList)
            {
                AddProtectSettings(config, group.Protects);

                AddLogicElements(config, group, false);
            }


            // Protections without a group are added after all grouped ones.
            var protectList = config.ProtectList.Where(p => p.ProtectGroup == null).ToList();
            AddProtectSettings(config, protectList);


            // All logic elements of the config are passed here with the NoGroup label.
            AddLogicElements(config.LogicElements.ToList(), false, true, Cfg.Properties.Resources.NoGroup);

            LogicElements.OfType<ParameterViewModel>().ToList().ForEach(a =>
                {
                    // Appends the suffix with an underscore: name "LE1" with suffix "2" becomes
                    // "LE1_2". Elements with an empty suffix keep their name.
                    if (!string.IsNullOrEmpty(a.LogicElementSuffix)) a.Name.Value = a.Name.Value + "_" + a.LogicElementSuffix;
                });

            // Union keeps a single copy of any entry present in both lists.
            Settings = Settings.Union(LogicElements).ToList();

            var matrixElements = AddMatrixElements(config);
            Settings = Settings.Union(matrixElements).ToList();

            // Добавляем параметры расчетных величин.
            CalcValuesSettings.AddCalcValuesParams(config, Settings);

            // Делаем все параметры "неактивными" для пользователя.
            Settings.ForEach(set => set.Enabled = false);

            // The master list receives the merged entries, which are already disabled; later
            // filtering never changes it.
            _allSettings.AddRange(Settings);

            UpdateSettings();
        }

        private void UpdateSettings()
        {
            // Only ParameterViewModel entries that are not common are kept, and with OnlyDifferent
            // only those marked different. Entries of any other type are left out.
            Settings =
                _allSettings.OfType<ParameterViewModel>().Where(p => !p.IsCommon && (!OnlyDifferent || p.IsDifferent)).
                    Cast<ParameterViewModelBase>().ToList();

            // Notified by name because the filter assigns Settings directly.
            OnPropertyChanged("Settings");
        }

        #endregion Реализация abstract методов базового класса

        #region Private helpers

        /// <summary>
        /// Builds comparison rows for three matrices: relay outputs, indication LEDs and the off
        /// matrix. A cell is skipped whenever its values are reported as all equal, so only cells
        /// that differ produce rows. Each row gets a numbered label and a section title taken from
        /// the resources.
        /// </summary>
        private static List<ParameterViewModelBase> AddMatrixElements(CzgConfig2 config)
        {
            var matrixParameters = new List<ParameterViewModelBase>();

            // Матрица реле.
            if (config.BlockList.Count > 0)
            {
                // The relay section runs only when the block list is non-empty.
                var reles = config.BlockList.GetDigitalOutputsBlocks;

                foreach (var rele in reles)
                {
                    foreach (var imos in config.Matrix.ImosList)
                    {
                        var row = config.Matrix[imos.Index];
                        for (var outputIndex = 0; outputIndex < rele.OutputBufferCircuits.Count; outputIndex++)
                        {
                            var circuitToGroup = rele.OutputBufferCircuits[outputIndex];
                            var buffer = circuitToGroup as CzgDigitalOutputBlockCircuit;
                            // Only circuits of type CzgDigitalOutputBlockCircuit produce rows.
                            // Other circuits still advance outputIndex, which is the bit position
                            // tested below.
                            if (buffer == null) continue;

                            // Несколько одинаковых выходов
                            if (row.GetBlockMatrixValues(rele).BitValueIsAllEquals(outputIndex)) continue;

                            // Numbers are 1-based: imos index 0 named "A" with output index 2
                            // named "B" yields "1: A - 3: B".
                            var template = string.Format("{0}: {1} - {2}: {3}", imos.Index + 1, imos.Name, buffer.OutputIndex + 1, buffer.Name);
                            matrixParameters.Add(new MatrixOutputParameterViewModel(imos, buffer, template,
                                                                                    Resources.DifferenceSettingsViewModel_Matrix_settings_ +
                                                                                    string.Format(Resources.DifferenceSettingsViewModel_Block___0_, rele.Name), null));
                        }
                    }
                }
            }

            // Матрица индикации.
            var indication = config.BlockList.IndicationBlock;
            if (indication != null)
            {
                // columnsShift is the flat position, in indication.Circuits, of the current
                // column's first LED. With columns of 4 and 6 LEDs, column 1 covers positions 4 to
                // 9.
                var columnsShift = 0;
                for (var columnsIndex = 0; columnsIndex < indication.LzgBlock.ColumnsCount; columnsIndex++)
                {
                    // Имя для светодиода в строке матрицы.
                    var ledColumnName = indication.GetLedColumnName(columnsIndex);

                    // Указанная строка матрицы.
                    foreach (var imos in config.Matrix.ImosList)
                    {
                        // Обход светодиодов в колонке.
                        var row = config.Matrix[imos.Index];
                        for (var ledsInColumnsIndex = 0; ledsInColumnsIndex < indication.LzgBlock.Columns[columnsIndex].LedsCount; ledsInColumnsIndex++)
                        {
                            var ind = indication.Circuits[columnsShift + ledsInColumnsIndex];
                            // Empty circuit slots are skipped.
                            if (ind == null) continue;

                            // Несколько одинаковых выходов
                            if (row.GetBlockMatrixValues(indication).BitValueIsAllEquals(columnsShift + ledsInColumnsIndex)) continue;

                            // The LED number is 1-based within its column, not the flat position.
                            var template = string.Format("{0}: {1} - {2}: {3}", imos.Index + 1, imos.Name, ledsInColumnsIndex + 1, ind.Name);
                            matrixParameters.Add(new MatrixOutputParameterViewModel(imos, ind, template,
                                                                                    string.Format(Resources.DifferenceSettingsViewModel_Indication_matrix_, ledColumnName), null));
                        }
                    }

                    // Advanced only after all imoses are done, so every imos of a column uses the
                    // same offset.
                    columnsShift += indication.LzgBlock.Columns[columnsIndex].LedsCount;
                }
            }

            // Матрица выводов.
            if (config.OffMatrix != null && config.OffMatrix.Count > 0)
            {
                // Only imoses used by the off matrix are considered, and only those of type
                // CzgImos2 get rows.
                var usedImoses = new List<Melrevio.CZGLib.CZGConceptModel.Matrix.ICzgImos>();
                usedImoses.AddRange(config.Matrix.GetImosUsedByOffMatrix());
                foreach (var imos in usedImoses.OfType<Melrevio.CZGLib.CZG2.Matrix.CzgImos2>())
                {
                    foreach (var offMatrixOutput in config.OffMatrix)
                    {
                        // An off matrix output is skipped when every circuit has all-equal values
                        // for this imos. An output with no circuits is skipped as well, because
                        // All returns true.
                        if(offMatrixOutput.BlockCircuits.All(circuit => DifferenceSettingsViewModel.MatrixValueIsAllEquals(imos, circuit))) continue;

                        // The first number is the position in the used-imos list, then comes the
                        // imos index after "I", both 1-based. The second used imos with index 4
                        // starts "2: I5: ".
                        var template = string.Format("{0}: I{1}: {2} - {3}: {4}: {5}", usedImoses.IndexOf(imos) + 1, imos.Index + 1, imos.Name, offMatrixOutput.Index + 1, offMatrixOutput.ShortName, offMatrixOutput.Name);
                        matrixParameters.Add(new OffMatrixParameterViewModel(imos, offMatrixOutput, template, Resources.DifferenceSettingsViewModel_Matrix_of_outages_, null));
                    }
                }
            }

            // Rows are returned in section order: relay, indication, then off matrix.
            return matrixParameters;
        }

        #endregion
    }
}
