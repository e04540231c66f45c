using System.Collections.Generic;
using System.Linq;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes.IEC61850Project;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGLib.CZG2
{
	/// <summary>
	/// Correct algorithm for CzgConfig version from 4.5.1.2 
	/// to actual config file version in archiver configurations
	/// </summary>
	internal class CzgConfigCorrectorAlgorithm_4_5_1_3 : CzgConfigCorrectorAlgorithm_4_5_1_2
	{
		protected override void Correct(CzgConfig2 czgConfig)
		{
			base.Correct(czgConfig);

			CorrectImosIec104Client(czgConfig);
			CorrectSettlementCycleIec61850(czgConfig);
		}	   

		private void CorrectSettlementCycleIec61850(CzgConfig2 czgConfig)
		{
			// Titles of changed packets are collected for logging. One packet can be reached
			// through several signals, so duplicates are removed with Distinct when the messages
			// are built. The VLAN list also collects incoming packet titles.
			var statusOutMessageGooseMinPeriodCountSignals = new List<string>();
			var statusOutMessageGooseDoubleIncreasePeriodCountSignals = new List<string>();
			var statusOutVLanID = new List<string>();
			// The shared Goose setting is either outgoing or incoming packet settings, so only the
			// matching block applies; a null value skips both.
			if (czgConfig.SettlementCycle.Goose is OutGoosePacketSettings outGoose)
			{
				if (outGoose.MessageGooseMinPeriodCount != 1)
				{
					statusOutMessageGooseMinPeriodCountSignals.Add(outGoose.Title);
					outGoose.MessageGooseMinPeriodCount = 1;
				}

				if (outGoose.MessageGooseDoubleIncreasePeriodCount != 0)
				{
					statusOutMessageGooseDoubleIncreasePeriodCountSignals.Add(outGoose.Title);
					outGoose.MessageGooseDoubleIncreasePeriodCount = 0;
				}

				if (outGoose.VLanID != 0)
				{
					statusOutVLanID.Add(outGoose.Title);
					outGoose.VLanID = 0;
				}
			}

			if (czgConfig.SettlementCycle.Goose is InGoosePacketSettings inGoose
				&& inGoose.VLanID != 0)
			{
				statusOutVLanID.Add(inGoose.Title);
				inGoose.VLanID = 0;
			}

			foreach (var settlementCycleSignal in czgConfig.SettlementCycle.SettlementCycleSignals)
			{
				// GOOSE OUT
				if (settlementCycleSignal.StatusOutGoose != null)
				{
					if (settlementCycleSignal.StatusOutGoose.MessageGooseMinPeriodCount != 1)
					{
						statusOutMessageGooseMinPeriodCountSignals.Add(settlementCycleSignal.StatusOutGoose.Title);
						settlementCycleSignal.StatusOutGoose.MessageGooseMinPeriodCount = 1;
					}

					if (settlementCycleSignal.StatusOutGoose.MessageGooseDoubleIncreasePeriodCount != 0)
					{
						statusOutMessageGooseDoubleIncreasePeriodCountSignals.Add(settlementCycleSignal.StatusOutGoose.Title);
						settlementCycleSignal.StatusOutGoose.MessageGooseDoubleIncreasePeriodCount = 0;
					}

					if (settlementCycleSignal.StatusOutGoose.VLanID != 0)
					{
						statusOutVLanID.Add(settlementCycleSignal.StatusOutGoose.Title);
						settlementCycleSignal.StatusOutGoose.VLanID = 0;
					}
				}

				if (settlementCycleSignal.InauthenticityOutGoose != null)
				{
					if (settlementCycleSignal.InauthenticityOutGoose.MessageGooseMinPeriodCount != 1)
					{
						statusOutMessageGooseMinPeriodCountSignals.Add(settlementCycleSignal.InauthenticityOutGoose.Title);
						settlementCycleSignal.InauthenticityOutGoose.MessageGooseMinPeriodCount = 1;
					}

					if (settlementCycleSignal.InauthenticityOutGoose.MessageGooseDoubleIncreasePeriodCount != 0)
					{
						statusOutMessageGooseDoubleIncreasePeriodCountSignals.Add(settlementCycleSignal.InauthenticityOutGoose.Title);
						settlementCycleSignal.InauthenticityOutGoose.MessageGooseDoubleIncreasePeriodCount = 0;
					}

					if (settlementCycleSignal.InauthenticityOutGoose.VLanID != 0)
					{
						statusOutVLanID.Add(settlementCycleSignal.InauthenticityOutGoose.Title);
						settlementCycleSignal.InauthenticityOutGoose.VLanID = 0;
					}
				}

				// GOOSE IN
				if (settlementCycleSignal.StatusInGooseDataEntry != null
					&& (settlementCycleSignal.StatusInGooseDataEntry.Owner.VLanID != 0))
				{
					statusOutVLanID.Add(settlementCycleSignal.StatusInGooseDataEntry.Owner.Title);
					settlementCycleSignal.StatusInGooseDataEntry.Owner.VLanID = 0;
				}

				if (settlementCycleSignal.InauthenticityInGooseDataEntry != null
					&& (settlementCycleSignal.InauthenticityInGooseDataEntry.Owner.VLanID != 0))
				{
					statusOutVLanID.Add(settlementCycleSignal.InauthenticityInGooseDataEntry.Owner.Title);
					settlementCycleSignal.InauthenticityInGooseDataEntry.Owner.VLanID = 0;
				}
			}
			
			// Each kind produces one info message. For example, packet A fixed through two signals
			// and packet B through one give the list "A, B".
			if (statusOutMessageGooseMinPeriodCountSignals.Any())
				LogInfo($"{string.Format(Properties.Resources.CzgConfigCorrectorAlgorithm_4_5_1_3_CorrectSettlementCycleIec61850_MessageGooseMinPeriodCount_msg,
						string.Join(", ", statusOutMessageGooseMinPeriodCountSignals.Distinct()))}");

			if (statusOutMessageGooseDoubleIncreasePeriodCountSignals.Any())
				LogInfo($"{string.Format(Properties.Resources.CzgConfigCorrectorAlgorithm_4_5_1_3_CorrectSettlementCycleIec61850_MessageGooseDoubleIncreasePeriodCount_msg,
						string.Join(", ", statusOutMessageGooseDoubleIncreasePeriodCountSignals.Distinct()))}");

			if (statusOutVLanID.Any())
				LogInfo($"{string.Format(Properties.Resources.CzgConfigCorrectorAlgorithm_4_5_1_3_CorrectSettlementCycleIec61850_VLanID_msg,
					string.Join(", ", statusOutVLanID.Distinct()))}");
		}

		/// <summary>
		/// Correct INTGEN IEC104 client settings and remove signal settings (signal or flag name) from client IEC104 not available in IMOS
		/// </summary>
		/// <param name="config">Configuration</param>
		protected virtual void CorrectImosIec104Client(CzgConfig2 config)
		{
			var resultString = new System.Text.StringBuilder();
			foreach (var server in config.CzgIec104ClientSettings)
			{
				// These are the rows whose discrete signal is a server signal or flag of this
				// server; the as casts yield null for other kinds, so those rows drop out. Rows
				// still left after matching are removed from the matrix below.
				var imosInSettings = config.Matrix.ImosList.Where(i =>
					(i.DiscreteSignal as Matrix.CzgIec104ServerSignalDiscreteSignal)?.Signal.Server == server ||
					(i.DiscreteSignal as Matrix.CzgIec104ServerSignalFlagDiscreteSignal)?.Signal.Server == server).ToList();
				// Slots are filled by signalItem.Index, which must lie in 0..Count-1. Removal
				// waits until after the loop because SignalsItems is still being enumerated, and a
				// null slot means the signal is kept.
				var outSignals = new Protocols.Iec104Client.ProtocolIec104SignalServer[server.SignalsItems.Count];
				foreach (var signalItem in server.SignalsItems)
				{
					// The existence check uses Contains over the whole IMOS list, not only this
					// server's rows.
					if (config.Matrix.ImosList.FirstOrDefault(x => x.Name.Contains(signalItem.FullNameSignal)) == null)
					{
						outSignals[signalItem.Index] = signalItem;
						continue;
					}

					// Each signal claims at most one row by name prefix, which keeps that row out
					// of the removal set.
					var imos = imosInSettings.FirstOrDefault(x => x.Name.StartsWith(signalItem.FullNameSignal));
					if (imos != null)
						imosInSettings.Remove(imos);

					foreach (var flag in signalItem.Flags.Where(x => x.Flag))
					{
						// Flag rows are matched by the prefix "server: signal: flag"; for example,
						// server S1, signal U and flag F give "S1: U: F". An enabled flag with no
						// such row is switched off.
						imos = imosInSettings.FirstOrDefault(x => x.Name.StartsWith($"{server.Name}: {signalItem.SignalName}: {flag.NameFlag}"));
						if (imos != null)
							imosInSettings.Remove(imos);
						else
							flag.Flag = false;
					}
				}

				foreach (var czgImos2 in imosInSettings)
				{
					config.Matrix.RemoveRow(config.Matrix.ImosList.FirstOrDefault(x => x == czgImos2));
					resultString.Append(czgImos2.Name);
					resultString.Append(", ");
				}

				foreach (var outSignal in outSignals.Where(x => x != null))
				{
					server.SignalsItems.Remove(outSignal);
					resultString.Append(outSignal.FullNameSignal);
					resultString.Append(", ");
				}
			}
			// Removed row and signal names are joined with ", " and the trailing separator is
			// trimmed, so "A, B, " is logged as "A, B".
			if (!string.IsNullOrWhiteSpace(resultString.ToString()))
				LogError($"{Properties.Resources.CorrectSignalIec104Client_SignaOrFlaglRemoved} {resultString.ToString().TrimEnd(' ', ',')}");
		}
	}
}
