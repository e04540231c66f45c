using System.Text;
using Melrevio.CZGLib.CZG.Version;
using System;
using System.Diagnostics.Contracts;
#pragma warning disable 1591

namespace Melrevio.ConvertToComtrade
{
	/// <summary>
	/// Fixed-layout header of a recording; which fields are filled depends on the version string
	/// read from bytes 24..30.
	/// </summary>
	public class OHeader
	{
		public uint 
			CZGOffset,
			CountPredRecord,
			CountRecords,
			DZGOffset,
			LZGOffset;

		public ushort 
			CountAnalog,
			CountDebug,
			CountDebugADV,
			CountDebugRD, 
			CountDebugWR,
			CountDigital,
			CountCalculatedAnalog,
			CountCalculatedDigital,
			HeaderSize;

		public string Description;

		public long OscillStartTime;

		public string Version;

		public CZGVersion CfgVersion
		{
			get
			{
				return (CZGVersion)Version;
			}
		}

		#region Файл v2.0.0.4

		/// <summary>
		/// Признак двойной частоты дискретизации 0- одинарная частота, 
		/// 1 - последовательность данных Important и Debug при двойной частоте дискретизации
		/// </summary>
		public ushort DoubleFrequencyFlag;

		/// <summary>
		/// Форма сигнала
		/// </summary>
		public ushort Frequency;

		/// <summary>
		/// тип данных в файле .dat
		/// 0 - данные в Important и Debug представлены в формате Integer16 (16 разрядных целых чисел)
		/// 1 - данные в Important и Debug представлены в формате Real32 (32 разрядные RESL числа)
		/// </summary>
		public ushort DataFormat;
		/// <summary>
		/// Признак наличия тега "qualityTime" в файле .cfg
		/// 0 - тег "qualityTime" отсутствует в файле .cfg
		/// 1 - тег "qualityTime" присутствует в файле .cfg
		/// </summary>
		public ushort QualityTime;

		/// <summary>
		/// Количество аналоговых реальных каналов
		/// </summary>
		public ushort CountAnalogRealChannels;

		/// <summary>
		/// Формирователь данных.Количество аналоговых номинальных каналов
		/// </summary>
		public ushort CountAnalogConfRatedsChannels;

		/// <summary>
		/// Формирователь данных.Количество аналоговых диагностических каналов
		/// </summary>
		public ushort CountAnalogConfMiscChannels;

		/// <summary>
		/// Терминал защит. Количество аналоговых номинальных каналов
		/// </summary>
		public ushort CountAnalogProtRatedChannels;

		/// <summary>
		/// Терминал защит. Количество аналоговых диагностических каналов
		/// </summary>
		public ushort CountAnalogProtMiscChannels;

		#endregion

		#region v2.0.0.5

		public bool UseHFrtx;

		public int CountHFPPSignals;
		public int CountDiscHFPPWords;
		public int CountAnalogHFPPWords;

		public int CountRxTxData;

		#endregion

		public bool IsBinary32
		{
			get
			{
				// Any nonzero DataFormat counts as Real32 samples, not only 1.
				return DataFormat != 0;
			}
		}

		/// <summary>
		/// With no data, every field keeps its default until Parse is called.
		/// </summary>
		public OHeader(byte[] data = null)
		{
			if (data != null)
				Parse(data);

		}

		public void Parse(byte[] data)
		{
			// Encoding.Default is the machine's ANSI code page, so the text read here can differ
			// between machines.
			Description = Encoding.Default.GetString(data, 0, 16);
			OscillStartTime = BitConverter.ToInt64(data, 16);
			// Only 7 bytes are read, so a version string longer than 7 characters is cut short.
			Version = Encoding.Default.GetString(data, 24, 7);
			CountAnalog = BitConverter.ToUInt16(data, 32);
			CountDigital = BitConverter.ToUInt16(data, 34);
			CountDebug = BitConverter.ToUInt16(data, 36);
			CountPredRecord = BitConverter.ToUInt32(data, 38);
			CountRecords = BitConverter.ToUInt32(data, 42);
			DZGOffset = BitConverter.ToUInt32(data, 46);
			CZGOffset = BitConverter.ToUInt32(data, 50);
			LZGOffset = BitConverter.ToUInt32(data, 54);
			CountDebugADV = BitConverter.ToUInt16(data, 58);
			CountDebugWR = BitConverter.ToUInt16(data, 60);
			CountDebugRD = BitConverter.ToUInt16(data, 62);
			HeaderSize = BitConverter.ToUInt16(data, 64);

			var cfgver = (CZGVersion)this.Version;
			if (cfgver >= (CZGVersion)"2.0.0.2")
			{
				CountCalculatedAnalog = BitConverter.ToUInt16(data, 64);
				CountCalculatedDigital = BitConverter.ToUInt16(data, 66);
				HeaderSize = BitConverter.ToUInt16(data, 68);

				if (cfgver >= (CZGVersion)"2.0.0.3")
				{
					DoubleFrequencyFlag = BitConverter.ToUInt16(data, 70);
					Frequency = BitConverter.ToUInt16(data, 72);

					// Each newer version keeps the earlier fields at the same offsets and appends
					// its own, so the checks are nested and run oldest first.
					if (cfgver >= (CZGVersion)"2.0.0.4")
					{
						DataFormat = BitConverter.ToUInt16(data, 74);
						QualityTime = BitConverter.ToUInt16(data, 76);
						CountAnalogRealChannels = BitConverter.ToUInt16(data, 78);
						CountAnalogConfRatedsChannels = BitConverter.ToUInt16(data, 80);
						CountAnalogConfMiscChannels = BitConverter.ToUInt16(data, 82);
						CountAnalogProtRatedChannels = BitConverter.ToUInt16(data, 84);
						CountAnalogProtMiscChannels = BitConverter.ToUInt16(data, 86);
					}
					// The data array must hold at least 90 bytes here, or BitConverter throws
					// ArgumentException.
					if (cfgver >= (CZGVersion)"2.0.0.5")
					{
						CountRxTxData = BitConverter.ToUInt16(data, 88);
						// A count of zero leaves both word counts at their defaults; earlier
						// values remain if Parse is called again on the same object.
						UseHFrtx = CountRxTxData > 0;
						if (UseHFrtx)
						{
							CountDiscHFPPWords = 3;
							// The first 3 words are discrete and the rest analog; for example, 8
							// RxTx words give 5 analog words.
							CountAnalogHFPPWords = CountRxTxData - CountDiscHFPPWords;
						}
					}
				}
			}
		}
	}
}
