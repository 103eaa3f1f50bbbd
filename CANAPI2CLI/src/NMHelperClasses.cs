/*
 * Declares opaque native-marked structs whose only role is their byte size. Each has one private
 * placeholder field, and StructLayout Size pads the struct to the stated length. The blocks marked
 * UnsafeValueType are flagged as holding an unmanaged buffer that may overflow.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Size 37 exceeds the 8-byte field, so 29 more bytes are padded in. The other odd sizes below work
/// the same way.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 37)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock37
{
    private long _unused;
};

[StructLayout(LayoutKind.Sequential, Size = 43)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock43
{
    private long _unused;
};

[StructLayout(LayoutKind.Sequential, Size = 39)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock39
{
    private long _unused;
};

[StructLayout(LayoutKind.Sequential, Size = 42)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock42
{
    private long _unused;
};

[StructLayout(LayoutKind.Sequential, Size = 44)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeBlock44
{
    private long _unused;
};

[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock36
{
    private long _unused;
};

[StructLayout(LayoutKind.Sequential, Size = 35)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock35
{
    private long _unused;
};

[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock40
{
    private long _unused;
};

[StructLayout(LayoutKind.Sequential, Size = 47)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeBlock47
{
    private long _unused;
};

/// <summary>
/// The next five blocks use a 4-byte int placeholder and carry no UnsafeValueType flag.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct NativeBlock28A
{
    private int _unused;
};

[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct NativeBlock20A
{
    private int _unused;
};

/// <summary>
/// Same size as NativeBlock28A but a distinct type, so values of the two are not interchangeable.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct NativeBlock28B
{
    private int _unused;
};

[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct NativeBlock20B
{
    private int _unused;
};

[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct NativeBlock12
{
    private int _unused;
};

/// <summary>
/// 64 bytes in all. Declaring the 32-byte parameter struct inside it adds no bytes to this struct.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
internal struct EHExceptionRecord
{
    private long _unused;

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    [NativeCppClass]
    [CLSCompliant(false)]
    public struct EHParameters
    {
        private long _unused;
    }
}
