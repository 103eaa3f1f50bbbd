/*
 * Defines two integer enumerations: status codes with fixed numeric values, and a selector for the
 * send buffer, the receive buffer or both. Because each status has an explicit value, a raw
 * integer code can be cast straight to CanApi2Status.
 */
namespace CANAPI2CLI.Enumerations
{
    /// <summary>
    /// Codes are grouped by hundreds: 0x64 is 100, 0xC8 is 200 and 0x12C is 300. Casting an
    /// unlisted number still succeeds, but Enum.IsDefined returns false for it.
    /// </summary>
    public enum CanApi2Status
    {
        Success = (0x00000000),
        InvalidInitReference = (0x00000003),
        OutOfMemory = (0x00000005),
        ChannelNotOpened = (0x00000006),
        InvalidParameter = (0x0000000A),
        LibraryHandleNotClosed = (0x00000064),
        LibraryNotFound = (0x00000065),
        LibraryAlreadyRegistered = (0x00000066),
        LibraryInvalid = (0x00000067),
        LibraryCorrupted = (0x00000068),
        OperationNotSupported = (0x00000069),
        NoChannelsFound = (0x000000C8),
        ChannelNotFound = (0x000000C9),
        ChannelNotOnBus = (0x000000CA),
        ChannelAlreadyOnBus = (0x000000CB),
        ChannelAlreadyInUse = (0x000000CC),
        ChannelNotAccessible = (0x000000CD),
        ZeroTimePointNotSet = (0x000000CE),
        CanBusNotConfigured = (0x0000012C),
        CanConfigurationError = (0x00000136),
        HandleNotValid = (0x00000190),
        MessageTimeOut = (0x000001F4),
        NoMessageFound = (0x000001F5),
        TransmitBufferOverflow = (0x000001F6),
        DeviceInternalError = (0x00000258),
        DeviceCantHandleMoreChannels = (0x00000259),
        DeviceDriverConflict = (0x0000025A),
        DeviceNotFound = (0x0000025B),
        ConfigNotSupported = (0x0000025C),
        DeviceConfigNotSupported = (0x0000025D),
        DeviceNotInitialized = (0x0000025E),
        TimestampAdapted = (0x000002BC),
        QueueCantBeFlushed = (0x00000320),
        UnknownError = (0x00000321)
    }
    public enum BufferType
    {
        /// <summary>
        /// Being zero, Both is what an unset BufferType field holds.
        /// </summary>
        Both = 0,   // TX + RX
        Send = 1,   // TX
        Receive = 2     // RX
    }
}
