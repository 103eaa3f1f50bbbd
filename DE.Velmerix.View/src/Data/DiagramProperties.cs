using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using DE.Velmerix.View.Common;

namespace DE.Velmerix.View.Data
{
    /// <summary>
    /// This type handles the properties of a diagram.
    /// </summary>
    [Serializable]
    public class DiagramProperties: IEquatable< DiagramProperties >
    {
        #region enum
        /// <summary>
        /// The diagram display mode enumaration.
        /// </summary>
        public enum DisplayMode
        {
            /// <summary>
            /// Curtain mode. The display wipes from left to right.
            /// </summary>
            [Description("Curtain mode")]
            Wiper = 0,
            /// <summary>
            /// Scroll continuously. The display scrolls continuously from right to left.
            /// </summary>
            [Description("Scroll continuously")]
            ScrollContinuously = 1,
            /// <summary>
            /// Scroll 100%. The display first wipes from right to left, and then scrolls.
            /// </summary>
            [Description("Scroll 100 percent")]
            Scroll100 = 2,
            /// <summary>
            /// Scroll 75%. The display first wipes from right to left, and scrolls by 75% of the wipe distance.
            /// </summary>
            [Description("Scroll 75 percent")]
            Scroll75 = 3,
            /// <summary>
            /// Scroll 50%. The display first wipes from right to left, and scrolls by 50% of the wipe distance.
            /// </summary>
            [Description("Scroll 50 percent")]
            Scroll50 = 4,
            /// <summary>
            /// Scroll by 25%. The display first wipes from right to left, and scrolls by 25% of the wipe distance.
            /// </summary>
			[Description("Scroll 25 percent")]
			Scroll25 = 5
		}

		/// <summary>
		/// The display axis alignment enumeration.
		/// </summary>
		public enum AxisdDiagramAlignment
		{
			/// <summary>
			/// Each graph belongs to its own axis.
			/// </summary>
			[Description("Single axis")]
			Separated_Axes,
			/// <summary>
			/// Each graph belongs to a separate diagram, but is included to the same graph area.
			/// </summary>
			[Description("Separated coordinate system")]
			Separated_Coordinate_System
		}
        #endregion

        #region constants
        /// <summary>
        /// Used as the initial capacity of the channel map only; the map itself does not reject
        /// more entries.
        /// </summary>
        public const short MaximumChannelCount      = 8;
        public const string DefaultDiagramCaption   = "New diagram";
        #endregion

        #region fields
        private int diagramId;
        private bool showCaption;
        private string caption;
        private Color backgroundColor;
        private bool showMinorGrid;
        private Color gridColor;
        private int timePeriod;
        private DisplayMode displayMode;
		private AxisdDiagramAlignment axisAlignment;
		private Dictionary< int, ChannelProperties > channelPropertiesMap;
        private bool showLegend;
        private bool showUnit;
        #endregion

        #region properties
        [ Browsable(false) ]
        public int DiagramId
        {
            get { return(diagramId); }
            set { diagramId = value; }
        }

        [Description("If set to true, the caption will be shown.")]
        [DisplayName("Show caption")]
        [ReadOnly(false)]
        [ Category("Common") ]
        [ Browsable(false) ]
        public bool ShowCaption
        {
            get { return(showCaption); }
            set { showCaption = value; }
        }

        [Description("The caption of the diagram.")]
        [DisplayName("Caption")]
        [ReadOnly(false)]
        [ Category("Common") ]
        [ Browsable(false) ]
        public string Caption
        {
            get { return(caption); }
            set { caption = value; }
        }

        [Description("The background color of the diagram.")]
        [DisplayName("Background color")]
        [ReadOnly(false)]
        [ Category("Common") ]
        [ Browsable(false) ]
        public Color BackgroundColor
        {
            get { return(backgroundColor); }
            set { backgroundColor = value; }
        }

        [Description("If set to true, the minor grid will be shown.")]
        [DisplayName("Show minor grid")]
        [ReadOnly(false)]
        [ Category("Common") ]
        [ Browsable(false) ]
        public bool ShowMinorGrid
        {
            get { return(showMinorGrid); }
            set { showMinorGrid = value; }
        }

        [Description("The color of the grid.")]
        [DisplayName("Grid color")]
        [ReadOnly(false)]
        [ Category("Common") ]
        [ Browsable(false) ]
        public Color GridColor
        {
            get { return(gridColor); }
            set { gridColor = value; }
        }

        /// <summary>
        /// The stated 1 to 100 range is not enforced by this setter; callers must check it.
        /// </summary>
        [Description("The time bae in seconds. Only values between 1 and 100 will be allowed.")]
        [DisplayName("Time base [s]")]
        [ReadOnly(false)]
        [ Category("Time axis") ]
        public int TimePeriod
        {
            get { return(timePeriod); }
            set { timePeriod = value; }
        }

        [Description("The behaviour how the graphs of the diagram will be refreshed.")]
        [DisplayName("Display behavior")]
        [ReadOnly(false)]
        [ Category("Time axis") ]
        public DisplayMode DisplayBehaviour
        {
            get { return(displayMode); }
            set { displayMode = value; }
        }

		/// <summary>
		/// This shares the display name of DisplayBehaviour, so both rows carry the same label in
		/// the property grid.
		/// </summary>
		[Description("Multiple graphs can be displayed with separate axis or in a seperate coordinate systems.")]
		[DisplayName("Display behavior")]
		[ReadOnly(false)]
		[ Category("Value axis") ]
		public AxisdDiagramAlignment AxisAlignment
		{
			get { return(axisAlignment); }
			set { axisAlignment = value; }
		}

		[ Browsable(false) ]
		public Dictionary< int, ChannelProperties > ChannelPropertiesMap
		{
			get{ return(channelPropertiesMap); }
			set{ channelPropertiesMap = value; }
		}

        [Description("If set to true, the legend will be shown.")]
        [DisplayName("Show legend")]
        [ReadOnly(false)]
        [ Category("Legend") ]
        [ Browsable(false) ]
        public bool ShowLegend
        {
            get { return(showLegend); }
            set { showLegend = value; }
        }

        [Description("If set to true, the SI-Unit will be shown inside the legend.")]
        [DisplayName("Show unit")]
        [ReadOnly(false)]
        [ Category("Legend") ]
        [ Browsable(false) ]
        public bool ShowUnit
        {
            get { return(showUnit); }
            set { showUnit = value; }
        }
        #endregion

        #region constructor
        public DiagramProperties( int diagramIdentifier )
        {
            DiagramId = diagramIdentifier;
            ShowCaption = false;
            Caption = string.Empty;
            BackgroundColor = Color.White;
            ShowMinorGrid = true;
            GridColor = Color.Black;
            TimePeriod = 10;
            DisplayBehaviour = DiagramProperties.DisplayMode.Wiper;
            AxisAlignment = DiagramProperties.AxisdDiagramAlignment.Separated_Axes;
            // Capacity only; channels are keyed by their ChannelViewId.
            ChannelPropertiesMap = new Dictionary< int, ChannelProperties >( MaximumChannelCount );
            ShowLegend = true;
            ShowUnit = true;
        }
        #endregion

        #region methods
		public void AddChannelProperties( ChannelProperties channelProperties )
		{
			// Dictionary.Add throws on a duplicate key, so adding the same channel properties
			// twice fails.
			channelPropertiesMap.Add( channelProperties.ChannelViewId, channelProperties );
		}

		public void RemoveChannelProperties( int consumerId )
		{
			// Removing an id that is absent is a no-op, so the count check only skips an empty
			// map.
			if( channelPropertiesMap.Count > 0 )
			{
				channelPropertiesMap.Remove( consumerId );
			}

		}

		public void ClearChannelProperties()
		{
			// The setter accepts null, so the map can be missing when this runs.
			if( channelPropertiesMap != null )
			{
				channelPropertiesMap.Clear();
			}
		}


        /// <summary>
        /// Determines whether the specified System.Object is equal to the current System.Object.
        /// </summary>
        /// <param name="other">The System.Object to compare with the current System.Object.</param>
        /// <returns>true if the specified System.Object is equal to the current System.Object otherwise false.</returns>
        public bool Equals( DiagramProperties other )
        {
            if( other == null )
                return(false);

            if( ReferenceEquals( this, other) )
                return(true);

            // Identity rests on the diagram id alone, matching GetHashCode below.
            return( diagramId == other.diagramId );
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

            if( obj.GetType() != GetType() )
                return(false);

            return( Equals((DiagramProperties)obj) );
        }

        /// <summary>
        /// Returns the hashcode for this instance.
        /// </summary>
        /// <returns>The hashcode.</returns>
        public override int GetHashCode()
        {
            // Changing DiagramId while the object is a dictionary key or in a hash set loses it
            // there.
            return( DiagramId );
        }
        #endregion

        #region operator overloads
        /// <summary>
        /// Returns a value indicating whether the two specified instances of DiagramProperties are the same or not.
        /// </summary>
        /// <param name="left">The first DiagramProperties instance.</param>
        /// <param name="right">The second DiagramProperties instance.</param>
        /// <returns>true if left and right have the same value, or are both null references otherwise false. </returns>
        public static bool operator ==( DiagramProperties left, DiagramProperties right )
        {
            return(Object.Equals( left, right ));
        }

        /// <summary>
        /// Returns a value indicating whether the two specified instances of DiagramProperties are the same or not.
        /// </summary>
        /// <param name="left">The first DiagramProperties instance.</param>
        /// <param name="right">The second DiagramProperties instance.</param>
        /// <returns>true if left and right do not have the same value, or if only one reference is null otherwise false. </returns>
        public static bool operator !=( DiagramProperties left, DiagramProperties right )
        {
            return(!Object.Equals( left, right ));
        }
        #endregion
    }
}
