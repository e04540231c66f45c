/*
 * Represents one signal entry in a data-set list through IDataSetViewModel. Name, selection, unit,
 * originator, source signal and sync settings can be set. The display index, group index and group
 * name are fixed placeholders, the data-set type is always Mixed, Title mirrors Name, and Signal
 * returns the entry itself.
 */
#region

using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG.Units;
using static IEC61850.CidEnums;

#endregion

namespace Melrevio.CZGWpfPresentation.ViewModels.Iec61850DataSetVM
{
    public class SignalListItemModel : IDataSetViewModel
    {
        public string Name { get; set; }

        public string Title
        {
            get { return Name; }

        }
   

        public bool Selected { get; set; }
        public int DataSetSignalsIndex { get; set; }

        public int DisplayIndex => 0;

        public int GroupIndex => 0;

        public string GroupName => string.Empty;

        public LZGUnit MeasuringUnit { get; set; }

        public Originator Originator { get; set; }
        public IecDataSetType DataSetType => IecDataSetType.Mixed;
        public string SourceSignal { get; set; }
        public ObjectTypesEnum TypeSourceSignal { get; set; }

        /// <summary>
        /// GroupIndex is always 0, so the prefix never changes; for example, Name "Ua" gives "0:
        /// Ua".
        /// </summary>
        public string TitleWithNumber => $"{GroupIndex}: {Title}";

        public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();
        public object Signal => this;
        public bool Allowed { get; set; }
    }
}
