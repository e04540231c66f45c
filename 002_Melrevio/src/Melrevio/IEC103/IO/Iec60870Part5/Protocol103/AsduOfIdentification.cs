/*
 * Parses the identification ASDU, which has a fixed 19-byte layout. The compatibility level is at
 * offset 6, an eight-byte text at 7–14, and four internal identification bytes at 15–18. Unlike
 * most parsers here, it makes no function/information check before the length check.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Melrevio.IEC103.IO.AuxClasses;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  /// <summary>
  /// Идентификация (А.2.14.)
  /// </summary>
  public class AsduOfIdentification : PermanentAsdu
  {
    #region Fields

    private readonly byte _compatibilityLevel;
    private readonly string _identificationString;
    private readonly ReadOnlyCollection<byte> _internalIdentificator;

    #endregion Fields

    #region Constructors

    public AsduOfIdentification(IList<byte> list)
      : base(list)
    {
      if (list.Count != 19) ThrowInvalidLengthOfAsdu();
      if (list[1] != 0x81) ThrowInvalidFieldOfAsdu("VARIABLE STRUCTURE QUALIFIER");
      _compatibilityLevel = list[6];
      // Encoding.Default depends on the runtime and platform (the system ANSI code page on .NET
      // Framework, UTF-8 on .NET Core), so the same bytes can decode to different strings. Any
      // padding bytes stay in the result.
      _identificationString = Encoding.Default.GetString(AuxArray.GetSubArray(list, 7, 8));
      _internalIdentificator = Array.AsReadOnly(AuxArray.GetSubArray(list, 15, 4));
    }

    #endregion Constructors

    #region Properties

    protected override TypeIdentification Type { get { return TypeIdentification.Identification; } }

    public byte CompatibilityLevel { get { return _compatibilityLevel; } }

    public string IdentificationString { get { return _identificationString; } }

    public ReadOnlyCollection<byte> InternalIdentificator { get { return _internalIdentificator; } }

    #endregion
  }
}
