/*
 * Custom cursor kinds; only a connection-point cursor is declared.
 */
namespace LogicEditor.Graph.LogicElements
{
  public enum UserCursor
  {
    ConnectionPoint,
  }
}
