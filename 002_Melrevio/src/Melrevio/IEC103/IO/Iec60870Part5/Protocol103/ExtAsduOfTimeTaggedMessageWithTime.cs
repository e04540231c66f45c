/*
 * Parses a time-tagged message with relative time in one of three accepted lengths. An 11-byte
 * list holds the value, the relative time at 7–8 and the fault number at 9–10; 15 bytes add a CP32
 * time at 11–14; 16 bytes add one info byte at 15. It follows the scheme of
 * ExtAsduOfTimeTaggedMessage, shifted by the four bytes of relative time and fault number, with
 * HasTime and HasInfoId marking the optional parts.
 */
using System;
using System.Collections.Generic;
using Melrevio.IEC103.IO.AuxClasses;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  /// <summary>
  /// Общественный сигнал с относительным временем Часть 5.Приложение А-10.
  /// </summary>
  public class ExtAsduOfTimeTaggedMessageWithTime : PermanentAsdu
  {
    #region Fields

    private readonly ushort _faultNumber;
    private readonly bool _hasInfoId;
    private readonly bool _hasTime;
    private readonly byte _infoId;
    private readonly ushort _relativeTime;
    private readonly TimeSpan _time;
    private readonly bool _timeIsInvalid;
    private readonly bool? _value;

    #endregion Fields

    #region Constructors

    public ExtAsduOfTimeTaggedMessageWithTime(IList<byte> list)
      : base(list)
    {
      if (list.Count != 16 && list.Count != 15 && list.Count != 11)
      {
        ThrowInvalidLengthOfAsdu();
      }
      if (list[1] != 0x81) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      // Byte 6 maps 1 to false and 2 to true; every other value yields null.
      _value = list[6] == 1
                           ? new bool?(false)
                           : list[6] == 2 ? new bool?(true) : null;
      // Relative time and fault number are read for every accepted length, because even the
      // shortest form, 11 bytes, reaches offset 10.
      _relativeTime = IEC103BitConverter.ToUInt16(list, 7);
      _faultNumber = IEC103BitConverter.ToUInt16(list, 9);
      _hasTime = list.Count >= 15;
      if (!_hasTime)
      {
        // With no time present, Time is TimeSpan.MinValue and TimeIsInvalid is true. InfoId
        // likewise defaults to 0 below, so rely on HasTime and HasInfoId.
        _time = TimeSpan.MinValue;
        _timeIsInvalid = true;
      }
      else
      {
        try
        {
          _time = IEC103BitConverter.ToTimeSpanFromCP32(list, 11, out _timeIsInvalid);
        }
        catch
        {
          ThrowInvalidFieldOfAsdu("FOUR OCTET BINARY TIME");
        }
      }
      _hasInfoId = list.Count >= 16;
      _infoId = _hasInfoId ? list[15] : (byte)0;
    }

    #endregion Constructors

    #region Properties

    protected override TypeIdentification Type { get { return TypeIdentification.TimeTaggedMessageWithTime; } }

    public bool? Value { get { return _value; } }

    public ushort RelativeTime { get { return _relativeTime; } }

    public ushort FaultNumber { get { return _faultNumber; } }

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
