/*
 * Reads the analogue-input description block from the terminal's memory map and turns it into a
 * list of AnInputDesc records. Read queues the block with the terminal's memory reader, with this
 * object as subscriber. The reader later calls Handle with the bytes, or HandleError on failure,
 * and both paths end by raising AnalogueInputsUpdateHandler. Handle rebuilds AnalogueInputs from
 * scratch, so subscribers should read the list after the event. Parsing checks the
 * description-buffer version held by the terminal's ConfigDescription, so that block should be
 * read first for the English and Spanish names to be kept.
 */
using TermEncoding = Melrevio.UUtils.TermEncoding;
using static Melrevio.ARM.Classes.CommFunc;
using System;
using System.Collections.Generic;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG.Memory;
using System.Text;
using Melrevio.UUtils;

namespace Melrevio.ARMLib.MemoryMap
{
    /// <summary>
    /// One analogue input as decoded from the block; Owner links back to the parser so that Name
    /// can follow the terminal's current language.
    /// </summary>
    public struct AnInputDesc
    {
        public short MeasureType;
        public string RuName;
        public string EnName;
        public string EsName;
        public short NameLength;
        public float Nominal;
        public bool Oscillography;
        public float Transformation;
        public bool VectorCreated;
        public AnaloguesDescription Owner;

        public string Name
        {
            get
            {
                // Any language other than English or Spanish yields RuName, so the Russian name
                // acts as the default.
                switch (Owner.Terminal.Language)
                {
                    case CzgConfigLanguage.English:
                        return EnName;
                    case CzgConfigLanguage.Spanish:
                        return EsName;
                    default:
                        return RuName;
                }
            }
        }

        public AnInputDesc(AnaloguesDescription owner, short nameLength, string ruName, string enName, string esName, bool vectorCreated, bool oscillography, float nominal, float transformation, short measureType)
        {
            Owner = owner;
            NameLength = nameLength;
            RuName = ruName;
            EnName = enName;
            EsName = esName;
            VectorCreated = vectorCreated;
            Oscillography = oscillography;
            Nominal = nominal;
            Transformation = transformation;
            MeasureType = measureType;
        }
    }

    public class AnaloguesDescription : ISubscriber
    {
        /// <summary>
        /// These offsets are in 16-bit words. The count sits at word 1 and records start at word 16
        /// of the block, while the per-record offsets are counted from the first word after a
        /// record's name.
        /// </summary>
        private const ushort AnCountOffset = 1;
        private const ushort FirstAnalogueOffset = 16;
        private const ushort VectorCreatedOffset = 0;
        private const ushort OscillographyOffset = 1;
        private const ushort NominalOffset = 2;
        private const ushort TransformationOffset = 4;
        private const ushort MeasureTypeOffset = 6;
        private const int AnalogueInputClientID = 1;
        public event EventHandler AnalogueInputsUpdateHandler = null;

        private short AnaloguesCount = 0;
        public List<AnInputDesc> AnalogueInputs = new List<AnInputDesc>();
        private LZGMemoryBlock lzgMemoryBlockAnalogueInput; 
        /// <summary>
        /// Starts with code page 866 and is replaced by a decoder built from the terminal's
        /// encoding whenever a non-null terminal is assigned.
        /// </summary>
        private TermEncoding TerminalEncoding = new TermEncoding(Encoding.GetEncoding(866));

        private Terminals.TerminalE3.Terminal m_Terminal;
        public Terminals.TerminalE3.Terminal Terminal
        {
            get { return m_Terminal; }
            set
            {
                m_Terminal = value;
                // Assigning null keeps the previously resolved memory block and encoding.
                if(m_Terminal != null)
                {
                    lzgMemoryBlockAnalogueInput = m_Terminal.MemMapManager[(int)MemoryMapE3.MemMapE3.Device.AnalogInputs];
                    TerminalEncoding = new TermEncoding(m_Terminal.Encoding);
                }
            }
        }
        public AnaloguesDescription(Terminals.TerminalE3.Terminal terminal)
        {
            Terminal = terminal;
        }
        public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
              // Callbacks for any other client ID are ignored.
              switch (clientid) 
              {
                  case AnalogueInputClientID:
                    // Word offsets become byte offsets by doubling and adding 4, since data
                    // carries four bytes ahead of the block's first word; word 1 is at byte 6 and
                    // word 16 at byte 36.
                    AnaloguesCount = BitConverter.ToInt16(data.ToArray(), AnCountOffset*2 + 4);
                    // Clearing first makes a repeated read replace the list instead of appending
                    // to it.
                    AnalogueInputs.Clear();
                    int offset = FirstAnalogueOffset*2 + 4;
                    for (int count = 0; count < AnaloguesCount; count++)
                    {
                        AnalogueInputs.Add(ParseAnalogueInput(data, offset));
                        // A record is one length word, NameLength name words and seven data words,
                        // so it spans NameLength + 8 words; with NameLength 10 the next record
                        // starts 36 bytes later.
                        offset += ( AnalogueInputs[AnalogueInputs.Count - 1].NameLength + 8) * 2;
                    }
                    OnAnalogueInputsUpdate(EventArgs.Empty);
                    break;
              }
        }
        public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
              switch (clientid) 
              {
                  case AnalogueInputClientID:                   
                    // On failure AnalogueInputs keeps its previous contents, but subscribers are
                    // still notified.
                    OnAnalogueInputsUpdate(EventArgs.Empty);
                    break;
              }
        }
        public void Read()  
        {
            // With no memory block nothing is queued, and the event fires at once so listeners
            // still get a callback.
            if (lzgMemoryBlockAnalogueInput != null)
            {
                Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockAnalogueInput.Address, lzgMemoryBlockAnalogueInput.Size, 0), this, AnalogueInputClientID);
            }
            else OnAnalogueInputsUpdate(EventArgs.Empty);
        }
        private AnInputDesc ParseAnalogueInput(List<byte> data, int offset)
        {
            byte[] array = data.ToArray();
            AnInputDesc anInput = new AnInputDesc {Owner = this, NameLength = BitConverter.ToInt16(array, offset)};
            // The name buffer holds NUL-separated Russian, English and Spanish names in that
            // order; empty pieces are dropped.
            var names = TerminalEncoding.GetString(array, offset + sizeof (short), anInput.NameLength*2).Split(new[] {"\0"}, StringSplitOptions.RemoveEmptyEntries);
            anInput.RuName = names.Length > 0 ? names[0] : string.Empty;
            // English and Spanish names are taken only when DescriptionBuffersVersion is at least
            // 1; otherwise they end up as empty strings, never null.
            if ((names.Length > 1) && (Terminal.MapMeasurements.ConfigDescription.DescriptionBuffersVersion >= 1))
                anInput.EnName = names[1];
            if (anInput.EnName == null)
                anInput.EnName = string.Empty;
            if ((names.Length > 2) && (Terminal.MapMeasurements.ConfigDescription.DescriptionBuffersVersion >= 1))
                anInput.EsName = names[2];
            if(anInput.EsName == null)
                anInput.EsName = string.Empty;
            // offsetInWords counts the length word plus the name, so the fields follow the name
            // directly. With NameLength 10, Nominal is read at offset + (11 + 2) * 2 = offset + 26
            // and MeasureType at offset + 34; each float takes two words.
            int offsetInWords = AnCountOffset + anInput.NameLength;
            // Both flags are true for any positive word, not only for 1.
            anInput.VectorCreated = BitConverter.ToInt16(array, offset + ((offsetInWords + VectorCreatedOffset) << 1)) > 0;
            anInput.Oscillography = BitConverter.ToInt16(array, offset + ((offsetInWords + OscillographyOffset) << 1)) > 0;
            anInput.Nominal = BitConverter.ToSingle(array, offset + ((offsetInWords + NominalOffset) << 1));
            anInput.Transformation = BitConverter.ToSingle(array, offset + ((offsetInWords + TransformationOffset) << 1));
            anInput.MeasureType = BitConverter.ToInt16(array, offset + ((offsetInWords + MeasureTypeOffset) << 1));
            return anInput;
        }
        private void OnAnalogueInputsUpdate(EventArgs e)
        {
            if (AnalogueInputsUpdateHandler != null)
                AnalogueInputsUpdateHandler(this, e);
        }
    }
}
