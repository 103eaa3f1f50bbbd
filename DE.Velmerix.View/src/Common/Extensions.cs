using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;

using DE.Velmerix.View.Properties;

namespace DE.Velmerix.View.Common
{
    /// <summary>
    /// Extensions class.
    /// </summary>
    public static class Extensions
    {
        #region fields
        public const char EnumTypeValueSeparator = '_';
        /// <summary>
        /// One builder is shared by every caller, so GetLocalizedString is not safe to call from
        /// several threads at once.
        /// </summary>
        private static readonly StringBuilder stringBuilder;
        #endregion

        #region constructor
        static Extensions()
        {
            stringBuilder               =   new StringBuilder();
        }
        #endregion

        #region methods
        /// <summary>
        /// Truncates the specified DateTime value.
        /// </summary>
        /// <param name="dateTime">The DateTime value which will be truncated.</param>
        /// <param name="timeSpan">The used TimeSpan value.</param>
        /// <returns>The truncated DateTime value.</returns>
        public static DateTime Truncate( this DateTime dateTime, TimeSpan timeSpan )
        {
            // A zero span would cause division by zero in the modulo below.
            if( timeSpan == TimeSpan.Zero )
            {
                return(dateTime);
            }

            // Example: 10:07:35 truncated by 5 minutes removes 2:35 and gives 10:05:00.
            return(dateTime.AddTicks ( -( dateTime.Ticks % timeSpan.Ticks ) ));
        }

        /// <summary>
        /// Matches the value against a specified range and indicates whether it is inside that range. 
        /// The comparison is exclusive.
        /// </summary>
        /// <param name="value">The actual value to match against.</param>
        /// <param name="from">The lower bound (exclusive).</param>
        /// <param name="to">The upper bound (exclusive).</param>
        /// <returns><value>true</value> if the value is inside the range, <value>false</value> otherwise.</returns>
        public static bool InRange< T >( this T value, T from, T to )
            where T: IComparable< T >
        {
            // Both bounds are exclusive, so 5.InRange(5, 10) is false and 6.InRange(5, 10) is
            // true.
            return( value.CompareTo( from ) >= 1 && value.CompareTo( to ) <= -1 );
        }

        /// <summary>
        /// Gets the localized description of the enumeration method.
        /// The resource values must be stored in the Properties resource file.
        /// The resource key values are defined in the following format: 'enum type name' + '_' + 'enum value name'.
        /// </summary>
        /// <param name="value">The enumaration instance.</param>
        /// <returns>The localized string.</returns>
        public static string GetLocalizedString( this Enum value )
        {
            stringBuilder.Clear();

            Type enumType                           =   value.GetType();
            string enumName                         =   Enum.GetName( enumType, value );

            stringBuilder.Append( enumType.Name );
            stringBuilder.Append( EnumTypeValueSeparator );
            stringBuilder.Append( enumName );

            // Example key is ScrollModeType_Sweeping; a missing resource yields an empty string,
            // not null.
            return(Properties.Resources.ResourceManager.GetString( stringBuilder.ToString() ) ?? string.Empty);
        }

        /// <summary>
        /// Gets the description of the enumeration method.
        /// </summary>
        /// <param name="value">The enumaration instance.</param>
        /// <returns>The description value.</returns>
        public static string GetDescription( this Enum value )
        {
            // For a value that matches no member, such as an undefined number, no member is found
            // and the plain text of the value is returned.
            MemberInfo[] memberInfo                 =   value.GetType().GetMember( value.ToString() );

            if( memberInfo.Length == 0 )
            {
                return(value.ToString());
            }

            object[] attributeObjectArray           =   memberInfo[0].GetCustomAttributes( typeof(DescriptionAttribute), false );

            if( attributeObjectArray.Length == 0 )
            {
                return(value.ToString());
            }

            var descriptionAttribute                =   (DescriptionAttribute)attributeObjectArray[0];
            return(descriptionAttribute.Description);
        }

        /// <summary>
        /// Changes the key of the dictionary element.
        /// </summary>
        /// <typeparam name="TKey">The dictionary key-type.</typeparam>
        /// <typeparam name="TValue">The dictionary value-type.</typeparam>
        /// <param name="dictionary">The dictionary</param>
        /// <param name="oldKey">The old key value.</param>
        /// <param name="newKey">The new key value.</param>
        public static void ChangeKey<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey oldKey, TKey newKey) 
        {
            // The indexer throws KeyNotFoundException if oldKey is absent, before anything is
            // removed; an existing newKey is overwritten.
            TValue existing                     =   dictionary[oldKey];
            dictionary.Remove( oldKey );
            dictionary[newKey]                  =   existing;
        }
        
        /// <summary>
        /// Clears this ConcurrentQueue.
        /// </summary>
        /// <typeparam name="T">The queue type.</typeparam>
        /// <param name="queue">The ConcurrentQueue instance which will be cleared.</param>
        public static void Clear< T >( this ConcurrentQueue< T > queue )
        {
            // Empties the queue by dequeuing until none remain; items added at the same time may
            // still be taken out.
            while( queue.TryDequeue( out T _ ) )
            {
            }
        }
        #endregion        
    }
}
