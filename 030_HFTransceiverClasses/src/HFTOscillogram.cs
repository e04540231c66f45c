/*
 * Keeps recorded oscillograms as a header plus a list of two-byte slices, and converts them to and
 * from a flat byte layout and files. Oscillogram.GetBytes writes a 12-byte header (TimeJD, TimeMs,
 * slice count, TotalTime, PreTime) in the platform byte order used by BitConverter. Each
 * OscillSlice then adds its flag byte and its signed level byte. Oscillogram.FromBytes reads the
 * same layout, moving a shared ref index forward and passing it to OscillSlice.FromBytes for each
 * slice. HFTOscillograms holds up to 15 oscillograms in fixed slots and saves or loads one at a
 * time through that byte form, while OscillEnums gives the meaning and display name of each bit in
 * a slice's flag byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ToolsAndServices;

namespace HFTransceiverClasses {
    public class OscillEnums {
        /// <summary>
        /// Each bit of a slice's Data byte is a separate signal, so several can be set at once; for
        /// example 0b00010001 means StartSignal and TrSignal together.
        /// </summary>
        [Flags]
        public enum OscillDataFlags : byte {
            StartSignal = 0b00000001,
            StopSignal = 0b00000010,
            ManipulationSignal = 0b00000100,
            RecCommonSignal = 0b00001000,
            TrSignal = 0b00010000,
            RecSelfSignal = 0b00100000,
            RecHFSignal = 0b01000000,
            RecLevelSignal = 0b10000000
        }

        /// <summary>
        /// Only single bits are keys, so a combined value such as StartSignal|TrSignal has no
        /// entry; look up each set bit on its own.
        /// </summary>
        public static readonly Dictionary<OscillDataFlags, string> OscillDataFlagNames = new Dictionary<OscillDataFlags, string> {
            {(OscillDataFlags) 0b00000001, "Пуск"}, 
            {(OscillDataFlags) 0b00000010, "Останов / Запрет АК"}, 
            {(OscillDataFlags) 0b00000100, "Манипуляция"}, 
            {(OscillDataFlags) 0b00001000, "ПРМ РЗ общий"}, 
            {(OscillDataFlags) 0b00010000, "ПРД РЗ"}, 
            {(OscillDataFlags) 0b00100000, "ПРМ своего РЗ"}, 
            {(OscillDataFlags) 0b01000000, "ВЧ ПРМ РЗ"}, 
            {(OscillDataFlags) 0b10000000, "Уровень ПРМ, дБ."}
        };
    }

    public class Oscillogram {
        /// <summary>
        /// TimeJD and TimeMs are the stored timestamp; DateTime is only worked out from them in
        /// FromBytes and is never written by GetBytes.
        /// </summary>
        public UInt32 TimeJD { get; set; }
        public UInt16 TimeMs { get; set; }
        public DateTime DateTime { get; set; }

        public UInt16 TotalTime { get; set; }
        public UInt16 PreTime { get; set; }

        //  list of oscillogram slices
        public readonly List<OscillSlice> Slices = new List<OscillSlice>();

        /// <summary>
        /// SliceIndex is kept as the caller set it; only FromBytes numbers slices.
        /// </summary>
        public void AddSlice(OscillSlice slice) {
            this.Slices.Add(slice);
        }

        public void AddSlices(List<OscillSlice> slices) {
            slices.ForEach(x => this.AddSlice(x));
        }

        public void ClearOscill() {
            this.Slices.Clear();
        }

        /// <summary>
        /// Sorts in place by SliceIndex through OscillSlice.Compare; List.Sort is not stable, so
        /// slices with the same index may swap places.
        /// </summary>
        public void PrepareOscill() {
            this.Slices.Sort(OscillSlice.Compare);
        }

        public Int32 SlicesCount {
            get { return this.Slices.Count(); }
        }

        public byte[] GetBytes() {
            var res = new List<byte>();
            res.AddRange(BitConverter.GetBytes(TimeJD));
            res.AddRange(BitConverter.GetBytes(TimeMs));
            // The count comes from the list size cast to 16 bits; FromBytes uses it to know how
            // many two-byte slices follow the header.
            res.AddRange(BitConverter.GetBytes((UInt16)SlicesCount));
            res.AddRange(BitConverter.GetBytes(TotalTime));
            res.AddRange(BitConverter.GetBytes(PreTime));
            Slices.ForEach(x => res.AddRange(x.GetBytes()));
            return res.ToArray();
        }

        public static Oscillogram FromBytes(byte[] bytes, ref int index) {
            // A null array or an index outside the array gives null; a header that runs past the
            // end makes BitConverter throw, and the catch turns that into null.
            if (!(bytes != null && index < bytes.Length) || index < 0) return null;
            var ret = new Oscillogram();
            try {
                ret.TimeJD = BitConverter.ToUInt32(bytes, index);
                index += 4;
                ret.TimeMs = BitConverter.ToUInt16(bytes, index);
                index += 2;
                ret.DateTime = FuncHelper.FromJulianDate(ret.TimeJD, ret.TimeMs);
                var slicesCnt = BitConverter.ToUInt16(bytes, index);
                index += 2;
                ret.TotalTime = BitConverter.ToUInt16(bytes, index);
                index += 2;
                ret.PreTime = BitConverter.ToUInt16(bytes, index);
                index += 2;
                // index moves past each slice, so on return it points just after this oscillogram;
                // for example, 3 slices use 12 + 3*2 = 18 bytes.
                for (ushort i = 0; i < slicesCnt; i++) {
                    var slice = OscillSlice.FromBytes(bytes, ref index);
                    // A slice list cut short returns the slices read so far instead of null.
                    if (slice == null) return ret;    // неудачная попытка распарсить слайс
                    // Numbering in read order lets PrepareOscill put the slices back in file
                    // order.
                    slice.SliceIndex = i;
                    ret.AddSlice(slice);
                }
                return ret;
            }
            catch {
                return null;
            }
        }
    }

    public class OscillSlice {
        public UInt16 SliceIndex;
        public OscillEnums.OscillDataFlags Data;
        public SByte Level;

        /// <summary>
        /// Sorts in rising order of SliceIndex; a null on either side counts as equal.
        /// </summary>
        public static int Compare(OscillSlice o1, OscillSlice o2) {
            if (o1 == null || o2 == null || o1.SliceIndex == o2.SliceIndex) return 0;
            return (o1.SliceIndex > o2.SliceIndex) ? 1 : -1;
        }

        public byte[] GetBytes() {
            return new[] { (byte)Data, (byte)Level };
        }


        /// <summary>
        /// Two bytes are read; if only one is left, the second read throws and null is returned,
        /// but index has already moved on by one.
        /// </summary>
        public static OscillSlice FromBytes(byte[] bytes, ref int index) {
            if (!(bytes != null && index < bytes.Length) || index < 0) return null;
            var slice = new OscillSlice();
            try {
                slice.Data = (OscillEnums.OscillDataFlags)bytes[index++];
                // The raw byte is read as signed, so 0xF6 becomes -10.
                slice.Level = (sbyte)bytes[index++];
                return slice;
            }
            catch (Exception) {
                return null;
            }
        }
    }

    /// <summary>
    /// Slots 0–14 are addressed by position, and any slot may be empty (null).
    /// </summary>
    public class HFTOscillograms {
        // indexed array
        private readonly Oscillogram[] Oscillograms = new Oscillogram[15];

        public Oscillogram this[int index] {
            // An index out of range gives null instead of throwing.
            get { return ((index < 0) || (index >= Oscillograms.Length)) ? null : Oscillograms[index]; }
        }

        /// <summary>
        /// -1 clears every slot; any other value must be 0–14, or the array access throws.
        /// </summary>
        public void Clear(int index = -1) {
            if (index == -1) {
                foreach (var i in Enumerable.Range(0, Oscillograms.Length))
                    Oscillograms[i] = null;
            }
            else
                Oscillograms[index] = null;
        }

        public void Insert(int index, Oscillogram osc) {
            // Null or out-of-range requests are ignored, so Insert cannot empty a slot; Clear does
            // that.
            if (osc == null || index < 0 || index >= Oscillograms.Length) return;
            Oscillograms[index] = osc;
        }

        /// <summary>
        /// Filled slots come back in slot order; when there are gaps, a list position is not the
        /// slot index, and IndexOf gives the real slot.
        /// </summary>
        public List<Oscillogram> GetList() {
            var res = Oscillograms
                .Where(x => x != null)
                .ToList();
            return res;
        }

        public void SaveOscillToFile(string fName, byte index) {
            // Unlike the indexer, an index above 14 throws here; an empty slot writes no file.
            var osc = Oscillograms[index];
            if (osc == null) return;
            var arr = osc.GetBytes();
            System.IO.File.WriteAllBytes(fName, arr);
        }

        /// <summary>
        /// Parses from offset 0 and returns the result without putting it in any slot; a missing
        /// file or a header that cannot be parsed gives null.
        /// </summary>
        public Oscillogram LoadFromFile(string fName) {
            if (!System.IO.File.Exists(fName)) return null;
            var arr = System.IO.File.ReadAllBytes(fName);
            int index = 0;
            return Oscillogram.FromBytes(arr, ref index);
        }

        public int IndexOf(Oscillogram oscillogram) {
            // Array.IndexOf relies on Equals, which Oscillogram does not override, so this matches
            // by reference and returns -1 when the oscillogram is not stored.
            return Array.IndexOf(Oscillograms, oscillogram);
        }
    }
}
