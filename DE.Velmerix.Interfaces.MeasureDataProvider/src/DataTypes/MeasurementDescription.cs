/*
 * Carries the free-text metadata that describes a measurement: author, organization, project,
 * measured object and description. All five values are plain strings. Equality, hashing and
 * ToString each go through them in the same order. Two instances are equal only when every string
 * matches exactly, and null matches only null.
 */
using System.Text;

#pragma warning disable 1591

namespace DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes
{
    /// <summary>
    ///     Describes basic information about a measurement in common to all categories.
    /// </summary>
    public sealed class MeasurementDescription : System.IEquatable<MeasurementDescription>
    {
        /// <summary>
        ///     Specifies the author.
        /// </summary>
        public string Author { get; set; }

        /// <summary>
        ///     Specifies the organization.
        /// </summary>
        public string Organization { get; set; }

        /// <summary>
        ///     Specifies the project.
        /// </summary>
        public string Project { get; set; }

        /// <summary>
        ///     Specifies the measurement object.
        /// </summary>
        public string MeasurementObject { get; set; }

        /// <summary>
        ///     Specifies the description.
        /// </summary>
        public string Description { get; set; }

        public MeasurementDescription()
        {
            // Every field starts as an empty string, so a fresh instance is not equal to one built
            // with null arguments through the other constructor.
            Author = string.Empty;
            Organization = string.Empty;
            Project = string.Empty;
            MeasurementObject = string.Empty;
            Description = string.Empty;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="author">the author of this description</param>
        /// <param name="organization">the organization</param>
        /// <param name="project">the project</param>
        /// <param name="measurementObject">the measurement object</param>
        /// <param name="description">the description</param>
        public MeasurementDescription(string author, string organization, string project, string measurementObject, string description)
        {
            // The arguments are stored without checks, so null values are kept; the null-aware
            // equality and hash code handle them later.
            Author = author;
            Organization = organization;
            Project = project;
            MeasurementObject = measurementObject;
            Description = description;
        }

        #region Equality

        public bool Equals(MeasurementDescription other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The chain stops at the first differing field; the comparison is ordinal, so
            // "Project" and "project" count as different.
            return string.Equals(Author, other.Author) && string.Equals(Organization, other.Organization) && string.Equals(Project, other.Project) && string.Equals(MeasurementObject, other.MeasurementObject) && string.Equals(Description, other.Description);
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
            return obj is MeasurementDescription && Equals((MeasurementDescription) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each field's string hash is mixed in by multiplying the running value by 397 and
                // XORing, with a null field counting as 0; when all five fields are null the
                // result is 0.
                int hashCode = Author?.GetHashCode() ?? 0;
                hashCode = (hashCode*397) ^ (Organization?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (Project?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (MeasurementObject?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (Description?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Both operators rely on the static object.Equals, which settles same-reference and null
        /// cases before calling Equals(object).
        /// </summary>
        public static bool operator ==(MeasurementDescription left, MeasurementDescription right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(MeasurementDescription left, MeasurementDescription right)
        {
            return !Equals(left, right);
        }

        #endregion Equality

        /// <summary>
        ///     Returns string whose content represents the <code>MeasurementDescription</code> instance.
        /// </summary>
        /// <returns>String whose content represents the <code>MeasurementDescription</code> instance.</returns>
        public override string ToString()
        {
            // Strings are appended as they are, so a null field prints as nothing between "= " and
            // "]".
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(GetType());
            stringBuilder.Append("{");
            stringBuilder.Append("[Author = ").Append(Author).Append("], ");
            stringBuilder.Append("[Organization = ").Append(Organization).Append("], ");
            stringBuilder.Append("[Project = ").Append(Project).Append("], ");
            stringBuilder.Append("[MeasurementObject = ").Append(MeasurementObject).Append("], ");
            stringBuilder.Append("[Description = ").Append(Description).Append("]");
            stringBuilder.Append("}");
            return stringBuilder.ToString();
        }
    }
}
