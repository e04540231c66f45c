/*
 * Creates scheme elements from a persisted type name. The name is resolved as a class in
 * LogicSchemeObject's namespace inside the executing assembly, and the resolved Type is cached per
 * name.
 */
namespace LogicEditor.Graph
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Reflection;

    using LogicEditor.Graph.LogicElements;

    internal static class LogicSchemeElementFactory
    {
        #region static

        private static readonly string LogicElementsNamespace = typeof(LogicSchemeObject).Namespace;
        /// <summary>
        /// Caches each lookup per name. A name that resolved to no type is stored as null, so the
        /// assembly is not searched again for it.
        /// </summary>
        private static readonly Dictionary<string, Type> LogicElementsTypes = new Dictionary<string, Type>();

        public static LogicSchemeObject CreateLogicSchemeElement(string elementTypeNameForPersisting)
        {
            Type frameworkElementType;

            if (LogicElementsTypes.ContainsKey(elementTypeNameForPersisting))
            {
                frameworkElementType = LogicElementsTypes[elementTypeNameForPersisting];
            }
            else
            {
                var fullName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", LogicElementsNamespace, elementTypeNameForPersisting);
                frameworkElementType = Assembly.GetExecutingAssembly().GetType(fullName);
                LogicElementsTypes[elementTypeNameForPersisting] = frameworkElementType;
            }

            // Returns null for an unknown name. A type that is found needs a public parameterless
            // constructor for Activator.CreateInstance.
            return frameworkElementType != null ? (LogicSchemeObject)Activator.CreateInstance(frameworkElementType) : null;
        }

        #endregion
    }
}
