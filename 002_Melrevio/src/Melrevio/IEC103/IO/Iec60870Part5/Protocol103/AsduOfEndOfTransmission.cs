/*
 * Parses the end-of-transmission ASDU, which has a fixed 11-byte layout with qualifier 0x81. Byte
 * 6 is the type of order and byte 7 is a values-type byte that must be 1. The fault number sits at
 * 8–9 and the channel number at 10, each read once in the constructor and held read-only.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  /// <summary>
  /// Конец передачи (А.2.144.).
  /// </summary>
  public class AsduOfEndOfTransmission : PermanentAsdu
  {
    #region Fields

    private readonly byte _channelNumber;
    private readonly ushort _faultNumber;
    private readonly TypeOfOrder _orderType;

    #endregion Fields

    #region Constructors

    public AsduOfEndOfTransmission(IList<byte> list)
      : base(list)
    {
      CheckFunInf(-1, 0);
      if (list.Count != 11) ThrowInvalidLengthOfAsdu();
      if (list[1] != 0x81) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      // Only 32 through 63 pass this check, so the cast on the next line never sees a value
      // outside that range.
      if (list[6] < 32 || list[6] > 63) ThrowInvalidFieldOfAsdu("TOO (TYPE OF ORDER)");
      _orderType = (TypeOfOrder)list[6];
      if (list[7] != 1) ThrowInvalidFieldOfAsdu("TOV (TYPE OF DISTURBANCE VALUES)");
      _faultNumber = IEC103BitConverter.ToUInt16(list, 8);
      _channelNumber = list[10];
    }

    #endregion Constructors

    #region Properties

    protected override TypeIdentification Type { get { return TypeIdentification.EndOfTransmission; } }

    public TypeOfOrder OrderType { get { return _orderType; } }

    public ushort FaultNumber { get { return _faultNumber; } }

    public byte ChannelNumber { get { return _channelNumber; } }

    #endregion
  }
}
