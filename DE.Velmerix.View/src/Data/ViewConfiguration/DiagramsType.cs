/*
 * Holds the diagram list of a view configuration and the display settings stored beside it, for
 * XML serialization; each Diagram array item becomes a Diagram child element.
 */
#pragma warning disable 1591

namespace DE.Velmerix.View.Data.ViewConfiguration
{
  /// <remarks/>
	[ System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "4.6.1055.0" ) ]
	[ System.SerializableAttribute() ]
	[ System.Diagnostics.DebuggerStepThroughAttribute() ]
	[ System.ComponentModel.DesignerCategoryAttribute( "code" ) ]
	public class DiagramsType
	{
		#region fields
		private DiagramType[] diagramField;
		/// <summary>
		/// These bools have no Specified flag, so they are always written, and a missing attribute
		/// reads as false.
		/// </summary>
		private bool showDigitalDisplayField;
		private bool showLegendField;
		/// <summary>
		/// ScrollMode, TimeInterval and TimeMode are plain uint attributes, not enum types, so any
		/// unsigned number is read back as is; nothing here checks it against a defined enum
		/// member.
		/// </summary>
		private uint scrollModeField;
		private uint timeIntervalField;
		private uint timeModeField;
		#endregion

		#region properties
		/// <remarks/>
		[ System.Xml.Serialization.XmlElementAttribute( "Diagram" ) ]
		public DiagramType[] Diagram
		{
			get{ return(diagramField); }
			set{ diagramField = value; }
		}

		/// <remarks/>
		[ System.Xml.Serialization.XmlAttributeAttribute() ]
		public bool ShowDigitalDisplay
		{
			get{ return(showDigitalDisplayField); }
			set{ showDigitalDisplayField = value; }
		}

		/// <remarks/>
		[ System.Xml.Serialization.XmlAttributeAttribute() ]
		public bool ShowLegend
		{
			get{ return(showLegendField); }
			set{ showLegendField = value; }
		}

		/// <remarks/>
		[ System.Xml.Serialization.XmlAttributeAttribute() ]
		public uint ScrollMode
		{
			get{ return(scrollModeField); }
			set{ scrollModeField = value; }
		}

		/// <remarks/>
		[ System.Xml.Serialization.XmlAttributeAttribute() ]
		public uint TimeInterval
		{
			get{ return(timeIntervalField); }
			set{ timeIntervalField = value; }
		}

		/// <remarks/>
		[ System.Xml.Serialization.XmlAttributeAttribute() ]
		public uint TimeMode
		{
			get{ return(timeModeField); }
			set{ timeModeField = value; }
		}
		#endregion
	}
}
