/*
 * Pairs a GIN with a description kind. Because GIN is a mutable class, copies of this struct share
 * one GIN instance, so a change to Group or Entry through one copy is seen by all.
 */
using System.Runtime.InteropServices;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
  public struct GenericElementIdentifier : IGenericElementIdentifier
  {
    #region Fields

    private GIN _gin;
    private KindOfDescription _kind;

    #endregion Fields

    #region Constructors

    public GenericElementIdentifier(GIN gin, KindOfDescription kind)
    {
      _gin = gin;
      _kind = kind;
    }

    #endregion Constructors

    #region Properties

    public GIN Gin { get { return _gin; } set { _gin = value; } }
    public KindOfDescription Kind { get { return _kind; } set { _kind = value; } }

    #endregion
  }
}
