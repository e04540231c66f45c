/*
 * Loads whichever section is named at construction into plain elements, each with a Russian and an
 * English name.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2
{
    [Serializable]
    public class LzgBaseSectionList : LzgElementListComponent2<LzgBaseElement>
    {
        string _component;

        public override string ComponentName { get { return _component; } }

        public LzgBaseSectionList(LzgConfig2 owner, string component) : base(owner) { _component = component; }

        internal void Load(IETALReader lzgLoader)
        {
            // A null or empty section name means nothing is read, and the list stays as it was.
            if (String.IsNullOrEmpty(ComponentName))
                return;

            var reader = lzgLoader.Section(ComponentName);

            foreach (var section in
              Enumerable.Range(1, reader.GetElementsCount()).Select(reader.Element))
            {
                var elem = new LzgBaseElement();
                Add(elem);

                elem.Name_Param.Ru = section.Parameter(0).AsString();
                elem.Name_Param.En = section.Parameter(1).AsString();
            }
        }
        
        /// <summary>
        /// Builds a list and fills it in one step. Load never clears, but the new list starts
        /// empty, so the result holds only this section.
        /// </summary>
        public static LzgBaseSectionList LoadSectionList(LzgConfig2 owner, string sectionName, IETALReader reader)
        {
            var result = new LzgBaseSectionList(owner, sectionName);
            result.Load(reader);
            return result;
        }
    }
}
