/*
 * Exception type with no data of its own, built empty, with a message, or with a message and an
 * inner exception.
 */
namespace DE.Velmerix.View.Exceptions
{
    using System;

    public class ChannelAlreadyExistException : Exception
    {
        public ChannelAlreadyExistException() { }

        public ChannelAlreadyExistException(string message) : base(message) { }

        public ChannelAlreadyExistException(string message, Exception inner) : base(message, inner) { }
    }
}
