using System.Collections.Generic;
using DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes;

namespace DE.Velmerix.View.Interfaces
{
    /// <summary>
    /// Lets a chart identified by DiagramId accept fresh readings without the caller knowing the
    /// chart type.
    /// </summary>
    public interface IDiagramDataUpdatable
    {
        /// <summary>
        /// Diagram Id
        /// </summary>
        int DiagramId { get; }

        /// <summary>
        /// Update diagram with a new data set.
        /// </summary>
        /// <param name="channelMeasuredValues">
        ///  A dictionary conatining a sensor-wise list of one or many channel-wise measurement values.
        ///  Each dictionary key value is the id of a sensor.
        ///  Each dictionary value is a list: It contains one sensor's channel based measured values.
        ///  Each value list entry holds one sensor's channel related measured values to be used and added
        ///  to a specific channel diagram.
        /// </param>
        void UpdateDiagram(IDictionary<int, IList<IEnumerable<MeasurementValue>>> channelMeasuredValues);
    }
}
