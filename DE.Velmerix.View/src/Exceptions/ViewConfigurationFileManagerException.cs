/*
 * Exception type with no data of its own, built empty, with a message, or with a message and an
 * inner exception.
 */
namespace DE.Velmerix.View.Exceptions
{
    using System;

    public class ViewConfigurationFileManagerException : Exception
    {
        public ViewConfigurationFileManagerException() { }

        public ViewConfigurationFileManagerException(string message) : base(message) { }

        public ViewConfigurationFileManagerException(string message, Exception inner) : base(message, inner) { }
    }
}
