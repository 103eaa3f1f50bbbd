/*
 * Loads a measurement configuration XML file, validated against an XSD schema, into one shared
 * MeasurementConfigurationType, and answers lookups from the first entry of its Items. Each
 * successful read replaces the held object, and every later lookup reads whatever was loaded last.
 * The first item is handled as either a CAN bus or an XCP gateway. Its bus source file gives the
 * configuration directory and the source file, and its devices give a channel map keyed by channel
 * id. Read failures and the directory and source-file lookups are logged and rethrown wrapped in
 * MeasurementConfigurationFileManagerException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using log4net;
using DE.Velmerix.View.Common;
using DE.Velmerix.View.Exceptions;
using DE.Velmerix.Interfaces.MeasureDataProvider;
using System.Xml.Serialization;

namespace DE.Velmerix.View.Configuration
{
    /// <summary>
    /// Singleton-Class
    /// </summary>
    public sealed class MeasurementConfigurationFileManager : Singleton<MeasurementConfigurationFileManager>
    {
        /// <summary>
        /// default CTor
        /// </summary>
        private MeasurementConfigurationFileManager()
        {
            // The field must be non-null before the first read, because
            // ReadMeasurementConfiguration takes the serializer's type from it.
            this.measurementConfiguration = new MeasurementConfigurationType();
        }

        /// <summary>
        /// The logger used by this object.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        /// <param name="xsdFileInfo"></param>
        /// <param name="xmlFileInfo"></param>
        public void ReadMeasurementConfiguration(FileInfo xsdFileInfo, FileInfo xmlFileInfo)
        {
            try
            {
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                readerSettings.IgnoreWhitespace = true;
                readerSettings.IgnoreComments = true;
                // With schema validation on, a document that breaks the XSD throws during
                // Deserialize and ends up in the catch below. The null namespace takes the target
                // namespace from the schema itself.
                readerSettings.ValidationType = ValidationType.Schema;
                readerSettings.Schemas.Add(null, xsdFileInfo.FullName);

                using (XmlReader reader = XmlReader.Create(xmlFileInfo.FullName, readerSettings))
                {
                    XmlSerializer deserializer = new XmlSerializer(this.measurementConfiguration.GetType());
                    // The field is assigned only after deserialization succeeds, so a failed read
                    // keeps the previously loaded configuration.
                    this.measurementConfiguration = (MeasurementConfigurationType)deserializer.Deserialize(reader);
                }
            }
            catch (Exception ioe)
            {
                // Every exception lands here, including a missing XML or XSD file, and each one is
                // reported as an invalid file.
                Logger.Error("The XML file '" + xmlFileInfo.FullName + "' is not valid!", ioe);
                throw new MeasurementConfigurationFileManagerException("The XML file '" + xmlFileInfo.FullName + "' is not valid!", ioe);
            }
        }

        public DirectoryInfo GetConfigurationDirectory()
        {
            DirectoryInfo directoryInfo = null;

            try
            {
                // Both type checks run, and each uses `as`, so an item of neither type leaves the
                // result null. An empty or null Items throws, and that is wrapped below.
                CanBusType canBusType = this.MeasurementConfiguration.Items[0] as CanBusType;
                if (canBusType != null)
                {
                    // A relative SourceFile is resolved against the current working directory. For
                    // example, "cfg/bus.dbc" yields the directory "<cwd>/cfg".
                    FileInfo fileInfo = new FileInfo(canBusType.BusInformation.SourceFile);
                    directoryInfo = fileInfo.Directory;
                }

                XCPGatewayType gatewayType = this.MeasurementConfiguration.Items[0] as XCPGatewayType;
                if (gatewayType != null)
                {
                    FileInfo fileInfo = new FileInfo(gatewayType.BusInformation.SourceFile);
                    directoryInfo = fileInfo.Directory;
                }
            }
            catch (Exception e)
            {
                Logger.Error("Configuration directory could not be determined!", e);
                throw new MeasurementConfigurationFileManagerException("Configuration directory could not be determined!", e);
            }

            return directoryInfo;
        }

        public FileInfo GetConfigurationSourceFileInfo()
        {
            FileInfo sourceFileInfo = null;

            try
            {
                // Both branches read the same BusInformation.SourceFile, so the type checks only
                // decide whether a FileInfo is made at all. Any other item type returns null.
                if (MeasurementConfiguration.Items[0] is CanBusType)
                {
                    sourceFileInfo = new FileInfo(MeasurementConfiguration.Items[0].BusInformation.SourceFile);
                }
                else if (MeasurementConfiguration.Items[0] is XCPGatewayType)
                {
                    sourceFileInfo = new FileInfo(MeasurementConfiguration.Items[0].BusInformation.SourceFile);
                }

                return sourceFileInfo;
            }
            catch (Exception e)
            {
                Logger.Error("Configuration source file could not be determined!", e);
                throw new MeasurementConfigurationFileManagerException("Configuration source file could not be determined!", e);
            }
        }

        public Dictionary<string, ChannelBaseType> GetChannelsFromMeasurementConfiguration()
        {
            // Construct map with ChannelId as key and channeldef as value.
            Dictionary<string, ChannelBaseType> treeviewChannelList = new Dictionary<string, ChannelBaseType>();

            // The field and the property refer to the same object.
            CanBusType canType = this.measurementConfiguration.Items[0] as CanBusType;
            XCPGatewayType gatewayType = this.MeasurementConfiguration.Items[0] as XCPGatewayType;

            if (canType != null)
            {
                // Channels from all CAN devices are flattened into one sequence. Dictionary.Add
                // throws ArgumentException if two channels share a ChannelId.
                foreach (MessageBasedChannelType channelDef in canType.CANDevices.SelectMany((CANDeviceType d) => d.CANChannel))
                {
                    treeviewChannelList.Add(channelDef.ChannelId, channelDef);
                }
            }

            // When the first item is a gateway, its devices' channels go into the same map.
            // Nothing here is caught, so duplicate ids or an empty Items reach the caller
            // unwrapped.
            if (gatewayType != null)
            {
                foreach (MemoryVariableBasedChannelType channelDef in gatewayType.GatewayDevices.SelectMany((GatewayDeviceType d) => d.GatewayChannel))
                {
                    treeviewChannelList.Add(channelDef.ChannelId, channelDef);
                }
            }

            return treeviewChannelList;
        }

        private MeasurementConfigurationType measurementConfiguration;

        public MeasurementConfigurationType MeasurementConfiguration
        {
            get { return this.measurementConfiguration; }
        }
    }
}
