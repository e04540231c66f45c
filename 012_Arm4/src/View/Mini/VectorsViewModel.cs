using System;
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Melrevio.Base;
using Telerik.Windows.Controls;

namespace Arm4.View.Mini
{
    /// <summary>
    /// Страница "Векторы" терминала Mini: модуль и угол каждого вектора из описания (MiniCfg.Vectors),
    /// читаемые из его областей памяти так же, как значения таблиц (TableViewModel).
    /// </summary>
    internal class VectorsViewModel : PageViewModelBase
    {
        private readonly List<MemoryBlock> _regions;

        public VectorsViewModel(Vectors vectors)
        {
            Vectors = vectors;
            _regions = vectors.Regions
                .OrderBy(r => r.RegionIdx)
                .Select(r => new MemoryBlock(r.Addr, r.Size, r.StructureSize)).ToList();
            Items = vectors.Items.Select(i => new VectorItemViewModel(i)).ToList();
        }

        public Vectors Vectors { get; }

        public List<VectorItemViewModel> Items { get; }

        public override void OnUpdateTimer(ITerminal term)
        {
            foreach (var region in _regions)
            {
                if (!((TerminalBase)term).Connection.ReadMemoryIntoBlock(region))
                {
                    ErrorManager.ErrorReadMemoryBlockUpdateTimer(region);
                    return;
                }
            }

            foreach (var item in Items)
                item.Update(_regions);
        }
    }

    internal class VectorItemViewModel : ViewModelBase
    {
        public VectorItemViewModel(VectorItem item)
        {
            Item = item;
        }

        public VectorItem Item { get; }

        public string Name => Item.Name;

        public double Magnitude { get; private set; }

        public double Angle { get; private set; }

        public void Update(IList<MemoryBlock> regions)
        {
            Magnitude = Read(regions[Item.RegionIdxMag], Item.OffsetMag, Item.TypeMag);
            Angle = Read(regions[Item.RegionIdxAng], Item.OffsetAng, Item.TypeAng);
            OnPropertyChanged("Magnitude");
            OnPropertyChanged("Angle");
        }

        /// <summary>Offset counts 16-bit words, as in the table values.</summary>
        private static double Read(MemoryBlock mb, int offset, string type)
        {
            var ptr = offset * 2;
            switch (type)
            {
                case "DOUBLE": return BitConverter.ToDouble(mb.Data, ptr);
                case "SHORT":
                case "INT16": return BitConverter.ToInt16(mb.Data, ptr);
                case "USHORT":
                case "UINT16": return BitConverter.ToUInt16(mb.Data, ptr);
                case "INT": return BitConverter.ToInt32(mb.Data, ptr);
                case "UINT": return BitConverter.ToUInt32(mb.Data, ptr);
                default: return BitConverter.ToSingle(mb.Data, ptr);
            }
        }
    }

    /// <summary>
    /// Страница таблицы уставок (обычной или ЦСП) терминала Mini: столбцы и строки SettingTable вкладки.
    /// </summary>
    internal class SettingTableViewModel : PageViewModelBase
    {
        public TerminalMini Terminal;
        public Tab Tab;

        public SettingTableViewModel(Tab tab)
        {
            Tab = tab;
        }

        public Arm4.Model.Mini.SettingTable SettingTable => Tab.SettingTable;

        /// <summary>Column titles, as its view shows them.</summary>
        public List<string> Columns => SettingTable.Columns.Select(c => c.Title).ToList();

        /// <summary>Cell texts by row: the setting's value, else the item's own value.</summary>
        public List<List<string>> Rows => SettingTable.Rows
            .Select(r => r.Items.Select(i => i.Setting?.GetData()?.ToString() ?? i.Val).ToList()).ToList();
    }
}
