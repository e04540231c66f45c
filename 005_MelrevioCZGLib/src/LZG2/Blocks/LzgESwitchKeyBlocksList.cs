/*
 * Loads electronic switch key blocks: each block has fixed identity parameters, followed by a
 * variable number of section descriptors. Each descriptor is seven parameters wide, and the
 * descriptors read for one block are collected into a GroupedSection list that is appended to
 * GroupedSections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.Blocks
{
	[Serializable]
	public class LzgESwitchKeyBlocksList : LzgBlockListBase<LzgESwitchKeyBlock>
	{
		public override string ComponentName
		{
			get { return "Module_ESwitchKeys"; }
		}

		/// <summary>
		/// One inner list is added for each LoadBlock call, in the order of those calls; the outer
		/// list is never cleared here.
		/// </summary>
		public List<List<GroupedSection>> GroupedSections = new List<List<GroupedSection>>();

		public LzgESwitchKeyBlocksList(LzgConfig2 owner)
			: base(owner, LzgBlockType2.Module_ESwitchKeys)
		{ }

		protected override void LoadBlock(IETALElementReader elementReader, LzgESwitchKeyBlock block)
		{
			// The base load runs first; afterwards the names are read again from parameters 0 and
			// 1.
			base.LoadBlock(elementReader, block);

			LzgConfig2 owner = block.GetOwner<LzgConfig2>();

			LoadBlockName(elementReader, block, 0, 1);
			// Parameters 7 to 10 hold the interface, ID, base address and the address-change flag,
			// with 0 as the fallback for the numeric ones.
			block.CommunicationInterface = (CommunicationInterface)elementReader.Parameter(7).AsInt(0);
			block.ID = elementReader.Parameter(8).AsInt(0);
			block.BaseAddress = elementReader.Parameter(9).AsInt(0);
			block.AllowedToChangeAddress = elementReader.ParameterAsBool(10);

			block.SectionCount = elementReader.ParameterAsInt(14);

			List<GroupedSection> groupedSections = new List<GroupedSection>();

			for (int i = 0; i < block.SectionCount; i++)
			{
				// Each section starts 7 parameters after the previous one, beginning at 15. For
				// example, section 2 starts at 29 and uses offsets 29 to 33; offsets s+5 and s+6
				// are not read.
				int s = 15 + i * 7;
				GroupedSection groupedSection = new GroupedSection();
				groupedSection.SectionTypes = (SectionTypes)elementReader.ParameterAsInt(s);

				// The default-name index is 1-based. An index of 0, or one past the end of
				// ESwitchKeysDefaultNameSection, leaves DefaultNameList unset.
				int defaultNameIndex = elementReader.ParameterAsInt(s + 1);
				if (defaultNameIndex > 0 && owner.ESwitchKeysDefaultNameSection.Count > (defaultNameIndex - 1))
					groupedSection.DefaultNameList = owner.ESwitchKeysDefaultNameSection[defaultNameIndex - 1];

				// The stored value is the inverse of the flag in the parameter.
				groupedSection.EndToEndTitleIndex = !elementReader.ParameterAsBool(s + 2);
				groupedSection.NumberStatesInSection = elementReader.ParameterAsInt(s + 4);

				// Offset s+3 has two meanings: the circuit count for relay sections, and the
				// number of sections per group for every other type.
				if (groupedSection.SectionTypes == SectionTypes.Relay)
					groupedSection.CircuitsCount = elementReader.ParameterAsInt(s + 3);
				else
					groupedSection.NumberSectionsInGroup = elementReader.ParameterAsInt(s + 3);

				groupedSections.Add(groupedSection);
			}

			// A block counts as IND only when its ID is 99 and at least one of its sections is of
			// the EscMultipleBits type.
			block.IsINDBlock = block.ID == 99 && groupedSections.Any(x => x.SectionTypes == SectionTypes.EscMultipleBits);

			GroupedSections.Add(groupedSections);
		}
	}

	[Serializable]
	public class LzgESwitchKeyBlock : LzgDigitalBlock<LzgESwitchKeyBlocksList>
	{
		public CommunicationInterface CommunicationInterface { get; internal set; }
		public int ID { get; internal set; }
		public int BaseAddress { get; internal set; }
		public bool AllowedToChangeAddress { get; internal set; }
		public int SectionCount { get; internal set; }
		public bool IsINDBlock { get; set; }

		public LzgESwitchKeyBlock()
			: base(LzgBlockType2.Module_ESwitchKeys)
		{ }
	}

	/// <summary>
	/// Has the same block type and identity properties as LzgESwitchKeyBlock, but has no IsINDBlock
	/// flag; no code shown here fills it.
	/// </summary>
	[Serializable]
	public class LzgLCDESwitchKeyBlock : LzgDigitalBlock<LzgESwitchKeyBlocksList>
	{
		public CommunicationInterface CommunicationInterface { get; internal set; }
		public int ID { get; internal set; }
		public int BaseAddress { get; internal set; }
		public bool AllowedToChangeAddress { get; internal set; }
		public int SectionCount { get; internal set; }


		public LzgLCDESwitchKeyBlock()
			: base(LzgBlockType2.Module_ESwitchKeys)
		{ }
	}

	[Serializable]
	public class GroupedSection
	{
		public SectionTypes SectionTypes { get; internal set; }
		public ESwitchKeysDefaultNameList DefaultNameList { get; internal set; }
		public bool EndToEndTitleIndex { get; internal set; }
		public int NumberSectionsInGroup { get; internal set; }
		public int NumberStatesInSection { get; internal set; }
		public int CircuitsCount { get; internal set; }
	}
}
