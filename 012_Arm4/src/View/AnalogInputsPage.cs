/*
 * Shows live analog-input readings from the device and feeds the vector diagram. On each timer
 * tick the page view model sets a prepare flag in device memory, reads the analog-input block, and
 * then asks every signal to decode its own slice of that block. The page takes the angle of the
 * chosen base signal and passes it to every signal, so all angles are shown relative to it. The
 * page's `Vectors` list, built from the signals' colours and the optional impedance vectors, is
 * rebuilt each time it is read. `OnUpdate` must run before the timer path, because it creates
 * `Signals` and `UserZ`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.Common;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    class AnalogInputsPageViewModel : PageViewModel, IVectorDiagramPage
    {
        #region Свойства и поля

        public List<SignalViewModel> Signals { get; protected set; }

        /// <summary>
        /// Builds a new list on every read. It holds the signals whose colour is not transparent,
        /// followed by the `UserZ` vectors, which are added only when Z display is switched on and
        /// `UserZ` has at least one vector.
        /// </summary>
        public List<IVector> Vectors
        {
            get
            {
                var list = new List<IVector>();

                list.AddRange(Signals.OfType<AnalogInputViewModel>().Where(s => s.ShowOnVectorDiagram));

                if (ZValueEnabled && UserZ?.Vectors.Any() == true)
                    list.AddRange(UserZ.Vectors);

                return list;
            }
        }

        private AnalogInputViewModel _baseVector;
        /// <summary>Базовый сигнал.</summary>
        public AnalogInputViewModel BaseVector
        {
            get { return _baseVector; }
            // A null value or a non-AC input is ignored, so the previous base stays in place. The
            // old base is told about the new one first, so it can drop its base marker, and then
            // the new base is told, so it can add the marker.
            set
            {
                if (value == null) return;
                if (value.AC == false) return;

                if (_baseVector != null)
                    _baseVector.UpdateIsBase(value);

                _baseVector = value;
                _baseVector.UpdateIsBase(value);
            }
        }

        /// <summary>
        /// These are .NET fixed-point format strings with 1 to 7 decimals. `CurrentBitIndex` is
        /// kept within 0..6 by the can-execute checks of the two commands.
        /// </summary>
        private List<string> Bits = new List<string> { "F1", "F2", "F3", "F4", "F5", "F6", "F7" };
        /// <summary>
        /// Index 3 selects "F4", so values start with four decimals.
        /// </summary>
        private int _currentBitIndex = 3;

        private int CurrentBitIndex
        {
            get { return _currentBitIndex; }
            set
            {
                _currentBitIndex = value;
                OnPropertyChanged("CanIncrBitCommand");
                OnPropertyChanged("CanDescBitCommand");
            }
        }

        /// <summary>
        /// `UpdateValues` reads this on every call, so a change of precision appears the next time
        /// the values are recomputed.
        /// </summary>
        public string CurrentBit
        {
            get { return Bits[CurrentBitIndex]; }
        }

        public ICommand _decrBitCommand;
        public ICommand DecrBitCommand
        {
            get
            {
                return _decrBitCommand ?? (_decrBitCommand = new DelegateCommand((o) =>
                {
                    CurrentBitIndex--;
                }, (o) => CanDescBitCommand));
            }
        }

        public bool CanDescBitCommand
        {
            get { return CurrentBitIndex != 0; }
        }

        public ICommand _incrBitCommand;
        public ICommand IncrBitCommand
        {
            get
            {
                return _incrBitCommand ?? (_incrBitCommand = new DelegateCommand((o) =>
                {
                    CurrentBitIndex++;
                }, (o) => CanIncrBitCommand));
            }
        }

        public bool CanIncrBitCommand
        {
            get { return CurrentBitIndex != Bits.Count - 1; }
        }

        /// <summary>Включено/Выключено отображения ZValue.</summary>
        public bool ZValueEnabled
        {
            // The flag is kept in the shared user settings rather than on the page, so it is the
            // same for every page and session that uses those settings.
            get { return MainViewModel.Instance.UserSettings.ZValueEnabled; }
            set
            {
                MainViewModel.Instance.UserSettings.ZValueEnabled = value;
                OnPropertyChanged("ZValueEnabled");
            }
        }

        /// <summary>Доступность отображения ZValue.</summary>
        public bool ZValueVisible
        {
            // Z can be offered only when the impedance model has at least one current and at least
            // one voltage.
            get
            {
                return UserZ != null
                       && UserZ.Currents.Any()
                       && UserZ.Voltages.Any();
            }
        }

        public UserZViewModel UserZ { get; set; }

        public Visibility IsWine
        {
            // Hidden when `Common.IsWineSystem` is true, visible otherwise.
            get { return Common.IsWineSystem ? Visibility.Hidden : Visibility.Visible; }
        }

        #endregion

        #region Методы

        protected override void OnUpdate(CzgConfig2 config)
        {
            //binding
            Signals = new List<SignalViewModel>();
            foreach (CzgChain2 x in config.ChainList)
                Signals.Add(new AnalogInputViewModel(this, x));
            OnPropertyChanged("Signals");
            OnPropertyChanged("Vectors");
            BaseVector = Signals.OfType<AnalogInputViewModel>().FirstOrDefault(s => s.AC);

            //модель расчета сопротивлений
            UserZ = new UserZViewModel
            {
                AnalogInputViewModel = _baseVector,
            };
            // `UserZ` is created after the base has been chosen, so it receives the same base
            // input the page uses.
            UserZ.Update(config);
            OnPropertyChanged("ZValueVisible");
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            // If the write or the read fails, the tick is skipped and every displayed value keeps
            // its previous reading.
            if (!ReadAnalogInputs(connection, memoryMap))
                return;

            //угол базового сигнала
            double baseAngle = _baseVector?.GetVectorAngle() ?? 0;

            //signals
            foreach (var x in Signals)
                x.UpdateValues(baseAngle);

            //полное сопротивление Z
            UserZ?.OnUpdateTimer(baseAngle);

            NotifyVectorsChanged();
        }

        /// <summary>
        /// Descr="Читает аналоговые входы из модуля"
        /// </summary>
        public bool ReadAnalogInputs(TermConnection connection, MemoryMap memoryMap)
        {
            // The prepare word must be written before the block is read. If the write fails, the
            // read is not attempted.
            if (!connection.Client.WriteWord(memoryMap.PrepareAnalogInputs.Address, 1))
            {
                ErrorManager.ErrorWriteDataUpdateTimer(memoryMap.PrepareAnalogInputs.Address, 1);
                return false;
            }

            if (!connection.ReadMemoryIntoBlock(memoryMap.AnalogInputs))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.AnalogInputs);
                return false;
            }

            return true;
        }

        public void NotifyVectorsChanged()
        {
            OnPropertyChanged("Vectors");
        }

        protected override void Dispose(bool disposing)
        {
            // The base class is disposed first, and then the references are dropped.
            base.Dispose(disposing);
            UserZ = null;
            Signals?.Clear();
            Signals = null;
        }

        #endregion
    }

    /// <summary>
    /// A signal reads its values from a shared `MemoryBlock` that the page fills on each tick.
    /// Subclasses decode their own slice of it in `UpdateValues`.
    /// </summary>
    abstract class SignalViewModel : ViewModelBase
    {
        protected MemoryBlock MemoryBlock;

        /// <summary>
        /// Descr="Тип: Напряжение, Ток".
        /// </summary>
        public virtual string Type => string.Empty;

        /// <summary>
        /// Descr="Название аналогового входа."
        /// </summary>
        public string DisplayName { get; protected set; }

        /// <summary>
        /// Descr="Значение аналогового входа."
        /// </summary>
        public string Value { get; protected set; }

        /// <summary>
        /// Descr="Признак выделения значения красным цветом."
        /// </summary>
        public bool RedValue { get; protected set; }

        /// <summary>
        /// Descr="Обновляет значения сигнала при пересчете таймером."
        /// </summary>
        public virtual void UpdateValues(double baseAngle) { }
    }

    class AnalogInputViewModel : SignalViewModel, IVector
    {
        #region Свойства и поля

        /// <summary>
        /// This is the zero-based slot in the memory block and sets the byte offset. `Id` is the
        /// same number plus one.
        /// </summary>
        private readonly int _index;

        public int Index => _index;

        public int Id { get; }

        /// <summary>Первичное значение.</summary>
        public string ValuePrimary { get; private set; }

        /// <summary>Вторичное значение.</summary>
        public string ValueSecondary { get; private set; }

        /// <summary>Относительное значение.</summary>
        public string ValueRelative { get; private set; }

        /// <summary>Угол.</summary>
        public string Angle { get; private set; }

        /// <summary>Частота.</summary>
        public string Freq { get; private set; }

        private readonly double _nominal;
        private readonly double _transformation;
        private readonly AnalogInputsPageViewModel _analogInputsPageVm;

        public string Unit { get; }

        protected string Name;

        protected bool DisplayAngleInValue;

        public double DataAngle;
        public float DataFreq;
        public float DataValue;

        public Color Color
        {
            // Colours are stored per signal name in user settings. Choosing `Transparent` hides
            // the signal from the vector diagram.
            get { return MainViewModel.Instance.UserSettings.GetColor(Name); }
            set { MainViewModel.Instance.UserSettings.SetColor(Name, value); }
        }

        public readonly ProtectVectorDescr VectorDescr;

        public bool AC { get; }

        public bool ShowOnVectorDiagram
        {
            get { return !Color.Equals(Colors.Transparent); }
        }

        public string CurrentBit
        {
            // "F4" is used when the signal has no page, for example a protection vector built with
            // the protected constructor.
            get { return _analogInputsPageVm?.CurrentBit ?? "F4"; }
        }

        public bool IsBase
        {
            get { return _analogInputsPageVm?.BaseVector == this; }
        }

        #endregion

        #region Методы

        public AnalogInputViewModel(AnalogInputsPageViewModel analogInputsPageVM, CzgChain2 chain)
        {
            _analogInputsPageVm = analogInputsPageVM;
            Id = chain.Index + 1;
            DisplayName = Name = chain.FullName;
            VectorName = Name;

            // `Unit` stays null when the sensor type is neither current nor voltage.
            if (chain.SensorInputType == SensorInputType.Current)
                Unit = Resources.UnitA;
            if (chain.SensorInputType == SensorInputType.Voltage)
                Unit = Resources.UnitV;

            _index = chain.Index;
            _nominal = chain.Nominal;
            _transformation = chain.Transformation;
            // The signal counts as AC, and so gets an angle, a frequency and a vector, in Normal
            // mode, or in Harmonic mode when a harmonic is set for building the vector.
            AC = chain.SensorInputMode == InputSensorMode.Normal ||
                 (chain.SensorInputMode == InputSensorMode.Harmonic && chain.HarmonicForCreatingVector > 0);

            MemoryBlock = MainViewModel.T200Static.MemoryMap.AnalogInputs;
        }

        /// <summary>Конструктор сигнала Защиты.</summary>
        protected AnalogInputViewModel(ProtectVectorDescr vectorDescr)
        {
            // This must be assigned before `GetUnitName` runs, because that method throws when
            // `VectorDescr` is null.
            VectorDescr = vectorDescr;
            Unit = GetUnitName();
            _index = vectorDescr.DataIndex;
            _nominal = vectorDescr.Nominal;
            _transformation = vectorDescr.Transformation;
            DisplayName = Name = vectorDescr.NameRu;
            AC = true;
            MemoryBlock = MainViewModel.T200Static.MemoryMap.ProtectVectors;
        }

        public override void UpdateValues(double baseAngle)
        {
            // Each input takes 12 bytes: a value float at offset +0, an angle at +4 and a
            // frequency at +8. For index 2 that is bytes 24..35.
            int j = _index*12;
            DataValue = BitConverter.ToSingle(MemoryBlock.Data, j);
            DataAngle = CalcAngle(BitConverter.ToSingle(MemoryBlock.Data, j + 4), baseAngle);
            DataFreq = BitConverter.ToSingle(MemoryBlock.Data, j + 8);

            // A value of `float.MaxValue` or more is shown as "∞". Values below 10000 in magnitude
            // are shown as they are, and larger ones are divided by 1000 with a "k" prefix. With
            // F4, 230.5 gives "230.5000 V" and 12500 gives "12.5000 kV".
            ValueSecondary = (DataValue >= float.MaxValue) ? "∞"
                : (Math.Abs(DataValue) < 10000)
                ? $"{(DataValue.ToString(CurrentBit))} {Unit}"
                : $"{(DataValue/1000).ToString(CurrentBit)} k{Unit}";

            // The primary value is the secondary reading scaled by the transformation ratio and
            // formatted the same way. For example, 100 with a ratio of 120 gives 12000, shown as
            // "12.0000 k" plus the unit.
            double primValue = (DataValue*_transformation);

            ValuePrimary = (primValue >= float.MaxValue) ? "∞"
                : (Math.Abs(primValue) < 10000)
                ? $"{(primValue.ToString(CurrentBit))} {Unit}"
                : $"{(primValue/1000).ToString(CurrentBit)} k{Unit}";

            Value = MainViewModel.Instance.IsPrimaryDisplayMode ? ValuePrimary : ValueSecondary;

            // The relative value is updated only when the nominal is not near zero. Otherwise it
            // keeps whatever it held before, which is null at first. Example: 57.7 with a nominal
            // of 57.7 gives 1 formatted with the current precision.
            if (Math.Abs(_nominal) > 0.0001)
                ValueRelative = (DataValue >= float.MaxValue) ? "∞" : string.Format(Resources.Value0IsNominal, (DataValue/_nominal).ToString(CurrentBit));

            // Angle, frequency and vector data are updated only for AC signals. For others they
            // keep their earlier values.
            if (AC)
            {
                Angle = $"{DataAngle:F1}°";
                // The relative angle becomes the diagram angle by adding 90 and negating. For
                // example, 30° gives -120.
                VectorAngle = -(DataAngle + 90);

                Freq = string.Format(Resources.Value0F1Hz, DataFreq);

                VectorWidth = 1;

                if (DisplayAngleInValue)
                    Value = $"{Value},  {Angle}";
            }

            OnPropertyChanged("Value");
            OnPropertyChanged("ValuePrimary");
            OnPropertyChanged("ValueRelative");
            OnPropertyChanged("Angle");
            OnPropertyChanged("Freq");

            UpdateVector();
        }

        /// <summary>Вычисляет угол для конкретного сигнала.</summary>
        protected virtual double CalcAngle(double angle, double baseAngle)
        {
            // The base's raw angle is subtracted. For example, a raw angle of 100 with a base of
            // 40 gives 60. Subclasses can override this.
            return angle - baseAngle;
        }

        /// <summary>Возвращает угол в регистрах векторной диагммы.</summary>
        public double GetVectorAngle()
        {
            // Returns the raw stored angle, without subtracting any base, which is why the page
            // can use it as the reference.
            return BitConverter.ToSingle(MemoryBlock.Data, _index*12 + 4);
        }

        /// <summary>Обновляет информацию о том, что сигнал сделан базовым.</summary>
        public void UpdateIsBase(AnalogInputViewModel baseInput)
        {
            // The base marker "*" is added to the name only for signals that show their angle
            // inside `Value`. `IsBase` is refreshed in every case.
            if (DisplayAngleInValue)
            {
                DisplayName = (this == baseInput) ? Name + "*" : Name;
                OnPropertyChanged("DisplayName");
            }

            OnPropertyChanged("IsBase");
        }

        public void UpdateVector()
        {
            OnPropertyChanged("VectorName");
            OnPropertyChanged("VectorWidth");
            OnPropertyChanged("VectorAngle");
            OnPropertyChanged("Color");
        }

        private string GetUnitName()
        {
            if (VectorDescr == null)
                throw new ArgumentNullException("VectorDescr");

            // Volts and ohms have their own unit strings. Any other unit falls back to amperes.
            switch (VectorDescr.Unit)
            {
                case ProtectVectorUnit.V:
                    return Resources.UnitV;

                case ProtectVectorUnit.Om:
                    return Resources.UnitOm;

                default:
                    return Resources.UnitA;
            }
        }

        public string VectorName { get; }

        public double VectorAngle { get; set; }

        public double VectorWidth { get; set; }

        public bool IsProtectVector => VectorDescr != null;
        #endregion
    }
}
