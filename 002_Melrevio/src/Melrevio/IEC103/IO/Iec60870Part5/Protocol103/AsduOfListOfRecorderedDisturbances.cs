/*
 * Parses the list of recorded disturbances. After offset 6, the payload is a sequence of 10-byte
 * records, and the qualifier byte must equal their count. Each record gives a two-byte fault
 * number, a status byte whose four low bits become flags, and a seven-octet CP56 time. A malformed
 * time in any record fails the whole ASDU.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  /// <summary>
  /// Список зафиксированных повреждений (А.2.27).
  /// </summary>
  public class AsduOfListOfRecorderedDisturbances : PermanentAsdu
  {
    #region Fields

    private readonly ReadOnlyCollection<DisturbanceInfo> _disturbances;

    #endregion Fields

    #region Constructors

    public AsduOfListOfRecorderedDisturbances(IList<byte> list)
      : base(list)
    {
      CheckFunInf(-1, 0);
      CheckLengthOfFloatAsdu(list, 6, 10, 0, 8);
      // For a 26-byte list, (26 − 6) / 10 = 2, so the qualifier must be 2 and the records start at
      // offsets 6 and 16.
      if (list[1] != (list.Count - 6) / 10) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      var disturbances = new DisturbanceInfo[list[1]];
      for (int i = 0; i < disturbances.Length; i++)
      {
        DisturbanceInfo info = default(DisturbanceInfo);
        int j = 6 + i * 10;
        info.FaultNumber = IEC103BitConverter.ToUInt16(list, j);
        info.Trip = (list[j + 2] & 1) != 0;
        info.Transmission = (list[j + 2] & 2) != 0;
        info.TestMode = (list[j + 2] & 4) != 0;
        // Bit 3 is read inverted. For example, a status byte of 0x05 sets Trip and TestMode,
        // leaves Transmission clear, and gives InitByProtection true because bit 3 is 0.
        info.InitByProtection = (list[j + 2] & 8) == 0;
        try
        {
          bool timeIsInvalid;
          info.DateTime = IEC103BitConverter.ToDateTimeFromCP56(list, j + 3, out timeIsInvalid);
          info.TimeIsInvalid = timeIsInvalid;
        }
        catch
        {
          ThrowInvalidFieldOfAsdu("SEVEN OCTET BINARY TIME");
        }
        disturbances[i] = info;
      }
      _disturbances = Array.AsReadOnly(disturbances);
    }

    #endregion Constructors

    #region Properties

    protected override TypeIdentification Type { get { return TypeIdentification.ListOfRecorderedDisturbances; } }

    public ReadOnlyCollection<DisturbanceInfo> Disturbances { get { return _disturbances; } }

    #endregion
  }
}
