/*
 * Builds the display names of one registrator group's bits, where a bit's index is its position in
 * BitNames. AddBits takes names from the configuration that owns a CZGRegistratorGroup, and
 * IncreaseSizeIfNeed fills in numbered defaults. Both paths pad the list through AlignCount.
 */
using System.Collections.Generic;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.Registrator.Properties;
using System.Linq;

namespace Melrevio.Registrator.TermainalRegistratorReader
{
	public class RegGroup
	{
		public string Name;
		public int Number;
		public List<string> BitNames;

		public List<SliceType> SliceTypes; //спиок типков сигналов группы

		public RegGroup(string name)
		{
			Name = name;
			BitNames = new List<string>();
		}

		public RegGroup(string name, long maxIndex)
		{
			Name = name;
			BitNames = new List<string>();

			IncreaseSizeIfNeed(maxIndex);
		}

		/// <summary>
		/// Adds one-based default names from the current count through maxIndex, then pads to a
		/// multiple of 32. For example, an empty list with maxIndex 39 gets 40 names and then 24
		/// more.
		/// </summary>
		public void IncreaseSizeIfNeed(long maxIndex)
		{
			var sname = Name + " ";
			for (int i = BitNames.Count; i <= maxIndex; ++i) BitNames.Add(sname + (i + 1));
			AlignCount(BitNames.Count, 32);
		}

		public void AddBits(CZGRegistratorGroup reg)
		{
			var owner = reg.GetOwner<CzgConfig2>();
			if(owner == null) return;

			if(reg.Name == "MatrixOut")
			{
				foreach (CzgDigitalBlock block in owner.BlockList.DigitalOutputCircuitBlockList)
				{
					int i = 0;
					int columnStart = 0;
					string prev = string.Empty;
					var blockName = "[" + block.Name + "] ";
					// Indication circuits are numbered within their run of equal column names, and
					// other circuits count from the start of the last run. For example, columns K,
					// K, L give K1, K2, L1.
					for (; i < block.OutputBufferCircuits.Count; ++i)
					{
						var column = block.OutputBufferCircuits[i] as CzgIndicationBlockCircuit;
						if (column != null)
						{
							if (prev != column.ColumnName)
							{
								prev = column.ColumnName;
								columnStart = i;
							}
							BitNames.Add(blockName + prev + (i - columnStart + 1) + ": " + block.OutputBufferCircuits[i].Name);
						}
						else
							BitNames.Add(blockName + (i - columnStart + 1) + ' ' + block.OutputBufferCircuits[i].Name);
					}
					// Pads each block to a multiple of 16 bits with reserve names, numbered on
					// from the last column start.
					while (i % 16 != 0)
					{
						BitNames.Add(blockName + (i - columnStart + 1) + ' ' + Resources.RegGroup_Reserve);
						++i;
					}
				}
			}
			else
			{
				// Assumes BitNames starts empty, because each BitIndex is used as a list position.
				// For example, events at indices 0 and 3 give the first event name, two defaults,
				// then the second event name.
				int i = 0;
				for (int num = 0; num < reg.EventCount; ++num)
				{
					while (reg[num].BitIndex > i)
					{
						BitNames.Add(Name + " " + (i + 1));
						++i;
					}
					if (reg[num].BitIndex < i)
						BitNames[reg[num].BitIndex] = reg[num].Name;
					else
						BitNames.Add(reg[num].Name);

					++i;
				}
				if (reg.Name == "Prc")
				{
					foreach (var block in owner.BlockList.VirtualInputsBlockList.Where(candidate => candidate.CircuitCount < 16))
					{
						AlignCount(block.Circuits.Count, 16);
					}
				}

				AlignCount(BitNames.Count, 32);
			}
		}

		public void AlignCount(int i, int count)
		{
			var sname = Name + " ";
			// Adds (count - i % count) % count names numbered from i + 1. So i = 40 with count =
			// 32 adds names 41 to 64, and i = 64 adds none.
			for (int j = 0; j < (count - i%count)%count; ++j)
					BitNames.Add(sname + (i + j + 1));
		}
	}
}
