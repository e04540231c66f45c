/*
 * Element of the operational key name list, holding one name as a three-language string whose
 * values all start empty.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
  #region LzgOperationalKeysNames

  [Serializable]
  public class LzgOperationalKeysNames : LzgElement<LzgOperationalKeysNamesList>
  {
    /// <summary>
    /// "Название"
    /// </summary>
    public LZGLangStringParameter NameKey = new LZGLangStringParameter("", "", "");
  }
  #endregion
}
