/*
 * Parses the ready-for-transmission-of-disturbance-data ASDU, a fixed 21-byte layout with
 * qualifier 0x81, a zero byte at 6 and a values-type byte of 1 at 7. The payload then holds the
 * fault number, grid fault count, channel count, channel length and interval, followed by a
 * four-octet CP32 time at 17–20. A malformed time is reported as an invalid field rather than
 * passed on.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  /// <summary>
  /// Готовность к передаче данных о возмущении (А.2.150).
  /// </summary>
  public class AsduOfReadyForTransmOfDisturbData : PermanentAsdu
  {
    #region Fields

    private readonly ushort _channelLength;
    private readonly byte _channelsCount;
    private readonly ushort _faultNumber;
    private readonly ushort _interval;
    private readonly ushort _numberOfGridFaults;
    private readonly TimeSpan _time;
    private readonly bool _timeIsInvalid;

    #endregion Fields

    #region Constructors

    public AsduOfReadyForTransmOfDisturbData(IList<byte> list)
      : base(list)
    {
      CheckFunInf(-1, 0);
      if (list.Count != 21) ThrowInvalidLengthOfAsdu();
      if (list[1] != 0x81) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      if (list[6] != 0) ThrowInvalidFieldOfAsdu("БАЙТ 0x00");
      if (list[7] != 0x01) ThrowInvalidFieldOfAsdu("TOV (TYPE OF DISTURBANCE VALUES)");
      _faultNumber = IEC103BitConverter.ToUInt16(list, 8);
      // Offsets advance by field width: 8–9 and 10–11, then the one-byte channel count at 12, then
      // 13–14 and 15–16. This is why the time begins at 17.
      _numberOfGridFaults = IEC103BitConverter.ToUInt16(list, 10);
      _channelsCount = list[12];
      _channelLength = IEC103BitConverter.ToUInt16(list, 13);
      _interval = IEC103BitConverter.ToUInt16(list, 15);
      try
      {
        _time = IEC103BitConverter.ToTimeSpanFromCP32(list, 17, out _timeIsInvalid);
      }
      catch
      {
        ThrowInvalidFieldOfAsdu("FOUR OCTET BINARY TIME");
      }
    }

    #endregion Constructors

    #region Properties

    protected override TypeIdentification Type { get { return TypeIdentification.ReadyForTransmOfDisturbData; } }

    public ushort FaultNumber { get { return _faultNumber; } }

    public ushort NumberOfGridFaults { get { return _numberOfGridFaults; } }

    public byte ChannelsCount { get { return _channelsCount; } }

    public ushort ChannelLength { get { return _channelLength; } }

    public ushort Interval { get { return _interval; } }

    public TimeSpan Time { get { return _time; } }

    public bool TimeIsInvalid { get { return _timeIsInvalid; } }

    #endregion
  }
}
