/*
 * Address formatter that writes the buffer code as one character, so codes above 9 still take a
 * single position.
 */
using System.Linq;
using LogicEditor.Graph.LogicElements;

using Syrotec.AltFXtension;

namespace LogicEditor
{
	/// <summary>
	/// Формирует текст логики
	/// </summary>
	internal class DspLogicLineGenerator_4_2 : DspLogicLineGenerator
	{
        /// <summary>
        /// Digits, then uppercase, then lowercase letters; a buffer code is an index into this
        /// array.
        /// </summary>
        private static readonly char[] bufferCodes = Enumerable
            .Concat('0'.UpTo('9'), 'A'.UpTo('Z'))
            .Concat('a'.UpTo('z'))
            .ToArray();

		public override string GetWordAddress(LogicBufferType logicBufferType, int wordAddress)
		{
			int bufferCode = DspLogicBufferCode.OfLogicBuffer(logicBufferType);
			if (bufferCode < 0)
				return base.GetWordAddress(logicBufferType, wordAddress);

            // Unlike the base, all four digits are kept: code 2 at word 0x45 gives G20045.
            return string.Format("G{0}{1}", bufferCodes[bufferCode], GetData(wordAddress));
		}
	}
}
