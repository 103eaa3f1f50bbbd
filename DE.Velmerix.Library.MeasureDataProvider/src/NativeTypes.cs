using System.Runtime.InteropServices;

namespace DE.Velmerix.Library.MeasureDataProvider;

/// <summary>
/// General information of a measurement configuration; 436 bytes, as MeasurementSystemParameters frees it.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct tagMeasurementConfiguration
{
    public fixed sbyte ConfigurationName[428];
    public int SchemaVersion;
    public int ConfigurationState;
}

public enum tagDataSourceType
{
    CanBus = 1,
    CanTrace = 2,
    XCPGateway = 3
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct tagDataSourceConfiguration
{
    public tagDataSourceType DataSourceType;
    public int Library;
    public byte UseBoaAdapterLib;
    public fixed sbyte AdapterName[256];
    public fixed sbyte TraceFile[260];
    public uint FirstDevice;
    public uint DeviceCount;
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct tagDeviceConfiguration
{
    public uint DataSourceIndex;
    public fixed sbyte DisplayName[256];
    public uint FirstChannel;
    public uint ChannelCount;
}

public enum tagChannelType
{
    MessageBased = 0,
    MemoryVariableBased = 1
}

[StructLayout(LayoutKind.Sequential)]
public unsafe struct tagChannelConfiguration
{
    public fixed sbyte ChannelId[256];
    public uint DeviceIndex;
    public tagChannelType ChannelType;
    /// <summary>Microseconds per message of a message based channel.</summary>
    public uint MessageRate;
    public uint EventChannelNumber;
    public double YMinimum;
    public double YMaximum;
}

[StructLayout(LayoutKind.Sequential)]
public struct tagDefinedDaq
{
    public uint DataSourceIndex;
    public uint DaqListNumber;
    public uint EventChannelNumber;
}

[StructLayout(LayoutKind.Sequential)]
public struct tagDefinedEvent
{
    public uint DataSourceIndex;
    public uint EventChannelNumber;
    public uint EventChannelTimeCycle;
    /// <summary>Milliseconds per cycle unit.</summary>
    public double EventChannelTimeUnit;
}

/// <summary>
/// One measured value: nanoseconds since the start of the data delivery and the value.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct tagMeasureValue
{
    public ulong Ticks;
    public double Value;
}
