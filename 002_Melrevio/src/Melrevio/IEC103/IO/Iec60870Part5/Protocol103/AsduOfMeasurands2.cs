/*
 * Parses the second measurands ASDU, a run of CP16 values stored two bytes each from offset 6,
 * whose count must equal the qualifier byte. For a 24-byte list, (24 − 6) / 2 = 9 values are
 * expected, read at offsets 6, 8, … 22.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  /// <summary>
  /// Аналоговые значения, дополнительные данные к измеряемым величинам (Д.3.11)
  /// </summary>
  public class AsduOfMeasurands2 : PermanentAsdu
  {
    #region Fields

    private readonly ReadOnlyCollection<float> _measurands;

    #endregion Fields

    #region Constructors

    public AsduOfMeasurands2(IList<byte> list)
      : base(list)
    {
      CheckLengthOfFloatAsdu(list, 6, 2, 1, 9);
      if (list[1] != (list.Count - 6) / 2) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      var measurands = new float[list[1]];
      for (int i = 0; i < measurands.Length; i++) measurands[i] = IEC103BitConverter.ToSingleFromCP16(list, 6 + (i << 1));
      _measurands = Array.AsReadOnly(measurands);
    }

    #endregion Constructors

    #region Properties

    protected override TypeIdentification Type { get { return TypeIdentification.Measurands2; } }

    public ReadOnlyCollection<float> Measurands { get { return _measurands; } }

    #endregion
  }
}
