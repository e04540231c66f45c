/*
 * Parses the ready-for-transmission-of-tags ASDU, which is exactly 10 bytes with qualifier 0x81.
 * Bytes 6 and 7 must both be zero, and the only value carried is the two-byte fault number at
 * offsets 8–9.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  /// <summary>
  /// Готовность к передаче полей (А.2.151).
  /// </summary>
  public class AsduOfReadyForTransmissionOfTags : PermanentAsdu
  {
    #region Fields

    private readonly ushort _faultNumber;

    #endregion Fields

    #region Constructors

    public AsduOfReadyForTransmissionOfTags(IList<byte> list)
      : base(list)
    {
      CheckFunInf(-1, 0);
      if (list.Count != 10) ThrowInvalidLengthOfAsdu();
      if (list[1] != 0x81) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      if (list[6] != 0 || list[7] != 0) ThrowInvalidFieldOfAsdu("БАЙТ 0x00");
      _faultNumber = IEC103BitConverter.ToUInt16(list, 8);
    }

    #endregion Constructors

    #region Properties

    protected override TypeIdentification Type { get { return TypeIdentification.ReadyForTransmissionOfTags; } }

    public ushort FaultNumber { get { return _faultNumber; } }

    #endregion
  }
}
