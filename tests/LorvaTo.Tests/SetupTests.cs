/*
 * Drives the program's main form through its menu and toolbar handlers to check how view setups
 * are saved, loaded, refused and named, and how display and default settings spread to diagrams.
 * Each test builds diagrams through the shared DiagramJobTests helper, then reads the form's
 * private state and file fields through Ui.Field to see the result. Modal boxes are answered on
 * the UI thread by Ui: a test sets Ui.Answer or Ui.OnModal before the handler that opens a box. It
 * clears OnModal afterwards so the next box is not filled the same way. Messages the boxes showed
 * are collected with Ui.TakeShown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DE.Velmerix.Interfaces.MeasureDataProvider;
using DE.Velmerix.View.Common;
using DE.Velmerix.View.Configuration;
using DE.Velmerix.View.Data;
using DE.Velmerix.View.GUI.Controls;
using DE.Velmerix.View.GUI.Controls.Dialogs;
using DE.Velmerix.View.Logic;
using DE.Velmerix.View.Objects;
using DE.Velmerix.View.Utilities;
using Xunit;

namespace DE.Velmerix.View.Tests
{
    /// <summary>
    /// All tests in the "Program" collection share one ProgramFixture and run one after another, so
    /// state a test leaves on the form or on disk is seen by later tests.
    /// </summary>
    [Collection("Program")]
    public class SetupTests
    {
        /// <summary>
        /// Gives access to the form, the diagram container and the handler calls that the tests
        /// drive.
        /// </summary>
        private readonly DiagramJobTests jobs;

        public SetupTests(ProgramFixture program)
        {
            jobs = new DiagramJobTests(program);
        }

        /// <summary>
        /// Read from the form's private field on each access, so it reflects the latest handler
        /// call.
        /// </summary>
        private ViewConfigurationState State => Ui.Field<ViewConfigurationState>(jobs.Form, "_currentViewConfigurationState");

        private FileInfo CurrentFile => Ui.Field<FileInfo>(jobs.Form, "_currentViewConfigurationFileInfo");

        /// <summary>
        /// The folder where plain Save writes a setup that has no folder of its own chosen by Save
        /// As.
        /// </summary>
        private static string SetupDirectory => Path.Combine(Directory.GetCurrentDirectory(), "LorvaToSetup");

        /// <summary>
        /// Creates the folder on every access if it is missing, so callers can write into it
        /// without checking.
        /// </summary>
        private static string OtherDirectory => Directory.CreateDirectory(Path.Combine(Directory.GetCurrentDirectory(), "Other")).FullName;

        // Answers the next file dialog with the given file, as a user picking it would.
        private void PickFile(string dialogField, string fileName)
        {
            // Yes closes any other box that opens while the file dialog is in use.
            Ui.Answer = DialogResult.Yes;
            // The callback runs for every modal form, so it acts only when the modal is the window
            // held in the file dialog's "form" field. The file name is typed into the name box and
            // the open/save button is clicked, so no Answer is needed for that window.
            Ui.OnModal = dialog =>
            {
                FileDialog fileDialog = Ui.Field<FileDialog>(jobs.Form, dialogField);
                if (dialog == Ui.Field<Form>(fileDialog, "form"))
                {
                    Ui.Field<ComboBox>(fileDialog, "fileNameComboBox").Text = fileName;
                    Ui.Field<Button>(fileDialog, "openSaveButton").PerformClick();
                }
            };
        }

        private void Load(string fileName)
        {
            // As Open does: the diagrams go, then the file is loaded.
            Ui.Run(() =>
            {
                // Runs on the UI thread, as the handlers would.
                Ui.Call(jobs.Form, "DeleteDiagrams", jobs.Container.GetDiagramControls(), false);
                Ui.Call(jobs.Form, "LoadViewConfiguration", new FileInfo(fileName));
            });
        }

        private void EditRange(DiagramControl diagram, string minimum, string maximum)
        {
            // The edit-range menu item works on the selected tree node, so the diagram's node is
            // selected first.
            jobs.Select(jobs.DiagramNode(diagram));
            // Fills both range boxes and presses OK in the range dialog the handler is about to
            // open.
            Ui.OnModal = dialog =>
            {
                Ui.Field<TextBox>(dialog, "MinimumDisplayRangeTextBox").Text = minimum;
                Ui.Field<TextBox>(dialog, "MaximumDisplayRangeTextBox").Text = maximum;
                Ui.Field<Button>(dialog, "DiagramDisplayRangeDialogOKButton").PerformClick();
            };
            jobs.Handler("diagramNodeEditDisplayRangeToolStripMenuItem_click");
            // Cleared so the next modal box in the test is not filled with range values.
            Ui.OnModal = null;
        }

        [Fact]
        public void SavedSetupIsLoadedBackAsItWasOnStart()
        {
            // The setup the program starts with: named after the configuration's source file.
            typeof(DE.Velmerix.View.Main.LorvaToForm).GetField("_currentViewConfigurationFileInfo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(jobs.Form, new FileInfo(Path.Combine(SetupDirectory, "CanBusExample.lorvato")));
            // Two channels in one diagram whose range is then set to 100..6000, plus a second
            // diagram, which marks the setup Modified.
            DiagramControl engine = jobs.NewDiagramWith("ECU.Speed", "BCU.WheelSpeed");
            EditRange(engine, "100", "6000");
            jobs.NewDiagramWith("BCU.Pressure");
            Assert.Equal(ViewConfigurationState.Modified, State);

            jobs.Handler("saveSetupToolStripMenuItem_Click");
            Assert.True(File.Exists(Path.Combine(SetupDirectory, "CanBusExample.lorvato")));
            Assert.Equal(ViewConfigurationState.Existent, State);

            // The start path: the diagrams go, the setup named after the configuration is loaded.
            jobs.Handler("loadLastViewConfigurationToolStripMenuItem_Click");
            // Lets the UI thread run its timers and pending messages for half a second before the
            // diagrams are read.
            Ui.Wait(500);
            List<DiagramControl> diagrams = jobs.Diagrams;
            Assert.Equal(2, diagrams.Count);
            // The reloaded diagram is found by its text, because the list order after loading is
            // not what this test checks.
            DiagramControl loaded = diagrams.Single(diagram => diagram.DiagramText == engine.DiagramText);
            Assert.Equal(new[] { "ECU.Speed", "BCU.WheelSpeed" }, loaded.PhysicalChannelConsumerMap.Keys);
            Assert.Equal(100.0, loaded.MinimumDisplayRange);
            Assert.Equal(6000.0, loaded.MaximumDisplayRange);
            Assert.Contains(diagrams, diagram => diagram.PhysicalChannelConsumerMap.ContainsKey("BCU.Pressure"));
            // Across both diagrams the test expects two recordings in all for these two channels
            // after the reload.
            Assert.Equal(2, DiagramJobTests.Recordings["BCU.WheelSpeed"].Count + DiagramJobTests.Recordings["BCU.Pressure"].Count);
            Assert.Equal(ViewConfigurationState.Existent, State);
        }

        [Fact]
        public void NewSetupAsksToSaveAndIsSavedUnderAFreeNameWithItsExtension()
        {
            // Removes files from earlier runs, so the free-name search starts at the plain name
            // and not at a numbered one.
            foreach (string file in Directory.GetFiles(SetupDirectory, "New_View_Setup*"))
            {
                File.Delete(file);
            }
            jobs.NewDiagramWith("ECU.Speed");
            // No answers the unsaved-changes question, so the diagrams are discarded without
            // saving.
            Ui.Answer = DialogResult.No;
            jobs.Handler("newSetupToolStripMenuItem_Click");

            Assert.Contains(Ui.TakeShown(), message => message.Contains("Some changes have not been saved"));
            Assert.Empty(jobs.Diagrams);
            Assert.Equal("New_View_Setup.lorvato", jobs.Form.Text);

            jobs.NewDiagramWith("ECU.Speed");
            jobs.Handler("saveSetupToolStripMenuItem_Click");
            // Saving a new setup writes it into the setup folder under the name in the title.
            Assert.True(File.Exists(Path.Combine(SetupDirectory, "New_View_Setup.lorvato")));

            jobs.Handler("newSetupToolStripMenuItem_Click");
            // The plain name is now taken on disk, so the next new setup gets "(1)" before the
            // extension.
            Assert.Equal("New_View_Setup(1).lorvato", jobs.Form.Text);

            // A setup without diagrams is saved and loaded back as it was.
            jobs.Handler("saveSetupToolStripMenuItem_Click");
            Load(Path.Combine(SetupDirectory, "New_View_Setup(1).lorvato"));
            Assert.Equal(ViewConfigurationState.Existent, State);
        }

        [Fact]
        public void SaveAsAndOpenWorkOnOtherFoldersAndSaveKeepsTheFolder()
        {
            string other = Path.Combine(OtherDirectory, "Bench.lorvato");
            // Deleted first, so the File.Exists check below proves that Save As wrote it.
            File.Delete(other);
            DiagramControl diagram = jobs.NewDiagramWith("ECU.Speed");
            // The file dialog will be given a path in the other folder.
            PickFile("_saveAsFileDialog", other);
            jobs.Handler("saveAsSetupToolStripMenuItem_Click");
            Assert.True(File.Exists(other));
            Assert.Equal("Bench.lorvato", jobs.Form.Text);

            // Adding a channel changes the setup, so plain Save writes again; the check on the
            // file text proves it went to Save As's path.
            jobs.Drop(diagram, "BCU.WheelSpeed");
            jobs.Handler("saveSetupToolStripMenuItem_Click");
            Assert.Contains("BCU.WheelSpeed", File.ReadAllText(other));
            // Plain Save keeps the folder Save As chose; no copy appears in the setup folder.
            Assert.False(File.Exists(Path.Combine(SetupDirectory, "Bench.lorvato")));

            // No answers any save prompt from the new setup; PickFile below sets Answer back to
            // Yes.
            Ui.Answer = DialogResult.No;
            jobs.Handler("newSetupToolStripMenuItem_Click");
            PickFile("_openFileDialog", other);
            jobs.Handler("loadViewConfigurationToolStripMenuItem_Click");
            Assert.Equal(new[] { "ECU.Speed", "BCU.WheelSpeed" }, jobs.Diagrams.Single().PhysicalChannelConsumerMap.Keys);
            // The opened file becomes the current setup file, so a later Save writes back to it.
            Assert.Equal(other, CurrentFile.FullName);
        }

        [Fact]
        public void LoadingRefusesChangedInvalidAndForeignSetups()
        {
            string saved = Path.Combine(OtherDirectory, "Rules.lorvato");
            jobs.NewDiagramWith("ECU.Speed");
            PickFile("_saveAsFileDialog", saved);
            jobs.Handler("saveAsSetupToolStripMenuItem_Click");
            // Cleared so the file dialog filler does not act on the error boxes shown by the loads
            // below.
            Ui.OnModal = null;
            // The saved text is the base for the hand-altered copies below.
            string text = File.ReadAllText(saved);

            // The identifier seals the content: a comment changed by hand is refused.
            string changed = Path.Combine(OtherDirectory, "Changed.lorvato");
            // Only the comment changes, but the stored identifier no longer matches the content,
            // so the load is refused and the state stays New.
            File.WriteAllText(changed, text.Replace("Comment=\"\"", "Comment=\"by hand\""), System.Text.Encoding.Unicode);
            Load(changed);
            Assert.Contains(Ui.TakeShown(), message => message.Contains("modified outside of LorvaTo"));
            Assert.Equal(ViewConfigurationState.New, State);

            // A file that breaks the schema.
            string invalid = Path.Combine(OtherDirectory, "Invalid.lorvato");
            // Renaming the Identifier attribute makes the file fail the schema check before any
            // content is read.
            File.WriteAllText(invalid, text.Replace(" Identifier=", " Unknown="), System.Text.Encoding.Unicode);
            Load(invalid);
            Assert.Contains(Ui.TakeShown(), message => message.Contains("Setup file is not valid."));

            // Channels the configuration lacks: a partial match keeps the rest and names the lost ones.
            Func<string, MessageBasedChannelType> channel = id => new MessageBasedChannelType { ChannelId = id, DisplayName = id };
            // Builds a setup file through the file manager itself, not through the form, so it
            // carries a valid identifier while naming channels the running configuration may lack.
            // Each of the requested diagrams gets the same text, range 0..10 and one child node
            // per channel, tagged with the channel object, and the file's path is returned.
            Func<string, ChannelBaseType[], int, string> write = (name, channels, diagrams) =>
            {
                List<TreeNodeEx> nodes = Enumerable.Range(0, diagrams).Select(index => new TreeNodeEx { Text = name, MinimumDisplayRange = 0, MaximumDisplayRange = 10 }).ToList();
                nodes.ForEach(node => node.Nodes.AddRange(channels.Select(c => (TreeNode)new TreeNodeEx { Tag = c }).ToArray()));
                string file = Path.Combine(OtherDirectory, name + ".lorvato");
                Singleton<ViewConfigurationFileManager>.Instance.SaveViewConfiguration(new ViewSaveParameter
                {
                    DiagramTreeNodeList = nodes,
                    SpecialFileInfo = new FileInfo(file),
                    TimeInterval = 10
                });
                return file;
            };
            // Nothing left, even where two lost channels share a display name.
            Ui.Run(() => Load(write("Foreign", new ChannelBaseType[] { channel("Gone.Channel"), new MessageBasedChannelType { ChannelId = "Gone.Other", DisplayName = "Gone.Channel" } }, 1)));
            Assert.Contains(Ui.TakeShown(), message => message.Contains("Setup not loaded."));
            Assert.Empty(jobs.Diagrams);
            Assert.StartsWith("New_View_Setup", jobs.Form.Text);

            // The dialog shows its whole message and its OK button inside it.
            bool[] laidOut = null;
            // Records three checks on the next modal box: the message label and the OK button lie
            // inside the dialog's client area, and the message, word-wrapped at the label's width,
            // needs no more height than the label has.
            Ui.OnModal = dialog =>
            {
                Label message = Ui.Field<Label>(dialog, "messageLabel");
                Func<Control, bool> inside = control => dialog.ClientRectangle.Contains(dialog.RectangleToClient(control.RectangleToScreen(control.ClientRectangle)));
                laidOut = new[] { inside(message), inside(Ui.Field<Button>(dialog, "okButton")),
                    TextRenderer.MeasureText(message.Text, message.Font, new System.Drawing.Size(message.Width, 0), TextFormatFlags.WordBreak).Height <= message.Height };
            };
            // One known channel and one lost one: the diagram is kept with the known channel, and
            // the lost one is reported.
            Ui.Run(() => Load(write("Partial", new ChannelBaseType[] { (ChannelBaseType)jobs.Node("ECU.Speed").Tag, channel("Gone.Channel") }, 1)));
            Assert.Contains(Ui.TakeShown(), message => message.StartsWith("Channels not found"));
            Assert.Equal(new[] { true, true, true }, laidOut);
            Ui.OnModal = null;
            Assert.Equal(new[] { "ECU.Speed" }, jobs.Diagrams.Single().PhysicalChannelConsumerMap.Keys);
            // The non-matching channel dialog's list names only the lost channel.
            Assert.Equal(new object[] { "Gone.Channel" }, Ui.Field<ListBox>(Ui.Field<NonMatchingChannelDialog>(jobs.Form, "_nonMatchingChannelDialog"), "listBox").Items.Cast<object>());

            // More diagrams than the container holds: it is told once, and those built are registered.
            Ui.Run(() => Load(write("Crowded", new ChannelBaseType[] { (ChannelBaseType)jobs.Node("ECU.Speed").Tag }, 9)));
            Assert.Single(Ui.TakeShown(), message => message.Contains("Maximum diagram count is reached!"));
            Assert.Equal(8, jobs.Diagrams.Count);
            Assert.Equal(8, DiagramJobTests.Recordings["ECU.Speed"].Count);
        }

        [Fact]
        public void DisplaySettingsApplyToEveryDiagramMarkTheSetupChangedAndAreSaved()
        {
            DiagramControl first = jobs.NewDiagramWith("ECU.Speed");
            DiagramControl second = jobs.NewDiagramWith("BCU.Pressure");
            // Saving first makes the state Existent, so the Modified check below can only come
            // from the display settings.
            jobs.Handler("saveSetupToolStripMenuItem_Click");
            // Taken before the toggle, so the expected tooltip and flag below can be derived from
            // it.
            bool digital = first.EnableDigitalDisplay;

            jobs.Handler("scrollingToolStripMenuItem_Click");
            jobs.Handler("sixtySecondsToolStripMenuItem_Click");
            jobs.Handler("relativeToolStripMenuItem_Click");
            jobs.Handler("showDigitalToolStripButton_Click");
            jobs.Handler("showLegendToolStripButton_Click");

            // Each button's tooltip (its Text, when no own tooltip is set) tells what a click does now.
            Func<string, string> tooltip = name => Ui.Run(() =>
            {
                ToolStripButton button = Ui.Field<ToolStripButton>(jobs.Form, name);
                return string.IsNullOrEmpty(button.ToolTipText) ? button.Text : button.ToolTipText;
            });
            // The button text offers the next action: if digital display started on, it is now off
            // and the button says "Show digital display".
            Assert.Equal(digital ? "Show digital display" : "Hide digital display", tooltip("showDigitalToolStripButton"));
            // ShowLegend is read after the toggle, so a shown legend means the button offers "Hide
            // legend".
            Assert.Equal(first.ShowLegend ? "Hide legend" : "Show legend", tooltip("showLegendToolStripButton"));
            Assert.All(new[] { first, second }, diagram =>
            {
                Assert.Equal(ScrollModeType.Scrolling, diagram.ScrollMode);
                Assert.Equal(TimeIntervalType.TimeInterVal_60s, diagram.TimeInterval);
                Assert.Equal(TimeModeType.Relative, diagram.TimeMode);
                Assert.Equal(!digital, diagram.EnableDigitalDisplay);
            });
            Assert.Equal(ViewConfigurationState.Modified, State);

            jobs.Handler("saveSetupToolStripMenuItem_Click");
            string saved = File.ReadAllText(CurrentFile.FullName);
            // Scrolling, 60 seconds and relative time are written as ScrollMode 1, TimeInterval 60
            // and TimeMode 1.
            Assert.Contains("ScrollMode=\"1\"", saved);
            Assert.Contains("TimeInterval=\"60\"", saved);
            Assert.Contains("TimeMode=\"1\"", saved);

            // Switches back to sweeping, ten seconds and absolute time and toggles both buttons
            // again, so later tests in the shared collection do not start from this test's
            // settings.
            jobs.Handler("sweepingToolStripMenuItem_Click");
            jobs.Handler("tenSecondsToolStripMenuItem_Click");
            jobs.Handler("absoluteToolStripMenuItem_Click");
            jobs.Handler("showDigitalToolStripButton_Click");
            jobs.Handler("showLegendToolStripButton_Click");
        }

        [Fact]
        public void DefaultSettingsDialogKeepsTheSettingsAndANewSetupTakesThem()
        {
            LorvaToSettingsManager manager = Singleton<LorvaToSettingsManager>.Instance;
            try
            {
                // No answers the save prompt that the new setup below raises for the changed
                // setup.
                Ui.Answer = DialogResult.No;
                Ui.OnModal = dialog =>
                {
                    // Only the settings dialog is edited; other boxes are closed with Answer.
                    if (dialog is LorvaToSettingsDialog settingsDialog)
                    {
                        // The dialog's settings object is changed directly, and pressing OK stores
                        // it through the settings manager.
                        settingsDialog.LorvaToSettings.TimeInterval = TimeIntervalType.TimeInterVal_120s;
                        settingsDialog.LorvaToSettings.ScrollMode = ScrollModeType.Stepping50;
                        Ui.Field<Button>(dialog, "okButton").PerformClick();
                    }
                };
                jobs.Handler("optionsToolStripMenuItem_Click");
                Assert.Equal(TimeIntervalType.TimeInterVal_120s, manager.GetLorvaToSettings().TimeInterval);

                DiagramControl diagram = jobs.NewDiagramWith();
                jobs.Handler("newSetupToolStripMenuItem_Click");
                DiagramControl fresh = jobs.NewDiagramWith();
                // A diagram in a new setup starts with the defaults stored through the dialog.
                Assert.Equal(TimeIntervalType.TimeInterVal_120s, fresh.TimeInterval);
                Assert.Equal(ScrollModeType.Stepping50, fresh.ScrollMode);

                // Reset in the dialog gives the defaults back.
                Ui.OnModal = dialog =>
                {
                    Ui.Field<Button>(dialog, "resetButton").PerformClick();
                    Ui.Field<Button>(dialog, "okButton").PerformClick();
                };
                jobs.Handler("optionsToolStripMenuItem_Click");
                // Reset brings back the ten-second default interval.
                Assert.Equal(TimeIntervalType.TimeInterVal_10s, manager.GetLorvaToSettings().TimeInterval);
            }
            finally
            {
                // The stored settings persist beyond this test, so the defaults are written back
                // even when an assert fails.
                manager.SaveLorvaToSettings(manager.GetLorvaToDefaultSettings());
            }
        }

        [Fact]
        public void SettingsChecksGiveTheirMessages()
        {
            // Created on the UI thread, where its setters show their messages.
            LorvaToSettings settings = Ui.Run(() => new LorvaToSettings { DocumentTitle = "Report", DocumentEditor = "Tester" });
            string text = Path.Combine(OtherDirectory, "logo.txt");
            File.WriteAllText(text, "no image");

            // 49 characters is one over the 48 allowed, so the title keeps its old value.
            Ui.Run(() => settings.DocumentTitle = new string('t', 49));
            Assert.Equal("Report", settings.DocumentTitle);
            Ui.Run(() => settings.DocumentEditor = string.Empty);
            Assert.Equal("Tester", settings.DocumentEditor);
            // Ui.Run rethrows the setter's own exception type, so Assert.Throws sees it and not a
            // wrapper.
            Assert.Throws<ArgumentOutOfRangeException>(() => Ui.Run(() => settings.CompanyImageFileName = text));
            string upperCaseLogo = Path.Combine(OtherDirectory, "LOGO.PNG");
            File.WriteAllText(upperCaseLogo, "image");
            // The image check accepts the extension in upper case.
            Ui.Run(() => settings.CompanyImageFileName = upperCaseLogo);
            Assert.Equal(upperCaseLogo, settings.CompanyImageFileName);
            Assert.Throws<UnauthorizedAccessException>(() => Ui.Run(() => settings.PDFDirectory = "/proc"));
            Assert.Throws<DirectoryNotFoundException>(() => Ui.Run(() => settings.PDFDirectory = Path.Combine(OtherDirectory, "missing")));

            // Each refused value above left one message box, and all of them are taken at once
            // here.
            string[] shown = Ui.TakeShown();
            Assert.Contains(shown, message => message.Contains("should not exceed 48 characters"));
            Assert.Contains(shown, message => message.Contains("Please select an editor."));
            Assert.Contains(shown, message => message.Contains("Not a valid image type."));
            Assert.Contains(shown, message => message.Contains("Write access rights") || message.Contains("access rights to create"));
            Assert.Contains(shown, message => message.Contains("Directory does not exist."));
        }

        [Fact]
        public void SetupIdentifierIsTheSameWhenTakenOnSeveralThreadsAtOnce()
        {
            // Four 4096-byte buffers, each filled with its own index, so every buffer has a
            // different hash.
            byte[][] contents = Enumerable.Range(0, 4).Select(index => Enumerable.Repeat((byte)index, 4096).ToArray()).ToArray();
            // Hashed one at a time first, to give the reference values.
            string[] expected = contents.Select(MD5HashCodeGenerator.GenerateMD5Hash).ToArray();
            string[][] taken = new string[contents.Length][];
            // Each buffer is hashed 500 times on parallel threads, and every result must equal the
            // serial one.
            System.Threading.Tasks.Parallel.For(0, contents.Length, index =>
                taken[index] = Enumerable.Range(0, 500).Select(time => MD5HashCodeGenerator.GenerateMD5Hash(contents[index])).ToArray());
            Assert.All(Enumerable.Range(0, contents.Length), index => Assert.All(taken[index], hash => Assert.Equal(expected[index], hash)));
        }

        [Fact]
        public void ClosingTheWindowAsksToSaveAChangedSetup()
        {
            jobs.NewDiagramWith("ECU.Speed");
            FormClosingEventArgs cancelled = new FormClosingEventArgs(CloseReason.UserClosing, false);
            // Cancel answers the unsaved-changes question, which is expected to set Cancel on the
            // event args so the window stays open.
            Ui.Answer = DialogResult.Cancel;
            jobs.Handler("MainForm_FormClosing", jobs.Form, cancelled);
            Assert.True(cancelled.Cancel);
            Assert.Contains(Ui.TakeShown(), message => message.Contains("Some changes have not been saved"));
        }
    }
}
