/*
 * Describes one data format: its kind from DataFormatType, a numeric and a text version, a name, a
 * description, a file dialog filter string and a default extension. The class gives value equality
 * across all seven properties, with a matching GetHashCode and == / != operators. ToString lists
 * the properties in bracketed form.
 */
using System.Text;

#pragma warning disable 1591

namespace DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes
{
    public sealed class DataFormatDescription : System.IEquatable<DataFormatDescription>
    {
        public DataFormatType FormatType { get; set; }

        public ushort VersionNumber { get; set; }

        public string VersionString { get; set; }

        public string Name { get; set; }

        public string FormatDescription { get; set; }

        public string FileDialogFilter { get; set; }

        public string DefaultFileExtension { get; set; }

        /// <summary>
        /// All strings start empty rather than null and the format starts as UnknownDataFormat, so
        /// two default instances are equal.
        /// </summary>
        public DataFormatDescription()
        {
            FormatType = DataFormatType.UnknownDataFormat;
            VersionNumber = 0;
            VersionString = string.Empty;
            Name = string.Empty;
            FormatDescription = string.Empty;
            FileDialogFilter = string.Empty;
            DefaultFileExtension = string.Empty;
        }

        #region Equality

        public bool Equals(DataFormatDescription other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // All seven properties must match; the strings compare ordinally and case-sensitively,
            // and null equals only null.
            return FormatType == other.FormatType && VersionNumber == other.VersionNumber && string.Equals(VersionString, other.VersionString) && string.Equals(Name, other.Name) && string.Equals(FormatDescription, other.FormatDescription) && string.Equals(FileDialogFilter, other.FileDialogFilter) && string.Equals(DefaultFileExtension, other.DefaultFileExtension);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            return obj is DataFormatDescription && Equals((DataFormatDescription) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The enum's integer value seeds the hash and VersionNumber adds its numeric
                // value; for example MdfDataFormat (2) with VersionNumber 1 gives 2 * 397 ^ 1 =
                // 795 before the strings are mixed in, with any null string adding 0.
                int hashCode = (int) FormatType;
                hashCode = (hashCode*397) ^ VersionNumber.GetHashCode();
                hashCode = (hashCode*397) ^ (VersionString?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (Name?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (FormatDescription?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (FileDialogFilter?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (DefaultFileExtension?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Routed through the static object.Equals, so null operands on either side are handled
        /// before the typed Equals runs.
        /// </summary>
        public static bool operator ==(DataFormatDescription left, DataFormatDescription right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(DataFormatDescription left, DataFormatDescription right)
        {
            return !Equals(left, right);
        }

        #endregion Equality

        /// <summary>
        ///     Returns string whose content represents the <code>DataFormatDescription</code> instance.
        /// </summary>
        /// <returns>String whose content represents the <code>DataFormatDescription</code> instance.</returns>
        public override string ToString()
        {
            // Each property is written as [Label = value] with comma separators, and FormatType is
            // printed by its enum name, such as BlfDataFormat.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(GetType());
            stringBuilder.Append("{");
            stringBuilder.Append("[FormatType = ").Append(FormatType).Append("], ");
            stringBuilder.Append("[VersionNumber = ").Append(VersionNumber).Append("], ");
            stringBuilder.Append("[VersionString = ").Append(VersionString).Append("], ");
            stringBuilder.Append("[Name = ").Append(Name).Append("], ");
            stringBuilder.Append("[FomatDescription = ").Append(FormatDescription).Append("], ");
            stringBuilder.Append("[FileDialogFilter = ").Append(FileDialogFilter).Append("], ");
            stringBuilder.Append("[DefaultFileExtension = ").Append(DefaultFileExtension).Append("]");
            stringBuilder.Append("}");
            return stringBuilder.ToString();
        }
    }
}
