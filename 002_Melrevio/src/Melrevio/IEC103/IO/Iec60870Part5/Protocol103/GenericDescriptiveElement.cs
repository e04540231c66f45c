/*
 * Describes one element of a generic identification: kind, data type, size, count, continue flag,
 * and raw and typed payload. It has no GIN of its own, since AsduOfGenericIdentification keeps one
 * for the whole ASDU.
 */
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
  public struct GenericDescriptiveElement : IGenericDescriptiveElement
  {
    #region Properties

    public KindOfDescription Kind { get; set; }
    public GenericDataType DataType { get; set; }
    public byte DataSize { get; set; }
    public int Number { get; set; }
    public bool Continue { get; set; }
    public ReadOnlyCollection<byte> Data { get; set; }
    public ReadOnlyCollection<object> TypedData { get; set; }

    #endregion
  }
}
