/*
 * Holds a function type and an information number as two mutable bytes. GEN = 254 and GLB = 255
 * match the values passed to CheckFunInf in the ASDU parsers.
 */
using System.Runtime.InteropServices;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
  public struct FunInf : IFunInf
  {
    #region Константы

    public const byte GEN = 254, GLB = 255;

    #endregion

    #region Fields

    private byte _fun, _inf;

#endregion Fields

    #region Constructors

    public FunInf(byte fun, byte inf)
    {
      _fun = fun;
      _inf = inf;
    }

    #endregion Constructors

    #region Properties

    public byte Fun { get { return _fun; } set { _fun = value; } }
    public byte Inf { get { return _inf; } set { _inf = value; } }

    #endregion
  }
}
