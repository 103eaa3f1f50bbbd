using System;

using DE.Velmerix.Interfaces.MeasureDataProvider;
using DE.Velmerix.Interfaces.MeasureDataProvider.Interfaces;
using DE.Velmerix.View.Common;

namespace DE.Velmerix.View.Logic
{
	/// <summary>
	/// Singleton that turns calls from the measurement system into events; every event is raised on
	/// the calling thread, synchronously.
	/// </summary>
	public sealed class MeasureDataProviderErrorInformationHandler : Singleton<MeasureDataProviderErrorInformationHandler>,
		IMeasureDataProviderErrorInformationHandler
	{
		/// <summary>
		/// Private so that instances come only through the Singleton base.
		/// </summary>
		private MeasureDataProviderErrorInformationHandler()
		{
		}

		/// <summary>
		/// Occurs after a bus error was retrieved from the invoked measurement system.
		/// </summary>
		public event EventHandler<BusErrorEventArgs> BusErrorEvent;

		/// <summary>
		/// Occurs after a frame fifo overrun was retrieved from the invoked measurement system.
		/// </summary>
		public event EventHandler<EventArgs> FrameFifoOverrunErrorEvent;

		/// <summary>
		/// Occurs after fifo filling level information was retrieved from the invoked measurement system.
		/// </summary>
		public event EventHandler<FifoFillingLevelInfoEventArgs> FifoFillingLevelInfoEvent;

		/// <summary>
		/// Occurs after measurement duration information was retrieved from the invoked measurement system.
		/// </summary>
		public event EventHandler<MeasurementDurationInfoEventArgs> MeasurementDurationInfoEvent;

		/// <summary>
		/// Occurs after measurement start information was retrieved from the invoked measurement system.
		/// </summary>
		public event EventHandler<MeasurementStartInfoEventArgs> MeasurementStartInfoEvent;

		/// <summary>
		/// Occurs after first fifo value timestamp information was retrieved from the invoked measurement system.
		/// </summary>
		public event EventHandler<FirstFifoValueTimestampInfoEventArgs> FirstFifoValueTimestampInfoEvent;

		/// <summary>
		/// Occurs after a fifo overrun on a specific channel was retrieved from the invoked measurement system.
		/// </summary>
		public event EventHandler<ChannelFifoOverrunErrorEventArgs> ChannelFifoOverrunErrorEvent;

		/// <summary>
		/// Occurs after a frame timeout on a specific channel was retrieved from the invoked measurement system.
		/// </summary>
		public event EventHandler<ChannelFrameTimeOutErrorEventArgs> ChannelFrameTimeOutErrorEvent;

		/// <summary>
		/// Occurs after a designated value on a specific channel was retrieved from the invoked measurement system.
		/// </summary>
		public event EventHandler<ChannelDesignatedValueEventArgs> ChannelDesignatedValueEvent;

		private void OnBusError(BusErrorEventArgs busErrorEventArgs)
		{
			// The handler is copied to a local first, so an unsubscribe on another thread between
			// check and call cannot leave it null.
			EventHandler<BusErrorEventArgs> handler = BusErrorEvent;
			handler?.Invoke(this, busErrorEventArgs);
		}

		private void OnFrameFifoOverrunErrorEvent()
		{
			EventHandler<EventArgs> handler = FrameFifoOverrunErrorEvent;
			// This event carries no data, so EventArgs.Empty is passed.
			handler?.Invoke(this, EventArgs.Empty);
		}

		private void OnFifoFillingLevelInfoEvent(FifoFillingLevelInfoEventArgs fifoFillingLevelInfoEventArgs)
		{
			EventHandler<FifoFillingLevelInfoEventArgs> handler = FifoFillingLevelInfoEvent;
			handler?.Invoke(this, fifoFillingLevelInfoEventArgs);
		}

		private void OnMeasurementDurationInfoEvent(MeasurementDurationInfoEventArgs measurementDurationInfoEventArgs)
		{
			EventHandler<MeasurementDurationInfoEventArgs> handler = MeasurementDurationInfoEvent;
			handler?.Invoke(this, measurementDurationInfoEventArgs);
		}

		private void OnMeasurementStartInfoEvent(MeasurementStartInfoEventArgs measurementStartInfoEventArgs)
		{
			EventHandler<MeasurementStartInfoEventArgs> handler = MeasurementStartInfoEvent;
			handler?.Invoke(this, measurementStartInfoEventArgs);
		}

		private void OnFirstFifoValueTimestampInfoEvent(FirstFifoValueTimestampInfoEventArgs firstFifoValueTimestampInfoEventArgs)
		{
			EventHandler<FirstFifoValueTimestampInfoEventArgs> handler = FirstFifoValueTimestampInfoEvent;
			handler?.Invoke(this, firstFifoValueTimestampInfoEventArgs);
		}

		private void OnChannelFifoOverrunErrorEvent(ChannelFifoOverrunErrorEventArgs channelFifoOverrunErrorEventArgs)
		{
			EventHandler<ChannelFifoOverrunErrorEventArgs> handler = ChannelFifoOverrunErrorEvent;
			handler?.Invoke(this, channelFifoOverrunErrorEventArgs);
		}

		private void OnChannelFrameTimeOutErrorEvent(ChannelFrameTimeOutErrorEventArgs channelFrameTimeOutErrorEventArgs)
		{
			EventHandler<ChannelFrameTimeOutErrorEventArgs> handler = ChannelFrameTimeOutErrorEvent;
			handler?.Invoke(this, channelFrameTimeOutErrorEventArgs);
		}

		private void OnChannelDesignatedValueEvent(ChannelDesignatedValueEventArgs channelDesignatedValueEventArgs)
		{
			EventHandler<ChannelDesignatedValueEventArgs> handler = ChannelDesignatedValueEvent;
			handler?.Invoke(this, channelDesignatedValueEventArgs);
		}

		/// <summary>
		/// Invokes a bus error.
		/// </summary>
		/// <param name="busIndex">Error happened at bus with index: busIndex.</param>
		public void BusError(uint busIndex)
		{
			BusErrorEventArgs busErrorEventArgs = new (busIndex);
			OnBusError(busErrorEventArgs);
		}

		/// <summary>
		/// Invokes a frame fifo overrun error.
		/// </summary>
		public void FrameFifoOverrunError()
		{
			OnFrameFifoOverrunErrorEvent();
		}

		/// <summary>
		/// Invokes a fifo filling level information.
		/// </summary>
		/// <param name="current">Current fifo filling level (number of stored elements).</param>
		/// <param name="maximum">Maximum devevelopable fifo filling level (number of storeable elements).</param>
		public void FifoFillingLevelInfo(uint current, uint maximum)
		{
			FifoFillingLevelInfoEventArgs fifoFillingLevelInfoEventArgs = new (current, maximum);
			OnFifoFillingLevelInfoEvent(fifoFillingLevelInfoEventArgs);
		}

		/// <summary>
		/// Invokes a fifo measurement duration information.
		/// </summary>
		/// <param name="duration">Current measurement duration.</param>
		public void MeasurementDurationInfo(TimeSpan duration)
		{
			MeasurementDurationInfoEventArgs measurementDurationInfoEventArgs = new (duration);
			OnMeasurementDurationInfoEvent(measurementDurationInfoEventArgs);
		}

		/// <summary>
		/// Invokes a measurement start information.
		/// </summary>
		/// <param name="startTime">Measurement start time.</param>
		public void MeasurementStartInfo(DateTime startTime)
		{
			MeasurementStartInfoEventArgs measurementStartInfoEventArgs = new (startTime);
			OnMeasurementStartInfoEvent(measurementStartInfoEventArgs);
		}

		/// <summary>
		/// Invokes a first fifo value timestamp information.
		/// </summary>
		/// <param name="firstValueTime">Time of first enqueued value within fifo.</param>
		public void FirstFifoValueTimestampInfo(DateTime firstValueTime)
		{
			FirstFifoValueTimestampInfoEventArgs firstFifoValueTimestampInfoEventArgs = new (firstValueTime);
			OnFirstFifoValueTimestampInfoEvent(firstFifoValueTimestampInfoEventArgs);
		}

		/// <summary>
		/// Invokes a channel fifo overrun error.
		/// </summary>
		/// <param name="channelId">The channel id of the channel with the error.</param>
		public void ChannelFifoOverrunError(string channelId)
		{
			ChannelFifoOverrunErrorEventArgs channelFifoOverrunErrorEventArgs = new (channelId);
			OnChannelFifoOverrunErrorEvent(channelFifoOverrunErrorEventArgs);
		}

		/// <summary>
		/// Invokes a channel fifo timeout error.
		/// </summary>
		/// <param name="channelId">The channel id of the channel with the error.</param>
		public void ChannelFrameTimeOutError(string channelId)
		{
			ChannelFrameTimeOutErrorEventArgs channelFrameTimeOutErrorEventArgs = new (channelId);
			OnChannelFrameTimeOutErrorEvent(channelFrameTimeOutErrorEventArgs);
		}

		/// <summary>
		/// Designated error state values on a channel are not handled.
		/// </summary>
		/// <param name="channelId">The channel id of the channel with the designated value.</param>
		/// <param name="designatedValue"><see cref="ErrorStateType"/> with the designated value.</param>
		public void ChannelDesignatedValue(string channelId, ErrorStateType designatedValue)
		{
		}

		/// <summary>
		/// Invokes a designated raw value on a channel.
		/// </summary>
		/// <param name="channelId">The channel id of the channel with the designated value.</param>
		/// <param name="designatedValue">The channels designated value.</param>
		public void ChannelDesignatedValue(string channelId, ulong designatedValue)
		{
			ChannelDesignatedValueEventArgs channelDesignatedValueEventArgs = new (channelId, designatedValue);
			OnChannelDesignatedValueEvent(channelDesignatedValueEventArgs);
		}

		/// <summary>
		/// Immutable event data; the fields are readonly and set only in the constructor.
		/// </summary>
		public class BusErrorEventArgs : EventArgs
		{
			private readonly uint busIndex;

			public uint BusIndex => busIndex;

			public BusErrorEventArgs(uint busIndex)
			{
				this.busIndex = busIndex;
			}
		}

		/// <summary>
		/// Both values are element counts, not percentages.
		/// </summary>
		public class FifoFillingLevelInfoEventArgs : EventArgs
		{
			private readonly uint current;
			private readonly uint maximum;

			public uint Current => current;

			public uint Maximum => maximum;

			public FifoFillingLevelInfoEventArgs(uint current, uint maximum)
			{
				this.current = current;
				this.maximum = maximum;
			}
		}

		public class MeasurementDurationInfoEventArgs : EventArgs
		{
			private readonly TimeSpan duration;

			public TimeSpan Duration => duration;

			public MeasurementDurationInfoEventArgs(TimeSpan duration)
			{
				this.duration = duration;
			}
		}

		public class MeasurementStartInfoEventArgs : EventArgs
		{
			private readonly DateTime startTime;

			public DateTime StartTime => startTime;

			public MeasurementStartInfoEventArgs(DateTime startTime)
			{
				this.startTime = startTime;
			}
		}

		public class FirstFifoValueTimestampInfoEventArgs : EventArgs
		{
			private readonly DateTime firstValueTime;

			public DateTime FirstValueTime => firstValueTime;

			public FirstFifoValueTimestampInfoEventArgs(DateTime firstValueTime)
			{
				this.firstValueTime = firstValueTime;
			}
		}

		public class ChannelFifoOverrunErrorEventArgs : EventArgs
		{
			private readonly string channelId;

			public string ChannelId => channelId;

			public ChannelFifoOverrunErrorEventArgs(string channelId)
			{
				this.channelId = channelId;
			}
		}

		public class ChannelFrameTimeOutErrorEventArgs : EventArgs
		{
			private readonly string channelId;

			public string ChannelId => channelId;

			public ChannelFrameTimeOutErrorEventArgs(string channelId)
			{
				this.channelId = channelId;
			}
		}

		public class ChannelDesignatedValueEventArgs : EventArgs
		{
			private readonly string channelId;
			private readonly ulong designatedValue;

			public string ChannelId => channelId;

			public ulong DesignatedValue => designatedValue;

			public ChannelDesignatedValueEventArgs(string channelId, ulong designatedValue)
			{
				this.channelId = channelId;
				this.designatedValue = designatedValue;
			}
		}
	}
}
