/*
 * Load data with no members of its own, built only through the base's three-argument constructor;
 * the base's runtime type check keeps it apart from plain load data.
 */
#pragma warning disable 1591

namespace DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes
{
	public sealed class MeasurementImportData : MeasurementLoadData
    {
        public MeasurementImportData(MeasurementDescription measurementDescription, MeasurementConfigurationType measurementConfiguration, byte[] viewConfiguration)
            : base(measurementDescription, measurementConfiguration, viewConfiguration)
        {
        }
	}
}
