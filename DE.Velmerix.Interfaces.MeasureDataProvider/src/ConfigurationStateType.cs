namespace DE.Velmerix.Interfaces.MeasureDataProvider
{
	using System.Xml.Serialization;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public enum ConfigurationStateType
	{
	    unknownState = 0,
    
	    isVerifiedBusConfiguration = 1,
    
	    isLoadedFromDisk = 2,
    
	    isEmptyConfiguration = 3,
}
}
