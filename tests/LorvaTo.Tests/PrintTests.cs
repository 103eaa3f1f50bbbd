/*
 * Prints diagrams to PDF through the form's print handlers and checks the files in a test folder
 * set as the PDF directory. PdfDirectory recreates that folder empty and saves it into the shared
 * settings. Each test restores the default settings in a finally block, so later tests do not
 * write into a test folder. The first test reads a document back with PdfSharp; the second points
 * the directory at a place that cannot be written and checks the message and the empty folder.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using DE.Velmerix.View.Common;
using DE.Velmerix.View.Data;
using DE.Velmerix.View.GUI.Controls;
using DE.Velmerix.View.Logic;
using DE.Velmerix.View.PDF.Data;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace DE.Velmerix.View.Tests
{
    [Collection("Program")]
    public class PrintTests
    {
        private readonly DiagramJobTests jobs;

        /// <summary>
        /// Every test uses the same settings manager instance, so the settings saved here are
        /// visible program-wide until they are restored.
        /// </summary>
        private readonly LorvaToSettingsManager manager = Singleton<LorvaToSettingsManager>.Instance;

        public PrintTests(ProgramFixture program)
        {
            jobs = new DiagramJobTests(program);
        }

        private string PdfDirectory(string name)
        {
            // The folder sits under the fixture's temporary working directory and is deleted
            // first, so file counts start from zero.
            string directory = Path.Combine(Directory.GetCurrentDirectory(), name);
            if (Directory.Exists(directory))
            {
                Directory.Delete(directory, true);
            }
            LorvaToSettings settings = manager.GetLorvaToSettings();
            settings.PDFDirectory = Directory.CreateDirectory(directory).FullName;
            manager.SaveLorvaToSettings(settings);
            return directory;
        }

        [Fact]
        public void PrintWritesOnePagePerDiagramUnderTheSetupNameAndNeverOverwrites()
        {
            try
            {
                string directory = PdfDirectory("Pdf");
                jobs.NewDiagramWith("ECU.Speed", "BCU.WheelSpeed");
                jobs.NewDiagramWith("BCU.Pressure");
                // The setup name is the part of the window title before the first dot, and the
                // PDFs are named after it.
                string setup = jobs.Form.Text.Split('.')[0];
                Ui.Run(() =>
                {
                    // Starting and stopping once before printing gives the pages a recording time,
                    // which the last assertion checks.
                    Singleton<DiagramController>.Instance.Start();
                    Singleton<DiagramController>.Instance.Stop();
                });

                jobs.Handler("printToolStripButton_Click");
                byte[] first = File.ReadAllBytes(Path.Combine(directory, setup + ".pdf"));
                // A second print with the same name goes to a file with "(1)" added instead of
                // replacing the first.
                jobs.Handler("printToolStripMenuItem_Click");

                // Each document is handed to the system's viewer, and the first one stays as it was.
                Assert.DoesNotContain(Ui.TakeShown(), message => message.Contains("Error Opening PDF Document."));
                Assert.Equal(new[] { setup + ".pdf", setup + "(1).pdf" }.OrderBy(name => name), ProgramFixture.Opened(2).Select(Path.GetFileName).OrderBy(name => name));
                Assert.Equal(first, File.ReadAllBytes(Path.Combine(directory, setup + ".pdf")));
                Assert.Equal(2, Directory.GetFiles(directory).Length);
                Assert.True(File.Exists(Path.Combine(directory, setup + "(1).pdf")));
                using (PdfDocument document = PdfReader.Open(Path.Combine(directory, setup + ".pdf"), PdfDocumentOpenMode.Import))
                {
                    Assert.Equal(2, document.PageCount);
                    Assert.Equal(manager.GetLorvaToSettings().DocumentTitle, document.Info.Title);
                    // A page wider than it is tall means landscape pages.
                    Assert.True(document.Pages[0].Width.Point > document.Pages[0].Height.Point);
                }
                Assert.NotEqual(DateTime.MinValue, PageData.RecordingTime);
            }
            finally
            {
                manager.SaveLorvaToSettings(manager.GetLorvaToDefaultSettings());
            }
        }

        [Fact]
        public void PdfFolderThatCannotBeWrittenToIsReportedAndNothingIsPrinted()
        {
            string directory = PdfDirectory("PdfLost");
            jobs.NewDiagramWith("ECU.Speed");
            // The program's Settings.Default is reached by reflection and written through the
            // SettingsBase indexer by property name.
            SettingsBase settings = (SettingsBase)typeof(DE.Velmerix.View.Main.LorvaToForm).Assembly.GetType("DE.Velmerix.View.Properties.Settings").GetProperty("Default").GetValue(null);
            try
            {
                // No files can be created under /proc, which triggers the access-rights message.
                settings["PDFDirectory"] = "/proc";
                try
                {
                    jobs.Handler("printToolStripButton_Click");
                }
                catch (ArgumentNullException)
                {
                    // The print ends in the program's thread-exception handler after the settings message.
                }

                Assert.Contains(Ui.TakeShown(), message => message.Contains("You don't have access rights to create or modify files"));
                // Nothing was written to the earlier test folder either.
                Assert.Empty(Directory.GetFiles(directory));
            }
            finally
            {
                manager.SaveLorvaToSettings(manager.GetLorvaToDefaultSettings());
            }
        }
    }
}
