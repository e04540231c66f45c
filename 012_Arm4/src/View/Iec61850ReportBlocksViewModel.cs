/*
 * Keeps a list of report block rows in step with config.Iec61850Settings.ReportBlocks. OnUpdate
 * rebuilds the rows from that collection, and Add and Delete change the collection through
 * MainViewModel.T200Static.Config before adjusting the rows.
 */
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Arm4.View
{
    /// <summary>
    /// Вью для отчетных блоков.
    /// </summary>
    class Iec61850ReportBlocksViewModel : ItemListViewModel
    {
        /// <summary>
        /// Вызывает обновление списка ReportBlock.
        /// </summary>
        protected override void OnUpdate(CzgConfig2 config)
        {
            // Every row is recreated below, so the selection is remembered by its ReportBlock and
            // restored only when that same block is still present.
            var selectedReportBlock = (SelectedItem as Iec61850ReportBlockViewModel)?.ReportBlock;
            Items = new System.Collections.ObjectModel.ObservableCollection<ItemViewModel>(config.Iec61850Settings.ReportBlocks.Select(rb => new Iec61850ReportBlockViewModel(rb)));
            var selected = Items.OfType<Iec61850ReportBlockViewModel>().FirstOrDefault(x => x.ReportBlock == selectedReportBlock);
            if (selected != null)
                SelectedItem = selected;
            UpdateAddEnabled();
        }

        /// <summary>
        /// Добавляет в конфигурацию новый ReportBlock.
        /// </summary>
        public override void Add(object val)
        {
            ReportBlock reportBlock;
            MainViewModel.T200Static.Config.Iec61850Settings.ReportBlocks.Add(MainViewModel.T200Static.Config.Iec61850Settings.ReportBlocks, out reportBlock);
            // A null block from ReportBlocks.Add means none was created, and no row is added.
            if (reportBlock != null)
            {
                Add(new Iec61850ReportBlockViewModel(reportBlock));
            }
        }

        /// <summary>
        /// Удаляет из конфигурации текущий выбранный ReportBlock.
        /// </summary>
        public override void Delete()
        {
            var reportBlockSettings = MainViewModel.T200Static.Config.Iec61850Settings.ReportBlocks;
            // The selection is cast to a report block row, and its block is removed from the
            // configuration before base.Delete removes the row.
            reportBlockSettings.Remove(((Iec61850ReportBlockViewModel)SelectedItem).ReportBlock);
            base.Delete();
        }
    }
}
