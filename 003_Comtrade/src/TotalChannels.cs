/*
 * Holds the channel counts from a cfg line written as a total, an analog count with an A suffix
 * and a status count with a D suffix, such as 5,3A,2D. Parsing fills the counts through
 * range-checking setters, and ToString writes the same line back with a CRLF ending. The total
 * that is read back is always the sum of the two counts.
 */
using System;
using System.Globalization;
using Comtrade.Properties;

namespace Comtrade
{
	/// <summary>
	/// Представляет количество измеряемых и анализируемых каналов, а также число аналоговых и дискретных каналов.
	/// </summary>
	public class TotalChannels
	{
		private const char CharA = 'A';
		private const char CharD = 'D';

		private const int ChannelsMaxCount = 999999;

		/// <summary>
		/// Leaves both counts at 0, so Tt reads 0 even though its setter would refuse that value.
		/// </summary>
		public TotalChannels()
		{
		}

		public TotalChannels(string cfgLine)
		{
			var parts = cfgLine.Split(',');

			// Exactly three comma-separated parts are required; any other count throws before
			// anything is parsed.
			if(!(parts.Length == 3))throw new InvalidOperationException("Ожадилось число элементов второй строки cfg равным 3");

			Tt = int.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
			// Splitting at the suffix keeps the digits in front, so "3A" gives 3 and "2D" gives 2.
			// A lowercase suffix stays in the text and makes int.Parse throw FormatException.
			CountA = int.Parse(parts[1].Trim().Split('A')[0], CultureInfo.InvariantCulture);
			CountD = int.Parse(parts[2].Trim().Split('D')[0], CultureInfo.InvariantCulture);

		}

		private int _tt;
		private int _countA;
		private int _countD;

		/// <summary>
		/// The getter returns CountA + CountD rather than the stored value, which the setter only
		/// range-checks from 1 to 999999. The parsed total therefore plays no part in ToString or
		/// Equals.
		/// </summary>
		public int Tt
		{
			get => _countA + _countD;
			set
			{
				if (value < 1)
					throw new ArgumentOutOfRangeException(nameof(value), "Количество каналов не может быть отрицательным числом.");
				
				if (value > ChannelsMaxCount)
					throw new ArgumentOutOfRangeException(nameof(value), "Количество каналов не может быть больше 999999.");
				
				_tt = value;
			}
		}

		public int CountA
		{
			get => _countA;
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException(nameof(value), "Количество аналоговых каналов не может быть отрицательным числом.");
				if (value > ChannelsMaxCount)
					throw new ArgumentOutOfRangeException(nameof(value), "Количество аналоговых каналов не может быть больше 999999.");
				
				_countA = value;
			}
		}
		
		public int CountD
		{
			get => _countD;
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException(nameof(value), "Количество каналов состояния не может быть отрицательным числом.");
				if (value > ChannelsMaxCount)
					throw new ArgumentOutOfRangeException(nameof(value), "Количество каналов состояния не может быть больше 999999.");
				
				_countD = value;
			}
		}

		/// <summary>
		/// For counts 3 and 2 this writes "5,3A,2D" followed by CRLF, with the total computed from
		/// the counts.
		/// </summary>
		public override string ToString()
		{
			return
				Tt.ToString(CultureInfo.InvariantCulture) + ',' +
				CountA.ToString(CultureInfo.InvariantCulture) + "A," +
				CountD.ToString(CultureInfo.InvariantCulture) + "D\r\n";
		}

		/// <summary>
		/// Tt is the sum of the two counts, so comparing CountA and CountD already decides the
		/// result.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is TotalChannels totalChannels)) return false;

			return CountD.Equals(totalChannels.CountD) && Tt.Equals(totalChannels.Tt) && CountA.Equals(totalChannels.CountA);
		}
	}
}
