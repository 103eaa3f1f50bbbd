/*
 * Holds the description, the measurement configuration and the view configuration bytes used when
 * a measurement is loaded, and serves as the base of the import variant. Equality and hashing
 * combine all three members through the static object.Equals and null-aware hashes.
 */
#pragma warning disable 1591

namespace DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes
{
	/// <summary>
	/// Unsealed, unlike the other data types here, so it can act as a base class.
	/// </summary>
	public class MeasurementLoadData : System.IEquatable<MeasurementLoadData>
    {
        public MeasurementDescription MeasurementDescription { get; set; }

        public MeasurementConfigurationType MeasurementConfiguration { get; set; }

        public byte[] ViewConfiguration { get; set; }

        public MeasurementLoadData()
        {
            // Defaults give non-null description and configuration objects but a null view
            // configuration.
            MeasurementDescription = new MeasurementDescription();
            MeasurementConfiguration = new MeasurementConfigurationType();
            ViewConfiguration = null;
        }

        public MeasurementLoadData(MeasurementDescription measurementDescription, MeasurementConfigurationType measurementConfiguration, byte[] viewConfiguration)
        {
            MeasurementDescription = measurementDescription;
            MeasurementConfiguration = measurementConfiguration;
            ViewConfiguration = viewConfiguration;
        }

        #region Equality

        public bool Equals(MeasurementLoadData other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // All three members go through the static object.Equals, so a null on both sides
            // counts as equal and otherwise the member's own Equals decides.
            return Equals(MeasurementDescription, other.MeasurementDescription) && Equals(MeasurementConfiguration, other.MeasurementConfiguration) && Equals(ViewConfiguration, other.ViewConfiguration);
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
            // Requires exactly the same runtime type rather than a compatible one, so a
            // MeasurementImportData and a MeasurementLoadData with identical members are unequal
            // here and through ==.
            return (obj.GetType() == GetType()) && Equals((MeasurementLoadData) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same 397 multiply-and-XOR mixing as the other data types, with null
                // members counting as 0.
                int hashCode = (MeasurementDescription?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (MeasurementConfiguration?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (ViewConfiguration?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Goes through the static object.Equals and so through the runtime type check in
        /// Equals(object).
        /// </summary>
        public static bool operator ==(MeasurementLoadData left, MeasurementLoadData right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(MeasurementLoadData left, MeasurementLoadData right)
        {
            return !Equals(left, right);
        }

        #endregion Equality
    }
}
