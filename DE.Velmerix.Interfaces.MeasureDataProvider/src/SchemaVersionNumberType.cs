namespace DE.Velmerix.Interfaces.MeasureDataProvider
{
	using System.Xml.Serialization;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public enum SchemaVersionNumberType : int
	{
		[System.Xml.Serialization.XmlEnumAttribute("V8.00")]
		V800,
}
}
