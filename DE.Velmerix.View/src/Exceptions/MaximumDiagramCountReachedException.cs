/*
 * Exception type carrying only a message and an optional inner exception, so callers can tell this
 * case apart by catching its type.
 */
namespace DE.Velmerix.View.Exceptions
{
    using System;

    public class MaximumDiagramCountReachedException : Exception
    {
        public MaximumDiagramCountReachedException() { }

        public MaximumDiagramCountReachedException(string message) : base(message) { }

        public MaximumDiagramCountReachedException(string message, Exception inner) : base(message, inner) { }
    }
}
