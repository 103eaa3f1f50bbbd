/*
 * Drives the main form's diagram features through its event handlers and checks the results in two
 * places: the diagram controls, and the DiagramController's dictionaries of recorded channel names
 * and registered diagrams. The constructor deletes every diagram and asserts that the container is
 * empty, so each test starts from a cleared container even though all classes share one running
 * form. The helpers build on each other. Handler invokes a named form handler, NewDiagramWith
 * finds the new diagram by comparing the lists from before and after the click, and Drop feeds a
 * channel-tree node into a chart's drag-drop handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DE.Velmerix.Interfaces.MeasureDataProvider;
using DE.Velmerix.View.Common;
using DE.Velmerix.View.Exceptions;
using DE.Velmerix.View.GUI.Controls;
using DE.Velmerix.View.Interfaces;
using DE.Velmerix.View.Logic;
using DE.Velmerix.View.Main;
using DE.Velmerix.Library.MeasureDataProvider;
using Xunit;

namespace DE.Velmerix.View.Tests
{
    /// <summary>
    /// Every class in the "Program" collection shares one ProgramFixture, and xUnit runs the
    /// classes of one collection one after another, so no two tests touch the form at once.
    /// </summary>
    [Collection("Program")]
    public class DiagramJobTests
    {
        private readonly ProgramFixture program;

        /// <summary>
        /// xUnit builds a new instance for every test, so this reset runs before each test.
        /// </summary>
        public DiagramJobTests(ProgramFixture program)
        {
            this.program = program;
            // Yes answers the deletion confirmation. OnModal is cleared so that a dialog callback
            // left by an earlier test cannot act on dialogs opened here.
            Ui.Answer = DialogResult.Yes;
            Ui.OnModal = null;
            Ui.Run(() => Ui.Call(Form, "DeleteDiagrams", Container.GetDiagramControls(), false));
            Assert.Empty(Diagrams);
            // Taking the shown messages now discards whatever the reset produced, so later message
            // checks see only the current test's messages.
            Ui.TakeShown();
        }

        internal LorvaToForm Form => program.Form;

        internal DiagramContainer Container => Ui.Field<DiagramContainer>(Form, "_diagramContainer");

        /// <summary>
        /// Each read builds a new list, so a list kept in a variable is a snapshot that later
        /// additions do not change; NewDiagramWith relies on this.
        /// </summary>
        internal List<DiagramControl> Diagrams => Ui.Run(() => Container.GetDiagramControls());

        /// <summary>
        /// The list count for a channel id is the number of diagrams consuming that channel. For
        /// example, ECU.Speed dropped on two diagrams gives a count of 2.
        /// </summary>
        internal static Dictionary<string, IList<int>> Recordings => Ui.Field<Dictionary<string, IList<int>>>(Singleton<DiagramController>.Instance, "physicalChannelDataConsumers");

        /// <summary>
        /// Keyed by DiagramId; a diagram that leaves the controller is removed from here.
        /// </summary>
        internal static Dictionary<int, IDiagramDataUpdatable> RegisteredDiagrams => Ui.Field<Dictionary<int, IDiagramDataUpdatable>>(Singleton<DiagramController>.Instance, "registeredDiagrams");

        internal void Handler(string name, object sender = null, EventArgs e = null)
        {
            // A null e becomes EventArgs.Empty, so handlers that read their event arguments get a
            // non-null value.
            Ui.Run(() => Ui.Call(Form, name, sender, e ?? EventArgs.Empty));
        }

        internal DiagramControl NewDiagramWith(params string[] nodeNames)
        {
            List<DiagramControl> before = Diagrams;
            Handler("newDiagramToolStripButton_Click");
            // Single throws if the click added no diagram or more than one. A call past the
            // eight-diagram limit therefore fails here instead of returning a wrong diagram.
            DiagramControl diagram = Diagrams.Single(added => !before.Contains(added));
            foreach (string nodeName in nodeNames)
            {
                Drop(diagram, nodeName);
            }
            return diagram;
        }

        /// <summary>
        /// Find with true searches the whole tree by node Name; [0] throws when no node has that
        /// name.
        /// </summary>
        internal TreeNode Node(string name) => Ui.Run(() => Form.ChannelTreeView.Nodes.Find(name, true)[0]);

        internal TreeNode DiagramNode(DiagramControl diagram) => Ui.Run(() => Form.DiagramTreeNodeMap[diagram]);

        internal void Drop(DiagramControl diagram, string nodeName)
        {
            TreeNode node = Node(nodeName);
            // The tree node is wrapped in a DataObject, with Move as both the allowed and the
            // chosen effect, just as a drag from the channel tree would arrive.
            Ui.Run(() => Ui.Call(diagram, "chart_DragDrop", diagram.Chart, new DragEventArgs(new DataObject(node), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move)));
        }

        internal void Select(TreeNode node) => Ui.Run(() => Form.DisplayTreeView.SelectedNode = node);

        [Fact]
        public void NewDiagramAddsUpToEightDiagramsThenTellsTheLimit()
        {
            // Nine clicks are one more than the limit: the ninth adds nothing and only shows the
            // limit message.
            for (int i = 0; i < 9; i++)
            {
                Handler("newDiagramToolStripButton_Click");
            }

            Assert.Equal(8, Diagrams.Count);
            // The display tree's first root has one child node per diagram.
            Assert.Equal(8, Ui.Run(() => Form.DisplayTreeView.Nodes[0].Nodes.Count));
            Assert.Contains(Ui.TakeShown(), message => message.Contains("Maximum diagram count is reached!"));
        }

        [Fact]
        public void DroppingChannelsAndDevicesAddsAndRegistersThemWithinTheRules()
        {
            DiagramControl speed = NewDiagramWith("ECU.Speed");
            Assert.Equal(new[] { "ECU.Speed" }, speed.PhysicalChannelConsumerMap.Keys);
            Assert.Equal("Engine speed", Ui.Run(() => DiagramNode(speed).Nodes[0].Text));
            Assert.Single(Recordings["ECU.Speed"]);
            Assert.True(RegisteredDiagrams.ContainsKey(speed.DiagramId));

            // Dropping a channel the diagram already holds is refused, and a message is shown.
            Drop(speed, "ECU.Speed");
            Assert.Contains(Ui.TakeShown(), message => message.Contains("Channel Already Exist!"));

            // A channel the provider refuses is not kept as recorded, so a later try registers it again.
            Assert.Throws<MeasureDataProviderErrorException>(() => Ui.Run(() => Singleton<DiagramController>.Instance.RegisterDataRecordings(new List<string> { "Gone.Channel" })));
            Assert.False(Recordings.ContainsKey("Gone.Channel"));

            // A device brings its channels; those of another unit than the first are refused.
            DiagramControl engine = NewDiagramWith("Engine control");
            // The device's channels are offered, but only ECU.Speed has a unit that fits. Its
            // recording list now holds two entries, one for each diagram. The check for "{0}"
            // ensures the placeholder in the refusal text was filled in.
            Assert.Equal(new[] { "ECU.Speed" }, engine.PhysicalChannelConsumerMap.Keys);
            Assert.Equal(2, Recordings["ECU.Speed"].Count);
            Assert.Contains(Ui.TakeShown(), message => message.Contains("Channels cannot be added: there is no matching unit available in a profile. Considered channels:") && message.Contains("Throttle position") && !message.Contains("{0}"));

            // A channel dropped on the empty part of the container gets a diagram of its own.
            TreeNode node = Node("BCU.Pressure");
            // This is the container's own drop handler, not the chart's, which is why a third
            // diagram appears.
            Ui.Run(() => Ui.Call(Container, "DiagramContainer_DragDrop", Container, new DragEventArgs(new DataObject(node), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move)));
            Assert.Equal(3, Diagrams.Count);
            Assert.Contains(Diagrams, diagram => diagram.PhysicalChannelConsumerMap.ContainsKey("BCU.Pressure"));
        }

        [Fact]
        public void ChannelLimitUnitAndRepeatRulesOfADiagram()
        {
            DiagramControl diagram = NewDiagramWith();
            // Each channel is built from a number and a unit, so tests can make a repeated id or a
            // clashing unit on purpose.
            Func<int, string, MessageBasedChannelType> channel = (number, unit) => new MessageBasedChannelType
            {
                ChannelId = "Rule." + number, DisplayName = "Rule " + number, Unit = unit, YMaximum = 10, MessageRate = 1000
            };
            Ui.Run(() =>
            {
                // Eight channels fill the diagram, and the ninth addition throws
                // MaximumChannelCountReachedException.
                for (int i = 1; i <= 8; i++)
                {
                    diagram.AddChannel(channel(i, "V"));
                }
            });

            Assert.Throws<MaximumChannelCountReachedException>(() => Ui.Run(() => diagram.AddChannel(channel(9, "V"))));
            DiagramControl other = NewDiagramWith();
            Ui.Run(() => other.AddChannel(channel(1, "V")));
            // Adding the same id again throws; a second id with unit A next to unit V throws
            // WrongChannelTypeException.
            Assert.Throws<ChannelAlreadyExistException>(() => Ui.Run(() => other.AddChannel(channel(1, "V"))));
            Assert.Throws<WrongChannelTypeException>(() => Ui.Run(() => other.AddChannel(channel(2, "A"))));
            // The chart title is the diagram text followed by the unit of its channels in
            // brackets.
            Assert.Equal(other.DiagramText + " [V]", Ui.Run(() => other.Chart.Title.Text));
            Ui.Run(() =>
            {
                diagram.RemoveChannels(diagram.PhysicalChannelConsumerMap.Keys.ToList());
                other.RemoveChannels(other.PhysicalChannelConsumerMap.Keys.ToList());
            });
        }

        [Fact]
        public void RemovingAChannelByMenuAndByDelKeyUnregistersIt()
        {
            DiagramControl diagram = NewDiagramWith("ECU.Speed", "BCU.WheelSpeed");
            TreeNode diagramNode = DiagramNode(diagram);

            // Nodes[0] is Engine speed because ECU.Speed was dropped first. Because no other
            // diagram uses it, its recording entry is removed entirely, not just shortened.
            Select(diagramNode.Nodes[0]);
            Handler("channelNodeDeleteToolStripMenuItem_click");
            Assert.Contains(Ui.TakeShown(), message => message.Contains("Are you sure to delete channel 'Engine speed' from diagram '" + diagram.DiagramText + "'?"));
            Assert.Equal(new[] { "BCU.WheelSpeed" }, diagram.PhysicalChannelConsumerMap.Keys);
            Assert.False(Recordings.ContainsKey("ECU.Speed"));

            // After the first removal, Nodes[0] is the BCU.WheelSpeed node, which the Delete key
            // now removes.
            Select(diagramNode.Nodes[0]);
            Handler("diagrammTreeView_KeyDown", Form.DisplayTreeView, new KeyEventArgs(Keys.Delete));
            Assert.Empty(diagram.PhysicalChannelConsumerMap);
            Assert.False(Recordings.ContainsKey("BCU.WheelSpeed"));
            Assert.Equal(0, Ui.Run(() => diagramNode.Nodes.Count));
        }

        [Fact]
        public void RemovingAllChannelsADiagramAndAllDiagramsUnregistersWhatTheyRegistered()
        {
            DiagramControl first = NewDiagramWith("ECU.Speed");
            DiagramControl second = NewDiagramWith("BCU.Pressure");
            DiagramControl third = NewDiagramWith("ECU.Throttle");

            Select(DiagramNode(first));
            // The all-channels delete asks with the diagram's name and, once confirmed, leaves the
            // diagram in place with no channels.
            Handler("diagramNodeDeleteAllChannelsToolStripMenuItem_click");
            Assert.Contains(Ui.TakeShown(), message => message.Contains("delete all channels in the diagram '" + first.DiagramText + "'"));
            Assert.False(first.HasChannels);
            Assert.False(Recordings.ContainsKey("ECU.Speed"));

            // A diagram without channels leaves the controller too, so no measurement updates it after disposal.
            Select(DiagramNode(first));
            Handler("diagramNodeDeleteToolStripMenuItem_click");
            Assert.DoesNotContain(first, Diagrams);
            Assert.False(RegisteredDiagrams.ContainsKey(first.DiagramId));

            // A diagram with channels asks with its channel count.
            Select(DiagramNode(third));
            Handler("diagramNodeDeleteToolStripMenuItem_click");
            // The confirmation text includes the number of channels, here 1.
            Assert.Contains(Ui.TakeShown(), message => message.Contains("'" + third.DiagramText + "' has 1 channel(s)"));
            Assert.DoesNotContain(third, Diagrams);
            Assert.False(Recordings.ContainsKey("ECU.Throttle"));

            // A further diagram means the remove-all handler has more than one diagram to clear,
            // here second and this one.
            NewDiagramWith("BCU.WheelSpeed");
            Handler("diagramsNodeRemoveAllDiagramsToolStripMenuItem_click");
            Assert.Empty(Diagrams);
            Assert.Empty(Recordings);
            Assert.Empty(RegisteredDiagrams);
            // Remove-all disposes the controls as well as removing them from the container.
            Assert.True(second.IsDisposed);
        }

        [Fact]
        public void EditingTitleCommentAndDisplayRangeOfADiagram()
        {
            DiagramControl diagram = NewDiagramWith("ECU.Speed");
            TreeNode node = DiagramNode(diagram);

            // The label edit renames the diagram, and the title then carries the unit of its
            // channel, rpm.
            Handler("diagramTreeView_AfterLabelEdit", Form.DisplayTreeView, new NodeLabelEditEventArgs(node, "Engine"));
            Assert.Equal("Engine", diagram.DiagramText);
            Assert.Equal("Engine [rpm]", Ui.Run(() => diagram.Chart.Title.Text));

            Select(node);
            // The callback fills in the comment dialog and confirms it with OK.
            Ui.OnModal = dialog =>
            {
                Ui.Field<TextBoxBase>(dialog, "commentTextBox").Text = "Idle run";
                Ui.Field<Button>(dialog, "okButton").PerformClick();
            };
            Handler("diagramNodeEditCommentToolStripMenuItem_click");
            Assert.Equal("Idle run", diagram.DiagramComment);

            // Reset takes the range of the diagram's channels (Engine speed: 0 to 7000).
            Ui.OnModal = dialog =>
            {
                Ui.Field<Button>(dialog, "DiagramDisplayRangeDialogResetButton").PerformClick();
                Ui.Field<Button>(dialog, "DiagramDisplayRangeDialogOKButton").PerformClick();
            };
            Handler("diagramNodeEditDisplayRangeToolStripMenuItem_click");
            Assert.Equal(0.0, diagram.MinimumDisplayRange);
            Assert.Equal(7000.0, diagram.MaximumDisplayRange);
            // The first Y axis follows the new maximum.
            Assert.Equal(7000.0, Ui.Run(() => diagram.Chart.ViewXY.YAxes[0].Maximum));
        }

        [Fact]
        public void TitleLengthAndDisplayRangeOrderAreKept()
        {
            DiagramControl diagram = NewDiagramWith();
            string title = diagram.DiagramText;
            Select(DiagramNode(diagram));
            Handler("diagramNodeEditTitleToolStripMenuItem_click");
            // 33 characters are refused and 32 are accepted, which puts the title limit at 32.
            NodeLabelEditEventArgs tooLong = new NodeLabelEditEventArgs(DiagramNode(diagram), new string('x', 33));
            Handler("diagramTreeView_AfterLabelEdit", Form.DisplayTreeView, tooLong);
            // CancelEdit set on the event arguments is what keeps the tree label from taking the
            // refused text.
            Assert.True(tooLong.CancelEdit);
            Assert.Equal(title, diagram.DiagramText);
            Assert.Contains(Ui.TakeShown(), message => message.Contains("maximum of"));
            Handler("diagramTreeView_AfterLabelEdit", Form.DisplayTreeView, new NodeLabelEditEventArgs(DiagramNode(diagram), new string('x', 32)));
            Assert.Equal(new string('x', 32), diagram.DiagramText);

            string error = null;
            Ui.Answer = DialogResult.Cancel;
            Ui.OnModal = dialog =>
            {
                // Equal minimum and maximum are refused, so the maximum must be strictly greater
                // than the minimum.
                Ui.Field<TextBox>(dialog, "MinimumDisplayRangeTextBox").Text = "5";
                Ui.Field<TextBox>(dialog, "MaximumDisplayRangeTextBox").Text = "5";
                Ui.Field<Button>(dialog, "DiagramDisplayRangeDialogOKButton").PerformClick();
                error = Ui.Field<ErrorProvider>(dialog, "DisplayRangeErrorProvider").GetError(Ui.Field<TextBox>(dialog, "MaximumDisplayRangeTextBox"));
                // The Reset button is disabled while this input error stands.
                Assert.False(Ui.Field<Button>(dialog, "DiagramDisplayRangeDialogResetButton").Enabled);
            };
            Select(DiagramNode(diagram));
            Handler("diagramNodeEditDisplayRangeToolStripMenuItem_click");
            Assert.Equal("Maximum display range must be greater than minimum display range!", error);
            // The refused dialog leaves the diagram's earlier maximum of 10 unchanged.
            Assert.Equal(10.0, diagram.MaximumDisplayRange);
        }

        [Fact]
        public void ExpandAllIsOfferedUntilEveryNodeIsExpanded()
        {
            TreeNode root = Ui.Run(() => Form.ChannelTreeView.Nodes[0]);
            Ui.Run(() =>
            {
                // The root and its first device are expanded and the second device collapsed, so
                // the tree is only partly expanded.
                root.Expand();
                root.Nodes[0].Expand();
                root.Nodes[1].Collapse();
            });
            Assert.False(Ui.Run(() => Form.IsFullExpanded(root)));

            Ui.Run(() => Form.ChannelTreeView.SelectedNode = root);
            Handler("devicesNodeExpandAllToolStripMenuItem_click");
            // Expand-all on the selected root also opens the collapsed second device.
            Assert.True(Ui.Run(() => root.Nodes[1].IsExpanded && Form.IsFullExpanded(root)));

            Handler("devicesNodeCollapseToolStripMenuItem_click");
            Assert.False(Ui.Run(() => root.IsExpanded));
            Handler("devicesNodeExpandToolStripMenuItem_click");
            Assert.True(Ui.Run(() => root.IsExpanded));
        }
    }
}
