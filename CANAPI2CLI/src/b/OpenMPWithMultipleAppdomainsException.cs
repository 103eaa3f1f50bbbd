/*
 * A serializable exception with only a parameterless constructor and a deserialization
 * constructor, so its message is the base default.
 */
using System;
using System.Runtime.Serialization;

namespace b
{
    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException : System.Exception
    {
        protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public OpenMPWithMultipleAppdomainsException()
        {
        }
    }
}
