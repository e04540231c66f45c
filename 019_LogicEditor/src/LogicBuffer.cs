/*
 * Serializable logic buffer: its LZG buffer type and the named sub-buffers it holds.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Melrevio.CZGLib.LZG2;

namespace LogicEditor
{
	[DataContract()]
	internal class LogicBuffer
	{
		[DataMember()]
		public LzgLogicBufferType BufferType;

		[DataMember()]
		public List<LogicSubBuffer> SubBuffers = new List<LogicSubBuffer>();
	}
}
