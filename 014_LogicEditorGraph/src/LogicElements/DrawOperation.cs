/*
 * Names the drawing operation in progress: none, scaling, translating or changing location.
 */
namespace LogicEditor.Graph.LogicElements
{
  public enum DrawOperation
  {
    None,
    Scaling,
    Translating,
    ChangeLocation,
  }
}
