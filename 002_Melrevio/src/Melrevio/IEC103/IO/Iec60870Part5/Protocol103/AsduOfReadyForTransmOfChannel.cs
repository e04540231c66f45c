/*
 * Parses the ready-for-transmission-of-a-channel ASDU, a fixed 23-byte layout with qualifier 0x81.
 * Byte 6 must be zero and byte 7 must be 1. Next come a two-byte fault number at 8–9 and the
 * channel number at 10. Three four-byte floats at 11, 15 and 19 hold the rated primary value, the
 * rated secondary value and the reference factor.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  /// <summary>
  /// Готовность к передаче поля (А.2.154).
  /// </summary>
  public class AsduOfReadyForTransmOfChannel : PermanentAsdu
  {
    #region Fields

    private readonly byte _channelNumber;
    private readonly ushort _faultNumber;
    private readonly float _ratedPrimaryValue;
    private readonly float _ratedSecondaryValue;
    private readonly float _referenceFactor;

    #endregion Fields

    #region Constructors

    public AsduOfReadyForTransmOfChannel(IList<byte> list)
      : base(list)
    {
      CheckFunInf(-1, 0);
      if (list.Count != 23) ThrowInvalidLengthOfAsdu();
      if (list[1] != 0x81) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      if (list[6] != 0) ThrowInvalidFieldOfAsdu("БАЙТ 0x00");
      if (list[7] != 0x01) ThrowInvalidFieldOfAsdu("TOV (TYPE OF DISTURBANCE VALUES)");
      _faultNumber = IEC103BitConverter.ToUInt16(list, 8);
      _channelNumber = list[10];
      // The three floats sit back to back, so the last one ends at offset 22, the final byte of
      // the 23-byte list.
      _ratedPrimaryValue = IEC103BitConverter.ToSingle(list, 11);
      _ratedSecondaryValue = IEC103BitConverter.ToSingle(list, 15);
      _referenceFactor = IEC103BitConverter.ToSingle(list, 19);
    }

    #endregion Constructors

    #region Properties

    protected override TypeIdentification Type { get { return TypeIdentification.ReadyForTransmOfChannel; } }

    public ushort FaultNumber { get { return _faultNumber; } }

    public byte ChannelNumber { get { return _channelNumber; } }

    public float RatedPrimaryValue { get { return _ratedPrimaryValue; } }

    public float RatedSecondaryValue { get { return _ratedSecondaryValue; } }

    public float ReferenceFactor { get { return _referenceFactor; } }

    #endregion
  }
}
