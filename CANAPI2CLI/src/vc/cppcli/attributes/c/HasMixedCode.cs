/*
 * Declares a CppInlineNamespaceAttribute in each of several sibling namespaces; the types share a
 * name and shape but are distinct. Each can be applied only to an assembly, any number of times.
 * Its constructor discards the namespace name, so an applied instance holds no data.
 */
using System;

namespace vc.cppcli.attributes.c
{
    /// <summary>
    /// AllowMultiple lets one assembly carry several of these, one per namespace name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        /// <summary>
        /// The argument is not stored, so reflection over an applied instance cannot return it.
        /// </summary>
        public CppInlineNamespaceAttribute(string namespaceName) { }
    }
}

namespace vc.cppcli.attributes.d
{
    /// <summary>
    /// A separate type from the one above, so applying one does not count as applying the other.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string namespaceName) { }
    }
}

namespace vc.cppcli.attributes.e
{
    /// <summary>
    /// Reflection must ask for this namespace's own type to find instances applied with it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string namespaceName) { }
    }
}

namespace vc.cppcli.attributes.f
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string namespaceName) { }
    }
}

namespace vc.cppcli.attributes.h
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string namespaceName) { }
    }
}

namespace vc.cppcli.attributes.j
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string namespaceName) { }
    }
}

namespace vc.cppcli.attributes.k
{
    /// <summary>
    /// Same assembly-only, repeatable declaration as the others, under its own namespace.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string namespaceName) { }
    }
}

namespace vc.cppcli.attributes.m
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string namespaceName) { }
    }
}

namespace vc.cppcli.attributes.n
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string namespaceName) { }
    }
}

namespace vc.cppcli.attributes.o
{
    /// <summary>
    /// The name alone does not identify the type; its namespace must also be given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string namespaceName) { }
    }
}

namespace vc.cppcli.attributes.p
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string namespaceName) { }
    }
}

namespace vc.cppcli.attributes.q
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string namespaceName) { }
    }
}

namespace vc.cppcli.attributes.r
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        /// <summary>
        /// Like every constructor here, it ignores the name it receives.
        /// </summary>
        public CppInlineNamespaceAttribute(string namespaceName) { }
    }
}
