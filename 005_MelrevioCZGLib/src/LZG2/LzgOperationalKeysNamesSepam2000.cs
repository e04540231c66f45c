/*
 * Element of LzgOperationalKeysNamesSepam2000List, with the same single name field as
 * LzgOperationalKeysNames but its own list type.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
  #region LzgOperationalKeysNames

  [Serializable]
  public class LzgOperationalKeysNamesSepam2000 : LzgElement<LzgOperationalKeysNamesSepam2000List>
  {
    /// <summary>
    /// "Название"
    /// </summary>
    public LZGLangStringParameter NameKey = new LZGLangStringParameter("", "", "");
  }
  #endregion
}
