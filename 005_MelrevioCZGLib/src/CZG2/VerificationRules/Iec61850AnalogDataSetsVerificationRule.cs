/*
 * Verifies the IEC 61850 analog data set settings of a CzgConfig2, and runs only when IEC 61850
 * settings exist and the IEC 61850 Ethernet protocol is present and enabled. Verify runs four
 * checks in turn: chains whose group lacks the create-vector flag, the protocol's maximum analog
 * signal count against the chain count and its limit range, calculated measurements with a logic
 * unit in analog data sets, and outgoing GOOSE data sets holding unsupported signal types. The ARM
 * flag given to the constructor turns the first two checks' errors into warnings. Those two checks
 * attach a resolver that resets the chains' vector-creation harmonic and sample and rewrites the
 * maximum count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IEC61850TreeModel.Classes.IEC61850Project;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
	public class Iec61850AnalogDataSetsVerificationRule : CzgConfigVerificationRule
	{
		/// <summary>
		/// When true, the create-vector and signal-count problems are reported as warnings instead
		/// of errors.
		/// </summary>
		private readonly bool _isARM;
		/// <summary>
		/// Cleared before the logic-unit check on every call, so measurements found by an earlier
		/// Verify are not reported again.
		/// </summary>
		private List<CalculatedMeasuring> errorUnitCalculatedMeasuring;

		public Iec61850AnalogDataSetsVerificationRule(bool isARM)
		{
			_isARM = isARM;
			errorUnitCalculatedMeasuring = new List<CalculatedMeasuring>();
		}

		public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
		{
			// Check "CreateVector" flags of chain signals in analog data sets
			if (!(czgConfig is CzgConfig2 checkedCzgConfig))
				return;

			if (checkedCzgConfig.Iec61850Settings == null)
				return;

			var protocol = checkedCzgConfig.EthernetProtocols.FirstOrDefault(p => p.IsIec61850);
			if (protocol == null || !protocol.Enabled)
				return;

			string errChainName = string.Empty;
			// Keeps each chain from being listed twice when it appears in several analog data
			// sets.
			List<string> uniqueChainsList = new List<string>();
			foreach (var ds in checkedCzgConfig.Iec61850Settings.DataSets.Where(ds => ds.DataSetType == IecDataSetType.Analog).ToList())
			{
				IEnumerable<IDataSetViewModel> chainsInDataSetList;
				if (checkedCzgConfig.VerCore >= "7.1.0.5")
				{
					var dataSetSignals = ds.Signals.Where(x => x.SignalType != IecSignalType.GooseInState).Select(i => i.Signal).ToList();
					chainsInDataSetList =
					checkedCzgConfig.GetIec61850Signals(ds.DataSetType).Where(item => item.In(dataSetSignals));
				}
				else
				{
					var dataSetSignals = ds.Signals.Select(i => i.Signal);
					chainsInDataSetList =
						checkedCzgConfig.GetIec61850Signals(ds.DataSetType).Where(item => item.In(dataSetSignals));
				}
				
				
				
				foreach (var chain in chainsInDataSetList.Select(s=>s.Signal).OfType<CzgChain2>())
				{
					if (!uniqueChainsList.Contains(chain.FullName) && !chain.ChainGroup.IsCreateVector)
					{
						uniqueChainsList.Add(chain.FullName);
						// Builds a list such as "A;B;" that is appended to the message text.
						errChainName += chain.FullName + ";";
					}
				}
			}

			if (errChainName.IsNotEmpty() && checkedCzgConfig.CzgVersion >= "4.5.0.0")
			{
				if (_isARM)
					verificationResult.AddWarningMessage(Properties.Resources.Iec61850AnalogDataSetsVerificationRule_Verify + errChainName, GetProblemResolver());
				else
					verificationResult.AddErrorMessage(Properties.Resources.Iec61850AnalogDataSetsVerificationRule_Verify + errChainName, GetProblemResolver());
			}

			var param = Iec61850AdditionalParameters.From(protocol).MaximumAnalogSignalsCount;
			if (param != null)
			{
				int paramValue = 0;
				// The value may be stored as an int or as a string. Any other type leaves the
				// limit at 0.
				if (param.Value is int)
					paramValue = (int)param.Value;
				else if (param.Value is string)
					paramValue = Int32.Parse((string)param.Value);

				var chainsCount = checkedCzgConfig.Iec61850Settings.DataSets.Iec61850AnalogDataSetsChainsCount;
				// Example: a maximum of 10 with 12 chains gives an error, or a warning in ARM
				// mode. A maximum of 12 with 10 chains gives only a warning, and only outside ARM
				// mode.
				if (paramValue < chainsCount)
				{
					if (_isARM)
						verificationResult.AddWarningMessage(Properties.Resources.Iec61850AnalogDataSetsVerificationRule_Verify1, GetProblemResolver());
					else
						verificationResult.AddErrorMessage(Properties.Resources.Iec61850AnalogDataSetsVerificationRule_Verify1, GetProblemResolver());
				}
				else if (!_isARM && paramValue > chainsCount && chainsCount > 0)
					verificationResult.AddWarningMessage(Properties.Resources.Iec61850AnalogDataSetsVerificationRule_Verify1, GetProblemResolver());
				
				// This range check always raises an error, whatever the ARM flag.
				if (paramValue > ((LzgLimitRange)param.Limit).Max || paramValue < ((LzgLimitRange)param.Limit).Min)
				{
					verificationResult.AddErrorMessage(String.Format(Properties.Resources.Iec61850AnalogDataSetsVerificationRule_Verify_Максимальное_кол_во_аналоговых_сигналов_протокола_IEC61850_вне_допустимого_диапазона____0___1__, ((LzgLimitRange) param.Limit).Min, ((LzgLimitRange) param.Limit).Max));
				}

			}

			// Проверка датасета на сигналы измерения логического типа
			this.errorUnitCalculatedMeasuring.Clear();
			// Distinct makes each calculated measurement appear once, even if several analog data
			// sets reference it.
			foreach (int dataIndex in ((CzgConfig2)czgConfig).Iec61850Settings.DataSets.Where(ds => ds.DataSetType == IecDataSetType.Analog)
			.SelectMany(dataSet => dataSet.Signals)
			.Where(signal => signal.SignalType == IecSignalType.CalcMeasure).Select(signal => signal.DataIndex).Distinct())
			{
				// Signals with index -1 are skipped before the index is used on
				// CalculatedMeasuringList.
				if (dataIndex == -1)
				{
					continue;
				}

				CalculatedMeasuring calculatedMeasuring = ((CzgConfig2)czgConfig).CalculatedMeasuringList[dataIndex];
				if (calculatedMeasuring.MeasuringUnit.Unit == Melrevio.CZGLib.LZG.Units.Unit.Logic)
				{
					errorUnitCalculatedMeasuring.Add(calculatedMeasuring);
				}
			}

			if (errorUnitCalculatedMeasuring.Any())
			{
				verificationResult.AddErrorMessage(String.Format(Properties.Resources.Iec61850AnalogDataSetsVerificationRule_AnalogDatasetContainsMeasurementsOfLogicalTypeMsg, GetJoinString(errorUnitCalculatedMeasuring.Select(i => i.Name).ToList())));
			}

			string errDataSetNameOutGoose = "";

			((CzgConfig2)czgConfig).Iec61850Settings.OutGooseSettings.PacketSettingsList.Select(x1 => x1.DataSetName).Each(x =>
			{
				// A data set is flagged when any of its signals has a type outside the listed set.
				// Each flagged name is prefixed with a comma, e.g. ",A,B".
				if (((CzgConfig2)czgConfig).Iec61850Settings.DataSets
					.Where(ds => ds.Name == x)
					.SelectMany(dataSet => dataSet.Signals)
					.Where(signal => signal.SignalType.NotIn(new[]
					{
						IecSignalType.Chain,
						IecSignalType.CalcMeasure,
						IecSignalType.IMOS,
						IecSignalType.SwitchControl,
						IecSignalType.LedState,
						IecSignalType.RegDspState,
						IecSignalType.RegSSF,
						IecSignalType.GooseIn,
						IecSignalType.SettlementCycle_Bool,
						IecSignalType.SettlementCycle_Float
					}))
					.ToList().Any())
					errDataSetNameOutGoose += "," + x;
			});
			
			// Substring(1) drops the leading comma, so ",A,B" becomes "A,B".
			if (errDataSetNameOutGoose.Any())
			{
				{
					verificationResult.AddWarningMessage(String.Format(Properties.Resources.Iec6185DataSets_OutGoose_SignalNotSupported, errDataSetNameOutGoose.Substring(1)));
				}
			}
		}

		/// <summary>
		/// Both the create-vector and the signal-count problems share this resolver, so applying it
		/// fixes both.
		/// </summary>
		private static CzgConfigVerificationErrorResolver GetProblemResolver()
		{
			return new DelegateCzgConfigVerificationErrorResolver(delegate(CzgConfig2 cfg)
			{
				foreach (var ds in cfg.Iec61850Settings.DataSets.Where(ds => ds.DataSetType == IecDataSetType.Analog).ToList())
				{
					// Selects the same chains the first check reports: chains in analog data sets
					// whose group has IsCreateVector false.
					var chainList = ds.Signals.Select(s=>s.Signal).OfType<CzgChain2>().Where(s => !s.ChainGroup.IsCreateVector).ToList();
					foreach (var chain in chainList)
					{
						Melrevio.CZGLib.CZG2.Chains.CzgChainGroup chainGroup = chain.ChainGroup;
						chainGroup.HarmonicForCreatingVector = chainGroup.DefaultHarmonicForCreatingVector;
						chainGroup.SampleForCreatingVector = 0;
					}
				}

				// Verify attaches this resolver only after it has found an IEC 61850 protocol,
				// which First relies on.
				var param = Iec61850AdditionalParameters.From(cfg.EthernetProtocols.First(p => p.IsIec61850)).MaximumAnalogSignalsCount;
				if (param != null)
				{
					param.Value = cfg.Iec61850Settings.DataSets.Iec61850AnalogDataSetsChainsCount;
					// The terminal restart flag follows whether setting the parameter changed it.
					cfg.TermRestartAfterUpdateConfigFlag = param.IsChanged;
				}

			}, Properties.Resources.Iec61850AnalogDataSetsVerificationRule_GetProblemResolver_Descr);
		}
	}
}
