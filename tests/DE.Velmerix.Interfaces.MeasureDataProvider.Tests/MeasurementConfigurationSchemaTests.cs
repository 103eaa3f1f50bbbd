/*
 * Loads the example measurement configurations from the output directory through a reader that
 * validates against MeasurementConfiguration.xsd, and deserializes them with XmlSerializer. Read
 * is the single loading path for all three tests. Two tests check that the CAN bus and XCP gateway
 * examples come through with their expected devices, channels, events and images. The third checks
 * that a copy with one attribute turned into text is refused.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using DE.Velmerix.Interfaces.MeasureDataProvider;
using Xunit;

namespace DE.Velmerix.Interfaces.MeasureDataProvider.Tests
{
    public class MeasurementConfigurationSchemaTests
    {
        /// <summary>
        /// Both the schema and the Examples folder are looked up next to the test binaries.
        /// </summary>
        private static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;

        // Reads a configuration the way MeasurementConfigurationFileManager.ReadMeasurementConfiguration does.
        internal static MeasurementConfigurationType Read(string xmlFile)
        {
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.IgnoreWhitespace = true;
            readerSettings.IgnoreComments = true;
            readerSettings.ValidationType = ValidationType.Schema;
            // Passing null as the namespace makes the schema set use the schema's own
            // targetNamespace.
            readerSettings.Schemas.Add(null, Path.Combine(BaseDirectory, "MeasurementConfiguration.xsd"));
            using (XmlReader reader = XmlReader.Create(xmlFile, readerSettings))
            {
                // The serializer pulls nodes through the validating reader, so a schema violation
                // stops deserialization partway through. XmlSerializer reports that as an
                // InvalidOperationException that wraps the validation error.
                return (MeasurementConfigurationType)new XmlSerializer(typeof(MeasurementConfigurationType)).Deserialize(reader);
            }
        }

        [Fact]
        public void CanBusExampleValidatesAndDeserializes()
        {
            MeasurementConfigurationType configuration = Read(Path.Combine(BaseDirectory, "Examples", "CanBusExample.xml"));

            // Items must hold exactly one entry, and it must be a CanBusType.
            CanBusType canBus = Assert.IsType<CanBusType>(Assert.Single(configuration.Items));
            Assert.Equal(HardwareInterfaceLibraryType.CANAPI2, canBus.AdapterIdentification.Library);
            Assert.Equal(new[] { "Engine control", "Brake control" }, canBus.CANDevices.Select(d => d.DisplayName));
            MessageBasedChannelType speed = canBus.CANDevices[0].CANChannel[0];
            Assert.Equal("ECU.Speed", speed.ChannelId);
            Assert.Equal(7000.0, speed.YMaximum);
            Assert.Equal(10000U, speed.MessageRate);
            // Five channels in total across the two devices.
            Assert.Equal(5, canBus.CANDevices.Sum(d => d.CANChannel.Length));
            Assert.Equal(SchemaVersionNumberType.V800, configuration.ConfigurationInfo.SchemaVersion);
            Assert.Equal(new[] { "Bus", "Device", "Channel" }, configuration.DefinedImages.Select(i => i.ImageId));
        }

        [Fact]
        public void XcpGatewayExampleValidatesAndDeserializes()
        {
            MeasurementConfigurationType configuration = Read(Path.Combine(BaseDirectory, "Examples", "XcpGatewayExample.xml"));

            XCPGatewayType gateway = Assert.IsType<XCPGatewayType>(Assert.Single(configuration.Items));
            Assert.Equal(HardwareInterfaceLibraryType.XCPMLibrary, gateway.AdapterIdentification.Library);
            Assert.Equal(new[] { "Powertrain", "Chassis" }, gateway.DefinedDisplayGroups.Select(g => g.DisplayGroupId));
            Assert.Equal("Chassis", gateway.GatewayDevices[1].DisplayGroupId);
            Assert.Equal(2U, gateway.GatewayDevices[0].GatewayChannel[1].EventChannelNumber);
            Assert.Equal(2, gateway.XCPDefinedDAQLists.Length);
            Assert.Equal(100U, gateway.XCPDefinedEvents[1].EventChannelTimeCycle);
            Assert.NotEmpty(configuration.DefinedImages[0].Image);
        }

        [Fact]
        public void FileBreakingTheSchemaIsRejected()
        {
            string text = File.ReadAllText(Path.Combine(BaseDirectory, "Examples", "CanBusExample.xml"));
            string broken = Path.GetTempFileName();
            // Replaces a numeric maximum with text, which the validating reader refuses. If the
            // example ever stops containing that exact attribute text, Replace changes nothing and
            // the test fails because no exception is thrown.
            File.WriteAllText(broken, text.Replace("YMaximum=\"7000\"", "YMaximum=\"high\""));
            try
            {
                Assert.Throws<InvalidOperationException>(() => Read(broken));
            }
            finally
            {
                // GetTempFileName creates a real file, so it is removed whether or not the
                // assertion passed.
                File.Delete(broken);
            }
        }
    }
}
