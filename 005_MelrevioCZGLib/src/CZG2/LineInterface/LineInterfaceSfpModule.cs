/*
 * Holds the SFP monitoring parameters and the DDM in/out flag of one line interface, and keeps the
 * matrix rows of that interface's service signals in line with the flag. The constructor creates
 * the parameter list. InitData then builds threshold limits and names for five monitored
 * quantities, parses the limit defaults and applies them through SetDefaultSettings. Changing
 * DDMInOutFunctionEnabled raises DDMInOutFunctionChanged, whose handler runs CorrectSfpSignals.
 * That method removes surplus rows or inserts the SFP-only signal rows inside a matrix batch
 * change, then stores the allowed signal list in the owner's interface settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2;
using Melrevio.Common;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.LineInterface
{
	public class LineInterfaceSfpModule : CzgComponent2
	{
		/// <summary>
		/// Zero-based index. Index 0 selects the first line interface's service signals in
		/// CorrectSfpSignals, any other value the second. The load and save algorithms store it
		/// plus one.
		/// </summary>
		public int LineInterface;
		public SfpModuleParameterList SfpParameterList;
		public List<string> controlNameList;
		public List<string> unitNameList;
		/// <summary>
		/// Assigned in the constructor before InitData, which reads config.LZGConfig.LimitsList
		/// through it.
		/// </summary>
		public CzgConfig2 config;

		public override string ComponentName
		{
			get { return "DigitalInterfaceUnit_SFPModuleParams"; }
		}

        /// <summary>
        /// Raised by the DDMInOutFunctionEnabled setter with a null sender and null arguments. The
        /// constructor subscribes OnDdmInOutFunctionChanged to it.
        /// </summary>
        public event EventHandler DDMInOutFunctionChanged;      
        /// <summary>
        /// Row index of the first item GetListStartedByType returns for LogicalSignal in the matrix
        /// IMOS list. When there is none, it falls back to the number of non-flex rows flagged
        /// IsCPSignal. CorrectSfpSignals uses it as the insertion point of last resort.
        /// </summary>
        public int LogicalSignalIndex => System.Linq.Enumerable.FirstOrDefault(Melrevio.CZGLib.CZG2.Matrix.CzgDiscreteSignal.GetListStartedByType(
                                                                                  Owner.Matrix.ImosList, Melrevio.CZGLib.CZG2.Matrix.CzgDiscreteSignalType.LogicalSignal))?.Index
                                           ?? Owner.Matrix.ImosList.Count(i => !i.IsFlex && i.IsCPSignal);

        /// <summary>
        /// Needs config and SfpParameterList set. ThresHoldLimitList receives 20 limits in groups
        /// of four per quantity (up error, down error, up warning, down warning). The quantities
        /// are temperature, voltage, current, transmitter power and receiver power, so quantity k
        /// owns entries 4k to 4k+3.
        /// </summary>
        public void InitData()
		{
			LzgLimitsList limits = config.LZGConfig.LimitsList;
			// Number of parameter groups created below, one per quantity.
			int limitsCount = 5;
			ThresHoldLimitList.AddRange(new List<LzgLimitRange>
			{
				limits.DIO_Temp_ThresHoldUpErrLimit, limits.DIO_Temp_ThresHoldDownErrLimit, limits.DIO_Temp_ThresHoldUpWarnLimit, limits.DIO_Temp_ThresHoldDownWarnLimit,
				limits.DIO_Voltage_ThresHoldUpErrLimit, limits.DIO_Voltage_ThresHoldDownErrLimit, limits.DIO_Voltage_ThresHoldUpWarnLimit, limits.DIO_Voltage_ThresHoldDownWarnLimit,
				limits.DIO_Current_ThresHoldUpErrLimit, limits.DIO_Current_ThresHoldDownErrLimit, limits.DIO_Current_ThresHoldUpWarnLimit, limits.DIO_Current_ThresHoldDownWarnLimit,
				limits.DIO_TransPower_ThresHoldUpErrLimit, limits.DIO_TransPower_ThresHoldDownErrLimit, limits.DIO_TransPower_ThresHoldUpWarnLimit, limits.DIO_TransPower_ThresHoldDownWarnLimit,
				limits.DIO_RecPower_ThresHoldUpErrLimit, limits.DIO_RecPower_ThresHoldDownErrLimit, limits.DIO_RecPower_ThresHoldUpWarnLimit, limits.DIO_RecPower_ThresHoldDownWarnLimit, 
			});
			// Index-aligned with the limit groups. The power unit appears twice because both
			// transmitter and receiver power use it.
			controlNameList = new List<string>
							  {
								  Melrevio.Common.Properties.Resources.TemperatureControl,
								  Melrevio.Common.Properties.Resources.VoltageControl,
								  Melrevio.Common.Properties.Resources.CurrentControl,
								  Melrevio.Common.Properties.Resources.TransmitterPowerControl,
								  Melrevio.Common.Properties.Resources.ReceiverPowerControl
							  };
			unitNameList = new List<string>
						   {
							   Melrevio.Common.Properties.Resources.TemperatureUnit,
							   Melrevio.Common.Properties.Resources.VoltageUnit,
							   Melrevio.Common.Properties.Resources.CurrentUnit,
							   Melrevio.Common.Properties.Resources.PowerUnit,
							   Melrevio.Common.Properties.Resources.PowerUnit
						   };
			// Parses each limit's DefaultValue in the same order, so ThresHoldLimitsValueList[n]
			// is the default for ThresHoldLimitList[n].
			ThresHoldLimitList.Each(limit => ThresHoldLimitsValueList.Add(Melrevio.Common.Common.ParseStringToDouble(limit.DefaultValue)));
			// The loop index becomes the parameter's Index, which SetDefaultSettings uses to find
			// its four defaults.
			for (int i = 0; i < limitsCount; i++)
				SfpParameterList.Add(new SfpModuleParameter(LineInterfaceData.SfpModuleGroupNames[i].Value, controlNameList[i], unitNameList[i], i));
			SetDefaultSettings();
		}

		/// <summary>
		/// The load and save loops take their count from
		/// Owner.UpaskInterfaceSettings.SfpModuleCount rather than from this field.
		/// </summary>
		public int SfpModuleCount = 5;
		/// <summary>
		/// Field initializers run before the constructor body, so these lists exist by the time
		/// InitData adds to them.
		/// </summary>
		public List<LzgLimitRange> ThresHoldLimitList = new List<LzgLimitRange>();
		public List<double> ThresHoldLimitsValueList = new List<double>();

		/// <summary>
		/// Order matters. config and SfpParameterList must be set before InitData uses them. The
		/// handler is subscribed only after InitData. LineInterface is assigned last, so it is
		/// still 0 while InitData runs.
		/// </summary>
		public LineInterfaceSfpModule(CzgConfig2 _config, int lineInterfaceIndex) : base(_config)
		{
			DDMInOutFunction_Param = this.CreateCzgParameter(false);
            config = _config;
			RegisterChildEntities(SfpParameterList = new SfpModuleParameterList(_config));
			InitData();
			DDMInOutFunctionChanged += OnDdmInOutFunctionChanged;
            LineInterface = lineInterfaceIndex;
        }

        /// <summary>
        /// Acts only for a CzgConfig2 in the Work state that has a line interface block; otherwise
        /// the flag change leaves the matrix untouched.
        /// </summary>
        public void OnDdmInOutFunctionChanged(Object sender, EventArgs e)
        {
            var cfg = CzgConfig as CzgConfig2;
            var lifBlock = cfg?.BlockList.LineInterfaceBlock;
            if (cfg == null || cfg.ConfigState != CzgConfigState.Work || lifBlock == null)
                return;
            CorrectSfpSignals();
        }

        /// <summary>
        /// Counts the non-flex rows whose discrete signal is a CzgLineInterfaceSignal for this line
        /// interface. It compares that count with the service signals now allowed: those not marked
        /// EnabledOnlySFPModule, plus the SFP-only ones while DDM is on. With DDM off, surplus rows
        /// are removed from the end. With DDM on, the SFP-only signals are inserted as new rows.
        /// </summary>
        public void CorrectSfpSignals()
        {
            var cfg = CzgConfig as CzgConfig2;
            if (cfg == null)
                return;
            IEnumerable<CzgImos2> listImos = cfg.Matrix.ImosList.Where(i => !i.IsFlex);
            // EndBatchChanging sits in the finally block, so the batch is closed on the early
            // return as well as on exceptions.
            cfg.Matrix.BeginBatchChanging();
            try
            {
                var firstServLifInd = LineInterface == 0; //true, если сф на первом ДСЭ
                List<CzgImos2> listCftImos = listImos.Where(x => (x.DiscreteSignal as CzgLineInterfaceSignal)?.LineInterface == LineInterface)
                                                     .ToList();
                // The query is deferred, so every Count() and ToList() below filters again with
                // the DDM flag as it is at that moment.
                var servLifSignals = (firstServLifInd
                            ? cfg.LZGConfig.LineInterfaceBlock.FirstLineInterfaceServiceSignals
                            : cfg.LZGConfig.LineInterfaceBlock.SecondLineInterfaceServiceSignals)
                                 .Where(s => !s.EnabledOnlySFPModule || DDMInOutFunctionEnabled);
                var index = listCftImos.Count;
                // For example, 3 rows present and 3 allowed signals means nothing to do. This
                // return also skips updating LineInterfaceSignals.
                if (index == servLifSignals.Count())
                    return;
                if (!DDMInOutFunctionEnabled)
                {
                    // Reversed so that Take picks the last rows. For example, 5 rows with 3
                    // allowed signals removes the last two, the later one first, so removing it
                    // does not move the earlier one.
                    listCftImos.Reverse();
                    listCftImos.Take(index - servLifSignals.Count()).ToList().Each(imos => cfg.Matrix.RemoveRowAt(imos.Index));
                }
                else
                {
                    var signalType = firstServLifInd
                                         ? CzgDiscreteSignalType.LineIface1UpaskSignal
                                         : CzgDiscreteSignalType.LineIface2UpaskSignal;
                    // FS address numbering continues after the existing rows. With 3 rows, the new
                    // ones get suffixes 4, 5 and so on.
                    int fsCounter = index + 1;
                    // New rows go after the last existing signal of this line interface, or at the
                    // logical signal position if it has none.
                    int discSignalInd = listCftImos.Count > 0
                                        ? listCftImos.Max(x => x.Index) + 1
                                        : System.Linq.Enumerable.FirstOrDefault(Melrevio.CZGLib.CZG2.Matrix.CzgDiscreteSignal.GetListStartedByType(listImos, signalType))?.Index
                                        ?? LogicalSignalIndex;
                    // Only the SFP-only signals are inserted here; the others are expected among
                    // the existing rows.
                    var listLifSignals = servLifSignals.Where(x => x.EnabledOnlySFPModule);
                    foreach (ServiceTranceiverSignal signal in listLifSignals)
                    {
                        // The insertion index increases after each row, so the new rows keep the
                        // order of listLifSignals.
                        CzgImos2 imos = cfg.Matrix.InsertRow(discSignalInd++, false).Imos;
                        imos.Name = signal.SignalName;
                        if (firstServLifInd)
                            imos.DiscreteSignal = new CzgLineInterface1DiscreteSignal(signal);
                        else
                            imos.DiscreteSignal = new CzgLineInterface2DiscreteSignal(signal);
                        // The address is the signal's FsAddress text with the running counter
                        // appended as a decimal string.
                        imos.FSAddress = signal.FsAddress + (fsCounter++).ToString();
                    }
                }
                // Stores the allowed signals filtered with the current DDM flag into this line
                // interface's general parameters.
                Owner.UpaskInterfaceSettings.LineInterfaces[LineInterface].GeneralParams.LineInterfaceSignals = servLifSignals.ToList();
            }
            finally
            {
                cfg.Matrix.EndBatchChanging();
            }
        }

        /// <summary>
        /// Resets each group to Control false and Setting 0, and takes thresholds from
        /// ThresHoldLimitsValueList at 4 * Index to 4 * Index + 3. For example, Index 1 (voltage)
        /// reads entries 4 to 7.
        /// </summary>
        public void SetDefaultSettings()
        {
            SfpParameterList.Each(x =>
            {
                x.Control = false;
                x.Setting = 0;
                x.ThresHoldUpErr = ThresHoldLimitsValueList[4 * x.Index];
                x.ThresHoldDownErr = ThresHoldLimitsValueList[(4 * x.Index) + 1];
                x.ThresHoldUpWarn = ThresHoldLimitsValueList[(4 * x.Index) + 2];
                x.ThresHoldDownWarn = ThresHoldLimitsValueList[(4 * x.Index) + 3];
            });
        }

		public ICzgParameter<Boolean> DDMInOutFunction_Param { get; private set; }

		public Boolean DDMInOutFunctionEnabled
		{
			get { return this.GetCzgParameterValue(DDMInOutFunction_Param); }
			set
			{
                // Raises the change event only when the value differs, so assigning the same value
                // again does not rerun the matrix correction.
                if (DDMInOutFunction_Param.Value != value)
                {
                    this.SetCzgParameterValue(DDMInOutFunction_Param, value);
                    var handler = DDMInOutFunctionChanged;
                    handler?.Invoke(null, null);
                }
			}
		}
	}
}
