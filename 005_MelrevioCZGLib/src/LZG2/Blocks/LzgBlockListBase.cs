/*
 * Generic list holding blocks of a single type, loaded from the configuration section named by
 * that type's description. Load(IETALReader) returns early when the description list has no entry
 * for the type. Otherwise, for each element key, it creates a block with Id parsed from the key,
 * adds it to the list, and only then calls the overridable LoadBlock. Subclasses call
 * LoadBlockName from their overrides to fill the Russian and English names.
 */
using System;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgBlockListBase<TBlock> : LzgElementListComponent2<TBlock>
        where TBlock : LzgBlock2, new()
    {
        public override string ComponentName
        {
            get
            {
                // The section name comes from the config's description list, so it cannot be
                // resolved without an owner.
                if (Owner == null) throw new InvalidOperationException();
                
                return Owner.BlockTypeDescriptionList[BlockType].Name;
            }
        }

        public LzgBlockType2 BlockType { get; private set; }

        public LzgBlockListBase(LzgConfig2 owner, LzgBlockType2 blockType)
            : base(owner)
        {
            BlockType = blockType;
        }

        internal virtual void Load(IETALSectionReader section)
        {
            foreach (string elementkey in section.GetElementsKeys())
            {
                IETALElementReader elementReader = section.Element(elementkey);
                // The key is trimmed before parsing, so " 3 " gives Id 3; a key that is not
                // numeric throws FormatException.
                var block = new TBlock() { Id = int.Parse(elementkey.Trim()) };
                // Added before LoadBlock runs, so overrides work on a block that is already in the
                // list.
                this.Add(block);
                LoadBlock(elementReader, block);
            }
        }

        internal void Load(IETALReader lzgReader)
        {
            // ContainsType only checks that the list is long enough for this type's position,
            // which keeps the ComponentName lookup in range.
            if (!Owner.BlockTypeDescriptionList.ContainsType(BlockType)) return;

            Load(lzgReader.Section(ComponentName));
        }

        protected virtual void LoadBlock(IETALElementReader elementReader, TBlock block)
        {
            block.Name = elementReader.Parameter(0).AsString();
        }

        protected void LoadBlockName(IETALElementReader elementReader, LzgBlock2 block, int indexRu, int indexEn)
        {
            block.Name_Param.Ru = elementReader.Parameter(indexRu).AsString();
            block.Name_Param.En = elementReader.Parameter(indexEn).AsString();

            // Without an owner the format version cannot be checked, so only the raw names are
            // kept.
            if (Owner == null) return;

            if (Owner.LZGVersion >= (CZGVersion)"4.1.0.9" && Owner.LZGVersion != (CZGVersion)"5.0.0.0" &&
                Owner.LZGVersion != (CZGVersion)"5.0.0.1")
            {
                elementReader.DocumentReader.ReadElementNamedParameterFromResource(ComponentName, elementReader.ElementKey, 
                    indexRu, string.Empty, block.Name_Param);
            }
        }
    }
}
