using DE.Velmerix.Interfaces.MeasureDataProvider;
using DE.Velmerix.View.Common;
using DE.Velmerix.View.Logic;
using System;
using System.ComponentModel;
using System.Drawing;

namespace DE.Velmerix.View.Data
{
    /// <summary>
    /// This type handles the channel properties.
    /// </summary>
    public class ChannelProperties: IEquatable< ChannelProperties >
    {
        #region enum
        /// <summary>
        /// The line connection type enumaration.
        /// </summary>
        public enum LineConnectionType
        {
            /// <summary>
            /// Data points are connected by using columns.
            /// </summary>
            Column,
            /// <summary>
            /// Data points are connected by lines.
            /// </summary>
            Line,
            /// <summary>
            /// No connecting lines, but points are displayed as dots.
            /// </summary>
            Point,
            /// <summary>
            /// Data points are connected by step lines.
            /// </summary>
            StepLine,
            /// <summary>
            /// Data points are connected the same way as by columns, but one colun is always drawn blue, the oher red.
            /// </summary>
            Stock
        }
        #endregion

        #region fields
        private ChannelBaseType channelType;
        private int channelViewId;

        private string displayName;
        private string unit;

        private bool physicalRangeFromConfiguration;
        private double physicalMinimum;
        private double physicalMaximum;

        private double userMinimum;
        private double userMaximum;

        private Color lineColor;
        private int lineWidth;

        private ChannelProperties.LineConnectionType lineType;
        #endregion

        #region properties
        /// <summary>
        /// Hidden from the property grid because it is set from the channel information, not by the
        /// user.
        /// </summary>
        [ Browsable(false) ]
        public ChannelBaseType ChannelType
        {
            get { return(channelType); }
            set { channelType = value; }
        }

        [ Browsable(false) ]
        public int ChannelViewId
        {
            get { return(channelViewId); }
            set { channelViewId = value; }
        }

        [ Browsable(false) ]
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value;}
        }

        [ Browsable(false) ]
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        /// <summary>
        /// When true the physical limits are used for scaling and the user minimum and maximum are
        /// ignored for display.
        /// </summary>
        [Description("If set to true, the maximum scale values will be used from the configuration.")]
        [DisplayName("Maximum scale values from configuration")]
        [ReadOnly(false)]
        [Category("Common")]
        public bool PhysicalRangeFromConfiguration
        {
            get { return physicalRangeFromConfiguration; }
            set { physicalRangeFromConfiguration = value; }
        }

        /// <summary>
        /// Read-only in the grid because the value is copied from the channel information in the
        /// constructor.
        /// </summary>
        [Description("The physical minimum of the channel.")]
        [DisplayName("Physical minimum")]
        [ReadOnly(true)]
        [Category("Common")]
        public double PhysicalMinimum
        {
            get { return physicalMinimum; }
            set { physicalMinimum = value; }
        }

        [Description("The physical maximum of the channel.")]
        [DisplayName("Physical maximum")]
        [ReadOnly(true)]
        [Category("Common")]
        public double PhysicalMaximum
        {
            get { return physicalMaximum; }
            set { physicalMaximum = value; }
        }

        [Description("Specifies the minimum display value.")]
        [DisplayName("User defined minimum display value")]
        [ReadOnly(false)]
        [Category("Common")]
        public double UserMinimum
        {
            get { return userMinimum; }
            set { userMinimum = value; }
        }

        [Description("Specifies the maximum value.")]
        [DisplayName("User defined maximum display value")]
        [ReadOnly(false)]
        [Category("Common")]
        public double UserMaximum
        {
            get { return userMaximum; }
            set { userMaximum = value; }
        }

        [Description("The line color.")]
        [DisplayName("Line color")]
        [ReadOnly(false)]
        [Category("Common")]
        public Color LineColor
        {
            get { return(lineColor); }
            set { lineColor = value; }
        }

        [Description("The line width.")]
        [DisplayName("Line width")]
        [ReadOnly(false)]
        [Category("Common")]
        public int LineWidth
        {
            get { return(lineWidth); }
            set { lineWidth = value; }
        }

        [Description("Specifies how data points will be connected.")]
        [DisplayName("Line type")]
        [ReadOnly(false)]
        [Category("Common")]
        public ChannelProperties.LineConnectionType LineType
        {
            get { return(lineType); }
            set { lineType = value; }
        }
        #endregion

        #region constructor
        public ChannelProperties(ChannelBaseType channelInformation)
        {
            // Each instance takes a fresh view id from the shared identifier manager, so two
            // properties objects built for the same channel are still distinct and never compare
            // equal.
            channelViewId = Singleton< IdentifierManager >.Instance.GetNextChannelViewId();
            channelType = channelInformation;
            displayName = channelInformation.DisplayName;
            unit = channelInformation.Unit;

            // New channels start with the range taken from the configuration, copied below from
            // the channel's Y limits.
            physicalRangeFromConfiguration = true;
            physicalMinimum = channelInformation.YMinimum;
            physicalMaximum = channelInformation.YMaximum;

            // NaN marks the user range as unset; NaN compares unequal to everything, so readers
            // must test with double.IsNaN rather than ==.
            userMinimum = Double.NaN;
            userMaximum = Double.NaN;

            // Defaults for a new graph: a red line one unit wide, with points joined by straight
            // lines.
            lineColor = System.Drawing.Color.Red;
            lineWidth = 1;
            lineType = ChannelProperties.LineConnectionType.Line;
        }
        #endregion

        #region methods
        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="other">The System.Object to compare with the current System.Object.</param>
        /// <returns>true if the specified System.Object is equal to the current System.Object otherwise false.</returns>
        public bool Equals( ChannelProperties other )
        {
            if( other == null )
                return(false);

            if( ReferenceEquals( this, other) )
                return(true);

            // Identity rests on the view id alone; two instances with the same id are equal even
            // when their colors, ranges or names differ.
            return( channelViewId == other.channelViewId );
        }

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current System.Object.</param>
        /// <returns>true if the specified System.Object is equal to the current System.Object otherwise false.</returns>
        public override bool Equals( object obj )
        {
            if( obj == null )
                return(false);

            if( ReferenceEquals( this, obj ) )
                return(true);

            // An exact type match is required, so an instance of a derived type is never equal to
            // a base instance.
            if( obj.GetType() != GetType() )
                return(false);

            return( Equals((ChannelProperties)obj) );
        }

        /// <summary>
        /// Returns the hashcode for this instance.
        /// </summary>
        /// <returns>The hashcode.</returns>
        public override int GetHashCode()
        {
            // Matches Equals, which compares only the view id; changing ChannelViewId while the
            // object is a dictionary key or in a hash set loses it there.
            return( ChannelViewId );
        }
        #endregion

        #region operator overloads
        /// <summary>
        /// Returns a value indicating whether the two specified instances of ChannelProperties are the same or not.
        /// </summary>
        /// <param name="left">The first ChannelProperties instance.</param>
        /// <param name="right">The second ChannelProperties instance.</param>
        /// <returns>true if left and right have the same value, or are both null references otherwise false. </returns>
        public static bool operator ==( ChannelProperties left, ChannelProperties right )
        {
            // Object.Equals handles the null cases before calling the override, so comparing with
            // null through == does not recurse into the operator.
            return(Object.Equals( left, right ));
        }

        /// <summary>
        /// Returns a value indicating whether the two specified instances of ChannelProperties are the same or not.
        /// </summary>
        /// <param name="left">The first ChannelProperties instance.</param>
        /// <param name="right">The second ChannelProperties instance.</param>
        /// <returns>true if left and right do not have the same value, or if only one reference is null otherwise false. </returns>
        public static bool operator !=( ChannelProperties left, ChannelProperties right )
        {
            return(!Object.Equals( left, right ));
        }
        #endregion
    }
}
