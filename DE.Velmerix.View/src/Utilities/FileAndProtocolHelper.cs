/*
 * Answers two shell questions. IsExecutableInstalled asks the Windows association API whether a
 * program is associated with a file extension and verb. OpenFile opens a file in its associated
 * program, handing the path to xdg-open on Unix and to Process.Start elsewhere.
 */
namespace DE.Velmerix.View.Utilities
{
    using System;
    using System.Diagnostics;
    using System.Runtime.InteropServices;

    public static class FileAndProtocolHelper
    {
        /// <summary>
        /// Values mirror the Windows ASSOCF flags and go to AssocQueryString unchanged;
        /// InitByExeName and OpenByExeName share the value 0x2.
        /// </summary>
        public enum AssociationFlags
        {
            None = 0,
            InitNoRemapClsid = 0x1,
            InitByExeName = 0x2,
            OpenByExeName = 0x2,
            InitDefaultToStar = 0x4,
            InitDefaultToFolder = 0x8,
            NoUserSettings = 0x10,
            NoTruncate = 0x20,
            Verify = 0x40,
            RemapRunDll = 0x80,
            NoFixups = 0x100,
            IgnoreBaseClass = 0x200,
            InitIgnoreUnknown = 0x400,
            InitFixedProgid = 0x800,
            IsProtocol = 0x1000,
        }

        /// <summary>
        /// Members count up from Command = 1, so the order of members fixes the number passed to
        /// AssocQueryString; inserting or reordering one shifts all later values.
        /// </summary>
        public enum AssociationString
        {
            Command = 1,
            Executable,
            FriendlyDocName,
            FriendlyAppName,
            NoOpen,
            ShellNewValue,
            DdeCommand,
            DdeIfExec,
            DdeApplication,
            DdeTopic,
            InfoTip,
            QuickTip,
            Tileinfo,
            ContentType,
            DefaultIcon,
            ShellExtension,
            DropTrget,
            DelegateExecute,
            SupportedUriProtocols,
            MaxString
        }

        [DllImport("Shlwapi.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern uint AssocQueryString(AssociationFlags flags,
                                                AssociationString str,
                                                string pszAssoc,
                                                string pszExtra,
                                                [Out] IntPtr pszOut,
                                                [In][Out] ref uint pcchOut);

        public static bool IsExecutableInstalled(string extension, string verb)
        {
            uint pcchOut = 0;

            // With a null output buffer, AssocQueryString stores the needed buffer length in
            // characters in pcchOut, so only the length is fetched and the path itself is never
            // read.
            AssocQueryString(AssociationFlags.None, AssociationString.Executable, extension, verb, IntPtr.Zero, ref pcchOut);

            // A nonzero length means an executable was found for this extension and verb. The
            // function's own return value is not checked; the result rests on pcchOut alone.
            return pcchOut != 0;
        }

        /// <summary>
        /// Opens the file in the program the system has for it. Mono on Linux does not hand a document to
        /// the desktop, so there xdg-open gets the path.
        /// </summary>
        public static void OpenFile(string path)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // The path is wrapped in double quotes so one with spaces reaches xdg-open as a
                // single argument; UseShellExecute false starts xdg-open directly.
                Process.Start(new ProcessStartInfo("xdg-open", "\"" + path + "\"") { UseShellExecute = false });
            }
            else
            {
                // In the .NET Framework, Process.Start with just a path uses shell execute, so
                // Windows opens the file with its associated program.
                Process.Start(path);
            }
        }
    }
}
