/*
 * Lists OPC subscription buffer sizes under the "OPC_SUB_BUFFER_SIZE" component, and each entry
 * has a name plus a size that is fixed at construction.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgOpcBufferSizeList : LzgElementListComponent2<LzgOpcBufferSize>
    {
        public LzgOpcBufferSizeList(LzgConfig2 owner) : base(owner)
        {
        }

        public override string ComponentName
        {
            get
            {
                return "OPC_SUB_BUFFER_SIZE";
            }
        }
    }

    [Serializable]
    public class LzgOpcBufferSize : LzgElement<LzgOpcBufferSizeList>
    {
        /// <summary>
        /// Only the constructor assigns this value, because Size has no setter.
        /// </summary>
        private int _size;

        public int Size
        {
            get
            {
                return _size;
            }
        }

        public LzgOpcBufferSize(string name, int size)
        {
            // The same name goes into the En, Ru and Es slots, so it reads the same whatever
            // language is chosen.
            Name_Param.En = Name_Param.Ru = Name_Param.Es = name;
            _size = size;
        }
    }
}
