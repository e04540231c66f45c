/*
 * Serializable sub-buffer record: name, size in units not shown here, and visibility flag.
 */
using System.Runtime.Serialization;

namespace LogicEditor
{
	[DataContract()]
	internal class LogicSubBuffer
	{
		[DataMember()]
		public string Name;

		[DataMember()]
		public int Size;

		[DataMember()]
		public bool Visible;
	}
}
