namespace DE.Velmerix.Interfaces.MeasureDataProvider
{
	using System.Xml.Serialization;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public enum ByteOrderType : int
	{
	    Unknown = 0,
    
	    Intel = 1,
    
	    Motorola = 2,
}
}
