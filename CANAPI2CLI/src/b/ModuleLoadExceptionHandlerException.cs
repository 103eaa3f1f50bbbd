/*
 * Extends ModuleLoadException with a nested exception alongside the inner one, and ToString prints
 * both in a framed report. The nested exception survives serialization under the key
 * "NestedException", which GetObjectData writes and the serialization constructor reads back.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

namespace b
{
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// The placeholders hold: {0} the type, {1} the message, {2} the inner exception text and
        /// {3} the nested exception text. Start and end markers fence each section.
        /// </summary>
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
        private System.Exception nestedException;

        public System.Exception NestedException
        {
            get { return nestedException; }
            set { nestedException = value; }
        }

        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // This key must match the one written in GetObjectData, or deserialization fails to
            // find the value.
            NestedException = (System.Exception) info.GetValue("NestedException", typeof (System.Exception));
        }

        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException,
            System.Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public override string ToString()
        {
            // A null message, inner exception or nested exception prints as an empty string. For
            // example, with no nested exception, the nested section is empty between its markers.
            return string.Format(formatString, GetType(), Message ?? string.Empty,
                InnerException != null ? InnerException.ToString() : string.Empty,
                NestedException != null ? NestedException.ToString() : string.Empty);
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("NestedException", NestedException, typeof (System.Exception));
        }
    }
}
