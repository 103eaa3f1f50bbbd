/*
 * Exception type carrying only a message and an optional inner exception, so callers can tell this
 * case apart by catching its type.
 */
namespace DE.Velmerix.View.Exceptions
{
    using System;

    public class MaximumChannelCountReachedException : Exception
    {
        public MaximumChannelCountReachedException() { }

        public MaximumChannelCountReachedException(string message) : base(message) { }

        public MaximumChannelCountReachedException(string message, Exception inner) : base(message, inner) { }
    }
}
