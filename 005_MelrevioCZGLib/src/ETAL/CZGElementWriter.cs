/*
 * Writes the parameters of one element of one section through a shared IETALWriter. It copies the
 * document writer and section name from the section writer at construction and keeps the element
 * key, so each call forwards to DocumentWriter with the same section and key plus its own index or
 * name. Each write method returns this, so calls on one element can be chained, and WriteElement
 * moves the chain on to another element of the same section.
 */
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.ETAL
{
    internal class CZGElementWriter : IETALElementWriter
    {
        public IETALWriter DocumentWriter { get; private set; }
        public string SectionName { get; private set; }
        public string ElementKey { get; private set; }

        /// <summary>
        /// Only DocumentWriter and SectionName are copied from the section writer; the section
        /// writer itself is not referenced afterwards.
        /// </summary>
        public CZGElementWriter(IETALSectionWriter componentWriter, string elementKey) {
            DocumentWriter = componentWriter.DocumentWriter;
            SectionName = componentWriter.SectionName;
            ElementKey = elementKey;
        }

        public IETALElementWriter WriteParameter(int paramIndex, string paramValue) {
            DocumentWriter.WriteElementParameter(SectionName, ElementKey, paramIndex, paramValue);
            return this;
        }

        public IETALElementWriter WriteParameter(int paramIndex, int paramValue) {
            DocumentWriter.WriteElementParameter(SectionName, ElementKey, paramIndex, paramValue);
            return this;
        }

        /// <summary>
        /// A pricesion of 0 selects the overload without a precision argument, which leaves
        /// formatting to the document writer's default; any other value, including a negative one,
        /// is passed on.
        /// </summary>
        public IETALElementWriter WriteParameter(int paramIndex, double paramValue, int pricesion = 0) {
            if (pricesion == 0)
                DocumentWriter.WriteElementParameter(SectionName, ElementKey, paramIndex, paramValue);
            else
                DocumentWriter.WriteElementParameter(SectionName, ElementKey, paramIndex, paramValue, pricesion);
            return this;
        }

        public IETALElementWriter WriteParameter(int paramIndex, bool paramValue) {
            DocumentWriter.WriteElementParameter(SectionName, ElementKey, paramIndex, paramValue);
            return this;
        }

        public IETALElementWriter WriteParameter(int paramIndex, object paramValue) {
            DocumentWriter.WriteElementParameter(SectionName, ElementKey, paramIndex, paramValue);
            return this;
        }

        /// <summary>
        /// Returns a new writer for another key in the same section, so a chain can continue with a
        /// different element; this writer remains usable.
        /// </summary>
        public IETALElementWriter WriteElement(string elementKey) {
            return DocumentWriter.WriteSection(SectionName).WriteElement(elementKey);
        }

        public IETALElementWriter WriteElement(int elementKey) {
            return DocumentWriter.WriteSection(SectionName).WriteElement(elementKey);
        }

        public IETALElementWriter WriteNamedParameter(string parameterName, int paramValue) {
            DocumentWriter.WriteElementNamedParameter(SectionName, ElementKey, parameterName, paramValue);
            return this;
        }

        public IETALElementWriter WriteNamedParameter(string parameterName, string paramValue) {
            DocumentWriter.WriteElementNamedParameter(SectionName, ElementKey, parameterName, paramValue);
            return this;
        }

        /// <summary>
        /// Routes through WriteElementNamedParameterToResource, which adds subKey to the section
        /// and key, instead of the inline WriteElementNamedParameter.
        /// </summary>
        public IETALElementWriter WriteNamedParameterToResource(int subKey, string parameterName, string paramValue) {
            DocumentWriter.WriteElementNamedParameterToResource(SectionName, ElementKey, subKey, parameterName, paramValue);
            return this;
        }

        public IETALElementWriter WriteNamedParameterToResource(int subKey, LangStringParameter paramValue) {
            DocumentWriter.WriteElementNamedParameterToResource(SectionName, ElementKey, subKey, paramValue);
            return this;
        }

        public IETALElementWriter WriteParameter(int paramIndex, uint paramValue)
        {
            DocumentWriter.WriteElementParameter(SectionName, ElementKey, paramIndex, paramValue);
            return this;
        }
    }
}
