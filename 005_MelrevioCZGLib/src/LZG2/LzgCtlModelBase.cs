/*
 * Shared base of both control model element kinds; it adds no members.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
  [Serializable]
  public class LzgCtlModelBase : LzgElement
  {
  }
}
