/*
 * A serializable exception whose message and inner-exception constructors forward to
 * System.Exception. The Nested constant is fixed text about a second exception that follows the
 * one that stopped a module from loading.
 */
using System;
using System.Runtime.Serialization;

namespace b
{
    [Serializable]
    internal class ModuleLoadException : System.Exception
    {
        public const string Nested =
            "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public ModuleLoadException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        public ModuleLoadException(string message)
            : base(message)
        {
        }
    }
}
