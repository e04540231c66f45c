/*
 * Reads the CompactFlash section into flash entries, plus a section-wide work size and oscillogram
 * size settings. Load clears earlier entries, reads WorkSize and the OscillParams element, then
 * turns elements F1..Fn into CompactFlash objects. Later columns of each entry are read only when
 * the owner's LZG version is new enough, so older files leave those fields at 0.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class CompactFlashList : LzgElementListComponent2<CompactFlash>
    {
        private const string DefaultFlashName = "256";

        public override string ComponentName
        {
            get { return "CompactFlash"; }
        }

        public int WorkSize { get; private set; }

        public OscillParams OscillogrammParams { get; private set; }

        public CompactFlash DefaultCompactFlash
        {
            // Uses an ordinal, case-sensitive match on the name "256" and returns the first such
            // entry, or null when no entry has that name.
            get { return this.FirstOrDefault(x => String.CompareOrdinal(x.Name, DefaultFlashName) == 0); }
        }

        public bool IsWorkSizeInFlash
        {
            get { return Owner.LZGVersion >= "4.1.0.9" && Owner.LZGVersion != "5.0.0.0"; }
        }

        public CompactFlashList(LzgConfig2 owner) : base(owner)
        {            
            OscillogrammParams = new OscillParams();
        }

        internal void Load(IETALReader lzgLoader)
        {
            // Clearing first lets Load run again on the same list without duplicating entries.
            Clear();

            var section = lzgLoader.Section(ComponentName);
            WorkSize = section.Element("WorkSize").ParameterAsInt(0);

            LoadOscillogrammParams(section, "OscillParams");

            // Elements are fetched by name F1, F2, ... up to the count reported for "F". A count
            // of 0 leaves the list empty.
            foreach (var readFlashElemCollection in
                Enumerable.Range(1, section.GetElementsCount("F"))
                    .Select(item => section.Element(String.Concat("F", item))))
            {
                var flash = new CompactFlash
                {
                    Owner = this,
                    Name = readFlashElemCollection.Parameter(0).AsString(),
                    SizeInBytes = (long) readFlashElemCollection.Parameter(1).AsDouble(0d),
                    DocDirSize = readFlashElemCollection.Parameter(2).AsInt(0),
                };
                
                if (Owner.LZGVersion >= "4.1.0.3")
                    flash.ReceivedOscDirSize = readFlashElemCollection.Parameter(3).AsInt(0);

                if (IsWorkSizeInFlash)
                    flash.WorkSize = readFlashElemCollection.Parameter(4).AsInt(0);

                Add(flash);
            }
        }

        internal void LoadOscillogrammParams(IETALSectionReader lzgSectionReader, string elementKey)
        {
            // Overwrites the fields of the existing OscillogrammParams object from columns 0 to 2
            // instead of replacing the object, so any reference taken earlier sees the new values.
            var oscillParamsElem = lzgSectionReader.Element(elementKey);

            OscillogrammParams.OscillHeaderSizeInBytes = oscillParamsElem.ParameterAsInt(0);
            OscillogrammParams.MaximumOscillSliceSizeInBytes = oscillParamsElem.ParameterAsInt(1);
            OscillogrammParams.DefaultCzgSizeInBytes = oscillParamsElem.ParameterAsInt(2);
        }
    }
}
