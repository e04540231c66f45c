/*
 * Keeps the ordered equipment list of a CzgConfig2 and keeps that config's HDR and INF IMOS
 * settings in step with it. After Add, Remove and Swap, SyncInfAndHdr runs. It resets each setting
 * whose equipment is no longer in the list, and renumbers the others to their equipment's
 * one-based position. Additions, removals and swaps are also announced through events that are
 * excluded from serialization.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Inf;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Comtrade
{
    [Serializable]
    public class EquipmentList : CzgElementListComponent2<Equipment>
    {
        /// <summary>
        /// The component name that the base list component reports.
        /// </summary>
        public const string _ComponentName = "EquipmentList";
        public override string ComponentName { get { return _ComponentName; } }

        /// <summary>
        /// Each event starts with an empty handler. The fields are NonSerialized, and field
        /// initializers do not run during binary deserialization, so the fields can be null
        /// afterwards. That is why each raise checks for null first.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<Equipment>> EquipmentAdded = (a, b) => { };

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<Equipment>> EquipmentRemoved = (a, b) => { };

        [field: NonSerialized]
        public event EventHandler<EquipmentSwapedEventArgs> EquipmentsSwaped = (a, b) => { };

        public EquipmentList(CzgConfig2 owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Returns without doing anything if the owning config is not a CzgConfig2. It works on the
        /// config's own EquipmentList and setting lists.
        /// </summary>
        private void SyncInfAndHdr()
        {
            var czg = CzgConfig as CzgConfig2;
            if (czg == null) return;


            // ToList takes a copy of the bound settings before the loop. Changes made by
            // SetDefault inside the loop therefore cannot alter the sequence being walked.
            var hdrList = czg.HdrEquipmentImosSettingList.Where(inf => inf.Equipment != null).ToList();
            foreach (var hdrSetting in hdrList)
            {
                if (!czg.EquipmentList.Contains(hdrSetting.Equipment))
                {
                    hdrSetting.SetDefault();
                    continue;
                }

                // The equipment is found again by Index, and its one-based position is stored.
                // Equipment at Index 2 gives EquipmentNumber 3.
                var equipment = czg.EquipmentList.FirstOrDefault(equip => equip.Index == hdrSetting.Equipment.Index);
                if(equipment != null)
                    hdrSetting.EquipmentNumber = equipment.Index + 1;
            }

            // Same pass for the INF settings: unbound equipment is reset and bound equipment is
            // renumbered.
            var infList = czg.InfEquipmentImosSettingList.Where(inf => inf.Equipment != null).ToList();
            foreach (EquipmentImosSetting infSetting in infList)
            {
                if (!czg.EquipmentList.Contains(infSetting.Equipment))
                {
                    infSetting.SetDefault();
                    continue;
                }

                var equipment = czg.EquipmentList.FirstOrDefault(equip => equip.Index == infSetting.Equipment.Index);
                if(equipment != null)
                    infSetting.EquipmentNumber = equipment.Index + 1;
            }
        }

        public void Add(Equipment equipment)
        {
            // The equipment is added and registered as a child before syncing, so the settings are
            // renumbered against the list that already contains it.
            base.Add(equipment);
            RegisterChildEntity(equipment);
            SyncInfAndHdr();
        }

        public bool Remove(Equipment element)
        {
            // Syncs even when base.Remove returns false. Any setting whose equipment is gone is
            // reset to its default.
            bool res = base.Remove(element);
            SyncInfAndHdr();
            return res;
        }

        public void RemoveAll()
        {
            // Calls Clear directly. It does not run the SyncInfAndHdr step that Add and Remove
            // run.
            Clear();
        }

        public void Swap(int indexA, int indexB)
        {
            // Each index must lie between 0 and Count - 1, otherwise ArgumentOutOfRangeException
            // is thrown. Equal indexes pass the check.
            if (indexA < 0 || indexA >= Count)
                throw new ArgumentOutOfRangeException("indexA", indexA, Resources.CZGElementListComponent_RemoveAt_Индекс_за_пределами_диапазона_списка_);
            if (indexB < 0 || indexB >= Count)
                throw new ArgumentOutOfRangeException("indexB", indexB, Resources.CZGElementListComponent_RemoveAt_Индекс_за_пределами_диапазона_списка_);

            // Both references are captured before either move, because the moves reorder the list.
            // For example, swapping 0 and 2 leaves settings for the two pieces of equipment
            // numbered 3 and 1 after the sync.
            Equipment a = this[indexA];
            Equipment b = this[indexB];
            MoveTo(indexB, a);
            MoveTo(indexA, b);

            if (EquipmentsSwaped != null)
                EquipmentsSwaped(this, new EquipmentSwapedEventArgs { IndexA = indexA, IndexB = indexB });

            SyncInfAndHdr();
        }

        /// <summary>
        /// Base handling runs before the EquipmentAdded event, so subscribers see the list after
        /// the base class has processed the element.
        /// </summary>
        protected override void OnElementAdded(Equipment element)
        {
            base.OnElementAdded(element);

            if (EquipmentAdded != null)
                EquipmentAdded(this, new CzgElementEventArgs<Equipment>(element));
        }

        /// <summary>
        /// Same order for removal: base handling first, then EquipmentRemoved.
        /// </summary>
        protected override void OnElementRemoved(Equipment element)
        {
            base.OnElementRemoved(element);

            if (EquipmentRemoved != null)
                EquipmentRemoved(this, new CzgElementEventArgs<Equipment>(element));
        }
    }

    /// <summary>
    /// Carries the two indexes passed to Swap, in the same order they were given.
    /// </summary>
    public class EquipmentSwapedEventArgs : EventArgs
    {
        public int IndexA { get; set; }
        public int IndexB { get; set; }
    }
}
