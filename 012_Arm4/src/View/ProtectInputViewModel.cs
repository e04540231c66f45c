/*
 * View models for rows in a signal monitoring page: analog inputs, calculated vectors, discrete
 * outputs, logic inputs, imos signals, calculated values and settings. The live kinds refresh
 * through UpdateValues by reading a block of the shared memory map. They locate their data by a
 * bit index or byte offset derived from their position among the owner's protects. Setting rows
 * get their text once, at construction.
 */
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG2.Matrix;
using System;
using System.Linq;
using Arm4.Model;

namespace Arm4.View
{
    internal class ProtectInputViewModel : AnalogInputViewModel
    {
        public override string Type
        {
            get { return Cfg.Properties.Resources.AnalogInputs; }
        }

        public ProtectInputViewModel(CzgChain2 chain)
            : base(null, chain)
        {
            DisplayAngleInValue = true;
        }
    }

    internal class ProtectVectorViewModel : AnalogInputViewModel
    {
        public override string Type
        {
            get { return Cfg.Properties.Resources.EstimatedValues; }
        }

        public ProtectVectorViewModel(ProtectVectorDescr protectVectorDescr, string namePrefix = "")
            : base(protectVectorDescr)
        {

            // The prefix is applied to Name itself and copied to DisplayName, so both show it.
            DisplayName = Name = namePrefix + Name;
            DisplayAngleInValue = true;
        }

        // Grid'ы со значениями векторов всегда в градусах, а для векторов построенных в нашей системе возможно
        // отображение угла от - 180 до 180 - обработаем это.
        protected override double CalcAngle(double angle, double baseAngle)
        {
            // For degree or radian units, the base result is moved into the range -180..180 by a
            // single 360 step, so 200 becomes -160 and -190 becomes 170. For any other unit the
            // raw angle is returned and baseAngle is ignored.
            if (VectorDescr.Unit == ProtectVectorUnit.DEG || VectorDescr.Unit == ProtectVectorUnit.RAD)
            {
                double ret = base.CalcAngle(angle, baseAngle);
                if (ret > 180) ret -= 360;
                else if (ret < -180) ret += 360;
                return ret;
            }
            else return angle;
        }

    }

    internal class ProtectOutputViewModel : SignalViewModel
    {
        private readonly int _bitIndex;

        public override string Type
        {
            get { return Cfg.Properties.Resources.DiscreteOutputs; }
        }

        public ProtectOutputViewModel(CzgProtect2 protect, CzgProtectOutput2 output, string namePrefix = "")
        {
            DisplayName = namePrefix + output.Name;
            // Bit index is the number of outputs in the owner's first protect.Index protects plus
            // this output's own index. For example, preceding protects with 4 and 6 outputs and
            // output index 2 give bit 12.
            _bitIndex = protect.Owner.Take(protect.Index).Sum(p => p.OutputCount) + output.Index;
            MemoryBlock = MainViewModel.T200Static.MemoryMap.ProtectsAlarms;
        }

        public override void UpdateValues(double baseAngle)
        {
            RedValue = MemoryBlock.GetBitValue(_bitIndex);
            Value = RedValue ? "1" : "0";

            OnPropertyChanged(() => Value);
            OnPropertyChanged(() => RedValue);
        }
    }

    internal class ProtectLogicInputViewModel : SignalViewModel
    {
        public override string Type
        {
            get { return Cfg.Properties.Resources.DiscreteInputs; }
        }

        public string Binding { get; protected set; }

        /// <summary>
        /// Stays -1 when no imos is bound; UpdateValues then leaves Value unchanged.
        /// </summary>
        private int _imosIndex = -1;

        public ProtectLogicInputViewModel(CzgProtect2 protect, string namePrefix = "")
        {
            DisplayName = namePrefix + protect.LzgProtect.LogicInputs[0].Name;
            // Shows the protect's enable signal under the name of the protect's first logic input.
            Initialize(protect.ProtectEnableLogicalSignal);
        }

        public ProtectLogicInputViewModel(CzgProtectLogicalInput input, string namePrefix = "")
        {
            DisplayName = namePrefix + input.Name;
            Initialize(input.IMOS);
        }

        private void Initialize(Melrevio.CZGLib.CZGConceptModel.Matrix.ICzgImos imos)
        {
            // A null imos leaves _imosIndex at -1, Binding null and MemoryBlock unset.
            if (imos == null) return;
            _imosIndex = imos.Index;
            Binding = imos.Name;
            MemoryBlock = MainViewModel.T200Static.MemoryMap.Imos;
        }

        public override void UpdateValues(double baseAngle)
        {
            if (_imosIndex < 0) return;
            bool bit = MemoryBlock.GetBitValue(_imosIndex);
            // For example, a set bit bound to "X" displays "1 [X]".
            Value = $"{(bit ? "1" : "0")} [{Binding}]";
            RedValue = bit;

            OnPropertyChanged(() => Value);
            OnPropertyChanged(() => RedValue);
        }
    }

    internal class ProtectImosMeasuringViewModel : SignalViewModel
    {
        private readonly int _imosIndex;

        public override string Type
        {
            get { return Cfg.Properties.Resources.LogicSignals; }
        }

        public ProtectImosMeasuringViewModel(CzgImos2 imos)
        {
            _imosIndex = imos.Index;
            DisplayName = $"{_imosIndex + 1}. {imos.Name}";
            MemoryBlock = MainViewModel.T200Static.MemoryMap.Imos;
        }

        public override void UpdateValues(double baseAngle)
        {
            if (_imosIndex < 0) return;
            bool bit = MemoryBlock.GetBitValue(_imosIndex);
            Value = $"{(bit ? "1" : "0")}";
            RedValue = bit;

            OnPropertyChanged(() => Value);
            OnPropertyChanged(() => RedValue);
        }
    }

    internal class ProtectCalculatedValueViewModel : SignalViewModel
    {
        private readonly int _index;
        private readonly string _unit;
        private readonly bool _double;
        public readonly int ValueIndex;

        public double DataValue;

        public override string Type
        {
            get { return Cfg.Properties.Resources.EstimatedValues; }
        }

        public ProtectCalculatedValueViewModel(CzgProtect2 protect,
            CzgProtectCalculatedMeasurand cm, string namePrefix = "")
        {
            DisplayName = namePrefix + cm.Name;
            _double = protect.Owner.Owner.CzgVersion >= "4.5.0.5";
            // Calculated values of the whole configuration come first, followed by those of
            // preceding protects, then this one's index. For example, 5 global values, preceding
            // protects with 3 and 2 values, and cm.Index 1 give 11. That is byte offset 88 with
            // doubles or 44 with floats.
            ValueIndex = protect.Owner.Owner.CalculatedMeasuringList.Count +
                protect.Owner.Take(protect.Index).Sum(p => p.CalculatedMeasurands.Count) + cm.Index;
            _index = ValueIndex * (_double ? 8 : 4);
            _unit = cm.Unit;
            MemoryBlock = MainViewModel.T200Static.MemoryMap.CalcMeasures;
        }

        public override void UpdateValues(double baseAngle)
        {
            DataValue = _double ? BitConverter.ToDouble(MemoryBlock.Data, _index) : BitConverter.ToSingle(MemoryBlock.Data, _index);
            // Formats with four decimals and the unit, for example "1.2346 A".
            Value = string.Format("{0:F4} {1}", DataValue, _unit);
            OnPropertyChanged(() => Value);
        }
    }

    internal class ProtectSettingValueViewModel : SignalViewModel
    {
        public override string Type
        {
            get
            {
                return Cfg.Properties.Resources.Parameters;
            }
        }

        public string Descr { get; protected set; }

        public ProtectSettingValueViewModel(CzgProtect2 protect, string namePrefix = "")
        {
            DisplayName = string.Format(Cfg.Properties.Resources._0Enter, namePrefix);
            // The enable state is captured once here as "1" or "0".
            Value = protect.ProtectEnabled ? "1" : "0";
        }

        public ProtectSettingValueViewModel(CzgProtectSetting2 setting, string namePrefix = "")
        {
            DisplayName = namePrefix + setting.Name;

            Melrevio.CZGLib.LZG2.LzgLimitEnumWithValue limit;
            // When the setting names a limit that resolves to an enum-with-value limit, the
            // matching entry's name is shown. If no entry matches, the raw value text is used.
            if (!string.IsNullOrEmpty(setting.LzgSetting.SettingsLimitName) &&
                (limit = setting.Owner.Owner.Owner.Owner.LZGConfig.LimitsList[setting.LzgSetting.SettingsLimitName] as
                    Melrevio.CZGLib.LZG2.LzgLimitEnumWithValue) != null)
            {
                Value = limit.Values.FirstOrDefault(d => d.Value == setting.Value.ToString())?.Name ?? setting.Value.ToString();
            }
            else
            {
                // In primary display mode, the value is multiplied by TransFormation when the
                // setting allows only primary units, or allows all units and is set to primary.
                // The result is rounded to Precision, so value 5, transformation 100 and precision
                // 1 show 500.
                var val = Math.Round((MainViewModel.Instance.IsPrimaryDisplayMode &&
                                            (setting.LzgSetting.AvailableUnitModes == Melrevio.CZGLib.LZG.Units.UnitMode.Primary
                                             || (setting.LzgSetting.AvailableUnitModes ==
                                                 Melrevio.CZGLib.LZG.Units.UnitMode.All
                                                 && setting.UnitMode == Melrevio.CZGLib.LZG.Units.UnitMode.Primary)))
                        ? setting.Value*setting.TransFormation
                        : setting.Value, setting.Precision);

                Value = string.Format("{0} {1}", val, setting.UnitName);
            }
            Descr = setting.Description;
        }
    }

}
