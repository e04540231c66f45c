/*
 * Defines the code buffer list and its loader, which creates one CodeBuffer per counted element
 * and takes its name from parameter 0.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    using ETAL;

    /// <summary>
    /// Список буферов элементов кода
    /// </summary>
    [Serializable]
    public class CodeBufferList : LzgElementListComponent2<CodeBuffer>
    {
        public override string ComponentName => @"CodeBuffers";

        /// <inheritdoc />
        public CodeBufferList(LzgConfig2 owner) : base(owner)
        {
        }

        internal void Load(IETALReader lzgLoader)
        {
            int listCount = lzgLoader.GetElementsCount(this.ComponentName);
            // Elements are numbered from 1; a count of zero makes an empty pass and leaves the
            // list unchanged.
            foreach (int i in Enumerable.Range(1, listCount))
            {
                var codeBuffer = new CodeBuffer();
                this.Add(codeBuffer);
                codeBuffer.Name = lzgLoader.ReadElementParameterAsString(ComponentName, i, 0, string.Empty);
            }
        }
    }

    /// <summary>
    /// Элемент буфера кодов
    /// </summary>
    [Serializable]
    public class CodeBuffer : LzgElement<CodeBufferList>
    {
    }
}
