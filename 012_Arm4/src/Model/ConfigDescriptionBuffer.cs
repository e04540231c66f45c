/*
 * Turns two raw byte buffers into the Protects list of ProtectDescr records. The first buffer
 * supplies only Version, and the second holds a count followed by a chain of protection blocks,
 * each with names, analogue inputs, vectors and calculated measures. Section sizes in the data are
 * counted in 16-bit words, so the code doubles them to get byte offsets. Version must be set
 * before the blocks are parsed because version 2 and later records carry extra fields. Any
 * exception is logged visibly and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Arm4.Model
{
    /// <summary>
    /// Запись и чтение передаваемых данных
    /// </summary>
    internal class ConfigDescriptionBuffer
    {
        private const UInt16 ProtectBodyOffset = 0x10;

        /// <summary>
        /// The list reference never changes; Init clears and refills it in place, so callers
        /// holding the list see the new contents.
        /// </summary>
        public readonly List<ProtectDescr> Protects = new List<ProtectDescr>();

        public short Version { get; set; }

        public void Init(byte[] configDescrData, byte[] protectData)
        {
            try
            {
                // When either buffer is null, Protects and Version keep the values from the
                // previous call.
                if ((protectData == null) || (configDescrData == null))
                {
                    return;
                }

                // For a shorter buffer, Version stays at its previous value, which is 0 on a new
                // instance, so the older record layouts are used.
                if (configDescrData.Length > 10)
                    Version = BitConverter.ToInt16(configDescrData, 10);
                Protects.Clear();
                
                // BitConverter reads in the machine's byte order, as every read below does.
                short protCount = BitConverter.ToInt16(protectData, 2);

                // The first block starts at byte 0x40. Each later block starts ProtectDescSize
                // words after the one before it (see the offset update at the end of the loop).
                int offset = 0x40;
                for (int i = 0; i < protCount; i++)
                {
                    var protDescr = new ProtectDescr();
                    protDescr.ProtectHeaderSize = BitConverter.ToInt16(protectData, offset);
                    protDescr.ProtectDescSize = BitConverter.ToInt16(protectData, offset + 2);
                    // protLen is the length of the name area in words. It is used both to read the
                    // names and to skip past them.
                    var protLen = BitConverter.ToInt16(protectData, offset + 4);
                    protDescr.ProtectAnInputDescSize = BitConverter.ToInt16(protectData, offset + 6);
                    protDescr.ProtectInputCount = BitConverter.ToInt16(protectData, offset + 8);
                    protDescr.ProtectVectorsDescSize = BitConverter.ToInt16(protectData, offset + 10);
                    protDescr.ProtectVectorsCount = BitConverter.ToInt16(protectData, offset + 12);
                    protDescr.ProtectOutputDescSize = BitConverter.ToInt16(protectData, offset + 14);
                    protDescr.ProtectCalcMeasuresCount = BitConverter.ToInt16(protectData, offset + 20);
                    // The name area starts 0x20 bytes into the block and is split on NUL with
                    // empty parts dropped. For example, "Abc\0\0Def\0" gives RuName "Abc" and
                    // EnName "Def", and a single name fills both.
                    string[] names = Cfg.Modbus.BitConv.TerminalEncoding.GetString(protectData, offset + 0x20, protLen * 2).Split(new[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);
                    if (names.Any())
                    {
                        protDescr.RuName = names[0];
                        protDescr.EnName = names.Length > 1 ? names[1] : names[0];
                    }
                    //Входы
                    int avInputOffset = offset + (protDescr.ProtectHeaderSize << 1) + (protLen << 1);
                    // Inputs start after the header and the names. For example, a 16-word header
                    // and protLen 8 put them 48 bytes past the block start.
                    protDescr.AnalogueInputs.Clear();
                    for (int j = 0; j < protDescr.ProtectInputCount; j++)
                    {
                        var anInputDescr = new ProtectAnalogueInputDescr {Number = BitConverter.ToInt16(protectData, avInputOffset) };
                        // Each input takes one word before version 2, and two words (number and
                        // visibility flag) from version 2, so the offset advances by 2 or 4 bytes.
                        var bytesOffset = 1;

                        if (Version >= 2)
                        {
                            anInputDescr.Visible = BitConverter.ToInt16(protectData, avInputOffset + 2) == 0x1;
                            bytesOffset = 2;
                        }
                        protDescr.AnalogueInputs.Add(anInputDescr);

                        avInputOffset += bytesOffset << 1;
                    }

                    //Векторы
                    int vectorOffset = offset + ((protDescr.ProtectHeaderSize + protLen + protDescr.ProtectAnInputDescSize)*2);

                    // Vectors are located from the declared input-section size
                    // ProtectAnInputDescSize, not from where the input loop stopped.
                    for (int j = 0; j < protDescr.ProtectVectorsCount; j++)
                    {
                        var vecDescr = new ProtectVectorDescr();
                        vecDescr.DataIndex = BitConverter.ToInt16(protectData, vectorOffset);
                        // strLen is the name field length in words. The offset then moves past
                        // this 4-byte prefix to the text.
                        var strLen = BitConverter.ToInt16(protectData, vectorOffset + 2);
                        vectorOffset += 4;
                        vecDescr.NameRu = Cfg.Modbus.BitConv.GetString(protectData, vectorOffset);
                        // A second name is read only when the first is shorter than strLen*2-1.
                        // Otherwise NameEn is empty.
                        vecDescr.NameEn = vecDescr.NameRu.Length < (strLen * 2 - 1)
                            ? Cfg.Modbus.BitConv.GetString(protectData, vectorOffset + vecDescr.NameRu.Length + 1)
                            : string.Empty;
                        vectorOffset += strLen*2;

                        // After the name field comes a fixed 10-byte tail: two floats and a 16-bit
                        // unit.
                        vecDescr.Nominal = BitConverter.ToSingle(protectData, vectorOffset);
                        vecDescr.Transformation = BitConverter.ToSingle(protectData, vectorOffset + 4);
                        vecDescr.Unit = BitConverter.ToInt16(protectData, vectorOffset + 8);
                        vectorOffset += 10;

                        // Older versions have no visibility word, so 1 is used as the default.
                        vecDescr.Visibility = 1;
                        if (Version >= 2)
                        {
                            vecDescr.Visibility = BitConverter.ToInt16(protectData, vectorOffset);
                            vectorOffset += 2;
                        }

                        protDescr.ProtectVectors.Add(vecDescr);
                    }

                    //Расчетные измерения
                    int measuresOffset = offset + (protDescr.ProtectHeaderSize + protLen + protDescr.ProtectAnInputDescSize + protDescr.ProtectVectorsDescSize + protDescr.ProtectOutputDescSize) * 2;
                    // Measures start after the header, name, input, vector and output sections,
                    // each given in words and doubled into bytes.
                    protDescr.CalcMeasures.Clear();
                    for (int j = 0; j < protDescr.ProtectCalcMeasuresCount; j++)
                    {
                        var measDescr = new ProtectCalcMeasuresInfoDescr
                        {
                            ValueIndex = BitConverter.ToInt16(protectData, measuresOffset),
                            NameLen = BitConverter.ToInt16(protectData, measuresOffset + 2)
                        };
                        // The name starts 4 bytes into the record, after the index and the length,
                        // and is NameLen words long.
                        var measNames = Cfg.Modbus.BitConv.TerminalEncoding.GetString(protectData, measuresOffset + 2 + 2, measDescr.NameLen * 2).Split(new[] { "\0" }, StringSplitOptions.RemoveEmptyEntries);
                        if (measNames.Any())
                        {
                            measDescr.RuName = measNames[0];
                            measDescr.EnName = measNames.Length > 1 ? measNames[1] : measNames[0];
                        }
                        measDescr.MeasureType = BitConverter.ToInt16(protectData, measuresOffset + (2 + measDescr.NameLen) * 2);
                        // A record is 4+NameLen words long before version 2. Version 2 adds a
                        // visibility flag, a range mode and two floats of two words each, giving
                        // 10+NameLen words. For example, NameLen 6 gives 20 bytes in the old
                        // layout and 32 in the new one.
                        var bytesOffset = 4 + measDescr.NameLen;
                        // The measure counts as nominal when the word after the type is zero or
                        // negative.
                        measDescr.IsNominal = BitConverter.ToInt16(protectData, measuresOffset + (3 + measDescr.NameLen) * 2) <= 0;
                        if (Version >= 2)
                        {
                            measDescr.Visible = BitConverter.ToInt16(protectData, measuresOffset + (4 + measDescr.NameLen) * 2) == 0x1;
                            measDescr.DiapasonUsingMode = BitConverter.ToInt16(protectData, measuresOffset + (5 + measDescr.NameLen) * 2);
                            measDescr.MaximumValue = BitConverter.ToSingle(protectData, measuresOffset + (6 + measDescr.NameLen) * 2);
                            measDescr.MinimumValue = BitConverter.ToSingle(protectData, measuresOffset + (8 + measDescr.NameLen) * 2);
                            bytesOffset = 10 + measDescr.NameLen;
                        }

                        protDescr.CalcMeasures.Add(measDescr);
                        measuresOffset += bytesOffset * 2;
                    }

                    Protects.Add(protDescr);
                    // Blocks are chained by their own declared size, regardless of how many bytes
                    // the sections above actually read.
                    offset += protDescr.ProtectDescSize * 2;
                }
            }
            catch
            {
                // The failure is shown in the UI log and then rethrown unchanged. Protects may
                // already hold the blocks parsed before the failure.
                Logging.ErrorVisible(Cfg.Properties.Resources.ErrorInitializingConfigurationDescriptionBuffers);
                throw;
            }
        }
    }
}
