/*
 * Parses the time-synchronization acknowledgement from a raw ASDU byte list. The list must be
 * exactly 13 bytes with qualifier 0x81, and a seven-octet CP56 time runs from offset 6 to 12 (6 +
 * 7 = 13).
 */
using System;
using System.Collections.Generic;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  /// <summary>
  /// Квитирование синхронизации времени (А.2.19)
  /// </summary>
  public class AsduOfAckTimeSynchronization : PermanentAsdu
  {
    #region Fields

    private readonly DateTime _dateTime;
    private readonly bool _timeIsInvalid;

    #endregion Fields

    #region Constructors

    public AsduOfAckTimeSynchronization(IList<byte> list)
      : base(list)
    {
      CheckFunInf(255, 0);
      if (list.Count != 13) ThrowInvalidLengthOfAsdu();
      if (list[1] != 0x81) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      try
      {
        // Any exception from the converter becomes an invalid-field error for the time octets, so
        // a bad timestamp is reported like every other malformed field.
        _dateTime = IEC103BitConverter.ToDateTimeFromCP56(list, 6, out _timeIsInvalid);
      }
      catch
      {
        ThrowInvalidFieldOfAsdu("SEVEN OCTET BINARY TIME");
      }
    }

    #endregion Constructors

    #region Properties

    protected override TypeIdentification Type { get { return TypeIdentification.TimeSynchronization; } }

    public DateTime DateTime { get { return _dateTime; } }

    public bool TimeIsInvalid { get { return _timeIsInvalid; } }

    #endregion
  }
}
