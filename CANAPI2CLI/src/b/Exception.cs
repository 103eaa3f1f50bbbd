/*
 * A serializable System.Exception subtype whose constructors each forward their arguments
 * unchanged to the base class.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace b
{
    [Serializable]
    internal class Exception : System.Exception
    {
        protected Exception(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public Exception(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        public Exception(string message)
            : base(message)
        {
        }
    }
}
