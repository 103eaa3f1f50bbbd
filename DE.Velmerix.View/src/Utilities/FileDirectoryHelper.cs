namespace DE.Velmerix.View.Utilities
{
    using System;
    using System.IO;
    using System.Reflection;
    using log4net;

    /// <summary>
    /// Utility class to help file and directory handling.
    /// </summary>
    public static class FileDirectoryHelper
    {
        //
        // Private Attributes
        //

        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        //
        // Public Methods
        //

        /// <summary>
        /// Checks if the given directory can be accessed for read, write and delete operations.
        /// </summary>
        /// <param name="directoryPath">Directory to check for write access</param>
        /// <returns>true if write access available, false otherwise</returns>
        public static bool CheckDirectoryWriteAccess(string directoryPath)
        {
            try
            {
                // A random file name keeps the probe from colliding with or overwriting a file
                // already in the directory.
                string tempFilePath = Path.Combine(directoryPath, Path.GetRandomFileName());
                // DeleteOnClose removes the probe file as soon as the stream is disposed, so a
                // successful check leaves nothing behind.
                using (File.Create(tempFilePath, 1, FileOptions.DeleteOnClose))
                {
                    // Reaching here means a file could be created, which is taken as proof of
                    // write access.
                    return true;
                }
            }
            catch (Exception)
            {
                // exception doesn't have to be caught for write access check
                // since it cannot be used for logging in given directory
                return false;
            }
        }        
    }
}
