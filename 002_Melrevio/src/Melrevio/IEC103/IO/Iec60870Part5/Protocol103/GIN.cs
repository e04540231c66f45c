/*
 * Represents a generic identification number as a group byte and an entry byte with value
 * equality. Two GIN instances are equal when both bytes match, and == and != follow that rule
 * rather than reference identity.
 */
using System;
using System.Runtime.InteropServices;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  /// <summary>
  /// Generic identification number
  /// Стр.183 IEC 103
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
  public class GIN : IEquatable<GIN>
  {
    #region Fields

    private byte _entry;
    private byte _group;

    #endregion Fields

    #region Constructors

    public GIN(byte group, byte entry)
    {
      _group = group;
      _entry = entry;
    }

    /// <summary>
    /// The array must hold at least two elements: element 0 is the group and element 1 is the
    /// entry.
    /// </summary>
    public GIN(byte[] param)
    {
      _group = param[0];
      _entry = param[1];
    }

    public GIN()
    {
      _entry = 0;
      _group = 0;
    }

    #endregion Constructors

    #region Properties

    public byte Group { get { return _group; } set { _group = value; } }
    public byte Entry { get { return _entry; } set { _entry = value; } }

    #endregion

    #region Override methods

    public bool Equals(GIN other)
    {
      if ((object)other == null) return false;
      if ((object)this == (object)other) return true;
      return other._group == _group && other._entry == _entry;
    }

    /// <summary>
    /// Because obj is typed as object, the this == obj test compares references and does not
    /// recurse into the GIN operator. The exact type check then rejects subclasses.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj == null) return false;
        // ReSharper disable PossibleUnintendedReferenceComparison
      if (this == obj) return true;
        // ReSharper restore PossibleUnintendedReferenceComparison
      if (obj.GetType() != typeof (GIN)) return false;
      return Equals((GIN)obj);
    }

    /// <summary>
    /// Byte hash codes are the byte values, so group 1 and entry 2 give 397 ^ 2 = 399. Because the
    /// hash depends on the mutable Group and Entry, do not change them while the instance is a key
    /// in a hashed collection.
    /// </summary>
    public override int GetHashCode()
    {
      return (_group.GetHashCode() * 397) ^ _entry.GetHashCode();
    }

    public static bool operator ==(GIN left, GIN right)
    {
      // object.Equals handles null operands (two nulls are equal, one null is not) before it calls
      // the Equals override.
      return Equals(left, right);
    }

    public static bool operator !=(GIN left, GIN right)
    {
      return !Equals(left, right);
    }

    #endregion
  }
}
