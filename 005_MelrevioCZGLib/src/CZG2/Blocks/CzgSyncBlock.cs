/*
 * Holds clock-sync block settings: an on/off flag stored as an integer, plus the sync standard and
 * its modification, each in an ICzgParameter. Turning sync on through IsSyncEnabled also switches
 * off the hardware time-sync setting two owners up, so both are not left enabled together.
 */
using System;
using System.Linq;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks
{
	/// <summary>
	/// Блок синхронизации часов
	/// </summary>
	[Serializable]
	public class CzgSyncBlock : CzgBlock2<LzgSyncBlock>
	{
		public ICzgParameter<Int32> SyncEnabled_Param { get; private set; }
		public ICzgParameter<LzgClockSyncStandard> Standard_Param { get; private set; }
		public ICzgParameter<LzgClockSyncStandardModification> StandardModification_Param { get; private set; }
		public LzgClockSyncStandard Standard
		{
			get
			{
				return this.GetCzgParameterValue(this.Standard_Param);
			}
			set
			{
				this.SetCzgParameterValue(this.Standard_Param, value);
			}
		}
		public LzgClockSyncStandardModification StandardModification
		{
			get { return this.GetCzgParameterValue(this.StandardModification_Param); }
			set { this.SetCzgParameterValue(this.StandardModification_Param, value); }
		}

		public Int32 SyncEnabled
		{
			get { return this.GetCzgParameterValue(this.SyncEnabled_Param); }
			set { this.SetCzgParameterValue(this.SyncEnabled_Param, value); }
		}

		public Boolean IsSyncEnabled
		{
			get { return this.SyncEnabled != 0; }
			set
			{
				// Only enabling touches HardTimeSyncSettings; disabling leaves it as it is. This
				// step needs Owner and Owner.Owner to be set.
				this.SyncEnabled = value ? 1 : 0;
				if ( value )
					this.Owner.Owner.Soft.HardTimeSyncSettings.SyncEnabled = false;
			}
		}

		public CzgSyncBlock(LzgSyncBlock lzgBlock) : base(lzgBlock)
		{
			// Sync starts enabled (1). Hardware sync is not cleared here, because IsSyncEnabled is
			// bypassed.
			this.SyncEnabled_Param = this.CreateCzgParameter(1);

			this.Standard_Param = this.CreateCzgParameter(lzgBlock.ClockStandard);
			// The first modification of the block's standard becomes the default, so Modifications
			// must not be empty.
			this.StandardModification_Param = this.CreateCzgParameter(lzgBlock.ClockStandard.Modifications.First());
		}
	}
}
