/*
 * Bit flags selecting which coordinates get scaled; All = 0x7F combines every flag from Location
 * through Scales.
 */
using System;

namespace LogicEditor.Graph.LogicElements
{
  /// <summary>
  /// Координаты, подлежащие масштабированию
  /// </summary>
  [Flags]
  public enum ScaleCoordinates
  {
    None = 0x00,
    Location = 0x01,
    BoxSize = 0x02,
    LocationEmu = 0x04,
    SizeEmu = 0x08,
    OldScales = 0x10,
    Rect = 0x20,
    Scales = 0x40,
    All = 0x7F
  }
}
