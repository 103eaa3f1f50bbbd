namespace DE.Velmerix.View.Utilities
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Text;

    using log4net;

    /// <summary>
    /// This class helps to create MD5 hash codes using byte stream.
    /// </summary>
    public static class MD5HashCodeGenerator
    {
        //
        // Public Attributes
        //
        
        public const string HexaDecimalFormatString = "X2";

        //
        // Private Attributes
        //

        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// One hash instance and one builder are shared by every call, so GenerateMD5Hash lets one
        /// call at a time use them.
        /// </summary>
        private static readonly MD5 md5 = null;
        private static readonly StringBuilder stringBuilder = null;

        //
        // Static Constructor
        //
        
        static MD5HashCodeGenerator()
        {
            try
            {             
                md5 = new MD5CryptoServiceProvider();
                stringBuilder = new StringBuilder();
            }
            catch (InvalidOperationException e)
            {
                // The failure is logged and rethrown, so the type becomes unusable and every later
                // use raises a type initialization error.
                Logger.Error("'MD5 Crypto Service Provider' can not be created!", e);
                throw;
            }            
        }

        //
        // Public Methods
        //

        /// <summary>
        /// This method generates MD5 hash for the given byte array
        /// </summary>
        /// <param name="byteArray">Byte array used for MD5 hash code generation</param>
        /// <returns>Returns the MD5 hash code as string</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static string GenerateMD5Hash(byte[] byteArray)
        {
            var md5HashCode = string.Empty;
            
            try
            {
                // The shared builder still holds the previous result, so it must be emptied before
                // appending.
                stringBuilder.Clear();

                foreach (byte hashByte in md5.ComputeHash(byteArray))
                {
                    // Two uppercase hex digits per byte; 16 hash bytes give a 32 character string.
                    stringBuilder.Append(hashByte.ToString(HexaDecimalFormatString));
                }

                md5HashCode = stringBuilder.ToString();
            }
            catch(Exception e)
            {
                // Any failure, including a null array, is logged and passed on, so no caller takes
                // an empty string for a hash.
                Logger.Error(" Creating MD5 hash code failed!", e);
                throw;
            }
            
            return md5HashCode;
        }       
    }
}
