using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DE.Velmerix.View.Main;
using Xunit;

namespace DE.Velmerix.View.Tests
{
    [Collection("Program")]
    public class HelpAndAboutTests
    {
        private readonly ProgramFixture program;

        public HelpAndAboutTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Fact]
        public void AboutBoxShowsTheAssemblysValues()
        {
            Form about = Ui.Field<Form>(program.Form, "_lorvaToAboutBox");
            Assembly assembly = typeof(LorvaToForm).Assembly;
            Func<string, string> label = name => Ui.Run(() => Ui.Field<Label>(about, name).Text);

            Assert.Equal(assembly.GetCustomAttribute<AssemblyProductAttribute>().Product, label("labelProductName"));
            // The label is the word Version followed by the assembly version's text.
            Assert.Equal("Version " + assembly.GetName().Version, label("labelVersion"));
            Assert.Equal(assembly.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright, label("labelCopyright"));
            Assert.Equal(assembly.GetCustomAttribute<AssemblyCompanyAttribute>().Company, label("labelCompanyName"));
            // Besides matching the attribute, the product name is pinned to its literal value.
            Assert.Equal("LorvaTo", label("labelProductName"));
        }

        [Fact]
        public void HelpAndLicenceFilesAreWhereTheProgramLooks()
        {
            string directory = Path.GetDirectoryName(typeof(LorvaToForm).Assembly.Location);
            Type aboutBox = typeof(LorvaToForm).Assembly.GetType("DE.Velmerix.View.GUI.Controls.Dialogs.LorvaToAboutBox");
            // GetField without binding flags finds public fields; GetValue(null) reads a static
            // one.
            Func<string, string> constant = name => (string)aboutBox.GetField(name).GetValue(null);

            Assert.True(File.Exists(Path.Combine(directory, LorvaToForm.HelpDirectory, LorvaToForm.HelpFileName)));
            Assert.True(File.Exists(Path.Combine(directory, constant("LicenseFolderName"), constant("log4netLicenseFileName"))));
            Assert.True(File.Exists(Path.Combine(directory, constant("LicenseFolderName"), constant("pdfSharpLicenseFileName"))));
        }

        [Fact]
        public void LicenceLinksOpenTheirPages()
        {
            Form about = Ui.Field<Form>(program.Form, "_lorvaToAboutBox");
            Ui.Run(() => Ui.Call(about, "log4netLinkLabel_LinkClicked", null, null));
            Ui.Run(() => Ui.Call(about, "PDFsharplinkLabel_LinkClicked", null, null));

            // The opener runs as a separate process, so its entries may land in either order;
            // sorting by name makes the comparison independent of that.
            Assert.Equal(new[] { "log4net-license.html", "pdfsharp-license.html" }, ProgramFixture.Opened(2).Select(Path.GetFileName).OrderBy(name => name));
        }
    }
}
