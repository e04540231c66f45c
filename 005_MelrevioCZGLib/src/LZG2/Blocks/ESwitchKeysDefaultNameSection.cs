using System.Collections;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class ESwitchKeysDefaultNameSection : LzgElementListComponent2<ESwitchKeysDefaultNameList>
    {
        /// <summary>
        /// Имя компонента
        /// </summary>
        public override string ComponentName
        {
            get
            {
                return "Module_ESwitchKeys_default_name_";
            }
        }

        public ESwitchKeysDefaultNameSection(LzgConfig2 owner):base(owner)
        {
        }

        /// <summary>
        /// Section names are the component name plus a 1-based counter written with the invariant
        /// culture, so "Module_ESwitchKeys_default_name_1" is read first. Scanning stops at the
        /// first missing number: if _1 and _3 exist, only _1 is loaded.
        /// </summary>
        internal void Load(IETALReader lzgReader)
        {
            int index = 1;
            while (lzgReader.SectionExists(ComponentName + index.ToString(CultureInfo.InvariantCulture)))
            {
                var eTalList = lzgReader.Section(ComponentName + index.ToString(CultureInfo.InvariantCulture));
                var list = new ESwitchKeysDefaultNameList(this);
                // The list is attached to the section before its items are read, so a failure
                // partway through a section leaves a partly filled list in place.
                Add(list);
                // Element ids are 1-based: a count of 3 yields ids 1, 2 and 3, and a count of 0
                // leaves the list empty.
                foreach (int elementId in Enumerable.Range(1, eTalList.GetElementsCount()))
                {
                    IETALElementReader configElement = eTalList.Element(elementId);
                    var defaultName = new ESwitchKeysDefaultName();
                    list.Add(defaultName);
                    // Parameter 0 is the key name, and parameters 1 and 2 hold the Russian and
                    // English names.
                    defaultName.KeyName = configElement.Parameter(0).AsString();

                    defaultName.Name_Param.Ru = lzgReader.ReadElementParameterAsString(ComponentName + index.ToString(CultureInfo.InvariantCulture), elementId, 1);
                    defaultName.Name_Param.En = lzgReader.ReadElementParameterAsString(ComponentName + index.ToString(CultureInfo.InvariantCulture), elementId, 2);

                    // The resource read runs after Ru and En are set. It receives the same
                    // Name_Param object, parameter index 1 and an empty string.
                    if (Owner.LZGVersion >= "4.1.0.9" && Owner.LZGVersion != "5.0.0.0" && Owner.LZGVersion != "5.0.0.1")
                        lzgReader.ReadElementNamedParameterFromResource(ComponentName + index.ToString(CultureInfo.InvariantCulture), elementId, 1, "", defaultName.Name_Param);
                }
                ++index;
            }
        }
    }

    [Serializable]
    public class ESwitchKeysDefaultNameList : LzgElement<ESwitchKeysDefaultNameSection>, IEnumerable<ESwitchKeysDefaultName>
    {
        /// <summary>
        /// This is the backing store. GetList returns this same instance, so changes made through
        /// it show up in enumeration and in Add.
        /// </summary>
        List<ESwitchKeysDefaultName> ESwitchKeysDefaultNames = new List<ESwitchKeysDefaultName>();

        public ESwitchKeysDefaultNameList(ESwitchKeysDefaultNameSection owner) : base(owner)
            {

            }

        public IEnumerator<ESwitchKeysDefaultName> GetEnumerator()
        {
            return ESwitchKeysDefaultNames.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ESwitchKeysDefaultNames.GetEnumerator();
        }

        public List<ESwitchKeysDefaultName> GetList()
        {
            return ESwitchKeysDefaultNames;
        }

        public void Add(ESwitchKeysDefaultName defaultName)
        {
            ESwitchKeysDefaultNames.Add(defaultName);
        }
    }

    [Serializable]
    public class ESwitchKeysDefaultName : LzgObject<ESwitchKeysDefaultNameList>
    {
        public string KeyName { get; internal set; }
    }

}
