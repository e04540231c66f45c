namespace MementoMaster.Interfaces
{
    /// <summary>
    /// Describes a verifier to check value before will be setted to object.
    /// Could be used in constructions of value's type into another designers.
    /// </summary>
    /// <param name="value">Arbitrary value to check.</param>
    /// <param name="message">Error message if any issue was detected.</param>
    /// <returns>True if no error was detected.</returns>
    public delegate bool VerifyDelegate(object value, out string message);
    
    /// <summary>
    /// Described an implementer of value checker.
    /// </summary>
    public interface IValueVerifyer
    {
        /// <summary>
        /// On failure, message carries the reason shown to the user.
        /// </summary>
        bool Verify(object value, out string message);
    }
}
