/*
 * Identifies data formats by number, with 0 meaning the format is unknown.
 */
namespace DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes
{
	public enum DataFormatType
	{
		UnknownDataFormat = 0,

		VelmerixDataFormat = 1,

		MdfDataFormat = 2,

		BlfDataFormat = 3,
	}
}
