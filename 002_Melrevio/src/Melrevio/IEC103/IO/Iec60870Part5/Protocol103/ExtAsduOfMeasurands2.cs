/*
 * Parses a longer form of the second measurands ASDU. It uses the same CP16 layout from offset 6,
 * with the qualifier equal to the value count, but passes 123 as the last length argument where
 * AsduOfMeasurands2 passes 9.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  public class ExtAsduOfMeasurands2 : PermanentAsdu
  {
    #region Fields

    private readonly ReadOnlyCollection<float> _measurands;

    #endregion Fields

    #region Constructors

    public ExtAsduOfMeasurands2(IList<byte> list)
      : base(list)
    {
      CheckLengthOfFloatAsdu(list, 6, 2, 1, 123);
      if (list[1] != (list.Count - 6) / 2) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      var measurands = new float[list[1]];
      for (int i = 0; i < measurands.Length; i++) measurands[i] = IEC103BitConverter.ToSingleFromCP16(list, 6 + (i << 1));
      _measurands = Array.AsReadOnly(measurands);
    }

    #endregion Constructors

    #region Properties

    /// <summary>
    /// Type reports Measurands2, the same as AsduOfMeasurands2, so Type alone does not tell the two
    /// classes apart.
    /// </summary>
    protected override TypeIdentification Type { get { return TypeIdentification.Measurands2; } }

    public ReadOnlyCollection<float> Measurands { get { return _measurands; } }

    #endregion
  }
}
