using System.Text;

#pragma warning disable 1591

namespace DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes
{
    /// <summary>
    ///     Specifies the parameter settings for a goto in a special measurement group.
    /// </summary>
	public sealed class GotoForGroupParameter : System.IEquatable<GotoForGroupParameter>
    {
        /// <summary>
        ///     The id of the entity group.
        /// </summary>
        public uint GroupId { get; set; }

        /// <summary>
        ///     The read position that determines the start position of a data range.
        /// </summary>
        public ulong ReadPosition { get; set; }

        /// <summary>
        ///     The interval from the start of a data range determines the end position of the period.
        /// </summary>
        public ulong Interval { get; set; }

        /// <summary>
        ///     The data delivery properties.
        /// </summary>
        public DataDeliveryProperties Properties { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public GotoForGroupParameter()
        {
            GroupId = 0;
            ReadPosition = 0;
            Interval = 0;
            // Properties starts as a fresh instance with the default 50 ms refresh rate, so
            // ToString is safe on a default-constructed object.
            Properties = new DataDeliveryProperties();
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="groupId">the id of the group</param>
        /// <param name="readPosition">The read position that determines the start position</param>
        /// <param name="interval">The end position</param>
        /// <param name="dataDeliveryProperties">Data delivery properties</param>
        public GotoForGroupParameter(uint groupId, ulong readPosition, ulong interval, DataDeliveryProperties dataDeliveryProperties)
        {
            GroupId = groupId;
            ReadPosition = readPosition;
            Interval = interval;
            // The Properties reference is kept as given, so it is shared with the caller.
            Properties = dataDeliveryProperties;
        }

        #region Equality

        public bool Equals(GotoForGroupParameter other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // ReadPosition and Interval are ulong values compared exactly. Properties is compared
            // by value, and two null Properties count as equal.
            return GroupId == other.GroupId && ReadPosition == other.ReadPosition && Interval == other.Interval && Equals(Properties, other.Properties);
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
            return obj is GotoForGroupParameter && Equals((GotoForGroupParameter) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (int) GroupId;
                // ulong.GetHashCode XORs the high and low 32 bits, so positions beyond the uint
                // range still affect the hash.
                hashCode = (hashCode*397) ^ ReadPosition.GetHashCode();
                hashCode = (hashCode*397) ^ Interval.GetHashCode();
                hashCode = (hashCode*397) ^ (Properties?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        public static bool operator ==(GotoForGroupParameter left, GotoForGroupParameter right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(GotoForGroupParameter left, GotoForGroupParameter right)
        {
            return !Equals(left, right);
        }

        #endregion Equality

        /// <summary>
        ///     Returns string whose content represents the <code>GotoForGroupParameter</code> instance.
        /// </summary>
        /// <returns>String whose content represents the <code>GotoForGroupParameter</code> instance.</returns>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(GetType());
            stringBuilder.Append("{");
            stringBuilder.Append("[GroupId = ").Append(GroupId).Append("], ");
            stringBuilder.Append("[ReadPosition = ").Append(ReadPosition).Append("], ");
            stringBuilder.Append("[Interval = ").Append(Interval).Append("], ");
            // Properties is dereferenced without a check, so ToString throws when Properties is
            // null.
            stringBuilder.Append("[RefreshRate = ").Append(Properties.RefreshRate).Append("], ");
            stringBuilder.Append("[PixelTimeRatio = ").Append(Properties.PixelTimeRatio).Append("], ");
            stringBuilder.Append("[PixelValueRatio = ").Append(Properties.PixelValueRatio).Append("]");
            stringBuilder.Append("}");
            return stringBuilder.ToString();
        }
    }
}
