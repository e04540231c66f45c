// Stand-in for the ParadoxReader library (not served): the members the Gate calls. It reads the
// records of a Paradox .db table file: the header (record size, header size, block size, first
// block, fields) and the chain of data blocks; field values are decoded by field type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ParadoxReader
{
    /// <summary>One record: the field values in field order (null for an empty field).</summary>
    public class ParadoxRecord
    {
        public object[] DataValues { get; internal set; }
    }

    /// <summary>A Paradox table, the file &lt;tableName&gt;.db in a folder.</summary>
    public class ParadoxTable : IDisposable
    {
        private readonly FileStream _stream;
        private readonly BinaryReader _reader;
        private readonly ushort _recordSize;
        private readonly ushort _headerSize;
        private readonly int _blockSize;
        private readonly ushort _firstBlock;
        private readonly byte[] _fieldTypes;
        private readonly byte[] _fieldSizes;
        private readonly Encoding _encoding;

        public ParadoxTable(string dbPath, string tableName)
        {
            var file = Directory.EnumerateFiles(dbPath, tableName + ".db")
                .FirstOrDefault() ?? Path.Combine(dbPath, tableName + ".db");
            _stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            _reader = new BinaryReader(_stream);
            _recordSize = ReadUInt16(0x00);
            _headerSize = ReadUInt16(0x02);
            _blockSize = ReadByte(0x05) * 0x400;
            _firstBlock = ReadUInt16(0x0E);
            var fieldCount = ReadUInt16(0x21);
            var version = ReadByte(0x39);
            var codePage = version >= 5 ? ReadUInt16(0x6A) : (ushort)0;
            _encoding = GetEncoding(codePage);
            var fieldInfo = version >= 5 ? 0x78 : 0x58;
            _fieldTypes = new byte[fieldCount];
            _fieldSizes = new byte[fieldCount];
            _stream.Position = fieldInfo;
            for (var i = 0; i < fieldCount; i++)
            {
                _fieldTypes[i] = _reader.ReadByte();
                _fieldSizes[i] = _reader.ReadByte();
            }
        }

        /// <summary>All records, block by block along the chain of data blocks.</summary>
        public IEnumerable<ParadoxRecord> Enumerate()
        {
            var block = _firstBlock;
            var seen = new HashSet<ushort>();
            while (block != 0 && seen.Add(block))
            {
                long start = _headerSize + (long)(block - 1) * _blockSize;
                if (start + 6 > _stream.Length) yield break;
                _stream.Position = start;
                var next = _reader.ReadUInt16();
                _reader.ReadUInt16();
                var lastOffset = _reader.ReadInt16();
                var count = lastOffset < 0 ? 0 : lastOffset / _recordSize + 1;
                for (var i = 0; i < count; i++)
                {
                    _stream.Position = start + 6 + (long)i * _recordSize;
                    var data = _reader.ReadBytes(_recordSize);
                    yield return new ParadoxRecord { DataValues = Decode(data) };
                }
                block = next;
            }
        }

        private object[] Decode(byte[] data)
        {
            var values = new object[_fieldTypes.Length];
            var offset = 0;
            for (var i = 0; i < values.Length; i++)
            {
                var size = _fieldSizes[i];
                var field = new byte[size];
                Array.Copy(data, offset, field, 0, Math.Min(size, Math.Max(0, data.Length - offset)));
                offset += size;
                values[i] = DecodeField(_fieldTypes[i], field);
            }
            return values;
        }

        private object DecodeField(byte type, byte[] field)
        {
            if (type == 0x01) // Alpha
            {
                var end = Array.IndexOf(field, (byte)0);
                var text = _encoding.GetString(field, 0, end < 0 ? field.Length : end);
                return text.Length == 0 ? null : text;
            }
            if (field.All(b => b == 0)) return null;
            switch (type)
            {
                case 0x03: // Short
                    return (short)(BigEndian(field, 2) ^ 0x8000);
                case 0x04: // Long
                case 0x16: // Autoincrement
                    return (int)(BigEndian(field, 4) ^ 0x80000000);
                case 0x02: // Date: days since 01.01.0001 plus one
                    return new DateTime(1, 1, 1).AddDays((int)(BigEndian(field, 4) ^ 0x80000000) - 1);
                case 0x09: // Logical
                    return (field[0] & 0x7F) != 0;
                case 0x05: // Money
                case 0x06: // Number
                    var bytes = (byte[])field.Clone();
                    if ((bytes[0] & 0x80) != 0) bytes[0] &= 0x7F;
                    else for (var i = 0; i < bytes.Length; i++) bytes[i] = (byte)~bytes[i];
                    Array.Reverse(bytes);
                    return BitConverter.ToDouble(bytes, 0);
                default:
                    return field;
            }
        }

        private static uint BigEndian(byte[] field, int length)
        {
            uint value = 0;
            for (var i = 0; i < length; i++) value = (value << 8) | field[i];
            return value;
        }

        private static Encoding GetEncoding(ushort codePage)
        {
            try
            {
                return Encoding.GetEncoding(codePage == 0 ? 1251 : codePage);
            }
            catch (Exception)
            {
                return Encoding.Default;
            }
        }

        private byte ReadByte(int at)
        {
            _stream.Position = at;
            return _reader.ReadByte();
        }

        private ushort ReadUInt16(int at)
        {
            _stream.Position = at;
            return _reader.ReadUInt16();
        }

        public void Dispose()
        {
            _reader.Dispose();
            _stream.Dispose();
        }
    }
}
