/*
 * Writes a list of registrator logs to a component section in the layout the load algorithm reads
 * back. It writes a "ComponentsCount" element with the log, trigger and measurement totals, then
 * numbered Trigger and Measurement elements, then the three-language names in resource groups 0, 1
 * and 2. Triggers and measurements are flattened across logs in log order and numbered from 1 in
 * that order, so the name numbers taken from the flattened arrays line up with the element
 * numbers. References to signals, calculated values and units are stored as one-based numbers,
 * with 0 for none.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.MeasurementLogger.Settings;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;
using System;
using System.Linq;
using System.Globalization;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.MeasurementLogger
{
    class CzgMeasurementLoggerSaveAlgorithm : CzgComponentSaveAlgorithm<RegistratorLogList>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, RegistratorLogList czgComponent)
		{
			var document = componentWriter.DocumentWriter;
            var section = componentWriter.SectionName;
			var config = OwnerHelper.GetOwner<CzgConfig2>(czgComponent);
			if (config == null) throw new ArgumentNullException("config");

			// The flattened arrays give the totals for the header and the positions used to number
			// resource names at the end.
			var triggers = (from rl in czgComponent
							from t in rl.TriggerSettingList
							select t).ToArray();
			var measurements = (from rl in czgComponent
								from m in rl.MeasurementSettingList
								select m).ToArray();

			document.NewComponentPart(section, "ComponentsCount");
			document.WriteElementParameter(section, "ComponentsCount", 0, czgComponent.Count);
			document.WriteElementParameter(section, "ComponentsCount", 1, triggers.Length);
			document.WriteElementParameter(section, "ComponentsCount", 2, measurements.Length);


			var currentTriggerIndex = 1;
			// These lists are built with the same filters as on load, so a position written here
			// maps back to the same signal. For example, the third non-CP signal has IndexOf 2 and
			// is written as 3.
			var imosItems = (from i in config.Matrix.ImosList where !i.IsCPSignal select i).ToArray();
			var slOutItems = (from i in config.Matrix.ImosList
							  where i.IsCPSignal && i.DiscreteSignal.SignalType == CzgDiscreteSignalType.SL_Out_Bool
							  select i).ToArray();
			document.NewComponentPart(section, "Triggers");
			foreach (var logger in czgComponent)
			{
				foreach (var trigger in logger.TriggerSettingList)
				{
					// Parameter 0 stores the owning log's Index, which the loader uses as a
					// position in the log list.
					document.WriteElementParameter(section, string.Format("Trigger{0}", currentTriggerIndex), 0, logger.Index);
					document.WriteElementParameter(section, string.Format("Trigger{0}", currentTriggerIndex), 1, (int)trigger.TriggerType);
					// Kind 1 marks a non-CP signal and 2 a CP signal; 0 means no signal.
					document.WriteElementParameter(section, string.Format("Trigger{0}", currentTriggerIndex), 2,
						trigger.Imos == null ? 0 : trigger.Imos.IsCPSignal == false ? 1 : 2);
					document.WriteElementParameter(section, string.Format("Trigger{0}", currentTriggerIndex), 3,
						trigger.Imos == null ? 0 : trigger.Imos.IsCPSignal == false ?
							Array.IndexOf(imosItems, trigger.Imos) + 1 : Array.IndexOf(slOutItems, trigger.Imos) + 1);
					document.WriteElementParameter(section, string.Format("Trigger{0}", currentTriggerIndex), 4, (int)trigger.TriggerCondition);
					// The counter advances only on this last write, so all six parameters go to
					// the same element name.
					document.WriteElementParameter(section, string.Format("Trigger{0}", currentTriggerIndex++), 5,
						trigger.Period.ToString(CultureInfo.InvariantCulture));
				}
			}

			// Measurement elements have their own series and are numbered from 1 again.
			currentTriggerIndex = 1;
			document.NewComponentPart(section, "Measurements");
			foreach (var logger in czgComponent)
			{
				foreach (var measurement in logger.MeasurementSettingList)
				{
					document.WriteElementParameter(section, string.Format("Measurement{0}", currentTriggerIndex), 0, logger.Index);
					// A calculated measuring writes its Index+1 first, otherwise a slow logic
					// output writes its Index+1. Any other or null value gives 0, which the loader
					// reads as no calculated value.
					document.WriteElementParameter(section, string.Format("Measurement{0}", currentTriggerIndex), 1,
						(measurement.CalculatedValue as CalculatedMeasuring)?.Index + 1 ?? (measurement.CalculatedValue as CzgSlowLogicOutputItem)?.Index + 1 ?? 0);
					document.WriteElementParameter(section, string.Format("Measurement{0}", currentTriggerIndex), 2, GetCalculatedMeasuringType(measurement.CalculatedValue));
					// The unit is written as Index+1, or 0 when there is none; the element counter
					// advances on this last write.
					document.WriteElementParameter(section, string.Format("Measurement{0}", currentTriggerIndex++), 3, measurement.Unit?.Index + 1 ?? 0);
				}
			}
            // Log names are numbered by Index+1, while trigger and measurement names are numbered
            // by their position in the flattened arrays plus one.
            czgComponent.Each(rl => componentWriter.DocumentWriter.WriteElementNamedParameterToResource(componentWriter.SectionName,0,rl.Index + 1,rl.Name_Param));
            triggers.Each(t => componentWriter.DocumentWriter.WriteElementNamedParameterToResource(componentWriter.SectionName,1, Array.IndexOf(triggers, t)+1,t.Name_Param));
            measurements.Each(m => componentWriter.DocumentWriter.WriteElementNamedParameterToResource(componentWriter.SectionName,2, Array.IndexOf(measurements, m) + 1,m.Name_Param));
        }

        /// <summary>
        /// Maps the value's runtime type to the stored kind: 1 for a calculated measuring, 2 for a
        /// slow logic output, and 0 for anything else, including null.
        /// </summary>
        internal static int GetCalculatedMeasuringType(ICalculatedValue cm)
		{
			switch (cm)
			{
				case CalculatedMeasuring c: return 1;
				case CzgSlowLogicOutputItem s: return 2;
				default: return 0;
			}
		}
	}
}
