/*
 * Defines the exception type for these services, with the usual message and inner-exception
 * constructors plus the protected serialization constructor that lets a [Serializable] instance be
 * rebuilt from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Melrevio.CzgServices
{
    [Serializable]
    public class CzgServiceException : Exception
    {
        public CzgServiceException()
        {
        }

        public CzgServiceException(string message) : base(message)
        {
        }

        public CzgServiceException(string message, Exception inner) : base(message, inner)
        {
        }

        protected CzgServiceException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

    }
}
