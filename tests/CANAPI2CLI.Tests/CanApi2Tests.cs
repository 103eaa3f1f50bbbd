/*
 * Exercises the CanApi2 wrapper against placeholder driver files written into a temporary
 * directory. The tests register drivers one at a time, by directory pattern and from a list file,
 * walk one channel from configuration through going on and off the bus to closing, and check that
 * driver statuses come back as CanApi2StatusException. Registrations are static and are cleared by
 * CanApi2.CleanupImplementations, so each test clears them first. The assembly attribute turns off
 * parallel tests, so no two tests use that shared registry at once.
 */
using System;
using System.IO;
using CANAPI2CLI;
using CANAPI2CLI.Enumerations;
using CANAPI2CLI.Exceptions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CANAPI2CLI.Tests
{
    public class CanApi2Tests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own directory, named
        /// with a GUID in the "N" format.
        /// </summary>
        private readonly string directory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "CanApi2Tests" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>
        /// Writes a small text file under the given name and returns its full path. Registration is
        /// given only that path.
        /// </summary>
        private string Driver(string name)
        {
            string file = Path.Combine(directory, name);
            File.WriteAllText(file, "driver");
            return file;
        }

        // A driver with one registered implementation: its channel is handle 1.
        private CanApi2 OneChannelDriver()
        {
            // Clearing first keeps registrations from earlier tests out of the count, so the
            // single driver registered here is reported as 1.
            CanApi2.CleanupImplementations();
            Assert.Equal(1, CanApi2.RegisterImplementation(Driver("bus.dll")));
            return new CanApi2();
        }

        private static CanApi2Status Status(Action action)
        {
            // Assert.Throws requires exactly this exception type, so any other exception, or none,
            // fails the test. The numeric status is then cast back to the enum.
            return (CanApi2Status)Assert.Throws<CanApi2StatusException>(action).Status;
        }

        [Fact]
        public void ImplementationsAreRegisteredSingleAllAndListedAndCleanedUp()
        {
            CanApi2.CleanupImplementations();
            string first = Driver("a.dll");
            Driver("b.dll");
            Driver("c.drv");
            File.WriteAllText(Path.Combine(directory, "list.txt"), "c.drv\nmissing.dll\n");

            // a.dll counts 1 on its own; each later call also reports 1 or 0, so
            // already-registered drivers are not counted again.
            Assert.Equal(1, CanApi2.RegisterImplementation(first));
            Assert.Equal(1, CanApi2.RegisterAllImplementations(directory));
            // The list names c.drv and missing.dll, so one driver registers and the missing entry
            // leaves LibraryNotFound. A fresh CanApi2 reads that last error back, which shows the
            // error is not tied to one instance.
            Assert.Equal(1, CanApi2.RegisterListedImplementations(Path.Combine(directory, "list.txt")));
            Assert.Equal(CanApi2Status.LibraryNotFound, new CanApi2().GetLastError());
            // "*.drv" matches only c.drv, which the list already added, so the count is 0 and the
            // last error is LibraryAlreadyRegistered.
            Assert.Equal(0, CanApi2.RegisterAllImplementations(directory, "*.drv"));
            Assert.Equal(CanApi2Status.LibraryAlreadyRegistered, new CanApi2().GetLastError());

            using (CanApi2 canApi2 = new CanApi2())
            {
                // After three successful registrations, handle 3 is accepted.
                canApi2.ConfigureBus(new ChannelHandle(new IntPtr(3)), 500000);
                CanApi2.CleanupImplementations();
                // Once cleanup runs, even an existing instance can no longer find handle 1.
                Assert.Equal(CanApi2Status.ChannelNotFound, Status(() => canApi2.ConfigureBus(new ChannelHandle(new IntPtr(1)), 500000)));
            }
        }

        [Fact]
        public void ChannelIsConfiguredPutOnAndOffTheBusFlushedAndClosed()
        {
            using (CanApi2 canApi2 = OneChannelDriver())
            {
                ChannelHandle channel = new ChannelHandle(new IntPtr(1));
                canApi2.ConfigureBus(channel, 250000);
                canApi2.GoOnBus(channel);
                canApi2.FlushMessageBuffer(channel, BufferType.Both);
                canApi2.UnregisterMessageId(channel, 0x123);
                canApi2.GoOffBus(channel);
                canApi2.CloseChannel(channel);

                // A closed handle is rejected, and the same status is also stored as the last
                // error until SetLastError resets it.
                Assert.Equal(CanApi2Status.HandleNotValid, Status(() => canApi2.GoOnBus(channel)));
                Assert.Equal(CanApi2Status.HandleNotValid, canApi2.GetLastError());
                canApi2.SetLastError(CanApi2Status.Success);
                Assert.Equal(CanApi2Status.Success, canApi2.GetLastError());

                // The layer is released once: a second Dispose leaves the driver without error.
                canApi2.Dispose();
                canApi2.Dispose();
                Assert.Equal(CanApi2Status.Success, canApi2.GetLastError());
            }
        }

        [Fact]
        public void DriverStatusesAndArgumentChecksBecomeExceptions()
        {
            using (CanApi2 canApi2 = OneChannelDriver())
            {
                ChannelHandle channel = new ChannelHandle(new IntPtr(1));
                // Going on the bus before any ConfigureBus call fails with CanBusNotConfigured.
                Assert.Equal(CanApi2Status.CanBusNotConfigured, Status(() => canApi2.GoOnBus(channel)));
                Assert.Equal(CanApi2Status.ChannelNotOnBus, Status(() => canApi2.GoOffBus(channel)));
                Assert.Equal(CanApi2Status.InvalidParameter, Status(() => canApi2.ConfigureBus(channel, 2000000)));
                Assert.Equal(CanApi2Status.InvalidParameter, Status(() => canApi2.ConfigureBus(channel, 500000, 66, 9)));
                Assert.Equal(CanApi2Status.InvalidParameter, Status(() => canApi2.FlushMessageBuffer(channel, (BufferType)7)));
                // 0x20000000 is the first value past the 29 bits of an extended CAN identifier.
                Assert.Equal(CanApi2Status.InvalidParameter, Status(() => canApi2.UnregisterMessageId(channel, 0x20000000)));
                // A default-constructed handle names no channel.
                Assert.Equal(CanApi2Status.ChannelNotFound, Status(() => canApi2.CloseChannel(new ChannelHandle())));
                Assert.Equal(CanApi2Status.InvalidParameter, Status(() => canApi2.SetLastError((CanApi2Status)12345)));

                canApi2.ConfigureBus(channel, 500000, 80, 2);
                canApi2.GoOnBus(channel);
                // Once the channel is on the bus, both a second GoOnBus and a reconfiguration are
                // refused.
                Assert.Equal(CanApi2Status.ChannelAlreadyOnBus, Status(() => canApi2.GoOnBus(channel)));
                Assert.Equal(CanApi2Status.ChannelAlreadyOnBus, Status(() => canApi2.ConfigureBus(channel, 125000)));

                // Null arguments are rejected with ArgumentNullException, not with a driver
                // status.
                Assert.Throws<ArgumentNullException>(() => canApi2.GoOnBus(null));
                Assert.Throws<ArgumentNullException>(() => canApi2.UnregisterMessageId(null, 1));
                Assert.Throws<ArgumentNullException>(() => CanApi2.RegisterImplementation(null));
                Assert.Throws<ArgumentNullException>(() => CanApi2.RegisterAllImplementations(directory, null));
            }
        }
    }
}
