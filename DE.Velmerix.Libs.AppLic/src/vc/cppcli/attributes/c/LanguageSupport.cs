/*
 * Declares marker types with no behaviour: the CppInlineNamespaceAttribute classes take a string
 * and discard it, and the IsChar8_t, IsChar16_t and IsChar32_t classes have only empty
 * constructors. Types sharing a name sit in separate namespaces, so their full names differ.
 */
using System;

namespace vc.cppcli.attributes.c
{
	/// <summary>
	/// Assembly-level and repeatable, and the constructor argument is not kept in any field or
	/// property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	internal class CppInlineNamespaceAttribute : Attribute
	{
		public CppInlineNamespaceAttribute(string a)
		{
		}
	}
}

namespace vc.cppcli.modopts
{
	internal class IsChar16_t
	{
		public IsChar16_t()
		{
		}
	}

	internal class IsChar32_t
	{
		public IsChar32_t()
		{
		}
	}
}

namespace vc.cppcli.attributes.d
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	internal class CppInlineNamespaceAttribute : Attribute
	{
		public CppInlineNamespaceAttribute(string a)
		{
		}
	}
}

namespace vc.cppcli.attributes.h
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	internal class CppInlineNamespaceAttribute : Attribute
	{
		public CppInlineNamespaceAttribute(string a)
		{
		}
	}
}

namespace vc.cppcli.modopts.h
{
	internal class IsChar8_t
	{
		public IsChar8_t()
		{
		}
	}

	internal class IsChar16_t
	{
		public IsChar16_t()
		{
		}
	}

	internal class IsChar32_t
	{
		public IsChar32_t()
		{
		}
	}
}
