using System.Runtime.InteropServices;

// Native types of the CANAPI2 driver API and the C++ runtime helpers the module's glue calls.

internal enum _eInterfaceType
{
    eINTERFACE_TYPE_INVALID = 0
}

/// <summary>
/// The driver's status codes; the same numbers as CANAPI2CLI.Enumerations.CanApi2Status.
/// </summary>
internal enum _CA2_STATUS
{
    CA2_STATUS_SUCCESS = 0x00000000,
    CA2_STATUS_INVALID_PARAMETER = 0x0000000A,
    CA2_STATUS_LIBRARY_NOT_FOUND = 0x00000065,
    CA2_STATUS_LIBRARY_ALREADY_REGISTERED = 0x00000066,
    CA2_STATUS_CHANNEL_NOT_FOUND = 0x000000C9,
    CA2_STATUS_CHANNEL_NOT_ON_BUS = 0x000000CA,
    CA2_STATUS_CHANNEL_ALREADY_ON_BUS = 0x000000CB,
    CA2_STATUS_CAN_BUS_NOT_CONFIGURED = 0x0000012C,
    CA2_STATUS_HANDLE_NOT_VALID = 0x00000190,
    CA2_STATUS_UNKNOWN_ERROR = 0x00000321
}

/// <summary>
/// The same numbers as CANAPI2CLI.Enumerations.BufferType.
/// </summary>
internal enum _CA2_BUFFER_TYPE
{
    CA2_BUFFER_BOTH = 0,
    CA2_BUFFER_TX = 1,
    CA2_BUFFER_RX = 2
}

internal static unsafe partial class Module1
{
    /// <summary>
    /// delete[] of a buffer from Marshal.AllocHGlobal.
    /// </summary>
    internal static void deleteArray(sbyte* p)
    {
        Marshal.FreeHGlobal((System.IntPtr)p);
    }

    internal static void __ExceptionPtrCopy(std.exception_ptr* destination, std.exception_ptr* source)
    {
        *destination = *source;
    }

    internal static void __ExceptionPtrDestroy(std.exception_ptr* pointer)
    {
        *pointer = default(std.exception_ptr);
    }
}
