/*
 * Shows and edits the calculated measurings of the loaded configuration in a grid, with
 * register-interface and journal columns, multi-cell edit and clipboard support. The view models
 * build a list of CalculatedValueViewModel from config.CalculatedMeasuringList on each OnUpdate.
 * The live variant then reads the calc-measure memory block on every timer tick and pushes it into
 * each item. The params variant keeps only non-logic measurings and gates editing by user
 * permissions. Each item wraps one CalculatedMeasuring and writes edits straight into it, raising
 * notifications for dependent values and changed flags. Range limits go through
 * CalculatedValueDiapasonViewModel, which checks each limit against its neighbours.
 */
using System;
using System.Linq;
using Cfg.Properties;
using Telerik.Windows.Controls.GridView;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG.Units;
using System.Collections.Generic;
using Arm4.Model;

namespace Arm4.View
{
	/// <summary>
	/// Представление для настройки вычисляемых величин
	/// </summary>
	public partial class CalculatedValuesSettingsView
	{
		public CalculatedValuesSettingsView()
		{
			InitializeComponent();

			// The register columns are built from MainViewModel.T200Static.Config as it stands
			// when the view is constructed.
			RegColumn.AddRegInterfaceColumnToDataGrid(CalcValuesList, MainViewModel.T200Static.Config);
			RegColumn.AddRegJournalsColumnToDataGrid(CalcValuesList, MainViewModel.T200Static.Config);
			MultipleEdit.Attach(CalcValuesList);
		}

		private void CalculatedValuesSettingsView_OnLoaded(object sender, RoutedEventArgs e)
		{
			// Clipboard copy and paste is hooked up again on every Loaded event.
			ClipboardRadGridViewSettings.Attach(CalcValuesList);
		}
	}

	internal class CalculatedValuesViewModelBase: PageViewModel
	{
		#region Properties
		public List<CalculatedValueViewModel> Values { get; protected set; }
		#endregion

		#region Methods
		/// <summary>
		/// Replaces Values with one fresh wrapper per measuring, in configuration order, on every
		/// configuration update, so earlier items and their Value text are dropped.
		/// </summary>
		protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
		{
			Values = config.CalculatedMeasuringList.Select(cm => new CalculatedValueViewModel(cm)).ToList();
			OnPropertyChanged(() => Values);
		}
		#endregion
	}

	internal class CalculatedValuesViewModel: CalculatedValuesViewModelBase
	{
		#region Methods
		protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
		{
			// Values stays null until the first OnUpdate has built the list, so timer ticks that
			// arrive earlier are ignored.
			if (Values == null) return;

			var block = memoryMap.CalcMeasures;
			// When the read fails, the error is reported and every item keeps the text from its
			// last successful update.
			if (!connection.ReadMemoryIntoBlock(block))
			{
				ErrorManager.ErrorReadMemoryBlockUpdateTimer(block);
				return;
			}

			// Every item reads its own slot from the same block, so one memory read serves the
			// whole list.
			foreach (var v in Values)
				v.UpdateValue(block);
		}
		#endregion
	}

	internal class CalculatedValuesParamsViewModel: CalculatedValuesViewModelBase
	{
		#region Properties
        public List<ParameterViewModelBase> Settings { get; protected set; }
		#endregion

		#region Methods
		protected override void OnUpdate(Melrevio.CZGLib.CZG2.CzgConfig2 config)
		{
			// Logic measurings are left out here. Enabled and SmoothCoeffEnabled are fixed from
			// the user's permissions when the list is built, so a permission change shows only
			// after the next OnUpdate.
			Values = config.CalculatedMeasuringList.Where(cm => !cm.IsLogic).Select(cm => new CalculatedValueViewModel(cm){Enabled=AllowCalcValuesEditing, SmoothCoeffEnabled = AllowSmoothEditing}).ToList();
            // The calculation period appears as a single read-only parameter taken from
            // config.Soft.CalcMeasurands and labelled in milliseconds.
            Settings = new List<ParameterViewModelBase>
                           {
                               new ParameterViewModel(string.Empty, Resources.CalculatedValues_Period,
                                                      config.Soft.CalcMeasurands, Resources.CalculatedValuesUnit_Ms)
                                   {Enabled = false}
                           };
			OnPropertyChanged(() => Values);
			OnPropertyChanged(() => Settings);
		}

        public bool AllowSmoothEditing { get { return MainViewModel.AllowUserPermission(Terminal200Permissions.S_Smooth); } }
        public bool AllowCalcValuesEditing { get { return MainViewModel.AllowUserPermission(Terminal200Permissions.S_CalcMea); } }
		#endregion
	}

    /// <summary>
    /// Adds no members, so it behaves exactly like CalculatedValuesParamsViewModel under a separate
    /// type.
    /// </summary>
    internal class CalcValuesProtocolParamsViewModel : CalculatedValuesParamsViewModel
    {
    }

    /// <summary>
    /// Пограничное значение
    /// </summary>
    /// <remarks>
    /// Т.к. пограничных значений несколько и возникает необходимость в валидации одного значения с учётом соседних, то
    /// при валидации используются текущие соседние значения владельца
    /// </remarks>
    internal class CalculatedValueDiapasonViewModel : ViewModelBase<CalculatedValueViewModel>
    {
	    /// <summary>
	    /// Position of this limit in Owner.Diapasons. The setter's neighbour lookups assume six
	    /// limits, indices 0 to 5.
	    /// </summary>
	    private readonly int _index;
	    private readonly Melrevio.CZGLib.CZG.CZGParameter<double> _param;

        public double Value
	    {
		    get
		    {
			    return _param.Value;
		    }
            set
		    {
		        // A limit must lie between its neighbours: the next limit (index + 1) is the lower
		        // bound and the previous one (index - 1) is the upper bound, so limits descend as
		        // the index rises. Example: with Diapasons[1] at 80 and Diapasons[3] at 40,
		        // Diapasons[2] accepts 40 to 80. Index 0 has no upper neighbour and index 5 has no
		        // lower one.
		        PageViewModelBase.ValidateRange(value,
		            _index < 5 ? Owner.Diapasons[_index + 1].Value : double.MinValue,
		            _index > 0 ? Owner.Diapasons[_index - 1].Value : double.MaxValue, 0);
                _param.Owner.SetCzgParameterValue(_param, value);
                OnPropertyChanged("Value");
            }
        }

        public CalculatedValueDiapasonViewModel(CalculatedValueViewModel owner, Melrevio.CZGLib.CZG.CZGParameter<double> param, int index)
            : base(owner)
	    {
	        _param = param;
		    _index = index;

	    }
    }

    /// <summary>
    /// Вычисляемая величина
    /// </summary>
    internal partial class CalculatedValueViewModel : RegistratorNodeBase
    {
        /// <summary>
        /// Selects the slot width in UpdateValue: true reads 8-byte doubles, false reads 4-byte
        /// singles.
        /// </summary>
        private readonly bool _double;

        #region Properties
        public CalculatedMeasuring CalculatedMeasuring { get; }

        /// <summary>
        /// One-based for display. The underlying CalculatedMeasuring.Index counts from zero and is
        /// also the slot number used in UpdateValue.
        /// </summary>
        public int Index { get { return CalculatedMeasuring.Index + 1; } }
        public string Name { get { return CalculatedMeasuring.Name; } }
        public bool IsLogic { get { return CalculatedMeasuring.IsLogic; } }

        public bool Enabled { get; set; }
        public bool EnabledDescription { get; set; }

        public bool OscillographyChanged { get { return CalculatedMeasuring.Oscillography_Param.IsChanged; } }
        public bool OscChangeEnabled { get { return false; } }
        public bool ChangeOscillographyEnabledChanged { get { return CalculatedMeasuring.ChangeOscillographyEnabled_Param.IsChanged; } }
        public bool OscillEnabled { get { return OscilEnabled; } }

        public bool Oscillography
        {
            get { return CalculatedMeasuring.Oscillography; }
            set
            {
                // Writes are silently dropped, with no change notification, while
                // ChangeOscillographyEnabled is false.
                if (!ChangeOscillographyEnabled) return;
                CalculatedMeasuring.Oscillography = value;
                OnPropertyChanged("Oscillography");
                OnPropertyChanged("OscillographyChanged");
            }
        }

        public bool ChangeOscillographyEnabled
        {
            get { return CalculatedMeasuring.ChangeOscillographyEnabled; }
            set
            {
                CalculatedMeasuring.ChangeOscillographyEnabled = value;
                OnPropertyChanged("ChangeOscillographyEnabled");
                OnPropertyChanged("ChangeOscillographyEnabledChanged");
                OnPropertyChanged("OscChangeEnabled");
            }
        }

        public bool SmoothCoeffChanged { get { return CalculatedMeasuring.SmoothCoeff_Param.IsChanged; } }
        public bool SmoothCoeffEnabled { get; set; }

        public double SmoothCoeff
        {
            get { return CalculatedMeasuring.SmoothCoeff; }
            set
            {
                // The accepted range is 0.01 to 1.
                PageViewModelBase.ValidateRange(value, 0.01, 1, 0);
                CalculatedMeasuring.SmoothCoeff = value;
                OnPropertyChanged("SmoothCoeff");
                OnPropertyChanged("SmoothCoeffChanged");
            }
        }

        public bool MaxValueChanged { get { return CalculatedMeasuring.MaxValue_Param.IsChanged; } }

        public double MaxValue
        {
            get { return CalculatedMeasuring.MaxValue; }
            set
            {
                // The value is stored as float, so precision beyond single precision is lost.
                // DeadBand itself is untouched, but its absolute form scales with MaxValue:
                // DeadBand 2500 gives 5 at MaxValue 200 and 10 at MaxValue 400, hence the extra
                // notifications.
                PageViewModelBase.ValidateRange((float)value, 0, float.MaxValue, 0);
                CalculatedMeasuring.MaxValue = (float)value;
                OnPropertyChanged("MaxValue");
                OnPropertyChanged("MaxValueChanged");
                OnPropertyChanged("DeadBandAbsolute");
                OnPropertyChanged("DeadBandChanged");
            }
        }

        public bool DeadBandChanged { get { return CalculatedMeasuring.DeadBand_Param.IsChanged; } }

        public double DeadBandPercent
        {
            // DeadBand is kept as an integer in thousandths of a percent, so 12500 reads as 12.5.
            get { return CalculatedMeasuring.DeadBand / 1000d; }
            set
            {
                PageViewModelBase.ValidateRange(value, 0, 100, 0);
                // Rounded to the nearest thousandth of a percent: 12.3456 is stored as 12346 and
                // reads back as 12.346.
                CalculatedMeasuring.DeadBand = (int)Math.Round(value * 1000);
                OnPropertyChanged("DeadBandPercent");
                OnPropertyChanged("DeadBandAbsolute");
                OnPropertyChanged("DeadBandChanged");
            }
        }

        public double DeadBandAbsolute
        {
            // This is DeadBandPercent percent of MaxValue: DeadBand 12500 with MaxValue 80 gives
            // 12500 * 80 / 100000 = 10.
            get { return CalculatedMeasuring.DeadBand * MaxValue / 100000d; }
            set
            {
                PageViewModelBase.ValidateRange(value, 0, MaxValue, 0);
                // Inverse of the getter: 5 with MaxValue 200 gives 2500. With a MaxValue of 0
                // only 0 passes the range check, and it is stored as 0 without the division.
                CalculatedMeasuring.DeadBand = MaxValue == 0 ? 0 : (int)Math.Round(value * 100000 / MaxValue);
                OnPropertyChanged("DeadBandPercent");
                OnPropertyChanged("DeadBandAbsolute");
                OnPropertyChanged("DeadBandChanged");
            }
        }

        public bool RangeLimitEnableChanged { get { return CalculatedMeasuring.RangeLimitsEnabled_Param.IsChanged; } }

        public bool RangeLimitsEnable
        {
            get { return CalculatedMeasuring.RangeLimitsEnabled; }
            set
            {
                // Toggling this also flips DiapasonsEnabled, which is why that notification is
                // raised here too.
                CalculatedMeasuring.RangeLimitsEnabled = value;
                OnPropertyChanged("RangeLimitsEnable");
                OnPropertyChanged("DiapasonsEnabled");
                OnPropertyChanged("RangeLimitEnableChanged");
            }
        }

        /// <summary>
        /// Diapason0 to Diapason5 bind single grid columns to Diapasons[0] to Diapasons[5]. Each
        /// setter goes through the diapason view model, so the neighbour check applies before the
        /// column's own value and changed flag are raised.
        /// </summary>
        public bool Diapason0Changed { get { return CalculatedMeasuring.RangeLimits_Params[0].IsChanged; } }
        public double Diapason0
        {
            get { return Diapasons[0].Value; }
            set
            {
                Diapasons[0].Value = value;
                OnPropertyChanged("Diapason0");
                OnPropertyChanged("Diapason0Changed");
            }
        }

        public bool Diapason1Changed { get { return CalculatedMeasuring.RangeLimits_Params[1].IsChanged; } }
        public double Diapason1
        {
            get { return Diapasons[1].Value; }
            set
            {
                Diapasons[1].Value = value;
                OnPropertyChanged("Diapason1");
                OnPropertyChanged("Diapason1Changed");
            }
        }

        public bool Diapason2Changed { get { return CalculatedMeasuring.RangeLimits_Params[2].IsChanged; } }
        public double Diapason2
        {
            get { return Diapasons[2].Value; }
            set
            {
                Diapasons[2].Value = value;
                OnPropertyChanged("Diapason2");
                OnPropertyChanged("Diapason2Changed");
            }
        }

        public bool Diapason3Changed { get { return CalculatedMeasuring.RangeLimits_Params[3].IsChanged; } }
        public double Diapason3
        {
            get { return Diapasons[3].Value; }
            set
            {
                Diapasons[3].Value = value;
                OnPropertyChanged("Diapason3");
                OnPropertyChanged("Diapason3Changed");
            }
        }

        public bool Diapason4Changed { get { return CalculatedMeasuring.RangeLimits_Params[4].IsChanged; } }
        public double Diapason4
        {
            get { return Diapasons[4].Value; }
            set
            {
                Diapasons[4].Value = value;
                OnPropertyChanged("Diapason4");
                OnPropertyChanged("Diapason4Changed");
            }
        }

        public bool Diapason5Changed { get { return CalculatedMeasuring.RangeLimits_Params[5].IsChanged; } }
        public double Diapason5
        {
            get { return Diapasons[5].Value; }
            set
            {
                Diapasons[5].Value = value;
                OnPropertyChanged("Diapason5");
                OnPropertyChanged("Diapason5Changed");
            }
        }

        /// <summary>
        /// Formatted live reading set by UpdateValue. It is null until the first update.
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// Six range limits, highest at index 0 and lowest at index 5, following the neighbour rule
        /// in CalculatedValueDiapasonViewModel.
        /// </summary>
        public List<CalculatedValueDiapasonViewModel> Diapasons { get; set; }

        public bool DiapasonsEnabled
        {
            // False while the list is missing or empty, while range limits are switched off, or
            // while the item is not editable.
            get { return Diapasons != null && Diapasons.Any() && RangeLimitsEnable && Enabled; }
        }
        #endregion

        #region Methods
        public void UpdateValue(MemoryBlock memoryBlock)
        {
            // The slot offset is Index times the slot width: Index 3 starts at byte 24 for doubles
            // (3 << 3) or at byte 12 for singles (3 << 2).
            double value = _double
                ? BitConverter.ToDouble(memoryBlock.Data, CalculatedMeasuring.Index << 3)
                : BitConverter.ToSingle(memoryBlock.Data, CalculatedMeasuring.Index << 2);

            var unit = CalculatedMeasuring.MeasuringUnit;
            // Logic measurings show 1 for any non-zero reading and 0 otherwise, with no unit.
            if (unit != null && unit.Unit == Unit.Logic)
                Value = Math.Abs(value) > 0 ? "1" : "0";
            else
            {
                // With no unit the name is empty. Absolute mode uses the unit's Name, and any
                // other mode uses its NominalName.
                string unitName = unit == null
                    ? string.Empty
                    : CalculatedMeasuring.MeasuringUnitMode == UnitMode.Absolute ? unit.Name : unit.NominalName;
                string outputFormat = CalculatedMeasuring.OutputFormat;
                int digits = 5;
                // The digit count comes from a printf-style format: "%8.3f" loses % and f, becomes
                // "8.3" and splits into "8" and "3", giving 3 digits; a comma separator is read
                // the same way. Anything without exactly two parts and a numeric second part falls
                // back to 5, which also replaces the 0 that a failed TryParse leaves.
                if (!string.IsNullOrEmpty(outputFormat))
                {
                    string[] parts = outputFormat.Replace("%", "").Replace("f", "").Replace(',', '.').Split('.');
                    if (parts.Length != 2 || !int.TryParse(parts[1], out digits))
                        digits = 5;
                }
                // Example: value 12.3456 with 3 digits and unit name U gives "12.346 U", using the
                // current culture's decimal separator.
                Value = string.Format("{0:F" + digits + "} {1}", value, unitName);
            }
            OnPropertyChanged(() => Value);
        }

        /// <summary>
        /// The cast needs the concrete CZGParameter&lt;double&gt;, because the diapason writes
        /// through its Owner. Any other ICzgParameter&lt;double&gt; throws InvalidCastException
        /// here.
        /// </summary>
        private CalculatedValueDiapasonViewModel CreateDiapason(Melrevio.CZGLib.CZG.ICzgParameter<double> param, int index)
        {
            return new CalculatedValueDiapasonViewModel(this, (Melrevio.CZGLib.CZG.CZGParameter<double>)param, index);
        }
        #endregion
    }
}
