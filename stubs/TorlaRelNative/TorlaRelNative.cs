// Stand-in for the native parts of the TorlaRel RPC engine that JalmeTia binds (it cannot be had here),
// compiled into JalmeTia: the engine's records, in their sizes, and the buffer, blob and size functions,
// working in unmanaged memory.
using System;
using System.Runtime.InteropServices;

namespace TorlaRel
{
    /// <summary>A byte buffer: data, logical size and capacity (24 bytes).</summary>
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct Buffer
    {
        public byte* Data;
        public ulong Size;
        public ulong Capacity;
    }

    /// <summary>A blob of bytes owned by the engine (32 bytes).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    internal unsafe struct Blob
    {
        public byte* Data;
        public ulong Size;
    }

    /// <summary>Lookup of an object: its name, then its type (48 bytes).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 48)]
    internal unsafe struct LookupInfo
    {
        public sbyte* ObjectName;
        public sbyte* Type;
    }

    /// <summary>The header all messages start with: the message's tag.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MsgHeader
    {
        public uint Tag;
    }

    internal struct ProtocolEngine
    {
        /// <summary>The size of the engine's call request record, as its marshaller counts it.</summary>
        public const uint MsgCallRequestSize = 32;
    }
}

internal static unsafe partial class NativeMethods
{
    internal static void DestroyBlob(TorlaRel.Blob* blob)
    {
        Marshal.FreeHGlobal((IntPtr)blob->Data);
        blob->Data = null;
        blob->Size = 0;
    }

    internal static void DestroyBuffer(TorlaRel.Buffer* buffer)
    {
        Marshal.FreeHGlobal((IntPtr)buffer->Data);
        *buffer = default(TorlaRel.Buffer);
    }

    /// <summary>
    /// Grows the buffer to at least capacity bytes, keeping its content; 0 on success, -1 when the memory
    /// cannot be had.
    /// </summary>
    internal static int BufferReserveCapacity(TorlaRel.Buffer* buffer, ulong capacity)
    {
        if (capacity <= buffer->Capacity)
        {
            return 0;
        }
        try
        {
            buffer->Data = (byte*)(buffer->Data == null ? Marshal.AllocHGlobal((IntPtr)(long)capacity) : Marshal.ReAllocHGlobal((IntPtr)buffer->Data, (IntPtr)(long)capacity));
        }
        catch (OutOfMemoryException)
        {
            return -1;
        }
        buffer->Capacity = capacity;
        return 0;
    }

    /// <summary>
    /// Sets the logical size; the capacity grows where the size needs it.
    /// </summary>
    internal static void BufferSetSize(TorlaRel.Buffer* buffer, ulong size)
    {
        if (BufferReserveCapacity(buffer, size) != 0)
        {
            throw new OutOfMemoryException();
        }
        buffer->Size = size;
    }

    /// <summary>
    /// Drops the first numberOfBytes bytes, moving the rest to the front.
    /// </summary>
    internal static void BufferPopFront(TorlaRel.Buffer* buffer, ulong numberOfBytes)
    {
        ulong removed = Math.Min(numberOfBytes, buffer->Size);
        System.Buffer.MemoryCopy(buffer->Data + removed, buffer->Data, buffer->Capacity, buffer->Size - removed);
        buffer->Size -= removed;
    }

    internal static uint GetMsgCallRequestSize(TorlaRel.ProtocolEngine* protocolEngine)
    {
        if (protocolEngine == null)
        {
            throw new NullReferenceException();
        }
        return TorlaRel.ProtocolEngine.MsgCallRequestSize;
    }
}
