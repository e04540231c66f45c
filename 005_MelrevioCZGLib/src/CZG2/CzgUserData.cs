/*
 * Holds a configuration's user data as two lists: next-id counters, one per group, and an ordered
 * list of user data items. The constructor seeds a counter of 1 for each data group in the owner's
 * LZG config and then subscribes to removal events on blocks, matrix rows, chains, calculated
 * measurings and protects. Each handler clears the items of the matching group that point at the
 * removed element. New items get an address 4 above the last item's, or the LZG memory block's
 * start. GetSignalsList supplies the id and name choices that an item's group allows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
	[Serializable]
	public class CzgUserData : CzgComponent2
	{
		/// <summary>
		/// Section names shared with the load and save algorithms; UserData doubles as the
		/// component name.
		/// </summary>
		public const string UserDataIdsSectionName = "UserDataIds";

		public const string UserDataSectionName = "UserData";

		public override string ComponentName
		{
			get
			{
				return UserDataSectionName;
			}
		}

		public CzgList<int> UserDataIds { get; private set; }
		public CzgChildObjectList<CzgUserDataItem> DataItems { get; private set; }

		public CzgUserData(CzgConfig2 owner) : base(owner)
        {
            // Counters are indexed by group number minus one, so group 1 uses UserDataIds[0];
            // without an LZG config the list stays empty.
            RegisterChildEntities(
				UserDataIds = new CzgList<int>(this));
            if (owner.LZGConfig != null)
            {
                LzgUserData lzgUserData = owner.LZGConfig.UserData;
                foreach (LzgUserDataGroup group in lzgUserData.DataGroups)
                {
                    UserDataIds.Add(1);
                }
            }
			RegisterChildEntities(DataItems = new CzgChildObjectList<CzgUserDataItem>(this));

            SubscribeHandlers();
        }

		public void SubscribeHandlers()
		{
		    // Unsubscribing first means repeated calls leave each handler attached only once.
		    UnsubscribeHandlers();
			Owner.BlockList.ElementRemovedTrigger += BlockListOnElementRemovedTrigger;
			Owner.Matrix.BeforeRowRemoved += MatrixOnElementRemovedTrigger;
			Owner.ChainList.ElementRemovedTrigger += ChainListOnElementRemovedTrigger;
			Owner.CalculatedMeasuringList.ElementRemovedTrigger += CalculatedMeasuringListOnElementRemovedTrigger;
			Owner.ProtectList.ElementRemovedTrigger += ProtectListOnElementRemovedTrigger;
		}

		public void UnsubscribeHandlers()
		{
            Owner.BlockList.ElementRemovedTrigger -= BlockListOnElementRemovedTrigger;
            Owner.Matrix.BeforeRowRemoved -= MatrixOnElementRemovedTrigger;
            Owner.ChainList.ElementRemovedTrigger -= ChainListOnElementRemovedTrigger;
            Owner.CalculatedMeasuringList.ElementRemovedTrigger -= CalculatedMeasuringListOnElementRemovedTrigger;
            Owner.ProtectList.ElementRemovedTrigger -= ProtectListOnElementRemovedTrigger;
		}

		private void ProtectListOnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgProtect2> e)
		{
		    // Group numbers used here match those in GetSignalsList: protects 4, chains 7,
		    // calculated measurings 6, matrix rows 2 and receptor circuits 3.
		    ClearItems(4, e.Element.Id);
		}

		private void ChainListOnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgChain2> e)
		{
		    ClearItems(7, e.Element.Id);
		}

		private void CalculatedMeasuringListOnElementRemovedTrigger(object sender, CzgElementEventArgs<CalculatedMeasuring> e)
		{
		    ClearItems(6, e.Element.Id);
		}

		private void MatrixOnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
		{
		    // Matrix rows are keyed by their Imos index plus one, the same keys GetSignalsList
		    // gives group 2.
		    ClearItems(2, e.Element.Imos.Index + 1);
		}

		private void BlockListOnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgBlock2> e)
		{
			// Only digital blocks are handled; ids are gathered from the block's own circuits and
			// from its extended blocks' circuits, keeping only CzgReceptBlockCircuit2 ones.
			if (!(e.Element is CzgDigitalBlock))
				return;
			int[] ids = ((CzgDigitalBlock)e.Element).Circuits.Concat(
                ((CzgDigitalBlock)e.Element).
                    ExtendedBlocks.SelectMany(x => x.Circuits)).
                    OfType<CzgReceptBlockCircuit2>().
                    Select(x => x.Id).ToArray();
			ClearItems(3, ids);
		}

        /// <summary>
        /// Items are matched by group and Id; an empty or null list clears
        /// nothing.
        /// </summary>
        private void ClearItems(int group, params int[] indexes)
        {
            if (indexes == null || indexes.IsEmpty()) return;
            // A hash set keeps each item's id check constant-time while the whole item list is
            // scanned.
            var indexesHash = new HashSet<int>(indexes);

            // Clear resets only the item's Id and name, so its group, types and address survive
            // the removal.
            DataItems.
                Where(x => x.Group == group && indexesHash.Contains(x.Id)).
                Each(x => x.Clear());
        }

        public void CheckNextId(int group, int maxid)
        {
            // Raises the group's counter so that the next id exceeds maxid: with counter 5 and
            // maxid 5 the counter becomes 6, and with counter 7 and maxid 5 it stays 7. A group of
            // 0 or less is ignored.
            var idIndex = group - 1;
            if (idIndex < 0 || UserDataIds[idIndex] > maxid) return;
            UserDataIds[idIndex] = maxid + 1;
        }

        public int GetNewId(int group)
        {
            // Returns the current counter and then increments it: with counter 1 the call returns
            // 1 and leaves 2.
            var userdataid = UserDataIds[group - 1];
            UserDataIds[group - 1]++;
            return userdataid;
        }

        public CzgUserDataItem CreateUserDataItem()
        {
            var item = new CzgUserDataItem(this);
            // An item that follows one with a positive address takes the next slot 4 above it, so
            // a last address of 0x100 gives 0x104. Otherwise the item starts at the memory block's
            // address, or at 0 when there is no block.
            if (DataItems.Any() && DataItems.Last().Address > 0)
                item.Address = DataItems.Last().Address + 4;
            else
                item.Address = GetLzgMemoryBlock()?.Address ?? 0;

            DataItems.Add(item);
            return item;
        }

        public LZGMemoryBlock GetLzgMemoryBlock()
        {
            var lzg = Owner.LZGConfig;
            // Entry 129 of the ModBus code-lib map holds a one-based index into CodeLibMap; when
            // that entry is missing, null is returned.
            var mapblock = lzg.ModBusCodeLibMap[129];
            if (mapblock == null) return null;
            return lzg.CodeLibMap[mapblock.CodeLibMapIndex - 1];
        }

        public List<KeyValuePair<int, string>> GetSignalsList(CzgUserDataItem item, bool getOnlyName = false)
        {
            // A null item or group 0 has no choices.
            if (item == null || item.Group == 0) return new List<KeyValuePair<int, string>>();
            var czg = Owner;
            // Keys are the values an item's Id stores: group 2 uses Imos index plus one, group 3
            // uses circuit ids, and the other groups use element Ids. Display text is prefixed
            // with the one-based position, except group 3, which is prefixed with the circuit id;
            // getOnlyName drops the prefix, and without it group 7 shows FullName.
            switch (item.Group)
            {
                case 2:
                    return czg.Matrix.ImosList.
                        Select((imos, index) => new KeyValuePair<int, string>(imos.Index + 1, getOnlyName ? imos.Name : string.Format("{0}. {1}", index + 1, imos.Name))).ToList();

                case 3:
                    return czg.BlockList.GetRealDigitalInputCircuits.
                         OfType<CzgReceptBlockCircuit2>().
                         Select(c => new KeyValuePair<int, string>(c.Id, getOnlyName ? c.Name : string.Format("{0}. {1}", c.Id, c.Name))).
                         ToList();

                case 7:
                    return czg.ChainList.Select((c, index) => new KeyValuePair<int, string>(c.Id,
                        getOnlyName ? c.Name : string.Format("{0}. {1}", index + 1, c.FullName))).ToList();

                case 6:
                    return czg.CalculatedMeasuringList.
                        Select((c, index) => new KeyValuePair<int, string>(c.Id, getOnlyName ? c.Name : string.Format("{0}. {1}", index + 1, c.Name))).
                        ToList();
                case 4:
                    return czg.ProtectList.Select((c, index) => new KeyValuePair<int, string>(c.Id, getOnlyName ? c.Name :
                        string.Format("{0}. {1}", index + 1, c.Name))).ToList();
                case 1:
                    return czg.DspStates.Select((c, index) => new KeyValuePair<int, string>(c.Id, getOnlyName ? c.Name :
                        string.Format("{0}. {1}", index + 1, c.Name))).ToList();
                case 5:
                    return czg.SSFStates.Select((c, index) => new KeyValuePair<int, string>(c.Id, getOnlyName ? c.Name :
                        string.Format("{0}. {1}", index + 1, c.Name))).ToList();
            }
            // Groups outside 1 to 7 yield an empty list.
            return new List<KeyValuePair<int, string>>();
        }

        public static List<CzgUserDataItem> GetInvalidUserDataItems()
        {
            return new List<CzgUserDataItem>();
        }

        public void RemoveUserDataItem(int index)
        {
            // Removal is followed by an OnConfigChanged notification, but only when a handler is
            // attached.
            DataItems.RemoveAt(index);
            var czg = Owner;
            if (czg?.OnConfigChanged != null)
                czg.OnConfigChanged(this, null);
        }

        public int MoveUpUserData(CzgUserDataItem userData)
        {
            // The return value is index minus one even when nothing moves, so the first item
            // returns -1.
            int index = DataItems.IndexOf(userData);
            if (index > 0)
            {
                DataItems.Remove(userData);
                DataItems.Insert(index - 1, userData);
            }
            return index - 1;
        }

        public int MoveDownUserData(CzgUserDataItem userData)
        {
            // The last item stays in place but still returns Count.
            int index = DataItems.IndexOf(userData);
            if (index < (DataItems.Count - 1))
            {
                DataItems.Remove(userData);
                DataItems.Insert(index + 1, userData);
            }
            return index + 1;
        }

        public override string GetPath()
        {
            return Properties.Resources.CzgUserData_UserData;
        }
	}
}
