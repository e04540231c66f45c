namespace MementoMaster.Interfaces
{
    /// <summary>
    /// Describes an oblect that have some value to store and work with it in code.
    /// </summary>
    /// <typeparam name="T">Type of value.</typeparam>
    public interface IParameter<T>: IParameter, IChangeble
    {
        /// <summary>
        /// Parameter's value.
        /// </summary>
        T Value { get; }
    }

    /// <summary>
    /// Describes an oblect that have some value to store and work with it in code.
    /// </summary>
    public interface IParameter
    {
        /// <summary>
        /// Name of this parameter.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Returns empty string if everything is OK, if not - returns details about error.
        /// </summary>
        string Verify();
    }
}
