/*
 * Decodes a header block into counters, old and new state codes for each switch, and start
 * operation counts for each switch. Parse clears both lists before filling them, so each call
 * replaces the previous result. The start counts come from two tables, and the second is
 * subtracted from the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 1591

namespace Melrevio.Switch
{
	/// <summary>
	/// Заголовок файла.
	/// </summary>
	public class SwitchHeaderInfo
	{
		/// <summary>
		/// Массив dtt-файлов (информация о старых и новых состояниях КА).
		/// </summary>
		public List<StateInfo> SwitchInfos = new List<StateInfo>();
		/// <summary>
		/// Массив dtt-файлов (информация о стартовом количестве операций КА - НСРК).
		/// </summary>
		public List<StartSwitchInfo> StartSwitchesInfo = new List<StartSwitchInfo>();

		public int UserReadedEvents;
		public int LostEventsCount;
		public int EventSize;
		public int NSwitch;
		/// <summary>
		/// Fixed here, whereas EventParser picks its point count by version.
		/// </summary>
		public const int MaxCountPoints = 20;

		/// <summary>
		/// Парсит заголовок файла.
		/// </summary>
		/// <param name="data">Данные, заголовок.</param>
		public void Parse(byte[] data)
		{
			byte[] temp = data.ToArray();

			UserReadedEvents = BitConverter.ToInt32(temp, 0);
			LostEventsCount = BitConverter.ToInt32(temp, 4);
			EventSize = BitConverter.ToInt16(temp, 8);
			NSwitch = BitConverter.ToInt16(temp, 10);

			int index = 12;

			SwitchInfos.Clear();

			for (int i = 0; i < NSwitch; i++)
			{
				// Old-state codes fill NSwitch bytes from offset 12, and new-state codes fill the
				// next NSwitch bytes. With NSwitch 3 these are bytes 12–14 and 15–17, and the
				// first count table starts at 18.
				SwitchInfos.Add(new StateInfo(data[index], data[index + NSwitch]));

				index++;
			}

			index += NSwitch;

			StartSwitchesInfo.Clear();

			// Each switch block holds 20 off counts followed by 20 on counts, 80 bytes in all.
			int arraySwitchOnOffIndex = 2 * MaxCountPoints;

			for (int i = 0; i < NSwitch; i++)
			{
				StartSwitchInfo startSwitchInfo = new StartSwitchInfo();

				int tmpIndex = index;

				for (int j = 0; j < MaxCountPoints; j++)
				{
					startSwitchInfo.SwitchOffs.Add(BitConverter.ToUInt16(temp, tmpIndex));
					startSwitchInfo.SwitchOns.Add(BitConverter.ToUInt16(temp, tmpIndex + arraySwitchOnOffIndex));

					tmpIndex += 2;
				}

				index += MaxCountPoints * 2 * 2;

				StartSwitchesInfo.Add(startSwitchInfo);
			}

			for (int i = 0; i < NSwitch; i++)
			{
				StartSwitchInfo startSwitchInfo = StartSwitchesInfo[i];

				int tmpIndex = index;

				for (int j = 0; j < MaxCountPoints; j++)
				{
					// This subtraction wraps modulo 65536 under the default unchecked context.
					startSwitchInfo.SwitchOffs[j] -= BitConverter.ToUInt16(temp, tmpIndex);
					startSwitchInfo.SwitchOns[j] -= BitConverter.ToUInt16(temp, tmpIndex + arraySwitchOnOffIndex);

					tmpIndex += 2;
				}

				index += MaxCountPoints * 2 * 2;
			}
		}
	}
}
