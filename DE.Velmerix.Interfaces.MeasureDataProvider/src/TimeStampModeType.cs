namespace DE.Velmerix.Interfaces.MeasureDataProvider
{
	using System.Xml.Serialization;

	/// <summary>
	///     The time stamp mode to be used by the capturing hardware.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public enum TimeStampModeType : int
	{
	    STS_LAST = 0,
    
	    STS_FIRST = 1,
}
}
