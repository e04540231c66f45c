/*
 * Parses the general-interrogation termination ASDU, which is exactly 7 bytes with qualifier 0x81.
 * Its single payload byte, at offset 6, is the scan number.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  /// <summary>
  /// Конец общего опроса (А.2.26).
  /// </summary>
  public class AsduOfGeneralInterrogTermination : PermanentAsdu
  {
    #region Fields

    private readonly byte _scanNumber;

    #endregion Fields

    #region Constructors

    public AsduOfGeneralInterrogTermination(IList<byte> list)
      : base(list)
    {
      CheckFunInf(255, 0);
      if (list.Count != 7) ThrowInvalidLengthOfAsdu();
      if (list[1] != 0x81) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      _scanNumber = list[6];
    }

    #endregion Constructors

    #region Properties

    protected override TypeIdentification Type { get { return TypeIdentification.GeneralInterrogTermination; } }

    public byte ScanNumber { get { return _scanNumber; } }

    #endregion
  }
}
