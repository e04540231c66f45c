using System;
using System.Linq;

using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.ETAL;

using Syrotec.AltFXtension;

namespace Melrevio.CZGLib.CZG2
{
	internal class CzgSwitchControlsSaveAlgorithm_5_0_0_0 : CzgSwitchControlsSaveAlgorithm_4_5_0_3
	{
		protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSwitchControls czgComponent)
		{
			base.SaveComponentData(componentWriter, czgComponent);

			int count = czgComponent.Count;

			IETALWriter documentWriter = componentWriter.DocumentWriter;
			string sectionName = componentWriter.SectionName;

			CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(czgComponent);
			// Null-conditional access leaves vInputBlock null when the configuration or block list
			// is missing; both circuit lookups then give null, and every slot is written as 0.
			CzgVirtualInputsBlock vInputBlock = config?.BlockList?.VInputBlock;

			for (int i = 0; i < count; i++)
			{
				CzgReceptBlockCircuit2 circuit1 = vInputBlock?.Circuits.FirstOrDefault(c => czgComponent[i].Equals(c.Source) && c.SourceParam == 1);
				CzgReceptBlockCircuit2 circuit2 = vInputBlock?.Circuits.FirstOrDefault(c => czgComponent[i].Equals(c.Source) && c.SourceParam == 2);

				var vInputBlockList = czgComponent.Owner.BlockList.OfType<CzgVirtualInputsBlock>().ToList();

				// Each control owns four consecutive slots, so control 2 starts at slot 8. Slot
				// pos holds the 1-based position of the virtual input block among the
				// configuration's CzgVirtualInputsBlock blocks, and pos+1 holds the 1-based
				// circuit index. Slots pos+2 and pos+3 are always 0, and all four are 0 when no
				// circuit is found.
				int pos = i << 2;
				documentWriter.WriteElementParameter(sectionName, "OffReceiver", pos, circuit2 != null ? vInputBlockList.IndexOf(vInputBlock) + 1 : 0);
				documentWriter.WriteElementParameter(sectionName, "OffReceiver", pos + 1, circuit2 != null ? circuit2.Index + 1 : 0);
				(pos + 2).UpTo(pos + 3).Each(x => documentWriter.WriteElementParameter(sectionName, "OffReceiver", x, 0));

				documentWriter.WriteElementParameter(sectionName, "OnReceiver", pos, circuit1 != null ? vInputBlockList.IndexOf(vInputBlock) + 1 : 0);
				documentWriter.WriteElementParameter(sectionName, "OnReceiver", pos + 1, circuit1 != null ? circuit1.Index + 1 : 0);
				(pos + 2).UpTo(pos + 3).Each(x => documentWriter.WriteElementParameter(sectionName, "OnReceiver", x, 0));
			}
		}
	}
}
