/*
 * Rebuilds a list of registrator logs from a stored component section in three passes: the logs
 * with their three-language names, then the triggers, then the measurements. The counts for these
 * passes come from parameters 0, 1 and 2 of the "ComponentsCount" element. Triggers and
 * measurements name their owning log by a stored position and are appended to that log's lists, so
 * every log must exist before either pass runs. Trigger signals are resolved against the matrix
 * signal list, and measurement sources against the configuration's calculated measurings and slow
 * logic outputs.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MeasurementLogger.Settings;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using System;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.MeasurementLogger
{
	class CzgMeasurementLoggerLoadAlgorithm : CzgComponentLoadAlgorithm2<RegistratorLogList>
	{
		protected override void LoadComponentData(IETALReader czgLoader, string componentName, RegistratorLogList component)
		{
			// With no logs stored, the method returns at once, so the trigger and measurement
			// counts are never read.
			var loggerCount = czgLoader.ReadElementParameterAsInt(componentName, "ComponentsCount", 0);
			if (loggerCount == 0) return;

			// The owning configuration supplies the matrix, the calculated measurings and the slow
			// logic outputs that resolve the references below.
			var config = OwnerHelper.GetOwner<CzgConfig2>(component);
			if (config == null) throw new ArgumentNullException("config");

            for (int i = 0; i < loggerCount; i++)
            {
                // Each new log gets a generated default name from its constructor, and the three
                // stored names then overwrite it. Log names live in resource group 0, numbered
                // from 1.
                component.Add(new RegistratorLog(config));
                component[i].Name_Param.Ru = czgLoader.ReadElementNamedParameterFromResource(componentName, 0, i + 1, "Ru");
                component[i].Name_Param.En = czgLoader.ReadElementNamedParameterFromResource(componentName, 0, i + 1, "En");
                component[i].Name_Param.Es = czgLoader.ReadElementNamedParameterFromResource(componentName, 0, i + 1, "Es");
            }


            var triggerCount = czgLoader.ReadElementParameterAsInt(componentName, "ComponentsCount", 1);
			// These two filtered lists must match the ones the save algorithm builds, because a
			// stored trigger signal number is a one-based position within one of them. For
			// example, stored 3 with kind 1 picks imosItems[2].
			var imosItems = config.Matrix.ImosList.Where(i => !i.IsCPSignal).ToArray();
			var slOutItems = config.Matrix.ImosList.Where(i => i.IsCPSignal &&
				i.DiscreteSignal.SignalType == Matrix.CzgDiscreteSignalType.SL_Out_Bool).ToArray();
			for (int i = 1; i <= triggerCount; i++)
			{
				var loggerSectionName = string.Format("Trigger{0}", i);
				// Parameter 0 is used directly as a zero-based position in the log list, so a
				// value beyond the loaded logs throws from the indexer.
				var loggerIndex = czgLoader.ReadElementParameterAsInt(componentName, loggerSectionName, 0);
				var loggerSettings = new TriggerSetting();
				component[loggerIndex].TriggerSettingList.Add(loggerSettings);
                loggerSettings.Name_Param.Ru = czgLoader.ReadElementNamedParameterFromResource(componentName, 1, i, "Ru");
                loggerSettings.Name_Param.En = czgLoader.ReadElementNamedParameterFromResource(componentName, 1, i, "En");
                loggerSettings.Name_Param.Es = czgLoader.ReadElementNamedParameterFromResource(componentName, 1, i, "Es");
                loggerSettings.TriggerType = (MeasurementTriggerType)czgLoader.ReadElementParameterAsInt(componentName, loggerSectionName, 1);
				// Parameter 3 is stored one-based with 0 meaning no signal, so the subtraction
				// gives -1 for none.
				var imosIndex = czgLoader.ReadElementParameterAsInt(componentName, loggerSectionName, 3) - 1;
				// Parameter 2 selects which filtered list the index refers to: 1 for non-CP
				// signals, 2 for CP signals of type SL_Out_Bool, 0 for no signal. Any other value
				// leaves Imos as the new TriggerSetting starts.
				switch ((czgLoader.ReadElementParameterAsInt(componentName, loggerSectionName, 2)))
				{
					case 1:
						if (imosIndex < 0 || imosIndex >= imosItems.Length)
							throw new IndexOutOfRangeException("imosIndex");
						loggerSettings.Imos = imosItems[imosIndex];
						break;
					case 2:
						if (imosIndex < 0 || imosIndex >= slOutItems.Length)
							throw new IndexOutOfRangeException("imosIndex");
						loggerSettings.Imos = slOutItems[imosIndex];
						break;
					case 0:
						loggerSettings.Imos = null; break;
				}
				loggerSettings.TriggerCondition = (MeasurementTriggerCondition)czgLoader.ReadElementParameterAsInt(componentName, loggerSectionName, 4);
				loggerSettings.Period = (UInt32)czgLoader.ReadElementParameterAsInt(componentName, loggerSectionName, 5);
			}

			var measurementCount = czgLoader.ReadElementParameterAsInt(componentName, "ComponentsCount", 2);
			for (int i = 1; i <= measurementCount; i++)
			{
				var measurementSectionName = string.Format("Measurement{0}", i);
				var loggerIndex = czgLoader.ReadElementParameterAsInt(componentName, measurementSectionName, 0);
				var measurementSettings = new MeasurementSetting();
				component[loggerIndex].MeasurementSettingList.Add(measurementSettings);
                measurementSettings.Name_Param.Ru = czgLoader.ReadElementNamedParameterFromResource(componentName, 2, i, "Ru");
                measurementSettings.Name_Param.En = czgLoader.ReadElementNamedParameterFromResource(componentName, 2, i, "En");
                measurementSettings.Name_Param.Es = czgLoader.ReadElementNamedParameterFromResource(componentName, 2, i, "Es");
                // A stored 0 becomes -1 here, meaning no calculated value; the kind parameter is
                // then not read and CalculatedValue keeps its initial value.
                var calculatedValueIndex = czgLoader.ReadElementParameterAsInt(componentName, measurementSectionName, 1) - 1;
				if (calculatedValueIndex >= 0)
				{
					// Kind 1 looks up a calculated measuring and kind 2 a slow logic output by
					// their Index property, not by list position; for example, stored 5 finds
					// Index 4. A missing match throws with a resource message.
					switch (czgLoader.ReadElementParameterAsInt(componentName, measurementSectionName, 2))
					{
						case 1:
							measurementSettings.CalculatedValue = config.CalculatedMeasuringList.FirstOrDefault(cm => cm.Index == calculatedValueIndex) ?? throw new Exception(Properties.Resources.RL_CMNotFound);
							break;
						case 2:
							measurementSettings.CalculatedValue = config.SlowLogicOutputs.FirstOrDefault(x => x.Index == calculatedValueIndex) ?? throw new Exception(Properties.Resources.RL_SlowOutputItemNotFound);
							break;
						default:
							measurementSettings.CalculatedValue = null;
							break;
					}
				}
				// Units are one-based positions in the owner's LZG unit list. An index past its
				// end throws a load range exception naming m_unit.
				var unitIndex = czgLoader.ReadElementParameterAsInt(componentName, measurementSectionName, 3) - 1;
				if (unitIndex >= 0)
				{
					var unitList = component.Owner.LZGConfig.UnitList;
					if (unitIndex >= unitList.Count)
						throw new CzgElementParameterOutOfRangeLoadExcepton("m_unit");

					measurementSettings.Unit = unitList[unitIndex];
				}
			}
		}

		protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
		{
			// Besides the base requirements, the matrix must be fully loaded, because triggers
			// resolve their signals from its ImosList.
			base.DefineComponentsRequiredForLoad(czgConfig, required);
			required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.Loaded);
		}
	}
}
