/*
 * Abstract base for operational-control elements. It builds the reception-chain base with a fixed
 * true flag, and its UpdateElement changes nothing and returns false by default.
 */
using System.Drawing;

namespace LogicEditor.Graph.LogicElements.OperationalControl
{
  /// <summary>
  /// Базовый объект схемы оперативного управления
  /// </summary>
  public abstract class OcsLogicalElement : ReceptionChain
  {
    protected OcsLogicalElement(Point location, Size boxsize)
      : base(location, boxsize, true)
    { }

    public virtual bool UpdateElement()
    {
      return false;
    }
  }
}
