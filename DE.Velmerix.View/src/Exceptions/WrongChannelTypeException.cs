/*
 * Exception type carrying only a message and an optional inner exception; callers distinguish it
 * by its type alone.
 */
namespace DE.Velmerix.View.Exceptions
{
    using System;

    public class WrongChannelTypeException : Exception
    {
        public WrongChannelTypeException() { }

        public WrongChannelTypeException(string message) : base(message) { }

        public WrongChannelTypeException(string message, Exception inner) : base(message, inner) { }
    }
}
