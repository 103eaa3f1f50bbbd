namespace DE.Velmerix.Interfaces.MeasureDataProvider
{
	using System.Xml.Serialization;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public enum ValueDataType : int
	{
	    Unknown = 0,
    
	    SignedInteger = 1,
    
	    UnsignedInteger = 2,
    
	    FloatingPoint = 3,
	}
}
