#pragma warning disable 1591

namespace DE.Velmerix.View.Data.ViewConfiguration
{
  /// <remarks/>
	[ System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "4.6.1055.0" ) ]
	[ System.SerializableAttribute() ]
	[ System.Diagnostics.DebuggerStepThroughAttribute() ]
	[ System.ComponentModel.DesignerCategoryAttribute( "code" ) ]
    public class ChannelType
    {
		#region fields
		private string displayNameField;
		/// <summary>
		/// The channel id is kept as a string in the XML, not as a number.
		/// </summary>
		private string channelIdField;
        #endregion

        #region properties
        /// <remarks/>
		[ System.Xml.Serialization.XmlAttributeAttribute() ]
		public string DisplayName
        {
            get { return displayNameField; }
            set { displayNameField = value; }
        }

        /// <remarks/>
		[ System.Xml.Serialization.XmlAttributeAttribute() ]
		public string ChannelId
        {
            get { return channelIdField; }
            set { channelIdField = value; }
        }
        #endregion
    }
}
