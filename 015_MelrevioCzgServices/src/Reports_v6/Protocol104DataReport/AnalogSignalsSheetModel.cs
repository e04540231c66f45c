using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CzgServices.Reports;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CzgServices.Properties;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CzgServices.Reports_v6.Protocol104DataReport
{
	class AnalogSignalsSheetModel : ExcelReportSheetModel
	{
		public CzgConfig2 _config;

		public int StartInfNumber
		{
			// A parameter value that cannot be parsed gives 0 here, not the default, because
			// BaseAddr falls back to 0.
			get { return VerCore7100 ? BaseAddr(9) : 2561; }
		}
		public int StartMeasuresInfNumber
		{
			get { return VerCore7100 && _config.EthernetProtocols.Iec104.AdditionalParameters.Count > 10 ? BaseAddr(10) : 3073; }
		}
		public int StartVectorsInfNumber
		{
			get { return VerCore7100 && _config.EthernetProtocols.Iec104.AdditionalParameters.Count > 11 ? BaseAddr(11) : 3329; }
		}

		public override string SheetName
		{
			get { return Properties.Resources.ProtocolData103_104SheetName_AnalogMeasurements; }
		}

		public IEnumerable<CzgChain2> Signals
		{
			get { return _config.ChainList; }
		}

		public CalculatedMeasuringList CalculatedMeasures
		{
			get { return _config.CalculatedMeasuringList; }
		}

		public List<CzgProtectVector> ProtectsVectors
		{
			// Flattens the vectors of every protection in list order. It keeps only those flagged
			// as protection vectors in the LZG vector and that have a non-empty name.
			get { return _config.ProtectList.Where(x => x.Vectors.Count > 0).SelectMany(x => x.Vectors).Where(vect => vect.LzgVector.IsProtectVector && !string.IsNullOrEmpty(vect.Name)).ToList(); }
		}

		public override void Initialize(CzgConfig2 czgConfig)
		{
			_config = czgConfig;
		}

		/// <summary>
		/// Возвращает номер группы (фазы), к которой относится фаза
		/// </summary>
		public static int GetPhaseGroupNumber(CzgChain2 chain)
		{
			if (chain == null) throw new ArgumentNullException("phase");
			if (chain.ChainGroup == null) throw new ArgumentException("The phase is not owned by any chain.", "phase");
			// A chain alone in its group gets 0. Otherwise the result is the 1-based position of
			// its group among the owner's groups that hold more than one chain. For example, with
			// groups of sizes 1, 3 and 3, the last group gets number 2.
			if (chain.ChainGroup.Chains.Count == 1) return 0;
			IEnumerable<CzgChainGroup> tmp = chain.Owner.ChainGroups;
			List<CzgChainGroup> list = tmp.Where(item => item.Chains.Count > 1).ToList();
			int result = list.IndexOf(chain.ChainGroup) + 1;
			return result;
		}

		public bool VerCore7100
		{
			// Requires more than 9 additional parameters, so that index 9 read by BaseAddr
			// exists.
			get { return _config.EthernetProtocols.Iec104 != null && _config.LZGConfig.VerCore >= (CZGVersion)"7.1.0.0" && _config.EthernetProtocols.Iec104.AdditionalParameters.Count > 9; }
		}

		private int BaseAddr(int param)
		{
			int baseAddr = 0;
			// TryParse leaves baseAddr at 0 when parsing fails, so a bad value yields 0 rather
			// than an exception.
			int.TryParse(_config.EthernetProtocols.Iec104.AdditionalParameters[param].Value.ToString(), out baseAddr);
			return baseAddr;
		}

		public String MeasurandDataTypeName
		{
			get
			{
				// Needs the same parameter count as VerCore7100 but does not check the core
				// version.
				if (_config.EthernetProtocols.Iec104 != null && _config.EthernetProtocols.Iec104.AdditionalParameters.Count > 9)
				{
					var limit = _config.EthernetProtocols.Iec104.AdditionalParameters[3].Limit as LzgLimitEnumWithValue;
					if (limit != null)
					{
						// Finds the position of the current value's text among the named values of
						// the enum limit.
						int paramValue = limit.Values.FindIndex(l => l.Name == _config.EthernetProtocols.Iec104.AdditionalParameters[3].Value.ToString());
						if (paramValue != -1)
						{
							switch (_config.LZGConfig.VerCore >= (CZGVersion)"7.1.0.7" ? paramValue : paramValue > 2 ? paramValue - 3 : paramValue)
							{
								case 0:
									return Properties.Resources.Protocol104_MeasurandDataNormalized;
								case 1:
									return Properties.Resources.Protocol104_MeasurandDataScaled;
								case 2:
									return Properties.Resources.Protocol104_MeasurandDataFloat;
							}
						}
					}
				}
				return String.Empty;
			}
		}
	}
}
