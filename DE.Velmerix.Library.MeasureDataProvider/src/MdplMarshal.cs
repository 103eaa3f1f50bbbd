/*
 * Checks a measurement configuration tree before it is turned into native structures, then walks
 * the same tree again to fill them. Validation descends from the configuration through data
 * sources, devices and channels. It counts each level in a shared
 * MeasurementSystemParameterCounter and records every channel identifier with its running channel
 * index in channelsMap. Those counts are what MeasurementSystemParameters.Allocate takes to size
 * its buffers, so conversion expects a configuration that already passed validation. The channel
 * map lives until it is cleared or the object is disposed, and GetChannelIdentifier reads it back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DE.Velmerix.Interfaces.MeasureDataProvider;

namespace DE.Velmerix.Library.MeasureDataProvider;

public partial class MdplMarshal : IDisposable
{
    /// <summary>
    /// Maps each accepted channel identifier to the value counter.ChannelCount had when that
    /// channel was validated, before it was counted; keys are unique and never null.
    /// </summary>
    private readonly IDictionary<string, uint> channelsMap = new Dictionary<string, uint>();

    /// <summary>
    /// Protected, so instances come only through derived classes such as MeasureDataProvider.
    /// </summary>
    protected MdplMarshal()
    {
    }

    private void ClearChannels()
    {
        this.channelsMap.Clear();
    }

    /// <summary>
    /// Returns the first non-OK result from any level, leaving the counter and channelsMap holding
    /// what was accepted up to that point. Each source is validated before the limit check, so with
    /// 16 sources already counted the seventeenth is rejected only after its devices and channels
    /// were validated and counted. An empty Items array passes with no sources counted.
    /// </summary>
    protected Result ValidateMeasurementConfigurationType(MeasurementConfigurationType measurementConfiguration, MeasurementSystemParameterCounter counter)
    {
        if (measurementConfiguration.ConfigurationInfo == null)
        {
            return Result.MissingMeasurementConfiguration;
        }
        if (measurementConfiguration.Items == null)
        {
            return Result.MissingDataSourceConfiguration;
        }
        foreach (BusBaseType dataSource in measurementConfiguration.Items)
        {
            Result result = this.ValidateDataSource(dataSource, counter);
            if (result != Result.OK)
            {
                return result;
            }
            if (counter.DataSourceCount == 16U)
            {
                return Result.TooManyDataSourcesDefined;
            }
            counter.DataSourceCount = counter.DataSourceCount + 1U;
        }
        return Result.OK;
    }

    /// <summary>
    /// Chooses the validator by runtime type in the order CanBusType, CanTraceType, XCPGatewayType;
    /// any other BusBaseType, even with BusInformation set, falls through to
    /// DataSourceNotSupported.
    /// </summary>
    protected Result ValidateDataSource(BusBaseType dataSource, MeasurementSystemParameterCounter counter)
    {
        Result result = Result.DataSourceNotSupported;
        if (dataSource == null || dataSource.BusInformation == null)
        {
            return Result.MissingDataSourceConfiguration;
        }
        CanBusType canBus = dataSource as CanBusType;
        if (canBus != null)
        {
            result = ValidateCanBus(canBus, counter);
        }
        else
        {
            CanTraceType canTrace = dataSource as CanTraceType;
            if (canTrace != null)
            {
                result = ValidateCanTrace(canTrace, counter);
            }
            else
            {
                XCPGatewayType xcpGateway = dataSource as XCPGatewayType;
                if (xcpGateway != null)
                {
                    result = ValidateXCPGateway(xcpGateway, counter);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// The device limit is checked before each device is validated: devices 0 through 255 are
    /// accepted over all data sources, and the 257th is rejected without being looked at.
    /// DeviceCount is shared by CAN buses, CAN traces and XCP gateways.
    /// </summary>
    protected Result ValidateCanBus(CanBusType canBus, MeasurementSystemParameterCounter counter)
    {
        if (canBus.AdapterIdentification == null || canBus.CANDevices == null)
        {
            return Result.MissingDataSourceConfiguration;
        }
        foreach (CANDeviceType canDevice in canBus.CANDevices)
        {
            if (counter.DeviceCount == 256U)
            {
                return Result.TooManyDevicesDefined;
            }
            Result result = ValidateCanDevice(canDevice, counter);
            if (result != Result.OK)
            {
                return result;
            }
            counter.DeviceCount = counter.DeviceCount + 1U;
        }
        return Result.OK;
    }

    /// <summary>
    /// Same device loop as ValidateCanBus, but a trace needs a TraceFile instead of an adapter
    /// identification.
    /// </summary>
    protected Result ValidateCanTrace(CanTraceType canTrace, MeasurementSystemParameterCounter counter)
    {
        if (canTrace.TraceFile == null || canTrace.CANDevices == null)
        {
            return Result.MissingDataSourceConfiguration;
        }
        foreach (CANDeviceType canDevice in canTrace.CANDevices)
        {
            if (counter.DeviceCount == 256U)
            {
                return Result.TooManyDevicesDefined;
            }
            Result result = ValidateCanDevice(canDevice, counter);
            if (result != Result.OK)
            {
                return result;
            }
            counter.DeviceCount = counter.DeviceCount + 1U;
        }
        return Result.OK;
    }

    /// <summary>
    /// Gateway devices draw on the same 256-device limit as CAN devices, checked before each device
    /// is validated.
    /// </summary>
    protected Result ValidateXCPGateway(XCPGatewayType xcpGateway, MeasurementSystemParameterCounter counter)
    {
        if (xcpGateway.AdapterIdentification == null || xcpGateway.GatewayDevices == null)
        {
            return Result.MissingDataSourceConfiguration;
        }
        foreach (GatewayDeviceType gatewayDevice in xcpGateway.GatewayDevices)
        {
            if (counter.DeviceCount == 256U)
            {
                return Result.TooManyDevicesDefined;
            }
            Result result = ValidateGatewayDevice(gatewayDevice, counter);
            if (result != Result.OK)
            {
                return result;
            }
            counter.DeviceCount = counter.DeviceCount + 1U;
        }
        // DAQ lists and events are checked only after all devices have been accepted. Their counts
        // are added up over all gateways, as conversion counts them.
        if (xcpGateway.XCPDefinedDAQLists == null)
        {
            return Result.MissingDAQConfiguration;
        }
        // A gateway with two DAQ lists followed by one with three leaves DefinedDaqCount at 5; no
        // upper limit is applied to these counts here.
        counter.DefinedDaqCount += (uint)xcpGateway.XCPDefinedDAQLists.Length;
        if (xcpGateway.XCPDefinedEvents == null)
        {
            return Result.MissingEventConfiguration;
        }
        counter.DefinedEventCount += (uint)xcpGateway.XCPDefinedEvents.Length;
        return Result.OK;
    }

    /// <summary>
    /// Each channel is registered in channelsMap before the limit check, so the 16385th channel
    /// overall has its identifier recorded and then yields TooManyChannelsDefined.
    /// </summary>
    protected Result ValidateCanDevice(CANDeviceType canDevice, MeasurementSystemParameterCounter counter)
    {
        if (canDevice == null)
        {
            return Result.MissingDeviceConfiguration;
        }
        if (canDevice.CANChannel == null)
        {
            return Result.MissingChannelConfiguration;
        }
        foreach (MessageBasedChannelType canChannel in canDevice.CANChannel)
        {
            Result result = ValidateMessageBasedChannelType(canChannel, counter);
            if (result != Result.OK)
            {
                return result;
            }
            if (counter.ChannelCount == 16384U)
            {
                return Result.TooManyChannelsDefined;
            }
            counter.ChannelCount = counter.ChannelCount + 1U;
        }
        return Result.OK;
    }

    /// <summary>
    /// Mirrors ValidateCanDevice for gateway channels; both kinds advance the same ChannelCount, so
    /// the 16384 limit covers CAN and gateway channels together.
    /// </summary>
    protected Result ValidateGatewayDevice(GatewayDeviceType xcpDevice, MeasurementSystemParameterCounter counter)
    {
        if (xcpDevice == null)
        {
            return Result.MissingDeviceConfiguration;
        }
        if (xcpDevice.GatewayChannel == null)
        {
            return Result.MissingChannelConfiguration;
        }
        foreach (MemoryVariableBasedChannelType xcpChannel in xcpDevice.GatewayChannel)
        {
            Result result = ValidateMemoryVariableBasedChannelType(xcpChannel, counter);
            if (result != Result.OK)
            {
                return result;
            }
            if (counter.ChannelCount == 16384U)
            {
                return Result.TooManyChannelsDefined;
            }
            counter.ChannelCount = counter.ChannelCount + 1U;
        }
        return Result.OK;
    }

    protected Result ValidateMessageBasedChannelType(MessageBasedChannelType canChannel, MeasurementSystemParameterCounter counter)
    {
        // A missing or duplicate identifier is rejected here, so Dictionary.Add below cannot
        // throw for a null or an existing key.
        if (canChannel.ChannelId == null)
        {
            return Result.MissingChannelConfiguration;
        }
        if (ChannelRegistered(canChannel.ChannelId))
        {
            return Result.ChannelIdentifierNotUnique;
        }
        // The stored value is the channel's zero-based position across all devices: the first
        // channel gets 0 and the tenth overall gets 9, because the caller increments ChannelCount
        // only after this returns.
        channelsMap.Add(canChannel.ChannelId, counter.ChannelCount);
        return Result.OK;
    }

    /// <summary>
    /// Unlike the message-based variant, a null channel entry itself is caught here and reported as
    /// MissingChannelConfiguration.
    /// </summary>
    protected Result ValidateMemoryVariableBasedChannelType(MemoryVariableBasedChannelType xcpChannel, MeasurementSystemParameterCounter counter)
    {
        if (xcpChannel == null || xcpChannel.ChannelId == null)
        {
            return Result.MissingChannelConfiguration;
        }
        if (ChannelRegistered(xcpChannel.ChannelId))
        {
            return Result.ChannelIdentifierNotUnique;
        }
        channelsMap.Add(xcpChannel.ChannelId, counter.ChannelCount);
        return Result.OK;
    }

    protected unsafe Result ConvertMeasurementConfigurationTypeManaged(MeasurementConfigurationType measurementConfiguration, MeasurementSystemParameters @params)
    {
        Result result = ConvertMeasurementConfigurationAttributesManaged(@params.MeasurementDescription, measurementConfiguration);
        if (result != Result.OK)
        {
            return result;
        }
        MeasurementSystemParameterCounter counter;
        try
        {
            counter = new MeasurementSystemParameterCounter();
        }
        catch (OutOfMemoryException)
        {
            return Result.NotEnoughMemory;
        }
        foreach (BusBaseType dataSource in measurementConfiguration.Items)
        {
            result = ConvertDataSourceTypeManaged(dataSource, @params, counter);
            if (result != Result.OK)
            {
                return result;
            }
            counter.DataSourceCount = counter.DataSourceCount + 1U;
        }
        return Result.OK;
    }

    /// <summary>
    /// Writes the bus attributes into dst, then converts each device in order, advancing
    /// DeviceCount once per device, just as validation counted the same devices.
    /// </summary>
    protected unsafe Result ConvertCanBusTypeManaged(tagDataSourceConfiguration* dst, CanBusType canBus, MeasurementSystemParameters @params, MeasurementSystemParameterCounter counter)
    {
        Result result = ConvertCanBusAttributesManaged(dst, canBus, counter);
        if (result != Result.OK)
        {
            return result;
        }
        foreach (CANDeviceType canDevice in canBus.CANDevices)
        {
            result = ConvertCanDeviceTypeManaged(canDevice, @params, counter);
            if (result != Result.OK)
            {
                return result;
            }
            counter.DeviceCount = counter.DeviceCount + 1U;
        }
        return Result.OK;
    }

    /// <summary>
    /// Same pattern as ConvertCanBusTypeManaged, with the trace attributes written into dst.
    /// </summary>
    protected unsafe Result ConvertCanTraceTypeManaged(tagDataSourceConfiguration* dst, CanTraceType canTrace, MeasurementSystemParameters @params, MeasurementSystemParameterCounter counter)
    {
        Result result = ConvertCanTraceAttributesManaged(dst, canTrace, counter);
        if (result != Result.OK)
        {
            return result;
        }
        foreach (CANDeviceType canDevice in canTrace.CANDevices)
        {
            result = ConvertCanDeviceTypeManaged(canDevice, @params, counter);
            if (result != Result.OK)
            {
                return result;
            }
            counter.DeviceCount = counter.DeviceCount + 1U;
        }
        return Result.OK;
    }

    /// <summary>
    /// Converts devices, then DAQ lists, then events, advancing DeviceCount, DefinedDaqCount and
    /// DefinedEventCount as running totals. The DAQ and event arrays are enumerated without null
    /// checks because validation rejects a gateway that lacks either.
    /// </summary>
    protected unsafe Result ConvertXCPGatewayTypeManaged(tagDataSourceConfiguration* dst, XCPGatewayType xcpGateway, MeasurementSystemParameters @params, MeasurementSystemParameterCounter counter)
    {
        Result result = ConvertGatewayAttributesManaged(dst, xcpGateway, counter);
        if (result != Result.OK)
        {
            return result;
        }
        foreach (GatewayDeviceType gatewayDevice in xcpGateway.GatewayDevices)
        {
            result = ConvertGatewayDeviceTypeManaged(gatewayDevice, @params, counter);
            if (result != Result.OK)
            {
                return result;
            }
            counter.DeviceCount = counter.DeviceCount + 1U;
        }
        foreach (XCPDAQListType daqList in xcpGateway.XCPDefinedDAQLists)
        {
            result = ConvertDefinedDaqTypeManaged(daqList, @params, counter);
            if (result != Result.OK)
            {
                return result;
            }
            counter.DefinedDaqCount = counter.DefinedDaqCount + 1U;
        }
        foreach (XCPEventType xcpEvent in xcpGateway.XCPDefinedEvents)
        {
            result = ConvertDefinedEventTypeManaged(xcpEvent, @params, counter);
            if (result != Result.OK)
            {
                return result;
            }
            counter.DefinedEventCount = counter.DefinedEventCount + 1U;
        }
        return Result.OK;
    }

    /// <summary>
    /// A null source leaves strDst untouched and still returns OK. Otherwise the string is copied
    /// into a temporary ANSI buffer in unmanaged memory, then into strDst with nSize as the
    /// destination size, and the temporary buffer is freed right away. Only a failure to allocate
    /// that buffer is mapped to NotEnoughMemory.
    /// </summary>
    protected unsafe Result ConvertStringManaged(sbyte* strDst, int nSize, string source)
    {
        if (source != null)
        {
            sbyte* ptr;
            try
            {
                ptr = (sbyte*)Marshal.StringToHGlobalAnsi(source).ToPointer();
            }
            catch (OutOfMemoryException)
            {
                return Result.NotEnoughMemory;
            }
            Module1._tcsncpy_s(strDst, (ulong)nSize, ptr, ulong.MaxValue);
            Marshal.FreeHGlobal(new IntPtr(ptr));
        }
        return Result.OK;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    protected bool ChannelRegistered(string channelHash)
    {
        bool result;
        if (channelHash != null)
        {
            result = channelsMap.ContainsKey(channelHash);
            GC.KeepAlive(this);
        }
        else
        {
            result = false;
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    protected bool GetChannelIdentifier(string channelHash, ref uint identifier)
    {
        bool result;
        if (channelHash != null)
        {
            result = channelsMap.TryGetValue(channelHash, out identifier);
            GC.KeepAlive(this);
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Same effect as ClearChannels but reachable from derived classes; MeasureDataProvider calls
    /// it when it unregisters a measurement system.
    /// </summary>
    protected void ClearChannelHashMappings()
    {
        channelsMap.Clear();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    private static bool UseBoaAdapterLib(CanAdapterIdentificationType adapter)
    {
        return adapter.Library == HardwareInterfaceLibraryType.BOA;
    }

    /// <summary>
    /// Only the disposing path clears channelsMap; a call with false does nothing here.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            this.ClearChannels();
        }
    }

    /// <summary>
    /// SuppressFinalize comes after the release, so it is skipped if Dispose(true) throws.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
