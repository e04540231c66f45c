/*
 * Declares a contract with a single Copy method that receives another ICopying instance.
 */
namespace HFTransceiverClasses
{
    public interface ICopying
    {
        void Copy(ICopying obj);
    }
}
