/*
 * Defines the exceptions thrown on the module load path, and both forward their message, inner
 * exception and serialization data to System.Exception unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace b
{
	[Serializable]
	internal class Exception : System.Exception
	{
		protected Exception(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public Exception(string message, System.Exception innerException)
			: base(message, innerException)
		{
		}

		public Exception(string message)
			: base(message)
		{
		}
	}

	[Serializable]
	internal class ModuleLoadException : System.Exception
	{
		/// <summary>
		/// Same text that Module1.ey passes when a second failure occurs while undoing a failed
		/// load.
		/// </summary>
		public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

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
