/*
 * Parses the first measurands ASDU, which carries one, two or four CP16 values stored two bytes
 * each from offset 6. The only accepted lengths are 8, 10 and 14, and the qualifier must equal the
 * matching value count. Here the qualifier is a plain count rather than the 0x81 form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  /// <summary>
  /// Аналоговые значения(измеряемые величины) Часть 5.Приложение А-6.
  /// </summary>
  public class AsduOfMeasurands1 : PermanentAsdu
  {
    #region Fields

    private readonly ReadOnlyCollection<float> _measurands;

    #endregion Fields

    #region Constructors

    public AsduOfMeasurands1(IList<byte> list)
      : base(list)
    {
      if (list.Count != 8 && list.Count != 10 && list.Count != 14) ThrowInvalidLengthOfAsdu();
      if ((list.Count == 8 && list[1] != 1) ||
          (list.Count == 10 && list[1] != 2) ||
          (list.Count == 14 && list[1] != 4))
      {
        ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      }
      var measurands = new float[list[1]];
      // Value i is read at offset 6 + 2i; for example, the fourth value is at 12–13.
      for (int i = 0; i < measurands.Length; i++) measurands[i] = IEC103BitConverter.ToSingleFromCP16(list, 6 + (i << 1));
      _measurands = Array.AsReadOnly(measurands);
    }

    #endregion Constructors

    #region Properties

    protected override TypeIdentification Type { get { return TypeIdentification.Measurands1; } }

    public ReadOnlyCollection<float> Measurands { get { return _measurands; } }

    #endregion
  }
}
