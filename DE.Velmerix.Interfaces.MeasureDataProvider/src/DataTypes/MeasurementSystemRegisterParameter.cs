using DE.Velmerix.Interfaces.MeasureDataProvider.Interfaces;

#pragma warning disable 1591

namespace DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes
{
    /// <summary>
    ///     Specifies the parameter settings when registering the measurement system.
    /// </summary>
	public sealed class MeasurementSystemRegisterParameter : System.IEquatable<MeasurementSystemRegisterParameter>
    {
        /// <summary>
        ///     Minimum buffer size of 128 MB in memory for measured values that are accessed by all consumers.
        /// </summary>
        public const uint MinimumBufferSize = 134217728;

        /// <summary>
        ///     Maximum buffer size of 1 GB in memory for measured values that are accessed by all consumers.
        /// </summary>
        public const uint MaximumBufferSize = 1073741824;

        /// <summary>
        ///     Specifies the used software and hardware configuration.
        /// </summary>
        public MeasurementConfigurationType MeasurementConfiguration { get; set; }

        /// <summary>
        ///     Specifies the size of the common data buffer in byte for all measured values.
        /// </summary>
        public uint CommonBufferSize { get; set; }

        /// <summary>
        ///     A callback to obtain error information messages from the <code>IMeasureDataProvider</code> object.
        /// </summary>
        public IMeasureDataProviderErrorInformationHandler MeasureDataProviderErrorInformationHandler { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        public MeasurementSystemRegisterParameter()
        {
            MeasurementConfiguration = new MeasurementConfigurationType();
            // New instances default to the largest allowed buffer of 1 GB. The setter does not
            // enforce the minimum and maximum limits.
            CommonBufferSize = MaximumBufferSize;
            MeasureDataProviderErrorInformationHandler = null;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="measurementConfiguration">the measurement configuration</param>
        /// <param name="commonBufferSize">the common buffer size</param>
        /// <param name="measureDataProviderErrorInformationHandler">the error information callback handler</param>
        public MeasurementSystemRegisterParameter(MeasurementConfigurationType measurementConfiguration, uint commonBufferSize, IMeasureDataProviderErrorInformationHandler measureDataProviderErrorInformationHandler)
        {
            MeasurementConfiguration = measurementConfiguration;
            CommonBufferSize = commonBufferSize;
            // The error handler may be null, and the default constructor leaves it null.
            MeasureDataProviderErrorInformationHandler = measureDataProviderErrorInformationHandler;
        }

        #region Equality

        public bool Equals(MeasurementSystemRegisterParameter other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The handler is compared with its own Equals, which is reference equality unless the
            // implementing type overrides it.
            return Equals(MeasurementConfiguration, other.MeasurementConfiguration) && CommonBufferSize == other.CommonBufferSize && Equals(MeasureDataProviderErrorInformationHandler, other.MeasureDataProviderErrorInformationHandler);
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
            return (obj.GetType() == GetType()) && Equals((MeasurementSystemRegisterParameter) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (MeasurementConfiguration?.GetHashCode() ?? 0);
                // The largest allowed value, 1073741824, fits in an int, so this cast does not
                // wrap for sizes within the limits.
                hashCode = (hashCode*397) ^ (int) CommonBufferSize;
                hashCode = (hashCode*397) ^ (MeasureDataProviderErrorInformationHandler?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        public static bool operator ==(MeasurementSystemRegisterParameter left, MeasurementSystemRegisterParameter right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(MeasurementSystemRegisterParameter left, MeasurementSystemRegisterParameter right)
        {
            return !Equals(left, right);
        }

        #endregion Equality

    }
}
