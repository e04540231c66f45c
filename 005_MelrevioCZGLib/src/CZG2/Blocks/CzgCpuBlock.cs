/*
 * Wraps an LzgCpuBlock and answers questions about it: which configured interfaces its interface
 * bit mask enables, and whether it links to control, sync, indication or SV blocks. The interface
 * lookup walks up to the owning CzgConfig2 and pairs each configured interface with its LZG
 * counterpart.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG2.Blocks
{
	[Serializable]
	public class CzgCpuBlock : CzgBlock2<LzgCpuBlock>
	{
		public CzgCpuBlock(LzgCpuBlock lzgBlock) : base(lzgBlock) 
		{
		}

		public IEnumerable<CZGInterface> SupportedInterfaces()
		{
			var config = OwnerHelper.GetOwner<CzgConfig2>(this);

			// With no owning config, or with either interface list missing, the result is empty
			// rather than an exception.
			if (config?.InterfaceList == null || config.LZGConfig?.InterfaceList == null)
				return Enumerable.Empty<CZGInterface>();

			return
				config.InterfaceList.Where(x => {
					// Matches by reference identity, not equality. The LZG interface's Index picks
					// the mask bit, so Index 3 tests bit value 8.
					var i = config.LZGConfig.InterfaceList.FirstOrDefault(y => (object)y == (object)x.LzgInterface);
					if (i != null)
					{
						return (LzgBlock.InterfacesMask & (1 << i.Index)) != 0;
					}

					return false;
				});
		}

		public Boolean HasControlBlock
		{
			get
			{
				// A stored index of zero or less means no linked block. The same rule holds for
				// the three properties below.
				return  this.LzgBlock.ControlBlockIndex > 0;
			}
		}

		public Boolean HasSyncBlock
		{
			get
			{
                return this.LzgBlock.SyncBlockIndex > 0;	
			}
		}
        public Boolean HasIndicationBlock
        {
            get
            {
                return this.LzgBlock.BlockIndicationIndex > 0;
            }
        }

		public Boolean HasSVBlock
		{
			get { return this.LzgBlock.CpuSVBlockIndex > 0; }
		}
	}
}
