/*
 * Pairs a display title with an IEC 61850 data set and decides whether that data set may be edited
 * or removed, based on the outgoing GOOSE packets that refer to it by name.
 */
using System.Linq;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Iec61850;

namespace Melrevio.CZGWpfPresentation.ViewModels.Iec61850DataSetViewModels
{
    public class DataSetItemModel
    {
        public string Title { get; set; }

        public IecDataSet DataSet { get; set; }

        public bool AllowedToEditOrRemove
        {
            get
            {
                // If DataSet, its owner, or that owner's owner is null, the chain yields null and
                // the empty sequence is used instead.
                IEnumerable<OutGoosePacketSettings> packets = DataSet?.Owner?.Owner?.Iec61850Settings.OutGooseSettings.PacketSettingsList
                    .Where(x => x.DataSetName == DataSet?.Name).ToList() ?? Enumerable.Empty<OutGoosePacketSettings>();
                // True when no packet names this data set, or when every packet that names it
                // allows editing or removal.
                return !packets.Any() || packets.All(x => x.AllowedToEditOrRemove);
            }
        }
    }
}
