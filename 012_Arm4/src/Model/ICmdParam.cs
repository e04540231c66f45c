/*
 * Lets a command parameter give its encoded form as a byte list.
 */
using System.Collections.Generic;

namespace Arm4.Model
{
    public interface ICmdParam
    {
        List<byte> GetBytes();
    }
}
