/*
 * Summarises a data container by its first and last time stamps and the list of recording
 * identifiers it holds. Equality and hashing cover the two stamps and the list. ToString writes
 * the list inline and prints a null list differently from an empty one.
 */
using System.Collections.Generic;
using System.Text;

#pragma warning disable 1591

namespace DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes
{
    /// <summary>
    ///     Describes basic information about a data container.
    /// </summary>
    public sealed class DataSpecification : System.IEquatable<DataSpecification>
    {
        public ulong FirstTimeStamp { get; set; }

        public ulong LastTimeStamp { get; set; }

        public List<string> RecordingIdentifiers { get; set; }

        public DataSpecification()
        {
            // A default instance has both stamps at 0 and an empty, non-null identifier list.
            FirstTimeStamp = 0;
            LastTimeStamp = 0;
            RecordingIdentifiers = new List<string>();
        }

		public DataSpecification(ulong firstTimeStamp, ulong lastTimeStamp, List<string> recordingIdentifiers)
        {
            // The list is stored as given, so this instance and the caller share it and a null
            // list stays null.
            FirstTimeStamp = firstTimeStamp;
            LastTimeStamp = lastTimeStamp;
            RecordingIdentifiers = recordingIdentifiers;
        }

        #region Equality

        public bool Equals(DataSpecification other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The stamps are compared first as plain numbers, so differing stamps settle the
            // result before the list is looked at.
            return FirstTimeStamp == other.FirstTimeStamp && LastTimeStamp == other.LastTimeStamp && Equals(RecordingIdentifiers, other.RecordingIdentifiers);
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
            return obj is DataSpecification && Equals((DataSpecification) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // ulong.GetHashCode XORs the upper and lower 32 bits, so a stamp of 5 hashes to 5
                // before it is multiplied by 397.
                int hashCode = FirstTimeStamp.GetHashCode();
                hashCode = (hashCode*397) ^ LastTimeStamp.GetHashCode();
                hashCode = (hashCode*397) ^ (RecordingIdentifiers?.GetHashCode() ?? 0);
                return hashCode;
            }
        }

        public static bool operator ==(DataSpecification left, DataSpecification right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(DataSpecification left, DataSpecification right)
        {
            return !Equals(left, right);
        }

        #endregion Equality

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(GetType());
            sb.Append("{");
            sb.Append("[FirstTimeStamp = ").Append(FirstTimeStamp).Append("], ");
            sb.Append("[LastTimeStamp = ").Append(LastTimeStamp).Append("], ");
            sb.Append("[RecordingIdentifiers = ");
            // Three cases follow: a null list prints null, an empty list prints {}, and otherwise
            // the items are joined by a comma and a space.
            if (RecordingIdentifiers != null)
            {
                if (RecordingIdentifiers.Count > 0)
                {
                    foreach (string recordingIdentifier in RecordingIdentifiers)
                    {
                        sb.Append(recordingIdentifier);
                        sb.Append(", ");
                    }
                    // Drops the trailing ", " after the last item; for ["a", "b"] the builder ends
                    // in "a, b, " and becomes "a, b". This line is reached only when Count > 0, so
                    // at least those two characters are there.
                    sb.Remove(sb.Length - 2, 2);
                }
                else
                {
                    sb.Append("{}");
                }
            }
            else
            {
                sb.Append("null");
            }
            sb.Append("]");
            sb.Append("}");
            return sb.ToString();
        }
    }
}
