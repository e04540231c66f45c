using System.Collections.Generic;

namespace Arm4.Model
{
    // ReSharper disable once InconsistentNaming
    public interface ICmdParam
    {
        /// <summary>
        /// Returns the parameter's wire bytes in the order they are sent.
        /// </summary>
        List<byte> GetBytes();
    }
}
