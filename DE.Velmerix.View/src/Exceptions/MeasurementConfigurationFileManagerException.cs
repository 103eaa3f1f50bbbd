/*
 * Exception type with no data of its own; its three constructors pass nothing, a message, or a
 * message and inner exception to the base.
 */
namespace DE.Velmerix.View.Exceptions
{
    using System;

    public class MeasurementConfigurationFileManagerException : Exception
    {
        public MeasurementConfigurationFileManagerException() { }

        public MeasurementConfigurationFileManagerException(string message) : base(message) { }

        public MeasurementConfigurationFileManagerException(string message, Exception inner) : base(message, inner) { }
    }
}
