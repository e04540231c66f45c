using System;

namespace MementoMaster.Interfaces
{
    /// <summary>
    /// Base verifier that accepts everything; subclasses override CheckForMatch to add a rule, and
    /// both Verify overloads route there.
    /// </summary>
    public abstract class ValueVerifyer: IValueVerifyer
    {
        /// <summary>
        /// Checks the value.
        /// Returns true, when check is success.
        /// Overrides the variable message, if returns false.
        /// </summary>
        public virtual bool Verify(string value, out string message)
        {
            return CheckForMatch(value, out message);
        }
        
        public virtual bool Verify(object value, out string message)
        {
            // The object overload reduces the value to its string form, so a null value throws
            // here rather than reaching CheckForMatch.
            return Verify(value.ToString(), out message);
        }

        public virtual bool CheckForMatch(string value, out string message)
        {
            // The message is always assigned because it is an out parameter, even on success.
            message = String.Empty;
            return true;
        }
    }
}
