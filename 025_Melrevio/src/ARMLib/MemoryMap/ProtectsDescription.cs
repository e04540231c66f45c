/*
 * Decodes the protection-description block from the terminal's memory map into ProtectDesc
 * records, each with its analogue inputs, vectors, outputs, calculated measures, digital inputs
 * and settings. Read queues the block with the memory reader. Handle walks the protections one
 * after another, using ParseProtect to decode each one, and both Handle and HandleError end by
 * raising ProtectsUpdateHandler. Optional fields depend on the description-buffer version stored
 * by the terminal's ConfigDescription and, for settings, on the terminal's CZG version, so the
 * config description should be read first. All sizes and offsets in the buffer are counted in
 * 16-bit words.
 */
using static Melrevio.ARM.Classes.CommFunc;
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG.Memory;
using System.Text;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.ARMLib.MemoryMap
{
    #region ProtectStructs
    /// <summary>
    /// Each item keeps a copy of its ProtectDesc in Owner. The name lookup only needs that copy's
    /// Owner, which the ProtectDesc constructor sets before any item is built.
    /// </summary>
    public struct ProtectVectorInfo
    {
        public ProtectDesc Owner { get; set; }
        public short VectorIndex;
        public short VectorMeasureType;
        public string VectorRuName;
        public string VectorEnName;
        public string VectorEsName;
        public short VectorNameLen;
        public float VectorNominal;
        public float VectorTransformation;
        public bool VectorVisible;
        public string VectorName
        {
            get
            {
                // Languages other than English or Spanish fall back to the Russian name, as in the
                // other item types.
                switch (Owner.Owner.Terminal.Language)
                {
                    case CzgConfigLanguage.English:
                        return VectorEnName;
                    case CzgConfigLanguage.Spanish:
                        return VectorEsName;
                    default:
                        return VectorRuName;
                }
            }
        }
    }
    public struct ProtectOutputInfo
    {
        public ProtectDesc Owner { get; set; }
        public short BitIndex;
        public string RuName;
        public string EnName;
        public string EsName;
        public short NameLen;
        public bool Visible;
        public string Name
        {
            get
            {
                switch (Owner.Owner.Terminal.Language)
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
    }
    /// <summary>
    /// DiapasonUsingMode, MaximumValue and MinimumValue are filled only from buffers of version 2
    /// or later; older buffers leave them zero.
    /// </summary>
    public struct ProtectCalcMeasuresInfo
    {
        public ProtectDesc Owner { get; set; }
        public bool IsNominal;
        public short MeasureType;
        public string RuName;
        public string EnName;
        public string EsName;
        public short NameLen;
        public short ValueIndex;
        public bool Visible;
        public short DiapasonUsingMode;
        public float MaximumValue;
        public float MinimumValue;
        public string Name
        {
            get
            {
                switch (Owner.Owner.Terminal.Language)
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
    }
    public struct ProtectDigitInputInfo
    {
        public ProtectDesc Owner { get; set; }
        public short ImosIndex;
        public string RuName;
        public string EnName;
        public string EsName;
        public short NameLen;
        public bool Visible;
        public string Name
        {
            get
            {
                switch (Owner.Owner.Terminal.Language)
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
    }
    public struct ProtectSettingInfo
    {
        public ProtectDesc Owner { get; set; }
        public bool CanEdit;
        public bool IsNominal;
        public float Max;
        public short MeasureType;
        public float Min;
        public string RuName;
        public string EnName;
        public string EsName;
        public short NameLen;
        public float Nominal;
        public float Value;
        public short ViewMode;
        public bool Visible;
        public float Step;

        public string Name
        {
            get
            {
                switch (Owner.Owner.Terminal.Language)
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
    }
    /// <summary>
    /// Header fields hold sizes and counts in words, as stored. Each DescSize value fixes where the
    /// next section starts, while each count gives how many items ParseProtect reads from its
    /// section.
    /// </summary>
    public struct ProtectDesc
    {
        public List<ProtectAnalogueInput> AnalogueInputs;
        public List<ProtectCalcMeasuresInfo> CalcMeasures;
        public List<ProtectDigitInputInfo> DigitInputs;
        public string RuName;
        public string EnName;
        public string EsName;
        public List<ProtectOutputInfo> Outputs;
        public short ProtectAnInputDescSize;
        public short ProtectCalcMeasuresCount;
        public short ProtectCalcMeasuresDescSize;
        public short ProtectDescSize;
        public short ProtectDigitInputDescSize;
        public short ProtectDigitInputsCount;
        public short ProtectHeaderSize;
        public short ProtectInputCount;
        public short ProtectNameLen;
        public short ProtectOutputDescSize;
        public short ProtectOutputsCount;
        public short ProtectSettingDescSize;
        public short ProtectSettingsCount;
        public List<ProtectVectorInfo> ProtectVectors;
        public short ProtectVectorsCount;
        public short ProtectVectorsDescSize;
        public List<ProtectSettingInfo> Settings;
        public ProtectsDescription Owner;
        
        public string Name
        {
            get
            {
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
        /// <summary>
        /// A struct constructor must assign every field. This one also creates empty lists that
        /// ParseProtect later clears and fills.
        /// </summary>
        public ProtectDesc(ProtectsDescription parent)
        {
            Owner = parent;
            ProtectHeaderSize = 0;
            ProtectDescSize = 0;
            ProtectNameLen =  0;
            ProtectAnInputDescSize =0;
            ProtectInputCount = 0;
            ProtectVectorsDescSize = 0;
            ProtectVectorsCount = 0;
            ProtectOutputDescSize = 0;
            ProtectOutputsCount = 0;
            ProtectCalcMeasuresDescSize = 0;
            ProtectCalcMeasuresCount = 0;
            ProtectDigitInputDescSize = 0;
            ProtectDigitInputsCount = 0;
            ProtectSettingDescSize = 0;
            ProtectSettingsCount = 0;
            RuName = string.Empty;
            EnName = string.Empty;
            EsName = string.Empty;
            AnalogueInputs = new List<ProtectAnalogueInput>();
            ProtectVectors = new List<ProtectVectorInfo>();
            Outputs = new List<ProtectOutputInfo>();
            CalcMeasures = new List<ProtectCalcMeasuresInfo>();
            DigitInputs = new List<ProtectDigitInputInfo>();
            Settings = new List<ProtectSettingInfo>();
        }
        /// <summary>
        /// Converts ProtectDescSize from words to bytes; Handle steps to the next protection by
        /// this amount, so 120 words advance 240 bytes.
        /// </summary>
        public Int32 Size
        {
            get
            {
                Int32 size = ProtectDescSize * 2;
                return size;
            }
        }
    }
    #endregion
    public class ProtectsDescription : ISubscriber
    {
        /// <summary>
        /// CountProtects is at word 1 of the block and the first protection at word 32. The offsets
        /// in the region below are words relative to a protection's start, and the name begins at
        /// word 16.
        /// </summary>
        private const ushort CountProtectsOffset = 1;
        private const ushort FirstProtectDataOffset = 32;

        #region ProtectStruct
        private const ushort ProtectHeaderSizeOffset = 0;
        private const ushort ProtectDescSizeOffset = 1;
        private const ushort ProtectNameLenOffset = 2;
        private const ushort ProtectAnInputDescSizeOffset = 3;
        private const ushort ProtectInputCountOffset = 4;
        private const ushort ProtectVectorsDescSizeOffset = 5;
        private const ushort ProtectVectorsCountOffset = 6;
        private const ushort ProtectOutputDescSizeOffset = 7;
        private const ushort ProtectOutputsCountOffset = 8;
        private const ushort ProtectCalcMeasuresDescSizeOffset = 9;
        private const ushort ProtectCalcMeasuresCountOffset = 10;
        private const ushort ProtectDigitInputDescSizeOffset = 11;
        private const ushort ProtectDigitInputsCountOffset = 12;
        private const ushort ProtectSettingDescSizeOffset = 13;
        private const ushort ProtectSettingsCountOffset = 14;
        private const ushort ProtectBodyOffset = 16;
        #endregion

        private const int ProtectDescClientID = 1;

        private short CountProtects;
        public List<ProtectDesc> Protects = new List<ProtectDesc>();
        public event EventHandler ProtectsUpdateHandler = null;
        private LZGMemoryBlock lzgMemoryBlockProtectDescription;
        private Terminals.TerminalE3.Terminal m_Terminal;
        public Terminals.TerminalE3.Terminal Terminal
        {
            get { return m_Terminal; }
            set 
            {
                m_Terminal = value;
                // The memory block is resolved at assignment time, so Read uses the block of the
                // terminal that was set last.
                lzgMemoryBlockProtectDescription = m_Terminal.MemMapManager[(int) MemoryMapE3.MemMapE3.Device.ProtectsDescription];
            }
        }
        public Int32 VectorCount
        {
            // Sums the header vector counts, which equal the parsed list lengths because
            // ParseProtect reads exactly that many vectors.
            get { return Protects.Aggregate(0,(current, protect) => current + protect.ProtectVectorsCount);  }
        }
        /// <summary>
        /// The initial decoder uses code page 866; the constructor replaces it with one built from
        /// the terminal's encoding.
        /// </summary>
        private readonly TermEncoding TerminalEncoding = new TermEncoding(Encoding.GetEncoding(866));
        public ProtectsDescription(Terminals.TerminalE3.Terminal terminal)
        {
            Terminal = terminal;
            TerminalEncoding =  new TermEncoding(terminal.Encoding);
        }
        public void Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
              switch (clientid) 
              {
                  case ProtectDescClientID:
                    // data carries four bytes ahead of the block, so word 1 is read at byte 6 and
                    // the first protection begins at byte 68.
                    CountProtects = BitConverter.ToInt16(data.ToArray(), CountProtectsOffset*2 + 4);
                    Protects.Clear();
                    int offset = FirstProtectDataOffset*2 + 4;
                    for (int count = 0; count < CountProtects; count++)
                    {
                        Protects.Add(ParseProtect(data, offset));
                        // The next protection starts ProtectDescSize words later, as the header
                        // says, however many bytes the item loops consumed.
                        offset += Protects[Protects.Count - 1].Size;
                    }
                    OnProtectsUpdate(EventArgs.Empty);
                    break;
              }
        }
        public void HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            switch (clientid) 
            {
                case ProtectDescClientID:                   
                    // On failure the list keeps its previous contents, but subscribers are still
                    // notified.
                    OnProtectsUpdate(EventArgs.Empty);
                    break;
            }
        }
        public void Read()
        {
            // With no memory block the event fires immediately, so subscribers still get a
            // callback.
            if(lzgMemoryBlockProtectDescription!=null)
            {
              Terminal.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockProtectDescription.Address, lzgMemoryBlockProtectDescription.Size, 0), this, ProtectDescClientID);
            }
            else    
                OnProtectsUpdate(EventArgs.Empty);
        }
        private ProtectDesc ParseProtect(List<byte> data, int offset)
        {
            // Read once per protection. Version 2 or later adds a visibility word to every item
            // kind except settings, plus further fields for calculated measures and settings.
            var descriptionBuffersVersion = Terminal.MapMeasurements.ConfigDescription.DescriptionBuffersVersion;
            ProtectDesc prot = new ProtectDesc(this)
                                   {
                                       ProtectHeaderSize = BitConverter.ToInt16(data.ToArray(), offset + ProtectHeaderSizeOffset*2),
                                       ProtectDescSize = BitConverter.ToInt16(data.ToArray(), offset + ProtectDescSizeOffset*2),
                                       ProtectNameLen = BitConverter.ToInt16(data.ToArray(), offset + ProtectNameLenOffset*2),
                                       ProtectAnInputDescSize = BitConverter.ToInt16(data.ToArray(), offset + ProtectAnInputDescSizeOffset*2),
                                       ProtectInputCount = BitConverter.ToInt16(data.ToArray(), offset + ProtectInputCountOffset*2),
                                       ProtectVectorsDescSize = BitConverter.ToInt16(data.ToArray(), offset + ProtectVectorsDescSizeOffset*2),
                                       ProtectVectorsCount = BitConverter.ToInt16(data.ToArray(), offset + ProtectVectorsCountOffset*2),
                                       ProtectOutputDescSize = BitConverter.ToInt16(data.ToArray(), offset + ProtectOutputDescSizeOffset*2),
                                       ProtectOutputsCount = BitConverter.ToInt16(data.ToArray(), offset + ProtectOutputsCountOffset*2),
                                       ProtectCalcMeasuresDescSize = BitConverter.ToInt16(data.ToArray(), offset + ProtectCalcMeasuresDescSizeOffset*2),
                                       ProtectCalcMeasuresCount = BitConverter.ToInt16(data.ToArray(), offset + ProtectCalcMeasuresCountOffset*2),
                                       ProtectDigitInputDescSize = BitConverter.ToInt16(data.ToArray(), offset + ProtectDigitInputDescSizeOffset*2),
                                       ProtectDigitInputsCount = BitConverter.ToInt16(data.ToArray(), offset + ProtectDigitInputsCountOffset*2),
                                       ProtectSettingDescSize = BitConverter.ToInt16(data.ToArray(), offset + ProtectSettingDescSizeOffset*2),
                                       ProtectSettingsCount = BitConverter.ToInt16(data.ToArray(), offset + ProtectSettingsCountOffset*2)
                                   };
            // The name buffer starts at word 16 of the protection and holds NUL-separated Russian,
            // English and Spanish names; empty pieces are dropped.
            var names = TerminalEncoding.GetString(data.ToArray(), offset + ProtectBodyOffset*2, prot.ProtectNameLen*2).Split(new[] {"\0"}, StringSplitOptions.RemoveEmptyEntries);
            prot.Owner = this;
            // A missing English name falls back to Russian and a missing Spanish name to English;
            // with no text at all, the names stay as the constructor's empty strings.
            if(names.Any())
            {
                prot.RuName = names[0];
                prot.EnName = names.Length > 1 ? names[1] : names[0];
                prot.EsName = names.Length > 2 ? names[2] : prot.EnName;
            }
            // Each section starts at the protection start plus the header and the name, plus the
            // DescSize of every earlier section. With ProtectHeaderSize 16, ProtectNameLen 10 and
            // ProtectAnInputDescSize 4, inputs start at offset + 52 and vectors at offset + 60.
            int namelengthinbytes = prot.ProtectNameLen*2;
            //AnInputs
            int anInputsOffset = offset + (prot.ProtectHeaderSize)*2 + namelengthinbytes;
            prot.AnalogueInputs.Clear();
            // Each analogue input is one Number word, plus a Visible word from version 2 on, true
            // only when it equals 1.
            for (int i = 0; i < prot.ProtectInputCount; i++)
            {
                int anInputSize = 0;
                var analogue = new ProtectAnalogueInput {Number = BitConverter.ToInt16(data.ToArray(), anInputsOffset)};
                anInputSize = 1;
                if(descriptionBuffersVersion >= 2)
                {
                    analogue.Visible = (BitConverter.ToInt16(data.ToArray(), anInputsOffset + 2) == 1);
                    anInputSize = 2;
                }
                prot.AnalogueInputs.Add(analogue);
                anInputsOffset += anInputSize*2;
            }
            //Vectors
            int vectorsOffset = offset + (prot.ProtectHeaderSize + prot.ProtectAnInputDescSize) * 2 + namelengthinbytes;
            prot.ProtectVectors.Clear();
            // A vector has an index word, a name-length word and the name words, then two-word
            // Nominal and Transformation floats and a MeasureType word, 7 + VectorNameLen words in
            // all; version 2 adds a Visible word. With VectorNameLen 6, Nominal is at byte 16 and
            // MeasureType at byte 24, and the next vector is 28 bytes on in a version 2 buffer.
            for (int i = 0; i < prot.ProtectVectorsCount; i++)
            {
                int vectorSize = 0;
                // Owner = prot copies the protection as it is at this point: its lists are shared
                // and its names already set.
                var vector = new ProtectVectorInfo {Owner = prot, VectorIndex = BitConverter.ToInt16(data.ToArray(), vectorsOffset), VectorNameLen = BitConverter.ToInt16(data.ToArray(), vectorsOffset + 2)};
                names = TerminalEncoding.GetString(data.ToArray(), vectorsOffset + 4, vector.VectorNameLen * 2).Split(new[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);
                // A missing Spanish vector name falls back to English.
                if (names.Any())
                {
                    vector.VectorRuName =  names[0];
                    vector.VectorEnName = names.Length > 1 ? names[1] : names[0];
                    vector.VectorEsName = names.Length > 2 ? names[2] : vector.VectorEnName;
                }
                vector.VectorNominal = BitConverter.ToSingle(data.ToArray(), vectorsOffset + ( 2+ vector.VectorNameLen)*2);
                vector.VectorTransformation = BitConverter.ToSingle(data.ToArray(), vectorsOffset + (4 + vector.VectorNameLen) * 2);
                vector.VectorMeasureType = BitConverter.ToInt16(data.ToArray(), vectorsOffset + (6 + vector.VectorNameLen) * 2);
                vectorSize = 7 + vector.VectorNameLen;
                if (descriptionBuffersVersion >= 2)
                {
                    vector.VectorVisible = (BitConverter.ToInt16(data.ToArray(), vectorsOffset + (7 + vector.VectorNameLen) * 2) == 1);
                    vectorSize = 8 + vector.VectorNameLen;
                }
                prot.ProtectVectors.Add(vector);
                vectorsOffset +=  vectorSize*2;
            }
            //Outputs
            int outsOffset = offset + (prot.ProtectHeaderSize + prot.ProtectAnInputDescSize + prot.ProtectVectorsDescSize) * 2 + namelengthinbytes;
            prot.Outputs.Clear();
            // An output has a bit index, a name length and the name, 2 + NameLen words, with a
            // Visible word from version 2 making 3 + NameLen.
            for (int i = 0; i < prot.ProtectOutputsCount; i++)
            {
                int outSize = 0;
                // Output name text starts at byte 4 of the record, after the bit index and length
                // words.
                var output = new ProtectOutputInfo {Owner = prot, BitIndex = BitConverter.ToInt16(data.ToArray(), outsOffset), NameLen = BitConverter.ToInt16(data.ToArray(), outsOffset + 2)};
                names = TerminalEncoding.GetString(data.ToArray(), outsOffset + 4, output.NameLen * 2).Split(new[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);
                // A name buffer with no text leaves the output names unset.
                if (names.Any())
                {
                    output.RuName = names[0];
                    output.EnName = names.Length > 1 ? names[1] : names[0];
                    output.EsName = names.Length > 2 ? names[2] : output.EnName;
                }
                outSize = 2 + output.NameLen;
                if (descriptionBuffersVersion >= 2)
                {
                    output.Visible = BitConverter.ToInt16(data.ToArray(), outsOffset + (2 + output.NameLen) * 2) == 1;
                    outSize = 3 + output.NameLen;
                }
                prot.Outputs.Add(output);
                outsOffset += outSize*2;
            }
            //calcs
            int calcsOffset = offset + (prot.ProtectHeaderSize + prot.ProtectAnInputDescSize + prot.ProtectVectorsDescSize + prot.ProtectOutputDescSize) * 2 + namelengthinbytes;
            prot.CalcMeasures.Clear();
            // A calculated measure has a value index, a name length, the name, MeasureType and a
            // word whose value of zero or below sets IsNominal, 4 + NameLen words. Version 2
            // appends Visible, DiapasonUsingMode and two-word Maximum and Minimum floats, for 10 +
            // NameLen words; with NameLen 5 that is 30 bytes.
            for (int i = 0; i < prot.ProtectCalcMeasuresCount; i++)
            {
                int calcSize = 0;
                var calc = new ProtectCalcMeasuresInfo {Owner=prot, ValueIndex = BitConverter.ToInt16(data.ToArray(), calcsOffset), NameLen = BitConverter.ToInt16(data.ToArray(), calcsOffset + 2)};
                names = TerminalEncoding.GetString(data.ToArray(), calcsOffset + 4, calc.NameLen * 2).Split(new[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);
                if (names.Any())
                {
                    calc.RuName = names[0];
                    calc.EnName = names.Length > 1 ? names[1] : names[0];
                    calc.EsName = names.Length > 2 ? names[2] : calc.EnName;
                }
                calc.MeasureType = BitConverter.ToInt16(data.ToArray(), calcsOffset + (2 + calc.NameLen) * 2);
                calc.IsNominal = BitConverter.ToInt16(data.ToArray(), calcsOffset + (3 + calc.NameLen) * 2) <= 0;
                calcSize = 4 + calc.NameLen;
                if (descriptionBuffersVersion >= 2)
                {
                    calc.Visible = BitConverter.ToInt16(data.ToArray(), calcsOffset + (4 + calc.NameLen) * 2) == 1;
                    calc.DiapasonUsingMode = BitConverter.ToInt16(data.ToArray(), calcsOffset + (5 + calc.NameLen) * 2);
                    calc.MaximumValue = BitConverter.ToSingle(data.ToArray(), calcsOffset + (6 + calc.NameLen) * 2);
                    calc.MinimumValue = BitConverter.ToSingle(data.ToArray(), calcsOffset + (8 + calc.NameLen) * 2);
                    calcSize = 10 + calc.NameLen;
                }
                prot.CalcMeasures.Add(calc);
                calcsOffset += calcSize*2;
            }
            //diginputs
            int diginOffset = offset + (prot.ProtectHeaderSize + prot.ProtectAnInputDescSize + prot.ProtectVectorsDescSize + prot.ProtectOutputDescSize + prot.ProtectCalcMeasuresDescSize) * 2 + namelengthinbytes;
            prot.DigitInputs.Clear();
            // Digital inputs use the same layout as outputs: an index word, a name length, the
            // name and, from version 2, a Visible word.
            for (int i = 0; i < prot.ProtectDigitInputsCount; i++)
            {
                int diginSize = 0;
                var diginput = new ProtectDigitInputInfo {Owner = prot, ImosIndex = BitConverter.ToInt16(data.ToArray(), diginOffset), NameLen = BitConverter.ToInt16(data.ToArray(), diginOffset + 2)};
                names = TerminalEncoding.GetString(data.ToArray(), diginOffset + 4, diginput.NameLen * 2).Split(new[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);
                if (names.Any())
                {
                    diginput.RuName = names[0];
                    diginput.EnName = names.Length > 1 ? names[1] : names[0];
                    diginput.EsName = names.Length > 2 ? names[2] : diginput.EnName;
                }
                diginSize = 2 + diginput.NameLen;
                if (descriptionBuffersVersion >= 2)
                {
                    diginput.Visible = BitConverter.ToInt16(data.ToArray(), diginOffset + (2 + diginput.NameLen) * 2) == 1;
                    diginSize = 3 + diginput.NameLen;
                }
                prot.DigitInputs.Add(diginput);
                diginOffset += diginSize*2;
            }
            //setts
            int settsOffset = offset + (prot.ProtectHeaderSize + prot.ProtectAnInputDescSize + prot.ProtectVectorsDescSize + prot.ProtectOutputDescSize + prot.ProtectCalcMeasuresDescSize + prot.ProtectDigitInputDescSize) * 2 + namelengthinbytes;
            prot.Settings.Clear();
            // A setting has no index word. The name length comes first and the name starts two
            // bytes in, so each field sits one word earlier than in the other sections.
            for (int i = 0; i < prot.ProtectSettingsCount; i++)
            {
                int settSize = 0;
                var sett = new ProtectSettingInfo {Owner = prot, NameLen = BitConverter.ToInt16(data.ToArray(), settsOffset)};
                names = TerminalEncoding.GetString(data.ToArray(), settsOffset + 2, sett.NameLen * 2).Split(new[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);
                if (names.Any())
                {
                    sett.RuName = names[0];
                    sett.EnName = names.Length > 1 ? names[1] : names[0];
                    sett.EsName = names.Length > 2 ? names[2] : sett.EnName;
                }
                sett.MeasureType = BitConverter.ToInt16(data.ToArray(), settsOffset + (1 + sett.NameLen) * 2);
                // Here IsNominal is set only when the word is exactly zero.
                sett.IsNominal = BitConverter.ToInt16(data.ToArray(), settsOffset + (2 + sett.NameLen) * 2) == 0;
                // Value, Nominal, Max and Min are consecutive two-word floats at words 3, 5, 7 and
                // 9 plus NameLen from the setting start.
                sett.Value = BitConverter.ToSingle(data.ToArray(), settsOffset + (3 + sett.NameLen) * 2);
                sett.Nominal = BitConverter.ToSingle(data.ToArray(), settsOffset + (5 + sett.NameLen) * 2);
                sett.Max = BitConverter.ToSingle(data.ToArray(), settsOffset + (7 + sett.NameLen) * 2);
                sett.Min = BitConverter.ToSingle(data.ToArray(), settsOffset + (9 + sett.NameLen) * 2);
                sett.ViewMode = BitConverter.ToInt16(data.ToArray(), settsOffset + (11 + sett.NameLen)*2);
                sett.CanEdit = BitConverter.ToInt16(data.ToArray(), settsOffset + (12 + sett.NameLen) * 2) == 1;
                sett.Visible = true;
                if(Terminal.Config.Versions[CZGVersionType.CZG] >= (CZGVersion)("4.1.1.0"))
                {
                   sett.Visible = BitConverter.ToInt16(data.ToArray(), settsOffset + (13 + sett.NameLen) * 2) == 1;
                }
                // In version 2 buffers, Step occupies words 14 and 15 plus NameLen.
                if(descriptionBuffersVersion >= 2)
                {
                    sett.Step = BitConverter.ToSingle(data.ToArray(), settsOffset + (14 + sett.NameLen) * 2);
                }
                prot.Settings.Add(sett);
                if (Terminal.Config.Versions[CZGVersionType.CZG] >= (CZGVersion)("4.1.1.0"))
                {
                   settSize = 14 + sett.NameLen;
                }
                else
                {
                    settSize = 13 + sett.NameLen;
                }
                if(descriptionBuffersVersion >= 2)
                {
                    settSize = 16 + sett.NameLen;
                }
                settsOffset += settSize*2;
            }
            return prot;
        }
        /// <summary>
        /// Raised after a successful parse, after a read failure and when no memory block exists.
        /// </summary>
        private void OnProtectsUpdate(EventArgs e)
        {
            if (ProtectsUpdateHandler != null)
                ProtectsUpdateHandler(this, e);
        }
    }
}
