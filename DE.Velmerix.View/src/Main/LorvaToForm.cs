/*
 * Main window of a measurement viewer. It shows the measurement configuration as a channel tree
 * and lets channels be dragged into diagrams held by a DiagramContainer, with those diagrams
 * mirrored in a second tree. It starts and stops acquisition through the DiagramController
 * singleton, and it loads, saves and prints the diagram setup. The constructor decides offline
 * mode and wires menus, tool strips, context menus and events; Load builds the channel tree, and
 * Shown starts a one-shot timer whose tick loads the current setup file. Two dictionaries pair
 * each diagram tree node with its DiagramControl and change together on every add and delete.
 * _currentViewConfigurationState decides whether New, Open and closing ask to save first, while
 * the display settings and measuring mode sit in static fields that new diagrams copy and saves
 * read.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DE.Velmerix.Interfaces.MeasureDataProvider;
using DE.Velmerix.Interfaces.MeasureDataProvider.DataTypes;
using DE.Velmerix.Library.MeasureDataProvider;
using DE.Velmerix.Libs.AppLic;
using DE.Velmerix.View.Common;
using DE.Velmerix.View.Configuration;
using DE.Velmerix.View.Data;
using DE.Velmerix.View.Data.ViewConfiguration;
using DE.Velmerix.View.Exceptions;
using DE.Velmerix.View.GUI.Controls;
using DE.Velmerix.View.GUI.Controls.Dialogs;
using DE.Velmerix.View.Interfaces;
using DE.Velmerix.View.Logic;
using DE.Velmerix.View.Objects;
using DE.Velmerix.View.PDF.Data;
using DE.Velmerix.View.PDF.Manager;
using DE.Velmerix.View.Properties;
using DE.Velmerix.View.Utilities;
using log4net;


namespace DE.Velmerix.View.Main
{
  /// <summary>
  /// Several fields are static: the display settings, the measuring mode and the event rate table.
  /// A second instance of this form would share those values and would add its rates to the same
  /// table.
  /// </summary>
  public class LorvaToForm : Form
  {
    #region Events

    /// <summary>
    /// These five events are raised only by the private On* methods below. InitializeLorvaTo
    /// subscribes the form's own handlers to them, and each of those handlers marks the setup as
    /// modified.
    /// </summary>
    public event EventHandler<EventArgs> DiagramLabelChangedEvent;
    public event EventHandler<EventArgs> DiagramCommentChangedEvent;
    public event EventHandler<EventArgs> SettingChangedEvent;
    public event EventHandler<EventArgs> DiagramMinimumDisplayRangeChangedEvent;
    public event EventHandler<EventArgs> DiagramMaximumDisplayRangeChangedEvent;


    /// <summary>
    /// The null check is needed because a C# event field is null while it has no subscribers. This
    /// is raised only from AfterLabelEdit, after a title has passed the length check.
    /// </summary>
    private void OnDiagramLabelChanged()
    {
      if (DiagramLabelChangedEvent != null)
      {
        DiagramLabelChangedEvent(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Raised only when the comment dialog returns a text that differs from the old comment.
    /// </summary>
    private void OnDiagramCommentChanged()
    {
      if (DiagramCommentChangedEvent != null)
      {
        DiagramCommentChangedEvent(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Raised by the scroll, interval and time-mode combo handlers and by the digital display and
    /// legend buttons. The handler ignores it while no diagrams exist.
    /// </summary>
    private void OnSettingChanged()
    {
      if (SettingChangedEvent != null)
      {
        SettingChangedEvent(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Raised from the display range dialog handler, and only when the minimum actually changed.
    /// </summary>
    private void OnDiagramMinimumDisplayRangeChanged()
    {
      if (DiagramMinimumDisplayRangeChangedEvent != null)
      {
        DiagramMinimumDisplayRangeChangedEvent(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Raised from the display range dialog handler, and only when the maximum actually changed.
    /// </summary>
    private void OnDiagramMaximumDisplayRangeChanged()
    {
      if (DiagramMaximumDisplayRangeChangedEvent != null)
      {
        DiagramMaximumDisplayRangeChangedEvent(this, EventArgs.Empty);
      }
    }

    #endregion Events

    #region Private Event-Handler

    /// <summary>
    /// Load runs after the constructor, so the measurement configuration and the image maps already
    /// exist when the channel tree is built here.
    /// </summary>
    private void MainForm_Load(object sender, EventArgs e)
    {
      Logger.Debug("MainForm load!");
      CreateChannelTree();
      WindowState = FormWindowState.Maximized;
    }

    /// <summary>
    /// Closing asks to save an unsaved setup and then shuts down acquisition. The acquisition
    /// shutdown is skipped when the controller was never started.
    /// </summary>
    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      try
      {
        // An unsaved setup prompts first. Cancel keeps the form open and skips the acquisition
        // shutdown below.
        if (_currentViewConfigurationState == ViewConfigurationState.Modified)
        {
          string message = GetResourceValue("MsgBox_Error_SaveChanges");
          string title = GetResourceValue("MsgBox_Error_SaveSetup");
          // The first button, Yes, is the default, so pressing Enter saves before closing.
          DialogResult dialogResult = MessageBox.Show(this, message, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
          switch (dialogResult)
          {
            case DialogResult.No:
              break;

            case DialogResult.Yes:
              // Yes saves to the current file. If saving fails, the form still closes after the
              // error dialog.
              saveSetupToolStripMenuItem_Click(sender, e);
              break;

            case DialogResult.Cancel:
              // Setting e.Cancel keeps the form open. The return also skips the acquisition
              // shutdown, which leaves it running.
              e.Cancel = true;
              return;
          }
        }

       
        // it's possible that the data acquisition has never been started.
        if (! Singleton<DiagramController>.Instance.IsDiagramControllerStarted)
        return; // don't continue on LorvaTo exit

        // close data acquisition
        Singleton<DiagramController>.Instance.Stop();
        // Acquisition is stopped before the measurement system is unregistered.
        Singleton<DiagramController>.Instance.UnregisterMeasurementSystem();
      }
      catch (Exception exception)
      {
        // Shutdown errors are only logged. e.Cancel stays false, so the form still closes.
        Logger.Error("An error occurred during shutting down LorvaTo!", exception);
      }
    }

    /// <summary>
    /// Load-last also calls this method directly with its own sender and args, which starts the
    /// same timer again.
    /// </summary>
    private void LorvaToForm_Shown(object sender, EventArgs e)
    {
      Logger.Debug("LorvaToForm --> Shown");
      // The setup load is deferred to a 25 ms timer started from Shown, so the form is on screen
      // before message boxes from the load appear.
      _loadViewConfigurationTimer.Start();
      // Print availability is resynchronized here, because the form may already hold diagrams when
      // it is shown.
      printToolStripMenuItem.Enabled = _diagramContainer.ContainsDiagrams();
      // The tool strip button always copies the menu item's state, so the two print controls
      // agree.
      printToolStripButton.Enabled = printToolStripMenuItem.Enabled;
    }

    /// <summary>
    /// Every change handler below follows the same pattern: mark the setup Modified, enable New and
    /// Save, and enable load-last only when the setup file exists. None of them touches Save As.
    /// </summary>
    private void LorvaToForm_DiagramLabelChanged(object sender, EventArgs e)
    {
      // Modified is the state that makes New, Open and closing prompt to save.
      _currentViewConfigurationState = ViewConfigurationState.Modified;
      newSetupToolStripMenuItem.Enabled = true;
      saveSetupToolStripMenuItem.Enabled = true;
      // "Load last" is offered only if the setup file exists on disk. FileInfo caches Exists until
      // Refresh.
      if (_currentViewConfigurationFileInfo.Exists)
      {
        loadLastViewConfigurationToolStripMenuItem.Enabled = true;
      }
    }

    /// <summary>
    /// Same bookkeeping as for a label change, triggered when a diagram comment changes.
    /// </summary>
    private void LorvaToForm_DiagramCommentChanged(object sender, EventArgs e)
    {
      _currentViewConfigurationState = ViewConfigurationState.Modified;
      newSetupToolStripMenuItem.Enabled = true;
      saveSetupToolStripMenuItem.Enabled = true;
      if (_currentViewConfigurationFileInfo.Exists)
      {
        loadLastViewConfigurationToolStripMenuItem.Enabled = true;
      }
    }

    /// <summary>
    /// Scroll mode, time interval, time mode, digital display and legend changes all arrive here
    /// through OnSettingChanged.
    /// </summary>
    private void LorvaToForm_SettingChanged(object sender, EventArgs e)
    {
      // Setting changes without diagrams do not mark the setup as modified, so startup defaults do
      // not prompt a save.
      if (!_diagramContainer.ContainsDiagrams())
      {
        return;
      }

      // Only reached when at least one diagram exists.
      _currentViewConfigurationState = ViewConfigurationState.Modified;
      newSetupToolStripMenuItem.Enabled = true;
      saveSetupToolStripMenuItem.Enabled = true;
      if (_currentViewConfigurationFileInfo.Exists)
      {
        loadLastViewConfigurationToolStripMenuItem.Enabled = true;
      }
    }

    /// <summary>
    /// Same bookkeeping as for a label change, triggered when a minimum display range is changed
    /// through the dialog.
    /// </summary>
    private void LorvaToForm_DiagramMinimumDisplayRangeChanged(object sender, EventArgs e)
    {
      _currentViewConfigurationState = ViewConfigurationState.Modified;
      newSetupToolStripMenuItem.Enabled = true;
      saveSetupToolStripMenuItem.Enabled = true;
      if (_currentViewConfigurationFileInfo.Exists)
      {
        loadLastViewConfigurationToolStripMenuItem.Enabled = true;
      }
    }

    /// <summary>
    /// Same bookkeeping as for a label change, triggered when a maximum display range is changed
    /// through the dialog.
    /// </summary>
    private void LorvaToForm_DiagramMaximumDisplayRangeChanged(object sender, EventArgs e)
    {
      _currentViewConfigurationState = ViewConfigurationState.Modified;
      newSetupToolStripMenuItem.Enabled = true;
      saveSetupToolStripMenuItem.Enabled = true;
      if (_currentViewConfigurationFileInfo.Exists)
      {
        loadLastViewConfigurationToolStripMenuItem.Enabled = true;
      }
    }
    
    /// <summary>
    /// The interval is 25 ms (see InitializeLoadConfigurationTimer). The timer is a Windows Forms
    /// timer, so this runs on the UI thread and may show dialogs.
    /// </summary>
    private void loadViewConfigurationTimer_Tick(object sender, EventArgs e)
    {
      // The timer fires only once. Stopping it first keeps a slow load from being started again by
      // the next tick.
      _loadViewConfigurationTimer.Stop();
      // At startup the file is the default name built from the measurement configuration file.
      // After load-last it is whatever the current setup file is.
      LoadViewConfiguration(_currentViewConfigurationFileInfo);
    }

    /// <summary>
    /// The container raises this when its first diagram arrives. It enables only display and print
    /// controls; New and Save are left to the diagram-added handler.
    /// </summary>
    private void diagramContainer_ContainerHasDiagrams(object sender, EventArgs e)
    {
      showDigitalToolStripButton.Enabled = true;
      showLegendToolStripButton.Enabled = true;
      saveAsSetupToolStripMenuItem.Enabled = true;
      printToolStripButton.Enabled = true;
      printToolStripMenuItem.Enabled = true;
    }

    /// <summary>
    /// The container raises this when its last diagram is removed, so every setup and display
    /// control that needs a diagram is switched off.
    /// </summary>
    private void diagramContainer_ContainerHasNoDiagrams(object sender, EventArgs e)
    {
      showDigitalToolStripButton.Enabled = false;
      showLegendToolStripButton.Enabled = false;
      // With no diagrams only the root is left, so its root lines are hidden. AddNewDiagram turns
      // them on again.
      _diagrammTreeView.ShowRootLines = false;
      newSetupToolStripMenuItem.Enabled = false;
      saveSetupToolStripMenuItem.Enabled = false;
      saveAsSetupToolStripMenuItem.Enabled = false;
      printToolStripButton.Enabled = false;
      printToolStripMenuItem.Enabled = false;
      // With no diagrams the view counts as New again, and MeasurementStart is reset to
      // DateTime.MinValue.
      _currentViewConfigurationState = ViewConfigurationState.New;
      Singleton<DiagramController>.Instance.MeasurementStart = DateTime.MinValue;
      // Start needs channels, and an empty container has none.
      startStopToolStripButton.Enabled = false;
      startToolStripMenuItem.Enabled = false;
    }

    /// <summary>
    /// The container raises this when it gains its first channel.
    /// </summary>
    private void diagramContainer_ContainerHasChannels(object sender, EventArgs e)
    {
      // Start is offered only online. In offline mode channels can be arranged but never acquired.
      startStopToolStripButton.Enabled = ! _isOfflineModeEnabled;
      startToolStripMenuItem.Enabled = ! _isOfflineModeEnabled;
    }

    /// <summary>
    /// With no channels there is nothing to acquire, so Start is disabled in both the tool strip
    /// and the menu.
    /// </summary>
    private void diagramContainer_ContainerHasNoChannels(object sender, EventArgs e)
    {
      startStopToolStripButton.Enabled = false;
      startToolStripMenuItem.Enabled = false;
    }

    /// <summary>
    /// This handler, along with the diagram-removed and channel handlers below, is attached only by
    /// EnableContainerAndDiagramControlEvents(true). That call first runs at the end of
    /// LoadViewConfiguration, and a load detaches them again while it builds diagrams.
    /// </summary>
    private void diagramContainer_DiagramAdded(object sender, EventArgs e)
    {
      saveSetupToolStripMenuItem.Enabled = true;
      saveAsSetupToolStripMenuItem.Enabled = true;
      newSetupToolStripMenuItem.Enabled = true;
      _currentViewConfigurationState = ViewConfigurationState.Modified;
      if (_currentViewConfigurationFileInfo.Exists)
      {
        loadLastViewConfigurationToolStripMenuItem.Enabled = true;
      }
    }

    /// <summary>
    /// Removing a diagram counts as a change, so New, Save and Save As are all enabled.
    /// </summary>
    private void diagramContainer_DiagramRemoved(object sender, EventArgs e)
    {
      saveSetupToolStripMenuItem.Enabled = true;
      saveAsSetupToolStripMenuItem.Enabled = true;
      newSetupToolStripMenuItem.Enabled = true;
      _currentViewConfigurationState = ViewConfigurationState.Modified;
      if (_currentViewConfigurationFileInfo.Exists)
      {
        loadLastViewConfigurationToolStripMenuItem.Enabled = true;
      }
    }

    /// <summary>
    /// ChannelAddedEvent is a static event on DiagramControl. One subscription therefore covers
    /// channels added to any diagram.
    /// </summary>
    private void diagramControl_ChannelAdded(object sender, EventArgs e)
    {
      saveSetupToolStripMenuItem.Enabled = true;
      saveAsSetupToolStripMenuItem.Enabled = true;
      newSetupToolStripMenuItem.Enabled = true;
      _currentViewConfigurationState = ViewConfigurationState.Modified;
      if (_currentViewConfigurationFileInfo.Exists)
      {
        loadLastViewConfigurationToolStripMenuItem.Enabled = true;
      }
    }

    /// <summary>
    /// Also static on DiagramControl. It fires for a channel removed from any diagram.
    /// </summary>
    private void diagramControl_ChannelRemoved(object sender, EventArgs e)
    {
      saveSetupToolStripMenuItem.Enabled = true;
      saveAsSetupToolStripMenuItem.Enabled = true;
      newSetupToolStripMenuItem.Enabled = true;
      _currentViewConfigurationState = ViewConfigurationState.Modified;
      if (_currentViewConfigurationFileInfo.Exists)
      {
        loadLastViewConfigurationToolStripMenuItem.Enabled = true;
      }
    }

    /// <summary>
    /// Keeps the tree node's stored minimum in step with the control. The save is handed the tree
    /// nodes through GetDiagramNodes, so this copy is the one the save receives.
    /// </summary>
    private void DiagramControl_MinimumDisplayRangeChangedEvent(object sender, EventArgs e)
    {
      // The as cast yields null for any sender that is not a DiagramControl, and such a call does
      // nothing.
      DiagramControl diagramControl = sender as DiagramControl;

      if (diagramControl != null)
      {
        // The map indexer throws if the control is not in the map. The null check only covers a
        // null value.
        TreeNodeEx treeNode = (TreeNodeEx)_diagramTreeNodeMap[diagramControl];
        if (treeNode != null)
        {
          treeNode.MinimumDisplayRange = diagramControl.MinimumDisplayRange;
        }
      }
    }

    /// <summary>
    /// The mirror of the minimum handler: it copies the control's maximum onto its tree node.
    /// </summary>
    private void DiagramControl_MaximumDisplayRangeChangedEvent(object sender, EventArgs e)
    {
      DiagramControl diagramControl = sender as DiagramControl;

      if (diagramControl != null)
      {
        TreeNodeEx treeNode = (TreeNodeEx)_diagramTreeNodeMap[diagramControl];
        if (treeNode != null)
        {
          treeNode.MaximumDisplayRange = diagramControl.MaximumDisplayRange;
        }
      }
    }

    /// <summary>
    /// deviceTreeView_ItemDrag is only responsible for dragging channels and devices
    /// from the measurement channel-tree into a diagram!
    /// </summary>
    private void deviceTreeView_ItemDrag(object sender, ItemDragEventArgs e)
    {
      Logger.Debug("Device tree view --> Item Drag");

      // The cast assumes every node in the device tree is a TreeNodeEx. DeviceTreeBuilder builds
      // those nodes.
      TreeNodeEx treeNode = (TreeNodeEx)e.Item;
      _deviceTreeView.SelectedNode = treeNode;
      // Only channel and device nodes can be dragged. Group nodes and root nodes stay put.
      if (treeNode.NodeType.Equals(TreeNodeType.Channel) || treeNode.NodeType.Equals(TreeNodeType.Device))
      {
        // The TreeNodeEx itself is the drag data, and Move is the only effect offered. DoDragDrop
        // returns only when the drag ends.
        DoDragDrop(e.Item, DragDropEffects.Move);
      }
    }

    /// <summary>
    /// Logging only. The drop effect is set in DragOver.
    /// </summary>
    private void deviceTreeView_DragEnter(object sender, DragEventArgs e)
    {
      Logger.Debug("Device tree view --> Drag Enter");
    }

    /// <summary>
    /// Logging only.
    /// </summary>
    private void deviceTreeView_DragLeave(object sender, EventArgs e)
    {
      Logger.Debug("Device tree view --> Drag Leave");
    }

    private void deviceTreeView_DragOver(object sender, DragEventArgs e)
    {
      Logger.Debug("Device tree view --> Drag Over");
      // Move is accepted for any data while hovering. Filtering happens only at drop time.
      e.Effect = DragDropEffects.Move;
    }

    /// <summary>
    /// Dropping onto a tree is how a diagram is removed by dragging. Both the device tree and the
    /// diagram tree route their drops here.
    /// </summary>
    private void deviceTreeView_DragDrop(object sender, DragEventArgs e)
    {
      Logger.Debug("Device tree view --> Drag drop");
      // Dropping a diagram onto either tree asks to delete that diagram. Other dragged data is
      // ignored.
      if (!e.Data.GetDataPresent(typeof (DiagramControl)))
      {
        return;
      }

      // GetData retrieves the object by its type. A null result also ends the drop quietly.
      DiagramControl fromDiagram = (DiagramControl )e.Data.GetData(typeof(DiagramControl ));
      if (fromDiagram == null)
      {
        return;
      }
      // DeleteDiagram shows its own Yes/No prompt, so a drop alone never deletes without
      // confirmation.
      DeleteDiagram(fromDiagram);
    }

    /// <summary>
    /// A right-click opens a context menu that fits the node's type. Other buttons are ignored.
    /// </summary>
    private void deviceTreeView_MouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Right)
      {
        return;
      }

      Point mousePoint = new Point(e.X, e.Y);
      // The mouse event gives client coordinates, which is what GetNodeAt expects. Clicking empty
      // space returns null.
      TreeNodeEx treeNode = (TreeNodeEx)_deviceTreeView.GetNodeAt(mousePoint);
      if (treeNode == null)
      {
        return;
      }
      // The node becomes the selection before the menu opens, because every menu handler acts on
      // SelectedNode.
      _deviceTreeView.SelectedNode = treeNode;

      switch ((TreeNodeType) treeNode.NodeType)
      {
        case TreeNodeType.DisplayGroup:
          {
            // Each entry is shown only when it would change something. For example, Expand appears
            // only on a collapsed node that has children.
            _displayGroupsExpandToolStripMenuItem.Visible = !treeNode.IsExpanded && (treeNode.Nodes.Count > 0);
            _displayGroupsExpandAllToolStripMenuItem.Visible = !IsFullExpanded(treeNode);
            _displayGroupsCollapseToolStripMenuItem.Visible = treeNode.IsExpanded && (treeNode.Nodes.Count > 0);

            _displayGroupsNodeContextMenuStrip.Show(_deviceTreeView, mousePoint);
          }
          break;

        case TreeNodeType.Devices:
          {
            _devicesNodeExpandToolStripMenuItem.Visible = !treeNode.IsExpanded && (treeNode.Nodes.Count > 0);
            _devicesNodeExpandAllToolStripMenuItem.Visible = !IsFullExpanded(treeNode);
            _devicesNodeCollapseToolStripMenuItem.Visible = treeNode.IsExpanded && (treeNode.Nodes.Count > 0);

            _devicesNodeContextMenuStrip.Show(_deviceTreeView, mousePoint);
          }
          break;

        case TreeNodeType.Device:
          {
            _deviceNodeExpandToolStripMenuItem.Visible = !treeNode.IsExpanded && (treeNode.Nodes.Count > 0);
            _deviceNodeCollapseToolStripMenuItem.Visible = treeNode.IsExpanded && (treeNode.Nodes.Count > 0);

            _deviceNodeContextMenuStrip.Show(_deviceTreeView, mousePoint);
          }
          break;

        // Channel nodes in the device tree have no context menu. They can only be dragged.
        case TreeNodeType.Channel:
          break;

        default:
          // An unexpected node type is only logged, and no menu is shown.
          Logger.ErrorFormat("A node of type '{0} is not known!", treeNode.NodeType);
          break;
      }
    }

    /// <summary>
    /// Any data is accepted while hovering over the diagram tree. The drop handler decides what to
    /// do.
    /// </summary>
    private void diagramTreeView_DragOver(object sender, DragEventArgs e)
    {
      Logger.Debug("Display Tree view --> Drag Over");
      e.Effect = DragDropEffects.Move;
    }

    /// <summary>
    /// A drop on the diagram tree is handled exactly like one on the device tree.
    /// </summary>
    private void diagramTreeView_DragDrop(object sender, DragEventArgs e)
    {
      deviceTreeView_DragDrop(sender, e);
    }

    /// <summary>
    /// Same right-click pattern as the device tree, with menus for the Diagrams root, a diagram and
    /// a channel.
    /// </summary>
    private void diagramTreeView_MouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button != MouseButtons.Right)
      {
        return;
      }

      Point mousePoint = new Point(e.X, e.Y);
      TreeNodeEx treeNode = (TreeNodeEx)_diagrammTreeView.GetNodeAt(mousePoint);
      if (treeNode == null)
      {
        return;
      }
      _diagrammTreeView.SelectedNode = treeNode;

      switch ((TreeNodeType) treeNode.NodeType)
      {
        case TreeNodeType.Diagrams:
          {
            // Adding a diagram is always possible from the root. The container may still refuse it
            // when it is full.
            _diagramsNodeAddNewDiagramToolStripMenuItem.Visible = true;
            // Remove-all is offered only when at least one diagram node exists.
            _diagramsNodeRemoveAllDiagramsStripMenuItem.Visible = treeNode.Nodes.Count > 0;
            _diagramsNodeExpandCollapseToolStripSeparator.Visible = treeNode.Nodes.Count > 0;
            _diagramsNodeExpandToolStripMenuItem.Visible = !treeNode.IsExpanded && (treeNode.Nodes.Count > 0);
            _diagramsNodeExpandAllToolStripMenuItem.Visible = !IsFullExpanded(treeNode);
            _diagramsNodeCollapseToolStripMenuItem.Visible = treeNode.IsExpanded && (treeNode.Nodes.Count > 0);

            _diagramsNodeContextMenuStrip.Show(_diagrammTreeView, mousePoint);
          }
          break;

        case TreeNodeType.Diagram:
          {
            _diagramNodeEditTitleToolStripMenuItem.Visible = true;
            _diagramNodeEditCommentToolStripMenuItem.Visible = true;
            _diagramNodeExpandCollapseToolStripSeparator.Visible = true;

            _diagramNodeDeleteToolStripMenuItem.Visible = true;
            _diagramNodeDeleteAllChannelsToolStripMenuItem.Visible = treeNode.Nodes.Count > 0;
            // This second assignment of the same separator is the one that takes effect, so the
            // separator shows only when the diagram has channel nodes.
            _diagramNodeExpandCollapseToolStripSeparator.Visible = treeNode.Nodes.Count > 0;
            _diagramNodeExpandToolStripMenuItem.Visible = !treeNode.IsExpanded && (treeNode.Nodes.Count > 0);
            _diagramNodeCollapseToolStripMenuItem.Visible = treeNode.IsExpanded && (treeNode.Nodes.Count > 0);

            _diagramNodeContextMenuStrip.Show(_diagrammTreeView, mousePoint);
          }
          break;

        case TreeNodeType.Channel:
          // The channel node menu has a single entry, Remove.
          _channelNodeDeleteToolStripMenuItem.Visible = true;

          _channelNodeContextMenuStrip.Show(_diagrammTreeView, mousePoint);
          break;

        default:
          Logger.ErrorFormat("A node of type '{0} is not known!", treeNode.NodeType);
          break;
      }
    }

    /// <summary>
    /// Renaming a diagram is allowed only through the Edit Title menu, which turns on LabelEdit
    /// just before BeginEdit.
    /// </summary>
    private void diagramTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
    {
      // A null label means editing was cancelled without a change.
      if (e.Label == null)
      {
        return         /* Nothing has changed                                           */
        ;
      }
      // set the lable Edit to false to disable the treeview single click lable rename function 
      _diagrammTreeView.LabelEdit = false;
      // Titles must be 1 to 32 characters long. Longer titles are rejected with a message, and
      // empty ones are silently reverted.
      if (e.Label.Length > 0 && e.Label.Length <= MaximumDiagramTitleLength)
      {
        // EndEdit(false) commits the typed text to the node.
        e.Node.EndEdit(false);

        TreeNodeEx treeNode = e.Node as TreeNodeEx;
        if (treeNode == null)
        {
          return;
        }

        // The map indexer works here because only diagram nodes can be edited; the Edit Title
        // handler checks the node type before it enables editing.
        DiagramControl diagramControl = _treeNodeDiagramMap[treeNode];
        // DiagramText keeps the plain title, while the chart title shown below may add the unit.
        diagramControl.DiagramText = e.Label;
        // The chart title shows the unit in brackets when there is one. For example, "Speed" with
        // unit "km/h" shows "Speed [km/h]".
        if (diagramControl.DiagramUnit.Equals(string.Empty))
        {
          diagramControl.Chart.Title.Text = diagramControl.DiagramText;
        }
        else
        {
          diagramControl.Chart.Title.Text = diagramControl.DiagramText + " [" + diagramControl.DiagramUnit + "]";
        }
        // Raising this marks the setup Modified through LorvaToForm_DiagramLabelChanged.
        OnDiagramLabelChanged();
      }
      else if (e.Label.Length > MaximumDiagramTitleLength)
      {
        string localizedTitle = GetResourceValue("MsgBox_Error_MaximumDiagramLengthExceeded");
        // The limit is inserted into the localized message text as its format argument.
        MessageBox.Show(string.Format(GetResourceValue("MsgBox_Error_DiagramNameExceedsLength"), MaximumDiagramTitleLength),
                       localizedTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        // CancelEdit puts the previous title back on the node.
        e.CancelEdit = true;
      }
      else if (e.Label.Length == 0)
      {
        e.CancelEdit = true;
      }
    }

    /// <summary>
    /// Only the Delete key is handled, and only when a TreeNodeEx is selected.
    /// </summary>
    private void diagrammTreeView_KeyDown(object sender, KeyEventArgs e)
    {
      TreeNodeEx currentSelectedTreeNode = _diagrammTreeView.SelectedNode as TreeNodeEx;
      if (currentSelectedTreeNode == null)
      {
        return;
      }
      if (e.KeyCode != Keys.Delete)
      {
        return;
      }

      TreeNodeType nodeType = (TreeNodeType) currentSelectedTreeNode.NodeType;
      switch (nodeType)
      {
        case TreeNodeType.Channel:
          // Delete reuses the menu handlers, so it shows the same confirmation prompts.
          channelNodeDeleteToolStripMenuItem_click(sender, null);
          break;

        case TreeNodeType.Diagram:
          // A diagram is deleted through the same path as the context menu, which includes its
          // confirmation prompt.
          diagramNodeDeleteToolStripMenuItem_click(sender, null);
          break;
      }
      // The key is marked handled for every node type, so the tree does not also process Delete.
      e.Handled = true;
    }

    /// <summary>
    /// The header text turns black while its drop-down is open and back to white when it closes,
    /// against the menu strip's own BackColor. The other top menus do the same.
    /// </summary>
    private void measurementToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
    {
      measurementToolStripMenuItem.ForeColor = Color.Black;
    }

    private void measurementToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
    {
      measurementToolStripMenuItem.ForeColor = Color.White;
    }

    /// <summary>
    /// The Start and Stop entries both call the toggle. The direction depends on measuringMode, not
    /// on which entry was clicked.
    /// </summary>
    private void startToolStripMenuItem_Click(object sender, EventArgs e)
    {
      startStopToolStripButton_Click(sender, e);
    }

    private void stopToolStripMenuItem_Click(object sender, EventArgs e)
    {
      startStopToolStripButton_Click(sender, e);
    }

    private void loadToolStripMenuItem_Click(object sender, EventArgs e)
    {
    }

    private void saveToolStripMenuItem_Click(object sender, EventArgs e)
    {
    }

    private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
    {
    }

    private void exportToolStripMenuItem_Click(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Printing means building a PDF and opening it (see CreateAndShowPDFDocument).
    /// </summary>
    private void printToolStripMenuItem_Click(object sender, EventArgs e)
    {
      printToolStripButton_Click(sender, e);
    }

    /// <summary>
    /// Application.Exit closes the open forms, so MainForm_FormClosing still runs with its save
    /// prompt.
    /// </summary>
    private void exitToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Application.Exit();
    }

    private void setupToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
    {
      setupToolStripMenuItem.ForeColor = Color.Black;
    }

    private void setupToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
    {
      setupToolStripMenuItem.ForeColor = Color.White;
    }

    /// <summary>
    /// New replaces the view with an empty setup under a fresh file name, after offering to save a
    /// Modified one.
    /// </summary>
    private void newSetupToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (_currentViewConfigurationState == ViewConfigurationState.Modified)
      {
          string localizedTitle = GetResourceValue("MsgBox_Error_SaveChanges");
          string title = GetResourceValue("MsgBox_Error_SaveSetup");
          // Yes is the default button. Its result decides whether to save, continue without
          // saving, or abort.
          DialogResult dialogResult = MessageBox.Show(this, localizedTitle, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

        switch (dialogResult)
        {
          case DialogResult.No:
            break;

          case DialogResult.Yes:
            // Yes saves to the current file and then continues, even if that save showed an error.
            saveSetupToolStripMenuItem_Click(sender, e);
            break;

          case DialogResult.Cancel:
            // Cancel leaves the current diagrams and file untouched.
            return;
        }
      }

      // Delete all existing diagrams and create new 'NewLorvaToSetup...'
      DeleteDiagrams(_treeNodeDiagramMap.Values.ToList(), false);
      // Deleting all diagrams makes the container report no diagrams, which already sets New; this
      // line sets it again explicitly.
      _currentViewConfigurationState = ViewConfigurationState.New;

      // A New setup gets a name that no existing file uses, so its first save cannot overwrite
      // another setup.
      _currentViewConfigurationFileInfo = GetNextFreeNewFileInfo(ViewConfigurationFileManager.NewLorvaToSetupName);
      // The window title always shows the current setup file name.
      Text = _currentViewConfigurationFileInfo.Name;
       
      // New is disabled because the view already is new, and load-last is disabled because the
      // fresh name has no file.
      newSetupToolStripMenuItem.Enabled = false;
      loadLastViewConfigurationToolStripMenuItem.Enabled = false;

      // New setups take the stored default settings rather than the ones left from the previous
      // view.
      ApplyDefaultSettings();
    }

    /// <summary>
    /// Open offers to save a Modified setup, lets the user pick a .lorvato file, clears the view
    /// and loads the chosen file.
    /// </summary>
    private void loadViewConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (_currentViewConfigurationState == ViewConfigurationState.Modified)
      {
        string localizedTitle = GetResourceValue("MsgBox_Error_SaveChanges");
        string title = GetResourceValue("MsgBox_Error_SaveSetup");
        DialogResult dialogResult = MessageBox.Show(this, localizedTitle, title, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

        switch (dialogResult)
        {
          case DialogResult.No:
            break;

          case DialogResult.Yes:
            saveSetupToolStripMenuItem_Click(sender, e);
            break;

          case DialogResult.Cancel:
            return;
        }
      }

      // Only files with the .lorvato extension are listed.
      _openFileDialog.Filter = "LorvaTo setup files|*.lorvato";
      // The dialog starts in the setup folder chosen in InitializeViewConfigurationFileManager.
      _openFileDialog.InitialDirectory = _viewConfigurationFileManager.ViewConfigurationDirectoryInfo.FullName;
      _openFileDialog.DefaultExt = ".lorvato";
      _openFileDialog.Multiselect = false;
      // If the dialog is cancelled, the current diagrams stay. The save prompt may already have
      // run by then.
      if (_openFileDialog.ShowDialog(this) != DialogResult.OK)
      {
        return;
      }

      // Delete all existing diagrams and create new ...
      DeleteDiagrams(_treeNodeDiagramMap.Values.ToList(), false);

      // OpenFileDialog.FileName holds the full path of the selected file.
      string fileName = _openFileDialog.FileName;
      // Path.Combine returns the dialog's absolute path unchanged, so a file picked from another
      // folder keeps its own location.
      _currentViewConfigurationFileInfo = new FileInfo(Path.Combine(_viewConfigurationFileManager.ViewConfigurationDirectoryInfo.FullName, fileName));
      
      // The load also sets the window title and the setup state.
      LoadViewConfiguration(_currentViewConfigurationFileInfo);
    }

    /// <summary>
    /// Load-last reloads the current setup file without asking to save. It is enabled only after an
    /// edit and only if the file exists.
    /// </summary>
    private void loadLastViewConfigurationToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Delete all existing diagrams and create new ...
      DeleteDiagrams(_treeNodeDiagramMap.Values.ToList(), false);

      // This reruns the startup path, loading the same file again through the timer after the
      // current diagrams are cleared without a prompt.
      LorvaToForm_Shown(sender, e);
    }

    /// <summary>
    /// Save writes the current diagrams and the shared display settings to
    /// _currentViewConfigurationFileInfo.
    /// </summary>
    private void saveSetupToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // The tree order of diagram nodes becomes the order in the saved file.
      List<TreeNodeEx> diagramTreeNodeList = GetDiagramNodes();

      ViewSaveParameter viewSaveParameter = new ViewSaveParameter
                                            {
                                              DiagramTreeNodeList = diagramTreeNodeList,
                                              ViewConfigurationName = _currentViewConfigurationFileInfo.Name,
                                              // Save keeps the setup in the folder it came from.
                                              SpecialFileInfo = _currentViewConfigurationFileInfo,
                                              ShowDigitalDisplay = enableDigitalDisplay,
                                              ShowLegend = showLegend,
                                              ScrollMode = (uint) scrollMode,
                                              TimeInterval = (uint) timeInterval,
                                              TimeMode = (uint) timeMode
                                            };
      try
      {
        Singleton<ViewConfigurationFileManager>.Instance.SaveViewConfiguration(viewSaveParameter);
        // After a successful save the state is Existent, and Refresh updates the cached Exists
        // used to enable "load last".
        _currentViewConfigurationState = ViewConfigurationState.Existent;
        // Save stays disabled until the next change enables it again.
        saveSetupToolStripMenuItem.Enabled = false;

        _currentViewConfigurationFileInfo.Refresh();
      }
      catch (Exception exception)
      {
        Logger.Error("View setup '" + _currentViewConfigurationFileInfo.Name + " could not be saved!", exception);
        // Only a write-permission failure gets the Save As fallback. Every other error just shows
        // a message.
        if (exception is UnauthorizedAccessException)
        {
          string localizedTitle = GetResourceValue("MsgBox_Error_SaveSetup");
          string message = string.Format(GetResourceValue("MsgBox_Error_NoWritePermission"));
          System.Windows.Forms.MessageBox.Show(this, message, localizedTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          // SpecialFolder.Personal is the user's Documents folder.
          string myDocumentsDirectoryPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
          // If the setup folder is not writable, the user is offered Save As starting in
          // Documents.
          SaveAs(myDocumentsDirectoryPath);
        }
        else
        {
          Logger.Error("View setup '" + _currentViewConfigurationFileInfo.Name + " could not be saved!", exception);
          // The message text is read from resources; the title comes from the "Save" resource.
          string message = GetResourceValue("MsgBos_Error_SetupNotSaved");
          string title = GetResourceValue("Save");
          System.Windows.Forms.MessageBox.Show(this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
      }
    }

    /// <summary>
    /// Save As starts in the setup folder. The no-permission path calls SaveAs with Documents
    /// instead.
    /// </summary>
    private void saveAsSetupToolStripMenuItem_Click(object sender, EventArgs e)
    {
      SaveAs(_viewConfigurationFileManager.ViewConfigurationDirectoryInfo.FullName);
    }

    private void displayToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
    {
      displayToolStripMenuItem.ForeColor = Color.Black;
    }

    private void displayToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
    {
      displayToolStripMenuItem.ForeColor = Color.White;
    }

    /// <summary>
    /// Each scroll-mode menu entry only selects the matching combo item. The combo's
    /// SelectedIndexChanged handler then applies the mode and raises SettingChanged, so menu and
    /// combo go through one path.
    /// </summary>
    private void sweepingToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _scrollModeToolStripComboBox.SelectedItem = CommonValues.AvailabeScrollModes[ScrollModeType.Sweeping];
    }

    private void scrollingToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _scrollModeToolStripComboBox.SelectedItem = CommonValues.AvailabeScrollModes[ScrollModeType.Scrolling];
    }

    private void stepping20ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _scrollModeToolStripComboBox.SelectedItem = CommonValues.AvailabeScrollModes[ScrollModeType.Stepping20];
    }

    private void stepping50ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _scrollModeToolStripComboBox.SelectedItem = CommonValues.AvailabeScrollModes[ScrollModeType.Stepping50];
    }

    private void stepping80ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _scrollModeToolStripComboBox.SelectedItem = CommonValues.AvailabeScrollModes[ScrollModeType.Stepping80];
    }

    private void stepping100ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _scrollModeToolStripComboBox.SelectedItem = CommonValues.AvailabeScrollModes[ScrollModeType.Stepping100];
    }

    /// <summary>
    /// The interval entries work the same way: they set the combo's SelectedItem, and its handler
    /// applies the interval.
    /// </summary>
    private void tenSecondsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _timeIntervalToolStripComboBox.SelectedItem = CommonValues.AvailabeTimeIntervals[TimeIntervalType.TimeInterVal_10s];
    }

    private void twentySecondsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _timeIntervalToolStripComboBox.SelectedItem = CommonValues.AvailabeTimeIntervals[TimeIntervalType.TimeInterVal_20s];
    }

    private void thirtySecondsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _timeIntervalToolStripComboBox.SelectedItem = CommonValues.AvailabeTimeIntervals[TimeIntervalType.TimeInterVal_30s];
    }

    private void sixtySecondsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _timeIntervalToolStripComboBox.SelectedItem = CommonValues.AvailabeTimeIntervals[TimeIntervalType.TimeInterVal_60s];
    }

    private void oneHundredTwentySecondsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _timeIntervalToolStripComboBox.SelectedItem = CommonValues.AvailabeTimeIntervals[TimeIntervalType.TimeInterVal_120s];
    }

    private void threeHundredSecondsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _timeIntervalToolStripComboBox.SelectedItem = CommonValues.AvailabeTimeIntervals[TimeIntervalType.TimeInterVal_300s];
    }

    private void sixHundredSecondsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _timeIntervalToolStripComboBox.SelectedItem = CommonValues.AvailabeTimeIntervals[TimeIntervalType.TimeInterVal_600s];
    }

    /// <summary>
    /// Time mode is applied directly. SetDiagramsTimeMode also sets the combo item, whose handler
    /// applies it once more and raises SettingChanged.
    /// </summary>
    private void absoluteToolStripMenuItem_Click(object sender, EventArgs e)
    {
      SetDiagramsTimeMode(TimeModeType.Absolute);
    }

    private void relativeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      SetDiagramsTimeMode(TimeModeType.Relative);
    }

    private void optionsToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
    {
      optionsToolStripMenuItem.ForeColor = Color.Black;
    }

    private void optionsToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
    {
      optionsToolStripMenuItem.ForeColor = Color.White;
    }

    /// <summary>
    /// The options dialog edits the stored default settings, not the settings of the current setup.
    /// </summary>
    private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      LorvaToSettings lorvaToSettings = Singleton<LorvaToSettingsManager>.Instance.GetLorvaToSettings();
      _settingsDialog.LorvaToSettings = lorvaToSettings;

      if (_settingsDialog.ShowDialog(this) != DialogResult.OK)
      {
        return;
      }

      lorvaToSettings = _settingsDialog.LorvaToSettings;
      // The new defaults are persisted before they are applied.
      Singleton<LorvaToSettingsManager>.Instance.SaveLorvaToSettings(lorvaToSettings);

      // Changed defaults are applied immediately only to a New setup. A loaded setup keeps its own
      // settings.
      if (_currentViewConfigurationState == ViewConfigurationState.New)
      {
        ApplyDefaultSettings();
      }
    }

    /// <summary>
    /// The About box is shown modally, without an owner window.
    /// </summary>
    private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
    {
      _lorvaToAboutBox.ShowDialog();
    }

    private void helpToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
    {
      helpToolStripMenuItem.ForeColor = Color.Black;
    }

    private void helpToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
    {
      helpToolStripMenuItem.ForeColor = Color.White;
    }

    private void helpTopicsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // The path comes from InitializeHelp, which builds it in the executable folder's Help
      // subfolder.
      Help.ShowHelp(this, _helpFileInfo.FullName);
    }

    /// <summary>
    /// This is reached for keys anywhere on the form because KeyPreview is set. F9 only starts and
    /// Esc only stops, so neither key reverses the other's action.
    /// </summary>
    private void customKeysHandler(object sender, KeyEventArgs e)
    {
      // handle the F9 key: only where the Start button is enabled (online, with channels)
      if (e.KeyCode == Keys.F9 && (measuringMode != MeasuringMode.IsStarted) && startStopToolStripButton.Enabled)
      {                
        // Marking the key handled keeps F9 from reaching the focused control.
        e.Handled = true;                
        startStopToolStripButton_Click(sender, new EventArgs()); 
        return;
      }

      // handle the ESC key 
      if (e.KeyCode == Keys.Escape && (measuringMode == MeasuringMode.IsStarted))
      {
        e.Handled = true;
        // Esc stops only while measuring; it is ignored otherwise.
        startStopToolStripButton_Click(sender, new EventArgs());
      }
    }
    
    /// <summary>
    /// All start and stop requests end up here. The UI state is switched only after the controller
    /// call succeeds.
    /// </summary>
    private void startStopToolStripButton_Click(object sender, EventArgs e)
    {
      try
      {        
        // Start and stop are a single toggle based on the static measuring mode. Both menu
        // entries, F9 and Esc all route here.
        if (measuringMode == MeasuringMode.IsStarted)
        {
          // The state and UI are switched to stopped only after Stop returns. If Stop throws, the
          // mode stays IsStarted and the catch shows the not-stopped message.
          Singleton<DiagramController>.Instance.Stop();
          measuringMode = MeasuringMode.IsStopped;
          // Showing the tree panel again lets trees be edited once acquisition has stopped.
          _splitContainer.Panel1Collapsed =  false;
          // Refresh repaints the panel at once instead of waiting for the next paint message.
          _splitContainer.Panel1.Refresh();
          newDiagramToolStripButton.Enabled = true;
          _scrollModeToolStripComboBox.Enabled = true;
          _timeIntervalToolStripComboBox.Enabled = true;
          _timeModeToolStripComboBox.Enabled = true;

          // The button shows the record icon again, and its tooltip offers Start.
          startStopToolStripButton.Image = Resources.icon_control_record;
          startStopToolStripButton.ToolTipText = GetResourceValue("Start_Measurement");
          startToolStripMenuItem.Visible = true;
          startToolStripMenuItem.Enabled = true;
          stopToolStripMenuItem.Visible = false;
          // New and Open become available again after stopping.
          newSetupToolStripMenuItem.Enabled = true;
          openSetupToolStripMenuItem.Enabled = true;
          // After stopping, Save is enabled only if the setup was changed while the data was
          // stopped.
          saveSetupToolStripMenuItem.Enabled = _currentViewConfigurationState == ViewConfigurationState.Modified;
          saveAsSetupToolStripMenuItem.Enabled = true;
          scrollModeToolStripMenuItem.Enabled = true;
          timeIntervalToolStripMenuItem.Enabled = true;
          timeModeToolStripMenuItem.Enabled = true;
          // Split, Move Down and Move Up stay disabled in both directions.
          splitToolStripMenuItem.Enabled = false;
          moveDownToolStripMenuItem.Enabled = false;
          moveUpToolStripMenuItem.Enabled = false;
          // Print is enabled after a stop without checking for diagrams. A start needs channels,
          // and channels need a diagram.
          printToolStripMenuItem.Enabled = true ;
          printToolStripButton.Enabled = true ;
          // Export stays disabled in both directions.
          exportToolStripMenuItem.Enabled = false ;
          exportToolStripButton.Enabled = false ;
          defaultSettingsToolStripMenuItem.Enabled = true;
        }
        else if (measuringMode == MeasuringMode.IsStopped)
        {
          // The tree panel is collapsed before Start, so trees cannot be edited while data runs.
          _splitContainer.Panel1Collapsed = true;
          // If Start throws, measuringMode stays IsStopped but the panel remains collapsed.
          Singleton<DiagramController>.Instance.Start();
          // The mode changes only after Start returns. A failure leaves it IsStopped, so the next
          // click tries Start again.
          measuringMode = MeasuringMode.IsStarted;
          newDiagramToolStripButton.Enabled = false;
          _scrollModeToolStripComboBox.Enabled = false;
          _timeIntervalToolStripComboBox.Enabled = false;
          _timeModeToolStripComboBox.Enabled = false;

          // The button switches to the stop icon and tooltip while acquisition runs.
          startStopToolStripButton.Image = Resources.icon_control_stop;
          startStopToolStripButton.ToolTipText = GetResourceValue("StopMeasurement");
          startToolStripMenuItem.Visible = false;
          stopToolStripMenuItem.Visible = true;
          stopToolStripMenuItem.Enabled = true;
          // While measuring, every setup and display-change control is disabled, so the view
          // cannot change under running acquisition.
          newSetupToolStripMenuItem.Enabled = false;
          openSetupToolStripMenuItem.Enabled = false;
          saveSetupToolStripMenuItem.Enabled = false;
          saveAsSetupToolStripMenuItem.Enabled = false;
          scrollModeToolStripMenuItem.Enabled = false;
          timeIntervalToolStripMenuItem.Enabled = false;
          timeModeToolStripMenuItem.Enabled = false;
          splitToolStripMenuItem.Enabled = false;
          moveDownToolStripMenuItem.Enabled = false;
          moveUpToolStripMenuItem.Enabled = false;
          printToolStripMenuItem.Enabled = false;
          printToolStripButton.Enabled = false;
          exportToolStripMenuItem.Enabled = false;
          exportToolStripButton.Enabled = false;
          defaultSettingsToolStripMenuItem.Enabled = false;
        }
      }
      catch (Exception)
      {
        // A failed start keeps this generic message and only gets a specific title.
        string message = GetResourceValue("MsgBox_Error_UnexpectedError");
        // The fallback title is a fixed string; it applies only if the mode is neither started nor
        // stopped.
        string title = "LorvaTo";
        // The message and title depend on which direction was attempted, and the mode is still the
        // one from before the failure.
        switch (measuringMode)
        {
          case MeasuringMode.IsStarted:
            title = GetResourceValue("StopMeasurement");
            message = GetResourceValue("MsgBox_Error_MeasurementNotStopped");
            break;
          case MeasuringMode.IsStopped:
            title = GetResourceValue("Start_Measurement");
            break;
        }
        // The form is the owner of the error box.
        MessageBox.Show(this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    private void newDiagramToolStripButton_Click(object sender, EventArgs e)
    {
      // A null title makes AddNewDiagram generate "prefix + counter". hasChannels false keeps the
      // legend hidden on the empty diagram.
      AddNewDiagram(null, string.Empty, DefaultMinimumDisplayValue, DefaultMaximumDisplayValue, false);
    }

    private void printToolStripButton_Click(object sender, EventArgs e)
    {
      // The tool strip button and the menu entry share this PDF path.
      CreateAndShowPDFDocument();
    }

    private void scrollModeToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Every item in this combo is a ValueText of ScrollModeType, added by
      // InitializeScrollModeComboBox.
      ValueText<ScrollModeType> item = (ValueText<ScrollModeType>) _scrollModeToolStripComboBox.SelectedItem;
      // SetDiagramsScrollMode sets SelectedItem to the same item again, which raises no further
      // change event.
      SetDiagramsScrollMode(item.value);
      OnSettingChanged();
    }

    private void timeIntervalToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      ValueText<TimeIntervalType> item = (ValueText<TimeIntervalType>) _timeIntervalToolStripComboBox.SelectedItem;
      // Same pattern as scroll mode: apply to all diagrams, then report the setting change.
      SetDiagramsTimeInterval(item.value);
      OnSettingChanged();
    }

    private void timeModeToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      ValueText<TimeModeType> item = (ValueText<TimeModeType>) _timeModeToolStripComboBox.SelectedItem;
      // Same pattern for the time mode combo.
      SetDiagramsTimeMode(item.value);
      OnSettingChanged();
    }

    private void showDigitalToolStripButton_Click(object sender, EventArgs e)
    {     
      // The toggle flips the static flag, so every diagram, new ones included, follows it.
      enableDigitalDisplay = !enableDigitalDisplay;
      SetDiagramsEnableDisableDigitalDisplay(enableDigitalDisplay);
      OnSettingChanged();
    }

    private void showLegendToolStripButton_Click(object sender, EventArgs e)
    {   
      // Diagrams without channels keep their legend hidden even when this flag is on (see
      // SetDiagramsEnableDisableLegend).
      showLegend = !showLegend;
      SetDiagramsEnableDisableLegend(showLegend);
      OnSettingChanged();
    }
    
    private void displayGroupNodeExpandToolStripMenuItem_click(object sender, EventArgs e)
    {
      // SelectedNode was set by the right-click handler before the menu opened, so the node the
      // menu was shown for is the one acted on.
      _deviceTreeView.SelectedNode.Expand();
    }

    private void displayGroupNodeExpandAllToolStripMenuItem_click(object sender, EventArgs e)
    {
      // ExpandAll opens every level below the node, unlike Expand.
      _deviceTreeView.SelectedNode.ExpandAll();
    }

    private void displayGroupCollapseToolStripMenuItem_click(object sender, EventArgs e)
    {
      _deviceTreeView.SelectedNode.Collapse();
    }

    private void devicesNodeExpandToolStripMenuItem_click(object sender, EventArgs e)
    {
      _deviceTreeView.SelectedNode.Expand();
    }

    private void devicesNodeExpandAllToolStripMenuItem_click(object sender, EventArgs e)
    {
      _deviceTreeView.SelectedNode.ExpandAll();
    }

    private void devicesNodeCollapseToolStripMenuItem_click(object sender, EventArgs e)
    {
      _deviceTreeView.SelectedNode.Collapse();
    }

    private void deviceNodeExpandToolStripMenuItem_click(object sender, EventArgs e)
    {
      _deviceTreeView.SelectedNode.Expand();
    }

    private void deviceNodeCollapseToolStripMenuItem_click(object sender, EventArgs e)
    {
      _deviceTreeView.SelectedNode.Collapse();
    }

    private void diagramsNodeAddNewDiagramToolStripMenuItem_click(object sender, EventArgs e)
    {
      // The context menu adds a diagram with the same defaults as the tool strip button.
      AddNewDiagram(null, string.Empty, DefaultMinimumDisplayValue, DefaultMaximumDisplayValue, false);
    }

    private void diagramsNodeRemoveAllDiagramsToolStripMenuItem_click(object sender, EventArgs e)
    {
      // The list is a copy of the map values, so DeleteDiagrams can remove map entries while it
      // iterates. askUser true shows the prompt.
      DeleteDiagrams(_treeNodeDiagramMap.Values.ToList(), true);
    }

    private void diagramsNodeExpandToolStripMenuItem_click(object sender, EventArgs e)
    {
      _diagrammTreeView.SelectedNode.Expand();
    }

    private void diagramsNodeExpandAllToolStripMenuItem_click(object sender, EventArgs e)
    {
      _diagrammTreeView.SelectedNode.ExpandAll();
    }

    private void diagramsNodeCollapseToolStripMenuItem_click(object sender, EventArgs e)
    {
      _diagrammTreeView.SelectedNode.Collapse();
    }

    private void diagramNodeEditTitleToolStripMenuItem_click(object sender, EventArgs e)
    {
      // The menu can only act on a diagram node; any other selection ends the call quietly.
      TreeNodeEx selectedTreeNode = _diagrammTreeView.SelectedNode as TreeNodeEx;

      if (selectedTreeNode == null || ! selectedTreeNode.NodeType.Equals(TreeNodeType.Diagram))
      {
        return;
      }

      // LabelEdit stays on only for this edit. AfterLabelEdit switches it off again, so single
      // clicks do not start renaming.
      _diagrammTreeView.LabelEdit = true;
      // BeginEdit is skipped while an edit is already running.
      if (! selectedTreeNode.IsEditing)
      {
        selectedTreeNode.BeginEdit();
      }

    }

    /// <summary>
    /// The comment is stored both on the tree node, which the save receives, and on the
    /// DiagramControl.
    /// </summary>
    private void diagramNodeEditCommentToolStripMenuItem_click(object sender, EventArgs e)
    {
      TreeNodeEx selectedTreeNode = _diagrammTreeView.SelectedNode as TreeNodeEx;
      if (selectedTreeNode == null || ! selectedTreeNode.NodeType.Equals(TreeNodeType.Diagram))
      {
        return;
      }

      string oldComment = selectedTreeNode.NodeComment;
      _diagramCommentDialog.DiagramComment = oldComment;
      // The dialog is titled with the diagram's node text.
      _diagramCommentDialog.DialogTitle = selectedTreeNode.Text;
      if (_diagramCommentDialog.ShowDialog(this) != DialogResult.OK)
      {
        return;
      }

      selectedTreeNode.NodeComment = _diagramCommentDialog.DiagramComment;
      // The control gets the same text, so the chart and the tree hold one comment.
      _treeNodeDiagramMap[selectedTreeNode].DiagramComment = selectedTreeNode.NodeComment;
      // The comment event is raised only on a real change, so confirming an unchanged comment
      // keeps the setup unmodified.
      if (! oldComment.Equals(selectedTreeNode.NodeComment))
      {
        OnDiagramCommentChanged();
      }
    }

    /// <summary>
    /// The display range dialog edits a diagram's minimum and maximum; both values are kept on the
    /// tree node and on the control.
    /// </summary>
    private void diagramNodeEditDisplayRangeToolStripMenuItem_click(object sender, EventArgs e)
    {
      TreeNodeEx selectedTreeNode = _diagrammTreeView.SelectedNode as TreeNodeEx;
      if (selectedTreeNode == null || ! selectedTreeNode.NodeType.Equals(TreeNodeType.Diagram))
      {
        return;
      }

      // The old values are kept to decide afterwards which range events to raise.
      double oldMinimumDisplayRange = _treeNodeDiagramMap[selectedTreeNode].MinimumDisplayRange;
      double oldMaximumDisplayRange = _treeNodeDiagramMap[selectedTreeNode].MaximumDisplayRange;

      _diagramDisplayRangeDialog.MinimumDisplayRange = _treeNodeDiagramMap[selectedTreeNode].MinimumDisplayRange;
      _diagramDisplayRangeDialog.MaximumDisplayRange = _treeNodeDiagramMap[selectedTreeNode].MaximumDisplayRange;

      // The dialog also receives the control itself.
      _diagramDisplayRangeDialog.DiagramControl = _treeNodeDiagramMap[selectedTreeNode];

      if (_diagramDisplayRangeDialog.ShowDialog(this) != DialogResult.OK)
      {
        return;
      }

      // The node is updated first. Setting the control below may raise DiagramControl's range
      // events, which copy the same values back onto this node through the map.
      selectedTreeNode.MinimumDisplayRange = _diagramDisplayRangeDialog.MinimumDisplayRange;
      selectedTreeNode.MaximumDisplayRange = _diagramDisplayRangeDialog.MaximumDisplayRange;

      _treeNodeDiagramMap[selectedTreeNode].MinimumDisplayRange = selectedTreeNode.MinimumDisplayRange;
      _treeNodeDiagramMap[selectedTreeNode].MaximumDisplayRange = selectedTreeNode.MaximumDisplayRange;

      // Each range event is raised only if its bound changed.
      if (!oldMinimumDisplayRange.Equals(selectedTreeNode.MinimumDisplayRange))
      {
        OnDiagramMinimumDisplayRangeChanged();
      }
      if (! oldMaximumDisplayRange.Equals(selectedTreeNode.MaximumDisplayRange))
      {
        OnDiagramMaximumDisplayRangeChanged();
      }
    }

    /// <summary>
    /// Deletes the selected diagram after the prompt inside DeleteDiagram.
    /// </summary>
    private void diagramNodeDeleteToolStripMenuItem_click(object sender, EventArgs e)
    {
      TreeNode selectedTreeNode = _diagrammTreeView.SelectedNode;
      if (selectedTreeNode == null)
      {
        return;
      }

      // The map indexer throws for the Diagrams root or a channel node, because only diagram nodes
      // are keys.
      DiagramControl diagramControl = _treeNodeDiagramMap[selectedTreeNode];
      // A null check for a missing entry, which the indexer above would already have thrown for.
      if (diagramControl == null)
      {
        return;
      }

      DeleteDiagram(diagramControl);
    }

    /// <summary>
    /// Removes all channels of the selected diagram but keeps the diagram itself.
    /// </summary>
    private void diagramNodeDeleteAllChannelsToolStripMenuItem_click(object sender, EventArgs e)
    {
      TreeNode selectedTreeNode = _diagrammTreeView.SelectedNode;
      if (selectedTreeNode == null)
      {
        return;
      }

      DiagramControl diagramControl = _treeNodeDiagramMap[selectedTreeNode];
      if (diagramControl != null)
      {
        // askUser true adds the confirmation prompt before anything is unregistered.
        DeleteDiagramChannels(diagramControl, true);
      }
    }

    private void diagramNodeExpandToolStripMenuItem_click(object sender, EventArgs e)
    {
      // DisplayTreeView returns _diagrammTreeView, the diagram tree.
      DisplayTreeView.SelectedNode.Expand();
    }

    private void diagramNodeCollapseToolStripMenuItem_click(object sender, EventArgs e)
    {
      DisplayTreeView.SelectedNode.Collapse();
    }

    /// <summary>
    /// Removes one channel from its diagram and unregisters it from the controller, after a Yes/No
    /// prompt.
    /// </summary>
    private void channelNodeDeleteToolStripMenuItem_click(object sender, EventArgs e)
    {
      TreeNodeEx treeNodeToDelete = _diagrammTreeView.SelectedNode as TreeNodeEx;

      if (treeNodeToDelete == null)
      {
        return;
      }

      try
      {
        // A channel node's parent is its diagram node, which is the key into the node-to-diagram
        // map.
        TreeNode selectedDiagramTreeNode = treeNodeToDelete.Parent;
        // A parent that is not a diagram node makes the indexer throw, and the catch below reports
        // it.
        DiagramControl diagramControl = _treeNodeDiagramMap[selectedDiagramTreeNode];

        string localizedTitle = GetResourceValue("MsgBox_Error_DeleteChannelTitle");
        // The message names the channel and the diagram it belongs to.
        string message = string.Format(GetResourceValue("MsgBox_Error_DeleteChannel"), treeNodeToDelete.Text, selectedDiagramTreeNode.Text);
        // The second button, No, is the default, so pressing Enter does not delete.
        DialogResult dialogResult = MessageBox.Show(this, message, localizedTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

        if (dialogResult != DialogResult.Yes)
        {
          return;
        }

        // The channel id comes from the node's Tag, which must hold a ChannelBaseType for channel
        // nodes. Otherwise the cast throws and the catch below reports the failure.
        KeyValuePair<int, List<int>> unregisteredConsumer = diagramControl.RemoveChannels(new List<string>(1) {((ChannelBaseType) treeNodeToDelete.Tag).ChannelId});
        // RemoveChannels returns a single key/value pair. It is wrapped into a one-entry
        // dictionary because UnregisterConsumers takes a map.
        Dictionary<int, List<int>> consumerMap = new Dictionary<int, List<int>>(1) {{unregisteredConsumer.Key, unregisteredConsumer.Value}};
        Singleton<DiagramController>.Instance.UnregisterConsumers(consumerMap);
        // The channel's recording is unregistered even if another diagram still shows the same
        // channel id.
        Singleton<DiagramController>.Instance.UnregisterDataRecordings(new List<string>(1) {((ChannelBaseType) treeNodeToDelete.Tag).ChannelId});
        // The node is removed only after both unregister calls succeed. If either throws, the tree
        // still shows the channel.
        treeNodeToDelete.Remove();
      }
      catch (Exception exception)
      {
        // The channel's node text is used in both the log line and the error message.
        Logger.Error("Deleting of channel '" + treeNodeToDelete.Text + "' failed!", exception);
        string localizedTitle = GetResourceValue("MsgBox_Error_DeleteChannelTitle");
        MessageBox.Show(string.Format(GetResourceValue("MsgBox_Error_DeletingChannelFailed"), treeNodeToDelete.Text), localizedTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    #endregion Private Event-Handler

    /// <summary>
    /// Static like the field behind it. The constructor sets it through this setter, and the key
    /// handler and the toggle read the field.
    /// </summary>
    public static MeasuringMode MeasuringMode
    {
      get { return measuringMode; }
      set { measuringMode = value; }
    }

    /// <summary>
    /// These static properties read and write the same fields as the SetDiagrams* methods. Setting
    /// them here does not update menus, combos or diagrams.
    /// </summary>
    public static ScrollModeType ScrollMode
    {
      get { return scrollMode; }
      set { scrollMode = value; }
    }

    public static TimeIntervalType TimeInterval
    {
      get { return timeInterval; }
      set { timeInterval = value; }
    }

    public static TimeModeType TimeMode
    {
      get { return timeMode; }
      set { timeMode = value; }
    }

    public static bool ShowLegend
    {
      get { return showLegend; }
      set { showLegend = value; }
    }

    #region Public Methods

    /// <summary>
    /// Used by AfterLabelEdit for the title limit and in its error message.
    /// </summary>
    public const int MaximumDiagramTitleLength = 32;
    /// <summary>
    /// Passed to SeriesPointPool.InitializePool once during startup.
    /// </summary>
    public const int MaximumSeriesPointsInPool = 1500000;
    /// <summary>
    /// The value ResetDiagramSuffix restores when the last diagram is gone.
    /// </summary>
    public const int DiagramDefaultSuffix = 1;
    /// <summary>
    /// The subfolder name InitializeHelp combines with the executable folder.
    /// </summary>
    public const string HelpDirectory = "Help";
    /// <summary>
    /// This is read from resources during static initialization, so the title prefix follows the UI
    /// culture at type load.
    /// </summary>
    public static string DiagramTitlePräfix = GetResourceValue("Diagram");
    /// <summary>
    /// Also read from resources during static initialization, so the help file name follows the
    /// culture at type load.
    /// </summary>
    public static string HelpFileName = GetResourceValue("HelpFileName");
    public const int LorvaToOfflineMode = 1;
    /// <summary>
    /// The identifier ApplyOfflineMode passes to the license check.
    /// </summary>
    public static Guid Guid = new Guid("C95CC13A-C0F3-4A87-8D62-4E6981CC73D7");
    /// <summary>
    /// Names are cut at the first '.' with this character to drop extensions, so a name with
    /// several dots keeps only its first part.
    /// </summary>
    public const char SplitCharacter = '.';
    /// <summary>
    /// Together with the closing bracket, this forms the "(n)" counter in generated setup names.
    /// </summary>
    public const char OpenedRoundBracket = '(';
    public const char ClosedRoundBracket = ')';
    /// <summary>
    /// The range used when a new diagram is created or a loaded one lacks a complete stored range.
    /// </summary>
    public const double DefaultMinimumDisplayValue = 0.0;
    public const double DefaultMaximumDisplayValue = 10.0;

    /// <summary>
    /// These return the live dictionaries, not copies. Changing them from outside must keep the two
    /// maps paired.
    /// </summary>
    public Dictionary<TreeNode, DiagramControl> TreeNodeDiagramMap
    {
      get { return _treeNodeDiagramMap; }
    }

    public Dictionary<DiagramControl, TreeNode> DiagramTreeNodeMap
    {
      get { return _diagramTreeNodeMap; }
    }

    /// <summary>
    /// The accessors below expose designer controls to other code.
    /// </summary>
    public StatusStrip StatusStrip
    {
        get { return statusStrip; }
    }

    public SplitContainer SplitContainer
    {
        get { return _splitContainer; }
    }
    public TabControl TabControl
    {
        get { return _tabControl; }
    }
    public TabPage ChannelTabPage
    {
        get { return _devicesTabPage; }
    }
    public TreeView ChannelTreeView
    {
        get { return _deviceTreeView; }
    }
    public TabPage DisplayTabPage
    {
        get { return _diagramsTabPage; }
    }
    public TreeView DisplayTreeView
    {
        get { return _diagrammTreeView; }
    }

    public ToolStripComboBox ScrollModeComboBox
    {
        get { return _scrollModeToolStripComboBox; }
    }

    /// <summary>
    /// A static lookup of a rate by event channel number, filled by BuildDicEventDataRate.
    /// </summary>
    public static double GetEventDataRate(uint eventNumber)
    {
      // The indexer throws KeyNotFoundException for an event number that BuildDicEventDataRate did
      // not add.
      return m_EventDataRate[eventNumber];
    }

    /// <summary>
    /// The order matters: designer controls first, then offline mode, then the rest of the setup,
    /// and the event rate table last.
    /// </summary>
    public LorvaToForm()
    {
      InitializeComponent();
      // The mode must be IsStopped before any handler runs, so the first start/stop click starts
      // acquisition.
      MeasuringMode = MeasuringMode.IsStopped;
      // Untitled diagrams start numbering at 1.
      _diagramSuffix = 1;
      // Undefined lasts until a load, New or save sets a concrete state.
      _currentViewConfigurationState = ViewConfigurationState.Undefined;

      // Offline mode must be decided before the menus and tool strips are initialized, because
      // they read _isOfflineModeEnabled for the Start controls.
      ApplyOfflineMode();
      // InitializeLorvaTo reads the measurement configuration, so that configuration must already
      // be loaded by its manager.
      InitializeLorvaTo();
      // Called on every construction. The static table would receive the same event numbers again
      // on a second construction.
      this.BuildDicEventDataRate();
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Fills m_EventDataRate from the XCP events of a gateway configuration.
    /// </summary>
    public void BuildDicEventDataRate()
    {
      // Only the first configuration item is inspected. If it is not a gateway, the rate table
      // stays empty and GetEventDataRate will throw for any key.
      XCPGatewayType xcpGWy = Singleton<MeasurementConfigurationFileManager>.Instance.MeasurementConfiguration.Items[0] as XCPGatewayType;

      // A CAN bus or another first item gives null here, and the loop is skipped.
      if (xcpGWy != null)
      {
        foreach (XCPEventType evtType in xcpGWy.XCPDefinedEvents )
        {
          // Rate is the reciprocal of cycle times unit, scaled by 1000. For example, a cycle of 10
          // with a unit of 1 gives 1 / 10 * 1000 = 100. A zero cycle or unit makes this division
          // yield infinity, not an exception, because the arithmetic is double.
          double dataRate = 1.0 / (evtType.EventChannelTimeCycle * evtType.EventChannelTimeUnit) * 1000.0;

          // Dictionary.Add throws on a duplicate event channel number, so each event channel
          // number must appear only once in the gateway definition.
          m_EventDataRate.Add(evtType.EventChannelNumber, dataRate);
        }  
      }
    }

    /// <summary>
    /// Runs once from the constructor. Steps that later steps depend on come first.
    /// </summary>
    private void InitializeLorvaTo()
    {

      // The point pool is sized to 1,500,000 series points before any diagram can be created.
      SeriesPointPool.InitializePool(MaximumSeriesPointsInPool);

      // The Diagrams root node must exist before any diagram is added, because
      // InsertDiagramTreeNode always uses Nodes[0].
      InitializeDiagramTreeView();
      // This sets the setup folder and _currentViewConfigurationFileInfo. The timer, New and Save
      // all read them later.
      InitializeViewConfigurationFileManager();
      // The menu and the tool strip read _isOfflineModeEnabled, which ApplyOfflineMode has already
      // set.
      InitializeMenuStrip();
      InitializeToolStrip();
      // Adding items does not change the selection, so the SelectedIndexChanged handlers wired in
      // InitializeComponent do not fire here.
      InitializeScrollModeComboBox();
      InitializeTimeIntervalComboBox();
      InitializeTimeModeComboBox();
      InitializeDisplayGroupNodePopUpMenu();
      InitializeDevicesNodePopUpMenu();
      InitializeDeviceNodePopUpMenu();
      InitializeChannelNodePopUpMenu();
      InitializeDiagramsNodePopUpMenu();
      InitializeDiagramNodePopUpMenu();
      InitializeHelp();
      // The channel lookup must exist before CreateView runs from the load timer.
      _currentMeasurementConfigurationChannels = Singleton<MeasurementConfigurationFileManager>.Instance.GetChannelsFromMeasurementConfiguration();
      
      // The dialogs are created once here and reused for every later use.
      InitializeDialogs();

      // The container's has/has-no events drive which controls are enabled from here on.
      _diagramContainer.ContainerHasDiagramsEvent += diagramContainer_ContainerHasDiagrams;
      _diagramContainer.ContainerHasNoDiagramsEvent += diagramContainer_ContainerHasNoDiagrams;
      _diagramContainer.ContainerHasChannelsEvent += diagramContainer_ContainerHasChannels;
      _diagramContainer.ContainerHasNoChannelsEvent += diagramContainer_ContainerHasNoChannels;

      // The form listens to its own change events to mark the setup Modified.
      DiagramLabelChangedEvent += LorvaToForm_DiagramLabelChanged;
      DiagramCommentChangedEvent += LorvaToForm_DiagramCommentChanged;
      DiagramMinimumDisplayRangeChangedEvent += LorvaToForm_DiagramMinimumDisplayRangeChanged;
      DiagramMaximumDisplayRangeChangedEvent += LorvaToForm_DiagramMaximumDisplayRangeChanged;
      SettingChangedEvent += LorvaToForm_SettingChanged;
      // The timer must exist before Shown, which starts it.
      InitializeLoadConfigurationTimer();

      // needed for checking the ESC/F9 keystrokes
      KeyPreview = true;
      // With KeyPreview on, the form sees F9 and Esc before the focused control does.
      KeyDown += customKeysHandler;
    }

    private void InitializeDialogs()
    {
      // The non-matching channel dialog is used only after a partial-match load.
      _nonMatchingChannelDialog = new NonMatchingChannelDialog();
      _lorvaToAboutBox = new LorvaToAboutBox();
      _diagramCommentDialog = new DiagramCommentDialog();
      _diagramDisplayRangeDialog = new DiagramDisplayRangeDialog();
      _settingsDialog = new LorvaToSettingsDialog();
    }

    /// <summary>
    /// Finds the localized help file next to the executable. Any error is only logged.
    /// </summary>
    private void InitializeHelp()
    {
      try
      {
        // The entry assembly's Location is the path of the running executable.
        FileInfo executableFileInfo = new FileInfo(Assembly.GetEntryAssembly().Location);
        string executableDirectoryName = executableFileInfo.DirectoryName;
        if (executableDirectoryName != null)
        {
          // The help file is expected at <exe folder>\Help\<localized file name>. A failure leaves
          // _helpFileInfo null.
          _helpFileInfo = new FileInfo((Path.Combine(executableDirectoryName, HelpDirectory, HelpFileName)));
        }
      }
      catch (Exception exception)
      {
        Logger.Error("Help could not be initialized!", exception);
      }
    }

    /// <summary>
    /// This timer is the Windows Forms Timer, since neither System.Threading nor System.Timers is
    /// imported, so its Tick runs on the UI thread.
    /// </summary>
    private void InitializeLoadConfigurationTimer()
    {
      // 25 ms only needs to be long enough to let Shown finish and the form paint before the load
      // runs.
      _loadViewConfigurationTimer = new Timer {Interval = 25};
      // The Tick handler stops the timer before loading, so each Start gives exactly one load.
      _loadViewConfigurationTimer.Tick += loadViewConfigurationTimer_Tick;
    }

    private void InitializeDiagramTreeView()
    {
      // The diagram tree shares the tree image list with the device tree. Index 0 is used for the
      // root and 1 for diagram nodes.
      _diagrammTreeView.ImageList = ImageHandler.TreeViewImageList;

      // register the contextMenuStrip Mouse-Up event for right clicking showing the context menu
      _diagrammTreeView.MouseUp += diagramTreeView_MouseUp;

      // This root is the single top-level node. Diagram nodes are inserted under it and read back
      // from it.
      TreeNodeEx diagramNode = new TreeNodeEx();
      diagramNode.Text = GetResourceValue("Diagrams");
      diagramNode.NodeType = TreeNodeType.Diagrams;
      diagramNode.ImageIndex = 0;
      diagramNode.SelectedImageIndex = 0;

      _diagrammTreeView.BeginUpdate();
      // Root lines stay hidden until the first diagram is added.
      _diagrammTreeView.ShowRootLines = false;
      _diagrammTreeView.Nodes.Add(diagramNode);  
      _diagrammTreeView.EndUpdate();
    }

    /// <summary>
    /// Picks the setup folder, creates it if needed, and sets the default setup file and the schema
    /// file. Any failure is logged and reported, and construction continues.
    /// </summary>
    private void InitializeViewConfigurationFileManager()
    {
      try
      {   
        // initialize ViewConfigurationFileManager

        _viewConfigurationFileManager = Singleton<ViewConfigurationFileManager>.Instance;
        DirectoryInfo measurementConfigDirInfo = Singleton<MeasurementConfigurationFileManager>.Instance.GetConfigurationDirectory();
        // Setups normally live in an "LorvaToSetup" folder next to the measurement configuration.
        // Without write access there, the user's Documents folder is used instead.
        DirectoryInfo viewConfigurationDirectoryInfo = new DirectoryInfo(Path.Combine(measurementConfigDirInfo.FullName, "LorvaToSetup"));
        // Write access is tested on the measurement configuration folder itself, not on its
        // LorvaToSetup subfolder.
        if (!FileDirectoryHelper.CheckDirectoryWriteAccess(measurementConfigDirInfo.FullName))
        {
          viewConfigurationDirectoryInfo = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "LorvaToSetup"));
        }

        if (!viewConfigurationDirectoryInfo.Exists)
        {
          // Creating the folder here means the open and save dialogs always start in an existing
          // directory.
          Directory.CreateDirectory(viewConfigurationDirectoryInfo.FullName);
        }

        _viewConfigurationFileManager.ViewConfigurationDirectoryInfo = viewConfigurationDirectoryInfo;
        // The source file name is used only to build the default setup name below.
        _measurementConfigurationSourceFile = Singleton<MeasurementConfigurationFileManager>.Instance.GetConfigurationSourceFileInfo();
        // The default setup takes the configuration file name up to its first '.'. For example,
        // "Rig.xml" gives "Rig.lorvato".
        _currentViewConfigurationFileInfo = new FileInfo(Path.Combine(viewConfigurationDirectoryInfo.FullName,
                                                                      _measurementConfigurationSourceFile.Name.Split(SplitCharacter)[0] + ".lorvato"));

        FileInfo executableFileInfo = new FileInfo(Assembly.GetEntryAssembly().Location);
        string executableDirectoryName = executableFileInfo.DirectoryName;
        string schemataDirectoryName = Path.Combine(executableDirectoryName, "Schemata");
        // The schema is expected at <exe folder>\Schemata\ViewConfiguration.xsd and is handed to
        // the file manager.
        _viewConfigurationFileManager.ViewConfigurationSchemaFileInfo = new FileInfo((Path.Combine(schemataDirectoryName, "ViewConfiguration.xsd")));
      }
      catch (Exception exception)
      {
        Logger.Error("View configuration file manager could not be initialized!", exception);
        // After this message the constructor continues with the other initialization steps.
        MessageBox.Show(GetResourceValue("MsgBox_Error_InitializationError"), "LorvaTo", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Sets the startup state of the menu: Start/Stop, setup and print entries, plus hiding entries
    /// that have no handlers here.
    /// </summary>
    private void InitializeMenuStrip()
    {  
      startToolStripMenuItem.Visible = true;
      // Start is enabled at startup only when online and when channels are already present.
      startToolStripMenuItem.Enabled = ! _isOfflineModeEnabled && _diagramContainer.ContainsChannels();
      
      // Stop is hidden until a measurement starts. The toggle swaps the visibility of Start and
      // Stop.
      stopToolStripMenuItem.Visible = false;
      stopToolStripSeparator.Visible = false;
      // Print stays off until the container reports diagrams, either through its event or in
      // Shown.
      printToolStripMenuItem.Enabled = false;
      exportToolStripMenuItem.Enabled = false;
      // The old Load, Save and Save As entries of the measurement menu are hidden. The Setup menu
      // carries these functions.
      loadToolStripMenuItem.Visible =  false;
      loadToolStripMenuItem.Enabled = false;
      saveToolStripMenuItem.Visible = false;
      saveToolStripMenuItem.Enabled = false;
      saveAsToolStripMenuItem.Visible = false;
      saveAsToolStripMenuItem.Enabled = false;
      saveAstoolStripSeparator.Enabled = true;
      // New and Save start disabled because nothing has changed yet.
      newSetupToolStripMenuItem.Enabled = false;
      saveSetupToolStripMenuItem.Enabled = false;
      saveAsSetupToolStripMenuItem.Enabled = true;
      scrollModeToolStripMenuItem.Enabled = true;
      timeIntervalToolStripMenuItem.Enabled = true;
      loadToolStripMenuItem.Enabled = true;
      // Load-last is enabled only by later change handlers.
      loadLastViewConfigurationToolStripMenuItem.Enabled = false;
      splitToolStripMenuItem.Enabled = false;
      moveDownToolStripMenuItem.Enabled = false;
      moveUpToolStripMenuItem.Enabled = false;
      // Play, Pause, Goto, Forward, Backward, Zoom and Record are hidden in this form.
      playToolStripMenuItem.Visible = false;
      pauseToolStripMenuItem.Visible = false;
      scrollModeToolStripSeparator.Visible = false;
      gotoToolStripMenuItem.Visible = false;
      gotoToolStripSeparator.Visible = false;
      forwardToolStripMenuItem.Visible = false;
      backwardToolStripMenuItem.Visible = false;
      zoomToolStripSeparator.Visible = false;
      zoomXYToolStripMenuItem.Visible = false;
      zoomTimeToolStripMenuItem.Visible = false;
      recordToolStripMenuItem.Visible = false;
      optionsToolStripMenuItem.Visible = true;
      helpToolStripMenuItem.Visible = true;
    }

    /// <summary>
    /// Start is enabled only when online and when channels exist. Display and print buttons wait
    /// for diagrams.
    /// </summary>
    public void InitializeToolStrip()
    {
      startStopToolStripButton.Enabled = !_isOfflineModeEnabled && _diagramContainer.ContainsChannels();
      showDigitalToolStripButton.Enabled = false;
      showLegendToolStripButton.Enabled = false;
      printToolStripButton.Enabled = false;
      exportToolStripButton.Enabled = false;

    }

    public void InitializeScrollModeComboBox()
    {
      // The combo holds the ValueText values of AvailabeScrollModes. The menu handlers select
      // items from the same dictionary, so the references match.
      _scrollModeToolStripComboBox.Items.AddRange(CommonValues.AvailabeScrollModes.Values.Cast<Object>().ToArray());
    }

    public void InitializeTimeIntervalComboBox()
    {
      // The interval items come from AvailabeTimeIntervals, the same source that
      // SetDiagramsTimeInterval uses to select.
      _timeIntervalToolStripComboBox.Items.AddRange(CommonValues.AvailabeTimeIntervals.Values.Cast<Object>().ToArray());
    }

    public void InitializeTimeModeComboBox()
    {
      // The time-mode items come from AvailabeTimeModes.
      _timeModeToolStripComboBox.Items.AddRange(CommonValues.AvailabeTimeModes.Values.Cast<Object>().ToArray());
    }

    /// <summary>
    /// Builds the context menu for display group nodes in the device tree. Its entries' visibility
    /// is set on each right-click.
    /// </summary>
    private void InitializeDisplayGroupNodePopUpMenu()
    {
      // ContextMenuStrip....
      _displayGroupsNodeContextMenuStrip = new ContextMenuStrip();
      _displayGroupsNodeContextMenuStrip.ImageList = ImageHandler.PopupMenuImageList;

      // ContextMenuStrip   Items....
      // Expand Menu items
      string localizedExpandTitle = _resources.GetString("Expand");
      // The image indexes follow one scheme in every menu built here: 0 add, 1 remove, 2 expand, 3
      // expand all, 4 collapse, 5 edit title, 6 edit comment, 7 display range.
      _displayGroupsExpandToolStripMenuItem = new ToolStripMenuItem(localizedExpandTitle,  ImageHandler.PopupMenuImageList.Images[2], displayGroupNodeExpandToolStripMenuItem_click );

      // ExpandAll Menu items
      string localizedExpandAllTitle = _resources.GetString("ExpandAll");
      _displayGroupsExpandAllToolStripMenuItem = new ToolStripMenuItem(localizedExpandAllTitle, ImageHandler.PopupMenuImageList.Images[3], displayGroupNodeExpandAllToolStripMenuItem_click);

      // Collapse Menu items
      string localizedCollapseTitle = _resources.GetString("Collapse");
      _displayGroupsCollapseToolStripMenuItem = new ToolStripMenuItem(localizedCollapseTitle, ImageHandler.PopupMenuImageList.Images[4], displayGroupCollapseToolStripMenuItem_click);

      // Add all ContextMenu Items...
      _displayGroupsNodeContextMenuStrip.Items.Add(_displayGroupsExpandToolStripMenuItem);
      _displayGroupsNodeContextMenuStrip.Items.Add(_displayGroupsExpandAllToolStripMenuItem);
      _displayGroupsNodeContextMenuStrip.Items.Add(_displayGroupsCollapseToolStripMenuItem);
     }

    /// <summary>
    /// The Devices node menu has the same three entries as the display group menu, each wired to
    /// its own handler.
    /// </summary>
    private void InitializeDevicesNodePopUpMenu()
    {
       // ContextMenuStrip....
      _devicesNodeContextMenuStrip = new ContextMenuStrip();
      _devicesNodeContextMenuStrip.ImageList = ImageHandler.PopupMenuImageList;

      // ContextMenuStrip   Items....
      // Expand Menu items
      string localizedExpandTitle = _resources.GetString("Expand");
      _devicesNodeExpandToolStripMenuItem = new ToolStripMenuItem(localizedExpandTitle, ImageHandler.PopupMenuImageList.Images[2], devicesNodeExpandToolStripMenuItem_click);

      // ExpandAll Menu items
      string localizedExpandAllTitle = _resources.GetString("ExpandAll");
      _devicesNodeExpandAllToolStripMenuItem = new ToolStripMenuItem(localizedExpandAllTitle, ImageHandler.PopupMenuImageList.Images[3], devicesNodeExpandAllToolStripMenuItem_click);

      // Collapse Menu items
      string localizedCollapseTitle = _resources.GetString("Collapse");
      _devicesNodeCollapseToolStripMenuItem = new ToolStripMenuItem(localizedCollapseTitle, ImageHandler.PopupMenuImageList.Images[4], devicesNodeCollapseToolStripMenuItem_click);

      // Add all ContextMenu Items...
      _devicesNodeContextMenuStrip.Items.Add(_devicesNodeExpandToolStripMenuItem);
      _devicesNodeContextMenuStrip.Items.Add(_devicesNodeExpandAllToolStripMenuItem);
      _devicesNodeContextMenuStrip.Items.Add(_devicesNodeCollapseToolStripMenuItem);
    }

    /// <summary>
    /// A device node has no Expand All entry, only Expand and Collapse.
    /// </summary>
    private void InitializeDeviceNodePopUpMenu()
    {
      // ContextMenuStrip...  
      _deviceNodeContextMenuStrip = new ContextMenuStrip();
      _deviceNodeContextMenuStrip.ImageList = ImageHandler.PopupMenuImageList;

      // ContextMenuStrip   Items....
      // Expand Menu items
      string localizedExpandTitle = _resources.GetString("Expand");
      _deviceNodeExpandToolStripMenuItem = new ToolStripMenuItem(localizedExpandTitle, ImageHandler.PopupMenuImageList.Images[2], deviceNodeExpandToolStripMenuItem_click);
 
      // Collapse Menu items
      string localizedCollapseTitle = _resources.GetString("Collapse");
      _deviceNodeCollapseToolStripMenuItem = new ToolStripMenuItem(localizedCollapseTitle, ImageHandler.PopupMenuImageList.Images[4], deviceNodeCollapseToolStripMenuItem_click);

      // Add all ContextMenu Items...
      _deviceNodeContextMenuStrip.Items.Add(_deviceNodeExpandToolStripMenuItem);
      _deviceNodeContextMenuStrip.Items.Add(_deviceNodeCollapseToolStripMenuItem);
    }

    /// <summary>
    /// The Diagrams root menu: add a new diagram, remove all diagrams, and expand or collapse.
    /// </summary>
    private void InitializeDiagramsNodePopUpMenu()
    {
      // ContextMenuStrip
      _diagramsNodeContextMenuStrip = new ContextMenuStrip();
      _diagramsNodeContextMenuStrip.ImageList = ImageHandler.PopupMenuImageList;

      // ContextMenuStrip   Items....
      // Add new Diagram Menu items
      string localizedEditNewDiagramTitle = _resources.GetString("AddNewDiagram");
      _diagramsNodeAddNewDiagramToolStripMenuItem = new ToolStripMenuItem(localizedEditNewDiagramTitle, ImageHandler.PopupMenuImageList.Images[0],
                                                                                     diagramsNodeAddNewDiagramToolStripMenuItem_click);

      // Remopve All Diagrams Menu items
      string localizedRemoveTitle = _resources.GetString("RemoveAllDiagrams");
      // Remove All has no icon.
      _diagramsNodeRemoveAllDiagramsStripMenuItem = new ToolStripMenuItem(localizedRemoveTitle, null, diagramsNodeRemoveAllDiagramsToolStripMenuItem_click);

      // separator line between create/delete and expand/collapse functions
      _diagramsNodeExpandCollapseToolStripSeparator = new ToolStripSeparator();
     
      // Expand Menu items
      string localizedExpandTitle = _resources.GetString("Expand");
      _diagramsNodeExpandToolStripMenuItem = new ToolStripMenuItem(localizedExpandTitle,  ImageHandler.PopupMenuImageList.Images[2], diagramsNodeExpandToolStripMenuItem_click);

      // ExpandAll Menu items
      string localizedExpandAllTitle = _resources.GetString("ExpandAll");
      _diagramsNodeExpandAllToolStripMenuItem = new ToolStripMenuItem(localizedExpandAllTitle, ImageHandler.PopupMenuImageList.Images[3], diagramsNodeExpandAllToolStripMenuItem_click);

      // Collapse Menu items
      string localizedCollapseTitle = _resources.GetString("Collapse");
      _diagramsNodeCollapseToolStripMenuItem = new ToolStripMenuItem(localizedCollapseTitle, ImageHandler.PopupMenuImageList.Images[4], diagramsNodeCollapseToolStripMenuItem_click);

      // Add all ContextMenu Items...
      _diagramsNodeContextMenuStrip.Items.Add(_diagramsNodeAddNewDiagramToolStripMenuItem);
      _diagramsNodeContextMenuStrip.Items.Add(_diagramsNodeRemoveAllDiagramsStripMenuItem);
      _diagramsNodeContextMenuStrip.Items.Add(_diagramsNodeExpandCollapseToolStripSeparator);
      _diagramsNodeContextMenuStrip.Items.Add(_diagramsNodeExpandToolStripMenuItem);
      _diagramsNodeContextMenuStrip.Items.Add(_diagramsNodeExpandAllToolStripMenuItem);
      _diagramsNodeContextMenuStrip.Items.Add(_diagramsNodeCollapseToolStripMenuItem);
    }

    /// <summary>
    /// The diagram node menu: edit title, comment and display range, remove the diagram or all its
    /// channels, and expand or collapse.
    /// </summary>
    private void InitializeDiagramNodePopUpMenu()
    {
      // ContextMenuStrip
      _diagramNodeContextMenuStrip = new ContextMenuStrip();
      _diagramNodeContextMenuStrip.ImageList = ImageHandler.PopupMenuImageList;

      // ContextMenuStrip   Items....
      // Edit Menu items
      string localizedEditTitle = _resources.GetString("EditTitle");
      _diagramNodeEditTitleToolStripMenuItem = new ToolStripMenuItem(localizedEditTitle, ImageHandler.PopupMenuImageList.Images[5], diagramNodeEditTitleToolStripMenuItem_click);

      string localizedEditCommentTitle = _resources.GetString("EditComment");
      _diagramNodeEditCommentToolStripMenuItem = new ToolStripMenuItem(localizedEditCommentTitle, ImageHandler.PopupMenuImageList.Images[6], diagramNodeEditCommentToolStripMenuItem_click);

     // separator line between edit and additional adul functionality
     _diagramNodeEditDisplayRangeToolStripSeparator = new ToolStripSeparator();
      
      string localizedEditDisplayRangeTitle = _resources.GetString("EditDisplayRange");
      // The display range entry is never hidden by the right-click handler, so it is always
      // offered on diagram nodes.
      _diagramNodeEditDisplayRangeToolStripMenuItem = new ToolStripMenuItem(localizedEditDisplayRangeTitle, ImageHandler.PopupMenuImageList.Images[7],
                                                                      diagramNodeEditDisplayRangeToolStripMenuItem_click);

      // separator line between edit and remove functionality
      _diagramNodeDeleteToolStripSeparator = new ToolStripSeparator();

      // ContextMenuStrip   Items....
      // Remove Menu items
      string localizedCutTitle = _resources.GetString("Remove");
      _diagramNodeDeleteToolStripMenuItem = new ToolStripMenuItem(localizedCutTitle, ImageHandler.PopupMenuImageList.Images[1], diagramNodeDeleteToolStripMenuItem_click);

      string localizedRemoveAllChannelsTitle = _resources.GetString("RemoveAllChannels");
      _diagramNodeDeleteAllChannelsToolStripMenuItem = new ToolStripMenuItem(localizedRemoveAllChannelsTitle, null, diagramNodeDeleteAllChannelsToolStripMenuItem_click);

      // separator line between edit and additional adul functionality
      _diagramNodeExpandCollapseToolStripSeparator = new ToolStripSeparator();

      // Expand Menu items
      string localizedExpandTitle = _resources.GetString("Expand");
      _diagramNodeExpandToolStripMenuItem = new ToolStripMenuItem(localizedExpandTitle, ImageHandler.PopupMenuImageList.Images[2], diagramNodeExpandToolStripMenuItem_click);

      // Collapse Menu items
      string localizedCollapseTitle = _resources.GetString("Collapse");
      _diagramNodeCollapseToolStripMenuItem = new ToolStripMenuItem(localizedCollapseTitle, ImageHandler.PopupMenuImageList.Images[4], diagramNodeCollapseToolStripMenuItem_click);
      
      // Add all ContextMenu Items...
      _diagramNodeContextMenuStrip.Items.Add(_diagramNodeEditTitleToolStripMenuItem);
      _diagramNodeContextMenuStrip.Items.Add(_diagramNodeEditCommentToolStripMenuItem);
      _diagramNodeContextMenuStrip.Items.Add(_diagramNodeEditDisplayRangeToolStripSeparator);
      _diagramNodeContextMenuStrip.Items.Add(_diagramNodeEditDisplayRangeToolStripMenuItem);
      _diagramNodeContextMenuStrip.Items.Add(_diagramNodeDeleteToolStripSeparator);
      _diagramNodeContextMenuStrip.Items.Add(_diagramNodeDeleteToolStripMenuItem);
      _diagramNodeContextMenuStrip.Items.Add(_diagramNodeDeleteAllChannelsToolStripMenuItem);
      _diagramNodeContextMenuStrip.Items.Add(_diagramNodeExpandCollapseToolStripSeparator);
      _diagramNodeContextMenuStrip.Items.Add(_diagramNodeExpandToolStripMenuItem);
      _diagramNodeContextMenuStrip.Items.Add(_diagramNodeCollapseToolStripMenuItem);
    }

    /// <summary>
    /// The channel node menu in the diagram tree holds only Remove.
    /// </summary>
    private void InitializeChannelNodePopUpMenu()
    {
      // ContextMenuStrip
      _channelNodeContextMenuStrip = new ContextMenuStrip();
      _channelNodeContextMenuStrip.ImageList = ImageHandler.PopupMenuImageList;

      // ContextMenuStrip   Items....
      // Remove Menu items
      string localizedCutTitle = _resources.GetString("Remove");
      _channelNodeDeleteToolStripMenuItem = new ToolStripMenuItem(localizedCutTitle, ImageHandler.PopupMenuImageList.Images[1], channelNodeDeleteToolStripMenuItem_click);

      // Add all ContextMenu Items...
      _channelNodeContextMenuStrip.Items.Add(_channelNodeDeleteToolStripMenuItem);
    }
     
    /// <summary>
    /// Decides _isOfflineModeEnabled from the license and from the adapter of the first measurement
    /// configuration item. Each reason for offline mode shows its own warning.
    /// </summary>
    private void ApplyOfflineMode()
    {
      // Items[0] is accessed directly; an empty item list throws here, inside the constructor.
      MeasurementConfigurationType measurementConfigurationType = Singleton<MeasurementConfigurationFileManager>.Instance.MeasurementConfiguration;
      // Only the first configuration item decides the adapter. Both casts are tried because it can
      // be a CAN bus or a gateway.
      CanBusType testCanBusType = measurementConfigurationType.Items[0] as CanBusType;
      XCPGatewayType xcpGWy = measurementConfigurationType.Items[0] as XCPGatewayType;

      // check first license ! 
      if (! AppLicClr.Instance.IsLicensed(Guid))
      {
        // Without a license the adapter checks are skipped entirely.
        _isOfflineModeEnabled = true;
        MessageBox.Show(Resources.LorvaToStartOnlyOffLine_NoLicense,
                        "LorvaTo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      // The licensed features are the names the adapter is matched against.
      IList<Feature> features = AppLicClr.Instance.Features;
      // Both flags start true, so a first item that is neither a CAN bus nor a gateway also forces
      // offline mode.
      bool adapterIsNotUsed = true;
      bool adapterIsNotSupported = true;
      if (testCanBusType != null)
      {
        adapterIsNotSupported = !IsAdapterSupported(testCanBusType.AdapterIdentification.Name, features);
        // The adapter counts as unused when its library is reported as "UnknownLibrary", compared
        // case-insensitively.
        adapterIsNotUsed = string.Equals(testCanBusType.AdapterIdentification.Library.ToString(), "UnknownLibrary", StringComparison.OrdinalIgnoreCase);
      }

      // A gateway item replaces any result from the CAN bus check, though a single item can only
      // match one of the two casts.
      if(xcpGWy != null)
      {
        adapterIsNotSupported = !IsAdapterSupported(xcpGWy.AdapterIdentification.Name, features);
        adapterIsNotUsed = string.Equals(xcpGWy.AdapterIdentification.Library.ToString(), "UnknownLibrary", StringComparison.OrdinalIgnoreCase);
      }
 
      // Either condition alone is enough for offline mode.
      if (adapterIsNotUsed || adapterIsNotSupported)
      {
        _isOfflineModeEnabled = true;
        MessageBox.Show(Resources.LorvaToStartOnlyOffLine_AdapterNotSupported, "LorvaTo", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }

    /// <summary>
    /// Returns true on the first feature whose name starts the adapter name, and false for an empty
    /// feature list.
    /// </summary>
    private bool IsAdapterSupported(string usedAdapter, IList<Feature> features)
    {
      foreach (Feature feature in features)
      {
        // This is a prefix match. An adapter whose name starts with a licensed feature name counts
        // as supported. StartsWith here is culture-sensitive.
        if (usedAdapter.StartsWith(feature.Name))
        {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Applies the stored defaults through the SetDiagrams* methods. Their combo updates raise
    /// SettingChanged, which changes nothing while no diagrams exist.
    /// </summary>
    private void ApplyDefaultSettings()
    {
      LorvaToSettings lorvaToSettings = Singleton<LorvaToSettingsManager>.Instance.GetLorvaToSettings();
      SetDiagramsScrollMode(lorvaToSettings.ScrollMode);
      SetDiagramsTimeInterval(lorvaToSettings.TimeInterval);
      SetDiagramsTimeMode(lorvaToSettings.TimeMode);
      SetDiagramsEnableDisableDigitalDisplay(lorvaToSettings.ShowDigitalDisplay);
      SetDiagramsEnableDisableLegend(lorvaToSettings.ShowLegend);
    }

    /// <summary>
    /// Applies the settings stored in a setup file. The uint values are cast through int into their
    /// enums.
    /// </summary>
    private void ApplyConfigurationSettings(ViewConfigurationType viewConfiguration)
    {
      SetDiagramsScrollMode((ScrollModeType) (int) viewConfiguration.Diagrams.ScrollMode);
      SetDiagramsTimeInterval((TimeIntervalType) (int) viewConfiguration.Diagrams.TimeInterval);
      SetDiagramsTimeMode((TimeModeType) (int) viewConfiguration.Diagrams.TimeMode);
      SetDiagramsEnableDisableDigitalDisplay(viewConfiguration.Diagrams.ShowDigitalDisplay);
      SetDiagramsEnableDisableLegend(viewConfiguration.Diagrams.ShowLegend);
    }

    /// <summary>
    /// Builds the device tree from the measurement configuration and expands it fully.
    /// </summary>
    private void CreateChannelTree()
    {
      // The image maps must be built before the tree, so the new nodes can use the images.
      ImageHandler.InitializeImageMaps(Singleton<MeasurementConfigurationFileManager>.Instance.MeasurementConfiguration);
      _deviceTreeView.ImageList = ImageHandler.TreeViewImageList;
      TreeNodeEx rootNode = Singleton<DeviceTreeBuilder>.Instance.BuildTree(Singleton<MeasurementConfigurationFileManager>.Instance.MeasurementConfiguration);
      _deviceTreeView.BeginUpdate();
      _deviceTreeView.Nodes.Add(rootNode);
      rootNode.ExpandAll();
      _deviceTreeView.EndUpdate();
    }

    /// <summary>
    /// Builds diagrams and channel nodes from a setup's diagram list, then registers all consumers
    /// and recordings with the controller in one pass each.
    /// </summary>
    private void CreateView(DiagramType[] diagrams)
    {
      DiagramControl diagramControl;
      // One entry per created diagram, holding the delivery parameters of its channels.
      Dictionary<IDiagramDataUpdatable, List<DataDeliveryParameter>> diagramConsumerMap = new Dictionary<IDiagramDataUpdatable, List<DataDeliveryParameter>>();
      HashSet<string> physicalChannelIds = new HashSet<string>();
      // Diagrams are created in reverse order. Each new tree node is inserted at index 0 (see
      // InsertDiagramTreeNode), so reversing restores the file's order in the tree.
      foreach (DiagramType diagramType in diagrams.Reverse())
      {
        // new logic to identify diagrams without a single channel!
        bool hasChannelAssigned = false;
        // A null channel array and an empty one both leave hasChannelAssigned false, which hides
        // the legend on that diagram.
        if (diagramType.Channel != null )
        {
          // diagramType.Channel is assigned - check if assignment contains elements!
          hasChannelAssigned = diagramType.Channel.Any();
        }

        if (diagramType.MinimumDisplayRangeSpecified && diagramType.MaximumDisplayRangeSpecified)
        {
          // Stored display ranges are used only when both the minimum and the maximum are
          // specified. Otherwise the defaults 0.0 to 10.0 apply.
          diagramControl = AddNewDiagram(diagramType.Name, diagramType.Comment, diagramType.MinimumDisplayRange, diagramType.MaximumDisplayRange,
                                         hasChannelAssigned);
        }
        else
        {
          diagramControl = AddNewDiagram(diagramType.Name, diagramType.Comment, DefaultMinimumDisplayValue, DefaultMaximumDisplayValue,
                                         hasChannelAssigned);
        }

        // The container is full: AddNewDiagram has told the user, and the diagrams built so far
        // are registered below.
        if (diagramControl == null)
        {
          // Diagrams after the limit are skipped, but the ones built so far are still registered.
          break;
        }

        // Every diagram gets a consumer entry, even without channels, so the map passed to
        // RegisterConsumers covers all created diagrams.
        diagramConsumerMap.Add(diagramControl, new List<DataDeliveryParameter>());
        if (diagramType.Channel != null)
        {
          foreach (ChannelType channel in diagramType.Channel )
          {
            // The channel id must exist in the current measurement configuration, otherwise the
            // indexer throws. LoadViewConfiguration filters files through ViewConfigurationChecker
            // first.
            ChannelBaseType channelBaseType = _currentMeasurementConfigurationChannels[channel.ChannelId];
            // AddChannel returns the delivery parameter the controller needs for this channel.
            DataDeliveryParameter dataDeliveryParameter = diagramControl.AddChannel(channelBaseType);
            // The diagram's tree node is found through the reverse map, which
            // InsertDiagramTreeNode has just filled.
            TreeNode diagramNode = _diagramTreeNodeMap[diagramControl];
            _diagrammTreeView.BeginUpdate();
            diagramNode.Nodes.Add(DeviceTreeBuilder.CreateChannelNode(channelBaseType));
            _diagrammTreeView.EndUpdate();
            diagramConsumerMap[diagramControl].Add(dataDeliveryParameter);
            // This is a HashSet, so a channel shown in several diagrams is registered for
            // recording only once.
            physicalChannelIds.Add(channel.ChannelId);
          }

          if(diagramType.MinimumDisplayRangeSpecified && diagramType.MaximumDisplayRangeSpecified) 
          {
            // The stored range is set once more after the channels are added, so it is the range
            // the control ends with.
            diagramControl.MinimumDisplayRange = diagramType.MinimumDisplayRange;
            diagramControl.MaximumDisplayRange = diagramType.MaximumDisplayRange;
          }
        }
      }
      // Recordings and consumers are registered once, after all diagrams are built, rather than
      // per channel.
      Singleton<DiagramController>.Instance.RegisterDataRecordings(physicalChannelIds);
      Singleton<DiagramController>.Instance.RegisterConsumers(diagramConsumerMap);
      // Numbering for untitled diagrams continues after the loaded ones. For example, 3 loaded
      // diagrams make the next default title use suffix 4.
      _diagramSuffix = diagrams.Length + 1;
    }

    /// <summary>
    /// Creates a diagram with the current shared settings, adds it to the container and inserts its
    /// tree node. Returns null when the container is full.
    /// </summary>
    public DiagramControl AddNewDiagram(string diagramTitle, string diagramComment, double minimumDisplayValue, double maximumDisplayValue, bool hasChannels)
    {
      DiagramControl diagramControl;
      try
      {
        // A new diagram takes its scroll, time and display settings from the shared static state,
        // so it matches the diagrams already shown.
        diagramControl = new DiagramControl(Singleton<DiagramController>.Instance)
                      {
                        TimeInterval = timeInterval,
                        ScrollMode = scrollMode,
                        TimeMode = timeMode,
                        EnableDigitalDisplay = enableDigitalDisplay,
                        ShowLegend = showLegend && hasChannels, // design decision: legend should be only visible when channels are assigned. (shield units, eng units, ...)
                        Dock = DockStyle.Top,
                        MinimumDisplayRange = minimumDisplayValue,
                        MaximumDisplayRange = maximumDisplayValue
                      };

        // A null title means an untitled diagram that gets the resource prefix plus a counter. A
        // non-null title, even an empty one, is used verbatim.
        if (diagramTitle != null)
        {
          // A given title is used as is, and the chart title gets no unit here.
          diagramControl.DiagramText = diagramTitle;
          diagramControl.DiagramComment = diagramComment;
          diagramControl.Chart.Title.Text = diagramTitle;
        }
        else
        {
          // For example, with a prefix of "Diagram" and _diagramSuffix 3, the text is "Diagram3",
          // with no space added.
          diagramControl.DiagramText = DiagramTitlePräfix + _diagramSuffix;
          diagramControl.DiagramComment = string.Empty;
          diagramControl.Chart.Title.Text = DiagramTitlePräfix + _diagramSuffix;
        }

        // The container may throw MaximumDiagramCountReachedException here. In that case no tree
        // node or map entry is created, and the method returns null.
        _diagramContainer.AddDiagramControl(diagramControl);

        // The Diagrams root always exists, so this condition holds and root lines turn on with the
        // first diagram.
        if (_diagrammTreeView.Nodes.Count > 0)
        {
          _diagrammTreeView.BeginUpdate();
          _diagrammTreeView.ShowRootLines = true;
          _diagrammTreeView.EndUpdate();
        }

        // The node is inserted only after the container accepted the control, so the maps never
        // hold a rejected control.
        InsertDiagramTreeNode(diagramControl);

        // The counter advances only for generated titles, so loading named diagrams does not
        // consume numbers.
        if (diagramTitle == null)
        {
          _diagramSuffix += 1;
        }
      }
      catch (MaximumDiagramCountReachedException)
      {   
        string message = GetResourceValue("MsgBox_Error_MaxDiagCount") ;
        string title = GetResourceValue("MsgBox_Error_AddNewDiagram");
        // The form is the owner of this message.
        MessageBox.Show(this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        // Callers receive null when the limit is reached. CreateView then stops building
        // diagrams.
        diagramControl = null;
      }

      // Either the new control or null.
      return diagramControl;
    }

    /// <summary>
    /// Creates the tree node for a diagram, copying its title, comment and range, and records the
    /// pair in both maps.
    /// </summary>
    private void InsertDiagramTreeNode(DiagramControl diagramControl)
    {
      // Diagram root node
      TreeNode diagramsNode = _diagrammTreeView.Nodes[0];

      // new diagram node
      TreeNodeEx diagramTreeNode = new TreeNodeEx();
      // The node shows the chart title that AddNewDiagram has already set.
      diagramTreeNode.Text = diagramControl.Chart.Title.Text;
      diagramTreeNode.NodeType = TreeNodeType.Diagram;
      diagramTreeNode.NodeComment = diagramControl.DiagramComment;
      diagramTreeNode.ImageIndex = 1;
      diagramTreeNode.SelectedImageIndex = 1;
      diagramTreeNode.MinimumDisplayRange = diagramControl.MinimumDisplayRange;
      diagramTreeNode.MaximumDisplayRange = diagramControl.MaximumDisplayRange;

      // insert and expand new diagram node
      _diagrammTreeView.BeginUpdate();
      // New diagram nodes always go to the top of the Diagrams root node, which is why CreateView
      // walks the file list in reverse.
      diagramsNode.Nodes.Insert(0, diagramTreeNode);
      // The root and the new node are expanded, so the new diagram and its later channels are
      // visible at once.
      diagramsNode.Expand();
      diagramTreeNode.Expand();
      _diagrammTreeView.EndUpdate();

      // update treeNodeDiagramMap
      _treeNodeDiagramMap.Add(diagramTreeNode, diagramControl);
      _diagramTreeNodeMap.Add(diagramControl, diagramTreeNode);
    }

    /// <summary>
    /// Deletes one diagram after a Yes/No prompt. Any error is logged and reported, and the tree
    /// and maps may then be partly updated.
    /// </summary>
    private void DeleteDiagram(DiagramControl diagramControl)
    {
      try
      {
        // An empty format string is used if the resource is missing, so the message can come out
        // blank. The message names the diagram and its number of channels.
        string messageWithChannels = string.Format(GetResourceValue("MsgBox_Error_DeleteDiagramWithChs") ?? "", diagramControl.DiagramText, diagramControl.DiagramProperties.ChannelPropertiesMap.Count);
        // This message is used when the diagram has no channels.
        string messageWithoutChannels = string.Format(GetResourceValue("MsgBox_Error_DeleteDiagram"), diagramControl.DiagramText);
        string message = diagramControl.HasChannels ? (messageWithChannels) : (messageWithoutChannels);
        string title = GetResourceValue("MsgBox_Error_DeleteDiagramTitle");
        // No is the default, so a stray Enter keeps the diagram.
        DialogResult dialogResult = MessageBox.Show(this, message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

        if (dialogResult != DialogResult.Yes)
        {
          return;
        }

        // Channels are unregistered first, without a second prompt, because the user has already
        // confirmed deleting the diagram.
        if (diagramControl.HasChannels)
        {
          // Without askUser there is no second prompt. The call also clears the diagram's channel
          // nodes.
          DeleteDiagramChannels(diagramControl, false);
        }
        else
        {
          // A diagram without channels is still registered with the controller.
          Singleton<DiagramController>.Instance.UnregisterConsumers(new Dictionary<int, List<int>>(1) {{diagramControl.DiagramId, new List<int>()}});
        }

        // The node must leave the tree and both maps before the container removal. Container
        // events may fire during removal and read these maps.
        TreeNode diagramTreeNode = _diagramTreeNodeMap[diagramControl];
        // Removing the node also drops its channel child nodes from the tree.
        diagramTreeNode.Remove();
        _diagramTreeNodeMap.Remove(diagramControl);
        _treeNodeDiagramMap.Remove(diagramTreeNode);

        // Removing the last diagram raises the container's no-diagrams event, which resets the
        // state and the controls.
        _diagramContainer.RemoveDiagramControl(diagramControl);

        // Numbering restarts only if this was the last diagram.
        ResetDiagramSuffix();

        // Disposal comes last, after the control has left the container and the maps.
        if (! diagramControl.IsDisposed)
        {
          diagramControl.Dispose();
        }
      }
      catch (Exception exception)
      {
        Logger.Error("Deleting diagram failed! ", exception);
        // The error message names the diagram.
        string message = string.Format(GetResourceValue("MsgBox_Error_DeletingDiagram_Failed"), diagramControl.DiagramText);
        string title = GetResourceValue("MsgBox_Error_DeleteDiagramTitle");
        MessageBox.Show(this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    /// <summary>
    /// Removes many diagrams with one combined unregister call. Callers pass a copy of the map
    /// values, so removing map entries inside the loop is allowed.
    /// </summary>
    private void DeleteDiagrams(IReadOnlyCollection<DiagramControl> diagramControls, bool askUser)
    {
      // The map is keyed by DiagramId. Add throws if two controls share an id.
      Dictionary<int, List<int>> diagramIdChannelPropertyIdMap = new Dictionary<int, List<int>>(diagramControls.Count);
      // Channel ids are collected into a set, so a channel shown in several diagrams is
      // unregistered once.
      HashSet<string> physicalChannelIds = new HashSet<string>();
      try
      {
        // Without askUser the deletion runs silently, and failures are only logged. This is used
        // when replacing the whole view during New, Load and Load-last.
        if (askUser)
        {
          string messageWithChannels = GetResourceValue("MsgBox_Error_DeleteAllDigs_AllChs");
          string messageWithOutChannels = GetResourceValue("MsgBox_Error_DeleteAllDigs");
          // The message mentions channels only when the container holds any.
          string message = _diagramContainer.ContainsChannels() ? messageWithChannels : messageWithOutChannels;
          string title = GetResourceValue("MsgBox_Error_DeleteAllDigs");
          // No is the default here as well, and the message names channels only when the container
          // holds any.
          DialogResult dialogResult = MessageBox.Show(this, message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
          if (dialogResult != DialogResult.Yes)
          {
            return;
          }
        }

        foreach (DiagramControl diagramControl in diagramControls)
        {
          DiagramProperties diagramProperties = diagramControl.DiagramProperties;
          List<int> channelViewIds = new List<int>(diagramProperties.ChannelPropertiesMap.Values.Count);
          // Each diagram's channel view ids go into the map under its DiagramId.
          channelViewIds.AddRange(from ChannelProperties channelProperties in diagramProperties.ChannelPropertiesMap.Values
                                  select channelProperties.ChannelViewId);
          diagramIdChannelPropertyIdMap.Add(diagramControl.DiagramId, channelViewIds);
          List<string> physicalChannelIdList = new List<string>();
          physicalChannelIdList.AddRange(from ChannelProperties channelProperties in diagramProperties.ChannelPropertiesMap.Values
                                         select channelProperties.ChannelType.ChannelId);
          // UnionWith adds only the ids not already in the set.
          physicalChannelIds.UnionWith(physicalChannelIdList);

          TreeNode diagramTreeNode = _diagramTreeNodeMap[diagramControl];
          diagramTreeNode.Remove();
          _diagramTreeNodeMap.Remove(diagramControl);
          _treeNodeDiagramMap.Remove(diagramTreeNode);
          // The container removal is done for every diagram before any controller call.
          _diagramContainer.RemoveDiagramControl(diagramControl);
        }

        // Unregistering happens once, after every diagram has left the tree, the maps and the
        // container.
        Singleton<DiagramController>.Instance.UnregisterConsumers(diagramIdChannelPropertyIdMap);
        Singleton<DiagramController>.Instance.UnregisterDataRecordings(physicalChannelIds);

        // Only controls that are still alive are disposed, so one that was disposed elsewhere is
        // not disposed twice.
        foreach (DiagramControl diagramControl in diagramControls.Where(diagramControl => !diagramControl.IsDisposed))
        {
          diagramControl.Dispose();
        }

         // After a full delete the container is empty, so numbering restarts at 1.
         ResetDiagramSuffix();
      }
      catch (Exception exception)
      {
        // Failures are always logged. Only a user-requested delete also shows a message.
        Logger.Error("Deleting diagrams failed!", exception);
        if (askUser)
        {
          string message = GetResourceValue("MsgBox_Error_DeleteDigFailed");
          string title = GetResourceValue("MsgBox_Error_DeleteDiagramTitle");
          MessageBox.Show(this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
    }

    /// <summary>
    /// Removes every channel from one diagram, unregisters them and clears the channel nodes,
    /// keeping the diagram itself.
    /// </summary>
    private void DeleteDiagramChannels(DiagramControl diagramControl, bool askUser)
    {
      try
      {
        if (askUser)
        {
          // The prompt names the diagram.
          string message = string.Format(GetResourceValue("MsgBox_Error_DeleteAllChsInDiagram"), diagramControl.DiagramText);
          string title = GetResourceValue("MsgBox_Error_DeleteAllChsInDiagramTitle");
          DialogResult dialogResult = MessageBox.Show(this, message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
          if (dialogResult != DialogResult.Yes)
          {
            return;
          }
        }

        // The key list is copied before RemoveChannels, so that call can change the control's map
        // while this list stays valid for the second unregister call.
        List<string> channelIds = diagramControl.PhysicalChannelConsumerMap.Keys.ToList();
        // RemoveChannels takes the list of physical channel ids and returns the consumer entry to
        // unregister.
        KeyValuePair<int, List<int>> unregisterConsumers = diagramControl.RemoveChannels(channelIds);
        Singleton<DiagramController>.Instance.UnregisterConsumers(new Dictionary<int, List<int>>(1) {{unregisterConsumers.Key, unregisterConsumers.Value}});
        // Recordings are unregistered by the same physical channel ids.
        Singleton<DiagramController>.Instance.UnregisterDataRecordings(channelIds);
        // Only the channel child nodes are cleared. The diagram node and its map entries stay.
        _diagramTreeNodeMap[diagramControl].Nodes.Clear();
      }
      catch (Exception exception)
      {
        Logger.Error("Unregistering of channels failed!", exception);
        if (askUser)
        {
          // The failure message names the diagram.
          string message = string.Format(GetResourceValue("MsgBox_Error_DeleteAllChsInDiagramFailed"), diagramControl.DiagramText);
          string title = GetResourceValue("MsgBox_Error_DeleteAllChsInDiagramTitle");
          MessageBox.Show(this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
    }

    /// <summary>
    /// Loads a setup file, checks it against the current measurement configuration, and builds the
    /// view for a full or partial match. Every outcome sets _currentViewConfigurationState.
    /// </summary>
    private void LoadViewConfiguration(FileSystemInfo viewConfigurationFileInfo)
    {
      try
      {
        Logger.DebugFormat("Trying to load view configuration '{0}'", viewConfigurationFileInfo.FullName);
        // The title shows the file name before loading, so it stays even if the load fails.
        Text = viewConfigurationFileInfo.Name;
        // Container, channel and range events are detached while the file loads. Otherwise each
        // diagram and channel created by CreateView would mark the setup Modified and enable Save.
        EnableContainerAndDiagramControlEvents(false);
        // Combo box handlers are detached as well, because ApplyConfigurationSettings sets
        // SelectedItem and would otherwise raise SettingChanged.
        EnableSettingEvents(false);
        // The file manager parses the file; a missing file throws FileNotFoundException.
        ViewConfigurationType viewConfiguration = _viewConfigurationFileManager.LoadViewConfiguration(viewConfigurationFileInfo);
        // The checker compares the file with the measurement configuration and returns a match
        // state, a valid subset and the unmatched channel names.
        ViewConfigurationChecker.ViewConfigurationCheckResult viewConfigurationCheckResult = ViewConfigurationChecker.CheckViewConfiguration(Singleton<MeasurementConfigurationFileManager>.Instance.MeasurementConfiguration, viewConfiguration);
        switch (viewConfigurationCheckResult.CheckState)
        {
          // No diagrams are built when nothing matches.
          case ViewConfigurationChecker.ViewConfigurationCheckState.No_Matching:
              {
                string localizedTitle = GetResourceValue("MsgBox_Error_SetupLoadTitle");
                string message = string.Format(GetResourceValue("MsgBox_Error_SetupNotLoaded"));
                MessageBox.Show(this, message, localizedTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The setup counts as New, so the finally block applies default settings.
                _currentViewConfigurationState = ViewConfigurationState.New;
                // When nothing matches, the file is left alone and a fresh unused name is chosen,
                // so a later save cannot overwrite the unusable setup.
                _currentViewConfigurationFileInfo = GetNextFreeNewFileInfo(ViewConfigurationFileManager.NewLorvaToSetupName);
                Text = _currentViewConfigurationFileInfo.Name;
              }
            break;
          
          case ViewConfigurationChecker.ViewConfigurationCheckState.Partial_Matching:
              {
                // Only the valid subset's settings and diagrams are applied.
                ApplyConfigurationSettings(viewConfigurationCheckResult.ValidViewConfiguration);
                // For a partial match, only the diagrams the checker kept are built. The setup is
                // marked Modified_By_Application, since the view differs from the file.
                CreateView(viewConfigurationCheckResult.ValidViewConfiguration.Diagrams.Diagram);
                // The dialog lists the channel names that were dropped.
                _nonMatchingChannelDialog.SetNonMatchingChannelNames(viewConfigurationCheckResult.NonMatchingChannelNames);
                // The dialog is modal and has no owner window.
                _nonMatchingChannelDialog.ShowDialog();
                _currentViewConfigurationState = ViewConfigurationState.Modified_By_Application;
                // New becomes available because the view now holds a loaded setup.
                newSetupToolStripMenuItem.Enabled = true;
              }
            break;

          case ViewConfigurationChecker.ViewConfigurationCheckState.Total_Matching:
            {
              // Settings come from the checker's valid configuration, while the diagrams come from
              // the file itself.
              ApplyConfigurationSettings(viewConfigurationCheckResult.ValidViewConfiguration);
              // For a full match, the original diagram list is built, and the setup counts as
              // Existent, matching its file.
              CreateView(viewConfiguration.Diagrams.Diagram);
              _currentViewConfigurationState = ViewConfigurationState.Existent;
              newSetupToolStripMenuItem.Enabled = true;
            }
            break;
        }
        // Once a load has run, the "load last" entry stays off until an edit enables it again.
        loadLastViewConfigurationToolStripMenuItem.Enabled = false;
      }
      catch (MeasureDataProviderErrorException exception)
      {
        // The provider's error text goes into the log.
        Logger.ErrorFormat("Loading view configuration '{0}' failed! - {1}", viewConfigurationFileInfo.FullName, exception.Error());
        string localizedTitle = GetResourceValue("MsgBox_Error_SetupLoadTitle");
        string message = string.Format(GetResourceValue("MsgBox_Error_ViewSetupCountNotBeLoaded"), viewConfigurationFileInfo.FullName);
        MessageBox.Show(this, message, localizedTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        // This path leaves the menu entries as they are and only sets New.
        _currentViewConfigurationState = ViewConfigurationState.New;
      }
      catch (FileNotFoundException exception)
      {
        // A missing file is expected on first start for a measurement configuration. It is only
        // logged, with no message box, and the view starts as New.
        _currentViewConfigurationState = ViewConfigurationState.New;
        // New stays disabled because the view already counts as new.
        newSetupToolStripMenuItem.Enabled = false;
        Logger.ErrorFormat("Loading view configuration '{0}' failed! {1}", viewConfigurationFileInfo.FullName, exception);
      }
      catch (InvalidOperationException exception)
      {
          {
            string localizedTitle = GetResourceValue("MsgBox_Error_SetupLoadTitle");
            // The message uses the name of the current setup file.
            string message = string.Format(GetResourceValue("MsgBox_Error_ViewSetupNotValid"), _currentViewConfigurationFileInfo.Name);
            MessageBox.Show(this, message, localizedTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
        // A file that fails validation is treated like a missing one: the state is New and
        // defaults are applied.
        _currentViewConfigurationState = ViewConfigurationState.New;
        newSetupToolStripMenuItem.Enabled = false;
        Logger.ErrorFormat("Loading view configuration '{0}' failed! {1}", viewConfigurationFileInfo.FullName, exception);
      }
      catch (ContentModifiedByUserException exception)
      {
          {
            string localizedTitle = GetResourceValue("MsgBox_Error_SetupLoadTitle");
            // This message reports a file whose content was changed outside the application.
            string message = string.Format(GetResourceValue("MsgBox_Error_ViewSetupModifiedOutside"), _currentViewConfigurationFileInfo.Name);
            MessageBox.Show(this, message, localizedTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
        _currentViewConfigurationState = ViewConfigurationState.New;
        newSetupToolStripMenuItem.Enabled = false;
        Logger.ErrorFormat("Loading view configuration '{0}' failed! {1}", viewConfigurationFileInfo.FullName, exception);
      }
      finally
      {
        // Default settings are applied only when the load ended in the New state. A loaded setup
        // keeps its own settings.
        if (_currentViewConfigurationState == ViewConfigurationState.New)
        {
          ApplyDefaultSettings();
        }
        // Events are always re-attached, even after a failure, so later edits are tracked again.
        EnableContainerAndDiagramControlEvents(true);
        // The combo handlers go back on; defaults applied above were set while they were off.
        EnableSettingEvents(true);
      }
    }

   
    /// <summary>
    /// Builds a PDF of all diagrams with document information from the settings, saves it to the
    /// PDF folder and opens it.
    /// </summary>
    private void CreateAndShowPDFDocument()
    {
      LorvaToSettings LorvaToSettings = Singleton<LorvaToSettingsManager>.Instance.GetLorvaToSettings();
      // The PDF folder comes from the stored settings.
      DirectoryInfo pdfDirectoryInfo = new DirectoryInfo(LorvaToSettings.PDFDirectory);
      FileInfo pdfDocumentFileInfo = BuildPDFDocumentFileInfo(pdfDirectoryInfo);

      // Every diagram in the container is printed.
      List<DiagramControl> diagramControls = _diagramContainer.GetDiagramControls();
      DocumentInformation documentInformation = DocumentInformationBuilder.BuildDocumentInformation(LorvaToSettings);
      // The measurement start and the time mode are passed along for the document's time data.
      DocumentData documentData = DocumentDataBuilder.BuildDocumentData(diagramControls, Singleton<DiagramController>.Instance.MeasurementStart,
                                                                        timeMode, documentInformation);
      try
      {
        // Create, save and show run in one chain. Only PDFDocumentManagerException is caught here.
        PDFDocumentManager.ShowPDFDocument(PDFDocumentManager.SavePDFDocument(PDFDocumentManager.CreatePDFDocument(documentData), pdfDocumentFileInfo));
      }
      catch (PDFDocumentManagerException exception)
      {
        Logger.Error("Creating and showing PDF document failed!", exception);
        // The exception carries its own localized message.
        string message = exception.PdfManagerError.GetLocalizedString();
        string title = GetResourceValue("PrintDocument");
        MessageBox.Show(this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    #endregion 

    /// <summary>
    /// Reads a string from the project resources in the current UI culture.
    /// ResourceManager.GetString returns null for a missing key.
    /// </summary>
    public static string GetResourceValue(string resourceKey)
    {
      return Resources.ResourceManager.GetString(resourceKey);
    }

    /// <summary>
    /// Returns a .lorvato file in the setup folder that does not exist yet, based on the given
    /// name.
    /// </summary>
    private FileInfo GetNextFreeNewFileInfo(string fileName)
    {
      // The name is resolved inside the view configuration directory, which
      // InitializeViewConfigurationFileManager must have set.
      FileInfo retValue = new FileInfo(Path.Combine(_viewConfigurationFileManager.ViewConfigurationDirectoryInfo.FullName, fileName));

      // If the plain name is free, it is returned unchanged with no counter.
      if (! retValue.Exists)
      {
        return retValue;
      }

      // Without a parent directory there is nothing to probe, so the taken name is returned as is.
      if (retValue.Directory == null)
      {
        return retValue;
      }

      // Every numbered candidate is placed in the same folder as the first one.
      string newDirName = retValue.Directory.FullName;
      // The first numbered name uses (1).
      int usageCount = 1;

      // The counter starts at 1 and rises until a name is free. For example, if "NewSetup.lorvato"
      // and "NewSetup(1).lorvato" both exist, the result is "NewSetup(2).lorvato".
      do
      {
        // The shared builder is cleared on every pass, because each candidate name is built from
        // scratch.
        _stringBuilder.Clear();

        // Only the part before the first '.' is kept. For example, "Setup.v2.lorvato" becomes
        // "Setup", so any further dots in the name are lost.
        string newFileName = retValue.Name.Split(SplitCharacter)[0];
        // A trailing "(n)" is stripped before the new counter is appended. For example, "Setup(1)"
        // becomes "Setup", then "Setup(2)", instead of growing to "Setup(1)(2)".
        if (newFileName.LastIndexOf(ClosedRoundBracket) == newFileName.Length-1)
        {
          // remove (xxxx) from name
          int start = newFileName.LastIndexOf(OpenedRoundBracket);
          // For example, "Setup(12)" has length 9 and '(' at index 5, so 4 characters are removed
          // and "Setup" is left.
          int length = newFileName.Length - start;
          newFileName = newFileName.Remove(start, length);
        }

        _stringBuilder.Append(newFileName);
        _stringBuilder.Append(OpenedRoundBracket);
        _stringBuilder.Append(usageCount);
        _stringBuilder.Append(ClosedRoundBracket);
        _stringBuilder.Append(".lorvato");
        // The candidate is rebuilt from retValue, so each pass strips the previous counter and
        // appends the new one.
        retValue = new FileInfo(Path.Combine(newDirName, _stringBuilder.ToString()));
        // The counter rises on every pass; the loop ends at the first name with no existing file.
        usageCount++;
      } while (retValue.Exists);

      return retValue;
    }

    /// <summary>
    /// The PDF is named after the current setup, inside the given folder.
    /// </summary>
    private FileInfo BuildPDFDocumentFileInfo(FileSystemInfo directoryInfo)
    {
      // The PDF takes the setup name up to its first '.'. For example, "Line3.lorvato" gives
      // "Line3.pdf" in the configured PDF folder; SavePDFDocument numbers a name already taken.
      string fileName = _currentViewConfigurationFileInfo.Name.Split(SplitCharacter)[0] + ".pdf";
      // Only the file's path is built here; the file is not created.
      return new FileInfo(Path.Combine(directoryInfo.FullName, fileName));
    }

    /// <summary>
    /// Stores the mode, checks its menu entry, selects it in the combo and pushes it to every
    /// diagram.
    /// </summary>
    public void SetDiagramsScrollMode(ScrollModeType scrollModeType)
    {
      // The static field is set first, so diagrams created later copy the new mode.
      scrollMode = scrollModeType;

      // All entries are unchecked first, so only the chosen mode stays checked.
      foreach (ToolStripMenuItem scrollModeItem in  scrollModeToolStripMenuItem.DropDownItems)
      {
        // This drop-down holds only the six mode entries, all menu items, so the foreach cast
        // holds.
        scrollModeItem.Checked = false;
      }

      switch (scrollModeType)
      {
        case ScrollModeType.Sweeping:
          sweepingToolStripMenuItem.Checked = true;
          break;

        case ScrollModeType.Scrolling:
          scrollingToolStripMenuItem.Checked = true;
          break;

        case ScrollModeType.Stepping20:
          stepping20ToolStripMenuItem.Checked = true;
          break;

        case ScrollModeType.Stepping50:
          stepping50ToolStripMenuItem.Checked = true;
          break;

        case ScrollModeType.Stepping80:
          stepping80ToolStripMenuItem.Checked = true;
          break;

        case ScrollModeType.Stepping100:
          stepping100ToolStripMenuItem.Checked = true;
          break;
      }

      // Setting SelectedItem raises SelectedIndexChanged, which calls back into this method and
      // raises SettingChanged, unless the handler is detached as during a load.
      _scrollModeToolStripComboBox.SelectedItem = CommonValues.AvailabeScrollModes[scrollModeType];

      // Existing diagrams are updated directly. New ones take the static value in AddNewDiagram.
      foreach (Control control in _diagramContainer.Controls)
      {
        // The cast assumes every child of the container is a DiagramControl.
        DiagramControl diagramControl = (DiagramControl) control;
        diagramControl.ScrollMode = scrollModeType;
      }
    }

    /// <summary>
    /// Same pattern as scroll mode, for the time interval.
    /// </summary>
    public void SetDiagramsTimeInterval(TimeIntervalType timeIntervalType)
    {
      timeInterval = timeIntervalType;

      foreach (ToolStripMenuItem timeIntervalItem in timeIntervalToolStripMenuItem.DropDownItems)
      {
        timeIntervalItem.Checked = false;
      }

      switch (timeIntervalType)
      {
        case TimeIntervalType.TimeInterVal_10s:
          tenSecondsToolStripMenuItem.Checked = true;
          break;

        case TimeIntervalType.TimeInterVal_20s:
          twentySecondsToolStripMenuItem.Checked = true;
          break;

        case TimeIntervalType.TimeInterVal_30s:
          thirtySecondsToolStripMenuItem.Checked = true;
          break;

        case TimeIntervalType.TimeInterVal_60s:
          sixtySecondsToolStripMenuItem.Checked = true;
          break;

        case TimeIntervalType.TimeInterVal_120s:
          oneHundredTwentySecondsToolStripMenuItem.Checked = true;
          break;

        case TimeIntervalType.TimeInterVal_300s:
          threeHundredSecondsToolStripMenuItem.Checked = true;
          break;

        case TimeIntervalType.TimeInterVal_600s:
          sixHundredSecondsToolStripMenuItem.Checked = true;
          break;
      }

      // Selecting the combo item raises its handler unless settings events are detached.
      _timeIntervalToolStripComboBox.SelectedItem = CommonValues.AvailabeTimeIntervals[timeIntervalType];

      foreach (Control control in _diagramContainer.Controls)
      {
        DiagramControl diagramControl = (DiagramControl)control;
        // Every diagram gets the new interval.
        diagramControl.TimeInterval = timeInterval;
      }
    }

    /// <summary>
    /// Same pattern for the time mode. Relative mode also clears the controller's measurement
    /// start.
    /// </summary>
    public void SetDiagramsTimeMode(TimeModeType timeModeType)
    {
      timeMode = timeModeType;

      foreach (ToolStripMenuItem timeModeItem in timeModeToolStripMenuItem.DropDownItems)
      {
        timeModeItem.Checked = false;
      }

      switch (timeModeType)
      {
        case TimeModeType.Absolute:
          absoluteToolStripMenuItem.Checked = true;
          break;

        case TimeModeType.Relative:
          relativeToolStripMenuItem.Checked = true;
          // Choosing relative time clears MeasurementStart to DateTime.MinValue.
          Singleton<DiagramController>.Instance.MeasurementStart = DateTime.MinValue;
          break;
      }

      // The combo follows the chosen mode, which keeps the toolbar and the menu in step.
      _timeModeToolStripComboBox.SelectedItem = CommonValues.AvailabeTimeModes[timeModeType];

      foreach (Control control in _diagramContainer.Controls)
      {
        DiagramControl diagramControl = (DiagramControl)control;
        // Every diagram gets the new mode.
        diagramControl.TimeMode = timeMode;
      }
    }

    /// <summary>
    /// The button text and icon show the action the next click will do: Hide when the legend is on,
    /// Show when it is off.
    /// </summary>
    public void SetDiagramsEnableDisableLegend(bool enable)
    {
      showLegend = enable;
      // These texts come from the form's own resources, not from the project Resources class.
      string hideText = _resources.GetString("HideLegend");
      string showText = _resources.GetString("ShowLegend");
      showLegendToolStripButton.Text = enable ? hideText : showText;
      showLegendToolStripButton.Image = enable ? Resources.icon_legend_hide : Resources.icon_legend_show;

      foreach (Control control in _diagramContainer.Controls)
      {
        DiagramControl diagramControl = (DiagramControl)control;
        // A legend is shown only where channels exist, even when enabled globally.
        diagramControl.ShowLegend = enable && diagramControl.HasChannels;
      }
    }

    /// <summary>
    /// Same pattern as the legend, for the digital display, but without a channel condition.
    /// </summary>
    public void SetDiagramsEnableDisableDigitalDisplay(bool enable)
    {
      enableDigitalDisplay = enable;
      string hideText = _resources.GetString("HideDigitalControl");
      string showText = _resources.GetString("ShowDigitalControl");
      showDigitalToolStripButton.Text = enable ? hideText : showText;
      showDigitalToolStripButton.Image = enable ? Resources.icon_digital_hide : Resources.icon_digital_show;

      foreach (Control control in _diagramContainer.Controls)
      {
        DiagramControl diagramControl = (DiagramControl)control;
        // Unlike the legend, the digital display is set on every diagram whether or not it has
        // channels.
        diagramControl.EnableDigitalDisplay = enable;
      }
    }

    /// <summary>
    /// Called after each delete, single or bulk.
    /// </summary>
    private void ResetDiagramSuffix()
    {
      // Numbering restarts at 1 only when no diagrams remain.
      if (! _diagramContainer.ContainsDiagrams())
      {
        _diagramSuffix = DiagramDefaultSuffix;
      }
    }

    /// <summary>
    /// Returns true when no node below this one, at any depth, is collapsed while having children.
    /// It decides whether Expand All is offered.
    /// </summary>
    public bool IsFullExpanded(TreeNode treeNode)
    {
      foreach (TreeNode childNode in treeNode.Nodes)
      {
        if (!childNode.IsExpanded)
        {
          // A collapsed leaf does not count, because expanding it shows nothing.
          if (childNode.Nodes.Count > 0)
          {
            return false;
          }
        }

        // The recursion goes one level down per call, so deeper collapsed nodes are also found.
        if (!IsFullExpanded(childNode))
        {
          return false;
        }
      }
      // A node without children counts as fully expanded, so Expand All is hidden for it.
      return true;
    }

    /// <summary>
    /// Attaches or detaches the handlers that mark the setup Modified on diagram and channel
    /// changes. LoadViewConfiguration switches them off and on around a load.
    /// </summary>
    private void EnableContainerAndDiagramControlEvents(bool enable)
    {
      if (!enable)
      {
        _diagramContainer.DiagramAddedEvent -= diagramContainer_DiagramAdded;
        _diagramContainer.DiagramRemovedEvent -= diagramContainer_DiagramRemoved;
        // These four events are static on DiagramControl, so one subscription covers all diagrams.
        DiagramControl.ChannelAddedEvent -= diagramControl_ChannelAdded;
        DiagramControl.ChannelRemovedEvent -= diagramControl_ChannelRemoved;
        DiagramControl.MinimumDisplayRangeChangedEvent -= DiagramControl_MinimumDisplayRangeChangedEvent;
        DiagramControl.MaximumDisplayRangeChangedEvent -= DiagramControl_MaximumDisplayRangeChangedEvent;
      }
      else
      {
        _diagramContainer.DiagramAddedEvent += diagramContainer_DiagramAdded;
        _diagramContainer.DiagramRemovedEvent += diagramContainer_DiagramRemoved;
        DiagramControl.ChannelAddedEvent += diagramControl_ChannelAdded;
        DiagramControl.ChannelRemovedEvent += diagramControl_ChannelRemoved;
        DiagramControl.MinimumDisplayRangeChangedEvent += DiagramControl_MinimumDisplayRangeChangedEvent;
        DiagramControl.MaximumDisplayRangeChangedEvent += DiagramControl_MaximumDisplayRangeChangedEvent;
      }
    }

    /// <summary>
    /// Attaches or detaches the three combo handlers that apply settings and raise SettingChanged.
    /// </summary>
    private void EnableSettingEvents(bool enable)
    {
      if (!enable)
      {
        _scrollModeToolStripComboBox.SelectedIndexChanged -= scrollModeToolStripComboBox_SelectedIndexChanged;
        _timeIntervalToolStripComboBox.SelectedIndexChanged -= timeIntervalToolStripComboBox_SelectedIndexChanged;
        _timeModeToolStripComboBox.SelectedIndexChanged -= timeModeToolStripComboBox_SelectedIndexChanged;
      }
      else
      {
        _scrollModeToolStripComboBox.SelectedIndexChanged += scrollModeToolStripComboBox_SelectedIndexChanged;
        _timeIntervalToolStripComboBox.SelectedIndexChanged += timeIntervalToolStripComboBox_SelectedIndexChanged;
        _timeModeToolStripComboBox.SelectedIndexChanged += timeModeToolStripComboBox_SelectedIndexChanged;
      }
    }

    /// <summary>
    /// Asks for a file name, saves there, and on success makes that file the current setup.
    /// </summary>
    private void SaveAs(string initialDirectory)
    {
      string fileName = _currentViewConfigurationFileInfo.Name;
      // The dialog suggests the current setup name.
      _saveAsFileDialog.FileName = fileName;
      _saveAsFileDialog.Filter = "LorvaTo setup files|*.lorvato";
      _saveAsFileDialog.InitialDirectory = initialDirectory;
      _saveAsFileDialog.DefaultExt = ".lorvato";

      // Cancelling the dialog leaves everything unchanged.
      if (_saveAsFileDialog.ShowDialog(this) != DialogResult.OK)
      {
        return;
      }

      // The diagrams are saved in tree order, as with Save.
      List<TreeNodeEx> diagramTreeNodeList = GetDiagramNodes();
      // Save As passes an empty configuration name and only the chosen file; Save passes the
      // current name as well.
      ViewSaveParameter viewSaveParameter = new ViewSaveParameter
                                            {
                                              DiagramTreeNodeList = diagramTreeNodeList,
                                              ViewConfigurationName = String.Empty,
                                              SpecialFileInfo = new FileInfo(_saveAsFileDialog.FileName),
                                              ShowDigitalDisplay = enableDigitalDisplay,
                                              ShowLegend = showLegend,
                                              ScrollMode = (uint) scrollMode,
                                              TimeInterval = (uint) timeInterval,
                                              TimeMode = (uint) timeMode
                                            };
      try
      {
        // The state becomes Existent only when the save returns without an error.
        Singleton<ViewConfigurationFileManager>.Instance.SaveViewConfiguration(viewSaveParameter);
        _currentViewConfigurationState = ViewConfigurationState.Existent;
        // After Save As, the current setup follows the new file, so later plain saves go there.
        _currentViewConfigurationFileInfo = viewSaveParameter.SpecialFileInfo;
        // The window title follows the new file name.
        Text = _currentViewConfigurationFileInfo.Name;
      }
      catch (Exception exception)
      {
        if (exception is UnauthorizedAccessException)
        {
          // A permission error here only shows a message; unlike Save, it offers no further
          // dialog.
          System.Windows.Forms.MessageBox.Show(this, GetResourceValue("MsgBox_Error_NoWritePermission"), GetResourceValue("MsgBox_Error_SaveSetupTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        else
        {
          // Other errors are logged with the chosen path and reported.
          Logger.Error("View setup '" + _saveAsFileDialog.FileName + " could not be saved!", exception);
          System.Windows.Forms.MessageBox.Show(this, GetResourceValue("MsgBos_Error_SetupNotSaved"), GetResourceValue("MsgBox_Error_SaveSetupAs"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
      }
    }

    /// <summary>
    /// Returns the diagram nodes under the root. A child that is not a TreeNodeEx would appear as
    /// null.
    /// </summary>
    private List<TreeNodeEx> GetDiagramNodes()
    {
      // Diagram nodes are the children of the single Diagrams root, in tree order, which is the
      // order they are saved in.
      return (from object diagramNode in _diagrammTreeView.Nodes[0].Nodes
              select diagramNode as TreeNodeEx).ToList();
    }

    #region  components

    ///<summary>
    ///Required designer variable.
    ///</summary>
    private IContainer components = null;
    /// <summary>
    /// One logger for the class, named after the declaring type.
    /// </summary>
    private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    /// <summary>
    /// Shared by GetNextFreeNewFileInfo, which clears it on every pass.
    /// </summary>
    private readonly StringBuilder _stringBuilder = new StringBuilder();
    /// <summary>
    /// This table is static, so every form instance shares it. Building it a second time would hit
    /// duplicate keys.
    /// </summary>
    private static Dictionary<uint, double> m_EventDataRate = new Dictionary<uint, double>();
    ///<summary>
    ///Clean up any resources being used.
    ///</summary>
    protected override void Dispose(bool disposing)
    {
      // Designer components are disposed only on an explicit dispose, not from a finalizer.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Static, so all instances and the static initializers share one resource manager for texts
    /// like Expand, Collapse and the legend labels.
    /// </summary>
    private static ComponentResourceManager _resources = new ComponentResourceManager(typeof(LorvaToForm));

    ///<summary>
    ///Required method for Designer support - do not modify
    ///the contents of this method with the code editor.
    ///</summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(LorvaToForm));
      this._splitContainer = new SplitContainer();
      this._tabControl = new TabControl();
      this._devicesTabPage = new TabPage();
      this._deviceTreeView = new TreeView();
      this._diagramsTabPage = new TabPage();
      this._diagrammTreeView = new TreeView();
      this._diagramContainer = new DE.Velmerix.View.GUI.Controls.DiagramContainer();
      this.menuStrip = new MenuStrip();
      this.measurementToolStripMenuItem = new ToolStripMenuItem();
      this.startToolStripMenuItem = new ToolStripMenuItem();
      this.stopToolStripMenuItem = new ToolStripMenuItem();
      this.stopToolStripSeparator = new ToolStripSeparator();
      this.loadToolStripMenuItem = new ToolStripMenuItem();
      this.saveToolStripMenuItem = new ToolStripMenuItem();
      this.saveAsToolStripMenuItem = new ToolStripMenuItem();
      this.saveAstoolStripSeparator = new ToolStripSeparator();
      this.exportToolStripMenuItem = new ToolStripMenuItem();
      this.printToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripSeparator6 = new ToolStripSeparator();
      this.exitToolStripMenuItem = new ToolStripMenuItem();
      this.setupToolStripMenuItem = new ToolStripMenuItem();
      this.newSetupToolStripMenuItem = new ToolStripMenuItem();
      this.openSetupToolStripMenuItem = new ToolStripMenuItem();
      this.openViewConfigurationToolStripMenuItem = new ToolStripMenuItem();
      this.loadLastViewConfigurationToolStripMenuItem = new ToolStripMenuItem();
      this.saveSetupToolStripMenuItem = new ToolStripMenuItem();
      this.saveAsSetupToolStripMenuItem = new ToolStripMenuItem();
      this.displayToolStripMenuItem = new ToolStripMenuItem();
      this.playToolStripMenuItem = new ToolStripMenuItem();
      this.pauseToolStripMenuItem = new ToolStripMenuItem();
      this.scrollModeToolStripSeparator = new ToolStripSeparator();
      this.scrollModeToolStripMenuItem = new ToolStripMenuItem();
      this.sweepingToolStripMenuItem = new ToolStripMenuItem();
      this.scrollingToolStripMenuItem = new ToolStripMenuItem();
      this.stepping20ToolStripMenuItem = new ToolStripMenuItem();
      this.stepping50ToolStripMenuItem = new ToolStripMenuItem();
      this.stepping80ToolStripMenuItem = new ToolStripMenuItem();
      this.stepping100ToolStripMenuItem = new ToolStripMenuItem();
      this.timeIntervalToolStripSeparator = new ToolStripSeparator();
      this.timeIntervalToolStripMenuItem = new ToolStripMenuItem();
      this.tenSecondsToolStripMenuItem = new ToolStripMenuItem();
      this.twentySecondsToolStripMenuItem = new ToolStripMenuItem();
      this.thirtySecondsToolStripMenuItem = new ToolStripMenuItem();
      this.sixtySecondsToolStripMenuItem = new ToolStripMenuItem();
      this.oneHundredTwentySecondsToolStripMenuItem = new ToolStripMenuItem();
      this.threeHundredSecondsToolStripMenuItem = new ToolStripMenuItem();
      this.sixHundredSecondsToolStripMenuItem = new ToolStripMenuItem();
      this.timeModeToolStripMenuItem = new ToolStripMenuItem();
      this.absoluteToolStripMenuItem = new ToolStripMenuItem();
      this.relativeToolStripMenuItem = new ToolStripMenuItem();
      this.gotoToolStripSeparator = new ToolStripSeparator();
      this.gotoToolStripMenuItem = new ToolStripMenuItem();
      this.forwardToolStripMenuItem = new ToolStripMenuItem();
      this.backwardToolStripMenuItem = new ToolStripMenuItem();
      this.zoomToolStripSeparator = new ToolStripSeparator();
      this.zoomTimeToolStripMenuItem = new ToolStripMenuItem();
      this.zoomXYToolStripMenuItem = new ToolStripMenuItem();
      this.splitToolStripSeparator = new ToolStripSeparator();
      this.splitToolStripMenuItem = new ToolStripMenuItem();
      this.moveUpToolStripMenuItem = new ToolStripMenuItem();
      this.moveDownToolStripMenuItem = new ToolStripMenuItem();
      this.recordToolStripMenuItem = new ToolStripMenuItem();
      this.displayChannelsToolStripMenuItem = new ToolStripMenuItem();
      this.allChannelsToolStripMenuItem = new ToolStripMenuItem();
      this.selectedToolStripMenuItem = new ToolStripMenuItem();
      this.optionsToolStripMenuItem = new ToolStripMenuItem();
      this.defaultSettingsToolStripMenuItem = new ToolStripMenuItem();
      this.helpToolStripMenuItem = new ToolStripMenuItem();
      this.helpTopicsToolStripMenuItem = new ToolStripMenuItem();
      this.aboutToolStripMenuItem = new ToolStripMenuItem();
      this.contextMenuStrip = new ContextMenuStrip(this.components);
      this.statusStrip = new StatusStrip();
      this.toolStrip = new ToolStrip();
      this.toolStripLabel1 = new ToolStripLabel();
      this.toolStripSeparator8 = new ToolStripSeparator();
      this.startStopToolStripButton = new ToolStripButton();
      this._scrollModeToolStripComboBox = new ToolStripComboBox();
      this._timeIntervalToolStripComboBox = new ToolStripComboBox();
      this._timeModeToolStripComboBox = new ToolStripComboBox();
      this.newDiagramToolStripButton = new ToolStripButton();
      this.showDigitalToolStripButton = new ToolStripButton();
      this.showLegendToolStripButton = new ToolStripButton();
      this.toolStripSeparator1 = new ToolStripSeparator();
      this.printToolStripButton = new ToolStripButton();
      this.exportToolStripButton = new ToolStripButton();
      this.toolTip = new ToolTip(this.components);
      this._saveAsFileDialog = new SaveFileDialog();
      this._openFileDialog = new OpenFileDialog();
      ((ISupportInitialize)this._splitContainer).BeginInit();
      this._splitContainer.Panel1.SuspendLayout();
      this._splitContainer.Panel2.SuspendLayout();
      this._splitContainer.SuspendLayout();
      this._tabControl.SuspendLayout();
      this._devicesTabPage.SuspendLayout();
      this._diagramsTabPage.SuspendLayout();
      this.menuStrip.SuspendLayout();
      this.toolStrip.SuspendLayout();
      this.SuspendLayout();

      // splitContainer
      resources.ApplyResources(this._splitContainer, "splitContainer");
      this._splitContainer.AllowDrop = true;
      this._splitContainer.BorderStyle = BorderStyle.FixedSingle;
      this._splitContainer.Name = "splitContainer";
      // splitContainer.Panel1
      resources.ApplyResources(this._splitContainer.Panel1, "splitContainer.Panel1");
      this._splitContainer.Panel1.Controls.Add(this._tabControl);
      this.toolTip.SetToolTip(this._splitContainer.Panel1, resources.GetString("splitContainer.Panel1.ToolTip"));
      // splitContainer.Panel2
      resources.ApplyResources(this._splitContainer.Panel2, "splitContainer.Panel2");
      this._splitContainer.Panel2.AllowDrop = true;
      this._splitContainer.Panel2.Controls.Add(this._diagramContainer);
      this.toolTip.SetToolTip(this._splitContainer.Panel2, resources.GetString("splitContainer.Panel2.ToolTip"));
      this.toolTip.SetToolTip(this._splitContainer, resources.GetString("splitContainer.ToolTip"));
      // tabControl
      resources.ApplyResources(this._tabControl, "tabControl");
      this._tabControl.AllowDrop = true;
      this._tabControl.Controls.Add(this._devicesTabPage);
      this._tabControl.Controls.Add(this._diagramsTabPage);
      this._tabControl.Name = "tabControl";
      this._tabControl.SelectedIndex = 0;
      this.toolTip.SetToolTip(this._tabControl, resources.GetString("tabControl.ToolTip"));
      // devicesTabPage
      resources.ApplyResources(this._devicesTabPage, "devicesTabPage");
      this._devicesTabPage.Controls.Add(this._deviceTreeView);
      this._devicesTabPage.Name = "devicesTabPage";
      this.toolTip.SetToolTip(this._devicesTabPage, resources.GetString("devicesTabPage.ToolTip"));
      this._devicesTabPage.UseVisualStyleBackColor = true;
      // deviceTreeView
      resources.ApplyResources(this._deviceTreeView, "deviceTreeView");
      this._deviceTreeView.AllowDrop = true;
      this._deviceTreeView.BorderStyle = BorderStyle.None;
      this._deviceTreeView.CausesValidation = false;
      this._deviceTreeView.HotTracking = true;
      this._deviceTreeView.ItemHeight = 18;
      this._deviceTreeView.Name = "deviceTreeView";
      this.toolTip.SetToolTip(this._deviceTreeView, resources.GetString("deviceTreeView.ToolTip"));
      this._deviceTreeView.ItemDrag += deviceTreeView_ItemDrag;
      this._deviceTreeView.DragDrop += deviceTreeView_DragDrop;
      this._deviceTreeView.DragEnter += deviceTreeView_DragEnter;
      this._deviceTreeView.DragOver += deviceTreeView_DragOver;
      this._deviceTreeView.DragLeave += deviceTreeView_DragLeave;
      this._deviceTreeView.MouseUp += deviceTreeView_MouseUp;
      // diagramsTabPage
      resources.ApplyResources(this._diagramsTabPage, "diagramsTabPage");
      this._diagramsTabPage.Controls.Add(this._diagrammTreeView);
      this._diagramsTabPage.Name = "diagramsTabPage";
      this.toolTip.SetToolTip(this._diagramsTabPage, resources.GetString("diagramsTabPage.ToolTip"));
      this._diagramsTabPage.UseVisualStyleBackColor = true;
      // diagrammTreeView
      resources.ApplyResources(this._diagrammTreeView, "diagrammTreeView");
      this._diagrammTreeView.AllowDrop = true;
      this._diagrammTreeView.BorderStyle = BorderStyle.None;
      this._diagrammTreeView.ItemHeight = 18;
      this._diagrammTreeView.Name = "diagrammTreeView";
      this.toolTip.SetToolTip(this._diagrammTreeView, resources.GetString("diagrammTreeView.ToolTip"));
      this._diagrammTreeView.AfterLabelEdit += diagramTreeView_AfterLabelEdit;
      this._diagrammTreeView.DragDrop += diagramTreeView_DragDrop;
      this._diagrammTreeView.DragOver += diagramTreeView_DragOver;
      this._diagrammTreeView.KeyDown += diagrammTreeView_KeyDown;
      // diagramContainer
      resources.ApplyResources(this._diagramContainer, "diagramContainer");
      this._diagramContainer.AllowDrop = true;
      this._diagramContainer.Name = "diagramContainer";
      this._diagramContainer.TabStop = false;
      this.toolTip.SetToolTip(this._diagramContainer, resources.GetString("diagramContainer.ToolTip"));
      // menuStrip
      resources.ApplyResources(this.menuStrip, "menuStrip");
      this.menuStrip.BackColor = Color.FromArgb(((int) (((byte) (0)))), ((int) (((byte) (102)))), ((int) (((byte) (177)))));
      this.menuStrip.GripMargin = new Padding(0);
      this.menuStrip.Items.AddRange(new ToolStripItem[]
                                    {
                                      this.measurementToolStripMenuItem,
                                      this.setupToolStripMenuItem,
                                      this.displayToolStripMenuItem,
                                      this.recordToolStripMenuItem,
                                      this.optionsToolStripMenuItem,
                                      this.helpToolStripMenuItem
                                    });
      this.menuStrip.Name = "menuStrip";
      this.menuStrip.ShowItemToolTips = true;
      this.menuStrip.TabStop = true;
      this.toolTip.SetToolTip(this.menuStrip, resources.GetString("menuStrip.ToolTip"));
       //measurementToolStripMenuItem
      resources.ApplyResources(this.measurementToolStripMenuItem, "measurementToolStripMenuItem");
      this.measurementToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                                                               {
                                                                 this.startToolStripMenuItem,
                                                                 this.stopToolStripMenuItem,
                                                                 this.stopToolStripSeparator,
                                                                 this.loadToolStripMenuItem,
                                                                 this.saveToolStripMenuItem,
                                                                 this.saveAsToolStripMenuItem,
                                                                 this.saveAstoolStripSeparator,
                                                                 this.exportToolStripMenuItem,
                                                                 this.printToolStripMenuItem,
                                                                 this.toolStripSeparator6,
                                                                 this.exitToolStripMenuItem
                                                               });
      this.measurementToolStripMenuItem.ForeColor = Color.White;
      this.measurementToolStripMenuItem.Name = "measurementToolStripMenuItem";
      this.measurementToolStripMenuItem.DropDownClosed += measurementToolStripMenuItem_DropDownClosed;
      this.measurementToolStripMenuItem.DropDownOpening += measurementToolStripMenuItem_DropDownOpening;
      // startToolStripMenuItem
      resources.ApplyResources(this.startToolStripMenuItem, "startToolStripMenuItem");
      this.startToolStripMenuItem.Image = Resources.icon_control_record;
      this.startToolStripMenuItem.Name = "startToolStripMenuItem";
      this.startToolStripMenuItem.Click += startToolStripMenuItem_Click;
      // stopToolStripMenuItem
      resources.ApplyResources(this.stopToolStripMenuItem, "stopToolStripMenuItem");
      this.stopToolStripMenuItem.Image = Resources.icon_control_stop;
      this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
      this.stopToolStripMenuItem.Click += stopToolStripMenuItem_Click;
      // stopToolStripSeparator
      resources.ApplyResources(this.stopToolStripSeparator, "stopToolStripSeparator");
      this.stopToolStripSeparator.Name = "stopToolStripSeparator";
      // loadToolStripMenuItem
      resources.ApplyResources(this.loadToolStripMenuItem, "loadToolStripMenuItem");
      this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
      this.loadToolStripMenuItem.Click += loadToolStripMenuItem_Click;
      // saveToolStripMenuItem
      resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
      this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
      this.saveToolStripMenuItem.Click += saveToolStripMenuItem_Click;
      // saveAsToolStripMenuItem
      resources.ApplyResources(this.saveAsToolStripMenuItem, "saveAsToolStripMenuItem");
      this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
      this.saveAsToolStripMenuItem.Click += saveAsToolStripMenuItem_Click;
      // saveAstoolStripSeparator
      resources.ApplyResources(this.saveAstoolStripSeparator, "saveAstoolStripSeparator");
      this.saveAstoolStripSeparator.Name = "saveAstoolStripSeparator";
      // exportToolStripMenuItem
      resources.ApplyResources(this.exportToolStripMenuItem, "exportToolStripMenuItem");
      this.exportToolStripMenuItem.Image = Resources.icon_export;
      this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
      this.exportToolStripMenuItem.Click += exportToolStripMenuItem_Click;
      // printToolStripMenuItem
      resources.ApplyResources(this.printToolStripMenuItem, "printToolStripMenuItem");
      this.printToolStripMenuItem.Image = Resources.icon_print;
      this.printToolStripMenuItem.Name = "printToolStripMenuItem";
      this.printToolStripMenuItem.Click += printToolStripMenuItem_Click;
      // toolStripSeparator6
      resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
      this.toolStripSeparator6.Name = "toolStripSeparator6";
      // exitToolStripMenuItem
      resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
      this.exitToolStripMenuItem.Image = Resources.icon_exit;
      this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
      this.exitToolStripMenuItem.Click += exitToolStripMenuItem_Click;
      // setupToolStripMenuItem
      resources.ApplyResources(this.setupToolStripMenuItem, "setupToolStripMenuItem");
      this.setupToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                                                         {
                                                           this.newSetupToolStripMenuItem,
                                                           this.openSetupToolStripMenuItem,
                                                           this.saveSetupToolStripMenuItem,
                                                           this.saveAsSetupToolStripMenuItem
                                                         });
      this.setupToolStripMenuItem.ForeColor = Color.White;
      this.setupToolStripMenuItem.Name = "setupToolStripMenuItem";
      this.setupToolStripMenuItem.DropDownClosed += setupToolStripMenuItem_DropDownClosed;
      this.setupToolStripMenuItem.DropDownOpening += setupToolStripMenuItem_DropDownOpening;
      // newSetupToolStripMenuItem
      resources.ApplyResources(this.newSetupToolStripMenuItem, "newSetupToolStripMenuItem");
      this.newSetupToolStripMenuItem.Name = "newSetupToolStripMenuItem";
      this.newSetupToolStripMenuItem.Click += newSetupToolStripMenuItem_Click;
      // openSetupToolStripMenuItem
      resources.ApplyResources(this.openSetupToolStripMenuItem, "openSetupToolStripMenuItem");
      this.openSetupToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                                                             {
                                                               this.openViewConfigurationToolStripMenuItem,
                                                               this.loadLastViewConfigurationToolStripMenuItem
                                                             });
      this.openSetupToolStripMenuItem.Name = "openSetupToolStripMenuItem";
      // openViewConfigurationToolStripMenuItem
      resources.ApplyResources(this.openViewConfigurationToolStripMenuItem, "openViewConfigurationToolStripMenuItem");
      this.openViewConfigurationToolStripMenuItem.Name = "openViewConfigurationToolStripMenuItem";
      this.openViewConfigurationToolStripMenuItem.Click += loadViewConfigurationToolStripMenuItem_Click;
      // loadLastViewConfigurationToolStripMenuItem
      resources.ApplyResources(this.loadLastViewConfigurationToolStripMenuItem, "loadLastViewConfigurationToolStripMenuItem");
      this.loadLastViewConfigurationToolStripMenuItem.Name = "loadLastViewConfigurationToolStripMenuItem";
      this.loadLastViewConfigurationToolStripMenuItem.Click += loadLastViewConfigurationToolStripMenuItem_Click;
      // saveSetupToolStripMenuItem
      resources.ApplyResources(this.saveSetupToolStripMenuItem, "saveSetupToolStripMenuItem");
      this.saveSetupToolStripMenuItem.Name = "saveSetupToolStripMenuItem";
      this.saveSetupToolStripMenuItem.Click += saveSetupToolStripMenuItem_Click;
      // saveAsSetupToolStripMenuItem
      resources.ApplyResources(this.saveAsSetupToolStripMenuItem, "saveAsSetupToolStripMenuItem");
      this.saveAsSetupToolStripMenuItem.Name = "saveAsSetupToolStripMenuItem";
      this.saveAsSetupToolStripMenuItem.Click += saveAsSetupToolStripMenuItem_Click;
      // displayToolStripMenuItem
      resources.ApplyResources(this.displayToolStripMenuItem, "displayToolStripMenuItem");
      this.displayToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                                                           {
                                                             this.playToolStripMenuItem,
                                                             this.pauseToolStripMenuItem,
                                                             this.scrollModeToolStripSeparator,
                                                             this.scrollModeToolStripMenuItem,
                                                             this.timeIntervalToolStripSeparator,
                                                             this.timeIntervalToolStripMenuItem,
                                                             this.timeModeToolStripMenuItem,
                                                             this.gotoToolStripSeparator,
                                                             this.gotoToolStripMenuItem,
                                                             this.forwardToolStripMenuItem,
                                                             this.backwardToolStripMenuItem,
                                                             this.zoomToolStripSeparator,
                                                             this.zoomTimeToolStripMenuItem,
                                                             this.zoomXYToolStripMenuItem,
                                                             this.splitToolStripSeparator,
                                                             this.splitToolStripMenuItem,
                                                             this.moveUpToolStripMenuItem,
                                                             this.moveDownToolStripMenuItem
                                                           });
      this.displayToolStripMenuItem.ForeColor = Color.White;
      this.displayToolStripMenuItem.Name = "displayToolStripMenuItem";
      this.displayToolStripMenuItem.DropDownClosed += displayToolStripMenuItem_DropDownClosed;
      this.displayToolStripMenuItem.DropDownOpening += displayToolStripMenuItem_DropDownOpening;
      // playToolStripMenuItem
      resources.ApplyResources(this.playToolStripMenuItem, "playToolStripMenuItem");
      this.playToolStripMenuItem.Name = "playToolStripMenuItem";
      // pauseToolStripMenuItem
      resources.ApplyResources(this.pauseToolStripMenuItem, "pauseToolStripMenuItem");
      this.pauseToolStripMenuItem.Name = "pauseToolStripMenuItem";
      // scrollModeToolStripSeparator
      resources.ApplyResources(this.scrollModeToolStripSeparator, "scrollModeToolStripSeparator");
      this.scrollModeToolStripSeparator.Name = "scrollModeToolStripSeparator";
      // scrollModeToolStripMenuItem
      resources.ApplyResources(this.scrollModeToolStripMenuItem, "scrollModeToolStripMenuItem");
      this.scrollModeToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                                                              {
                                                                this.sweepingToolStripMenuItem,
                                                                this.scrollingToolStripMenuItem,
                                                                this.stepping20ToolStripMenuItem,
                                                                this.stepping50ToolStripMenuItem,
                                                                this.stepping80ToolStripMenuItem,
                                                                this.stepping100ToolStripMenuItem
                                                              });
      this.scrollModeToolStripMenuItem.Name = "scrollModeToolStripMenuItem";
      // sweepingToolStripMenuItem
      resources.ApplyResources(this.sweepingToolStripMenuItem, "sweepingToolStripMenuItem");
      this.sweepingToolStripMenuItem.Name = "sweepingToolStripMenuItem";
      this.sweepingToolStripMenuItem.Click += sweepingToolStripMenuItem_Click;
      // scrollingToolStripMenuItem
      resources.ApplyResources(this.scrollingToolStripMenuItem, "scrollingToolStripMenuItem");
      this.scrollingToolStripMenuItem.Name = "scrollingToolStripMenuItem";
      this.scrollingToolStripMenuItem.Click += scrollingToolStripMenuItem_Click;
      // stepping20ToolStripMenuItem
      resources.ApplyResources(this.stepping20ToolStripMenuItem, "stepping20ToolStripMenuItem");
      this.stepping20ToolStripMenuItem.Name = "stepping20ToolStripMenuItem";
      this.stepping20ToolStripMenuItem.Click += stepping20ToolStripMenuItem_Click;
      // stepping50ToolStripMenuItem
      resources.ApplyResources(this.stepping50ToolStripMenuItem, "stepping50ToolStripMenuItem");
      this.stepping50ToolStripMenuItem.Name = "stepping50ToolStripMenuItem";
      this.stepping50ToolStripMenuItem.Click += stepping50ToolStripMenuItem_Click;
      // stepping80ToolStripMenuItem
      resources.ApplyResources(this.stepping80ToolStripMenuItem, "stepping80ToolStripMenuItem");
      this.stepping80ToolStripMenuItem.Name = "stepping80ToolStripMenuItem";
      this.stepping80ToolStripMenuItem.Click += stepping80ToolStripMenuItem_Click;
      // stepping100ToolStripMenuItem
      resources.ApplyResources(this.stepping100ToolStripMenuItem, "stepping100ToolStripMenuItem");
      this.stepping100ToolStripMenuItem.Name = "stepping100ToolStripMenuItem";
      this.stepping100ToolStripMenuItem.Click += stepping100ToolStripMenuItem_Click;
      // timeIntervalToolStripSeparator
      resources.ApplyResources(this.timeIntervalToolStripSeparator, "timeIntervalToolStripSeparator");
      this.timeIntervalToolStripSeparator.Name = "timeIntervalToolStripSeparator";
      // timeIntervalToolStripMenuItem
      resources.ApplyResources(this.timeIntervalToolStripMenuItem, "timeIntervalToolStripMenuItem");
      this.timeIntervalToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                                                                {
                                                                  this.tenSecondsToolStripMenuItem,
                                                                  this.twentySecondsToolStripMenuItem,
                                                                  this.thirtySecondsToolStripMenuItem,
                                                                  this.sixtySecondsToolStripMenuItem,
                                                                  this.oneHundredTwentySecondsToolStripMenuItem,
                                                                  this.threeHundredSecondsToolStripMenuItem,
                                                                  this.sixHundredSecondsToolStripMenuItem
                                                                });
      this.timeIntervalToolStripMenuItem.Name = "timeIntervalToolStripMenuItem";
      // tenSecondsToolStripMenuItem
      resources.ApplyResources(this.tenSecondsToolStripMenuItem, "tenSecondsToolStripMenuItem");
      this.tenSecondsToolStripMenuItem.Name = "tenSecondsToolStripMenuItem";
      this.tenSecondsToolStripMenuItem.Click += tenSecondsToolStripMenuItem_Click;
      // twentySecondsToolStripMenuItem
      resources.ApplyResources(this.twentySecondsToolStripMenuItem, "twentySecondsToolStripMenuItem");
      this.twentySecondsToolStripMenuItem.Name = "twentySecondsToolStripMenuItem";
      this.twentySecondsToolStripMenuItem.Click += twentySecondsToolStripMenuItem_Click;
      // thirtySecondsToolStripMenuItem
      resources.ApplyResources(this.thirtySecondsToolStripMenuItem, "thirtySecondsToolStripMenuItem");
      this.thirtySecondsToolStripMenuItem.Name = "thirtySecondsToolStripMenuItem";
      this.thirtySecondsToolStripMenuItem.Click += thirtySecondsToolStripMenuItem_Click;
      // sixtySecondsToolStripMenuItem
      resources.ApplyResources(this.sixtySecondsToolStripMenuItem, "sixtySecondsToolStripMenuItem");
      this.sixtySecondsToolStripMenuItem.Name = "sixtySecondsToolStripMenuItem";
      this.sixtySecondsToolStripMenuItem.Click += sixtySecondsToolStripMenuItem_Click;
      // oneHundredTwentySecondsToolStripMenuItem
      resources.ApplyResources(this.oneHundredTwentySecondsToolStripMenuItem, "oneHundredTwentySecondsToolStripMenuItem");
      this.oneHundredTwentySecondsToolStripMenuItem.Name = "oneHundredTwentySecondsToolStripMenuItem";
      this.oneHundredTwentySecondsToolStripMenuItem.Click += oneHundredTwentySecondsToolStripMenuItem_Click;
      // threeHundredSecondsToolStripMenuItem
      resources.ApplyResources(this.threeHundredSecondsToolStripMenuItem, "threeHundredSecondsToolStripMenuItem");
      this.threeHundredSecondsToolStripMenuItem.Name = "threeHundredSecondsToolStripMenuItem";
      this.threeHundredSecondsToolStripMenuItem.Click += threeHundredSecondsToolStripMenuItem_Click;
      // sixHundredSecondsToolStripMenuItem
      resources.ApplyResources(this.sixHundredSecondsToolStripMenuItem, "sixHundredSecondsToolStripMenuItem");
      this.sixHundredSecondsToolStripMenuItem.Name = "sixHundredSecondsToolStripMenuItem";
      this.sixHundredSecondsToolStripMenuItem.Click += sixHundredSecondsToolStripMenuItem_Click;
      // timeModeToolStripMenuItem
      resources.ApplyResources(this.timeModeToolStripMenuItem, "timeModeToolStripMenuItem");
      this.timeModeToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                                                            {
                                                              this.absoluteToolStripMenuItem,
                                                              this.relativeToolStripMenuItem
                                                            });
      this.timeModeToolStripMenuItem.Name = "timeModeToolStripMenuItem";
      // absoluteToolStripMenuItem
      resources.ApplyResources(this.absoluteToolStripMenuItem, "absoluteToolStripMenuItem");
      this.absoluteToolStripMenuItem.Name = "absoluteToolStripMenuItem";
      this.absoluteToolStripMenuItem.Click += absoluteToolStripMenuItem_Click;
      // relative
      resources.ApplyResources(this.relativeToolStripMenuItem, "relativeToolStripMenuItem");
      this.relativeToolStripMenuItem.Name = "relativeToolStripMenuItem";
      this.relativeToolStripMenuItem.Click += relativeToolStripMenuItem_Click;
      // gotoToolStripSeparator
      resources.ApplyResources(this.gotoToolStripSeparator, "gotoToolStripSeparator");
      this.gotoToolStripSeparator.Name = "gotoToolStripSeparator";
      // gotoToolStripMenuItem
      resources.ApplyResources(this.gotoToolStripMenuItem, "gotoToolStripMenuItem");
      this.gotoToolStripMenuItem.Name = "gotoToolStripMenuItem";
      // forwardToolStripMenuItem
      resources.ApplyResources(this.forwardToolStripMenuItem, "forwardToolStripMenuItem");
      this.forwardToolStripMenuItem.Name = "forwardToolStripMenuItem";
      // backwardToolStripMenuItem
      resources.ApplyResources(this.backwardToolStripMenuItem, "backwardToolStripMenuItem");
      this.backwardToolStripMenuItem.Name = "backwardToolStripMenuItem";
      // zoomToolStripSeparator
      resources.ApplyResources(this.zoomToolStripSeparator, "zoomToolStripSeparator");
      this.zoomToolStripSeparator.Name = "zoomToolStripSeparator";
      // zoomTimeToolStripMenuItem
      resources.ApplyResources(this.zoomTimeToolStripMenuItem, "zoomTimeToolStripMenuItem");
      this.zoomTimeToolStripMenuItem.Name = "zoomTimeToolStripMenuItem";
      // zoomXYToolStripMenuItem
      resources.ApplyResources(this.zoomXYToolStripMenuItem, "zoomXYToolStripMenuItem");
      this.zoomXYToolStripMenuItem.Name = "zoomXYToolStripMenuItem";
      // splitToolStripSeparator
      resources.ApplyResources(this.splitToolStripSeparator, "splitToolStripSeparator");
      this.splitToolStripSeparator.Name = "splitToolStripSeparator";
      // splitToolStripMenuItem
      resources.ApplyResources(this.splitToolStripMenuItem, "splitToolStripMenuItem");
      this.splitToolStripMenuItem.Name = "splitToolStripMenuItem";
      // moveUpToolStripMenuItem
      resources.ApplyResources(this.moveUpToolStripMenuItem, "moveUpToolStripMenuItem");
      this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
      // moveDownToolStripMenuItem
      resources.ApplyResources(this.moveDownToolStripMenuItem, "moveDownToolStripMenuItem");
      this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
      // recordToolStripMenuItem
      resources.ApplyResources(this.recordToolStripMenuItem, "recordToolStripMenuItem");
      this.recordToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                                                          {
                                                            this.displayChannelsToolStripMenuItem,
                                                            this.allChannelsToolStripMenuItem,
                                                            this.selectedToolStripMenuItem
                                                          });
      this.recordToolStripMenuItem.ForeColor = Color.White;

      this.recordToolStripMenuItem.Name = "recordToolStripMenuItem";
      // displayChannelsToolStripMenuItem
      resources.ApplyResources(this.displayChannelsToolStripMenuItem, "displayChannelsToolStripMenuItem");
      this.displayChannelsToolStripMenuItem.Name = "displayChannelsToolStripMenuItem";
      // allChannelsToolStripMenuItem
      resources.ApplyResources(this.allChannelsToolStripMenuItem, "allChannelsToolStripMenuItem");
      this.allChannelsToolStripMenuItem.Name = "allChannelsToolStripMenuItem";
      // selectedToolStripMenuItem
      resources.ApplyResources(this.selectedToolStripMenuItem, "selectedToolStripMenuItem");
      this.selectedToolStripMenuItem.Name = "selectedToolStripMenuItem";
      // optionsToolStripMenuItem
      resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
      this.optionsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                                                           {
                                                             this.defaultSettingsToolStripMenuItem
                                                           });
      this.optionsToolStripMenuItem.ForeColor = Color.White;
      this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
      this.optionsToolStripMenuItem.DropDownClosed += optionsToolStripMenuItem_DropDownClosed;
      this.optionsToolStripMenuItem.DropDownOpening += optionsToolStripMenuItem_DropDownOpening;
      // defaultSettingsToolStripMenuItem
      resources.ApplyResources(this.defaultSettingsToolStripMenuItem, "defaultSettingsToolStripMenuItem");
      this.defaultSettingsToolStripMenuItem.Name = "defaultSettingsToolStripMenuItem";
      this.defaultSettingsToolStripMenuItem.Click += optionsToolStripMenuItem_Click;
      // helpToolStripMenuItem
      resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
      this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[]
                                                        {
                                                          this.helpTopicsToolStripMenuItem,
                                                          this.aboutToolStripMenuItem
                                                        });
      this.helpToolStripMenuItem.ForeColor = Color.White;
      this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
      this.helpToolStripMenuItem.DropDownClosed += helpToolStripMenuItem_DropDownClosed;
      this.helpToolStripMenuItem.DropDownOpening += helpToolStripMenuItem_DropDownOpening;
      // helpTopicsToolStripMenuItem
      resources.ApplyResources(this.helpTopicsToolStripMenuItem, "helpTopicsToolStripMenuItem");
      this.helpTopicsToolStripMenuItem.Name = "helpTopicsToolStripMenuItem";
      this.helpTopicsToolStripMenuItem.Click += helpTopicsToolStripMenuItem_Click;
      // aboutToolStripMenuItem
      resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
      this.aboutToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
      this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
      this.aboutToolStripMenuItem.Click += aboutToolStripMenuItem_Click;
      // contextMenuStrip
      resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
      this.contextMenuStrip.Name = "contextMenuStrip";
      this.toolTip.SetToolTip(this.contextMenuStrip, resources.GetString("contextMenuStrip.ToolTip"));
      // statusStrip
      resources.ApplyResources(this.statusStrip, "statusStrip");
      this.statusStrip.Name = "statusStrip";
      this.statusStrip.SizingGrip = false;
      this.toolTip.SetToolTip(this.statusStrip, resources.GetString("statusStrip.ToolTip"));
      // toolStrip
      resources.ApplyResources(this.toolStrip, "toolStrip");
      this.toolStrip.BackColor = Color.FromArgb(((int) (((byte) (242)))), ((int) (((byte) (241)))), ((int) (((byte) (205)))));
      this.toolStrip.GripMargin = new Padding(0);
      this.toolStrip.GripStyle = ToolStripGripStyle.Hidden;
      this.toolStrip.Items.AddRange(new ToolStripItem[]
                                    {
                                      this.toolStripLabel1,
                                      this.toolStripSeparator8,
                                      this.startStopToolStripButton,
                                      this._scrollModeToolStripComboBox,
                                      this._timeIntervalToolStripComboBox,
                                      this._timeModeToolStripComboBox,
                                      this.newDiagramToolStripButton,
                                      this.showDigitalToolStripButton,
                                      this.showLegendToolStripButton,
                                      this.toolStripSeparator1,
                                      this.printToolStripButton,
                                      this.exportToolStripButton
                                    });
      this.toolStrip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
      this.toolStrip.Name = "toolStrip";
      this.toolStrip.Stretch = true;
      this.toolStrip.TabStop = true;
      this.toolTip.SetToolTip(this.toolStrip, resources.GetString("toolStrip.ToolTip"));
      //toolStripLabel1
      resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
      this.toolStripLabel1.Name = "toolStripLabel1";
       // toolStripSeparator8
      resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
      this.toolStripSeparator8.Name = "toolStripSeparator8";
      // startStopToolStripButton
      resources.ApplyResources(this.startStopToolStripButton, "startStopToolStripButton");
      this.startStopToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.startStopToolStripButton.Image = Resources.icon_control_record;
      this.startStopToolStripButton.Name = "startStopToolStripButton";
      this.startStopToolStripButton.Click += startStopToolStripButton_Click;
      // scrollModeToolStripComboBox
      resources.ApplyResources(this._scrollModeToolStripComboBox, "scrollModeToolStripComboBox");
      this._scrollModeToolStripComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      this._scrollModeToolStripComboBox.Margin = new Padding(1, 3, 1, 3); 
      this._scrollModeToolStripComboBox.Name = "scrollModeToolStripComboBox";
      this._scrollModeToolStripComboBox.SelectedIndexChanged += scrollModeToolStripComboBox_SelectedIndexChanged;
      // timeIntervalToolStripComboBox
      resources.ApplyResources(this._timeIntervalToolStripComboBox, "timeIntervalToolStripComboBox");
      this._timeIntervalToolStripComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      this._timeIntervalToolStripComboBox.DropDownWidth = 70;
      this._timeIntervalToolStripComboBox.Name = "timeIntervalToolStripComboBox";
      this._timeIntervalToolStripComboBox.Padding = new Padding(1, 3, 1, 3); 
      this._timeIntervalToolStripComboBox.SelectedIndexChanged += timeIntervalToolStripComboBox_SelectedIndexChanged;
      // timeModeToolStripComboBox
      resources.ApplyResources(this._timeModeToolStripComboBox, "timeModeToolStripComboBox");
      this._timeModeToolStripComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      this._timeModeToolStripComboBox.Margin = new Padding(1, 3, 1, 3);
      this._timeModeToolStripComboBox.Name = "timeModeToolStripComboBox";
      this._timeModeToolStripComboBox.SelectedIndexChanged += timeModeToolStripComboBox_SelectedIndexChanged;
      // newDiagramToolStripButton
      resources.ApplyResources(this.newDiagramToolStripButton, "newDiagramToolStripButton");
      this.newDiagramToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.newDiagramToolStripButton.Name = "newDiagramToolStripButton";
      this.newDiagramToolStripButton.Click += newDiagramToolStripButton_Click;
      // showDigitalToolStripButton
      resources.ApplyResources(this.showDigitalToolStripButton, "showDigitalToolStripButton");
      this.showDigitalToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.showDigitalToolStripButton.Image = Resources.icon_digital_hide;
      this.showDigitalToolStripButton.Name = "showDigitalToolStripButton";
      this.showDigitalToolStripButton.Click += showDigitalToolStripButton_Click;
       // showLegendToolStripButton
      resources.ApplyResources(this.showLegendToolStripButton, "showLegendToolStripButton");
      this.showLegendToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.showLegendToolStripButton.Image = Resources.icon_legend_hide;
      this.showLegendToolStripButton.Name = "showLegendToolStripButton";
      this.showLegendToolStripButton.Click += showLegendToolStripButton_Click;
      // toolStripSeparator1
      resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      // printToolStripButton
      resources.ApplyResources(this.printToolStripButton, "printToolStripButton");
      this.printToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.printToolStripButton.Name = "printToolStripButton";
      this.printToolStripButton.Click += printToolStripButton_Click;
      // exportToolStripButton
      resources.ApplyResources(this.exportToolStripButton, "exportToolStripButton");
      this.exportToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.exportToolStripButton.Image = Resources.icon_export;
      this.exportToolStripButton.Name = "exportToolStripButton";
      // saveAsFileDialog
      this._saveAsFileDialog.CheckPathExists = false;
      resources.ApplyResources(this._saveAsFileDialog, "saveAsFileDialog");
      // openFileDialog
      resources.ApplyResources(this._openFileDialog, "openFileDialog");
      // Form1
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this._splitContainer);
      this.Controls.Add(this.toolStrip);
      this.Controls.Add(this.statusStrip);
      this.Controls.Add(this.menuStrip);
      this.KeyPreview = true;
      this.MainMenuStrip = this.menuStrip;
      this.Name = "LorvaToForm";
      this.SizeGripStyle = SizeGripStyle.Show;
      this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
      this.FormClosing += MainForm_FormClosing;
      this.Load += MainForm_Load;
      this.Shown += LorvaToForm_Shown;
      this._splitContainer.Panel1.ResumeLayout(false);
      this._splitContainer.Panel2.ResumeLayout(false);
      ((ISupportInitialize)this._splitContainer).EndInit();
      this._splitContainer.ResumeLayout(false);
      this._tabControl.ResumeLayout(false);
      this._devicesTabPage.ResumeLayout(false);
      this._diagramsTabPage.ResumeLayout(false);
      this.menuStrip.ResumeLayout(false);
      this.menuStrip.PerformLayout();
      this.toolStrip.ResumeLayout(false);
      this.toolStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    
    #endregion
    #endregion
    #region Fields

    /// <summary>
    /// These settings are static and shared by all instances. The public static properties expose
    /// them.
    /// </summary>
    private static bool enableDigitalDisplay;
    /// <summary>
    /// Read by AddNewDiagram, by both save paths and by the public static properties.
    /// </summary>
    private static bool showLegend;
    private static ScrollModeType scrollMode;
    private static TimeIntervalType timeInterval;
    private static TimeModeType timeMode;
    /// <summary>
    /// Checked by the start/stop toggle and the key handler. The constructor sets it to IsStopped.
    /// </summary>
    private static MeasuringMode measuringMode;

    /// <summary>
    /// The measurement configuration file; its name gives the default setup file name.
    /// </summary>
    private FileInfo _measurementConfigurationSourceFile;
    private ViewConfigurationFileManager _viewConfigurationFileManager;
    /// <summary>
    /// The file that Save writes to and that the load timer loads. New, Open and Save As replace
    /// it.
    /// </summary>
    private FileInfo _currentViewConfigurationFileInfo;
    /// <summary>
    /// Maps channel ids to channel definitions, used by CreateView to look up each stored channel.
    /// </summary>
    private Dictionary<string, ChannelBaseType> _currentMeasurementConfigurationChannels;
    /// <summary>
    /// Moves between Undefined, New, Modified, Modified_By_Application and Existent. Only Modified
    /// triggers the save prompts.
    /// </summary>
    private ViewConfigurationState _currentViewConfigurationState;

    /// <summary>
    /// The next number for an untitled diagram title.
    /// </summary>
    private int _diagramSuffix;
    /// <summary>
    /// Started from Shown and stopped on its first tick.
    /// </summary>
    private Timer _loadViewConfigurationTimer;
    /// <summary>
    /// Stays null if InitializeHelp fails.
    /// </summary>
    private FileInfo _helpFileInfo;
    /// <summary>
    /// Set only by ApplyOfflineMode; when true, Start stays disabled.
    /// </summary>
    private bool _isOfflineModeEnabled;

    /// <summary>
    /// Created in InitializeDialogs and reused for every use.
    /// </summary>
    private NonMatchingChannelDialog _nonMatchingChannelDialog;
    private DiagramCommentDialog _diagramCommentDialog;
    private DiagramDisplayRangeDialog _diagramDisplayRangeDialog;
    private LorvaToAboutBox _lorvaToAboutBox;
    private LorvaToSettingsDialog _settingsDialog;
    
    /// <summary>
    /// The context menu objects below are built in code, not by the designer, in the
    /// Initialize*PopUpMenu methods.
    /// </summary>
    private ContextMenuStrip _diagramsNodeContextMenuStrip;
    private ToolStripMenuItem _diagramsNodeAddNewDiagramToolStripMenuItem;
    private ToolStripMenuItem _diagramsNodeRemoveAllDiagramsStripMenuItem;
    private ToolStripSeparator _diagramsNodeExpandCollapseToolStripSeparator;
    private ToolStripMenuItem _diagramsNodeExpandToolStripMenuItem;
    private ToolStripMenuItem _diagramsNodeExpandAllToolStripMenuItem;
    private ToolStripMenuItem _diagramsNodeCollapseToolStripMenuItem;

    private ContextMenuStrip _diagramNodeContextMenuStrip;
    private ToolStripMenuItem _diagramNodeEditTitleToolStripMenuItem;
    private ToolStripMenuItem _diagramNodeEditCommentToolStripMenuItem;
    private ToolStripSeparator _diagramNodeEditDisplayRangeToolStripSeparator;
    private ToolStripMenuItem _diagramNodeEditDisplayRangeToolStripMenuItem;
    private ToolStripSeparator _diagramNodeDeleteToolStripSeparator;
    private ToolStripMenuItem _diagramNodeDeleteToolStripMenuItem;
    private ToolStripMenuItem _diagramNodeDeleteAllChannelsToolStripMenuItem;
    private ToolStripSeparator _diagramNodeExpandCollapseToolStripSeparator;
    private ToolStripMenuItem _diagramNodeExpandToolStripMenuItem;
    private ToolStripMenuItem _diagramNodeCollapseToolStripMenuItem;

    private ContextMenuStrip _channelNodeContextMenuStrip;
    private ToolStripMenuItem _channelNodeDeleteToolStripMenuItem;

    private ContextMenuStrip _displayGroupsNodeContextMenuStrip;
    private ToolStripMenuItem _displayGroupsExpandToolStripMenuItem;
    private ToolStripMenuItem _displayGroupsExpandAllToolStripMenuItem;
    private ToolStripMenuItem _displayGroupsCollapseToolStripMenuItem;

    private ContextMenuStrip _devicesNodeContextMenuStrip;
    private ToolStripMenuItem _devicesNodeExpandToolStripMenuItem;
    private ToolStripMenuItem _devicesNodeExpandAllToolStripMenuItem;
    private ToolStripMenuItem _devicesNodeCollapseToolStripMenuItem;

    private ContextMenuStrip _deviceNodeContextMenuStrip;
    private ToolStripMenuItem _deviceNodeExpandToolStripMenuItem;
    private ToolStripMenuItem _deviceNodeCollapseToolStripMenuItem;

    #endregion Fields
    #region Windows Controls

    /// <summary>
    /// Designer-created controls, set up in InitializeComponent.
    /// </summary>
    private MenuStrip menuStrip;
    private ToolStripMenuItem measurementToolStripMenuItem;
    private ToolStripMenuItem setupToolStripMenuItem;
    private ToolStripMenuItem displayToolStripMenuItem;
    private ContextMenuStrip contextMenuStrip;
    private StatusStrip statusStrip;
    private ToolStrip toolStrip;
    private SplitContainer _splitContainer;
    private TabControl _tabControl;
    private TabPage _devicesTabPage;
    private TreeView _deviceTreeView;
    private TabPage _diagramsTabPage;
    private ToolStripLabel toolStripLabel1;
    private ToolStripMenuItem startToolStripMenuItem;
    private ToolStripMenuItem stopToolStripMenuItem;
    private ToolStripMenuItem loadToolStripMenuItem;
    private ToolStripMenuItem saveAsToolStripMenuItem;
    private ToolStripSeparator saveAstoolStripSeparator;
    private ToolStripMenuItem exportToolStripMenuItem;
    private ToolStripMenuItem printToolStripMenuItem;
    private ToolStripMenuItem newSetupToolStripMenuItem;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripMenuItem exitToolStripMenuItem;
    private ToolStripMenuItem openSetupToolStripMenuItem;
    private ToolStripMenuItem saveSetupToolStripMenuItem;
    private ToolStripMenuItem saveAsSetupToolStripMenuItem;
    private ToolStripMenuItem playToolStripMenuItem;
    private ToolStripMenuItem pauseToolStripMenuItem;
    private ToolStripSeparator scrollModeToolStripSeparator;
    private ToolStripMenuItem gotoToolStripMenuItem;
    private ToolStripMenuItem forwardToolStripMenuItem;
    private ToolStripMenuItem backwardToolStripMenuItem;
    private ToolStripSeparator zoomToolStripSeparator;
    private ToolStripMenuItem zoomTimeToolStripMenuItem;
    private ToolStripMenuItem splitToolStripMenuItem;
    private ToolStripMenuItem recordToolStripMenuItem;
    private ToolStripMenuItem displayChannelsToolStripMenuItem;
    private ToolStripMenuItem allChannelsToolStripMenuItem;
    private ToolStripMenuItem optionsToolStripMenuItem;
    private ToolStripMenuItem defaultSettingsToolStripMenuItem;
    private ToolStripMenuItem helpToolStripMenuItem;
    private ToolStripMenuItem helpTopicsToolStripMenuItem;
    private ToolStripMenuItem aboutToolStripMenuItem;
    /// <summary>
    /// The container of all DiagramControls. Its events drive which controls are enabled.
    /// </summary>
    private DiagramContainer _diagramContainer;
    private ToolStripButton startStopToolStripButton;
    private ToolStripSeparator toolStripSeparator8;
    private ToolStripButton newDiagramToolStripButton;
    private ToolStripComboBox _scrollModeToolStripComboBox;
    private ToolStripButton printToolStripButton;
    private ToolStripButton showDigitalToolStripButton;
    private ToolStripSeparator stopToolStripSeparator;
    private ToolStripMenuItem saveToolStripMenuItem;
    private ToolStripMenuItem zoomXYToolStripMenuItem;
    private ToolStripSeparator splitToolStripSeparator;
    private ToolStripMenuItem moveUpToolStripMenuItem;
    private ToolStripMenuItem moveDownToolStripMenuItem;
    private ToolStripMenuItem selectedToolStripMenuItem;
    private ToolStripMenuItem scrollModeToolStripMenuItem;
    private ToolStripMenuItem sweepingToolStripMenuItem;
    private ToolStripMenuItem scrollingToolStripMenuItem;
    private ToolStripMenuItem stepping20ToolStripMenuItem;
    private ToolStripMenuItem stepping50ToolStripMenuItem;
    private ToolStripMenuItem stepping80ToolStripMenuItem;
    private ToolStripSeparator timeIntervalToolStripSeparator;
    private ToolStripMenuItem stepping100ToolStripMenuItem;
    private ToolStripButton showLegendToolStripButton;
    private ToolTip toolTip;
    /// <summary>
    /// The diagram tree, exposed as DisplayTreeView. Its first node is always the Diagrams root.
    /// </summary>
    private TreeView _diagrammTreeView;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton exportToolStripButton;
    private SaveFileDialog _saveAsFileDialog;
    private ToolStripMenuItem openViewConfigurationToolStripMenuItem;
    private ToolStripMenuItem loadLastViewConfigurationToolStripMenuItem;
    private OpenFileDialog _openFileDialog;
    private ToolStripComboBox _timeIntervalToolStripComboBox;
    private ToolStripMenuItem timeIntervalToolStripMenuItem;
    private ToolStripSeparator gotoToolStripSeparator;
    private ToolStripMenuItem tenSecondsToolStripMenuItem;
    private ToolStripMenuItem twentySecondsToolStripMenuItem;
    private ToolStripMenuItem thirtySecondsToolStripMenuItem;
    private ToolStripMenuItem sixtySecondsToolStripMenuItem;
    private ToolStripMenuItem oneHundredTwentySecondsToolStripMenuItem;
    private ToolStripMenuItem threeHundredSecondsToolStripMenuItem;
    private ToolStripMenuItem sixHundredSecondsToolStripMenuItem;
    private ToolStripComboBox _timeModeToolStripComboBox;
    private ToolStripMenuItem timeModeToolStripMenuItem;
    private ToolStripMenuItem absoluteToolStripMenuItem;
    private ToolStripMenuItem relativeToolStripMenuItem;
    #endregion Windows Controls


    #region Diagram Maps

    /// <summary>
    /// An initial capacity of 8 is only a sizing hint. The two maps must always hold the same pairs
    /// in opposite directions.
    /// </summary>
    private readonly Dictionary<TreeNode, DiagramControl> _treeNodeDiagramMap = new Dictionary<TreeNode, DiagramControl>(8);
    /// <summary>
    /// Every add goes through InsertDiagramTreeNode, and every delete removes the entry from both
    /// maps.
    /// </summary>
    private readonly Dictionary<DiagramControl, TreeNode> _diagramTreeNodeMap = new Dictionary<DiagramControl, TreeNode>(8);

    #endregion Diagram Maps
  }
}
