using System;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Marks an algorithm that exchanges the data of one component type, with the format
    /// options it adds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
    internal sealed class DataExchangeAlgorithmAttribute : Attribute
    {
        public Type ComponentType { get; }
        public CzgOptions Options { get; }

        public DataExchangeAlgorithmAttribute(Type componentType, CzgOptions options)
        {
            ComponentType = componentType;
            Options = options;
        }
    }
}
