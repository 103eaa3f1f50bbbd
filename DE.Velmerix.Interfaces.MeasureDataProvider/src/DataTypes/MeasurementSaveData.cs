/*
 * Groups the description, the view configuration bytes and the data specification handed over when
 * a measurement is saved, with value equality over those three. It matches the export record
 * except that it has no data format field.
 */
#pragma warning disable 1591

namespace DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes
{
	public sealed class MeasurementSaveData : System.IEquatable<MeasurementSaveData>
    {
        public MeasurementDescription MeasurementDescription { get; set; }

        public byte[] ViewConfiguration { get; set; }

        public DataSpecification DataSpecification { get; set; }

        public MeasurementSaveData()
        {
            // Defaults give non-null description and specification objects and a null view
            // configuration.
            MeasurementDescription = new MeasurementDescription();
            ViewConfiguration = null;
            DataSpecification = new DataSpecification();
        }

        public MeasurementSaveData(MeasurementDescription measurementDescription, byte[] viewConfiguration, DataSpecification dataSpecification)
        {
            MeasurementDescription = measurementDescription;
            ViewConfiguration = viewConfiguration;
            DataSpecification = dataSpecification;
        }

        #region Equality

        public bool Equals(MeasurementSaveData other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The description and specification compare through their own Equals; all three
            // members go through the static object.Equals, so nulls on both sides match.
            return Equals(MeasurementDescription, other.MeasurementDescription) && Equals(ViewConfiguration, other.ViewConfiguration) && Equals(DataSpecification, other.DataSpecification);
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
            return obj is MeasurementSaveData && Equals((MeasurementSaveData) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes the three member hashes with the 397 multiplier, each null counting as 0,
                // so an instance whose three members are all null hashes to 0.
                int hashCode = (MeasurementDescription?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (ViewConfiguration?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (DataSpecification?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Delegates to the static object.Equals, which returns true for two nulls and false when
        /// only one operand is null.
        /// </summary>
        public static bool operator ==(MeasurementSaveData left, MeasurementSaveData right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(MeasurementSaveData left, MeasurementSaveData right)
        {
            return !Equals(left, right);
        }

        #endregion Equality

    }
}
