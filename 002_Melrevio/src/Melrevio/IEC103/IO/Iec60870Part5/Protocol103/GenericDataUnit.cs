/*
 * Describes one generic data unit as a mutable struct filled in by AsduOfGenericData. It holds the
 * GIN, kind, data type, element size and count, continue flag, and the raw and typed payload.
 * GetNeedDataSize computes how many payload bytes the header describes.
 */
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
  public struct GenericDataUnit : IGenericElementIdentifier, IGenericDescriptiveElement
  {
    #region Fields

    private byte _dataSize;
    private GenericDataType _dataType;
    private int _number;

    #endregion Fields

    #region Properties

    public GenericDataType DataType { get { return _dataType; } set { _dataType = value; } }
    public byte DataSize { get { return _dataSize; } set { _dataSize = value; } }
    public int Number { get { return _number; } set { _number = value; } }
    public bool Continue { get; set; }
    public ReadOnlyCollection<byte> Data { get; set; }
    public ReadOnlyCollection<object> TypedData { get; set; }
    public GIN Gin { get; set; }
    public KindOfDescription Kind { get; set; }

    #endregion

    #region Methods

    public int GetNeedDataSize()
    {
      return GetNeedDataSize(_dataType, _dataSize, _number);
    }

    /// <summary>
    /// Returns size × count bytes, except that bit arrays count bits rounded up to whole bytes. For
    /// example, size 1 and count 10 give 10; adding 8 gives 18, and dividing by 8 gives 2. Size 4
    /// and count 3 of another type give 12.
    /// </summary>
    public static int GetNeedDataSize(GenericDataType dataType, int dataSize, int count)
    {
      int needDataSize = dataSize * count;
      if (dataType == GenericDataType.BitArray)
      {
        if (needDataSize % 8 != 0) needDataSize += 8; //выравнивание
        needDataSize /= 8;
      }
      return needDataSize;
    }

    #endregion
  }
}
