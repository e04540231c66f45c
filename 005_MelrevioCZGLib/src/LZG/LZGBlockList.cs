/*
 * Reads the block table of a library configuration from an ETAL reader and keeps the blocks in a
 * list that can be searched by name. Load walks the elements named "1" to N in the LibBloks
 * component and builds one LZGBlock per element from fixed parameter positions. The blocks are
 * added in file order.
 */
using System;
using System.Globalization;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.LZG
{
    /// <summary>
    /// Список блоков
    /// </summary>
	[Serializable]
	public class LZGBlockList : LzgElementListComponent<LZGBlock>
	{
        public override string ComponentName { get { return _ComponentName; } }
        public const string _ComponentName = "LibBloks";

        /// <summary>
        /// Максимальное количество реальных блоков
        /// </summary>
        public const int RealBlockMaxCount = 8;

        /// <summary>
        /// Максимальное количество виртуальных блоков
        /// </summary>
        public const int VirtualBlockMaxCount = 4;

        /// <summary>
		/// Получает <see cref="LZGBlock"/> по имени блока.
		/// </summary>
        public LZGBlock this[string name]
        {
            get
            {
                // The comparison is ordinal, so it is case-sensitive: "B1" and "b1" are different
                // names.
                return Find(block => string.CompareOrdinal(name, block.Name) == 0);
            }
        }

		public LZGBlockList(LZGConfig owner)
            : base(owner)											
		{			
		}

		/// <summary>
		/// Parameter layout of each element: 0 is the name, 1–4 are the four group types, 9 is the
		/// title, 10 is the block type, and 17 is the interface mask of a logical block. A missing
		/// parameter takes the default passed in the call that reads it.
		/// </summary>
		public void Load(IETALReader lzgLoader)
        {
            // final ETAL element index
            int lastElementIndex = lzgLoader.GetElementsCount(ComponentName);
            // for each ETAL element
            for (int iETALElement = 0; iETALElement < lastElementIndex; iETALElement++)
            {
                // build indexed element name
                string elementName = (iETALElement + 1).ToString(CultureInfo.InvariantCulture);
                // block name
                string name = lzgLoader.ReadElementParameterAsString(ComponentName, elementName, 0, string.Empty);
                // block circuits type
                var block8Types = new Block8Type[LZGBlock.Block8Count];
                for (int j = 0; j < LZGBlock.Block8Count; j++)
                    block8Types[j] = (Block8Type)lzgLoader.ReadElementParameterAsInt(ComponentName, elementName, j + 1, 0);
                // user name
                string title = lzgLoader.ReadElementParameterAsString(ComponentName, elementName, 9, string.Empty);
                // block
                var block = new LZGBlock(name, title, block8Types);
                // for version > v2.4.1.2 these parameters exists
                block.BlockType = (BlockType)lzgLoader.ReadElementParameterAsInt(ComponentName, elementName, 10, 0);
                if (block.BlockType == BlockType.Logical)
                {
                    // The mask is read as hexadecimal text. Convert.ToUInt32 with base 16 accepts
                    // an optional 0x prefix, so "0x1F" becomes 31 and the default "0x0" becomes 0.
                    // Text that is not hexadecimal throws FormatException.
                    string stringValue = lzgLoader.ReadElementParameterAsString(ComponentName, elementName, 17, "0x0");
                    block.SupportedInterfaces = Convert.ToUInt32(stringValue, 16);
                }
                else
                {
                    // A block that is not logical always gets a zero mask.
                    block.SupportedInterfaces = 0;
                }
                Add(block);
            }
        }    
    }
}
