/*
 * Three values for an input/output dependency setting: None = 0, Depend = 1, Independent = 2.
 */
namespace LogicEditor.Graph.LogicElements
{
  public enum InOutDependency
  {
    None = 0,
    Depend,
    Independent,
  };
}
