using DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes;
using DE.Velmerix.Interfaces.MeasureDataProvider.Interfaces;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace DE.Velmerix.View.Logic.ArctionLightningChartLib {
    /// <summary>
    /// This class sets up the data consumer for the arction live view<br/>
    /// It stores the incoming data from the measurement provider into the internal concurrent queue
    /// </summary>
    public class ConsumerDataQueue : IMeasureDataConsumer {
        /// <summary>
        /// Measurement value queue containing measurement data
        /// </summary>
        private readonly ConcurrentQueue<IEnumerable<MeasurementValue>> consumerQueue;

        /// <summary>
        /// The default constructor
        /// </summary>
        public ConsumerDataQueue() {
            consumerQueue = new ConcurrentQueue<IEnumerable<MeasurementValue>>();
        }

        /// <summary>
        /// Method to enqueue the measurement values from the provider 
        /// </summary>
        /// <param name="measuredValues">The measurement values</param>
        public void AddMeasurementValues(IEnumerable<MeasurementValue> measuredValues) {
            // The enumerable is stored as given and not enumerated here, so a lazy sequence is
            // evaluated only when the chart reads it.
            consumerQueue.Enqueue(measuredValues);
        }

        /// <summary>
        /// Getter method to return the contents of the collection for the live view
        /// </summary>
        /// <returns>IList containing the measurement values of each channel in each enum</returns>
        public IList<IEnumerable<MeasurementValue>> GetAllChannelMeasurementValues() {
            List<IEnumerable<MeasurementValue>> all = new List<IEnumerable<MeasurementValue>>();
            // Drains only what is queued at each dequeue; items enqueued concurrently may land in
            // this batch or the next, but none is lost or returned twice.
            while (consumerQueue.TryDequeue(out IEnumerable<MeasurementValue> measurementValue)) {
                all.Add(measurementValue);
            }
            return all;
        }
    }
}
