/*
 * Defines three enums for scroll mode, time interval and time mode, and a static class of lookup
 * tables built from them. Each ValueText table maps an enum member to a pair of that same member
 * and its description text. GetDescription reads that text from the DescriptionAttributeI18N on
 * the member, and the attribute takes it from the string resources. A fourth table maps each time
 * interval to an XAxisDivision. All tables are filled once, when the class is first touched, and
 * the properties hand out those same instances.
 */
using DE.Velmerix.View.Common;
using System.Collections.Generic;

// The selectable modes are the ones in DE.Velmerix.View.Common (ValueTypes.cs); these stand apart.
namespace DE.Velmerix.View.Common.Localized
{
/// <summary>Scroll mode type.</summary>
public enum ScrollModeType
{
  /// <summary>Sweeping.</summary>
  [DescriptionAttributeI18N( "ScrollModeType_Sweeping" )] Sweeping = 0,
  /// <summary>Scrolling.</summary>
  [DescriptionAttributeI18N( "ScrollModeType_Scrolling" )] Scrolling = 1,
  /// <summary>Stepping by 20 percent.</summary>
  [DescriptionAttributeI18N( "ScrollModeType_Stepping20" )] Stepping20 = 2,
  /// <summary>Stepping by 50 percent.</summary>
  [DescriptionAttributeI18N( "ScrollModeType_Stepping50" )] Stepping50 = 3,
  /// <summary>Stepping by 80 percent.</summary>
  [DescriptionAttributeI18N( "ScrollModeType_Stepping80" )] Stepping80 = 4,
  /// <summary>Stepping by 100 percent.</summary>
  [DescriptionAttributeI18N( "ScrollModeType_Stepping100" )] Stepping100 = 5,
};

/// <summary>Time interval type.</summary>
public enum TimeIntervalType
{
  /// <summary>10 seconds.</summary>
  [DescriptionAttributeI18N( "TimeIntervalType_10s" )] TimeInterVal_10s = 10,
  /// <summary>20 seconds.</summary>
  [DescriptionAttributeI18N( "TimeIntervalType_20s" )] TimeInterVal_20s = 20,
  /// <summary>30 seconds.</summary>
  [DescriptionAttributeI18N( "TimeIntervalType_30s" )] TimeInterVal_30s = 30,
  /// <summary>60 seconds.</summary>
  [DescriptionAttributeI18N( "TimeIntervalType_60s" )] TimeInterVal_60s = 60,
  /// <summary>120 seconds.</summary>
  [DescriptionAttributeI18N( "TimeIntervalType_120s" )] TimeInterVal_120s = 120,
  /// <summary>300 seconds.</summary>
  [DescriptionAttributeI18N( "TimeIntervalType_300s" )] TimeInterVal_300s = 300,
  /// <summary>600 seconds.</summary>
  [DescriptionAttributeI18N( "TimeIntervalType_600s" )] TimeInterVal_600s = 600,
};

/// <summary>Time mode type.</summary>
public enum TimeModeType
{
  /// <summary>
  /// These members have no explicit values, so Absolute is 0 and Relative is 1; reordering them
  /// changes their numbers, unlike the explicitly numbered members above.
  /// </summary>
  [DescriptionAttributeI18N( "TimeModeType_Absolute" )] Absolute,
  [DescriptionAttributeI18N( "TimeModeType_Relative" )] Relative,
};
}

namespace DE.Velmerix.View.Common
{
  /// <summary>
  /// Selectable scroll modes, time intervals and time modes.
  /// </summary>
  public static class CommonValues
  {
    #region fields
    /// <summary>
    /// Holds one entry for each of the six ScrollModeType members, keyed by the member it carries.
    /// The texts are read when the static fields are initialized, so the resources are looked up
    /// under the UI culture current at that moment, and later culture changes do not update them.
    /// </summary>
    private static readonly Dictionary<ScrollModeType, ValueText<ScrollModeType>> availabeScrollModes =
      new Dictionary<ScrollModeType, ValueText<ScrollModeType>>
      {
        {ScrollModeType.Sweeping,       new ValueText<ScrollModeType>( ScrollModeType.Sweeping,     ScrollModeType.Sweeping.GetDescription() )},
        {ScrollModeType.Scrolling,      new ValueText<ScrollModeType>( ScrollModeType.Scrolling,    ScrollModeType.Scrolling.GetDescription() )},
        {ScrollModeType.Stepping20,     new ValueText<ScrollModeType>( ScrollModeType.Stepping20,   ScrollModeType.Stepping20.GetDescription() )},
        {ScrollModeType.Stepping50,     new ValueText<ScrollModeType>( ScrollModeType.Stepping50,   ScrollModeType.Stepping50.GetDescription() )},
        {ScrollModeType.Stepping80,     new ValueText<ScrollModeType>( ScrollModeType.Stepping80,   ScrollModeType.Stepping80.GetDescription() )},
        {ScrollModeType.Stepping100,    new ValueText<ScrollModeType>( ScrollModeType.Stepping100,  ScrollModeType.Stepping100.GetDescription() )}
      };

    /// <summary>
    /// Keys cover all seven TimeIntervalType members, whose numeric values equal their seconds, so
    /// (int)TimeIntervalType.TimeInterVal_120s is 120.
    /// </summary>
    private static readonly Dictionary<TimeIntervalType, ValueText<TimeIntervalType>> availabeTimeIntervals =
      new Dictionary<TimeIntervalType, ValueText<TimeIntervalType>>
      {
        {TimeIntervalType.TimeInterVal_10s,    new ValueText<TimeIntervalType>( TimeIntervalType.TimeInterVal_10s,    TimeIntervalType.TimeInterVal_10s.GetDescription() )},
        {TimeIntervalType.TimeInterVal_20s,    new ValueText<TimeIntervalType>( TimeIntervalType.TimeInterVal_20s,    TimeIntervalType.TimeInterVal_20s.GetDescription() )},
        {TimeIntervalType.TimeInterVal_30s,    new ValueText<TimeIntervalType>( TimeIntervalType.TimeInterVal_30s,    TimeIntervalType.TimeInterVal_30s.GetDescription() )},
        {TimeIntervalType.TimeInterVal_60s,    new ValueText<TimeIntervalType>( TimeIntervalType.TimeInterVal_60s,    TimeIntervalType.TimeInterVal_60s.GetDescription() )},
        {TimeIntervalType.TimeInterVal_120s,   new ValueText<TimeIntervalType>( TimeIntervalType.TimeInterVal_120s,   TimeIntervalType.TimeInterVal_120s.GetDescription() )},
        {TimeIntervalType.TimeInterVal_300s,   new ValueText<TimeIntervalType>( TimeIntervalType.TimeInterVal_300s,   TimeIntervalType.TimeInterVal_300s.GetDescription() )},
        {TimeIntervalType.TimeInterVal_600s,   new ValueText<TimeIntervalType>( TimeIntervalType.TimeInterVal_600s,   TimeIntervalType.TimeInterVal_600s.GetDescription() )}
      };

    /// <summary>
    /// Built the same way as the two tables above, for both TimeModeType members.
    /// </summary>
    private static readonly Dictionary<TimeModeType, ValueText<TimeModeType>> availabeTimeModes =
      new Dictionary<TimeModeType, ValueText<TimeModeType>>
      {
        {TimeModeType.Absolute,       new ValueText<TimeModeType>( TimeModeType.Absolute,       TimeModeType.Absolute.GetDescription() )},
        {TimeModeType.Relative,       new ValueText<TimeModeType>( TimeModeType.Relative,       TimeModeType.Relative.GetDescription() )}
      };

    /// <summary>
    /// Keyed by the same seven intervals as availabeTimeIntervals, so looking up any defined
    /// interval succeeds. A number cast to TimeIntervalType that is not a member, such as 15, has
    /// no entry, and the dictionary indexer throws KeyNotFoundException. Argument pairs repeat: 10
    /// s and 20 s get the same arguments, as do 60 s and 120 s.
    /// </summary>
    private static readonly Dictionary<TimeIntervalType, XAxisDivision> timeIntervalDivisions =
      new Dictionary<TimeIntervalType, XAxisDivision>
      {
        {TimeIntervalType.TimeInterVal_10s,    new XAxisDivision( 10, 5 )},
        {TimeIntervalType.TimeInterVal_20s,    new XAxisDivision( 10, 5 )},
        {TimeIntervalType.TimeInterVal_30s,    new XAxisDivision(  6, 5 )},
        {TimeIntervalType.TimeInterVal_60s,    new XAxisDivision( 12, 5 )},
        {TimeIntervalType.TimeInterVal_120s,   new XAxisDivision( 12, 5 )},
        {TimeIntervalType.TimeInterVal_300s,   new XAxisDivision( 10, 3 )},
        {TimeIntervalType.TimeInterVal_600s,   new XAxisDivision( 10, 6 )}
      };
    #endregion

    #region properties
    /// <summary>
    /// Each property returns the stored Dictionary itself, not a copy, so adding, removing or
    /// replacing an entry through it changes the table for every caller in the process.
    /// </summary>
    public static Dictionary<ScrollModeType, ValueText<ScrollModeType>> AvailabeScrollModes
    {
      get { return(availabeScrollModes); }
    }

    public static Dictionary<TimeIntervalType, ValueText<TimeIntervalType>> AvailabeTimeIntervals
    {
      get { return(availabeTimeIntervals); }
    }

    public static Dictionary<TimeModeType, ValueText<TimeModeType>> AvailabeTimeModes
    {
      get { return(availabeTimeModes); }
    }

    /// <summary>
    /// Like the other properties, this one has only a getter: the reference cannot be replaced,
    /// though the contents can.
    /// </summary>
    public static Dictionary<TimeIntervalType, XAxisDivision> TimeIntervalDivisions
    {
      get { return(timeIntervalDivisions); }
    }
    #endregion
  }
}
