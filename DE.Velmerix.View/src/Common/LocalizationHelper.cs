using System.ComponentModel;

using DE.Velmerix.View.Properties;

namespace DE.Velmerix.View.Common
{
    /// <summary>
    /// Description attribute whose text is read from the string resources.
    /// </summary>
    public class DescriptionAttributeI18N : DescriptionAttribute
    {
		#region constructor
		/// <param name="resourceId">The resource key of the description text.</param>
		public DescriptionAttributeI18N(string resourceId)
            : base(global::DE.Velmerix.View.Properties.Resources.ResourceManager.GetString(resourceId))
        {}
        #endregion
    }

	/// <summary>
    /// Display name attribute whose text is read from the string resources.
    /// </summary>
    internal class DisplayNameAttributeI18N : DisplayNameAttribute
    {
		#region constructor
		/// <param name="resourceId">The resource key of the display name text.</param>
		public DisplayNameAttributeI18N( string resourceId )
            : base(global::DE.Velmerix.View.Properties.Resources.ResourceManager.GetString(resourceId))
        {}
        #endregion
    }
}
