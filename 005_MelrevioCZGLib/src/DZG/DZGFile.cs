/*
 * Reads and writes a binary file of length-prefixed records and maps those records onto a
 * CZGConfig object model. DZGFile owns the stream. In Open mode it reads a 24-character ASCII
 * signature that carries a version, then gives out one shared BinaryReader positioned at each
 * record body in turn. In Create mode it writes the signature and reserves zero-filled records for
 * the caller to fill. Every record starts with a ushort element count, and a single cursor,
 * m_NextRecordPos, points at the next count. The DZGLoadAlgorithm_* classes call ReadRecord once
 * per record in a fixed order, and each Load* method decodes one record; subclasses override
 * single steps or the whole order.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.DZG
{
    /// <summary>
    /// Sequential access to a file made of an ASCII signature followed by records, each a ushort
    /// count and then count times elementSize bytes. Only the reader exists in Open mode and only
    /// the writer in Create mode, so ReadRecord and NextRecordLength belong to Open mode, while
    /// AddRecord and the DzgVesion setter belong to Create mode.
    /// </summary>
    [Serializable]
    class DZGFile : IDisposable
    {
        //    Private Constants

        private const string DZGFileSignature = @"DZG  SYBENOR_03 0.0.0.0" + "\0"; // 24 characters, the version at 16
        /// <summary>
        /// With ASCII encoding each character is one byte, so in both modes the first record's
        /// count sits at byte offset 24.
        /// </summary>
        private const ushort DZGFileSignatureLength = 24;
        /// <summary>
        /// Offset of the version text inside the signature: "DZG", two spaces, "SYBENOR_03" and one
        /// space take 16 characters, so the version placeholder begins here.
        /// </summary>
        private const long DZGVesionPosition = 16;

        private const ushort RecordLengthFieldSize = 2;

        //    Internal Variables

        private FileStream m_FileStream;                         // Экземпляр класса FileStream
        private BinaryReader m_BinaryReader;                     // Экземпляр класса BinaryReader для чтения из файла
        private BinaryWriter m_BinaryWriter;                     // Экземпляр класса BinaryWriter для записи в файл
        private bool m_Disposed;
        
        private CZGVersion m_DzgVersion = default;
        /// <summary>
        /// Decides which of the reader or writer exists and which operations the guards allow.
        /// </summary>
        private FileMode m_FileMode;
        /// <summary>
        /// Byte offset of the next record's ushort count. ReadRecord and AddRecord both seek here
        /// first, so this is the only position that carries over between records, whatever the
        /// previous consumer did to the stream.
        /// </summary>
        private long m_NextRecordPos;

        public CZGVersion DzgVesion
        {
            get { return m_DzgVersion; }
            set
            {
                // Only the writer exists in Create mode, so this guard also keeps the write below
                // from running without a writer.
                if (m_FileMode != FileMode.Create) throw new InvalidOperationException("Unavailable operation for current FileMode.");
                // The version text is written as ASCII characters starting at offset 16, over the
                // placeholder the constructor wrote. The stream position is then restored, so a
                // record being filled through the writer returned by AddRecord continues where it
                // was.
                m_DzgVersion = value;
                // Сохранение индекса текущей позиции в файле.
                long lCurrentPosition = m_FileStream.Position;
                // Установка позиции, с которой необходимо записать в файл версию DZG.
                m_FileStream.Position = DZGVesionPosition;
                // Передача данных
                m_BinaryWriter.Write(DzgVesion.ToString().ToCharArray());
                // Возврат в позицию, отвечающую за индекс текущей записи.
                m_FileStream.Position = lCurrentPosition;
            }
        }

        /// <summary>
        /// Признак конца файла
        /// </summary>
        public bool EOF { get { return m_FileStream.Position == m_FileStream.Length; } }
        /// <summary>
        /// Длина текущей (следующей) записи файла
        /// </summary>
        public int NextRecordLength
        {
            get
            {
                // Peeks without consuming. It returns the raw ushort count at m_NextRecordPos, not
                // multiplied by any elementSize. The finally block puts the stream back even if
                // the read throws at the end of the stream.
                if (m_FileMode != FileMode.Open) throw new InvalidOperationException("This operation is available only in Open file mode.");
                int recordLength = -1;
                long prevPosition = m_BinaryReader.BaseStream.Position;
                try
                {
                    m_BinaryReader.BaseStream.Position = m_NextRecordPos;
                    recordLength = m_BinaryReader.ReadUInt16();
                }
                finally
                {
                    m_BinaryReader.BaseStream.Position = prevPosition;
                }
                return recordLength;
            }
        }

        /// <summary>
        /// Коструктор объекта для создания или открытия файла.
        /// </summary>
        /// <param name="fileName">Полный путь к файлу, с которым необходимо работать.</param>
        /// <param name="mode">Режим открытия файла.</param>
        public DZGFile(string fileName, FileMode mode)
        {
            // Any mode other than Open or Create is rejected before the file is touched.
            if ((mode != FileMode.Open) && (mode != FileMode.Create)) throw new ArithmeticException("Error FileMode Value !");
            FileInfo fileInfo = new FileInfo(fileName);
            m_FileStream = fileInfo.Open(mode);
            m_FileMode = mode;
            if (mode == FileMode.Open)
            {
                m_BinaryReader?.Dispose();
                m_BinaryReader = new BinaryReader(m_FileStream, Encoding.ASCII);
                // Reads the whole 24-character signature. Afterwards the stream stands at the
                // first record's count, which becomes the read cursor.
                char[] chars = m_BinaryReader.ReadChars(DZGFileSignatureLength);
                m_NextRecordPos = m_BinaryReader.BaseStream.Position;
                string str = new string(chars, 0, chars.Length);
                // Splitting on spaces with empty entries removed gives the two signature words and
                // then the version text, so index 2 is the version. A signature with fewer than
                // three space-separated tokens makes this index throw.
                string[] recordFields = str.Split(new char[] { ' ', }, StringSplitOptions.RemoveEmptyEntries);
                // Считывание значения версии DZG, записанного в файле, и инициализация свойства.
                m_DzgVersion = (CZGVersion)recordFields[2];
            }
            else
            {
                // A new file starts with the placeholder version; the DzgVesion setter overwrites
                // it in the file later.
                m_DzgVersion = (CZGVersion)"0.0.0.0";
                m_BinaryWriter?.Dispose();
                m_BinaryWriter = new BinaryWriter(m_FileStream, Encoding.ASCII);
                // Writes the 24 signature bytes, which leaves the cursor at offset 24 for the
                // first AddRecord.
                m_BinaryWriter.Write(DZGFileSignature.ToCharArray());
                m_NextRecordPos = m_BinaryWriter.BaseStream.Position;
            }
        }

        /// <summary>
        /// Same as Dispose. The stream, reader and writer are set to null, so the object cannot be
        /// used afterwards.
        /// </summary>
        public void Close()
        {
            Dispose();
        }

        /// <summary>
        /// These overloads default elementSize to 1, which makes the stored count a byte length.
        /// </summary>
        public BinaryReader ReadRecord() 
        {
            return ReadRecord(1);
        }

        public BinaryReader ReadRecord(out int recordLen)
        {
            return ReadRecord(1, out recordLen);
        }

        public BinaryReader ReadRecord(int elementSize) 
        {
            return ReadRecord(elementSize, out _);
        }

        /// <summary>
        /// Seeks to the cursor, reads the count, turns it into a byte length by multiplying by
        /// elementSize, and moves the cursor past the body. For example, count 3 with elementSize 4
        /// at cursor 100 gives recordLen 12, a new cursor of 114, and a reader returned at 102.
        /// Every call seeks to the stored cursor, so a consumer that reads less than the body, or
        /// nothing at all, does not shift later records. The same reader object is reused, so the
        /// previous consumer must be finished before the next call.
        /// </summary>
        public BinaryReader ReadRecord(int elementSize, out int recordLen)
        {
            m_BinaryReader.BaseStream.Position = m_NextRecordPos;
            recordLen = m_BinaryReader.ReadUInt16() * elementSize;
            m_NextRecordPos = m_BinaryReader.BaseStream.Position + recordLen;
            return m_BinaryReader;
        }

        /// <summary>
        /// Writes the count, then zero-fills length * elementSize bytes to reserve the body, moves
        /// the cursor past it and rewinds to the start of the body. The shared writer is returned
        /// for the caller to fill in place. The stored count is length, not the byte size, which
        /// matches ReadRecord multiplying by elementSize. Bytes the caller leaves unwritten stay
        /// zero, and anything written beyond the reserved body lies where the next AddRecord
        /// writes.
        /// </summary>
        public BinaryWriter AddRecord(int length, int elementSize)
        {
            m_BinaryWriter.BaseStream.Position = m_NextRecordPos;
            m_BinaryWriter.Write((ushort)length);
            long p = m_BinaryWriter.BaseStream.Position;
            for (int i = 0; i < length * elementSize; i++) m_BinaryWriter.Write((byte)0);
            m_NextRecordPos = m_BinaryWriter.BaseStream.Position;
            m_BinaryWriter.BaseStream.Position = p;
            return m_BinaryWriter;
        }

        public BinaryWriter AddRecord(int length) 
        {
            return AddRecord(length, 1);
        }

        /// <summary>
        /// Disposes the stream, then runs the shared cleanup, and suppresses finalization because
        /// nothing is left for the finalizer to do.
        /// </summary>
        public void Dispose()
        {
            m_FileStream?.Dispose();
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls, including those through Close, stop here.
            if (m_Disposed) return;
            if (disposing)
            {
                // The reader and writer were created without leaveOpen, so closing either one also
                // closes the underlying FileStream.
                if (m_FileMode == FileMode.Open) m_BinaryReader?.Close(); else if (m_FileMode == FileMode.Create) m_BinaryWriter?.Close();
                m_FileStream?.Dispose();
                m_FileStream = null;
                m_BinaryReader?.Dispose();
                m_BinaryReader = null;
                m_BinaryWriter?.Dispose();
                m_BinaryWriter = null;
            }
            m_Disposed = true;
        }

        ~DZGFile()
        {
            // From the finalizer only the flag is set. Managed objects are left alone because they
            // may already have been finalized.
            Dispose(false);
        }
    }

    /// <summary>
    /// Decoder for one record layout. Load reads the records strictly in file order with one
    /// ReadRecord each, and passes each reader to the method that decodes that record into
    /// czgConfig.
    /// </summary>
    class DZGLoadAlgorithm_3100 : DZGLoadAlgorithm
    {
        public override void Load(DZGFile dzgFile, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            // LoadDZGHeader reads nothing; the header record is skipped only because ReadRecord
            // already moved the cursor past it.
            LoadDZGHeader(dzgFile.ReadRecord(), czgConfig);
            LoadComPortsAndNet(dzgFile.ReadRecord(), czgConfig);
            LoadOscillographyTime(dzgFile.ReadRecord(), czgConfig);
            LoadPredModeOscillographyTime(dzgFile.ReadRecord(), czgConfig);
            LoadChainsOscillography(dzgFile.ReadRecord(), czgConfig);
            LoadIMOSListOscillographyEnable(dzgFile.ReadRecord(), czgConfig);
            LoadIMOSListOscillography(dzgFile.ReadRecord(), czgConfig);
            LoadIMOSRegistrator(dzgFile.ReadRecord(), czgConfig);
            LoadChecks(dzgFile.ReadRecord(), czgConfig);
            LoadBlocksFixMask(dzgFile.ReadRecord(), czgConfig);
            LoadBlocksOutputEnableMask(dzgFile.ReadRecord(), czgConfig);
            LoadProtectsOnOff(dzgFile.ReadRecord(), czgConfig);
            LoadBitBuffer(dzgFile.ReadRecord(), czgConfig);
            // A zero count marks an empty record. It is still consumed through ReadRecord so the
            // following records stay in step, but the ASU flags are left unchanged.
            if (dzgFile.NextRecordLength > 0)
                LoadIMOSASUEnable(dzgFile.ReadRecord(), czgConfig);
            else
                dzgFile.ReadRecord();
            if (dzgFile.NextRecordLength > 0)
                LoadIMOSASUFixing(dzgFile.ReadRecord(), czgConfig);
            else
                dzgFile.ReadRecord();
            // SkipRecord reads nothing, so this record's contents are ignored.
            SkipRecord(dzgFile.ReadRecord());
            // The count is peeked before ReadRecord moves the cursor, because the logic decoders
            // need the body size in bytes (elementSize 1) to know how many words to read.
            int len = dzgFile.NextRecordLength;
            LoadDebug8Logic(dzgFile.ReadRecord(), len, czgConfig);
            len = dzgFile.NextRecordLength;
            LoadLogic(dzgFile.ReadRecord(), len, czgConfig);
            LoadDTList(dzgFile.ReadRecord(), czgConfig);
            LoadCounters(dzgFile.ReadRecord(), czgConfig);
            LoadChainsNominal(dzgFile.ReadRecord(), czgConfig);
            LoadADCCoeffs(dzgFile.ReadRecord(), czgConfig);
            LoadROList(dzgFile.ReadRecord(), czgConfig);
            len = dzgFile.NextRecordLength;
            // Matrix entries are 4 bytes each, so the record is read with elementSize 4 and len is
            // the number of entries, not bytes.
            LoadMatrix(dzgFile.ReadRecord(4), czgConfig, len);
            LoadProtectList(dzgFile.ReadRecord(), czgConfig);
        }

        protected void SkipRecord(BinaryReader recordReader) { }

        protected virtual void LoadDZGHeader(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig) { }

        /// <summary>
        /// Layout: a byte port index, a byte terminal address, two unused bytes, then a 32-bit
        /// speed for the chosen port, 8 bytes in all.
        /// </summary>
        protected virtual void LoadComPortsAndNet(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            Melrevio.CZGLib.CZG.COMPortIndex comIndex = (Melrevio.CZGLib.CZG.COMPortIndex)recordReader.ReadByte();
            czgConfig.Soft.TerminalAddress = recordReader.ReadByte();
            recordReader.ReadBytes(2);
            czgConfig.Soft.GetComPort(comIndex).Speed = recordReader.ReadInt32();
        }

        protected virtual void LoadOscillographyTime(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            // The stored ushort is divided by the working frequency. The 1.0 * makes the division
            // floating point whatever numeric type Frequency has, so 25 at frequency 50 gives 0.5.
            czgConfig.Soft.OscillographParameters.OscillographyTime = 1.0 * recordReader.ReadUInt16() / czgConfig.WorkingFrequency.Frequency;
        }

        protected virtual void LoadPredModeOscillographyTime(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            czgConfig.Soft.OscillographParameters.PreModeOscillographyTime = 1.0 * recordReader.ReadUInt16() / czgConfig.WorkingFrequency.Frequency;
        }

        /// <summary>
        /// One bit per chain, least significant bit first. A new byte is read whenever Index is a
        /// multiple of 8, so chain 10 takes bit 2 of the second byte. This assumes ChainList
        /// enumerates in ascending Index starting at 0, and ceil(count/8) bytes are consumed.
        /// </summary>
        protected virtual void LoadChainsOscillography(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            byte b = 0;
            foreach (Melrevio.CZGLib.CZG.Chains.CZGChain czgChain in czgConfig.ChainList)
            {
                if (czgChain.Index % 8 == 0) b = recordReader.ReadByte();
                int bitPos = czgChain.Index % 8;
                czgChain.Oscillography = ((b & (1 << bitPos)) != 0);
            }
        }

        /// <summary>
        /// Uses the same bit packing as LoadChainsOscillography over the IMOS entries of
        /// czgConfig.Matrix; a set bit sets OscillographyEnable.
        /// </summary>
        protected virtual void LoadIMOSListOscillographyEnable(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            byte b = 0;
            foreach (Melrevio.CZGLib.CZG.Matrix.CZGIMOS czgIMOS in czgConfig.Matrix)
            {
                int bitPos = czgIMOS.Index % 8;
                if (bitPos == 0) b = recordReader.ReadByte();
                czgIMOS.OscillographyEnable = ((b & (1 << bitPos)) != 0);
            }
        }

        /// <summary>
        /// Same packing as the record before it; a set bit sets OscillographyStart.
        /// </summary>
        protected virtual void LoadIMOSListOscillography(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            byte b = 0;
            foreach (Melrevio.CZGLib.CZG.Matrix.CZGIMOS czgIMOS in czgConfig.Matrix)
            {
                int bitPos = czgIMOS.Index % 8;
                if (bitPos == 0) b = recordReader.ReadByte();
                czgIMOS.OscillographyStart = ((b & (1 << bitPos)) != 0);
            }
        }

        /// <summary>
        /// Same packing again; a set bit sets Registration. DZGLoadAlgorithm_3300 decodes this
        /// record slot with LoadRegistrator instead.
        /// </summary>
        protected virtual void LoadIMOSRegistrator(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            byte b = 0;
            foreach (Melrevio.CZGLib.CZG.Matrix.CZGIMOS czgIMOS in czgConfig.Matrix)
            {
                int bitPos = czgIMOS.Index % 8;
                if (bitPos == 0) b = recordReader.ReadByte();
                czgIMOS.Registration = ((b & (1 << bitPos)) != 0);
            }
        }

        /// <summary>
        /// One ushort holds all check flags, and bit n enables the check whose CZGCheckType value
        /// is n. With 0x0005, checks 0 and 2 are enabled and all others disabled.
        /// </summary>
        protected virtual void LoadChecks(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            ushort b = 0;
            b = recordReader.ReadUInt16();
            for (int bitPos = 0; bitPos < czgConfig.CheckList.Count; bitPos++)
            {
                Melrevio.CZGLib.CZG.CZGCheck czgCheck = czgConfig.CheckList[(Melrevio.CZGLib.CZG.CZGCheckType)bitPos];
                czgCheck.Enabled = ((b & (1 << bitPos)) != 0);
            }
        }

        /// <summary>
        /// Always reads eight 32-bit masks for block addresses 1 to 8, including addresses with no
        /// block, so all 32 bytes are consumed in order.
        /// </summary>
        protected virtual void LoadBlocksFixMask(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            for (int i = 1; i <= 8; i++)
            {
                uint l = recordReader.ReadUInt32();
                Melrevio.CZGLib.CZG.Blocks.CZGBlock czgBlock = czgConfig.BlockList.GetBlockByAddress(i);
                if (czgBlock != null) czgBlock.OutputFixMask = l;
            }
        }

        protected virtual void LoadBlocksOutputEnableMask(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            for (int i = 1; i <= 8; i++)
            {
                uint l = recordReader.ReadUInt32();
                Melrevio.CZGLib.CZG.Blocks.CZGBlock czgBlock = czgConfig.BlockList.GetBlockByAddress(i);
                if (czgBlock != null) czgBlock.OutputEnableMask = l;
            }
        }

        /// <summary>
        /// Bit-packed like the other flag records, but a clear bit means Off and a set bit means
        /// On, so every protect receives an explicit state.
        /// </summary>
        protected virtual void LoadProtectsOnOff(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            byte b = 0;
            foreach (Melrevio.CZGLib.CZG.Protects.CZGProtect czgProtect in czgConfig.ProtectList)
            {
                int bitPos = czgProtect.Index % 8;
                if (bitPos == 0) b = recordReader.ReadByte();
                czgProtect.WorkState = ((b & (1 << bitPos)) == 0) ? Melrevio.CZGLib.CZG.Protects.CZGProtectWorkState.Off : Melrevio.CZGLib.CZG.Protects.CZGProtectWorkState.On;
            }
        }

        /// <summary>
        /// Reads nothing; the record is stepped over through the cursor.
        /// </summary>
        protected virtual void LoadBitBuffer(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig) { }

        /// <summary>
        /// Same bit packing as the other IMOS flag records. In this class's Load it runs only when
        /// the record is not empty.
        /// </summary>
        protected virtual void LoadIMOSASUEnable(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            byte b = 0;
            foreach (Melrevio.CZGLib.CZG.Matrix.CZGIMOS czgIMOS in czgConfig.Matrix)
            {
                int bitPos = czgIMOS.Index % 8;
                if (bitPos == 0) b = recordReader.ReadByte();
                czgIMOS.ASUEnable = ((b & (1 << bitPos)) != 0);
            }
        }

        protected virtual void LoadIMOSASUFixing(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            byte b = 0;
            foreach (Melrevio.CZGLib.CZG.Matrix.CZGIMOS czgIMOS in czgConfig.Matrix)
            {
                int bitPos = czgIMOS.Index % 8;
                if (bitPos == 0) b = recordReader.ReadByte();
                czgIMOS.ASUFixing = ((b & (1 << bitPos)) != 0);
            }
        }

        /// <summary>
        /// length is the record's size in bytes, so length / 2 little-endian words are read: 10
        /// bytes give 5 words. An odd trailing byte is left unread, and the next ReadRecord still
        /// seeks by the cursor.
        /// </summary>
        protected virtual void LoadDebug8Logic(BinaryReader recordReader, int length, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            List<ushort> debug8Data = new List<ushort>();
            for (int i = 0; i < length / 2; i++) debug8Data.Add(recordReader.ReadUInt16());
            czgConfig.Logic8Data = debug8Data.ToArray();
        }

        /// <summary>
        /// Same decoding as LoadDebug8Logic, stored in LogicData instead.
        /// </summary>
        protected virtual void LoadLogic(BinaryReader recordReader, int length, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            List<ushort> logicData = new List<ushort>();
            for (int i = 0; i < length / 2; i++) logicData.Add(recordReader.ReadUInt16());
            czgConfig.LogicData = logicData.ToArray();
        }

        /// <summary>
        /// Each DT entry is 18 bytes: the value as a double, a second double read only to move past
        /// it, and a ushort type.
        /// </summary>
        protected virtual void LoadDTList(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            foreach (Melrevio.CZGLib.CZG.Program.CZGDT czgDT in czgConfig.DTList)
            {
                czgDT.DTValue = recordReader.ReadDouble();
                double startDTValue = recordReader.ReadDouble();
                czgDT.DTType = (Melrevio.CZGLib.CZG.Logic.CZGDTType)recordReader.ReadUInt16();
            }
        }

        /// <summary>
        /// One ushort per counter, in CounterList order.
        /// </summary>
        protected virtual void LoadCounters(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            foreach (Melrevio.CZGLib.CZG.CZGCounter cc in czgConfig.CounterList) cc.Value = recordReader.ReadUInt16();
        }

        /// <summary>
        /// Only Real chains carry a stored double; Calculated and NotSet chains take no bytes. Real
        /// vectors then copy the nominal of their source chain without reading anything more.
        /// </summary>
        protected virtual void LoadChainsNominal(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            foreach (Melrevio.CZGLib.CZG.Chains.CZGChain czgChain in czgConfig.ChainList)
            {
                switch (czgChain.ChainType)
                {
                    case Melrevio.CZGLib.CZG.Chains.CZGChainType.Real:
                        ((Melrevio.CZGLib.CZG.Chains.CZGRealChain)czgChain).Nominal = recordReader.ReadDouble();
                        break;
                    case Melrevio.CZGLib.CZG.Chains.CZGChainType.Calculated:
                        break;
                    case Melrevio.CZGLib.CZG.Chains.CZGChainType.NotSet:
                        break;
                }
            }
            foreach(Melrevio.CZGLib.CZG.Chains.CZGVector czgVector in czgConfig.VectorList)
            {
                switch (czgVector.VectorType)
                {
                    case Melrevio.CZGLib.CZG.Chains.CZGVectorType.Real:
                        if (czgVector.SourceRealChain != null) czgVector.Nominal = czgVector.SourceRealChain.Nominal;
                        break;
                    case Melrevio.CZGLib.CZG.Chains.CZGVectorType.Calculated:
                        break;
                }
            }
        }

        /// <summary>
        /// Fixed layout of 96 doubles, 768 bytes: 48 channel coefficients for the first ADC block
        /// followed by 48 for the second.
        /// </summary>
        protected virtual void LoadADCCoeffs(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            for (int i = 0; i < 48; i++) czgConfig.ADCBlockChannelList.GetADCChannel(Melrevio.CZGLib.CZG.Blocks.CZGADCBlockIndex.First, i).Coeff = recordReader.ReadDouble();
            for (int i = 0; i < 48; i++) czgConfig.ADCBlockChannelList.GetADCChannel(Melrevio.CZGLib.CZG.Blocks.CZGADCBlockIndex.Second, i).Coeff = recordReader.ReadDouble();
        }

        /// <summary>
        /// Only ReactingBody protects have data here, 20 bytes each: the USrabUstavka value, the
        /// KReturnUstavka value, then an int whose bit 0 sets USrabUstavka's unit type (0 Nominal,
        /// 1 Absolute). The other bits are ignored.
        /// </summary>
        protected virtual void LoadROList(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            foreach (Melrevio.CZGLib.CZG.Protects.CZGProtect czgProtect in czgConfig.ProtectList)
            {
                if (czgProtect.ProtectType == Melrevio.CZGLib.CZG.Protects.CZGProtectType.ReactingBody)
                {
                    Melrevio.CZGLib.CZG.Protects.CZGReactingBody czgReactingBody = (Melrevio.CZGLib.CZG.Protects.CZGReactingBody)czgProtect;
                    czgReactingBody.USrabUstavka.Value = recordReader.ReadDouble();
                    czgReactingBody.KReturnUstavka.Value = recordReader.ReadDouble();
                    czgReactingBody.USrabUstavka.UnitType = ((recordReader.ReadInt32() & 0x00000001) == 0) ? Melrevio.CZGLib.LZG.Protects.ProtectUstavkaUnitType.Nominal : Melrevio.CZGLib.LZG.Protects.ProtectUstavkaUnitType.Absolute;
                }
            }
        }

        /// <summary>
        /// Every cell of every IMOS row for the output blocks is cleared first, so cells absent
        /// from the record end up zero instead of keeping earlier bits.
        /// </summary>
        protected virtual void LoadMatrix(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig, int matrixRecordCount)
        {
            foreach (Melrevio.CZGLib.CZG.Blocks.CZGBlock czgBlock in czgConfig.Matrix.OutputBlocks)
            {
                foreach (Melrevio.CZGLib.CZG.Matrix.CZGIMOS czgIMOS in czgConfig.Matrix) czgConfig.Matrix.GetRow(czgIMOS)[czgBlock].OutputBits = 0;
            }
            for (int i = 0; i < matrixRecordCount; i++)
            {
                byte imosIndex = recordReader.ReadByte();
                byte bitAddress = recordReader.ReadByte();
                // Each entry is 4 bytes: IMOS index, bit address and a 16-bit value. The bit
                // address selects block address/2 + 1 and which half of the 32-bit OutputBits to
                // set: even addresses the low 16 bits, odd ones the high 16. Address 5 gives block
                // 3, high half.
                int block = bitAddress / 2 + 1;
                int bitPos = bitAddress % 2;
                ushort mrValue = recordReader.ReadUInt16();
                Melrevio.CZGLib.CZG.Matrix.CZGIMOS czgIMOS = czgConfig.Matrix[imosIndex];
                Melrevio.CZGLib.CZG.Blocks.CZGBlock czgBlock = czgConfig.BlockList.GetBlockByAddress(block);
                // Multiplication binds tighter than the shift, so for the high half the mask is
                // 0xFFFF0000. Clearing that half first lets the OR below replace it without
                // touching the other half.
                czgConfig.Matrix.GetRow(czgIMOS)[czgBlock].OutputBits &= ~(0xFFFFu << bitPos * 16);
                czgConfig.Matrix.GetRow(czgIMOS)[czgBlock].OutputBits |= (uint)mrValue << bitPos * 16;
            }
        }

        /// <summary>
        /// For each protect of type Protect, one 12-byte entry per item in its UstavkaList: a
        /// double value, then an int whose bit 0 selects Nominal (0) or Absolute (1).
        /// </summary>
        protected virtual void LoadProtectList(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            foreach (Melrevio.CZGLib.CZG.Protects.CZGProtect czgProtect in czgConfig.ProtectList)
            {
                if (czgProtect.ProtectType == Melrevio.CZGLib.CZG.Protects.CZGProtectType.Protect)
                {
                    foreach (Melrevio.CZGLib.CZG.Protects.CZGProtectUstavka czgUstavka in czgProtect.UstavkaList)
                    {
                        czgUstavka.Value = recordReader.ReadDouble();
                        czgUstavka.UnitType = ((recordReader.ReadInt32() & 0x00000001) == 0) ? Melrevio.CZGLib.LZG.Protects.ProtectUstavkaUnitType.Nominal : Melrevio.CZGLib.LZG.Protects.ProtectUstavkaUnitType.Absolute;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Differs from DZGLoadAlgorithm_3100 in four ways: the ASU records are always decoded, vector
    /// nominals are read directly, the protect list has a header per protect, and an optional
    /// trailing record may follow.
    /// </summary>
    class DZGLoadAlgorithm_3200 : DZGLoadAlgorithm_3100
    {
        public override void Load(DZGFile dzgFile, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            LoadDZGHeader(dzgFile.ReadRecord(), czgConfig);
            LoadComPortsAndNet(dzgFile.ReadRecord(), czgConfig);
            LoadOscillographyTime(dzgFile.ReadRecord(), czgConfig);
            LoadPredModeOscillographyTime(dzgFile.ReadRecord(), czgConfig);
            LoadChainsOscillography(dzgFile.ReadRecord(), czgConfig);
            LoadIMOSListOscillographyEnable(dzgFile.ReadRecord(), czgConfig);
            LoadIMOSListOscillography(dzgFile.ReadRecord(), czgConfig);
            LoadIMOSRegistrator(dzgFile.ReadRecord(), czgConfig);
            LoadChecks(dzgFile.ReadRecord(), czgConfig);
            LoadBlocksFixMask(dzgFile.ReadRecord(), czgConfig);
            LoadBlocksOutputEnableMask(dzgFile.ReadRecord(), czgConfig);
            LoadProtectsOnOff(dzgFile.ReadRecord(), czgConfig);
            LoadBitBuffer(dzgFile.ReadRecord(), czgConfig);
            // Unlike the base Load, these two records are decoded without first checking for an
            // empty count.
            LoadIMOSASUEnable(dzgFile.ReadRecord(), czgConfig);
            LoadIMOSASUFixing(dzgFile.ReadRecord(), czgConfig);
            SkipRecord(dzgFile.ReadRecord());
            int len = dzgFile.NextRecordLength;
            LoadDebug8Logic(dzgFile.ReadRecord(), len, czgConfig);
            len = dzgFile.NextRecordLength;
            LoadLogic(dzgFile.ReadRecord(), len, czgConfig);
            LoadDTList(dzgFile.ReadRecord(), czgConfig);
            LoadCounters(dzgFile.ReadRecord(), czgConfig);
            // Takes the place of LoadChainsNominal, so this record holds one double per vector
            // rather than one per Real chain.
            LoadVectorsNominals(dzgFile.ReadRecord(), czgConfig);
            LoadADCCoeffs(dzgFile.ReadRecord(), czgConfig);
            LoadROList(dzgFile.ReadRecord(), czgConfig);
            len = dzgFile.NextRecordLength;
            LoadMatrix(dzgFile.ReadRecord(4), czgConfig, len);
            LoadProtectList(dzgFile.ReadRecord(), czgConfig);
            // EOF compares the raw stream position with the file length. It is true only when
            // LoadProtectList read the previous record right up to the end of the file.
            if (!dzgFile.EOF) LoadCabinetMeasurands(dzgFile.ReadRecord(), czgConfig) ;
        }

        /// <summary>
        /// One double per vector, in VectorList order.
        /// </summary>
        protected virtual void LoadVectorsNominals(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            foreach (Melrevio.CZGLib.CZG.Chains.CZGVector czgVector in czgConfig.VectorList) czgVector.Nominal = recordReader.ReadDouble();

        }
        /// <summary>
        /// Each Protect-type protect starts with an 8-byte header: byte no, a byte entry count,
        /// byte forv and five unused bytes. Then count entries of 12 bytes fill UstavkaList from
        /// index 0, which must hold at least that many items. The values no and forv are not used
        /// further here.
        /// </summary>
        protected override void LoadProtectList(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            foreach (Melrevio.CZGLib.CZG.Protects.CZGProtect czgProtect in czgConfig.ProtectList)
            {
                if (czgProtect.ProtectType == Melrevio.CZGLib.CZG.Protects.CZGProtectType.Protect)
                {
                    int no = recordReader.ReadByte();
                    int usCount = recordReader.ReadByte();
                    int forv = recordReader.ReadByte();
                    recordReader.ReadBytes(5);
                    for (int i = 0; i < usCount; i++)
                    {
                        czgProtect.UstavkaList[i].Value = recordReader.ReadDouble();
                        czgProtect.UstavkaList[i].UnitType = ((recordReader.ReadInt32() & 0x00000001) == 0) ? Melrevio.CZGLib.LZG.Protects.ProtectUstavkaUnitType.Nominal : Melrevio.CZGLib.LZG.Protects.ProtectUstavkaUnitType.Absolute;
                    }
                }
            }
        }

        /// <summary>
        /// Reads nothing, so the trailing record is only stepped over.
        /// </summary>
        protected virtual void LoadCabinetMeasurands(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig) { }
    }

    /// <summary>
    /// Differs from DZGLoadAlgorithm_3200 only in the COM port record.
    /// </summary>
    class DZGLoadAlgorithm_3201 : DZGLoadAlgorithm_3200
    {
        protected override void LoadComPortsAndNet(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            // The record holds two 8-byte blocks of the base layout back to back, and both are
            // applied. When they name different ports, each port gets its own speed, while
            // TerminalAddress ends with the second block's value.
            base.LoadComPortsAndNet(recordReader, czgConfig);
            Melrevio.CZGLib.CZG.COMPortIndex comIndex = (Melrevio.CZGLib.CZG.COMPortIndex)recordReader.ReadByte();
            czgConfig.Soft.TerminalAddress = recordReader.ReadByte();
            recordReader.ReadBytes(2);
            czgConfig.Soft.GetComPort(comIndex).Speed = recordReader.ReadInt32();
        }
    }

    /// <summary>
    /// Follows the record order of DZGLoadAlgorithm_3201 with two changes: the registration record
    /// is decoded by LoadRegistrator, and the record after the ASU records holds vector
    /// transformations instead of being skipped.
    /// </summary>
    class DZGLoadAlgorithm_3300 : DZGLoadAlgorithm_3201
    {
        public override void Load(DZGFile dzgFile, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            LoadDZGHeader(dzgFile.ReadRecord(), czgConfig);
            LoadComPortsAndNet(dzgFile.ReadRecord(), czgConfig);
            LoadOscillographyTime(dzgFile.ReadRecord(), czgConfig);
            LoadPredModeOscillographyTime(dzgFile.ReadRecord(), czgConfig);
            LoadChainsOscillography(dzgFile.ReadRecord(), czgConfig);
            LoadIMOSListOscillographyEnable(dzgFile.ReadRecord(), czgConfig);
            LoadIMOSListOscillography(dzgFile.ReadRecord(), czgConfig);
            LoadRegistrator(dzgFile.ReadRecord(), czgConfig);
            LoadChecks(dzgFile.ReadRecord(), czgConfig);
            LoadBlocksFixMask(dzgFile.ReadRecord(), czgConfig);
            LoadBlocksOutputEnableMask(dzgFile.ReadRecord(), czgConfig);
            LoadProtectsOnOff(dzgFile.ReadRecord(), czgConfig);
            LoadBitBuffer(dzgFile.ReadRecord(), czgConfig);
            LoadIMOSASUEnable(dzgFile.ReadRecord(), czgConfig);
            LoadIMOSASUFixing(dzgFile.ReadRecord(), czgConfig);
            LoadVectorsTransformation(dzgFile.ReadRecord(), czgConfig);
            int len = dzgFile.NextRecordLength;
            LoadDebug8Logic(dzgFile.ReadRecord(), len, czgConfig);
            len = dzgFile.NextRecordLength;
            LoadLogic(dzgFile.ReadRecord(), len, czgConfig);
            LoadDTList(dzgFile.ReadRecord(), czgConfig);
            LoadCounters(dzgFile.ReadRecord(), czgConfig);
            LoadVectorsNominals(dzgFile.ReadRecord(), czgConfig);
            LoadADCCoeffs(dzgFile.ReadRecord(), czgConfig);
            LoadROList(dzgFile.ReadRecord(), czgConfig);
            len = dzgFile.NextRecordLength;
            LoadMatrix(dzgFile.ReadRecord(4), czgConfig, len);
            LoadProtectList(dzgFile.ReadRecord(), czgConfig);
            if (!dzgFile.EOF) LoadCabinetMeasurands(dzgFile.ReadRecord(), czgConfig);
        }

        /// <summary>
        /// Layout: an int16 interface count, an int16 register count, one int16 variable count per
        /// register, then for each interface and each register that many 32-bit masks. For example,
        /// 2 interfaces and 1 register with 3 variables take 6 header bytes and 2*3*4 = 24 mask
        /// bytes. InterfaceList and Registrator must have at least the stored counts.
        /// </summary>
        protected virtual void LoadRegistrator(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            int interfaceCount = recordReader.ReadInt16();
            int regCount = recordReader.ReadInt16();
            int[] varIndCount = new int[regCount];
            for (int i = 0; i < regCount; i++) varIndCount[i] = recordReader.ReadInt16();
            for (int intIndex = 0; intIndex < interfaceCount; intIndex++)
            {
                Melrevio.CZGLib.CZG.CZGInterface czgInterface = czgConfig.InterfaceList[intIndex];
                for (int regIndex = 0; regIndex < regCount; regIndex++)
                {
                    for (int varIndex = 0; varIndex < varIndCount[regIndex]; varIndex++)
                    {
                        czgConfig.Registrator[regIndex].SetRegistrationMask32(varIndex, czgInterface, recordReader.ReadUInt32());
                    }
                }
            }
        }

        /// <summary>
        /// One double per vector, in VectorList order, stored as Transformation.
        /// </summary>
        protected virtual void LoadVectorsTransformation(BinaryReader recordReader, Melrevio.CZGLib.CZG.CZGConfig czgConfig)
        {
            foreach (Melrevio.CZGLib.CZG.Chains.CZGVector czgVector in czgConfig.VectorList) czgVector.Transformation = recordReader.ReadDouble();
        }
    }
}
