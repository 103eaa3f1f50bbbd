/*
 * Collects batches of measurement values as a data consumer and gives all collected batches out at
 * once, emptying itself on each read.
 */
namespace DE.Velmerix.View.Logic
{
    using System.Collections.Generic;
    using DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes;
    using DE.Velmerix.Interfaces.MeasureDataProvider.Interfaces;

    public class ConsumerDataQueue : IMeasureDataConsumer
    {
        private IList<IEnumerable<MeasurementValue>> measuredValueList = new List<IEnumerable<MeasurementValue>>();

        public void AddMeasurementValues(IEnumerable<MeasurementValue> measurementValues)
        {
                this.measuredValueList.Add(measurementValues);
        }

        public IList<IEnumerable<MeasurementValue>> GetAllChannelMeasurementValues()
        {
            // With no collected batches the method returns this new empty list, never null.
            IList<IEnumerable<MeasurementValue>> retVal = new List<IEnumerable<MeasurementValue>>();

            if (this.measuredValueList.Count > 0)
            {
                retVal = new List<IEnumerable<MeasurementValue>>();
                var measureValueList = this.measuredValueList;
                // The stored list is swapped for a fresh one before copying, so batches added
                // after the swap go to the new list and come out on the next call. Example: three
                // Adds, then a call returns 3 batches; an immediate second call returns 0.
                this.measuredValueList = new List<IEnumerable<MeasurementValue>>();
                foreach (IEnumerable<MeasurementValue> measurementValues in measureValueList)
                {
                    retVal.Add(measurementValues);
                }
            }
            return retVal;
        }
    }
}
