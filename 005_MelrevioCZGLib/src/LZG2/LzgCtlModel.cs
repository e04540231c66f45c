/*
 * Control model element of the CtlModel list, adding nothing to its base.
 */
using System;

namespace Melrevio.CZGLib.LZG2
{
  [Serializable]
  public class LzgCtlModel : LzgCtlModelBase
  {
  }
}
