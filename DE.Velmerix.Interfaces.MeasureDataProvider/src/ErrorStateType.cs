namespace DE.Velmerix.Interfaces.MeasureDataProvider
{
	using System.Xml.Serialization;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	public enum ErrorStateType : int
	{
	    NO_SENSOR = 0,
    
	    TIME_OUT = 1,
    
	    OVERFLOW = 2,
    
	    UNDERFLOW = 3,
    
	    PERIOD_TOO_SMALL = 4,
    
	    OUT_OF_RANGE = 5,
    
	    ERROR_7FFF = 6,
    
	    ERROR_7FFE = 7,
    
	    ERROR_7FFD = 8,
    
	    ERROR_7FFC = 9,
    
	    SUPPLY_RANGE_OVERFLOW = 10,
    
	    INPUT_RANGE_OVERFLOW = 11,
    
	    OUTPUT_RANGE_OVERFLOW = 12,
    
	    OUTPUT_RANGE_UNDERFLOW = 13,
    
	    INPUT_RANGE_UNDERFLOW = 14,
    
	    SUPPLY_RANGE_UNDERFLOW = 15,
    
	    ERROR_8004 = 16,
    
	    ERROR_8003 = 17,
    
	    ERROR_8002 = 18,
    
	    ERROR_8001 = 19,
    
	    HARDWARE_ERROR = 20,
}
}
