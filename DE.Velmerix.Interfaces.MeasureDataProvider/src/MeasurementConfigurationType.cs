namespace DE.Velmerix.Interfaces.MeasureDataProvider
{
	using System.Xml.Serialization;

	/// <summary>
	///     The root of a measurement configuration file (MeasurementConfiguration.xsd): general information, the
	///     data sources (CAN bus, CAN trace or XCP gateway) and the images the device tree shows.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlRootAttribute("MeasurementConfiguration")]
	public class MeasurementConfigurationType
	{
		public ConfigurationInfoType ConfigurationInfo { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("CanBus", typeof(CanBusType))]
		[System.Xml.Serialization.XmlElementAttribute("CanTrace", typeof(CanTraceType))]
		[System.Xml.Serialization.XmlElementAttribute("XCPGateway", typeof(XCPGatewayType))]
		public BusBaseType[] Items { get; set; }

		[System.Xml.Serialization.XmlArrayItemAttribute("Image", IsNullable = false)]
		public ImageType[] DefinedImages { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public class ConfigurationInfoType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ConfigurationName { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public SchemaVersionNumberType SchemaVersion { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public ConfigurationStateType ConfigurationState { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public class BusInformationType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string BusImageId { get; set; }

		/// <summary>
		///     The file the configuration stands for; setups and PDF documents are kept in folders beside it.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string SourceFile { get; set; }
	}

	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CanBusType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CanTraceType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(XCPGatewayType))]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public abstract class BusBaseType
	{
		public BusInformationType BusInformation { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public class CanAdapterIdentificationType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Name { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public HardwareInterfaceLibraryType Library { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public class CanBusType : BusBaseType
	{
		public CanAdapterIdentificationType AdapterIdentification { get; set; }

		[System.Xml.Serialization.XmlArrayItemAttribute("CANDevice", IsNullable = false)]
		public CANDeviceType[] CANDevices { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public class TraceFileType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string FileName { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public TraceFileFormatType Format { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public class CanTraceType : BusBaseType
	{
		public TraceFileType TraceFile { get; set; }

		[System.Xml.Serialization.XmlArrayItemAttribute("CANDevice", IsNullable = false)]
		public CANDeviceType[] CANDevices { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public class XCPGatewayType : BusBaseType
	{
		public CanAdapterIdentificationType AdapterIdentification { get; set; }

		[System.Xml.Serialization.XmlArrayItemAttribute("DisplayGroup", IsNullable = false)]
		public DisplayGroupType[] DefinedDisplayGroups { get; set; }

		[System.Xml.Serialization.XmlArrayItemAttribute("GatewayDevice", IsNullable = false)]
		public GatewayDeviceType[] GatewayDevices { get; set; }

		[System.Xml.Serialization.XmlArrayItemAttribute("DAQList", IsNullable = false)]
		public XCPDAQListType[] XCPDefinedDAQLists { get; set; }

		[System.Xml.Serialization.XmlArrayItemAttribute("Event", IsNullable = false)]
		public XCPEventType[] XCPDefinedEvents { get; set; }
	}

	[System.Xml.Serialization.XmlIncludeAttribute(typeof(CANDeviceType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(GatewayDeviceType))]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public abstract class BaseDeviceType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DisplayName { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DeviceImageId { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public class CANDeviceType : BaseDeviceType
	{
		[System.Xml.Serialization.XmlElementAttribute("CANChannel")]
		public MessageBasedChannelType[] CANChannel { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public class GatewayDeviceType : BaseDeviceType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DisplayGroupId { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("GatewayChannel")]
		public MemoryVariableBasedChannelType[] GatewayChannel { get; set; }
	}

	[System.Xml.Serialization.XmlIncludeAttribute(typeof(MessageBasedChannelType))]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(MemoryVariableBasedChannelType))]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public abstract class ChannelBaseType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ChannelId { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DisplayName { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ChannelImageId { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Unit { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double YMinimum { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double YMaximum { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public class MessageBasedChannelType : ChannelBaseType
	{
		/// <summary>
		///     The time between two messages of the channel in microseconds.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public uint MessageRate { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public class MemoryVariableBasedChannelType : ChannelBaseType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public uint EventChannelNumber { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public class XCPDAQListType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public uint DAQListNumber { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public uint EventChannelNumber { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public class XCPEventType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public uint EventChannelNumber { get; set; }

		/// <summary>
		///     The event's cycle, counted in <see cref="EventChannelTimeUnit"/>.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public uint EventChannelTimeCycle { get; set; }

		/// <summary>
		///     The length of one cycle unit in milliseconds.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public double EventChannelTimeUnit { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public class DisplayGroupType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DisplayGroupId { get; set; }

		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string DisplayGroupImageId { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public class ImageType
	{
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string ImageId { get; set; }

		/// <summary>
		///     The image as .ico data.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
		public byte[] Image { get; set; }
	}
}
