/*
 * Pages do not store their elements. An element belongs to a page through its Page property, and
 * the page list is owned by the element list. The page list's Add, RemoveAt and Clear pass
 * straight to the base container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZG2.MnemoScheme;

namespace Melrevio.CZGLib.CZG2.MnemoScheme
{
    [Serializable]
    public class MnemoSchemePage : CzgChildElementBase<MnemoSchemeElementList, MnemoSchemePageList>
    {
        public IEnumerable<MnemoSchemeElement> Elements
        {
            // This is a deferred query, so each enumeration scans the whole parent element list
            // again.
            get { return Parent.Where(x => x.Page == this); }
        }

        public bool ContainsStaticElements()
        {
            // Uses the ElementIsStatic rule, not ContainsStaticMnemoElements.
            return Elements.Any(MnemoSchemeElementList.ElementIsStatic);
        }
    }

	[Serializable]
	public class MnemoSchemePageList : CzgChildElementsContainerBase<MnemoSchemeElementList, MnemoSchemePage>
	{
        public MnemoSchemePageList(MnemoSchemeElementList owner) : base(owner)
		{
		}

        public void Add(MnemoSchemePage page)
        {
            base.Add(page);
        }

        public void RemoveAt(int index)
        {
            base.RemoveAt(index);
        }

        public void Clear()
        {
            base.Clear();
        }
	}
}
