namespace DE.Velmerix.Interfaces.MeasureDataProvider
{
	using System.Xml.Serialization;

	/// <summary>
	///     A hardware library supplier or communication channel
	///     This type specifies a hardware interface library to access hardware bus communication channels for a specific
	///     hardware. It is one of the important directives when requesting a measurement configuration from database,
	///     loading a measurement configuration from disk or to access hardware communication channels.
	///     
	///     
	///     CANAPI2 universal CAN driver API (windows only)
	///     XCPM-Library EHLIB (windows and linux)
	///         BOA Universal CAN driver API (windows and linux)
	/// 
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public enum HardwareInterfaceLibraryType : int
	{
	    UnknownLibrary = 0,
    
	    CANAPI2 = 1,
    
		[System.Xml.Serialization.XmlEnumAttribute("XCPM-Library")]
		XCPMLibrary = 2,
    
	    BOA = 3,
}
}
