using System;
using System.Runtime.InteropServices;

/// <summary>
/// The module's C++ memory helpers: zeroed unmanaged memory and its release (null is accepted).
/// </summary>
internal static unsafe partial class NativeMethods
{
    internal static void* @new(ulong size)
    {
        byte* memory = (byte*)Marshal.AllocHGlobal((IntPtr)(long)Math.Max(size, 1UL));
        for (ulong i = 0; i < size; i++)
        {
            memory[i] = 0;
        }
        return memory;
    }

    internal static void delete(void* memory, ulong size)
    {
        Marshal.FreeHGlobal((IntPtr)memory);
    }

    internal static void free(void* memory)
    {
        Marshal.FreeHGlobal((IntPtr)memory);
    }

    /// <summary>
    /// Builds the bridge in the given memory: it holds the managed adapter until Delete.
    /// </summary>
    internal static JalmeTia.AdapterBridge* ConstructAdapterBridge(JalmeTia.AdapterBridge* memory, JalmeTia.ObjectAdapter owner)
    {
        memory->Owner = GCHandle.ToIntPtr(GCHandle.Alloc(owner));
        return memory;
    }
}
