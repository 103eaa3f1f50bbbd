/*
 * Root type of the view configuration XML. XmlRoot names the root element ViewConfiguration with
 * an empty namespace, and Identifier is an attribute on that root. Diagrams carries no XML
 * attribute, so it is written as a child element named after the property.
 */
#pragma warning disable 1591

namespace DE.Velmerix.View.Data.ViewConfiguration
{
    /// <remarks/>
	[ System.CodeDom.Compiler.GeneratedCodeAttribute( "xsd", "4.6.1055.0" ) ]
	[ System.SerializableAttribute() ]
	[ System.Diagnostics.DebuggerStepThroughAttribute() ]
	[ System.ComponentModel.DesignerCategoryAttribute( "code" ) ]
    [ System.Xml.Serialization.XmlRootAttribute( "ViewConfiguration", Namespace="", IsNullable=false ) ]
    public class ViewConfigurationType
    {
		#region fields
		private DiagramsType diagramsField;
		private string identifierField;
        #endregion

        #region properties
        /// <remarks/>
		public DiagramsType Diagrams
        {
            get { return diagramsField; }
            set { diagramsField = value; }
        }

        /// <remarks/>
		[ System.Xml.Serialization.XmlAttributeAttribute() ]
		public string Identifier
        {
            get { return identifierField; }
            set { identifierField = value; }
        }
        #endregion
    }
}
