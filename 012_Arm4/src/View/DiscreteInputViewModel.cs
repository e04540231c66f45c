/*
 * Wraps one discrete-input circuit of the device configuration for display and editing. Getters
 * read the circuit. Setters check the matching Enabled flag, write through to the circuit, and
 * then raise change notifications for every property that depends on the edited value. Editability
 * combines the three Allow flags set by the creator, the reserved-name checks and the
 * configuration version. The live state comes only from UpdateValue, which reads one bit of a
 * memory block at an index built from the register word and the circuit's input number.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Melrevio.CZGLib.CZG;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2;

namespace Arm4.View
{
    class DiscreteInputViewModel : RegistratorNodeBase
    {
        /// <summary>
        /// Every getter and setter below reads or writes this circuit. It stays null when the
        /// bitIndex-only constructor is used, and only SourceSortIndex checks for that.
        /// </summary>
        private readonly CzgReceptBlockCircuit2 _circuit;
        const int MaxNameLength = 50;
        /// <summary>
        /// Bit position inside the memory block that UpdateValue reads.
        /// </summary>
        private readonly int _bitIndex;

        public virtual int Index { get; set; }

        #region Description

        public bool IsPhysical => _circuit.Owner.IsPhysical;

        /// <summary>
        /// The delay columns are editable only for physical inputs that have a non-reserved name
        /// and block-editing permission. The bulk delay setters of the base page filter signals on
        /// this flag.
        /// </summary>
        public bool WorkDtEnabled => IsPhysical && NameEnabled && AllowBlockEditing;

        public virtual string BlockType => IsPhysical ? Resources.HardwareDiscreteInputs : Resources.DigitalDiscreteInputs;

        public string Block { get; protected set; }

        public bool AllowInputOutputEditing { get; set; }

        public bool AllowRegistarionEditing { get; set; }

        public bool AllowBlockEditing { get; set; }


        /// <summary>
        /// The setter trims the value and keeps at most MaxNameLength characters, so "  Pump  "
        /// becomes "Pump" and a 60-character name is cut to its first 50. The value must be
        /// non-null because it is trimmed first. After the write, the dependent Enabled and Changed
        /// flags are raised again.
        /// </summary>
        public virtual string Name
        {
            get => _circuit.Name;
            set
            {
                value = value.Trim();
                var length = Math.Min(value.Length, MaxNameLength);
                _circuit.Name = value.Substring(0, length);
                // отметим что схема изменилась для экрана, только измениения имени входа, а не остальных параметров
                MainViewModel.T200Static.HardLogicScheme.HasElementChanged = true;

                OnPropertyChanged(() => Name);
                OnPropertyChanged(() => NameEnabled);
                OnPropertyChanged(() => EditNameEnable);
                OnPropertyChanged(() => NameChanged);
            }
        }

        public bool NameChanged => _circuit.Name_Param.IsChanged;

        /// <summary>
        /// A name is locked when the circuit's electronic key marks it as reserved, or when its
        /// Imos name is reserved in the settings suite list. A missing key or a missing Imos does
        /// not lock it.
        /// </summary>
        public bool NameEnabled => (_circuit.GetElectronicKey == null || !_circuit.GetElectronicKey.IsReservedName) && (_circuit.GetImos == null || !_circuit.Owner.Owner.Owner.SettingSuiteList.CheckReservedImosName(_circuit.GetImos));

        public bool EditNameEnable => AllowBlockEditing && NameEnabled && _circuit.AllowUserEditName;

        #endregion

        #region Value

        public bool Value { get; private set; }

        #endregion Value

        #region Connect

        /// <summary>
        /// Writing this also raises ActivateEnabled and ValueOnDeactivateEnabled again, because
        /// both read DeactivateEnable.
        /// </summary>
        public bool DisableAllowed
        {
            get => _circuit.DeactivateEnable;
            set
            {
                _circuit.DeactivateEnable = value;

                OnPropertyChanged(() => DisableAllowed);
                OnPropertyChanged(() => ActivateEnabled);
                OnPropertyChanged(() => ValueOnDeactivateEnabled);
            }
        }

        #endregion Connect

        public bool RegColumnEnabled => RegEnabled && NameEnabled;

        public bool RegistrationEnable => AllowRegistarionEditing && RegColumnEnabled;

        public bool InverseEnabled => (_circuit.EnableInverse || MainViewModel.T200Static.Config.CzgVersion < "4.5.0.2") && AllowInputOutputEditing;

        public bool Inverse
        {
            get => _circuit.Inverse;
            set
            {
                // While disabled, writes are dropped silently, so a binding can push a value
                // without the circuit changing.
                if (!InverseEnabled) return;

                _circuit.Inverse = value;

                OnPropertyChanged(() => Inverse);
                OnPropertyChanged(() => InverseChanged);
            }
        }

        public bool InverseChanged => _circuit.Inverse_Param.IsChanged;

        public bool ValueOnDeactivateEnabled => (_circuit.DeactivateEnable || !(MainViewModel.T200Static.Config.CzgVersion < "4.3.0.0")) && !_circuit.Activated && NameEnabled && AllowInputOutputEditing;

        public bool ValueOnDeactivateChanged => _circuit.ValueOnDeactivate_Param.IsChanged;

        public bool ValueOnDeactivate
        {
            get => _circuit.ValueOnDeactivate;
            set
            {
                if (!ValueOnDeactivateEnabled) return;

                _circuit.ValueOnDeactivate = value;

                OnPropertyChanged(() => ValueOnDeactivate);
                OnPropertyChanged(() => ValueOnDeactivateChanged);
            }
        }

        public bool ActivateEnabled => _circuit.DeactivateEnable && NameEnabled && AllowInputOutputEditing;

        public bool ActivateChanged => _circuit.Activated_Param.IsChanged;

        public bool Activated
        {
            get => _circuit.Activated;
            set
            {
                if (!ActivateEnabled) return;

                _circuit.Activated = value;

                OnPropertyChanged(() => Activated);
                OnPropertyChanged(() => ActivateChanged);
                // Activation decides whether ValueOnDeactivate can be edited, so that flag is
                // raised again too.
                OnPropertyChanged(() => ValueOnDeactivateEnabled);
                OnPropertyChanged(() => ValueOnDeactivateChanged);
            }
        }

        public int? WorkDt
        {
            // Delays are shown in whole milliseconds, and the cast drops any fractional part.
            // Non-physical inputs read as null, and their setter ignores writes.
            get => IsPhysical ? (int)_circuit.WorkDt.TotalMilliseconds : (int?)null;
            set
            {
                if (!IsPhysical || !value.HasValue) return;

                // The value is checked against the bounds 0 and 9999 ms before it is stored.
                PageViewModelBase.ValidateRange(value.Value, 0, 9999, 0);

                _circuit.WorkDt = TimeSpan.FromMilliseconds(value.Value);

                OnPropertyChanged(() => WorkDt);
                OnPropertyChanged(() => WorkDtChanged);
            }
        }

        public bool WorkDtChanged => _circuit.WorkDt_Param.IsChanged;

        public int? ReturnDt
        {
            get => IsPhysical ? (int)_circuit.ReturnDt.TotalMilliseconds : (int?)null;
            set
            {
                if (!IsPhysical || !value.HasValue) return;

                PageViewModelBase.ValidateRange(value.Value, 0, 9999, 0);

                _circuit.ReturnDt = TimeSpan.FromMilliseconds(value.Value);

                OnPropertyChanged(() => ReturnDt);
                OnPropertyChanged(() => ReturnDtChanged);
            }
        }

        public bool ReturnDtChanged => _circuit.ReturnDt_Param.IsChanged;

        #region V 3.0.0.0

        public virtual string SourceName => _circuit.SourceName;

        /// <summary>
        /// Sorts by source type first, as type times 10000. LED, input and block sources then add
        /// NumberIndex times 100 plus NumberIndex2 when NumberIndex2 is non-negative, or else
        /// NumberIndex alone. For example, a type that casts to 2 with indexes 3 and 5 gives 20305.
        /// The result is 0 when no circuit is set.
        /// </summary>
        public int SourceSortIndex => _circuit == null ? 0 :
            _circuit.SignalSourceType_Param.Value switch
            {
                SignalSourceType.Led or SignalSourceType.Binputs or SignalSourceType.Blocks =>
                    _circuit.Source.NumberIndex2 >= 0 ? (int)_circuit.SignalSourceType_Param.Value * 10000 + (_circuit.Source.NumberIndex * 100) + _circuit.Source.NumberIndex2 : (int)_circuit.SignalSourceType_Param.Value * 10000 + _circuit.Source.NumberIndex,
                _ => (int)_circuit.SignalSourceType_Param.Value * 10000
            };

        #endregion V 3.0.0.0

        public CzgReceptBlockCircuit2 Circuit => _circuit;

        /// <summary>
        /// Leaves the circuit unset and passes no registrator event to the base.
        /// </summary>
        public DiscreteInputViewModel(int bitIndex, int circuitIndex) : base(null)
        {
            _bitIndex = bitIndex;
            Index = circuitIndex;
        }

        public DiscreteInputViewModel(ICZGRegistratorEvent re, int circuitIndex, CzgReceptBlockCircuit2 circuit, int word, string blockName = "") : base(re)
        {
            _circuit = circuit;
            // A blank blockName falls back to the owning block's name. The label reads the name,
            // then the LzgName in brackets, then the block type title.
            var name = string.IsNullOrWhiteSpace(blockName) ? circuit.Owner.Name : blockName;
            Block = $"{name} ({circuit.Owner.LzgName}) {circuit.Owner.LzgBlock.BlockTypeDescription.Title}";
            // Each register word holds 16 bits, so word 2 and input 3 give (2 << 4) + 3 = 35.
            _bitIndex = (word << 4) + circuit.InputIndex;
            Index = circuitIndex;
        }

        public void UpdateValue(MemoryBlock memoryBlock)
        {
            // Value has a private setter, so this is the only way it changes; the page's timer
            // calls it.
            Value = memoryBlock.GetBitValue(_bitIndex);
            OnPropertyChanged(() => Value);
        }
    }
}
