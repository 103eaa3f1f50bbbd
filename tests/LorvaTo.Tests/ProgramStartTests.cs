/*
 * Starts the program once for every class in the "Program" collection and checks what the started
 * window shows. ProgramFixture first switches to a new temporary working directory. It puts a
 * shell script named xdg-open first on PATH; the script appends each argument to a temporary list
 * file. It then reads and registers the CAN bus example configuration, creates and shows the main
 * form, and keeps the messages shown at start. Opened later drains that list for tests that check
 * which files the program opened. ProgramStartTests checks the started form's device tree and
 * offline state, and builds the XCP gateway example tree separately from a deserialized
 * configuration.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DE.Velmerix.Interfaces.MeasureDataProvider;
using DE.Velmerix.View.Common;
using DE.Velmerix.View.Configuration;
using DE.Velmerix.View.Logic;
using DE.Velmerix.View.Main;
using Xunit;

namespace DE.Velmerix.View.Tests
{
    /// <summary>
    /// The program as Program.Main starts it with the CAN bus example: configuration read against its schema,
    /// registered with the provider, the main form created and shown.
    /// </summary>
    public sealed class ProgramFixture : IDisposable
    {
        /// <summary>
        /// The schema and example files are looked up under the test assembly's directory.
        /// </summary>
        public static readonly string BaseDirectory = Path.GetDirectoryName(typeof(ProgramFixture).Assembly.Location);

        public LorvaToForm Form { get; }

        public string[] StartMessages { get; }

        /// <summary>
        /// The GUID in the name keeps separate test runs from sharing one list file.
        /// </summary>
        private static readonly string OpenedList = Path.Combine(Path.GetTempPath(), "LorvaToTestsOpened" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Takes the files the program has handed to xdg-open, waiting a while for the given count.
        /// </summary>
        public static string[] Opened(int count)
        {
            // The loop waits at most 50 times 100 ms, that is 5 s, for the list to hold count
            // lines. It then returns what is there even if there are fewer, so the caller's
            // assertion reports the shortfall.
            for (int wait = 0; wait < 50 && (!File.Exists(OpenedList) || File.ReadAllLines(OpenedList).Length < count); wait++)
            {
                System.Threading.Thread.Sleep(100);
            }
            string[] opened = File.Exists(OpenedList) ? File.ReadAllLines(OpenedList) : new string[0];
            // Deleting the list means the next call counts only files opened after this one.
            File.Delete(OpenedList);
            return opened;
        }

        public ProgramFixture()
        {
            // Each fixture gets its own working directory, and the PDF tests create their folders
            // relative to it.
            Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "LorvaToTests" + Guid.NewGuid().ToString("N"))).FullName);
            // An xdg-open first on the path notes what it is asked to open, so no test starts the system's viewers.
            string bin = Directory.CreateDirectory("bin").FullName;
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + OpenedList + "'\n");
            // The script is made executable, and the fixture waits for chmod to finish before
            // anything can run it.
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
            // Prepending the folder with a colon separator puts this script ahead of any other
            // xdg-open on PATH.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
            Form = Ui.Run(() =>
            {
                Singleton<MeasurementConfigurationFileManager>.Instance.ReadMeasurementConfiguration(
                    new FileInfo(Path.Combine(BaseDirectory, "MeasurementConfiguration.xsd")), new FileInfo(Path.Combine(BaseDirectory, "Examples", "CanBusExample.xml")));
                Singleton<DiagramController>.Instance.RegisterMeasurementSystem(Singleton<MeasurementConfigurationFileManager>.Instance.MeasurementConfiguration);
                LorvaToForm form = new LorvaToForm();
                // The program looks for its schemata beside the entry assembly, which is the test host here.
                Ui.Field<ViewConfigurationFileManager>(form, "_viewConfigurationFileManager").ViewConfigurationSchemaFileInfo =
                    new FileInfo(Path.Combine(BaseDirectory, "Schemata", "ViewConfiguration.xsd"));
                form.Show();
                return form;
            });
            // The wait gives the form time to show its start messages before they are collected.
            Ui.Wait(500);
            StartMessages = Ui.TakeShown();
        }

        public void Dispose()
        {
            // Runs once, after the last test of the collection.
            Ui.Run(() => Form.Dispose());
        }
    }

    /// <summary>
    /// This ties the collection name to one shared ProgramFixture that xUnit creates once and
    /// disposes after the collection ends.
    /// </summary>
    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }

    [Collection("Program")]
    public class ProgramStartTests
    {
        private readonly ProgramFixture program;

        public ProgramStartTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Fact]
        public void MainWindowShowsTheDeviceTreeAndTheOfflineWarning()
        {
            TreeNode root = Ui.Run(() => program.Form.ChannelTreeView.Nodes[0]);
            Assert.Equal("CAN-bus", root.Text);
            Assert.Equal(new[] { "Engine control", "Brake control" }, root.Nodes.Cast<TreeNode>().Select(node => node.Text));
            Assert.Equal(new[] { "Engine speed", "Coolant temperature", "Throttle position" }, root.Nodes[0].Nodes.Cast<TreeNode>().Select(node => node.Text));

            Assert.Contains(program.StartMessages, message => message.Contains("No measurement licence found"));
            // With no licence the form is in offline mode and its start button is disabled.
            Assert.True(Ui.Field<bool>(program.Form, "_isOfflineModeEnabled"));
            Assert.False(Ui.Run(() => Ui.Field<ToolStripButton>(program.Form, "startStopToolStripButton").Enabled));
        }

        [Fact]
        public void XcpGatewayTreeHasDisplayGroupsDevicesAndChannels()
        {
            MeasurementConfigurationType configuration;
            using (FileStream stream = File.OpenRead(Path.Combine(ProgramFixture.BaseDirectory, "Examples", "XcpGatewayExample.xml")))
            {
                // The example is deserialized directly, without a schema check and without being
                // registered with the controller, so the shared form's tree stays untouched.
                configuration = (MeasurementConfigurationType)new XmlSerializer(typeof(MeasurementConfigurationType)).Deserialize(stream);
            }
            TreeNode root = Ui.Run(() =>
            {
                // The image maps are set up from the same configuration before the tree is built
                // from it.
                ImageHandler.InitializeImageMaps(configuration);
                return Singleton<DeviceTreeBuilder>.Instance.BuildTree(configuration);
            });

            Assert.Equal("XCP-Gateway", root.Text);
            Assert.Equal(new[] { "Powertrain", "Chassis" }, root.Nodes.Cast<TreeNode>().Select(node => node.Text));
            Assert.Equal("Engine ECU", root.Nodes[0].Nodes[0].Text);
            Assert.Equal(new[] { "Engine speed", "Engine torque" }, root.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(node => node.Text));
            // The depth here is display group, then device, then channel.
            Assert.Equal("Ride height", root.Nodes[1].Nodes[0].Nodes[0].Text);
        }
    }
}
