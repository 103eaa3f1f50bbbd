using System;

namespace DE.Velmerix.View.Common
{
    /// <summary>
    /// This class implements a singleton for thread safty usage. 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class Singleton< T > 
        where T : class
    {
        #region fields
        /// <summary>
        /// Lazy uses thread-safe execution by default, so the instance is created at most once even
        /// when first read from several threads.
        /// </summary>
        private static readonly Lazy< T > instance      =   new Lazy<T>( CreateSingletonInstance );
        #endregion
        
        #region properties
        /// <summary>
        /// Gets the unique instance of T.
        /// </summary>
        public static T Instance 
        {
            get
            {
                return(instance.Value);
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Protected constructor.
        /// </summary>
        protected Singleton()
        {}
        #endregion

        #region methods
        private static T CreateSingletonInstance()
        {
            // Passing true allows a non-public parameterless constructor; a type without any
            // parameterless constructor fails when first read.
            return( Activator.CreateInstance( typeof(T), true ) as T );
        }
        #endregion
    }
}
