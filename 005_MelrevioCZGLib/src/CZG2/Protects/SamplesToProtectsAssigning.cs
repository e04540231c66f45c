/*
 * Places each protect's samples within one period so DSP processing load is spread evenly across
 * sample positions. Protects are handled from longest processing time down. For each protect,
 * every allowed starting offset yields evenly spaced positions. The offset whose added load gives
 * the lowest variance wins, and its load is added to samplesUsing before the next protect is
 * placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Version;
using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2.Protects
{
	[Serializable]
	public class SamplesToProtectsAssigning
	{
		/// <summary>
		/// Keeps the previous call's value, or 24 initially, when the config has no Soft.
		/// </summary>
		int SampleCountPerPeriod = 24;

		public void PerformOn(CzgConfig2 czgConfig)
		{
			if (czgConfig == null)
				return;

			SampleCountPerPeriod = czgConfig.Soft?.WorkingFrequency.CountSamples ?? SampleCountPerPeriod;

			List<int> samplesUsing = Enumerable.Repeat(0, SampleCountPerPeriod).ToList();

			//Длительные защиты должны получать равномерные отсчеты
			foreach (var protect in czgConfig.ProtectList.OrderByDescending(item => item.DspProcessingTimeInTacts))
			{
				int protectDspProcessingTimeInTacts = protect.DspProcessingTimeInTacts;
				int protectSamplesCount = protect.Samples.Count;

				if (protectSamplesCount == 0)
					continue;

				// With 24 positions and 3 samples the spacing is 8, so offset o gives o, o+8 and
				// o+16. More samples than positions give spacing 0, no offsets and no assignment.
				int baseSampleOifssetInSamplesInterval = SampleCountPerPeriod / protectSamplesCount;
				int[] bestSamplesUsing = null;
				double irregularityMeasureOfSamplesUsing = 0;

				IEnumerable<int> firstSamples;
				if (czgConfig.CzgVersion >= (CZGVersion)"4.5.0.2" && czgConfig.Soft?.LogicFrequency == 1 && baseSampleOifssetInSamplesInterval % 2 == 0)
					firstSamples = Enumerable.Range(0, baseSampleOifssetInSamplesInterval / 2).Select(item => item * 2);
				else
					firstSamples = Enumerable.Range(0, baseSampleOifssetInSamplesInterval);

				foreach (int firstSample in firstSamples)
				{
					int[] dataProtectSamples = Enumerable.Range(0, protectSamplesCount)
						.Select(item => firstSample + item * baseSampleOifssetInSamplesInterval).ToArray();

					int[] newSamplesUsnig = samplesUsing.ToArray();
					dataProtectSamples.Each(item => newSamplesUsnig[item] += protectDspProcessingTimeInTacts);

					double irregularityMeasure = GetIrregularityMeasureOfSamplesUsing(newSamplesUsnig);

					// Strict less-than keeps the earliest offset on ties.
					if (bestSamplesUsing == null || irregularityMeasure < irregularityMeasureOfSamplesUsing)
					{
						bestSamplesUsing = dataProtectSamples;
						irregularityMeasureOfSamplesUsing = irregularityMeasure;
					}
				}

				if (bestSamplesUsing != null)
				{
					foreach (int sampleNumber in Enumerable.Range(0, protect.Samples.Count))
					{
						int sample = bestSamplesUsing[sampleNumber];
						protect.Samples[sampleNumber].Value = sample;
						samplesUsing[sample] += protectDspProcessingTimeInTacts;
					}
				}
			}
		}

		/// <summary>
		/// Мера неравномерности использования отсчетов.
		/// </summary>
		/// <param name="samplesUsing">Отсчеты защит.</param>
		/// <returns>Мера неравномерности.</returns>
		static double GetIrregularityMeasureOfSamplesUsing(IEnumerable<int> samplesUsing)
		{
			// Mean of squares minus squared mean: loads {2, 0} give 2 − 1 = 1.
			return samplesUsing.Select(item => item * item).Average() - Math.Pow(samplesUsing.Average(), 2);
		}
	}
}
