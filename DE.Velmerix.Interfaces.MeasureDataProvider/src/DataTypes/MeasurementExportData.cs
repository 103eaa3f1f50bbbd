/*
 * Collects what an export needs: the measurement's descriptive metadata, the target data format, a
 * view configuration byte block and the data container specification. Equality compares the two
 * nested objects through their own Equals, the format by enum value and the view bytes through
 * object.Equals. GetHashCode mixes in the same four values.
 */
#pragma warning disable 1591

namespace DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes
{
	public sealed class MeasurementExportData : System.IEquatable<MeasurementExportData>
    {
        public MeasurementDescription MeasurementDescription { get; set; }

        public DataFormatType DataFormatType { get; set; }

        public byte[] ViewConfiguration { get; set; }

        public DataSpecification DataSpecification { get; set; }

        public MeasurementExportData()
        {
            // A default instance has empty description and specification objects, an unknown
            // format and a null view configuration.
            MeasurementDescription = new MeasurementDescription();
            DataFormatType = DataFormatType.UnknownDataFormat;
            ViewConfiguration = null;
            DataSpecification = new DataSpecification();
        }

        public MeasurementExportData(MeasurementDescription measurementDescription, DataFormatType dataFormatType, byte[] viewConfiguration, DataSpecification dataSpecification)
        {
            // All references are stored as given, so the nested objects stay shared with the
            // caller and null arguments stay null.
            MeasurementDescription = measurementDescription;
            DataFormatType = dataFormatType;
            ViewConfiguration = viewConfiguration;
            DataSpecification = dataSpecification;
        }

        #region Equality

        public bool Equals(MeasurementExportData other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Each reference member goes through the static object.Equals, so both sides being
            // null counts as a match before any typed Equals is called.
            return Equals(MeasurementDescription, other.MeasurementDescription) && DataFormatType == other.DataFormatType && Equals(ViewConfiguration, other.ViewConfiguration) && Equals(DataSpecification, other.DataSpecification);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return obj is MeasurementExportData && Equals((MeasurementExportData) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (MeasurementDescription?.GetHashCode() ?? 0);
                // DataFormatType is mixed in by its integer value, for example BlfDataFormat adds
                // 3, while each null member adds 0.
                hashCode = (hashCode*397) ^ (int) DataFormatType;
                hashCode = (hashCode*397) ^ (ViewConfiguration?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (DataSpecification?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Delegates to the static object.Equals, so null operands never reach the instance method.
        /// </summary>
        public static bool operator ==(MeasurementExportData left, MeasurementExportData right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(MeasurementExportData left, MeasurementExportData right)
        {
            return !Equals(left, right);
        }

        #endregion Equality

    }
}
