/*
 * Page view model that shows a configured table's rows and refreshes them from terminal memory.
 * Construction creates one memory block per table region, sorted by region index. OnUpdate builds
 * the row items. Each timer tick reads every block, then decodes each updatable value from the
 * block at its region index.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Melrevio.Base;

#endregion

namespace Arm4.View.Mini
{
    internal class TableViewModel : PageViewModelBase
    {
        public TerminalMini Terminal;
        public Tab Tab;
        protected readonly List<MemoryBlock> Regions;

        public TableViewModel(Tab tab)
        {
            Tab = tab;
            // Sorting makes list position equal RegionIdx while the indices run 0, 1, 2 and so on;
            // the lookups in OnUpdateTimer rely on this.
            Regions = Table.Regions
                .OrderBy(r => r.RegionIdx)
                .Select(r => new MemoryBlock(r.Addr, r.Size, r.StructureSize)).ToList();
        }

        public Table Table => Tab.Table;

        public List<TableItem> Items { get; set; }

        public bool HasData { get; set; }

        protected override void OnUpdate()
        {
            Items = new List<TableItem>();
            foreach (var row in Table.Rows)
            {
                Items.Add(new TableItem(this, row));
            }
            HasData = Items.Count > 0;
            OnPropertyChanged("HasData");
        }

        public override void OnUpdateTimer(ITerminal term)
        {
            foreach (var region in Regions)
            {
                if (!((TerminalBase)term).Connection.ReadMemoryIntoBlock(region))
                {
                    ErrorManager.ErrorReadMemoryBlockUpdateTimer(region);
                    // A single failed read reports that block and skips decoding for the whole
                    // tick.
                    return;
                }
            }

            foreach (var item in Items)
                foreach (var val in item.Values.Where(v => !v.TabRowItem.NotUpdate))
                {
                    val.Update(Regions[val.TabRowItem.RegionIdx]);
                }
        }
    }
}
