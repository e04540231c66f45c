/*
 * Control model element of the CtlModelMb list, holding an extra XmlName.
 */
using System;

namespace Melrevio.CZGLib.LZG2
{
  [Serializable]
  public class LzgCtlModelMb : LzgCtlModelBase
  {
    public string XmlName;
  }
}
