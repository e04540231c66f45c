/*
 * Computes the temporary buffer sizes the logic needs and stores them as CzgTempBufferElement
 * entries, each with a hard-logic size and a flex-logic size. Calculate reads a per-element size
 * for each of six built-in kinds from the LZG TempBufferLE table, using fixed sizes when that
 * table is empty. It multiplies each size by how many elements of that kind are in hard logic and
 * in used flex logic; the F(R)_TRIG counts come from the caller. It then appends the LZG table's
 * remaining entries and sets sizes for functional blocks from their LZG buffer entries.
 */
using System;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG2;
using System.Linq;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2
{
	[Serializable]
	public class CzgTempBufferLE : CzgElementListComponent2<CzgTempBufferElement>
	{
		public CzgTempBufferLE(CzgConfig2 owner) : base(owner)
		{
		}

		public override string ComponentName
		{
			get { return "TempBufferLE"; }
		}

		public new void Add(CzgTempBufferElement element)
		{
			base.Add(element);
		}

		public new void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// The two arguments are trigger counts supplied by the caller; they take the place of an
		/// element count for the F(R)_TRIG entry.
		/// </summary>
		public void Calculate(int hardLogicFTrigs, int flexLogicFTrigs)
		{
			CzgConfig2 config = Owner;
			LzgTempBufferLE lzgTempBufLE = config.LZGConfig.TempBufferLE;

			int hardDelay = 0;
			int hardCounter = 0;
			int hardMonivibrator = 0;
			int hardPulseGenerator = 0;
			int hardChromeum = 0;
			int hardMatrix = 0;
			// An empty LZG table selects the fixed per-element sizes below.
			if (lzgTempBufLE.Count == 0)
			{
				//для версий 2.0.1.0 и менее
				hardDelay = 2;
				hardCounter = 2;
				hardMonivibrator = 3;
				hardPulseGenerator = 1;
				hardChromeum = 1;
				hardMatrix = 1;
			}
			else
			{
				// Each size is looked up by name and is 0 when the name is absent, because
				// FirstOrDefault over int returns 0; that element kind then needs no buffer.
				hardDelay = lzgTempBufLE.Where(x => x.Name.Equals("DT")).Select(s => s.Size).FirstOrDefault();
				hardCounter = lzgTempBufLE.Where(x => x.Name.Equals("CH")).Select(s => s.Size).FirstOrDefault();
				hardMonivibrator = lzgTempBufLE.Where(x => x.Name.Equals("TMOC(I)")).Select(s => s.Size).FirstOrDefault();
				hardPulseGenerator = lzgTempBufLE.Where(x => x.Name.Equals("GEN")).Select(s => s.Size).FirstOrDefault();
				hardChromeum = lzgTempBufLE.Where(x => x.Name.Equals("CHrom")).Select(s => s.Size).FirstOrDefault();
				hardMatrix = lzgTempBufLE.Where(x => x.Name.Equals("F(R)_TRIG")).Select(s => s.Size).FirstOrDefault();
			}

			// The target list is cleared on every call so the six built-in entries are re-added at
			// indexes 0 to 5 in this order.
			config.TempBufferLE.Clear();
			var hardLogicFunctionsBlocks = config.LogicElements.Where(elem => !elem.IsFlex);
			int hardLogicDelayCount = hardLogicFunctionsBlocks.OfType<Delay>().Count();
			int hardLogicCounterCount = hardLogicFunctionsBlocks.OfType<Counter>().Count();
			int hardLogicMonostableCount = hardLogicFunctionsBlocks.OfType<MonostableConstant>().Count();
			int hardLogicPulseGenCount = hardLogicFunctionsBlocks.OfType<PulseGenerator>().Count();
			int hardLogicChromumCount = hardLogicFunctionsBlocks.OfType<ChRom>().Count();
			int hardLogicServFTrigsCount = hardLogicFTrigs;

			// Flex elements count only when IsUseInFlexLogic is set, while every non-flex element
			// counts toward hard logic.
			var flexLogicFunctionsBlocks = config.LogicElements.Where(elem => elem.IsFlex && elem.IsUseInFlexLogic);
			int flexLogicDelayCount = flexLogicFunctionsBlocks.OfType<Delay>().Count();
			int flexLogicCounterCount = flexLogicFunctionsBlocks.OfType<Counter>().Count();
			int flexLogicMonostableCount = flexLogicFunctionsBlocks.OfType<MonostableConstant>().Count();
			int flexLogicPulseGenCount = flexLogicFunctionsBlocks.OfType<PulseGenerator>().Count();
			int flexLogicChromumCount = flexLogicFunctionsBlocks.OfType<ChRom>().Count();
			int flexLogicServFTrigsCount = flexLogicFTrigs;

			// Each size is the per-element size times the count. For example, a DT size of 2 with
			// 3 hard-logic and 1 flex Delay gives a hard size of 6 and a flex size of 2.
			config.TempBufferLE.Add(new CzgTempBufferElement("DT", hardDelay * hardLogicDelayCount, hardDelay * flexLogicDelayCount));
			config.TempBufferLE.Add(new CzgTempBufferElement("CH", hardCounter * hardLogicCounterCount, hardCounter * flexLogicCounterCount));
			config.TempBufferLE.Add(new CzgTempBufferElement("TMOC(I)", hardMonivibrator * hardLogicMonostableCount, hardMonivibrator * flexLogicMonostableCount));
			config.TempBufferLE.Add(new CzgTempBufferElement("GEN", hardPulseGenerator * hardLogicPulseGenCount, hardPulseGenerator * flexLogicPulseGenCount));
			config.TempBufferLE.Add(new CzgTempBufferElement("CHrom", hardChromeum * hardLogicChromumCount, hardChromeum * flexLogicChromumCount));
			config.TempBufferLE.Add(new CzgTempBufferElement("F(R)_TRIG", hardMatrix * hardLogicServFTrigsCount, hardMatrix * flexLogicServFTrigsCount));

			if (lzgTempBufLE.Count > 0)
			{
				// The loop starts at 6, treating the LZG table's first six entries as the built-in
				// kinds already added. The remaining entries are added with zero sizes so their
				// indexes line up for the functional block pass below.
				for (int i = 6; i < lzgTempBufLE.Count; i++)
				{
					config.TempBufferLE.Add(new CzgTempBufferElement(lzgTempBufLE[i].Name, 0, 0));
				}

				// For each distinct TempBuffer entry of the LZG functional blocks in use, the
				// entry at its Index gets Size times the number of CZG functional blocks sharing
				// that buffer, with a flex size of 0. For example, Size 4 with 3 blocks gives 12.
				// Indexes beyond the list are skipped.
				var fbs = config.FunctionalBlocks.Select(fb => fb.LzgFB).Distinct().Select(lzgfb => lzgfb.TempBuffer);
				foreach (var lzgTempBufferElement in fbs)
				{
					if (config.TempBufferLE.Count > lzgTempBufferElement.Index)
					{
						int countCzgFBsFromThisLzgFB = config.FunctionalBlocks.Count(fb => fb.LzgFB.TempBuffer == lzgTempBufferElement);
						config.TempBufferLE[lzgTempBufferElement.Index].HardLogicSize = lzgTempBufferElement.Size * countCzgFBsFromThisLzgFB;
						config.TempBufferLE[lzgTempBufferElement.Index].FlexLogicSize = 0;
					}
				}
			}
		}
	}

	[Serializable]
	public class CzgTempBufferElement : CZGElement<CzgTempBufferLE>
	{
		/// <summary>
		/// Plain settable properties rather than CZG parameters, filled by Calculate.
		/// </summary>
		public int HardLogicSize { get; set; }
		public int FlexLogicSize { get; set; }

		/// <summary>
		/// Parameterless form with an empty name and zero sizes.
		/// </summary>
		public CzgTempBufferElement()
		{
			Name = string.Empty;
			HardLogicSize = 0;
			FlexLogicSize = 0;
		}

		public CzgTempBufferElement(string name, int hardsize, int flexsize)
		{
			Name = name;
			HardLogicSize = hardsize;
			FlexLogicSize = flexsize;
		}
	}
}
