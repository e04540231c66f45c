/*
 * Parses a generic-data ASDU into a read-only list of data units by walking the byte list with a
 * running offset. Byte 6 is the info id, and byte 7 packs the unit count (low six bits) with two
 * flag bits. Each unit then has a six-byte header followed by a payload whose length the header
 * determines, and the parse must consume the list exactly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  public class AsduOfGenericData : PermanentAsdu
  {
    #region Fields

    public byte[] ByteArray;
    private readonly bool _counterOfAsdu;
    private readonly ReadOnlyCollection<GenericDataUnit> _dataUnits;
    private readonly bool _furtherAsdu;
    private readonly byte _infoId;

    #endregion Fields

    #region Constructors

    public AsduOfGenericData(IList<byte> list)
      : base(list)
    {
      // ByteArray is a separate array, so later changes to the caller's list do not reach it.
      ByteArray = new byte[list.Count];
      list.CopyTo(ByteArray,0);
      CheckFunInf(254, -1);
      if (list.Count < 8) ThrowInvalidLengthOfAsdu();
      if (list[1] != 0x81) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      _infoId = list[6];
      _counterOfAsdu = (list[7] & 0x40) != 0;
      _furtherAsdu = (list[7] & 0x80) != 0;
      // Six bits limit the count to 0–63. With 0, no unit is read and the list must be exactly 8
      // bytes long.
      GenericDataUnit[] dataUnits = new GenericDataUnit[list[7] & 0x3F];
      var i = 8;
      for (int j = 0; j < dataUnits.Length; j++)
      {
        var dataUnit = new GenericDataUnit();
        if (list.Count < i + 6) ThrowInvalidLengthOfAsdu();
        dataUnit.Gin = new GIN(list[i], list[i + 1]);
        dataUnit.Kind = (KindOfDescription)list[i + 2];
        dataUnit.DataType = (GenericDataType)list[i + 3];
        dataUnit.DataSize = list[i + 4];
        dataUnit.Number = list[i + 5] & 0x7F;
        dataUnit.Continue = (list[i + 5] & 0x80) != 0;
        i += 6;
        // The bytes needed are size × number, except for bit arrays, where the product counts bits
        // and is rounded up to whole bytes. For example, size 1 and number 10 give 10 bits; adding
        // 8 gives 18, and dividing by 8 gives 2 bytes.
        var needDataSize = dataUnit.DataSize * dataUnit.Number;
        if (dataUnit.DataType == GenericDataType.BitArray)
        {
          if (needDataSize % 8 != 0) needDataSize += 8; //выравнивание
          needDataSize /= 8;
        }
        if (list.Count < i + needDataSize) ThrowInvalidLengthOfAsdu();
        dataUnit.Data = Array.AsReadOnly(AuxClasses.AuxArray.GetSubArray(list, i, needDataSize));
        i += needDataSize;
        object[] dataArray = IEC103BitConverter.ToGenericDataType(dataUnit.Data, dataUnit.Number, dataUnit.DataType, dataUnit.DataSize);
        // A null result from the converter leaves TypedData null, while the raw Data is still set.
        if (dataArray != null)
        {
          dataUnit.TypedData = Array.AsReadOnly(dataArray);
        }
        dataUnits[j] = dataUnit;
      }
      // Trailing bytes after the last unit are rejected as a length error, as are missing ones.
      if (list.Count != i) ThrowInvalidLengthOfAsdu();
      _dataUnits = Array.AsReadOnly(dataUnits);
    }

    #endregion Constructors

    #region Properties

    protected override TypeIdentification Type { get { return TypeIdentification.GenericData; } }

    public byte InfoId { get { return _infoId; } }

    public bool CounterOfAsdu { get { return _counterOfAsdu; } }

    public bool FurtherAsdu { get { return _furtherAsdu; } }

    public ReadOnlyCollection<GenericDataUnit> DataUnits { get { return _dataUnits; } }

    #endregion
  }
}
