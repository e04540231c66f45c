/*
 * Binds a section name to an IETALReader and forwards counts, key listing and key checks to it;
 * element readers are created on demand and read nothing until used.
 */
using System.Collections.Generic;

namespace Melrevio.CZGLib.ETAL
{
    internal class ETALSectionReader : IETALSectionReader
    {
        public ETALSectionReader(IETALReader czgReader, string componentName) {
            DocumentReader = czgReader;
            SectionName = componentName;
        }

        public IETALReader DocumentReader { get; private set; }
        public string SectionName { get; private set; }

        public int GetElementsCount() {
            return DocumentReader.GetElementsCount(SectionName);
        }

        public int GetElementsCount(string elementKeyMask) {
            return DocumentReader.GetElementsCount(SectionName, elementKeyMask);
        }

        public List<string> GetElementsKeys() {
            return DocumentReader.GetElementsKeys(SectionName);
        }

        public IETALElementReader Element(string elementKey) {
            return new ETALElementReader(this, elementKey);
        }

        public IETALElementReader Element(int elementKey) {
            // Formats with ETALFormatInfo.NumberFormat, the same invariant format ETALReader uses
            // for integer keys, so both paths reach the same record.
            return new ETALElementReader(this, elementKey.ToString(ETALFormatInfo.NumberFormat));
        }

        public string ElementKey(int index) {
            // Positional lookup: index is the record's place in the section, not its key.
            return DocumentReader.ReadElementKey(SectionName, index);
        }

        public bool KeyExists(string elementKey) {
            return DocumentReader.KeyExists(SectionName, elementKey);
        }
    }
}
