/*
 * Parses a time-tagged message in one of three accepted lengths. A 7-byte list holds the value
 * only; 11 bytes add a four-octet CP32 time at 7–10; 12 bytes add one extra info byte at 11.
 * HasTime and HasInfoId record which parts were present, and defaults fill the missing ones.
 */
using System;
using System.Collections.Generic;
using Melrevio.IEC103.IO.AuxClasses;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  public class ExtAsduOfTimeTaggedMessage : PermanentAsdu
  {
    #region Fields

    private readonly bool _hasInfoId;
    private readonly bool _hasTime;
    private readonly byte _infoId;
    private readonly TimeSpan _time;
    private readonly bool _timeIsInvalid;
    private readonly bool? _value;

    #endregion Fields

    #region Constructors

    public ExtAsduOfTimeTaggedMessage(IList<byte> list)
      : base(list)
    {
      if (list.Count != 12 && list.Count != 11 && list.Count != 7)
      {
        ThrowInvalidLengthOfAsdu();
      }
      if (list[1] != 0x81) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      // Only 1 and 2 map to a value, false and true respectively; any other byte, such as 0 or 3,
      // gives null.
      _value = list[6] == 1
                           ? new bool?(false)
                           : list[6] == 2 ? new bool?(true) : null;
      _hasTime = list.Count >= 11;
      if (!_hasTime)
      {
        // Without a time, Time is TimeSpan.MinValue and TimeIsInvalid is true, so check HasTime
        // before using Time.
        _time = TimeSpan.MinValue;
        _timeIsInvalid = true;
      }
      else
      {
        try
        {
          _time = IEC103BitConverter.ToTimeSpanFromCP32(list, 7, out _timeIsInvalid);
        }
        catch
        {
          ThrowInvalidFieldOfAsdu("FOUR OCTET BINARY TIME");
        }
      }
      _hasInfoId = list.Count >= 12;
      // InfoId is 0 when absent, which a real info byte of 0 also gives; HasInfoId tells the two
      // cases apart.
      _infoId = _hasInfoId ? list[11] : (byte)0;
    }

    #endregion Constructors

    #region Properties

    protected override TypeIdentification Type { get { return TypeIdentification.TimeTaggedMessage; } }

    public bool? Value { get { return _value; } }

    /// <summary>
    /// Признак наличия времени у сообщения
    /// </summary>
    public bool HasTime { get { return _hasTime; } }

    public TimeSpan Time { get { return _time; } }

    public bool TimeIsInvalid { get { return _timeIsInvalid; } }

    /// <summary>
    /// Признак наличия дополнительной информации у сообщения
    /// </summary>
    public bool HasInfoId { get { return _hasInfoId; } }

    public byte InfoId { get { return _infoId; } }

    #endregion
  }
}
