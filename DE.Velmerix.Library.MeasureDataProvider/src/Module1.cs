/*
 * Holds the state behind each measurement handle: Channel objects built from the native
 * parameters, Consumer objects keyed by consumer ID, and the samples each recorded channel keeps
 * in memory. A handle is a GCHandle to a Measurement, and the entry points that receive one turn
 * it back with Get, returning MeasurementNotRegisteredYet for null. StartDataDelivery starts a
 * background thread in Run. About every 2 ms, Run reads new samples for each recorded channel from
 * its MeasurementDevice, trims each channel to its share of the capacity, and hands each due
 * consumer its new values, compressed in Take. Channel and consumer state is changed under the
 * measurement's Lock, and callbacks run outside it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using DE.Velmerix.Interfaces.MeasureDataProvider.Interfaces;

namespace DE.Velmerix.Library.MeasureDataProvider;

/// <summary>
/// The provider's core: keeps a registered measurement system (its channels as the native buffers
/// describe them), the recorded channels with their values in the common buffer, and the consumers,
/// samples the recorded channels from the measuring device and delivers each consumer's new values on
/// its own thread. A measurement is handed out as an opaque handle.
/// </summary>
internal static unsafe class Module1
{
    /// <summary>
    /// context comes back unchanged, and values points at count records that are pinned only during
    /// the call.
    /// </summary>
    internal delegate bool DeliveryCallback(void* context, tagMeasureValue* values, uint count);

    /// <summary>
    /// Index is the channel's position in the native buffers, and PeriodNs its sampling period in
    /// nanoseconds. NextSample is handed by reference to MeasurementDevice.Read. Take's binary
    /// search expects Values to be sorted by Ticks.
    /// </summary>
    private sealed class Channel
    {
        internal uint Index;
        internal bool IsGatewayChannel;
        internal ulong PeriodNs;
        internal double Minimum;
        internal double Maximum;
        internal MeasurementDevice Device;
        internal bool Recorded;
        internal ulong NextSample;
        internal readonly List<tagMeasureValue> Values = new List<tagMeasureValue>();
    }

    /// <summary>
    /// NextTick is the first time stamp Run has not yet delivered to this consumer. NextDueMs is
    /// the clock time in milliseconds of its next delivery. Held blocks its deliveries until the
    /// next start.
    /// </summary>
    private sealed class Consumer
    {
        internal uint GroupId;
        internal Channel Channel;
        internal uint RefreshRate;
        internal uint PixelTimeRatio;
        internal void* Context;
        internal DeliveryCallback Callback;
        internal ulong NextTick;
        internal long NextDueMs;
        internal bool Held;
    }

    /// <summary>
    /// Capacity is the common buffer size counted in tagMeasureValue records, and Clock is the time
    /// base, zero at each start. Running is volatile because Stop clears it on a different thread
    /// from the one looping in Run.
    /// </summary>
    private sealed class Measurement
    {
        internal readonly object Lock = new object();
        internal Channel[] Channels;
        internal readonly Dictionary<uint, Consumer> Consumers = new Dictionary<uint, Consumer>();
        internal IMeasureDataProviderErrorInformationHandler Handler;
        internal ulong Capacity;
        internal readonly Stopwatch Clock = new Stopwatch();
        internal DateTime StartTime;
        internal Thread Thread;
        internal volatile bool Running;
    }

    /// <summary>
    /// The registered measurements, kept so ReleaseLibraryResources can stop them. The set is
    /// locked on every change.
    /// </summary>
    private static readonly HashSet<Measurement> measurements = new HashSet<Measurement>();

    #region C++ memory helpers

    /// <summary>
    /// The same as newArray, so it also returns zeroed memory.
    /// </summary>
    internal static void* @new(ulong size) => newArray(size);

    /// <summary>
    /// new[]: zeroed unmanaged memory.
    /// </summary>
    internal static void* newArray(ulong size)
    {
        // At least one byte is requested, and only size bytes are zeroed.
        byte* memory = (byte*)Marshal.AllocHGlobal((IntPtr)(long)Math.Max(size, 1UL));
        for (ulong i = 0; i < size; i++)
        {
            memory[i] = 0;
        }
        return memory;
    }

    /// <summary>
    /// size is ignored.
    /// </summary>
    internal static void delete(void* memory, ulong size) => Marshal.FreeHGlobal((IntPtr)memory);

    internal static void deleteArray(void* memory) => Marshal.FreeHGlobal((IntPtr)memory);

    /// <summary>
    /// Copies up to count characters or the terminator, truncated to the destination, always terminated.
    /// </summary>
    internal static int _tcsncpy_s(sbyte* dst, ulong dstSize, sbyte* src, ulong count)
    {
        // Returns a nonzero code without writing anything when the destination is missing or has
        // no room.
        if (dst == null || dstSize == 0)
        {
            return 22;
        }
        ulong i = 0;
        // Stops at count characters, at the source terminator, or one slot before the end of dst,
        // so the terminator write stays in range. For example, dstSize 4 and a 10-character source
        // copy 3 characters and put the terminator at index 3.
        for (; i < count && i + 1 < dstSize && src[i] != 0; i++)
        {
            dst[i] = src[i];
        }
        dst[i] = 0;
        return 0;
    }

    #endregion

    /// <summary>
    /// Turns a handle back into its Measurement. Null gives null, which callers report as
    /// MeasurementNotRegisteredYet.
    /// </summary>
    private static Measurement Get(void* hMeasurement)
    {
        return hMeasurement == null ? null : (Measurement)GCHandle.FromIntPtr((IntPtr)hMeasurement).Target;
    }

    internal static int RegisterMeasurementSystem(MeasurementSystemParameters @params, uint commonBufferSize, IMeasureDataProviderErrorInformationHandler handler, void** hMeasurement)
    {
        // Capacity is the buffer size divided by the record size, rounded down; for example,
        // 16-byte records in a 1000-byte buffer give 62.
        Measurement measurement = new Measurement
        {
            Handler = handler,
            Capacity = commonBufferSize / (ulong)sizeof(tagMeasureValue),
            Channels = new Channel[@params.ChannelCount]
        };
        // Creates one MeasurementDevice per data source from its adapter name; all channels of
        // that source share it.
        MeasurementDevice[] devices = new MeasurementDevice[@params.DataSourceCount];
        for (uint i = 0; i < @params.DataSourceCount; i++)
        {
            devices[i] = new MeasurementDevice(new string(@params.DataSources[i].AdapterName));
        }
        for (uint i = 0; i < @params.ChannelCount; i++)
        {
            tagChannelConfiguration* configuration = @params.Channels + i;
            // The data source is reached through the device: the channel's DeviceIndex, then that
            // device's DataSourceIndex.
            uint dataSource = @params.Devices[configuration->DeviceIndex].DataSourceIndex;
            // For a CAN channel the period is MessageRate in microseconds times 1000. For example,
            // 10,000 µs gives 10,000,000 ns.
            Channel channel = new Channel
            {
                Index = i,
                IsGatewayChannel = configuration->ChannelType == tagChannelType.MemoryVariableBased,
                Minimum = configuration->YMinimum,
                Maximum = configuration->YMaximum,
                Device = devices[dataSource],
                PeriodNs = configuration->MessageRate * 1000UL
            };
            // A gateway channel instead takes its period from the defined event with the same data
            // source and event channel number: cycle times unit in ms times 1,000,000. For
            // example, cycle 10 with unit 0.1 ms gives 1,000,000 ns. If several events match, the
            // last one wins.
            if (channel.IsGatewayChannel)
            {
                channel.PeriodNs = 0;
                for (uint e = 0; e < @params.DefinedEventCount; e++)
                {
                    tagDefinedEvent* definedEvent = @params.DefinedEvent + e;
                    if (definedEvent->DataSourceIndex == dataSource && definedEvent->EventChannelNumber == configuration->EventChannelNumber)
                    {
                        channel.PeriodNs = (ulong)(definedEvent->EventChannelTimeCycle * definedEvent->EventChannelTimeUnit * 1000000.0);
                    }
                }
            }
            // A zero period would divide by zero in RegisterDataRecordings, so such a channel
            // fails the whole registration. A gateway channel no event gave a period yields
            // MissingEventConfiguration; a message rate of 0 yields InvalidParameter.
            if (channel.PeriodNs == 0)
            {
                return (int)(channel.IsGatewayChannel ? Result.MissingEventConfiguration : Result.InvalidParameter);
            }
            measurement.Channels[i] = channel;
        }
        // A measurement is registered and handed out as a handle only once it is fully built. On
        // an earlier failure, *hMeasurement is not written.
        lock (measurements)
        {
            measurements.Add(measurement);
        }
        *hMeasurement = GCHandle.ToIntPtr(GCHandle.Alloc(measurement)).ToPointer();
        return (int)Result.OK;
    }

    internal static int UnregisterMeasurementSystem(void* hMeasurement)
    {
        Measurement measurement = Get(hMeasurement);
        if (measurement == null)
        {
            return (int)Result.MeasurementNotRegisteredYet;
        }
        // Delivery is stopped and the thread joined before the measurement leaves the set and its
        // handle is freed.
        StopDataDelivery(hMeasurement);
        lock (measurements)
        {
            measurements.Remove(measurement);
        }
        GCHandle.FromIntPtr((IntPtr)hMeasurement).Free();
        return (int)Result.OK;
    }

    /// <summary>
    /// Stops the delivery of every measurement still registered.
    /// </summary>
    internal static int ReleaseLibraryResources()
    {
        // The set is copied and emptied under its lock, and each thread is then stopped and joined
        // outside it.
        Measurement[] remaining;
        lock (measurements)
        {
            remaining = measurements.ToArray();
            measurements.Clear();
        }
        foreach (Measurement measurement in remaining)
        {
            Stop(measurement);
        }
        return (int)Result.OK;
    }

    internal static int RegisterDataRecordings(void* hMeasurement, uint[] channels, bool record)
    {
        Measurement measurement = Get(hMeasurement);
        if (measurement == null)
        {
            return (int)Result.MeasurementNotRegisteredYet;
        }
        lock (measurement.Lock)
        {
            // All indices are checked before any channel changes, so one bad index leaves every
            // channel as it was.
            if (channels.Any(index => index >= measurement.Channels.Length))
            {
                return (int)Result.UnknownChannelIdentifier;
            }
            foreach (uint index in channels)
            {
                Channel channel = measurement.Channels[index];
                channel.Recorded = record;
                channel.Values.Clear();
                // While running, sampling resumes one period past now. For example, now 25 ms and
                // period 10 ms give 25 / 10 + 1 = 3. Otherwise it starts at 0.
                channel.NextSample = measurement.Running ? Now(measurement) / channel.PeriodNs + 1 : 0;
            }
        }
        return (int)Result.OK;
    }

    internal static int RegisterDataConsumer(void* hMeasurement, uint consumerId, uint groupId, uint channelIndex, uint refreshRate, uint pixelTimeRatio, void* context, DeliveryCallback callback)
    {
        Measurement measurement = Get(hMeasurement);
        if (measurement == null)
        {
            return (int)Result.MeasurementNotRegisteredYet;
        }
        lock (measurement.Lock)
        {
            // An index out of range is reported the same way as an unrecorded channel, as
            // DataSourceNotRecorded.
            if (channelIndex >= measurement.Channels.Length || !measurement.Channels[channelIndex].Recorded)
            {
                return (int)Result.DataSourceNotRecorded;
            }
            if (measurement.Consumers.ContainsKey(consumerId))
            {
                return (int)Result.ConsumerAlreadyRegistered;
            }
            // A consumer added while running starts at the current time and gets no older values;
            // one added before a start begins at 0. StartDataDelivery resets both fields in any
            // case. The first delivery is due refreshRate ms after the current clock time.
            measurement.Consumers.Add(consumerId, new Consumer
            {
                GroupId = groupId,
                Channel = measurement.Channels[channelIndex],
                RefreshRate = refreshRate,
                PixelTimeRatio = pixelTimeRatio,
                Context = context,
                Callback = callback,
                NextTick = measurement.Running ? Now(measurement) : 0,
                NextDueMs = measurement.Clock.ElapsedMilliseconds + refreshRate
            });
        }
        return (int)Result.OK;
    }

    internal static int UnregisterDataConsumer(void* hMeasurement, uint consumerId)
    {
        Measurement measurement = Get(hMeasurement);
        if (measurement == null)
        {
            return (int)Result.MeasurementNotRegisteredYet;
        }
        lock (measurement.Lock)
        {
            // Context is not touched here; freeing it is left to the caller.
            return (int)(measurement.Consumers.Remove(consumerId) ? Result.OK : Result.UnknownConsumer);
        }
    }

    internal static int ChangeDataConsumerProperties(void* hMeasurement, uint consumerId, uint refreshRate, uint pixelTimeRatio)
    {
        Measurement measurement = Get(hMeasurement);
        if (measurement == null)
        {
            return (int)Result.MeasurementNotRegisteredYet;
        }
        lock (measurement.Lock)
        {
            if (!measurement.Consumers.TryGetValue(consumerId, out Consumer consumer))
            {
                return (int)Result.UnknownConsumer;
            }
            // Takes effect from the next due delivery. NextDueMs keeps the old schedule, and the
            // new ratio sets the bucket size from then on.
            consumer.RefreshRate = refreshRate;
            consumer.PixelTimeRatio = pixelTimeRatio;
        }
        return (int)Result.OK;
    }

    /// <summary>
    /// The consumers of the group get no more values until the next start of the data delivery.
    /// </summary>
    internal static int HoldDataDelivery(void* hMeasurement, uint groupId)
    {
        Measurement measurement = Get(hMeasurement);
        if (measurement == null)
        {
            return (int)Result.MeasurementNotRegisteredYet;
        }
        lock (measurement.Lock)
        {
            // A group with no consumers is not an error.
            foreach (Consumer consumer in measurement.Consumers.Values.Where(consumer => consumer.GroupId == groupId))
            {
                consumer.Held = true;
            }
        }
        return (int)Result.OK;
    }

    /// <summary>
    /// Delivers to each consumer of the group its channel's recorded values from readPosition over
    /// interval (nanoseconds since the start), compressed by pixelTimeRatio.
    /// </summary>
    internal static int GotoAndDeliverData(void* hMeasurement, uint groupId, ulong readPosition, ulong interval, uint pixelTimeRatio)
    {
        Measurement measurement = Get(hMeasurement);
        if (measurement == null)
        {
            return (int)Result.MeasurementNotRegisteredYet;
        }
        List<KeyValuePair<Consumer, tagMeasureValue[]>> deliveries = new List<KeyValuePair<Consumer, tagMeasureValue[]>>();
        lock (measurement.Lock)
        {
            // Copies of the values are taken under the lock, and Deliver calls the consumers after
            // it is released, so Run can keep sampling meanwhile.
            foreach (Consumer consumer in measurement.Consumers.Values.Where(consumer => consumer.GroupId == groupId))
            {
                // The range is closed at both ends. For example, readPosition 1,000,000 and
                // interval 500,000 take values stamped 1,000,000 through 1,500,000 ns.
                deliveries.Add(new KeyValuePair<Consumer, tagMeasureValue[]>(consumer, Take(consumer, readPosition, readPosition + interval, pixelTimeRatio)));
            }
        }
        // Only a group without consumers gives InvalidParameter. Consumers that found no values
        // still get a call, with an empty array.
        if (deliveries.Count == 0)
        {
            return (int)Result.InvalidParameter;
        }
        Deliver(deliveries);
        return (int)Result.OK;
    }

    /// <summary>
    /// Starts a new recording: the buffer is emptied, the time base starts at zero and the values are
    /// sampled and delivered on the core's thread. startOffset is the time in microseconds from the call
    /// to the time base's zero.
    /// </summary>
    internal static int StartDataDelivery(void* hMeasurement, uint* startOffset)
    {
        // Started before the lookup and the lock, so startOffset covers everything up to the
        // clock's restart.
        Stopwatch called = Stopwatch.StartNew();
        Measurement measurement = Get(hMeasurement);
        if (measurement == null)
        {
            return (int)Result.MeasurementNotRegisteredYet;
        }
        lock (measurement.Lock)
        {
            if (measurement.Running)
            {
                return (int)Result.DataDeliveryAlreadyStarted;
            }
            // Every channel's values and every consumer's position are reset, so the new time base
            // starts with an empty buffer.
            foreach (Channel channel in measurement.Channels)
            {
                channel.Values.Clear();
                channel.NextSample = 0;
            }
            foreach (Consumer consumer in measurement.Consumers.Values)
            {
                consumer.NextTick = 0;
                // The restarted clock begins at 0, so the first delivery is due after RefreshRate
                // ms.
                consumer.NextDueMs = consumer.RefreshRate;
                consumer.Held = false;
            }
            measurement.StartTime = DateTime.Now;
            // startOffset is taken right after the restart, converting Stopwatch ticks since the
            // call to microseconds. For example, 30,000 ticks at a frequency of 10,000,000 give
            // 3,000 µs.
            measurement.Clock.Restart();
            *startOffset = (uint)(called.ElapsedTicks * 1000000L / Stopwatch.Frequency);
            // Running is set before the thread starts. The thread starts only after the lock is
            // released and the start time has been reported.
            measurement.Running = true;
            measurement.Thread = new Thread(() => Run(measurement)) { IsBackground = true, Name = "MeasureDataProvider" };
        }
        // MeasurementStartInfo gets the wall-clock time that matches the time base's zero, before
        // any sample is taken.
        measurement.Handler?.MeasurementStartInfo(measurement.StartTime);
        measurement.Thread.Start();
        return (int)Result.OK;
    }

    /// <summary>
    /// Stops the sampling and the delivery; no value is delivered after this returns. The recorded
    /// values stay for GotoAndDeliverData.
    /// </summary>
    internal static int StopDataDelivery(void* hMeasurement)
    {
        Measurement measurement = Get(hMeasurement);
        if (measurement == null)
        {
            return (int)Result.MeasurementNotRegisteredYet;
        }
        Stop(measurement);
        return (int)Result.OK;
    }

    private static void Stop(Measurement measurement)
    {
        // Clearing the flag ends Run's loop at its next check. Join then waits for the iteration
        // in progress, including its deliveries, so Run makes no callback after this returns.
        measurement.Running = false;
        // When called on the delivery thread itself, for example from a consumer callback, the
        // join is skipped because a thread cannot wait for itself.
        if (measurement.Thread != null && measurement.Thread != Thread.CurrentThread)
        {
            measurement.Thread.Join();
        }
        measurement.Clock.Stop();
    }

    private static ulong Now(Measurement measurement)
    {
        // Converts clock ticks to nanoseconds through a double. For example, at a frequency of
        // 10,000,000, one tick is 100 ns.
        return (ulong)(measurement.Clock.ElapsedTicks * (1000000000.0 / Stopwatch.Frequency));
    }

    /// <summary>
    /// The delivery thread's loop: sample, trim and collect due deliveries under the lock, then
    /// report the first value and deliver outside it, then sleep 2 ms.
    /// </summary>
    private static void Run(Measurement measurement)
    {
        long nextInfoMs = 0;
        bool firstValueReported = false;
        while (measurement.Running)
        {
            List<KeyValuePair<Consumer, tagMeasureValue[]>> deliveries = new List<KeyValuePair<Consumer, tagMeasureValue[]>>();
            ulong stored = 0;
            ulong firstTicks = ulong.MaxValue;
            lock (measurement.Lock)
            {
                ulong now = Now(measurement);
                long nowMs = measurement.Clock.ElapsedMilliseconds;
                // Only recorded channels are sampled and share the capacity.
                Channel[] recorded = measurement.Channels.Where(channel => channel.Recorded).ToArray();
                foreach (Channel channel in recorded)
                {
                    // Read gets the period, the value range, NextSample by reference, the current
                    // time and the list to fill.
                    channel.Device.Read(channel.Index, channel.PeriodNs, channel.Minimum, channel.Maximum, ref channel.NextSample, now, channel.Values);
                    // Each recorded channel keeps at most Capacity divided by the number of
                    // recorded channels, and the oldest values go first. For example, capacity
                    // 1000 with 3 recorded channels allows 333 each, so a channel holding 340
                    // loses its first 7.
                    int excess = channel.Values.Count - (int)Math.Min(int.MaxValue, measurement.Capacity / (ulong)recorded.Length);
                    if (excess > 0)
                    {
                        channel.Values.RemoveRange(0, excess);
                    }
                    // stored and firstTicks feed the fill-level and first-value reports below.
                    stored += (ulong)channel.Values.Count;
                    if (channel.Values.Count > 0)
                    {
                        firstTicks = Math.Min(firstTicks, channel.Values[0].Ticks);
                    }
                }
                // A consumer is due once the clock reaches NextDueMs. Held consumers are skipped.
                foreach (Consumer consumer in measurement.Consumers.Values.Where(consumer => !consumer.Held && nowMs >= consumer.NextDueMs))
                {
                    // The next due time steps by RefreshRate from the last one but lies at least 1
                    // ms ahead. For example, due 100, rate 50 and now 230 give 231, so missed
                    // times are not made up. With rate 0 this means at most one delivery per
                    // millisecond.
                    consumer.NextDueMs = Math.Max(consumer.NextDueMs + consumer.RefreshRate, nowMs + 1);
                    // Compressed values are delivered for whole buckets only.
                    ulong bucketNs = BucketNs(consumer, consumer.PixelTimeRatio);
                    // Nothing is delivered before the first bucket is complete, and the consumer
                    // waits for its next due time.
                    if (now < bucketNs)
                    {
                        continue;
                    }
                    // to is the last nanosecond of the last complete bucket. For example, an 800
                    // ns bucket and now 2,500 give 2,399; uncompressed, to is now itself.
                    ulong to = bucketNs == 0 ? now : now / bucketNs * bucketNs - 1;
                    // After a change to larger buckets, the current bucket may end before what was delivered.
                    if (to < consumer.NextTick)
                    {
                        continue;
                    }
                    tagMeasureValue[] values = Take(consumer, consumer.NextTick, to, consumer.PixelTimeRatio);
                    // NextTick moves on even when no values were found, so an empty range is not
                    // read again.
                    consumer.NextTick = to + 1;
                    if (values.Length > 0)
                    {
                        deliveries.Add(new KeyValuePair<Consumer, tagMeasureValue[]>(consumer, values));
                    }
                }
                // Once per second of clock time the handler gets the duration and the stored count
                // against capacity, both capped at uint.MaxValue.
                if (nowMs >= nextInfoMs)
                {
                    nextInfoMs = nowMs + 1000;
                    measurement.Handler?.MeasurementDurationInfo(measurement.Clock.Elapsed);
                    measurement.Handler?.FifoFillingLevelInfo((uint)Math.Min(uint.MaxValue, stored), (uint)Math.Min(uint.MaxValue, measurement.Capacity));
                }
            }
            // Reported once per thread run. The earliest stored time stamp after trimming is
            // converted from nanoseconds to 100 ns DateTime ticks and added to the start time.
            if (!firstValueReported && firstTicks != ulong.MaxValue)
            {
                firstValueReported = true;
                measurement.Handler?.FirstFifoValueTimestampInfo(measurement.StartTime.AddTicks((long)(firstTicks / 100)));
            }
            Deliver(deliveries);
            // The sleep is outside the lock, so calls into the core can take it between
            // iterations.
            Thread.Sleep(2);
        }
    }

    /// <summary>
    /// The consumer's channel values from the time from up to the time to; a pixel-time ratio above 0
    /// keeps the smallest and the largest value of each bucket of that many ticks (8 ns for a CAN channel,
    /// 128 ns for an XCP channel, as the view computes the ratio).
    /// </summary>
    private static tagMeasureValue[] Take(Consumer consumer, ulong from, ulong to, uint pixelTimeRatio)
    {
        // Binary search for the first value whose Ticks is not below from.
        List<tagMeasureValue> values = consumer.Channel.Values;
        int low = 0;
        int high = values.Count;
        while (low < high)
        {
            int middle = (low + high) / 2;
            if (values[middle].Ticks < from)
            {
                low = middle + 1;
            }
            else
            {
                high = middle;
            }
        }
        // A ratio of 0 gives a bucket of 0, and every value in range is returned unchanged.
        ulong bucketNs = BucketNs(consumer, pixelTimeRatio);
        List<tagMeasureValue> result = new List<tagMeasureValue>();
        for (int i = low; i < values.Count && values[i].Ticks <= to; i++)
        {
            if (bucketNs == 0)
            {
                result.Add(values[i]);
                continue;
            }
            // Values are grouped by Ticks / bucketNs. The inner loop moves i to the last value of
            // the same bucket that is not past to.
            ulong bucket = values[i].Ticks / bucketNs;
            tagMeasureValue minimum = values[i];
            tagMeasureValue maximum = values[i];
            for (; i + 1 < values.Count && values[i + 1].Ticks <= to && values[i + 1].Ticks / bucketNs == bucket; i++)
            {
                minimum = values[i + 1].Value < minimum.Value ? values[i + 1] : minimum;
                maximum = values[i + 1].Value > maximum.Value ? values[i + 1] : maximum;
            }
            // Each bucket yields its minimum and maximum in time order, or one value if both share
            // a time stamp. For example, 5 at 100 ns, 2 at 300 ns and 9 at 500 ns give 2 at 300,
            // then 9 at 500. On ties the earliest value is kept.
            result.Add(minimum.Ticks <= maximum.Ticks ? minimum : maximum);
            if (minimum.Ticks != maximum.Ticks)
            {
                result.Add(minimum.Ticks <= maximum.Ticks ? maximum : minimum);
            }
        }
        return result.ToArray();
    }

    private static ulong BucketNs(Consumer consumer, uint pixelTimeRatio)
    {
        // For example, ratio 100 gives 12,800 ns on a gateway channel and 800 ns on a CAN channel.
        return pixelTimeRatio * (consumer.Channel.IsGatewayChannel ? 128UL : 8UL);
    }

    private static void Deliver(List<KeyValuePair<Consumer, tagMeasureValue[]>> deliveries)
    {
        foreach (KeyValuePair<Consumer, tagMeasureValue[]> delivery in deliveries)
        {
            // The array is pinned only for the callback, so the pointer must not outlive it. The
            // callback's bool result is ignored.
            fixed (tagMeasureValue* values = delivery.Value)
            {
                delivery.Key.Callback(delivery.Key.Context, values, (uint)delivery.Value.Length);
            }
        }
    }
}
