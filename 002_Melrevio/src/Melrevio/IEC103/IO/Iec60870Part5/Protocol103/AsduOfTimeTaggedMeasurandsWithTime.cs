/*
 * Parses a time-tagged measurand ASDU that carries a short-circuit location. It is exactly 18
 * bytes with qualifier 0x81: a four-byte float at 6–9, a two-byte relative time at 10–11, a
 * two-byte fault number at 12–13 and a four-octet CP32 time at 14–17. No function/information
 * check is made before the length check.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  /// <summary>
  /// Измеряемая величина - расстояние до места КЗ (А.2.155.)
  /// </summary>
  public class AsduOfTimeTaggedMeasurandsWithTime : PermanentAsdu
  {
    #region Fields

    private readonly ushort _faultNumber;
    private readonly ushort _relativeTime;
    private readonly float _shortCircuitLocation;
    private readonly TimeSpan _time;
    private readonly bool _timeIsInvalid;

    #endregion Fields

    #region Constructors

    public AsduOfTimeTaggedMeasurandsWithTime(IList<byte> list)
      : base(list)
    {
      if (list.Count != 18) ThrowInvalidLengthOfAsdu();
      if (list[1] != 0x81) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      _shortCircuitLocation = IEC103BitConverter.ToSingle(list, 6);
      _relativeTime = IEC103BitConverter.ToUInt16(list, 10);
      _faultNumber = IEC103BitConverter.ToUInt16(list, 12);
      try
      {
        // Converter exceptions become an invalid-field error, so a bad time rejects the whole ASDU
        // instead of leaving a default Time.
        _time = IEC103BitConverter.ToTimeSpanFromCP32(list, 14, out _timeIsInvalid);
      }
      catch
      {
        ThrowInvalidFieldOfAsdu("FOUR OCTET BINARY TIME");
      }
    }

    #endregion Constructors

    #region Properties

    protected override TypeIdentification Type { get { return TypeIdentification.TimeTaggedMeasurandsWithTime; } }

    public float ShortCircuitLocation { get { return _shortCircuitLocation; } }

    public ushort RelativeTime { get { return _relativeTime; } }

    public ushort FaultNumber { get { return _faultNumber; } }

    public TimeSpan Time { get { return _time; } }

    public bool TimeIsInvalid { get { return _timeIsInvalid; } }

    #endregion
  }
}
