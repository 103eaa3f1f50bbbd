/*
 * Copies a validated MeasurementConfigurationType into the unmanaged records of
 * MeasurementSystemParameters, with one Convert…Managed method per level: data source, device,
 * channel, defined DAQ list and defined event. Each method finds its destination record by adding
 * the matching running count of MeasurementSystemParameterCounter to the buffer's base pointer.
 * The caller must therefore advance those counts in the same order validation counted them. Links
 * between levels are stored as indices: a data source holds its first device and device count, a
 * device its data source and first channel, and a channel its device. Strings go through
 * ConvertStringManaged with each field's fixed capacity, and most methods return its Result.
 */
using DE.Velmerix.Interfaces.MeasureDataProvider;

namespace DE.Velmerix.Library.MeasureDataProvider;

/// <summary>
/// Writes each level of a validated configuration into the native buffers of MeasurementSystemParameters;
/// the counter's running numbers are the indices, in the order validation used.
/// </summary>
public partial class MdplMarshal
{
    /// <summary>
    /// The two enums are stored as their integer values. The configuration name is passed with the
    /// field's capacity of 428, and the string conversion's Result is the method's result.
    /// </summary>
    protected unsafe Result ConvertMeasurementConfigurationAttributesManaged(tagMeasurementConfiguration* dst, MeasurementConfigurationType measurementConfiguration)
    {
        ConfigurationInfoType info = measurementConfiguration.ConfigurationInfo;
        dst->SchemaVersion = (int)info.SchemaVersion;
        dst->ConfigurationState = (int)info.ConfigurationState;
        return ConvertStringManaged(dst->ConfigurationName, 428, info.ConfigurationName);
    }

    protected unsafe Result ConvertDataSourceTypeManaged(BusBaseType dataSource, MeasurementSystemParameters @params, MeasurementSystemParameterCounter counter)
    {
        // The record written is the one at the current data source count. FirstDevice takes the
        // device count from before any of this source's devices are converted.
        tagDataSourceConfiguration* dst = @params.DataSources + counter.DataSourceCount;
        dst->FirstDevice = counter.DeviceCount;
        // A source of any other subclass keeps DataSourceNotSupported but still gets its
        // DeviceCount written below.
        Result result = Result.DataSourceNotSupported;
        if (dataSource is CanBusType canBus)
        {
            result = ConvertCanBusTypeManaged(dst, canBus, @params, counter);
        }
        else if (dataSource is CanTraceType canTrace)
        {
            result = ConvertCanTraceTypeManaged(dst, canTrace, @params, counter);
        }
        else if (dataSource is XCPGatewayType xcpGateway)
        {
            result = ConvertXCPGatewayTypeManaged(dst, xcpGateway, @params, counter);
        }
        // The device count is the difference of the running count after and before the per-type
        // conversion. For example, FirstDevice 3 and a count of 5 afterwards give 2 devices. It is
        // written whether or not the conversion succeeded.
        dst->DeviceCount = counter.DeviceCount - dst->FirstDevice;
        return result;
    }

    protected unsafe Result ConvertCanBusAttributesManaged(tagDataSourceConfiguration* dst, CanBusType canBus, MeasurementSystemParameterCounter counter)
    {
        dst->DataSourceType = tagDataSourceType.CanBus;
        return ConvertAdapterManaged(dst, canBus.AdapterIdentification);
    }

    protected unsafe Result ConvertCanTraceAttributesManaged(tagDataSourceConfiguration* dst, CanTraceType canTrace, MeasurementSystemParameterCounter counter)
    {
        dst->DataSourceType = tagDataSourceType.CanTrace;
        // The trace file name goes into a field with a capacity of 260.
        return ConvertStringManaged(dst->TraceFile, 260, canTrace.TraceFile.FileName);
    }

    protected unsafe Result ConvertGatewayAttributesManaged(tagDataSourceConfiguration* dst, XCPGatewayType xcpGateway, MeasurementSystemParameterCounter counter)
    {
        dst->DataSourceType = tagDataSourceType.XCPGateway;
        return ConvertAdapterManaged(dst, xcpGateway.AdapterIdentification);
    }

    /// <summary>
    /// Shared by CAN bus and XCP gateway sources. The library enum is stored as its integer, the
    /// UseBoaAdapterLib test as 1 or 0, and the adapter name goes into a field with a capacity of
    /// 256.
    /// </summary>
    private unsafe Result ConvertAdapterManaged(tagDataSourceConfiguration* dst, CanAdapterIdentificationType adapter)
    {
        dst->Library = (int)adapter.Library;
        dst->UseBoaAdapterLib = UseBoaAdapterLib(adapter) ? (byte)1 : (byte)0;
        return ConvertStringManaged(dst->AdapterName, 256, adapter.Name);
    }

    protected unsafe Result ConvertCanDeviceTypeManaged(CANDeviceType canDevice, MeasurementSystemParameters @params, MeasurementSystemParameterCounter counter)
    {
        return ConvertDeviceManaged(canDevice, canDevice.CANChannel, @params, counter);
    }

    protected unsafe Result ConvertGatewayDeviceTypeManaged(GatewayDeviceType gatewayDevice, MeasurementSystemParameters @params, MeasurementSystemParameterCounter counter)
    {
        return ConvertDeviceManaged(gatewayDevice, gatewayDevice.GatewayChannel, @params, counter);
    }

    private unsafe Result ConvertDeviceManaged(BaseDeviceType device, ChannelBaseType[] channels, MeasurementSystemParameters @params, MeasurementSystemParameterCounter counter)
    {
        // The device record takes the current data source count as its source and the current
        // channel count as its first channel. The channels converted in the loop then follow one
        // another from that index.
        tagDeviceConfiguration* dst = @params.Devices + counter.DeviceCount;
        dst->DataSourceIndex = counter.DataSourceCount;
        dst->FirstChannel = counter.ChannelCount;
        dst->ChannelCount = (uint)channels.Length;
        // Each channel is written at the running channel count, which ConvertChannelManaged raises
        // by one. On the first failing channel the method returns without copying the display
        // name, while ChannelCount already holds the full array length.
        foreach (ChannelBaseType channel in channels)
        {
            Result result = ConvertChannelManaged(@params.Channels + counter.ChannelCount, channel, counter);
            if (result != Result.OK)
            {
                return result;
            }
        }
        return ConvertStringManaged(dst->DisplayName, 256, device.DisplayName);
    }

    /// <summary>
    /// The per-channel step: the channel lands on the index validation gave it, and the channel count moves on.
    /// </summary>
    private unsafe Result ConvertChannelManaged(tagChannelConfiguration* dst, ChannelBaseType channel, MeasurementSystemParameterCounter counter)
    {
        // A channel of neither subclass gets no type, rate or event number, only the fields after
        // this choice.
        if (channel is MessageBasedChannelType canChannel)
        {
            dst->ChannelType = tagChannelType.MessageBased;
            dst->MessageRate = canChannel.MessageRate;
        }
        else if (channel is MemoryVariableBasedChannelType xcpChannel)
        {
            dst->ChannelType = tagChannelType.MemoryVariableBased;
            dst->EventChannelNumber = xcpChannel.EventChannelNumber;
        }
        // DeviceIndex is the current device count, so that count must stay put until all of the
        // device's channels are converted.
        dst->DeviceIndex = counter.DeviceCount;
        dst->YMinimum = channel.YMinimum;
        dst->YMaximum = channel.YMaximum;
        // The count moves on before the ID is copied, so the slot is taken even if the copy fails.
        counter.ChannelCount = counter.ChannelCount + 1U;
        return ConvertStringManaged(dst->ChannelId, 256, channel.ChannelId);
    }

    /// <summary>
    /// Writes the DAQ list at the current DefinedDaqCount, linked to the current data source. The
    /// count is not raised here, and the method returns OK in every case.
    /// </summary>
    protected unsafe Result ConvertDefinedDaqTypeManaged(XCPDAQListType daqList, MeasurementSystemParameters @params, MeasurementSystemParameterCounter counter)
    {
        tagDefinedDaq* dst = @params.DefinedDaq + counter.DefinedDaqCount;
        dst->DataSourceIndex = counter.DataSourceCount;
        dst->DaqListNumber = daqList.DAQListNumber;
        dst->EventChannelNumber = daqList.EventChannelNumber;
        return Result.OK;
    }

    /// <summary>
    /// The event keeps its cycle and its unit in milliseconds. The core later multiplies them into
    /// a gateway channel's period in nanoseconds.
    /// </summary>
    protected unsafe Result ConvertDefinedEventTypeManaged(XCPEventType xcpEvent, MeasurementSystemParameters @params, MeasurementSystemParameterCounter counter)
    {
        tagDefinedEvent* dst = @params.DefinedEvent + counter.DefinedEventCount;
        dst->DataSourceIndex = counter.DataSourceCount;
        dst->EventChannelNumber = xcpEvent.EventChannelNumber;
        dst->EventChannelTimeCycle = xcpEvent.EventChannelTimeCycle;
        dst->EventChannelTimeUnit = xcpEvent.EventChannelTimeUnit;
        return Result.OK;
    }
}
