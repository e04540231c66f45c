namespace Melrevio.Common
{
    /// <summary>
    /// ARM license error class
    /// </summary>
    public class LicenseException : ARMException
    {
        /// <summary>
        /// Create exception with message
        /// </summary>
        /// <param name="message"></param>
        public LicenseException(string message) : base(message)
        {
        }
    }

}
