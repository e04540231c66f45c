/*
 * Delegate for an element's context-menu event, carrying Windows Forms mouse arguments.
 */
namespace LogicEditor.Graph.LogicElements
{
  public delegate void ElementContextMenuEvent(object sender, System.Windows.Forms.MouseEventArgs e);
}
