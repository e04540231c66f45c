/*
 * Pen line styles from solid to dash-dot-dot, numbered 0 to 4 in declaration order.
 */
namespace LogicEditor.Graph
{
  public enum PenStyles
  {
    PS_SOLID,
    PS_DASH,
    PS_DOT,
    PS_DASHDOT,
    PS_DASHDOTDOT
  }
}
