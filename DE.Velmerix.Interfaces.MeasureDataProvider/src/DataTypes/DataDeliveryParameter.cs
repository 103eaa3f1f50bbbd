/*
 * Bundles the consumer, group and data source identifiers with the delivery properties that apply
 * when a data source is registered for delivery, and defines value equality over all four. The
 * typed Equals compares the two ids as numbers, the source id as an ordinal string, and the
 * properties through DataDeliveryProperties.Equals. GetHashCode folds in the same four fields, so
 * equal instances hash alike. ToString flattens the nested properties into the same bracketed list
 * as the ids.
 */
using System.Text;

#pragma warning disable 1591

namespace DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes
{
    /// <summary>
    ///     Specifies the parameter settings when registering a data source in the data delivery.
    /// </summary>
	public sealed class DataDeliveryParameter : System.IEquatable<DataDeliveryParameter>
    {
        /// <summary>
        ///     The consumer id.
        /// </summary>
        public uint ConsumerId { get; set; }

        /// <summary>
        ///     The data group id.
        /// </summary>
        public uint GroupId { get; set; }

        /// <summary>
        ///     The data source id.
        /// </summary>
        public string DataSourceId { get; set; }

        /// <summary>
        ///     The data delivery properties.
        /// </summary>
        public DataDeliveryProperties Properties { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public DataDeliveryParameter()
        {
            ConsumerId = 0;
            GroupId = 0;
            // DataSourceId defaults to an empty string rather than null, so a default instance is
            // not equal to one whose DataSourceId was set to null.
            DataSourceId = string.Empty;
            Properties = new DataDeliveryProperties();
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="consumerId">Consumer Id</param>
        /// <param name="groupId">Data Group Id</param>
        /// <param name="dataSourceId">Data Source Id</param>
        /// <param name="dataDeliveryProperties">Data delivery properties</param>
        public DataDeliveryParameter(uint consumerId, uint groupId, string dataSourceId, DataDeliveryProperties dataDeliveryProperties)
        {
            ConsumerId = consumerId;
            GroupId = groupId;
            DataSourceId = dataSourceId;
            Properties = dataDeliveryProperties;
        }

        #region Equality

        public bool Equals(DataDeliveryParameter other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Fields are compared in order and the chain stops at the first mismatch;
            // string.Equals treats two null ids as equal and compares case-sensitively.
            return ConsumerId == other.ConsumerId && GroupId == other.GroupId && string.Equals(DataSourceId, other.DataSourceId) && Equals(Properties, other.Properties);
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
            return obj is DataDeliveryParameter && Equals((DataDeliveryParameter) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies the running value by 397 and XORs in the next field,
                // wrapping on overflow inside unchecked; with ConsumerId 1, GroupId 2 and both
                // references null, 1 * 397 ^ 2 = 399, then 399 * 397 = 158403 and 158403 * 397 =
                // 62885991.
                int hashCode = (int) ConsumerId;
                hashCode = (hashCode*397) ^ (int) GroupId;
                hashCode = (hashCode*397) ^ (DataSourceId?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (Properties?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        public static bool operator ==(DataDeliveryParameter left, DataDeliveryParameter right)
        {
            // Both operators delegate to the static object.Equals, so comparing an instance with
            // null returns a result instead of throwing.
            return Equals(left, right);
        }

        public static bool operator !=(DataDeliveryParameter left, DataDeliveryParameter right)
        {
            return !Equals(left, right);
        }

        #endregion Equality

        /// <summary>
        ///     Returns string whose content represents the <code>DataDeliveryParameter</code> instance.
        /// </summary>
        /// <returns>String whose content represents the <code>DataDeliveryParameter</code> instance.</returns>
        public override string ToString()
        {
            // GetType() writes the full type name first, then each value goes into its own bracket
            // pair; the three delivery values are read directly from Properties.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(GetType());
            stringBuilder.Append("{");
            stringBuilder.Append("[ConsumerId = ").Append(ConsumerId).Append("], ");
            stringBuilder.Append("[GroupId = ").Append(GroupId).Append("], ");
            stringBuilder.Append("[DataSourceId = ").Append(DataSourceId).Append("], ");
            stringBuilder.Append("[RefreshRate = ").Append(Properties.RefreshRate).Append("], ");
            stringBuilder.Append("[PixelTimeRatio = ").Append(Properties.PixelTimeRatio).Append("], ");
            stringBuilder.Append("[PixelValueRatio = ").Append(Properties.PixelValueRatio).Append("]");
            stringBuilder.Append("}");
            return stringBuilder.ToString();
        }
    }
}
