using System;

namespace DE.Velmerix.Library.MeasureDataProvider;

/// <summary>
/// Holds the native buffers that describe one measurement setup, each paired with its element
/// count. Every pointer starts null and is freed and reset to null in FreeNativeBuffers, so
/// disposing twice does not free twice.
/// </summary>
public class MeasurementSystemParameters : IDisposable
{
    private unsafe tagMeasurementConfiguration* measurementDescription;

    private uint dataSourceCount;

    private unsafe tagDataSourceConfiguration* dataSources;

    private unsafe tagDefinedDaq* definedDaqs;

    private uint daqCount;

    private unsafe tagDefinedEvent* definedEvents;

    private uint eventCount;

    private uint deviceCount;

    private unsafe tagDeviceConfiguration* devices;

    private uint channelCount;

    private unsafe tagChannelConfiguration* channels;

    private uint viewCfgSize;

    private unsafe byte* viewCfg;

    public unsafe MeasurementSystemParameters()
    {
        this.measurementDescription = (tagMeasurementConfiguration*)null;
        this.dataSourceCount = 0U;
        this.dataSources = (tagDataSourceConfiguration*)null;
        this.daqCount = 0U;
        this.definedDaqs = (tagDefinedDaq*)null;
        this.eventCount = 0U;
        this.definedEvents = (tagDefinedEvent*)null;
        this.deviceCount = 0U;
        this.devices = (tagDeviceConfiguration*)null;
        this.channelCount = 0U;
        this.channels = (tagChannelConfiguration*)null;
        this.viewCfgSize = 0U;
        this.viewCfg = (byte*)null;
    }

    /// <summary>
    /// Allocates zeroed buffers for the numbers a validation counted: the configuration block with the
    /// sized new that FreeNativeBuffers deletes, every array with the array new that it frees with de.
    /// </summary>
    public unsafe Result Allocate(MeasurementSystemParameterCounter counter)
    {
        try
        {
            this.measurementDescription = (tagMeasurementConfiguration*)Module1.@new(436UL);
            this.dataSourceCount = counter.DataSourceCount;
            this.dataSources = (tagDataSourceConfiguration*)Module1.na((ulong)(counter.DataSourceCount * sizeof(tagDataSourceConfiguration)));
            this.daqCount = counter.DefinedDaqCount;
            this.definedDaqs = (tagDefinedDaq*)Module1.na((ulong)(counter.DefinedDaqCount * sizeof(tagDefinedDaq)));
            this.eventCount = counter.DefinedEventCount;
            this.definedEvents = (tagDefinedEvent*)Module1.na((ulong)(counter.DefinedEventCount * sizeof(tagDefinedEvent)));
            this.deviceCount = counter.DeviceCount;
            this.devices = (tagDeviceConfiguration*)Module1.na((ulong)(counter.DeviceCount * sizeof(tagDeviceConfiguration)));
            this.channelCount = counter.ChannelCount;
            this.channels = (tagChannelConfiguration*)Module1.na((ulong)(counter.ChannelCount * sizeof(tagChannelConfiguration)));
        }
        catch (OutOfMemoryException)
        {
            this.FreeNativeBuffers();
            return Result.NotEnoughMemory;
        }
        return Result.OK;
    }

    /// <summary>
    /// Each pointer is checked before release and set to null afterwards, so this may run on a
    /// partly filled instance or more than once.
    /// </summary>
    private unsafe void FreeNativeBuffers()
    {
        if (this.measurementDescription != null)
        {
            // The configuration block is released through a sized delete of 436 bytes, while the
            // other buffers use a different release call, so each buffer has to be freed the same
            // way it was allocated.
            Module1.delete((void*)this.measurementDescription, 436UL);
            this.measurementDescription = (tagMeasurementConfiguration*)null;
        }
        if (this.dataSources != null)
        {
            Module1.de((void*)this.dataSources);
            this.dataSources = (tagDataSourceConfiguration*)null;
        }
        if (this.definedDaqs != null)
        {
            Module1.de((void*)this.definedDaqs);
            this.definedDaqs = (tagDefinedDaq*)null;
        }
        if (this.definedEvents != null)
        {
            Module1.de((void*)this.definedEvents);
            this.definedEvents = (tagDefinedEvent*)null;
        }
        if (this.devices != null)
        {
            Module1.de((void*)this.devices);
            this.devices = (tagDeviceConfiguration*)null;
        }
        if (this.channels != null)
        {
            Module1.de((void*)this.channels);
            this.channels = (tagChannelConfiguration*)null;
        }
        if (this.viewCfg != null)
        {
            Module1.de((void*)this.viewCfg);
            this.viewCfg = (byte*)null;
        }
    }

    /// <summary>
    /// The returned pointers stay owned by this instance and become invalid once Dispose runs.
    /// </summary>
    public unsafe tagMeasurementConfiguration* MeasurementDescription
    {
        get
        {
            tagMeasurementConfiguration* num = this.measurementDescription;
            return num;
        }
    }

    public uint DataSourceCount
    {
        get
        {
            uint num = this.dataSourceCount;
            return num;
        }
    }

    public unsafe tagDataSourceConfiguration* DataSources
    {
        get
        {
            tagDataSourceConfiguration* num = this.dataSources;
            return num;
        }
    }

    public uint DeviceCount
    {
        get
        {
            uint num = this.deviceCount;
            return num;
        }
    }

    public unsafe tagDeviceConfiguration* Devices
    {
        get
        {
            tagDeviceConfiguration* num = this.devices;
            return num;
        }
    }

    public uint ChannelCount
    {
        get
        {
            uint num = this.channelCount;
            return num;
        }
    }

    public unsafe tagChannelConfiguration* Channels
    {
        get
        {
            tagChannelConfiguration* num = this.channels;
            return num;
        }
    }

    public uint DefinedDaqCount
    {
        get
        {
            uint num = this.daqCount;
            return num;
        }
    }

    public unsafe tagDefinedDaq* DefinedDaq
    {
        get
        {
            tagDefinedDaq* num = this.definedDaqs;
            return num;
        }
    }

    public uint DefinedEventCount
    {
        get
        {
            uint num = this.eventCount;
            return num;
        }
    }

    public unsafe tagDefinedEvent* DefinedEvent
    {
        get
        {
            tagDefinedEvent* num = this.definedEvents;
            return num;
        }
    }

    public uint ViewCfgSize
    {
        get
        {
            uint num = this.viewCfgSize;
            return num;
        }
    }

    public unsafe byte* ViewCfg
    {
        get
        {
            byte* num = this.viewCfg;
            return num;
        }
    }

    /// <summary>
    /// Native buffers are freed only on an explicit Dispose; a call with false leaves them
    /// untouched.
    /// </summary>
    protected virtual void Dispose(bool A_0)
    {
        if (A_0)
        {
            this.FreeNativeBuffers();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        // Keeps the instance reachable until the buffers are released.
        GC.KeepAlive(this);
    }
}
