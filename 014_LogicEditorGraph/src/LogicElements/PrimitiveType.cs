/*
 * Kinds of drawing primitive a scheme shape can be built from, with None first.
 */
namespace LogicEditor.Graph.LogicElements
{
  public enum PrimitiveType
  {
    None,
    Rectangle,
    Circle,
    Text,
    Connector,
    SimpleLine,
    ComplexLine,
    Blockconnector,
  };
}
