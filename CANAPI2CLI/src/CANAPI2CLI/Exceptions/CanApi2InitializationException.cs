/*
 * Wraps a CanApi2 construction failure under one fixed message; the parameterless form leaves
 * InnerException null.
 */
using System;

namespace CANAPI2CLI.Exceptions
{
    public class CanApi2InitializationException : Exception
    {
        public CanApi2InitializationException(Exception pInnerException) 
            : base("Initialization failed. See inner exception.", pInnerException) { }

        public CanApi2InitializationException() 
            : this(null) { }
    }
}
