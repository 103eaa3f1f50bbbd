/*
 * Public operations of the provider, each a thin wrapper over the static core in Module1 that
 * passes the handle stored in hMeasurement and turns a non-OK Result into a
 * MeasureDataProviderErrorException. RegisterMeasurementSystem must succeed first: it validates
 * the configuration, allocates and fills the native parameter buffers, and keeps the handle the
 * core returns. Recordings and consumers name channels by string ID, which GetChannelIndices turns
 * into the core's indices. Each consumer is kept alive by a GCHandle that the core passes back as
 * context to DeliverData, which copies the native values into MeasurementValue objects for that
 * consumer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes;
using DE.Velmerix.Interfaces.MeasureDataProvider.Interfaces;

namespace DE.Velmerix.Library.MeasureDataProvider;

/// <summary>
/// Registration of the measurement system, recordings and consumers, and the data delivery, through the core.
/// </summary>
public partial class MeasureDataProvider
{
    private static void Check(Result result)
    {
        if (result != Result.OK)
        {
            throw new MeasureDataProviderErrorException(result);
        }
    }

    /// <summary>
    /// Guards the calls that need the core handle, which stays null until RegisterMeasurementSystem
    /// succeeds.
    /// </summary>
    private void CheckRegistered()
    {
        unsafe
        {
            if (this.hMeasurement == null)
            {
                throw new MeasureDataProviderErrorException(Result.MeasurementNotRegisteredYet);
            }
        }
    }

    /// <summary>
    /// The library offers no data format to load, import, save or export.
    /// </summary>
    private Result GetAvailableDataFormats(int direction, out ICollection<DataFormatDescription> formats)
    {
        // direction is ignored, and the list is empty in every case.
        formats = new List<DataFormatDescription>();
        return Result.OK;
    }

    public virtual unsafe void RegisterMeasurementSystem(MeasurementSystemRegisterParameter measurementSystemRegisterParameter)
    {
        // A second registration on the same instance is refused, and the first registration stays
        // in place.
        if (this.hMeasurement != null)
        {
            throw new MeasureDataProviderErrorException(Result.MeasurementAlreadyRegistered);
        }
        // A null parameter and a parameter without a configuration both give
        // MissingMeasurementConfiguration.
        if (measurementSystemRegisterParameter?.MeasurementConfiguration == null)
        {
            throw new MeasureDataProviderErrorException(Result.MissingMeasurementConfiguration);
        }
        MeasurementSystemParameterCounter counter = new MeasurementSystemParameterCounter();
        // Validation counts the records into counter, and Allocate receives those counts.
        Result result = ValidateMeasurementConfigurationType(measurementSystemRegisterParameter.MeasurementConfiguration, counter);
        // The buffers are disposed when this block ends. This works because the core's
        // RegisterMeasurementSystem builds its own Channel objects and strings from them and keeps
        // no pointer into them.
        using (MeasurementSystemParameters @params = new MeasurementSystemParameters())
        {
            // The three steps run in order and stop at the first non-OK result, which then stays
            // in result.
            if (result == Result.OK && (result = @params.Allocate(counter)) == Result.OK &&
                (result = ConvertMeasurementConfigurationTypeManaged(measurementSystemRegisterParameter.MeasurementConfiguration, @params)) == Result.OK)
            {
                void* handle = null;
                result = (Result)Module1.RegisterMeasurementSystem(@params, measurementSystemRegisterParameter.CommonBufferSize, measurementSystemRegisterParameter.MeasureDataProviderErrorInformationHandler, &handle);
                // The core writes the handle only on success, so after a failure it stays null
                // here.
                this.hMeasurement = handle;
            }
        }
        if (result != Result.OK)
        {
            ClearChannelHashMappings();
            throw new MeasureDataProviderErrorException(result);
        }
        // Created once and kept in a field. RegisterDataConsumer wraps its Invoke for every
        // consumer.
        this.dataDeliveryDelegate = new DataDeliveryDelegate(this.DeliverData);
    }

    /// <summary>
    /// Maps each channel ID to the core's channel index. One unknown ID throws
    /// UnknownChannelIdentifier when ToArray runs the lazy Select. CheckRegistered runs first, so
    /// the callers get the registration check through this method.
    /// </summary>
    private uint[] GetChannelIndices(ICollection<string> channelIds)
    {
        CheckRegistered();
        return channelIds.Select(channelId =>
        {
            uint index = 0;
            if (!GetChannelIdentifier(channelId, ref index))
            {
                throw new MeasureDataProviderErrorException(Result.UnknownChannelIdentifier);
            }
            return index;
        }).ToArray();
    }

    public virtual unsafe void RegisterDataRecordings(ICollection<string> dataRecordings)
    {
        // true marks the channels as recorded, false unmarks them; in both cases the core clears
        // each channel's stored values.
        Check((Result)Module1.RegisterDataRecordings(this.hMeasurement, GetChannelIndices(dataRecordings), true));
    }

    public virtual unsafe void UnregisterDataRecordings(ICollection<string> dataRecordings)
    {
        Check((Result)Module1.RegisterDataRecordings(this.hMeasurement, GetChannelIndices(dataRecordings), false));
    }

    /// <summary>
    /// Each consumer is kept as a handle in dataConsumersMap; the core hands it back with every delivery.
    /// </summary>
    public virtual unsafe void RegisterDataConsumer(ICollection<DataConsumerRegisterParameter> dataConsumers)
    {
        // Consumers are registered one at a time. If one fails, those before it stay registered
        // and in dataConsumersMap.
        foreach (DataConsumerRegisterParameter dataConsumer in dataConsumers)
        {
            DataDeliveryParameter parameter = dataConsumer.DataDeliveryParameter;
            // DataSourceId is a channel ID. The core refuses it with DataSourceNotRecorded unless
            // RegisterDataRecordings has marked that channel.
            uint channelIndex = GetChannelIndices(new[] { parameter.DataSourceId })[0];
            // The handle keeps the consumer reachable while the core holds its pointer as context.
            // It is freed at once if the core refuses, and otherwise in UnregisterDataConsumers.
            GCHandle handle = GCHandle.Alloc(dataConsumer.MeasureDataConsumer);
            Result result = (Result)Module1.RegisterDataConsumer(this.hMeasurement, parameter.ConsumerId, parameter.GroupId, channelIndex,
                parameter.Properties.RefreshRate, parameter.Properties.PixelTimeRatio, GCHandle.ToIntPtr(handle).ToPointer(),
                new Module1.DeliveryCallback(this.dataDeliveryDelegate.Invoke));
            if (result != Result.OK)
            {
                handle.Free();
                throw new MeasureDataProviderErrorException(result);
            }
            // Dictionary.Add would throw on a duplicate ConsumerId, but the core reports
            // ConsumerAlreadyRegistered for that case first.
            this.dataConsumersMap.Add(parameter.ConsumerId, handle);
        }
    }

    public virtual unsafe void UnregisterDataConsumers(ICollection<uint> dataConsumers)
    {
        CheckRegistered();
        foreach (uint consumerId in dataConsumers)
        {
            // The core is asked first. On UnknownConsumer the exception is thrown before the map
            // is touched, and consumers earlier in the collection stay unregistered.
            Check((Result)Module1.UnregisterDataConsumer(this.hMeasurement, consumerId));
            // The handle is freed only after the core has removed the consumer.
            this.dataConsumersMap[consumerId].Free();
            this.dataConsumersMap.Remove(consumerId);
        }
    }

    /// <summary>
    /// Starts the delivery; the result is the time in microseconds from the call to the zero of the
    /// values' time stamps (MeasurementValue.Ticks, in nanoseconds).
    /// </summary>
    public virtual unsafe uint StartDataDelivery()
    {
        CheckRegistered();
        uint startOffset = 0;
        // A start while delivery is running throws DataDeliveryAlreadyStarted from the core.
        Check((Result)Module1.StartDataDelivery(this.hMeasurement, &startOffset));
        return startOffset;
    }

    public virtual unsafe void HoldDataDelivery(ICollection<uint> dataConsumerGroups)
    {
        CheckRegistered();
        foreach (uint groupId in dataConsumerGroups)
        {
            // One core call per group. The core returns OK for a group with no consumers.
            Check((Result)Module1.HoldDataDelivery(this.hMeasurement, groupId));
        }
    }

    public virtual unsafe void GotoAndDeliverData(ICollection<GotoForGroupParameter> gotoParameter)
    {
        CheckRegistered();
        foreach (GotoForGroupParameter parameter in gotoParameter)
        {
            // With null properties, ratio 0 asks the core for uncompressed values. A group without
            // consumers makes the core return InvalidParameter, which throws here.
            Check((Result)Module1.GotoAndDeliverData(this.hMeasurement, parameter.GroupId, parameter.ReadPosition, parameter.Interval,
                parameter.Properties?.PixelTimeRatio ?? 0));
        }
    }

    public virtual unsafe void ChangeDataConsumerProperties(ICollection<DataDeliveryChangeParameter> changedDataConsumers)
    {
        CheckRegistered();
        foreach (DataDeliveryChangeParameter parameter in changedDataConsumers)
        {
            // Only RefreshRate and PixelTimeRatio change; the consumer's group and channel stay as
            // they were.
            Check((Result)Module1.ChangeDataConsumerProperties(this.hMeasurement, parameter.ConsumerId, parameter.Properties.RefreshRate, parameter.Properties.PixelTimeRatio));
        }
    }

    /// <summary>
    /// The core's delivery: hands the consumer a new list of the values, which is not changed afterwards.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private unsafe bool DeliverData(void* context, tagMeasureValue* values, uint count)
    {
        // context is the GCHandle pointer from RegisterDataConsumer. A target that is not an
        // IMeasureDataConsumer returns false without reading the values.
        IMeasureDataConsumer consumer = GCHandle.FromIntPtr((IntPtr)context).Target as IMeasureDataConsumer;
        if (consumer == null)
        {
            return false;
        }
        // Each native value is copied before the call, because the core pins its array only while
        // this callback runs.
        List<MeasurementValue> measurementValues = new List<MeasurementValue>((int)count);
        for (uint i = 0; i < count; i++)
        {
            measurementValues.Add(new MeasurementValue(values[i].Ticks, values[i].Value));
        }
        consumer.AddMeasurementValues(measurementValues);
        return true;
    }
}
