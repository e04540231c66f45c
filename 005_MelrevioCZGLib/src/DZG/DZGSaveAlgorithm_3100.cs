using System;
using System.IO;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.DZG
{
    class DZGSaveAlgorithm_3100 : DZGSaveAlgorithm
    {
        /// <summary>
        /// Each DT entry written by SaveDTList takes 18 bytes (two doubles and a ushort), so 1152
        /// bytes hold 64 entries.
        /// </summary>
        private const ushort _DTRecordLength = 1152;
        /// <summary> Длина буфера для сохранения счетчиков </summary>
        private const ushort CounterListRecordLength = 32;
        /// <summary> Длина буфера для сохранения номиналов каналов </summary>
        private const ushort ChainsNominalsRecordLength = 512;
        /// <summary> Длина буфера для сохранения поправочных коэффициентов из АЦП </summary>
        private const ushort ADCCoeffsRecordLength = 768; // 48 * 2 * 8 		
        ///<summary> Длина буфера для описания реагирующих органов </summary>
        private const ushort _ROListRecordLength = 960;


        /// <summary>
        /// Virtual so that a later layout can change the RO record size without rewriting
        /// SaveROList.
        /// </summary>
        protected virtual ushort ROListRecordLength
        {
            get { return _ROListRecordLength; }
        }

        /// <summary>
        /// 20 bytes give 160 one-bit IMOS flags; the same size is used for both oscillography
        /// masks.
        /// </summary>
        protected virtual ushort IMOSOscillographyRecordLength { get { return 20; } }
        /// <summary>
        /// 20 bytes give 160 one-bit IMOS flags for each of the two ASU masks.
        /// </summary>
        protected virtual ushort IMOSASURecordLength { get { return 20; } }
        protected virtual ushort DTRecordLength { get { return _DTRecordLength; } }
        /// <summary>
        /// Block addresses run from 1 to this count. Each address takes a UInt32, so the mask
        /// records are 8 × 4 = 32 bytes long.
        /// </summary>
        protected virtual int BlockAddressesCount { get { return 8; } }
        /// <summary>
        /// 8 bytes give one on/off bit for up to 64 protects.
        /// </summary>
        protected virtual ushort ProtectOnOffRecordLength { get { return 8; } }

        /// <summary>
        /// The order of these calls is the record order of the file, so reordering them or removing
        /// one shifts every later record.
        /// </summary>
        public override void Save(DZGFile dzgFile, CZGConfig czgConfig, CZGVersion appVersion, string userLogin)
        {
            SaveDZGFileHeader(dzgFile, czgConfig, appVersion, userLogin);
            SaveComPortsAndNet(dzgFile, czgConfig);
            SaveOscillographyTime(dzgFile, czgConfig);
            SavePredModeOscillographyTime(dzgFile, czgConfig);
            SaveChainsOscillography(dzgFile, czgConfig);
            SaveIMOSListOscillographyEnable(dzgFile, czgConfig);
            SaveIMOSListOscillography(dzgFile, czgConfig);
            SaveIMOSRegistrator(dzgFile, czgConfig);
            SaveChecks(dzgFile, czgConfig);
            SaveBlocksFixMask(dzgFile, czgConfig);
            SaveBlocksOutputEnableMask(dzgFile, czgConfig);
            SaveProtectsOnOff(dzgFile, czgConfig);
            SaveBitBuffer(dzgFile, czgConfig);
            SaveIMOSASUEnable(dzgFile, czgConfig);
            SaveIMOSASUFixing(dzgFile, czgConfig);

            // An empty record keeps its slot in the sequence so that later records stay at their
            // expected positions.
            dzgFile.AddRecord(0); //reserved

            SaveLogic8(dzgFile, czgConfig);
            SaveLogic(dzgFile, czgConfig);
            SaveDTList(dzgFile, czgConfig);
            SaveCounterList(dzgFile, czgConfig);
            SaveChainsNominal(dzgFile, czgConfig);
            SaveADCCoeffs(dzgFile, czgConfig);
            SaveROList(dzgFile, czgConfig);
            SaveMatrix(dzgFile, czgConfig);
            SaveProtectList(dzgFile, czgConfig);
        }

        /// <summary>
        /// Writes the application version string into a 16-byte record using the writer's character
        /// encoding.
        /// </summary>
        protected virtual void SaveDZGFileHeader(DZGFile dzgFile, CZGConfig czgConfig, CZGVersion appVersion, string userLogin)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(16);
            bufferWriter.Write(appVersion.ToString().ToCharArray());
        }
        /// <summary>
        /// Uses 8 bytes of the 32-byte record: a zero byte, the terminal address byte, two zero
        /// bytes and the COM1 speed as UInt32.
        /// </summary>
        protected virtual void SaveComPortsAndNet(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(32);
            bufferWriter.Write((byte)0);
            bufferWriter.Write((byte)czgConfig.Soft.TerminalAddress);
            bufferWriter.Write(new byte[2]);

            bufferWriter.Write((uint)czgConfig.Soft.GetComPort(COMPortIndex.COM1).Speed);
        }

        protected virtual void SaveOscillographyTime(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(4);
            // Stored as time multiplied by working frequency and converted to uint. For example, a
            // time of 2 at frequency 50 stores 100.
            bufferWriter.Write((uint)(czgConfig.Soft.OscillographParameters.OscillographyTime * czgConfig.WorkingFrequency.Frequency));
        }

        protected virtual void SavePredModeOscillographyTime(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(4);
            bufferWriter.Write((uint)(czgConfig.Soft.OscillographParameters.PreModeOscillographyTime * czgConfig.WorkingFrequency.Frequency));
        }
        /// <summary>
        /// Packs each chain's oscillography flag into bit Index % 8, and writes a byte whenever bit
        /// 7 is reached. For example, 10 chains give one byte for indices 0–7 and a trailing byte
        /// for 8–9. This relies on chains being enumerated in Index order with consecutive indices
        /// from 0.
        /// </summary>
        protected virtual void SaveChainsOscillography(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(8);
            byte val = 0;

            foreach (CZGChain chain in czgConfig.ChainList)
            {
                int relIndex = chain.Index % 8;
                if (chain.Oscillography) val |= (byte)(1 << relIndex); else val &= (byte)~(1 << relIndex);
                if (relIndex == 7)
                {
                    bufferWriter.Write(val);
                    val = 0;
                }
            }

            // A count that is not a multiple of 8 leaves a partial byte that the loop never
            // flushed.
            if (czgConfig.ChainList.Count % 8 != 0) bufferWriter.Write(val);
        }
        /// <summary>
        /// Same packing as the chain mask, using IMOS Index and OscillographyEnable. ImosCount
        /// decides whether a trailing partial byte is written.
        /// </summary>
        protected virtual void SaveIMOSListOscillographyEnable(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(IMOSOscillographyRecordLength);
            byte val = 0;

            foreach (CZGIMOS imos in czgConfig.Matrix)
            {
                int relIndex = imos.Index % 8;
                if (imos.OscillographyEnable) val |= (byte)(1 << relIndex); else val &= (byte)~(1 << relIndex);
                if ((relIndex % 8) == 7)
                {
                    bufferWriter.Write(val);
                    val = 0;
                }
            }

            if (czgConfig.Matrix.ImosCount % 8 != 0) bufferWriter.Write(val);
        }
        /// <summary>
        /// Same packing over the IMOS list, using the OscillographyStart flag.
        /// </summary>
        protected virtual void SaveIMOSListOscillography(DZGFile dzgFile, CZGConfig czgConfig)
        {

            BinaryWriter bufferWriter = dzgFile.AddRecord(IMOSOscillographyRecordLength);
            byte val = 0;

            foreach (CZGIMOS imos in czgConfig.Matrix)
            {
                int relIndex = imos.Index % 8;
                if (imos.OscillographyStart) val |= (byte)(1 << relIndex); else val &= (byte)~(1 << relIndex);
                if ((relIndex % 8) == 7)
                {
                    bufferWriter.Write(val);
                    val = 0;
                }
            }

            if (czgConfig.Matrix.ImosCount % 8 != 0)
                bufferWriter.Write(val);
        }

        /// <summary>
        /// Same packing over the IMOS list, using the Registration flag. Its 20-byte length is
        /// fixed here rather than taken from a virtual property.
        /// </summary>
        protected virtual void SaveIMOSRegistrator(DZGFile dzgFile, CZGConfig czgConfig)
        {

            BinaryWriter bufferWriter = dzgFile.AddRecord(20);
            byte val = 0;

            foreach (CZGIMOS imos in czgConfig.Matrix)
            {
                int relIndex = imos.Index % 8;
                if (imos.Registration) val |= (byte)(1 << relIndex); else val &= (byte)~(1 << relIndex);
                if ((relIndex % 8) == 7)
                {
                    bufferWriter.Write(val);
                    val = 0;
                }
            }

            if (czgConfig.Matrix.ImosCount % 8 != 0)
                bufferWriter.Write(val);
        }
        protected virtual void SaveChecks(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(4);
            // A 16-bit mask inside a 4-byte record, so at most 16 checks fit.
            ushort val = 0;

            // The check list is indexed by casting i to CZGCheckType, so bit i belongs to the
            // check whose enum value is i.
            for (int i = 0; i < czgConfig.CheckList.Count; i++)
            {
                CZGCheck check = czgConfig.CheckList[(CZGCheckType)i];
                if (check.Enabled) val |= (ushort)(1 << i); else val &= (ushort)~(1 << i);
            }

            // Only the 2-byte mask is written into the 4-byte record.
            bufferWriter.Write(val);
        }

        /// <summary>
        /// Writes one UInt32 output fix mask per address from 1 to BlockAddressesCount. An address
        /// with no block writes 0, so the slot layout stays fixed.
        /// </summary>
        protected virtual void SaveBlocksFixMask(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(BlockAddressesCount << 2);

            for (int i = 1; i <= BlockAddressesCount; i++)
            {
                uint val = 0;
                CZGBlock block = czgConfig.BlockList.GetBlockByAddress(i);
                if (block != null) val = block.OutputFixMask;
                bufferWriter.Write(val);
            }

        }
        /// <summary>
        /// Same layout as the fix mask record, carrying each block's OutputEnableMask.
        /// </summary>
        protected virtual void SaveBlocksOutputEnableMask(DZGFile dzgFile, CZGConfig czgConfig)
        {

            BinaryWriter bufferWriter = dzgFile.AddRecord(BlockAddressesCount << 2);

            for (int i = 1; i <= BlockAddressesCount; i++)
            {
                uint val = 0;
                CZGBlock block = czgConfig.BlockList.GetBlockByAddress(i);
                if (block != null) val = block.OutputEnableMask;
                bufferWriter.Write(val);
            }
        }

        /// <summary>
        /// Bit Index % 8 is set when the protect's WorkState is On. Bytes are flushed at bit 7,
        /// with a trailing byte when the count is not a multiple of 8.
        /// </summary>
        protected virtual void SaveProtectsOnOff(DZGFile dzgFile, CZGConfig czgConfig)
        {

            BinaryWriter bufferWriter = dzgFile.AddRecord(ProtectOnOffRecordLength);

            byte val = 0;
            foreach (CZGProtect prot in czgConfig.ProtectList)
            {
                int relIndex = prot.Index % 8;
                if (prot.WorkState == CZGProtectWorkState.On) val |= (byte)(1 << relIndex); else val &= (byte)~(1 << relIndex);
                if (relIndex % 8 == 7)
                {
                    bufferWriter.Write(val);
                    val = 0;
                }
            }

            if (czgConfig.ProtectList.Count % 8 != 0)
                bufferWriter.Write(val);
        }

        /// <summary>
        /// Only bit 0 is used: it is set when oscillogram overwrite is enabled.
        /// </summary>
        protected virtual void SaveBitBuffer(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(4);
            uint val = 0;
            if (czgConfig.Soft.OscillographParameters.OscillogrammOverwriteEnable) val |= 1;

            bufferWriter.Write(val);
        }

        /// <summary>
        /// Same packing over the IMOS list, using the ASUEnable flag.
        /// </summary>
        protected virtual void SaveIMOSASUEnable(DZGFile dzgFile, CZGConfig czgConfig)
        {

            BinaryWriter bufferWriter = dzgFile.AddRecord(IMOSASURecordLength);
            byte val = 0;

            foreach (CZGIMOS imos in czgConfig.Matrix)
            {
                int relIndex = imos.Index % 8;
                if (imos.ASUEnable) val |= (byte)(1 << relIndex); else val &= (byte)~(1 << relIndex);
                if (((relIndex % 8) == 7))
                {
                    bufferWriter.Write(val);
                    val = 0;
                }
            }

            if (czgConfig.Matrix.ImosCount % 8 != 0) bufferWriter.Write(val);

        }
        /// <summary>
        /// Same packing over the IMOS list, using the ASUFixing flag.
        /// </summary>
        protected virtual void SaveIMOSASUFixing(DZGFile dzgFile, CZGConfig czgConfig)
        {

            BinaryWriter bufferWriter = dzgFile.AddRecord(IMOSASURecordLength);
            byte val = 0;

            foreach (CZGIMOS imos in czgConfig.Matrix)
            {
                int relIndex = imos.Index % 8;
                if (imos.ASUFixing) val |= (byte)(1 << relIndex); else val &= (byte)~(1 << relIndex);
                if ((relIndex % 8) == 7)
                {
                    bufferWriter.Write(val);
                    val = 0;
                }
            }

            if (czgConfig.Matrix.ImosCount % 8 != 0) bufferWriter.Write(val);

        }

        /// <summary>
        /// The record size is two bytes per ushort word, so an empty list yields an empty record.
        /// </summary>
        protected virtual void SaveLogic8(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(czgConfig.Logic8Data.Count * sizeof(ushort));

            foreach (ushort record in czgConfig.Logic8Data)
                bufferWriter.Write(record);
        }

        /// <summary>
        /// Same as SaveLogic8, for the LogicData words.
        /// </summary>
        protected virtual void SaveLogic(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(czgConfig.LogicData.Count * sizeof(ushort));

            foreach (ushort record in czgConfig.LogicData)
                bufferWriter.Write(record);
        }
        /// <summary>
        /// Each entry is the DT value, a zero double and the DT type as ushort. That is 18 bytes,
        /// so the fixed record length holds 64 entries.
        /// </summary>
        protected virtual void SaveDTList(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(DTRecordLength);

            foreach (CZG.Program.CZGDT dtRecord in czgConfig.DTList)
            {
                bufferWriter.Write(dtRecord.DTValue);
                bufferWriter.Write((double)0);
                bufferWriter.Write((ushort)dtRecord.DTType);
            }
        }

        /// <summary>
        /// Each counter value is cast to ushort, which keeps only its low 16 bits. The 32-byte
        /// record holds 16 counters.
        /// </summary>
        protected virtual void SaveCounterList(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(CounterListRecordLength);

            foreach (CZGCounter record in czgConfig.CounterList)
                bufferWriter.Write((ushort)record.Value);
        }

        /// <summary> Сохраняет номиналы каналов в DZG-файл </summary>
        protected virtual void SaveChainsNominal(DZGFile dzgFile, CZGConfig czgConfig)
        {
            // Only CZGRealChain entries are written, in list order; other chain types are skipped.
            BinaryWriter bufferWriter = dzgFile.AddRecord(ChainsNominalsRecordLength);

            foreach (CZGRealChain realChain in czgConfig.ChainList.OfType<CZGRealChain>())
                bufferWriter.Write(realChain.Nominal);
        }

        /// <summary> Сохраняет в DZG-файл поправочные коэффициенты из АЦП </summary>
        protected virtual void SaveADCCoeffs(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(ADCCoeffsRecordLength);

            // All 48 channels of the first ADC block come first, then the 48 channels of the
            // second.
            for (int i = 0; i < 48; i++)
                bufferWriter.Write(czgConfig.ADCBlockChannelList.GetADCChannel(CZGADCBlockIndex.First, i).Coeff);

            for (int i = 0; i < 48; i++)
                bufferWriter.Write(czgConfig.ADCBlockChannelList.GetADCChannel(CZGADCBlockIndex.Second, i).Coeff);
        }

        /// <summary>
        /// Writes 20 bytes per reacting body: pickup value, return coefficient, and a UInt32 whose
        /// bit 0 marks the pickup unit as Absolute. Bodies are selected by runtime type alone, not
        /// by ProtectType.
        /// </summary>
        protected virtual void SaveROList(DZGFile dzgFile, CZGConfig czgConfig)
        {
            BinaryWriter bufferWriter = dzgFile.AddRecord(ROListRecordLength);

            foreach (CZGReactingBody rt in czgConfig.ProtectList.OfType<CZGReactingBody>())
            {
                bufferWriter.Write(rt.USrabUstavka.Value);
                bufferWriter.Write(rt.KReturnUstavka.Value);

                UInt32 flags = 0;
                if (rt.USrabUstavka.UnitType == ProtectUstavkaUnitType.Absolute) flags |= 1;

                bufferWriter.Write(flags);
            }
        }

        /// <summary>
        /// Stores the IMOS-to-block output matrix sparsely. Each block's 32-bit OutputBits is split
        /// into two 16-bit words at word index (Address - 1) * 2 and that index + 1. Each non-zero
        /// word becomes a 4-byte entry: IMOS index byte, word index byte and ushort value. For
        /// example, block address 3 with bits 0x00010000 yields only word 5 with value 1.
        /// </summary>
        protected virtual void SaveMatrix(DZGFile dzgFile, CZGConfig czgConfig)
        {
            System.Collections.Generic.List<byte> buffValueIndex = new System.Collections.Generic.List<byte>();
            System.Collections.Generic.List<byte> buffIMOSIndex = new System.Collections.Generic.List<byte>();
            System.Collections.Generic.List<ushort> buffValue = new System.Collections.Generic.List<ushort>();

            foreach (CZGIMOS imos in czgConfig.Matrix)
            {
                // The IMOS index is truncated to a byte, so the format distinguishes at most 256
                // IMOS entries.
                byte imosIndex = (byte)imos.Index;
                CZGMatrixRow imosRow = imos.MatrixRow;
                foreach (CZGBlock block in czgConfig.BlockList.GetBlocksSortedByAddress())
                {
                    // A block with no matrix cell, or with no output bits set, contributes no
                    // entry.
                    if (imosRow[block] == null) continue;
                    if (imosRow[block].OutputBits == 0) continue;

                    uint v0 = imosRow[block].OutputBits & (0xffff);
                    if (v0 != 0)
                    {
                        buffIMOSIndex.Add(imosIndex);
                        buffValueIndex.Add((byte)((block.Address - 1) * 2));
                        buffValue.Add((ushort)v0);
                    }

                    uint v1 = (imosRow[block].OutputBits >> 16) & (0xffff);
                    if (v1 != 0)
                    {
                        buffIMOSIndex.Add(imosIndex);
                        buffValueIndex.Add((byte)((block.Address - 1) * 2 + 1));
                        buffValue.Add((ushort)v1);
                    }
                }
            }

            // The three lists always grow together, so any one count gives the entry count. The
            // record is requested from that count and 4, the byte size of each entry written
            // below.
            BinaryWriter bufferWriter = dzgFile.AddRecord((ushort)buffValue.Count, 4);

            for (int i = 0; i < buffValue.Count; i++)
            {
                bufferWriter.Write(buffIMOSIndex[i]);
                bufferWriter.Write(buffValueIndex[i]);
                bufferWriter.Write(buffValue[i]);
            }
        }
        /// <summary>
        /// Only protects of type Protect are written, each as 12 bytes per setpoint (double value
        /// and UInt32 flags, bit 0 = Absolute). The total length is cast to ushort.
        /// </summary>
        protected virtual void SaveProtectList(DZGFile dzgFile, CZGConfig czgConfig)
        {
            int recordLength = 0;
            foreach (CZGProtect prot in czgConfig.ProtectList)
                if (prot.ProtectType == CZGProtectType.Protect)
                    recordLength += (12) * prot.UstavkaList.Count;

            BinaryWriter bufferWriter = dzgFile.AddRecord((ushort)recordLength);

            foreach (CZGProtect prot in czgConfig.ProtectList)
                if (prot.ProtectType == CZGProtectType.Protect)
                    foreach (CZGProtectUstavka uust in prot.UstavkaList)
                    {
                        bufferWriter.Write(uust.Value);

                        UInt32 flags = 0;
                        if (uust.UnitType == LZG.Protects.ProtectUstavkaUnitType.Absolute) flags |= 1;

                        bufferWriter.Write(flags);
                    }
        }
    }
}
