/*
 * Declares callbacks that report bus and FIFO faults, FIFO filling level, measurement timing, and
 * per-channel overruns, timeouts and designated values keyed by a channel string.
 */
using System;

namespace DE.Velmerix.Interfaces.MeasureDataProvider.Interfaces
{
	public interface IMeasureDataProviderErrorInformationHandler
    {
        void BusError(uint busIndex);
        void FrameFifoOverrunError();
        /// <summary>
        /// Current and maximum arrive separately, so a ratio is left to the receiver.
        /// </summary>
        void FifoFillingLevelInfo(uint current, uint maximum);
        void MeasurementDurationInfo(TimeSpan duration);
        void MeasurementStartInfo(DateTime startTime);
        void FirstFifoValueTimestampInfo(DateTime firstValueTime);
        void ChannelFifoOverrunError(string channelId);
        void ChannelFrameTimeOutError(string channelId);
        void ChannelDesignatedValue(string channelId, ErrorStateType designatedValue);
    }
}
