/*
 * Forms the root of every verifier chain: Verify forwards to CheckForMatch, and this base
 * CheckForMatch accepts anything with an empty message.
 */
using MementoMaster.Interfaces;

namespace IEC61850
{
    namespace Types
    {
        public class ValueVerifyer : IValueVerifyer
        {
            public virtual bool Verify(string value, out string message)
            {
                return CheckForMatch(value, out message);
            }
            /// <summary>
            /// value.ToString() throws NullReferenceException for a null object.
            /// </summary>
            public virtual bool Verify(object value, out string message)
            {
                return Verify(value.ToString(), out message);
            }
            public virtual bool CheckForMatch(string value, out string message)
            {
                message = string.Empty;
                return true;
            }
        }
    }
}
