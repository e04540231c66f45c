/*
 * Declares the delegate shape for a check on a string value that returns a Boolean result and
 * passes back a message through an out parameter.
 */
using System;


namespace IEC61850.Types
{
    internal delegate Boolean VerifyDelegate(string value, out string message);

}
