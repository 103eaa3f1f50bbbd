/*
 * An About dialog whose constructor fills its labels from the attributes of the assembly that
 * contains this class and from resource strings, and records the entry executable's directory.
 * Both link-label handlers resolve a license file under a Licenses subfolder of that directory and
 * pass its full path to FileAndProtocolHelper.OpenFile, so the files must sit beside the
 * executable rather than beside this assembly.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DE.Velmerix.View.Utilities;

namespace DE.Velmerix.View.GUI.Controls.Dialogs
{
    internal partial class LorvaToAboutBox : Form
    {
        #region definitions & members

        public const string LicenseFolderName = "Licenses";
        public const string log4netLicenseFileName = "log4net-license.html";
        public const string pdfSharpLicenseFileName = "pdfsharp-license.html";
        /// <summary>
        /// Set once in the constructor and read by both link handlers to build license file paths.
        /// </summary>
        private readonly string lorvaToDirectory;

        #endregion

        public LorvaToAboutBox()
        {
            InitializeComponent();
            var resources = new ComponentResourceManager(typeof(LorvaToAboutBox));
            this.Text = resources.GetString("$this.Text");
            this.labelProductName.Text = AssemblyProduct;
            this.labelVersion.Text = string.Format("Version {0}", AssemblyVersion);
            this.labelCopyright.Text = AssemblyCopyright;
            this.labelCompanyName.Text = AssemblyCompany;
            this.textBoxDescription.Text = resources.GetString("Description");
            // Taken from the entry assembly, not the executing one used for the labels, so the two
            // can differ when this dialog lives in a library.
            lorvaToDirectory = new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName;
        }

        #region Assemblyinfo Accessors

        public string AssemblyVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public string AssemblyProduct
        {
            get
            {
                // Inherit is false, so only attributes declared directly on this assembly count;
                // with none present the label shows an empty string.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public string AssemblyCopyright
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public string AssemblyCompany
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        #endregion

        #region Events
        private void log4netLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Example: with the executable in a folder D, this opens
            // D\Licenses\log4net-license.html.
            FileInfo log4netLicenseFile = new FileInfo(Path.Combine(lorvaToDirectory, LicenseFolderName, log4netLicenseFileName));

            FileAndProtocolHelper.OpenFile(log4netLicenseFile.FullName);
        }
        private void PDFsharplinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The HTML file opens in the default browser; a missing file makes the call throw on Windows.
            FileInfo log4netLicenseFile = new FileInfo(Path.Combine(lorvaToDirectory, LicenseFolderName, pdfSharpLicenseFileName));

            FileAndProtocolHelper.OpenFile(log4netLicenseFile.FullName);
        }
        #endregion
        /// <summary>
        /// Hidden from the designer property grid; the override only forwards to the base property,
        /// and sealed stops subclasses overriding it again.
        /// </summary>
        [Browsable(false)]
        public sealed override string Text { get => base.Text; set => base.Text = value; }
    }
}
