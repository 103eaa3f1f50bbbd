/*
 * Exception type that adds no fields; it is built empty, with a message, or with a message
 * wrapping an inner exception.
 */
namespace DE.Velmerix.View.Exceptions
{
    using System;

    public class ContentModifiedByUserException : Exception
    {
        public ContentModifiedByUserException() { }

        public ContentModifiedByUserException(string message) : base(message) { }

        public ContentModifiedByUserException(string message,Exception inner) : base(message, inner) { }
    }
}
