/*
 * Defines a receiver that accepts measured values as a batch in one call.
 */
using DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes;
using System.Collections.Generic;

namespace DE.Velmerix.Interfaces.MeasureDataProvider.Interfaces
{
    public interface IMeasureDataConsumer
    {
        void AddMeasurementValues(IEnumerable<MeasurementValue> measuredValues);
    }
}
