// Stand-in for the measuring hardware (CAN adapter, XCP gateway) behind the measure data provider's
// core, which cannot be had here. For each channel it produces samples at the channel's period with
// values that wander at random within the channel's range.
using System;
using System.Collections.Generic;

namespace DE.Velmerix.Library.MeasureDataProvider;

internal sealed class MeasurementDevice
{
    private readonly Random random;

    private readonly Dictionary<uint, double> levels = new Dictionary<uint, double>();

    internal MeasurementDevice(string adapterName)
    {
        this.random = new Random(unchecked(Environment.TickCount ^ (adapterName ?? string.Empty).GetHashCode()));
    }

    /// <summary>
    /// Appends the channel's samples from sample number nextSample up to the time untilNs (nanoseconds
    /// since the start), one every periodNs, and moves nextSample on.
    /// </summary>
    internal void Read(uint channel, ulong periodNs, double minimum, double maximum, ref ulong nextSample, ulong untilNs, List<tagMeasureValue> values)
    {
        double range = maximum - minimum;
        if (!this.levels.TryGetValue(channel, out double level))
        {
            level = minimum + range * this.random.NextDouble();
        }
        for (; nextSample * periodNs <= untilNs; nextSample++)
        {
            level += range * 0.05 * (this.random.NextDouble() - 0.5);
            level = level < minimum ? 2 * minimum - level : level > maximum ? 2 * maximum - level : level;
            level = Math.Min(maximum, Math.Max(minimum, level));
            values.Add(new tagMeasureValue { Ticks = nextSample * periodNs, Value = level });
        }
        this.levels[channel] = level;
    }
}
