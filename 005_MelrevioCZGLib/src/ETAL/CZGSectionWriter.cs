/*
 * Binds a section name to an IETALWriter and hands out CZGElementWriter instances for keys within
 * that section; it writes nothing itself.
 */
using System.Globalization;

namespace Melrevio.CZGLib.ETAL
{
    internal class CZGSectionWriter : IETALSectionWriter
    {
        public IETALWriter DocumentWriter { get; private set; }
        public string SectionName { get; private set; }

        public CZGSectionWriter(IETALWriter etalWriter, string componentName)
        {
            DocumentWriter = etalWriter;
            SectionName = componentName;
        }

        public IETALElementWriter WriteElement(string elementKey) {
            return new CZGElementWriter(this, elementKey);
        }

        /// <summary>
        /// Integer keys are formatted with the invariant culture, so key 12 becomes "12" under any
        /// current culture.
        /// </summary>
        public IETALElementWriter WriteElement(int elementKey) {
            return WriteElement(elementKey.ToString(CultureInfo.InvariantCulture));
        }
    }
}
