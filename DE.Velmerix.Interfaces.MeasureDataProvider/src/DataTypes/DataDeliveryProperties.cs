using System.Text;

#pragma warning disable 1591

namespace DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes
{
    /// <summary>
    ///     Specifies the properties of the data delivery.
    /// </summary>
    public sealed class DataDeliveryProperties : System.IEquatable<DataDeliveryProperties>
    {
        /// <summary>
        ///     The default refresh rate in milliseconds.
        /// </summary>
        public const uint DefaultRefreshRate = 50;

        /// <summary>
        ///     The refresh rate in milliseconds.
        /// </summary>
        public uint RefreshRate { get; set; }

        /// <summary>
        ///     Specifies an approximate ticks per pixel ratio for temporal compression.
        /// </summary>
        public uint PixelTimeRatio { get; set; }

        /// <summary>
        ///     Specifies an approximate percent covering a viewable area (e.g. chart windows).
        /// </summary>
        public double PixelValueRatio { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public DataDeliveryProperties()
        {
            // New instances start at 50 ms with no temporal or value compression requested.
            RefreshRate = DefaultRefreshRate;
            PixelTimeRatio = 0;
            PixelValueRatio = 0;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="refreshRate">Specify the desired refresh rate in milliseconds</param>
        /// <param name="pixelTimeRatio">Specify the desired pixel time ratio</param>
        /// <param name="pixelValueRatio">Specify the desired pixel value ratio</param>
		public DataDeliveryProperties(uint refreshRate, uint pixelTimeRatio, uint pixelValueRatio)
        {
            RefreshRate = refreshRate;
            PixelTimeRatio = pixelTimeRatio;
            // The uint argument is widened to double, so this constructor cannot set a fractional
            // value ratio.
            PixelValueRatio = pixelValueRatio;
        }

        #region Equality

        public bool Equals(DataDeliveryProperties other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // PixelValueRatio uses double ==, so NaN never equals itself and an instance holding
            // NaN is unequal even to a copy of itself.
            return RefreshRate == other.RefreshRate && PixelTimeRatio == other.PixelTimeRatio && PixelValueRatio == other.PixelValueRatio;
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
            return obj is DataDeliveryProperties && Equals((DataDeliveryProperties) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (int) RefreshRate;
                hashCode = (hashCode*397) ^ (int) PixelTimeRatio;
                // The cast to int truncates the fraction, so 0.25 and 0.75 both add 0 to the hash.
                // This is allowed because equal values still produce equal hashes.
                hashCode = (hashCode*397) ^ (int) PixelValueRatio;
                return hashCode;
            }
        }

        public static bool operator ==(DataDeliveryProperties left, DataDeliveryProperties right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(DataDeliveryProperties left, DataDeliveryProperties right)
        {
            return !Equals(left, right);
        }

        #endregion Equality

        /// <summary>
        ///     Returns string whose content represents the <code>DataDeliveryProperties</code> instance.
        /// </summary>
        /// <returns>String whose content represents the <code>DataDeliveryProperties</code> instance.</returns>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(GetType());
            stringBuilder.Append("{");
            stringBuilder.Append("[RefreshRate = ").Append(RefreshRate).Append("], ");
            stringBuilder.Append("[PixelTimeRatio = ").Append(PixelTimeRatio).Append("], ");
            stringBuilder.Append("[PixelValueRatio = ").Append(PixelValueRatio).Append("]");
            stringBuilder.Append("}");
            return stringBuilder.ToString();
        }
    }
}
