/*
 * Shared value types for the view layer: enums for measuring state, time-axis mode, scroll mode,
 * time interval, configuration state and tree node kind, plus a struct holding x-axis division
 * counts. Several enum members carry Description or DescriptionAttributeI18N attributes, which
 * attach a display text or key to each member.
 */
using System.ComponentModel;

namespace DE.Velmerix.View.Common
{
    public enum MeasuringMode
    {
        /// <summary>
        /// Being zero, Undefined is what an unassigned field or default(MeasuringMode) holds.
        /// </summary>
        Undefined = 0,
        IsStarted = 1,
        IsStopped = 2,
    }

    public enum TimeModeType
    {
        [DescriptionAttributeI18N("Absolute")]
        Absolute,
        [DescriptionAttributeI18N("Relative")]
        Relative
    }

    public enum ScrollModeType
    {
        [DescriptionAttributeI18N("ScrollModeType_Sweeping")]
        Sweeping,
        [DescriptionAttributeI18N("ScrollModeType_Scrolling")]
        Scrolling,
        [DescriptionAttributeI18N("ScrollModeType_Stepping20")]
        Stepping20,
        [DescriptionAttributeI18N("ScrollModeType_Stepping50")]
        Stepping50,
        [DescriptionAttributeI18N("ScrollModeType_Stepping80")]
        Stepping80,
        [DescriptionAttributeI18N("ScrollModeType_Stepping100")]
        Stepping100
    }

    /// <summary>
    /// Each underlying value equals the interval length in seconds, so casting to int yields
    /// seconds, e.g. TimeInterVal_120s gives 120 and is described as "2 min".
    /// </summary>
    public enum TimeIntervalType
    {
        [Description("10 s")]
        TimeInterVal_10s = 10,
        [Description("20 s")]
        TimeInterVal_20s = 20,
        [Description("30 s")]
        TimeInterVal_30s = 30,
        [Description("1 min")]
        TimeInterVal_60s = 60,
        [Description("2 min")]
        TimeInterVal_120s = 120,
        [Description("5 min")]
        TimeInterVal_300s = 300,
        [Description("10 min")]
        TimeInterVal_600s = 600
    }

    public enum ViewConfigurationState
    {
        Undefined = 0,
        New = 1,
        Existent = 2,
        Modified = 3,
        Modified_Outside = 4,
        Modified_By_Application = 5,
        Existent_And_Modifed = 6
    }

    public enum TreeNodeType
    {
        Undefined = 0,
        Devices = 1,
        Device = 2,
        Channel = 3,
        Diagrams = 4,
        Diagram = 5,
        DisplayGroup = 6
    }

    /// <summary>
    /// A struct, so assignment copies both counts and a default instance has both at zero.
    /// </summary>
    public struct XAxisDivision
    {
        public int majorDivisionCount;

        public int minorDivisionCount;

        public XAxisDivision(int major, int minor)
        {
            majorDivisionCount = major;
            minorDivisionCount = minor;
        }
    }
}
