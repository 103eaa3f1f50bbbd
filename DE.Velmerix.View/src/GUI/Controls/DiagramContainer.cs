/*
 * Hosts up to eight diagram controls stacked in a scrolling panel, sets their heights, and counts
 * diagrams and channels so it can raise events when they are added or removed. Dropping a channel
 * or device node from the tree asks the top-level form for a new diagram, fills it with channels
 * and registers them with the diagram controller singleton. Resizing restarts a 500 ms timer. When
 * the timer ticks, every channel's data delivery interval is recomputed from its diagram's new
 * size. _diagramCount and the Controls collection must stay in step, because the sizing code
 * indexes Controls by that count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DE.Velmerix.View.Common;
using DE.Velmerix.View.Data;
using DE.Velmerix.View.Exceptions;
using DE.Velmerix.View.Interfaces;
using DE.Velmerix.View.Logic;
using DE.Velmerix.View.Main;
using DE.Velmerix.View.Objects;
using DE.Velmerix.View.Properties;
using DE.Velmerix.Interfaces.MeasureDataProvider;
using DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes;
using DE.Velmerix.Library.MeasureDataProvider;
using log4net;

namespace DE.Velmerix.View.GUI.Controls
{
    public class DiagramContainer : UserControl
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Member

        /// <summary>
        /// Upper bound enforced by AddDiagramControl. The sizing code only has full, half and third
        /// height cases, so a fourth and later diagram keeps a third of the height and the panel
        /// scrolls.
        /// </summary>
        public const int MaximumDiagramCount = 8;
        /// <summary>
        /// Kept separately from Controls.Count. Only AddDiagramControl and RemoveDiagramControl
        /// change it, and every Controls[i] lookup in this class relies on it matching the number
        /// of child diagrams.
        /// </summary>
        private int _diagramCount;
        /// <summary>
        /// Changed only by the static channel events of DiagramControl, so it counts the channels
        /// reported by every diagram that raises them. It is not recounted from the children.
        /// </summary>
        private int _channelCount;

        #endregion

        #region Properties

        public int DiagramCount
        {
            get { return _diagramCount; }
        }

        public int ChannelCount
        {
            get { return _channelCount; }
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> DiagramAddedEvent;
        public event EventHandler<EventArgs> DiagramRemovedEvent;

        public event EventHandler<EventArgs> ContainerHasDiagramsEvent;
        public event EventHandler<EventArgs> ContainerHasNoDiagramsEvent;

        public event EventHandler<EventArgs> ContainerHasChannelsEvent;
        public event EventHandler<EventArgs> ContainerHasNoChannelsEvent;

		#endregion

		#region EventHandler

        private void OnDiagramAdded()
        {
            if (DiagramAddedEvent != null)
                DiagramAddedEvent(this, EventArgs.Empty);
        }

        private void OnDiagramRemoved()
        {
            if (DiagramRemovedEvent != null)
                DiagramRemovedEvent(this, EventArgs.Empty);
        }

        private void OnContainerHasDiagrams()
        {
            if (ContainerHasDiagramsEvent != null)
                ContainerHasDiagramsEvent(this, EventArgs.Empty);
        }

        private void OnContainerHasNoDiagrams()
        {
            if (ContainerHasNoDiagramsEvent != null)
                ContainerHasNoDiagramsEvent(this, EventArgs.Empty);
        }

        private void OnContainerHasChannels()
        {
            if (ContainerHasChannelsEvent != null)
                ContainerHasChannelsEvent(this, EventArgs.Empty);
        }

        private void OnContainerHasNoChannels()
        {
            if (ContainerHasNoChannelsEvent != null)
                ContainerHasNoChannelsEvent(this, EventArgs.Empty);
        }

		#endregion

		#region Constructor

        public DiagramContainer()
        {
            InitializeComponent();

            _diagramCount = 0;
            _channelCount = 0;

            // These are static events, so the container stays referenced by the DiagramControl
            // type until Dispose removes these handlers.
            DiagramControl.ChannelAddedEvent += diagramControl_ChannelAdded;
            DiagramControl.ChannelRemovedEvent += diagramControl_ChannelRemoved;
        }

		#endregion 

        #region Public Methods

        public List<DiagramControl> GetDiagramControls()
        {
            // A child that is not a DiagramControl becomes a null entry here because of the "as"
            // cast, rather than being filtered out.
            List<DiagramControl> diags = new List<DiagramControl>(Controls.Count);

            diags.AddRange(from object control in Controls select control as DiagramControl);
            diags.Reverse(); //Upper to lower
            return diags;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs from the resize timer tick. It stops the timer first, so each burst of resizing
        /// causes one recalculation instead of one every 500 ms.
        /// </summary>
        private void PerformChannelDataDeliveryRatesChanges()
        {
            try
            {
                ResizeTimer.Stop();

                // If stop mode is active and no diagrams shown the data delivery changes shouldn't be done.
                if (LorvaToForm.MeasuringMode == MeasuringMode.IsStopped || _diagramCount == 0) 
                {
                    return;
                }

                Logger.Debug("Trying to perform changes of channel data delivery rates!");
                //1. Calculate the new UI data delivery rate for all diagrams
                Dictionary<int, int> newUIUpdateIntervals = new Dictionary<int, int>();

                // Every child is cast to DiagramControl here, and each channel view id must be
                // unique across all diagrams, because Dictionary.Add throws on a duplicate. Either
                // failure lands in the catch below, is logged, and no delivery properties are
                // sent.
                foreach (DiagramControl diagram in Controls)
                {
                    foreach (ChannelProperties channelPropertie in diagram.DiagramProperties.ChannelPropertiesMap.Values)
                    {
                        int channelViewID = channelPropertie.ChannelViewId;
                        ChannelBaseType channelType = channelPropertie.ChannelType;
                        // The pixel-time ratio that the diagram derives for this channel type at
                        // its current size becomes the channel's new UI update interval.
                        UInt32 pixelTimeRatio = diagram.CalculatePixelTimeRatio(channelType);
                        newUIUpdateIntervals.Add(channelViewID, (int)pixelTimeRatio);
                    }
                }
                // Properties are always updated. Rates are only pushed to running deliveries when
                // the controller is started, so a stopped controller just holds the new values for
                // later.
                DiagramController.Instance.UpdateDataDeliveryProperties(newUIUpdateIntervals);

                if (DiagramController.Instance.IsDiagramControllerStarted)
                {
                    DiagramController.Instance.ChangeDataDeliveryRates(new List<int>(newUIUpdateIntervals.Keys));
                }

                Logger.Debug("Performing channel data delivery rates changes succeeded!");
            }
            catch (Exception ex)
            {
                Logger.Error("Performing channel data delivery rates changes failed!", ex);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a new diagram control.
        /// </summary>
        /// <param name="diagramControl">The diagram control.</param>
        /// <exception cref="MaximumDiagramCountReachedException">Thrown, if more than 8 diagrams should be added.</exception>
        public void AddDiagramControl(DiagramControl diagramControl)
        {
            // A ninth call throws before anything changes, so the count, the children and the
            // events stay as they were.
            if (_diagramCount == MaximumDiagramCount)
                throw new MaximumDiagramCountReachedException();

            // Heights are spread evenly for up to three diagrams. With Height 322 the first
            // diagram gets 322, adding a second sets both to 161, and adding a third sets all
            // three to 107. From the fourth on, only the new one is set, because the existing ones
            // already hold a third.
            if (_diagramCount == 0)
                diagramControl.Height = Height;
            else if (_diagramCount == 1)
            {
                Controls[0].Height = Height / 2;
                diagramControl.Height = Height / 2;
            }
            else if (_diagramCount == 2)
            {
                Controls[0].Height = Height / 3;
                Controls[1].Height = Height / 3;
                diagramControl.Height = Height / 3;
            }
            else
                diagramControl.Height = Height / 3;


            // The new diagram is added after its height is set, so its initial layout already uses
            // the final size.
            Controls.Add(diagramControl);

            // Both events fire before the count is incremented, so a handler reading DiagramCount
            // still sees the old value. ContainerHasDiagramsEvent fires on every add, not only on
            // the first.
            OnDiagramAdded();

            OnContainerHasDiagrams();

            _diagramCount++;
            Refresh();
        }

        /// <summary>
        /// Removes a diagram control.
        /// </summary>
        /// <param name="diagramControl">The diagram control.</param>
        public void RemoveDiagramControl(DiagramControl diagramControl)
        {
            // The count drops before the control is removed, so the sizing branches below see the
            // number of diagrams that remain. With four or more remaining, heights stay at a third
            // and nothing is reset.
            _diagramCount--;
            Controls.Remove(diagramControl);

            // Set height of the other diagrams
            if (_diagramCount == 1)
                Controls[0].Height = Height;
            else if (_diagramCount == 2)
            {
                Controls[0].Height = Height / 2;
                Controls[1].Height = Height / 2;
            }
            else if (_diagramCount == 3)
            {
                Controls[0].Height = Height / 3;
                Controls[1].Height = Height / 3;
                Controls[2].Height = Height / 3;
            }

            OnDiagramRemoved();

            if (_diagramCount == 0)
                OnContainerHasNoDiagrams();

            // Brings the last remaining child into view. When none remain, the guard prevents
            // indexing Controls with -1.
            if (_diagramCount > 0)
                ScrollControlIntoView(Controls[_diagramCount - 1]);
        }

        public bool ContainsChannels()
        {
            return (_channelCount > 0);
        }

        public bool ContainsDiagrams()
        {
            return (_diagramCount > 0);
        }

		#endregion

		#region Events

        /// <summary>
        /// Raises ContainerHasChannelsEvent on every added channel, while the matching "no
        /// channels" event fires only when the count returns to zero.
        /// </summary>
        private void diagramControl_ChannelAdded(object sender, EventArgs e)
        {
            _channelCount++;
            OnContainerHasChannels();
        }

        private void diagramControl_ChannelRemoved(object sender, EventArgs e)
        {
            _channelCount--;

            if (_channelCount == 0)
                OnContainerHasNoChannels();
        }

        private void DiagramContainer_DragDrop(object sender, DragEventArgs e)
        {
            // The rejection lists live in a static dictionary on DiagramControl. They are cleared
            // at the start of each drop so the message shown later lists only this drop's rejected
            // channels.
            DiagramControl._nonMatchingChannels.Clear();
            // The direct cast requires the top-level control to be a LorvaToForm. The null check
            // only covers a container that is not yet placed in a form.
            LorvaToForm velmerixForm = (LorvaToForm)TopLevelControl;
            if (velmerixForm == null)
            {
                return;
            }
            // Only tree nodes are accepted. Any other drag payload is ignored without feedback.
            if (!e.Data.GetDataPresent(typeof(TreeNodeEx)))
            {
                return;
            }

            TreeNodeEx droppedData = (TreeNodeEx)e.Data.GetData(typeof(TreeNodeEx));

            // Handle channel nodes
            if (droppedData.NodeType.Equals(TreeNodeType.Channel))
            {
                // Get the dragged channel
                ChannelBaseType channel = (ChannelBaseType)droppedData.Tag;
                if (channel == null)
                {
                    return;
                }
                try
                {
                    // Create a new diagram for the added channel
                    DiagramControl diagram = velmerixForm.AddNewDiagram(null, string.Empty, 0, 10, true);
                    // The form may return null instead of a diagram, and then the drop stops
                    // before any channel is added.
                    if (diagram == null)
                    {
                        return;
                    }
                    // Add the channel to the diagram and to the tree view node
                    DataDeliveryParameter dataDeliveryParameter = diagram.AddChannel(channel);

                    // A single channel is registered the same way as a device group, as a map from
                    // the diagram to its list of delivery parameters. This lets both paths use the
                    // same controller calls.
                    Dictionary<IDiagramDataUpdatable, List<DataDeliveryParameter>> updaterQueuesMap = new Dictionary<IDiagramDataUpdatable, List<DataDeliveryParameter>>(1)
                    {
                        {diagram, new List<DataDeliveryParameter>(1) {dataDeliveryParameter}}
                    };

                    // The data source is registered before the consumer map that refers to it.
                    DiagramController.Instance.RegisterDataRecordings(new List<string>(1) { dataDeliveryParameter.DataSourceId });
                    DiagramController.Instance.RegisterConsumers(updaterQueuesMap);

                    TreeNodeEx newChannelNode = DeviceTreeBuilder.CreateChannelNode(channel);
                    // The new channel node is attached under the tree node that the form keeps for
                    // this diagram. The diagram must therefore already be present in
                    // DiagramTreeNodeMap when AddNewDiagram returns.
                    velmerixForm.DiagramTreeNodeMap[diagram].Nodes.Add(newChannelNode);
                }

                catch (MeasureDataProviderErrorException ex)
                {
                    Logger.Error("Registering of channel '" + channel.DisplayName + "' failed! " + ex.Error(), ex);
                    string caption = Resources.ResourceManager.GetString("MsgBox_Error_AddDiagram");
                    MessageBox.Show(string.Format(Resources.ResourceManager.GetString("MsgBox_Error_ChannelNotReg"), channel.DisplayName), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Handle device/group nodes
            else if (droppedData.NodeType.Equals(TreeNodeType.Device))
            {
                // The child nodes of a device node are treated as its channels. Each Tag is cast
                // to ChannelBaseType below.
                TreeNodeCollection channelNodes = droppedData.Nodes;

                // Create a new diagram for the added channel group
                DiagramControl diagram = velmerixForm.AddNewDiagram(null, string.Empty, 0, 10, channelNodes.Count > 0);
                if (diagram == null)
                {
                    return;
                }

                // Add the channels to the diagram and to the tree view node
                // To avoid an UI lock we store the recorders in a list.
                Dictionary<IDiagramDataUpdatable, List<DataDeliveryParameter>> updaterQueuesMap = new Dictionary<IDiagramDataUpdatable, List<DataDeliveryParameter>>(1);
                // Data sources are collected in a set, so channels that share a DataSourceId are
                // registered only once in the single call after the loop.
                HashSet<string> dataRecordingsUnitNameSet = new HashSet<string>();
                List<DataDeliveryParameter> newDataDeliveryParameters = new List<DataDeliveryParameter>();
                foreach (TreeNodeEx channelNode in channelNodes)
                {
                    ChannelBaseType channel = (ChannelBaseType)channelNode.Tag;

                    // Checks run in a fixed order, so each channel is put in one rejection
                    // category at most. The categories are the channel limit, a ChannelId already
                    // present in the diagram, and a unit that differs from the diagram's unit. The
                    // unit check applies only once the diagram already has channels.
                    if (diagram.ChannelCount >= DiagramControl.MaximumChannelCount)
                    {
                        if (!DiagramControl._nonMatchingChannels.ContainsKey(DiagramControl.NonMatchingChannelStates.MaximumCountOfChannelsReached))
                            DiagramControl._nonMatchingChannels.Add(DiagramControl.NonMatchingChannelStates.MaximumCountOfChannelsReached, new List<ChannelBaseType>());

                        DiagramControl._nonMatchingChannels[DiagramControl.NonMatchingChannelStates.MaximumCountOfChannelsReached].Add(channel);
                    }
                    else if (diagram.PhysicalChannelConsumerMap.ContainsKey(channel.ChannelId))
                    {
                        if (!DiagramControl._nonMatchingChannels.ContainsKey(DiagramControl.NonMatchingChannelStates.ChannelAlreadyExist))
                            DiagramControl._nonMatchingChannels.Add(DiagramControl.NonMatchingChannelStates.ChannelAlreadyExist, new List<ChannelBaseType>());

                        DiagramControl._nonMatchingChannels[DiagramControl.NonMatchingChannelStates.ChannelAlreadyExist].Add(channel);
                    } 
                    else if (channel.Unit != diagram.DiagramUnit && diagram.HasChannels)
                    {
                        if (!DiagramControl._nonMatchingChannels.ContainsKey(DiagramControl.NonMatchingChannelStates.ChannelHasWrongUnit))
                            DiagramControl._nonMatchingChannels.Add(DiagramControl.NonMatchingChannelStates.ChannelHasWrongUnit, new List<ChannelBaseType>());

                        DiagramControl._nonMatchingChannels[DiagramControl.NonMatchingChannelStates.ChannelHasWrongUnit].Add(channel);
                    }
                    else
                    {
                        // An accepted channel goes onto the diagram and into the tree right away.
                        // Its controller registration is only collected here and happens once
                        // after the loop.
                        DataDeliveryParameter dataDeliveryParameter = diagram.AddChannel(channel);
                        newDataDeliveryParameters.Add(dataDeliveryParameter);
                        dataRecordingsUnitNameSet.Add(dataDeliveryParameter.DataSourceId);
                        TreeNodeEx newChannelNode = DeviceTreeBuilder.CreateChannelNode(channel);
                        velmerixForm.DiagramTreeNodeMap[diagram].Nodes.Add(newChannelNode);
                         
                    }
                }
                // The diagram is put in the map even when no channel was accepted, and then it
                // carries an empty parameter list.
                updaterQueuesMap.Add( diagram, newDataDeliveryParameters);
                try
                {
                    DiagramController.Instance.RegisterDataRecordings(dataRecordingsUnitNameSet);
                    DiagramController.Instance.RegisterConsumers(updaterQueuesMap);
                    // The list of rejected channels is shown only after both registrations
                    // succeed. If registration throws, the catch shows its error box instead and
                    // the rejection summary is skipped.
                    if (DiagramControl._nonMatchingChannels.Count > 0)
                    {
                        string message =
                            DiagramControl.CreateNonMatchingChannelErrorMessage();
                        MessageBox.Show(this, message, "LorvaTo", MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }      
                }
                catch (MeasureDataProviderErrorException ex)
                {
                    Logger.Error("Registering of device '" + droppedData.Text + "' failed! " + ex.Error(), ex);
                    string caption = Resources.ResourceManager.GetString("MsgBox_Error_AddDiagram");
                    string errorMessage = Resources.ResourceManager.GetString("MsgBox_Error_DeviceNotReg");
                    MessageBox.Show(this, errorMessage, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void DiagramContainer_DragEnter(object sender, DragEventArgs e)
        {
        }

        private void DiagramContainer_DragLeave(object sender, EventArgs e)
        {
        }

        private void DiagramContainer_DragOver(object sender, DragEventArgs e)
        {
            // Set the drag-and-drop effect
            e.Effect = DragDropEffects.Move;
        }

        private void DiagramContainer_Resize(object sender, EventArgs e)
        {
            // With no diagrams there is nothing to size. This also keeps the scroll call below
            // from indexing Controls with -1.
            if (_diagramCount == 0)
                return;

            // Stopping and then starting resets the 500 ms wait. If resize events arrive every 100
            // ms for two seconds, the timer ticks once, 500 ms after the last event.
            ResizeTimer.Stop();
            ResizeTimer.Start(); // Wait for changes of resize actions before the change in diagram controller will performed.

            if (_diagramCount == 1)
                Controls[0].Height = Height;
            else if (_diagramCount == 2)
            {
                Controls[0].Height = Height / 2;
                Controls[1].Height = Height / 2;
            }
            else if (_diagramCount >= 3)
            {
                // From three diagrams on, every child gets a third of the height, so the visible
                // area shows three diagrams and the rest scroll.
                for (int i = 0; i < _diagramCount; i++)
                {
                    Controls[i].Height = Height/3;
                }
            }

            ScrollControlIntoView(Controls[_diagramCount - 1]);
        }

        
        /// <summary>
        /// PerformChannelDataDeliveryRatesChanges stops the timer itself, which makes each start of
        /// the timer fire only once.
        /// </summary>
        private void ResizeTimer_Tick(object sender, EventArgs e)
        {
            PerformChannelDataDeliveryRatesChanges();
        }


		#endregion

		#region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Used as the resize wait timer. Its 500 ms interval and its Tick handler are set in
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Timer ResizeTimer;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // The handlers are removed only on a disposing call. Otherwise the static events
                // would keep calling into, and referencing, a disposed container.
                DiagramControl.ChannelAddedEvent -= diagramControl_ChannelAdded;
                DiagramControl.ChannelRemovedEvent -= diagramControl_ChannelRemoved;
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ResizeTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // ResizeTimer
            // 
            this.ResizeTimer.Interval = 500;
            this.ResizeTimer.Tick += new System.EventHandler(this.ResizeTimer_Tick);
            // 
            // DiagramContainer
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "DiagramContainer";
            this.Size = new System.Drawing.Size(739, 322);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DiagramContainer_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.DiagramContainer_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.DiagramContainer_DragOver);
            this.DragLeave += new System.EventHandler(this.DiagramContainer_DragLeave);
            this.Resize += new System.EventHandler(this.DiagramContainer_Resize);
            this.ResumeLayout(false);

        }

		#endregion
    }
}
