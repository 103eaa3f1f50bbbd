using DE.Velmerix.Interfaces.MeasureDataProvider.Interfaces;

#pragma warning disable 1591

namespace DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes
{
    /// <summary>
    ///     Specifies a consumer to register in the data delivery: its delivery parameter and the consumer that
    ///     receives the values.
    /// </summary>
    public sealed class DataConsumerRegisterParameter
    {
        public DataDeliveryParameter DataDeliveryParameter { get; set; }

        public IMeasureDataConsumer MeasureDataConsumer { get; set; }
    }
}
