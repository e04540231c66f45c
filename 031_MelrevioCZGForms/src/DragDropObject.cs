/*
 * Holds one BaseElement61850, set only in the constructor, as a single payload object.
 */
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGForms
{
	public class DragDropObject
	{
		public BaseElement61850 Node { get; private set; }
		public DragDropObject(BaseElement61850 node)
		{
			Node = node;
		}
	}
}
