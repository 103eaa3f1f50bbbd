/*
 * Holds one diagram of the view configuration for XML serialization: its channels become child
 * elements, and its name, comment and display range become attributes.
 */
#pragma warning disable 1591

namespace DE.Velmerix.View.Data.ViewConfiguration
{
    /// <remarks/>
	[ System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "4.6.1055.0" ) ]
	[ System.SerializableAttribute() ]
	[ System.Diagnostics.DebuggerStepThroughAttribute() ]
	[ System.ComponentModel.DesignerCategoryAttribute( "code" ) ]
    public class DiagramType
    {
		#region fields
		/// <summary>
		/// With XmlElement("Channel") on the property, each array item is written as a Channel
		/// element directly inside the diagram element, with no wrapping array element.
		/// </summary>
		private ChannelType[] channelField;
		private string nameField;
		private string commentField;

        /// <summary>
        /// By the XmlSerializer convention, the public MinimumDisplayRangeSpecified flag decides
        /// whether this value is written, and when the flag is false the attribute is left out even
        /// for a nonzero value. On reading, the flag becomes true only if the attribute is present,
        /// so the flag, not the number, tells a missing attribute apart from an explicit 0.
        /// </summary>
        private double minimumDisplayRangeField;
		private bool minimumDisplayRangeFieldSpecified;

		private double maximumDisplayRangeField;
		private bool maximumDisplayRangeFieldSpecified;
		#endregion

		#region properties
		/// <remarks/>
		[ System.Xml.Serialization.XmlElementAttribute( "Channel" ) ]
		public ChannelType[] Channel
        {
            get { return channelField; }
            set { channelField = value; }
        }

        /// <remarks/>
		[ System.Xml.Serialization.XmlAttributeAttribute() ]
		public string Name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        /// <remarks/>
		[ System.Xml.Serialization.XmlAttributeAttribute() ]
		public string Comment
        {
            get { return commentField; }
            set { commentField = value; }
        }

        /// <remarks/>
		[ System.Xml.Serialization.XmlAttributeAttribute() ]
		public double MinimumDisplayRange
        {
            get { return minimumDisplayRangeField; }
            set { minimumDisplayRangeField = value; }
        }

        /// <remarks/>
		[ System.Xml.Serialization.XmlIgnoreAttribute() ]
		public bool MinimumDisplayRangeSpecified
        {
            get { return minimumDisplayRangeFieldSpecified; }
            set { minimumDisplayRangeFieldSpecified = value; }
        }

        /// <remarks/>
		[ System.Xml.Serialization.XmlAttributeAttribute() ]
		public double MaximumDisplayRange
        {
            get { return maximumDisplayRangeField; }
            set { maximumDisplayRangeField = value; }
        }

        /// <remarks/>
		[ System.Xml.Serialization.XmlIgnoreAttribute() ]
		public bool MaximumDisplayRangeSpecified
        {
            get { return maximumDisplayRangeFieldSpecified; }
            set { maximumDisplayRangeFieldSpecified = value; }
        }
        #endregion
    }
}
