/*
 * Drives MeasureDataProvider end to end on deserialized example configurations. Each setup
 * registers the measurement system, records a channel and attaches consumers, in that order. The
 * tests then start, hold, stop, jump back with goto and change delivery properties, checking
 * values, timestamps, batch counts and the Result carried by MeasureDataProviderErrorException.
 * Queue collects the delivered batches in a ConcurrentQueue, because batches keep arriving while
 * the test thread sleeps. Information keeps the start time, the first value's time and the highest
 * buffer filling the provider reports.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using DE.Velmerix.Interfaces.MeasureDataProvider;
using DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes;
using DE.Velmerix.Interfaces.MeasureDataProvider.Interfaces;
using DE.Velmerix.Library.MeasureDataProvider;
using Xunit;

namespace DE.Velmerix.Library.MeasureDataProvider.Tests
{
    public class MeasureDataProviderTests
    {
        /// <summary>
        /// Each call to AddMeasurementValues adds one batch, so Batches.Count is the number of
        /// deliveries.
        /// </summary>
        private sealed class Queue : IMeasureDataConsumer
        {
            public readonly ConcurrentQueue<IEnumerable<MeasurementValue>> Batches = new ConcurrentQueue<IEnumerable<MeasurementValue>>();

            public void AddMeasurementValues(IEnumerable<MeasurementValue> measuredValues) => Batches.Enqueue(measuredValues);

            /// <summary>
            /// Flattens every batch into one list, in arrival order, at the moment it is read.
            /// </summary>
            public List<MeasurementValue> Values => Batches.SelectMany(batch => batch).ToList();
        }

        /// <summary>
        /// A bus type the provider has no handling for, used to provoke DataSourceNotSupported.
        /// </summary>
        private sealed class OtherBus : BusBaseType
        {
        }

        private sealed class Information : IMeasureDataProviderErrorInformationHandler
        {
            public DateTime Start;
            public DateTime FirstValue;
            public uint Filling;

            public void BusError(uint busIndex) { }
            public void FrameFifoOverrunError() { }
            /// <summary>
            /// Keeps the highest current level reported; the maximum argument is ignored.
            /// </summary>
            public void FifoFillingLevelInfo(uint current, uint maximum) => Filling = Math.Max(Filling, current);
            public void MeasurementDurationInfo(TimeSpan duration) { }
            public void MeasurementStartInfo(DateTime startTime) => Start = startTime;
            public void FirstFifoValueTimestampInfo(DateTime firstValueTime) => FirstValue = firstValueTime;
            public void ChannelFifoOverrunError(string channelId) { }
            public void ChannelFrameTimeOutError(string channelId) { }
            public void ChannelDesignatedValue(string channelId, ErrorStateType designatedValue) { }
        }

        /// <summary>
        /// Deserializes without schema validation, so tests can load an example and then change it
        /// in memory.
        /// </summary>
        private static MeasurementConfigurationType Example(string name)
        {
            using (FileStream stream = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Examples", name)))
            {
                return (MeasurementConfigurationType)new XmlSerializer(typeof(MeasurementConfigurationType)).Deserialize(stream);
            }
        }

        // Registers as DiagramController does: configuration, recording, then one consumer of group 1.
        private static MeasureDataProvider Register(MeasurementConfigurationType configuration, string channelId, Queue queue, uint refreshRate = 50, uint pixelTimeRatio = 0, Information information = null)
        {
            MeasureDataProvider provider = new MeasureDataProvider();
            // 134217728 bytes is 128 MiB (2^27).
            provider.RegisterMeasurementSystem(new MeasurementSystemRegisterParameter { CommonBufferSize = 134217728, MeasurementConfiguration = configuration, MeasureDataProviderErrorInformationHandler = information });
            provider.RegisterDataRecordings(new List<string> { channelId });
            provider.RegisterDataConsumer(new List<DataConsumerRegisterParameter>
            {
                new DataConsumerRegisterParameter
                {
                    // 7 is the consumer id that later tests change and unregister, and 1 is the
                    // group that is held and jumped in. A pixelTimeRatio of 0 leaves the values
                    // uncompressed.
                    DataDeliveryParameter = new DataDeliveryParameter(7, 1, channelId, new DataDeliveryProperties(refreshRate, pixelTimeRatio, 0)),
                    MeasureDataConsumer = queue
                }
            });
            return provider;
        }

        private static Result Failure(Action action)
        {
            // Error() turns the thrown exception into the Result that the assertions compare.
            return Assert.Throws<MeasureDataProviderErrorException>(action).Error();
        }

        [Theory]
        [InlineData("CanBusExample.xml", "BCU.Pressure", 0.0, 200.0)]
        [InlineData("XcpGatewayExample.xml", "XCP.Suspension.Height", 50.0, 250.0)]
        public void ExampleRegistersAndDeliversValuesInRangeWithRisingTimeStamps(string example, string channelId, double minimum, double maximum)
        {
            Queue queue = new Queue();
            Information information = new Information();
            using (MeasureDataProvider provider = Register(Example(example), channelId, queue, information: information))
            {
                provider.StartDataDelivery();
                Thread.Sleep(1000);
                provider.StopDataDelivery();
                // Counted before the wait below, so that line can show that no batch arrives after
                // StopDataDelivery.
                int batches = queue.Batches.Count;
                List<MeasurementValue> values = queue.Values;

                // About one batch per refresh (50 ms) over a second.
                Assert.InRange(batches, 8, 25);
                Assert.NotEmpty(values);
                Assert.All(values, value => Assert.InRange(value.MeasuredValue, minimum, maximum));
                // Ticks rise strictly across batch boundaries too, so no value is delivered twice.
                Assert.True(values.Zip(values.Skip(1), (a, b) => a.Ticks < b.Ticks).All(rising => rising));
                // Ticks count nanoseconds: after about 1000 ms of delivery, the last value lies
                // near 1,000,000,000, within 0.5 s to 1.5 s.
                Assert.InRange(values.Last().Ticks, 500000000UL, 1500000000UL);

                Thread.Sleep(200);
                Assert.Equal(batches, queue.Batches.Count);

                // The handler hears the start, the first value's time and the buffer's filling.
                Assert.InRange((DateTime.Now - information.Start).TotalSeconds, 1, 3);
                Assert.Equal(information.Start, information.FirstValue);
                Assert.True(information.Filling > 0);
            }
        }

        [Fact]
        public void ValidationRulesGiveTheirResult()
        {
            MeasurementConfigurationType duplicate = Example("CanBusExample.xml");
            // The second device's first channel is given the first device's identifier, creating a
            // clash.
            duplicate.Items.OfType<CanBusType>().Single().CANDevices[1].CANChannel[0].ChannelId = "ECU.Speed";
            Assert.Equal(Result.ChannelIdentifierNotUnique, Failure(() => new MeasureDataProvider().RegisterMeasurementSystem(new MeasurementSystemRegisterParameter { MeasurementConfiguration = duplicate })));

            // A channel without an identifier, on a CAN bus or an XCP gateway.
            MeasurementConfigurationType noCanId = Example("CanBusExample.xml");
            noCanId.Items.OfType<CanBusType>().Single().CANDevices[1].CANChannel[0].ChannelId = null;
            Assert.Equal(Result.MissingChannelConfiguration, Failure(() => new MeasureDataProvider().RegisterMeasurementSystem(new MeasurementSystemRegisterParameter { MeasurementConfiguration = noCanId })));
            MeasurementConfigurationType noXcpId = Example("XcpGatewayExample.xml");
            noXcpId.Items.OfType<XCPGatewayType>().Single().GatewayDevices[0].GatewayChannel[0].ChannelId = null;
            Assert.Equal(Result.MissingChannelConfiguration, Failure(() => new MeasureDataProvider().RegisterMeasurementSystem(new MeasurementSystemRegisterParameter { MeasurementConfiguration = noXcpId })));

            MeasurementConfigurationType noInfo = Example("CanBusExample.xml");
            noInfo.ConfigurationInfo = null;
            Assert.Equal(Result.MissingMeasurementConfiguration, Failure(() => new MeasureDataProvider().RegisterMeasurementSystem(new MeasurementSystemRegisterParameter { MeasurementConfiguration = noInfo })));

            MeasurementConfigurationType tooMany = Example("XcpGatewayExample.xml");
            // Seventeen buses, each with no devices, are rejected as too many data sources before
            // any device is checked.
            tooMany.Items = Enumerable.Range(0, 17).Select(i => (BusBaseType)new CanBusType
            {
                BusInformation = new BusInformationType(),
                AdapterIdentification = new CanAdapterIdentificationType(),
                CANDevices = new CANDeviceType[0]
            }).ToArray();
            Assert.Equal(Result.TooManyDataSourcesDefined, Failure(() => new MeasureDataProvider().RegisterMeasurementSystem(new MeasurementSystemRegisterParameter { MeasurementConfiguration = tooMany })));

            MeasurementConfigurationType unsupported = Example("CanBusExample.xml");
            unsupported.Items = new BusBaseType[] { new OtherBus { BusInformation = new BusInformationType() } };
            Assert.Equal(Result.DataSourceNotSupported, Failure(() => new MeasureDataProvider().RegisterMeasurementSystem(new MeasurementSystemRegisterParameter { MeasurementConfiguration = unsupported })));
        }

        [Fact]
        public void UnknownChannelAndUnrecordedConsumerFail()
        {
            using (MeasureDataProvider provider = Register(Example("CanBusExample.xml"), "ECU.Speed", new Queue()))
            {
                // An identifier that is not in the configuration cannot be recorded.
                Assert.Equal(Result.UnknownChannelIdentifier, Failure(() => provider.RegisterDataRecordings(new List<string> { "No.Such.Channel" })));
                // ECU.Throttle is a configured channel, but only ECU.Speed was recorded, so a
                // consumer for it is refused.
                Assert.Equal(Result.DataSourceNotRecorded, Failure(() => provider.RegisterDataConsumer(new List<DataConsumerRegisterParameter>
                {
                    new DataConsumerRegisterParameter { DataDeliveryParameter = new DataDeliveryParameter(8, 1, "ECU.Throttle", new DataDeliveryProperties()), MeasureDataConsumer = new Queue() }
                })));
            }
        }

        [Fact]
        public void HeldGroupGetsNothingAndGotoDeliversTheAskedInterval()
        {
            Queue queue = new Queue();
            using (MeasureDataProvider provider = Register(Example("CanBusExample.xml"), "ECU.Speed", queue))
            {
                provider.StartDataDelivery();
                // Group 1 is held right after starting, so nothing reaches its consumer, even
                // through StopDataDelivery.
                provider.HoldDataDelivery(new List<uint> { 1 });
                Thread.Sleep(300);
                provider.StopDataDelivery();
                Assert.Empty(queue.Batches);

                // Values are read straight after the call with no wait, so goto delivers before it
                // returns. The interval starts at 100 ms and lasts 50 ms, and both ends are
                // included.
                provider.GotoAndDeliverData(new List<GotoForGroupParameter> { new GotoForGroupParameter(1, 100000000, 50000000, new DataDeliveryProperties()) });
                List<MeasurementValue> values = queue.Values;
                // ECU.Speed sends every 10 ms: 100 ms to 150 ms holds six values.
                Assert.Equal(new ulong[] { 100000000, 110000000, 120000000, 130000000, 140000000, 150000000 }, values.Select(value => value.Ticks));
            }
        }

        [Fact]
        public void PixelTimeRatioCompressesTheValues()
        {
            Queue plain = new Queue();
            Queue compressed = new Queue();
            // XCP.Engine.Speed comes every 10 ms; a ratio of 781250 * 128 ns is 100 ms per bucket.
            using (MeasureDataProvider provider = Register(Example("XcpGatewayExample.xml"), "XCP.Engine.Speed", plain))
            {
                // A second consumer, 9 in group 2, reads the same channel from the start with 100
                // ms buckets.
                provider.RegisterDataConsumer(new List<DataConsumerRegisterParameter>
                {
                    new DataConsumerRegisterParameter { DataDeliveryParameter = new DataDeliveryParameter(9, 2, "XCP.Engine.Speed", new DataDeliveryProperties(50, 781250, 0)), MeasureDataConsumer = compressed }
                });
                provider.StartDataDelivery();
                Thread.Sleep(750);
                // Compression on in the middle of a bucket, as a window resize while measuring does: 3906250 * 128 ns is 500 ms.
                provider.ChangeDataConsumerProperties(new List<DataDeliveryChangeParameter> { new DataDeliveryChangeParameter { ConsumerId = 7, Properties = new DataDeliveryProperties(50, 3906250, 0) } });
                Thread.Sleep(450);
                provider.StopDataDelivery();
            }
            List<MeasurementValue> values = plain.Values;
            // About 75 plain values come in the first 750 ms at 10 ms each, and only a few come
            // after compression starts.
            Assert.InRange(values.Count, 55, 100);
            Assert.True(values.Zip(values.Skip(1), (a, b) => a.Ticks < b.Ticks).All(rising => rising));
            // A run of about 1.2 s at 100 ms per bucket makes about 12 buckets; 36 allows up to
            // three values per bucket.
            Assert.InRange(compressed.Values.Count, 12, 36);
        }

        [Fact]
        public void UnregisteringClearsWhatWasRegistered()
        {
            MeasurementConfigurationType configuration = Example("CanBusExample.xml");
            MeasureDataProvider provider = Register(configuration, "ECU.Speed", new Queue());
            provider.UnregisterDataConsumers(new List<uint> { 7 });
            // The first call removed consumer 7, so a second removal of the same id fails with
            // UnknownConsumer.
            Assert.Equal(Result.UnknownConsumer, Failure(() => provider.UnregisterDataConsumers(new List<uint> { 7 })));
            provider.UnregisterDataRecordings(new List<string> { "ECU.Speed" });

            provider.UnregisterMeasurementSystem();
            // Unregistering the system drops it, so recordings fail until it is registered again.
            // The same instance then accepts the same configuration once more.
            Assert.Equal(Result.MeasurementNotRegisteredYet, Failure(() => provider.RegisterDataRecordings(new List<string> { "ECU.Speed" })));
            provider.RegisterMeasurementSystem(new MeasurementSystemRegisterParameter { MeasurementConfiguration = configuration });
            provider.RegisterDataRecordings(new List<string> { "ECU.Speed" });
            provider.Dispose();
        }
    }
}
