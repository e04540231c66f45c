/*
 * Stores one matrix row's links to a single digital output block as a list of 32-bit words, with
 * one bit per output buffer circuit. Bit i sits in word i / 32 at position i % 32. The indexers
 * read and write single bits, either of the current value or of a chosen group in each word's
 * parameter. SetUInt16 and GetUInt16 address 16-bit halves of the words, which the loader fills
 * from hexadecimal strings. The remaining methods compare bits across groups, register the word
 * parameters with the owning config, and copy all words between groups.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
    [Serializable]
    public class CzgOutputBlockMatrixRowValues : CZG.CZGObject
    {
        /// <summary>
        /// Each word is an int of 32 bits, or 4 bytes, which is the unit of the byte arithmetic in
        /// SetUInt16 and GetUInt16.
        /// </summary>
        public const int WordLengthInBits = 32;
        private const int WordLengthInBytes = WordLengthInBits/8;


        public readonly CZG.CzgChildObjectList<CzgMatrixValue> MatrixValues;


        public CzgDigitalBlock Block { get; private set; }
        public int BitsCount
        {
            get { return Block.OutputBufferCircuits.Count; }
        }

        public bool this[int bitIndex]
        {
            // Bit 37 reads word 1 with mask 1 << 5. Bit 31 is the sign bit, so a word can have a
            // negative Value.
            get { return ((MatrixValues[bitIndex/WordLengthInBits].Value ) & (1 << (bitIndex%WordLengthInBits))) != 0; }
            set
            {
                int wordIndex = bitIndex/WordLengthInBits;
                int wordBitIndex = bitIndex%WordLengthInBits;
                MatrixValues[wordIndex].Value = value
                                               ? (MatrixValues[wordIndex].Value) | (1 << wordBitIndex)
                                               : (MatrixValues[wordIndex].Value) & ~(1 << wordBitIndex);
            }
        }

        public bool this[int group, int bitIndex]
        {
            get
            {
                return
                    ((MatrixValues[bitIndex/WordLengthInBits].Value_Param.GetValue(group))
                     & (1 << (bitIndex%WordLengthInBits))) != 0;
            }
            set
            {
                // A negative group writes the current Value through the single-index indexer
                // instead of a group slot.
                if (group<0) this[bitIndex] = value;
                else
                {
                    int wordIndex = bitIndex / WordLengthInBits;
                    int wordBitIndex = bitIndex % WordLengthInBits;
                    MatrixValues[wordIndex].Value_Param.SetValue(group, value
                        ? (MatrixValues[wordIndex].Value_Param.GetValue(group)) | (1 << wordBitIndex)
                        : (MatrixValues[wordIndex].Value_Param.GetValue(group)) & ~(1 << wordBitIndex), true);
                }
            }
        }

        public bool HasActiveLinks
        {
            // True when any word is nonzero, that is, when the row links to at least one circuit
            // of the block.
            get { return MatrixValues.Any(mValue => mValue.Value != 0); }
        }

        public CzgOutputBlockMatrixRowValues(CzgDigitalBlock outputBlock)
        {
            Block = outputBlock;

            RegisterChildEntities(MatrixValues = new CZG.CzgChildObjectList<CzgMatrixValue>(this));
            // Block must be set first because BitsCount reads its circuits. The word count is
            // rounded up, so 40 circuits need 2 words and a block with no circuits needs none.
            int matrixCount = BitsCount / WordLengthInBits;
            if (BitsCount % WordLengthInBits != 0) ++matrixCount;
            for (int i = 0; i < matrixCount; ++i)
            {
                CzgMatrixValue value = new CzgMatrixValue(this);
                MatrixValues.Add(value);
                RegisterChildEntity(value);
            }
            MatrixValues.AcceptChanges();
        }

        public bool BitValueChanged(int bitIndex,int group = 0)
        {
            int wordIndex = bitIndex/WordLengthInBits;
            int mask = 1 << (bitIndex%WordLengthInBits);
            // Gives false when the parameter has no old value for the group. Otherwise it XORs the
            // current and old values of the group and tests only this bit.
            return MatrixValues[wordIndex].Value_Param.OldValues.Length > group && (((MatrixValues[wordIndex].Value_Param.GetValue(group) ^ MatrixValues[wordIndex].Value_Param.GetOldValue(group)) & mask) != 0);
        }

        public bool BitValueIsAllEquals(int bitIndex)
        {
            int wordIndex = bitIndex/WordLengthInBits;
            // With at most one group, the bit is equal everywhere by definition. Otherwise each
            // group's bit is compared with the bit of the current Value.
            if (MatrixValues[wordIndex].Value_Param.ValuesCount <= 1) return true;
            bool[] values = Enumerable.Range(0, MatrixValues[wordIndex].Value_Param.ValuesCount).Select(x => this[x, bitIndex]).ToArray();
            return values.All(value => value == this[bitIndex]);
        }

        public bool BitValueIsAllEquals(int bitIndex, out bool[] values)
        {
            int wordIndex = bitIndex/WordLengthInBits;
            // Always fills values with every group's bit, taking no shortcut; with no groups the
            // array is empty and the result is true.
            values = Enumerable.Range(0, MatrixValues[wordIndex].Value_Param.ValuesCount).Select(x => this[x, bitIndex]).ToArray();
            return values.All(value => value == this[bitIndex]);
        }
        public int GetInt(int intIndex)
        {
            return MatrixValues[intIndex].Value;
        }

        public void SetInt(int intIndex, int value)
        {
            MatrixValues[intIndex].Value = value;
        }

        public void SetUInt16(int uint16Index, UInt16 value, int group = 0)
        {            
            // The upper bound keeps uint16Index << 1 from overflowing an int.
            if (uint16Index < 0 || uint16Index > 1024 * 1024 * 1024 - 1) throw new ArgumentOutOfRangeException("uint16Index");
            int index = uint16Index << 1;
            // Index × 2 gives a byte offset, and dividing by 4 gives the word. For example, index
            // 3 gives byte 6, which is word 1 at offset 2. BitConverter follows machine byte
            // order, so on a little-endian machine an even index is the low half of its word and
            // an odd index the high half.
            int valueIndex = index/WordLengthInBytes;

            var matrixValue = BitConverter.GetBytes(MatrixValues[valueIndex].Value_Param.GetValue(group));
            var sourceValue = BitConverter.GetBytes(value);

            int indexInValue = valueIndex*WordLengthInBytes;
            int elementIndex = uint16Index << 1;
            int indexOffset = elementIndex - indexInValue;


            matrixValue[indexOffset] = sourceValue[0];
            matrixValue[indexOffset + 1] = sourceValue[1];
            // A negative group replaces the current Value; otherwise only that group's slot is
            // written.
            if (group<0)
                MatrixValues[valueIndex].Value = BitConverter.ToInt32(matrixValue, 0);
            else MatrixValues[valueIndex].Value_Param.SetValue(group, BitConverter.ToInt32(matrixValue, 0), true);
        }

        public UInt16 GetUInt16(int uint16Index, int group = 0)
        {
            if (uint16Index < 0 || uint16Index > 1024 * 1024 * 1024 - 1) throw new ArgumentOutOfRangeException("uint16Index");
            int index = uint16Index << 1;
            int valueIndex = index / WordLengthInBytes;

            // Mirrors SetUInt16: it takes two bytes from the same word and offset and joins them
            // in machine byte order.
            var matrixValue = BitConverter.GetBytes(MatrixValues[valueIndex].Value_Param.GetValue(group));
            byte[] result = new byte[2];

            int indexInValue = valueIndex * WordLengthInBytes;
            int elementIndex = uint16Index << 1;
            int indexOffset = elementIndex - indexInValue;
            result[0] = matrixValue[indexOffset];
            result[1] = matrixValue[indexOffset + 1];
            return BitConverter.ToUInt16(result, 0);
        }

        public void SubscribeValues()
        {
            var config = OwnerHelper.GetOwner<CzgConfig2>(this);
            // Registers each word's parameter with the nearest CzgConfig2 owner; UnsubscribeValues
            // reverses this for every word.
            foreach (var value in MatrixValues) config.SubscribeParam(value.Value_Param);
        }

        public void UnsubscribeValues()
        {
            var config = OwnerHelper.GetOwner<CzgConfig2>(this);
            foreach (var value in MatrixValues) config.UnSubscribeParam(value.Value_Param, -1);
        }

        public void CopyRowValuesSettings(int _from, int _to)
        {            
            // Copies every word from group _from to group _to.
            for (var i = 0; i < MatrixValues.Count; i++)
            {
                var fromValue = MatrixValues[i].Value_Param.GetValue(_from);
                MatrixValues[i].Value_Param.SetValue(_to, fromValue,true);
            }
        }
    }
}
