/*
 * Collects the settings whose values differ between settings groups so that they can be shown side
 * by side. When OnlyDifferent is off, it also collects settings that are marked individual.
 * UpdateProperties rebuilds two observable collections from the configuration: ColumnNames, with
 * one entry per group and the active group marked, and Parameters. Parameters is filled by walking
 * protections, several logic-element types, the digital-output matrix, the indication matrix, the
 * outage matrix and calculated measuring settings, adding one view model per entry. Changing
 * OnlyDifferent reruns the rebuild. ParameterViewModel<T> adapts a typed parameter to the untyped
 * GetValue of its base class.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melrevio.CzgServices.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Matrix;

namespace Melrevio.CzgServices.Reports
{
    /// <summary>
    /// Этот класс реализует ViewModel для анализа различий между характеристиками в обеих группах уставок и заполняет коллекцию параметров с отличающимися значениями
    /// </summary>
    public partial class DifferenceSettingsViewModel
    {
        /// <summary>
        /// Public field; assigning it does not rebuild the collections, so UpdateProperties has to
        /// be called afterwards.
        /// </summary>
        public CzgConfig2 CzgConfig;

        public ObservableCollection<ParameterViewModelBase> Parameters = new ObservableCollection<ParameterViewModelBase>();

        public ObservableCollection<string> ColumnNames = new ObservableCollection<string>();

        /// <summary>
        /// Starts true, so by default only values that differ between groups are listed.
        /// </summary>
        private bool _onlyDifferent = true;

        public bool OnlyDifferent
        {
            get { return _onlyDifferent; }
            set
            {
                // The guard skips a full rebuild when the value does not change.
                if (_onlyDifferent != value)
                {
                    _onlyDifferent = value;
                    UpdateProperties();
                }
            }
        }

        /// <summary>
        /// The collections stay empty until UpdateProperties runs or OnlyDifferent changes.
        /// </summary>
        public DifferenceSettingsViewModel(CzgConfig2 config)
        {
            CzgConfig = config;
        }

        public void UpdateProperties()
        {
            // With no config or an older version this returns before clearing, so both collections
            // keep whatever they held before.
            if (CzgConfig == null || CzgConfig.CzgVersion < "4.5.0.7") return;
            ColumnNames.Clear();
            for (var i = 0; i < CzgConfig.SettingsGroupCount; i++)
            {
                // The active group is labelled "Name (active)"; the others are padded to six
                // characters, so "A" becomes "A     ", and longer names are unchanged.
                ColumnNames.Add(i == CzgConfig.SettingSuiteList.ActiveSettingsIndex ? 
                    string.Format("{0} ({1})", CzgConfig.SettingSuiteList[i].Name, Resources.DifferenceSettingsView_active) : 
                    CzgConfig.SettingSuiteList[i].Name.PadRight(6));
            }

            Parameters.Clear();
            foreach (var czgProtect in CzgConfig.ProtectList)
            {
                // The filter used throughout: a value is added when it is not equal in all groups;
                // with OnlyDifferent false it is also added when equal but marked individual. With
                // OnlyDifferent true and equal values it is skipped.
                if (!czgProtect.ProtectEnabled_Param.IsAllEquals || (!OnlyDifferent && czgProtect.ProtectEnabled_Param.IsIndividual))
                {
                    // The protect enable flag is shown as a checkbox, with the protect itself as
                    // the subgroup object.
                    Parameters.Add(new ParameterViewModel<bool>(czgProtect.ProtectEnabled_Param, Resources.DifferenceSettingsViewModel_Protection_entered, Resources.DifferenceSettingsViewModel_Protects_, czgProtect, "", czgProtect.Description, true));    
                }

                foreach (var setting in czgProtect.Settings)
                {
                    if (!setting.Value_Param.IsAllEquals || (!OnlyDifferent && setting.Value_Param.IsIndividual))
                    {
                        Parameters.Add(new ProtectSettingViewModel(setting, setting.Name, Resources.DifferenceSettingsViewModel_Protects_, czgProtect, setting.UnitName, setting.Description));
                    }
                }
            }

            // Each logic-element type is scanned in its own pass, so Parameters lists delays,
            // program linings, counters, pulse shapers, pulse generators and step counters in that
            // order.
            foreach (var logicElement in CzgConfig.LogicElements.OfType<Delay>())
            {
                if (!logicElement.DelayValue_Param.IsAllEquals || (!OnlyDifferent && logicElement.DelayValue_Param.IsIndividual))
                {
                    Parameters.Add(new ParameterViewModel<double>(logicElement.DelayValue_Param, logicElement.Name, Resources.DifferenceSettingsViewModel_Time_delays_, null, Resources.DifferenceSettingsViewModel_sec, logicElement.Description));
                }
            }
            foreach (var logicElement in CzgConfig.LogicElements.OfType<ProgramLining>())
            {
                if (!logicElement.Value_Param.IsAllEquals || (!OnlyDifferent && logicElement.Value_Param.IsIndividual))
                {
                    Parameters.Add(new ParameterViewModel<double>(logicElement.Value_Param, logicElement.Name, Resources.DifferenceSettingsViewModel_Program_lining_, null, "", logicElement.Description, true));
                }
            }
            foreach (var logicElement in CzgConfig.LogicElements.OfType<Counter>())
            {
                if (!logicElement.InitValue_Param.IsAllEquals || (!OnlyDifferent && logicElement.InitValue_Param.IsIndividual))
                {
                    Parameters.Add(new ParameterViewModel<double>(logicElement.InitValue_Param, logicElement.Name, Resources.DifferenceSettingsViewModel_Counters_, null, "", logicElement.Description));
                }
            }
            foreach (var logicElement in CzgConfig.LogicElements.OfType<MonostableConstant>())
            {
                if (!logicElement.SettingValue_Param.IsAllEquals || (!OnlyDifferent && logicElement.SettingValue_Param.IsIndividual))
                {
                    Parameters.Add(new ParameterViewModel<double>(logicElement.SettingValue_Param, logicElement.Name, Resources.DifferenceSettingsViewModel_Pulse_shaper_, null, Resources.DifferenceSettingsViewModel_sec, logicElement.Description));
                }
            }
            // A pulse generator can give two rows, period and width, each filtered on its own.
            foreach (var logicElement in CzgConfig.LogicElements.OfType<PulseGenerator>())
            {
                if (!logicElement.PeriodInSeconds_Param.IsAllEquals || (!OnlyDifferent && logicElement.PeriodInSeconds_Param.IsIndividual))
                {
                    Parameters.Add(new ParameterViewModel<double>(logicElement.PeriodInSeconds_Param, Resources.DifferenceSettingsViewModel_Pulse_period, Resources.DifferenceSettingsViewModel_Pulse_generator_, logicElement, Resources.DifferenceSettingsViewModel_sec, logicElement.Description));
                }
                if (!logicElement.PulseWidthInSeconds_Param.IsAllEquals || (!OnlyDifferent && logicElement.PulseWidthInSeconds_Param.IsIndividual))
                {
                    Parameters.Add(new ParameterViewModel<double>(logicElement.PulseWidthInSeconds_Param, Resources.DifferenceSettingsViewModel_Pulse_width, Resources.DifferenceSettingsViewModel_Pulse_generator_, logicElement, Resources.DifferenceSettingsViewModel_sec, logicElement.Description));
                }
            }
            // A step counter can give up to four rows; the dead-levels value is string-typed,
            // unlike the other three.
            foreach (ChRom el in CzgConfig.LogicElements.OfType<ChRom>())
            {
                if (!el.NMax_Param.IsAllEquals || (!OnlyDifferent && el.NMax_Param.IsIndividual))
                {
                    Parameters.Add(new ParameterViewModel<double>(el.NMax_Param, Resources.DifferenceSettingsViewModel_Max_Level, Resources.DifferenceSettingsViewModel_Steps_counter_, el, "", el.Description));
                }
                if (!el.NMin_Param.IsAllEquals || (!OnlyDifferent && el.NMin_Param.IsIndividual))
                {
                    Parameters.Add(new ParameterViewModel<double>(el.NMin_Param, Resources.DifferenceSettingsViewModel_Min_Level, Resources.DifferenceSettingsViewModel_Steps_counter_, el, "", el.Description));
                }
                if (!el.NStart_Param.IsAllEquals || (!OnlyDifferent && el.NStart_Param.IsIndividual))
                {
                    Parameters.Add(new ParameterViewModel<double>(el.NStart_Param, Resources.DifferenceSettingsViewModel_Start_level, Resources.DifferenceSettingsViewModel_Steps_counter_, el, "", el.Description));
                }
                if (!el.DeadLevels_Param.IsAllEquals || (!OnlyDifferent && el.DeadLevels_Param.IsIndividual))
                {
                    Parameters.Add(new ParameterViewModel<string>(el.DeadLevels_Param, Resources.DifferenceSettingsViewModel_Dead_levels_numbers, Resources.DifferenceSettingsViewModel_Steps_counter_, el, "", el.Description));
                }
            }

            // Matrix entries ignore OnlyDifferent: only bits whose value differs between groups
            // are added.
            if (CzgConfig.BlockList.Count > 0)
            {
                var focdBlocks = CzgConfig.BlockList.GetDigitalOutputsBlocks;
                foreach (var block in focdBlocks)
                {
                    foreach (var imos in CzgConfig.Matrix.ImosList)
                    {
                        var row = CzgConfig.Matrix[imos.Index];
                        // The position in OutputBufferCircuits is used as the bit number; entries
                        // of another type are skipped but still take up a bit position.
                        for (int bit = 0; bit < block.OutputBufferCircuits.Count; bit++)
                        {
                            var circuit = block.OutputBufferCircuits[bit] as CzgDigitalOutputBlockCircuit;
                            if (circuit == null) continue;
                            bool isEqualMatrixValues = row.GetBlockMatrixValues(block).BitValueIsAllEquals(bit);
                            if (!isEqualMatrixValues)
                            {
                                // Both numbers are 1-based: imos index 0 named "Start" and output
                                // index 2 named "K3" give "1: Start - 3: K3".
                                var imosName = string.Format(@"{0}: {1} - {2}: {3}", imos.Index + 1, imos.Name, circuit.OutputIndex + 1, circuit.Name);
                                Parameters.Add(new MatrixOutputParameterViewModel(imos, circuit, imosName, Resources.DifferenceSettingsViewModel_Matrix_settings_, string.Format(Resources.DifferenceSettingsViewModel_Block___0_, block.Name)));
                            }
                        }
                    }
                }
            }

            var indicationBlock = CzgConfig.BlockList.IndicationBlock;
            if (indicationBlock != null)
            {
                // Running bit offset for the indication block, where bits are laid out column
                // after column; columns of 8 and 4 LEDs use bits 0–7 and 8–11.
                int bit = 0;
                for (int colNum = 0; colNum < indicationBlock.LzgBlock.ColumnsCount; colNum++)
                {
                    var colName = indicationBlock.GetLedColumnName(colNum);
                    foreach (var imos in CzgConfig.Matrix.ImosList)
                    {
                        var row = CzgConfig.Matrix[imos.Index];
                        for (int j = 0; j < indicationBlock.LzgBlock.Columns[colNum].LedsCount; j++)
                        {
                            var circuit = indicationBlock.Circuits[bit + j];
                            if (circuit == null) continue;
                            bool isEqualMatrixValues = row.GetBlockMatrixValues(indicationBlock).BitValueIsAllEquals(bit+j);
                            if (!isEqualMatrixValues)
                            {
                                // The output number here is the LED position within its column,
                                // counted from 1.
                                var imosName = string.Format(@"{0}: {1} - {2}: {3}", imos.Index + 1, imos.Name, j + 1, circuit.Name);
                                Parameters.Add(new MatrixOutputParameterViewModel(imos, circuit, imosName, Resources.DifferenceSettingsViewModel_Indication_matrix_, colName));
                            }
                        }
                    }
                    // The offset only advances after every imos row has been checked, so all rows
                    // use the same bits for a given column.
                    bit += indicationBlock.LzgBlock.Columns[colNum].LedsCount;   
                }
            }

            // Only imos rows used by the outage matrix are checked, and only those of type
            // CzgImos2.
            if (CzgConfig.OffMatrix != null && CzgConfig.OffMatrix.Count > 0)
            {
                var imosUsedByOm = new List<ICzgImos>();
                imosUsedByOm.AddRange(CzgConfig.Matrix.GetImosUsedByOffMatrix());
                foreach (CzgImos2 czgImos in imosUsedByOm.OfType<CzgImos2>())
                {
                    foreach (var offMatrixOutput in CzgConfig.OffMatrix)
                    {
                        // An output is added when any of its circuits differs between groups; an
                        // output with no circuits is never added, because All is true on an empty
                        // sequence.
                        if (!offMatrixOutput.BlockCircuits.All(circuit => MatrixValueIsAllEquals(czgImos, circuit)))
                        {
                            // The first number is the 1-based position in the used-imos list, and
                            // the number after "I" is the 1-based imos index.
                            var circuitOutName = string.Format(@"{0}: I{1}: {2} - {3}: {4}: {5}", imosUsedByOm.IndexOf(czgImos) + 1, czgImos.Index + 1, czgImos.Name, offMatrixOutput.Index + 1, offMatrixOutput.ShortName, offMatrixOutput.Name);
                            Parameters.Add(new OffMatrixParameterViewModel(czgImos, offMatrixOutput, circuitOutName, Resources.DifferenceSettingsViewModel_Matrix_of_outages_, null));
                        }
                    }
                }
            }

            // A null or empty list is skipped entirely.
            if (CzgConfig.CalculatedMeasuringSettingList != null && CzgConfig.CalculatedMeasuringSettingList.Any())
            {
                foreach (var measuringSetting in CzgConfig.CalculatedMeasuringSettingList)
                {
                    if (!measuringSetting.Value_Param.IsAllEquals || (!OnlyDifferent && measuringSetting.Value_Param.IsIndividual))
                    {
                        Parameters.Add(new ParameterViewModel<double>(measuringSetting.Value_Param, 
                            measuringSetting.Name, 
                            Resources.DifferenceSettingsViewModel_Calculated_measuring_settings_, 
                            null, 
                            measuringSetting.MeasuringUnit.Name, 
                            measuringSetting.Description.GetValue()));
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the circuit's bit in this imos row has the same value in all
        /// groups; a null argument or missing block values give false, which the outage-matrix
        /// check counts as a difference. The casts throw if the imos is not a CzgImos2 or the block
        /// is not a CzgDigitalBlock.
        /// </summary>
        public static bool MatrixValueIsAllEquals(ICzgImos imos, ICzgOutputBlockCircuit circuit)
        {
            if (imos == null || circuit == null) return false;
            var row = (CzgImos2) imos;
            var matrixValues = row.MatrixRow.GetBlockMatrixValues((CzgDigitalBlock)circuit.Block);
            return matrixValues != null && matrixValues.BitValueIsAllEquals(circuit.OutputIndex);
        }
    }

    public class ParameterViewModel<T> : ParameterViewModelBase
    {
        private readonly CZGParameter<T> _parameter;
        public ParameterViewModel(CZGParameter<T> param, string name, string group, object subGroupObject = null, string unit = "", string description = "", bool isCheckBox = false)
            : base(name, group, subGroupObject, unit, description, isCheckBox)
        {
            _parameter = param;
        }

        public override object GetValue(int index)
        {
            // Delegates to the typed parameter and returns the result boxed as object.
            return _parameter.GetValue(index);
        }

    }
}
