/*
 * Bit flags choosing which parts a font applies to; they combine, e.g. Connector | Caption = 5.
 */
using System;

namespace LogicEditor.Graph.LogicElements
{
  [Flags]
  public enum FontTarget
  {
    None = 0,
    Connector = 1,
    Element = 2,
    Caption = 4
  }
}
