/*
 * Holds a consumer id together with the delivery properties to apply when that consumer's data
 * delivery is changed, and gives the pair value equality. Equality and hashing combine ConsumerId
 * with the nested DataDeliveryProperties, whose own Equals and GetHashCode decide that part. The
 * == and != operators go through the static object.Equals, so nulls are settled before the typed
 * Equals is reached.
 */
using System.Text;

#pragma warning disable 1591

namespace DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes
{
    /// <summary>
    ///     Specifies the parameter settings when changing the data delivery for entire measurement or group within
    ///     measurement.
    /// </summary>
    public sealed class DataDeliveryChangeParameter : System.IEquatable<DataDeliveryChangeParameter>
    {
        /// <summary>
        ///     The consumer id.
        /// </summary>
        public uint ConsumerId { get; set; }

        /// <summary>
        ///     The data delivery properties.
        /// </summary>
        public DataDeliveryProperties Properties { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public DataDeliveryChangeParameter()
        {
            // Starts with a fresh properties object that carries that class's defaults, so
            // Properties is not null after this constructor; ConsumerId stays 0.
            Properties = new DataDeliveryProperties();
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="consumerId">Consumer Id</param>
        /// <param name="dataDeliveryProperties">Data delivery properties</param>
        public DataDeliveryChangeParameter(uint consumerId, DataDeliveryProperties dataDeliveryProperties)
        {
            ConsumerId = consumerId;
            // The given properties instance is stored as is, so later changes made to it through
            // another reference also show up here; a null argument leaves Properties null, which
            // Equals and GetHashCode both accept.
            Properties = dataDeliveryProperties;
        }

        #region Equality

        public bool Equals(DataDeliveryChangeParameter other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Properties is compared with the static object.Equals, so two null Properties count
            // as equal; otherwise DataDeliveryProperties.Equals decides.
            return ConsumerId == other.ConsumerId && Equals(Properties, other.Properties);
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
            return obj is DataDeliveryChangeParameter && Equals((DataDeliveryChangeParameter) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The uint id is reinterpreted as int inside unchecked, multiplied by 397 and
                // XORed with the properties hash; for example ConsumerId 2 with null Properties
                // gives 2 * 397 ^ 0 = 794, and ConsumerId 4294967295 becomes -1 before the
                // multiply.
                return ((int) ConsumerId * 397) ^ (Properties?.GetHashCode() ?? 0);
            }
        }

        public static bool operator ==(DataDeliveryChangeParameter left, DataDeliveryChangeParameter right)
        {
            // object.Equals returns true for the same reference or two nulls, returns false when
            // only one side is null, and otherwise calls the overridden Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=(DataDeliveryChangeParameter left, DataDeliveryChangeParameter right)
        {
            return !Equals(left, right);
        }

        #endregion Equality

        /// <summary>
        ///     Returns string whose content represents the <code>DataDeliveryChangeParameter</code> instance.
        /// </summary>
        /// <returns>String whose content represents the <code>DataDeliveryChangeParameter</code> instance.</returns>
        public override string ToString()
        {
            // Produces text such as the full type name followed by {[ConsumerId = 7], [RefreshRate
            // = 50], ...}, reading the last three values directly from Properties.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(GetType());
            stringBuilder.Append("{");
            stringBuilder.Append("[ConsumerId = ").Append(ConsumerId).Append("], ");
            stringBuilder.Append("[RefreshRate = ").Append(Properties.RefreshRate).Append("], ");
            stringBuilder.Append("[PixelTimeRatio = ").Append(Properties.PixelTimeRatio).Append("], ");
            stringBuilder.Append("[PixelValueRatio = ").Append(Properties.PixelValueRatio).Append("]");
            stringBuilder.Append("}");
            return stringBuilder.ToString();
        }
    }
}
