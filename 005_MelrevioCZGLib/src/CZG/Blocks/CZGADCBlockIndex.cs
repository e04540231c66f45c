/*
 * Wraps an ADC block number in a struct with implicit conversions to and from int. This lets the
 * constants 1 and 2 serve both as switch labels and as block arguments. Any int converts without a
 * check.
 */
using System;

namespace Melrevio.CZGLib.CZG.Blocks
{
  [Serializable]
  public struct CZGADCBlockIndex
  {
    public const int First = 1;

    public const int Second = 2;

    private readonly int _numberRepresentation;

    private CZGADCBlockIndex(int numberRepresentation)
    {
      _numberRepresentation = numberRepresentation;
    }

    public static implicit operator int(CZGADCBlockIndex adcBlockIndex)
    {
      return adcBlockIndex._numberRepresentation;
    }

    public static implicit operator CZGADCBlockIndex(int numberRepresentation)
    {
      return new CZGADCBlockIndex(numberRepresentation);
    }
  }
}
