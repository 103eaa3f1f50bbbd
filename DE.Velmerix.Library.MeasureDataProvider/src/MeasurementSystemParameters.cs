/*
 * Owns the unmanaged buffers that describe a measurement system: one configuration block plus
 * arrays of data sources, DAQ lists, events, devices and channels. Each array is sized by the
 * matching count of the MeasurementSystemParameterCounter passed to Allocate. The properties hand
 * out the raw pointers and counts directly, so they are valid only until Dispose frees the
 * buffers. Freeing happens only through an explicit Dispose, not on the finalizer path.
 */
using System;

namespace DE.Velmerix.Library.MeasureDataProvider;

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

    /// <summary>
    /// Freed with deleteArray like the other arrays, but Allocate does not set it, so after
    /// allocation it stays null and viewCfgSize stays 0.
    /// </summary>
    private unsafe byte* viewCfg;

    /// <summary>
    /// Every pointer starts null and every count 0, so FreeNativeBuffers does nothing on an object
    /// that was never allocated.
    /// </summary>
    public unsafe MeasurementSystemParameters()
    {
        this.measurementDescription = null;
        this.dataSourceCount = 0U;
        this.dataSources = null;
        this.daqCount = 0U;
        this.definedDaqs = null;
        this.eventCount = 0U;
        this.definedEvents = null;
        this.deviceCount = 0U;
        this.devices = null;
        this.channelCount = 0U;
        this.channels = null;
        this.viewCfgSize = 0U;
        this.viewCfg = null;
    }

    /// <summary>
    /// Allocates zeroed buffers for the numbers a validation counted: the configuration block with the
    /// sized new that FreeNativeBuffers deletes, every array with the array new that it frees with deleteArray.
    /// </summary>
    public unsafe Result Allocate(MeasurementSystemParameterCounter counter)
    {
        // Each count is copied before its array is allocated. If an allocation throws
        // OutOfMemoryException, the buffers already made are freed and nulled, but the counts
        // copied so far keep their values.
        try
        {
            this.measurementDescription = (tagMeasurementConfiguration*)Module1.@new(436UL);
            this.dataSourceCount = counter.DataSourceCount;
            // The byte size is count times element size, computed as long and cast to ulong; with
            // DataSourceCount 3 the buffer holds three tagDataSourceConfiguration elements.
            this.dataSources = (tagDataSourceConfiguration*)Module1.newArray((ulong)(counter.DataSourceCount * sizeof(tagDataSourceConfiguration)));
            this.daqCount = counter.DefinedDaqCount;
            this.definedDaqs = (tagDefinedDaq*)Module1.newArray((ulong)(counter.DefinedDaqCount * sizeof(tagDefinedDaq)));
            this.eventCount = counter.DefinedEventCount;
            this.definedEvents = (tagDefinedEvent*)Module1.newArray((ulong)(counter.DefinedEventCount * sizeof(tagDefinedEvent)));
            this.deviceCount = counter.DeviceCount;
            this.devices = (tagDeviceConfiguration*)Module1.newArray((ulong)(counter.DeviceCount * sizeof(tagDeviceConfiguration)));
            this.channelCount = counter.ChannelCount;
            this.channels = (tagChannelConfiguration*)Module1.newArray((ulong)(counter.ChannelCount * sizeof(tagChannelConfiguration)));
        }
        catch (OutOfMemoryException)
        {
            this.FreeNativeBuffers();
            return Result.NotEnoughMemory;
        }
        return Result.OK;
    }

    /// <summary>
    /// Each pointer is nulled after release, so a second call, or a Dispose after a failed
    /// Allocate, releases nothing twice. The configuration block goes back through delete with the
    /// same 436 bytes that were given to new.
    /// </summary>
    private unsafe void FreeNativeBuffers()
    {
        if (this.measurementDescription != null)
        {
            Module1.delete(this.measurementDescription, 436UL);
            this.measurementDescription = null;
        }
        if (this.dataSources != null)
        {
            Module1.deleteArray(this.dataSources);
            this.dataSources = null;
        }
        if (this.definedDaqs != null)
        {
            Module1.deleteArray(this.definedDaqs);
            this.definedDaqs = null;
        }
        if (this.definedEvents != null)
        {
            Module1.deleteArray(this.definedEvents);
            this.definedEvents = null;
        }
        if (this.devices != null)
        {
            Module1.deleteArray(this.devices);
            this.devices = null;
        }
        if (this.channels != null)
        {
            Module1.deleteArray(this.channels);
            this.channels = null;
        }
        if (this.viewCfg != null)
        {
            Module1.deleteArray(this.viewCfg);
            this.viewCfg = null;
        }
    }

    /// <summary>
    /// Points into memory this object owns; it is null before Allocate and after Dispose.
    /// </summary>
    public unsafe tagMeasurementConfiguration* MeasurementDescription
    {
        get
        {
            return this.measurementDescription;
        }
    }

    public uint DataSourceCount
    {
        get
        {
            return this.dataSourceCount;
        }
    }

    public unsafe tagDataSourceConfiguration* DataSources
    {
        get
        {
            return this.dataSources;
        }
    }

    public uint DeviceCount
    {
        get
        {
            return this.deviceCount;
        }
    }

    public unsafe tagDeviceConfiguration* Devices
    {
        get
        {
            return this.devices;
        }
    }

    public uint ChannelCount
    {
        get
        {
            return this.channelCount;
        }
    }

    public unsafe tagChannelConfiguration* Channels
    {
        get
        {
            return this.channels;
        }
    }

    public uint DefinedDaqCount
    {
        get
        {
            return this.daqCount;
        }
    }

    public unsafe tagDefinedDaq* DefinedDaq
    {
        get
        {
            return this.definedDaqs;
        }
    }

    public uint DefinedEventCount
    {
        get
        {
            return this.eventCount;
        }
    }

    public unsafe tagDefinedEvent* DefinedEvent
    {
        get
        {
            return this.definedEvents;
        }
    }

    public uint ViewCfgSize
    {
        get
        {
            return this.viewCfgSize;
        }
    }

    public unsafe byte* ViewCfg
    {
        get
        {
            return this.viewCfg;
        }
    }

    /// <summary>
    /// Only the disposing path frees the native buffers; a call with false leaves them as they are.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            this.FreeNativeBuffers();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
        // Keeps this object reachable until SuppressFinalize has run.
        GC.KeepAlive(this);
    }
}
