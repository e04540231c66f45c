/*
 * Parses a generic-identification ASDU. Byte 6 is the info id, bytes 7–8 are the GIN shared by all
 * elements, and byte 9 packs the element count (low six bits) with the counter and further-ASDU
 * flags. Each descriptive element then has a four-byte header (kind, data type, size, and number
 * with a continue bit) followed by its payload. The elements are read with a running offset that
 * must end exactly at the list's end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melrevio.IEC103.IO.AuxClasses;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  /// <summary>
  /// А.2.13. Универсальная идентификация
  /// </summary>
  public class AsduOfGenericIdentification : PermanentAsdu
  {
    #region Fields

    private readonly bool _counterOfAsdu;
    private readonly bool _furtherAsdu;
    private readonly byte _infoId;
    private readonly ReadOnlyCollection<GenericDescriptiveElement> _items;

    #endregion Fields

    #region Constructors

    public AsduOfGenericIdentification(IList<byte> list)
      : base(list)
    {
      CheckFunInf(254, -1);
      // Ten bytes is the fixed part up to and including byte 9, so an ASDU with zero elements must
      // be exactly this long.
      if (list.Count < 10) ThrowInvalidLengthOfAsdu();
      if (list[1] != 0x81) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      _infoId = list[6];
      Gin = new GIN(list[7], list[8]);
      _counterOfAsdu = (list[9] & 0x40) != 0;
      _furtherAsdu = (list[9] & 0x80) != 0;
      GenericDescriptiveElement[] items = new GenericDescriptiveElement[list[9] & 0x3F];
      var i = 10;
      for (int j = 0; j < items.Length; j++)
      {
        var item = new GenericDescriptiveElement();
        if (list.Count < i + 4) ThrowInvalidLengthOfAsdu();
        item.Kind = (KindOfDescription)list[i];
        item.DataType = (GenericDataType)list[i + 1];
        item.DataSize = list[i + 2];
        // The low seven bits are the element number and the top bit is the continue flag; for
        // example, 0x83 gives number 3 with Continue set.
        item.Number = list[i + 3] & 0x7F;
        item.Continue = (list[i + 3] & 0x80) != 0;
        i += 4;
        // Payload length follows the same rule as GenericDataUnit.GetNeedDataSize. For bit arrays,
        // size × number counts bits and is rounded up to whole bytes; for other types, the product
        // is the byte count.
        var needDataSize = item.DataSize * item.Number;
        if (item.DataType == GenericDataType.BitArray)
        {
          if (needDataSize % 8 != 0) needDataSize += 8; //выравнивание
          needDataSize /= 8;
        }
        if (list.Count < i + needDataSize) ThrowInvalidLengthOfAsdu();
        item.Data = Array.AsReadOnly(AuxArray.GetSubArray(list, i, needDataSize));
        i += needDataSize;
        object[] itemArray = IEC103BitConverter.ToGenericDataType(item.Data, item.Number, item.DataType, item.DataSize);
        if (itemArray != null)
        {
          item.TypedData = Array.AsReadOnly(itemArray);
        }
        items[j] = item;
      }
      if (list.Count != i) ThrowInvalidLengthOfAsdu();
      _items = Array.AsReadOnly(items);
    }

    #endregion Constructors

    #region Properties

    protected override TypeIdentification Type { get { return TypeIdentification.GenericIdentification; } }

    public byte InfoId { get { return _infoId; } }

    /// <summary>
    /// Unlike the other parsed values, Gin has a public setter, so it can be replaced after
    /// parsing.
    /// </summary>
    public GIN Gin { get; set; }

    public bool CounterOfAsdu { get { return _counterOfAsdu; } }

    public bool FurtherAsdu { get { return _furtherAsdu; } }

    public ReadOnlyCollection<GenericDescriptiveElement> Items { get { return _items; } }

    #endregion
  }
}
