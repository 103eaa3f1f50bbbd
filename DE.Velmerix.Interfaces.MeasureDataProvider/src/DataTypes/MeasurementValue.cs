using System.Text;

#pragma warning disable 1591

namespace DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes
{
    /// <summary>
    ///     A data type to specifies the available historical data of a measured signal without database requests.
    /// </summary>
	public sealed class MeasurementValue : System.IEquatable<MeasurementValue>
    {
        /// <summary>
        ///     The time stamp value.
        /// </summary>
        public ulong Ticks { get; set; }

        /// <summary>
        ///     The measured value as double.
        /// </summary>
        public double MeasuredValue { get; set; }

        public MeasurementValue()
        {
            Ticks = 0;
            // NaN marks a value that has not been set, and 0 stays available as a real
            // measurement.
            MeasuredValue = double.NaN;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="ticks">The time stamp</param>
        /// <param name="measuredValue">The measured value</param>
        public MeasurementValue(ulong ticks, double measuredValue)
        {
            Ticks = ticks;
            MeasuredValue = measuredValue;
        }

        #region Equality

        public bool Equals(MeasurementValue other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // double.Equals treats NaN as equal to NaN, unlike ==, so two unset values compare
            // equal. This matches the hash.
            return Ticks == other.Ticks && MeasuredValue.Equals(other.MeasuredValue);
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
            return obj is MeasurementValue && Equals((MeasurementValue) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Ticks is folded with multiply-by-397, and the double hash is XORed in.
                return (Ticks.GetHashCode()*397) ^ MeasuredValue.GetHashCode();
            }
        }

        public static bool operator ==(MeasurementValue left, MeasurementValue right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(MeasurementValue left, MeasurementValue right)
        {
            return !Equals(left, right);
        }

        #endregion Equality

        /// <summary>
        ///     Returns string whose content represents the <code>MeasurementValue</code> instance.
        /// </summary>
        /// <returns>String whose content represents the <code>MeasurementValue</code> instance.</returns>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(GetType());
            stringBuilder.Append("{");
            stringBuilder.Append("[Ticks = ").Append(Ticks).Append("], ");
            // The double is formatted with the current culture, so the decimal separator can vary
            // between machines.
            stringBuilder.Append("[MeasuredValue = ").Append(MeasuredValue).Append("]");
            stringBuilder.Append("}");
            return stringBuilder.ToString();
        }
    }
}
