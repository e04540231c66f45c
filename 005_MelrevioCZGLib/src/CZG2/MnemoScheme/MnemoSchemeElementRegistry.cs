/*
 * Maps string identifiers to mnemo-scheme element classes in both directions:
 * CreateElementInstance turns an identifier into a new element, and GetElementTypeId turns an
 * element back into an identifier. Both first use the fixed dictionary filled by the static
 * constructor. When that fails, they fall back to the bare class name inside the namespace of
 * MnemoSchemeElement. So an unregistered class yields its short type name, and
 * CreateElementInstance can resolve that name again through Type.GetType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;

namespace Melrevio.CZGLib.CZG2.MnemoScheme
{
    /// <summary>
    /// Класс для создания элементов мнемосхемы по идентификатору
    /// </summary>
    public static class MnemoSchemeElementRegistry
    {
        /// <summary>
        /// Словарь поддерживаемых типов элементов мнемосхем
        /// </summary>
        private static readonly Dictionary<string, Type> _mnemoSchemeElementTypes = new Dictionary<string, Type>();

        /// <summary>
        /// Each identifier may appear only once, since Dictionary.Add throws on a duplicate key.
        /// "LinkLine" is the one entry whose identifier differs from its class name (LineElement).
        /// </summary>
        static MnemoSchemeElementRegistry()
        {
            _mnemoSchemeElementTypes.Add("Generator", typeof(GeneratorElement));
            _mnemoSchemeElementTypes.Add("Switch", typeof(SwitchElement));
            _mnemoSchemeElementTypes.Add("Breaker", typeof(BreakerElement));
            _mnemoSchemeElementTypes.Add("Bus", typeof(BusElement));
            _mnemoSchemeElementTypes.Add("LinkLine", typeof(LineElement));
            _mnemoSchemeElementTypes.Add("Label", typeof(LabelElement));
            _mnemoSchemeElementTypes.Add("Measure", typeof(MeasureElement));
            _mnemoSchemeElementTypes.Add("Ground", typeof(GroundElement));
            _mnemoSchemeElementTypes.Add("Arrow", typeof(ArrowElement));
        }

        /// <summary>
        /// Пространство имен с элементами мнемосхемы
        /// </summary>
        private static readonly string MnemoeSchemeElementsNamespaceName = typeof(MnemoSchemeElement).Namespace;


        /// <summary>
        /// Метод создания экземпляра класса графического элемента по заданному идентификатору
        /// </summary>
        /// <param name="elementTypeId"> Идентификатор создаваемого элемента </param>
        public static MnemoSchemeElement CreateElementInstance(string elementTypeId)
        {
            // A null identifier makes ContainsKey throw ArgumentNullException rather than return
            // null.
            if (_mnemoSchemeElementTypes.ContainsKey(elementTypeId))
            {
                var mnemoElementType = _mnemoSchemeElementTypes[elementTypeId];
                // Registered types must derive from MnemoSchemeElement and have a public
                // parameterless constructor, or this cast or activation fails.
                return (MnemoSchemeElement)Activator.CreateInstance(mnemoElementType);
            }
            
            // Fallback for unregistered identifiers, e.g. "Foo" becomes "<namespace of
            // MnemoSchemeElement>.Foo". With no assembly name, Type.GetType searches only the
            // executing assembly and the core library.
            var typeName = $"{MnemoeSchemeElementsNamespaceName}.{elementTypeId}";
            var type = Type.GetType(typeName);
            if (type != null)
                return (MnemoSchemeElement)Activator.CreateInstance(type);

            // Null means neither the dictionary nor the namespace lookup knew the identifier, so
            // callers must check the result.
            return null;
        }

        /// <summary>
        /// Метод получения идентификатора заданного элемента мнемосхемы
        /// </summary>
        /// <param name="mnemoSchemeElement"> Элемент для определения идентификатора </param>
        public static string GetElementTypeId(MnemoSchemeElement mnemoSchemeElement)
        {
            if (mnemoSchemeElement == null)
                throw new ArgumentNullException(nameof(mnemoSchemeElement));

            var elementType = mnemoSchemeElement.GetType();

            // Reverse lookup by linear scan with exact type equality, so a subclass of a
            // registered type is not matched and falls through to its own name.
            var valueKey = _mnemoSchemeElementTypes.Keys.FirstOrDefault(item => _mnemoSchemeElementTypes[item] == elementType);

            if (valueKey != null)
                return valueKey;

            // Returns the short name without namespace, the same form that CreateElementInstance
            // prefixes with the namespace.
            return mnemoSchemeElement.GetType().Name;
        }
    }
}
