using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DE.Velmerix.Interfaces.MeasureDataProvider;
using DE.Velmerix.View.Common;
using DE.Velmerix.View.Objects;

namespace DE.Velmerix.View.Logic {
    /// <summary>
    /// Class containing functionality to create a device tree from a MeasurementConfigurationType
    /// </summary>
    public sealed class DeviceTreeBuilder : Singleton<DeviceTreeBuilder> {

        private DeviceTreeBuilder() {
        }

        /// <summary>
        /// Method to create the device tree
        /// </summary>
        /// <param name="measurementConfiguration">measurement configuration containing CAN bus type or XCP gateway</param>
        /// <returns>the tree node of the CAN bus or the XCP gateway</returns>
        public TreeNodeEx BuildTree(MeasurementConfigurationType measurementConfiguration) {

            // Only the first configuration item decides the tree shape: a CAN bus gives a flat
            // device list, while an XCP gateway is grouped by display group.
            if (measurementConfiguration.Items[0] is CanBusType) {

                CanBusType canType = (CanBusType)measurementConfiguration.Items[0];

                // The CAN root gets no SelectedImageIndex, unlike the XCP root.
                return CreateDeviceNodes(canType.CANDevices, canType.BusInformation.BusImageId);

            }
            if (measurementConfiguration.Items[0] is XCPGatewayType) {

                XCPGatewayType xcpType = (XCPGatewayType)measurementConfiguration.Items[0];

                TreeNodeEx root = new TreeNodeEx(TreeNodeType.DisplayGroup, string.Empty, "XCP-Gateway");
                root.ImageIndex = ImageHandler.GetImageIndex(xcpType.BusInformation.BusImageId);
                root.SelectedImageIndex = ImageHandler.GetImageIndex(xcpType.BusInformation.BusImageId);
                CreateDisplayGroupNodes(xcpType, root);
                return root;
            }

            // Unknown bus types produce a placeholder node instead of an exception.
            return new TreeNodeEx(TreeNodeType.Undefined, string.Empty, "Error");
        }

        /// <summary>
        /// Method to create the DisplayGroupNodes
        /// </summary>
        private void CreateDisplayGroupNodes(XCPGatewayType xcpBus, TreeNodeEx xcpRootNode) {
            foreach (DisplayGroupType displayGroup in xcpBus.DefinedDisplayGroups) {
                // Display group IDs serve as both label and key, so they should be unique to keep
                // Nodes lookups by name unambiguous.
                TreeNodeEx displayNode = new TreeNodeEx(TreeNodeType.DisplayGroup, string.Empty, displayGroup.DisplayGroupId);
                displayNode.ImageIndex = ImageHandler.GetImageIndex(displayGroup.DisplayGroupImageId);
                displayNode.SelectedImageIndex = ImageHandler.GetImageIndex(displayGroup.DisplayGroupImageId);
                displayNode.ToolTipText = displayGroup.DisplayGroupId;
                displayNode.Name = displayGroup.DisplayGroupId;
                xcpRootNode.Nodes.Add(displayNode);
                CreateXCPDeviceNodes(xcpBus, displayNode, displayGroup.DisplayGroupId);
            }
        }

        /// <summary>
        /// Method to create the xcp device nodes
        /// </summary>
        private void CreateXCPDeviceNodes(XCPGatewayType xcpBus, TreeNodeEx displayNode, string DisplayGroupId) {
            // All gateway devices are scanned for every display group, costing groups × devices. A
            // device whose group ID matches no defined group never appears in the tree.
            foreach (GatewayDeviceType xcpDevice in xcpBus.GatewayDevices) {

                if (xcpDevice.DisplayGroupId == DisplayGroupId) {
                    TreeNodeEx node = new TreeNodeEx(TreeNodeType.Device, string.Empty, xcpDevice.DisplayName);
                    node.ImageIndex = ImageHandler.GetImageIndex(xcpDevice.DeviceImageId);
                    node.SelectedImageIndex = ImageHandler.GetImageIndex(xcpDevice.DeviceImageId);
                    node.Name = xcpDevice.DisplayName;
                    node.ToolTipText = xcpDevice.DisplayName;
                    displayNode.Nodes.Add(node);

                    CreateXCPChannelNodes(xcpDevice, node);
                }


            }
        }

        /// <summary>
        /// Method to create the xcp channel nodes
        /// </summary>
        private void CreateXCPChannelNodes(GatewayDeviceType xcpDevice, TreeNodeEx xcpDeviceNode) {
            foreach (MemoryVariableBasedChannelType xcpChannel in xcpDevice.GatewayChannel) {
                TreeNodeEx node = new TreeNodeEx(TreeNodeType.Channel, string.Empty, xcpChannel.DisplayName);
                node.ImageIndex = ImageHandler.GetImageIndex(xcpChannel.ChannelImageId);
                node.SelectedImageIndex = ImageHandler.GetImageIndex(xcpChannel.ChannelImageId);
                // Tag carries the channel object so selection handlers can reach it. Unlike
                // CreateChannelNode, the node name here is the display name, not the channel ID.
                node.Tag = xcpChannel;
                node.Name = xcpChannel.DisplayName;
                node.ToolTipText = xcpChannel.DisplayName;
                xcpDeviceNode.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Creates the device nodes for a CAN device tree
        /// </summary>
        /// <param name="deviceTypes">collection of device types</param>
        /// <param name="imageID">image id for a CAN bus icon</param>
        /// <returns>returns the root node containing the CAN Bus for CAN device tree</returns>
        private static TreeNodeEx CreateDeviceNodes(IEnumerable<BaseDeviceType> deviceTypes, string imageID) {
            // The CAN root node has no SelectedImageIndex set, unlike the device and channel
            // nodes.
            TreeNodeEx deviceNodes = new TreeNodeEx(TreeNodeType.Devices, string.Empty, "CAN-bus");
            deviceNodes.ImageIndex = ImageHandler.GetImageIndex(imageID);

            foreach (BaseDeviceType device in deviceTypes) {
                deviceNodes.Nodes.Add(CreateDeviceNode(device));
            }

            return deviceNodes;
        }

        /// <summary>
        /// Creates the node for a single device
        /// </summary>
        /// <param name="deviceType">the single device</param>
        private static TreeNodeEx CreateDeviceNode(BaseDeviceType deviceType) {

            int imageIndex = ImageHandler.GetImageIndex(deviceType.DeviceImageId);

            TreeNodeEx deviceNode = new TreeNodeEx {
                Name = deviceType.DisplayName,
                Text = deviceType.DisplayName,
                ToolTipText = deviceType.DisplayName,
                NodeType = TreeNodeType.Device,
                NodeComment = string.Empty,
                ImageIndex = imageIndex,
                SelectedImageIndex = imageIndex,

            };

            if (deviceType is CANDeviceType) {
                CANDeviceType canDeviceType = (CANDeviceType)deviceType;

                // Returning early is equivalent to the empty loop; a null channel array, however,
                // would throw here.
                if (canDeviceType.CANChannel.Length == 0) {
                    return deviceNode;
                }

                foreach (MessageBasedChannelType channel in canDeviceType.CANChannel) {
                    deviceNode.Nodes.Add(CreateChannelNode(channel));
                }
            }

            else if (deviceType is GatewayDeviceType) {
                GatewayDeviceType gateDeviceType = (GatewayDeviceType)deviceType;

                if (gateDeviceType.GatewayChannel.Length == 0) {
                    return deviceNode;
                }

                foreach (MemoryVariableBasedChannelType channel in gateDeviceType.GatewayChannel) {
                    deviceNode.Nodes.Add(CreateChannelNode(channel));
                }
            }

            return deviceNode;
        }

        /// <summary>
        /// Creates a single node for a CAN channel
        /// </summary>
        /// <param name="channelType">type including the CAN channel information</param>
        /// <returns>The tree node of that CAN channel</returns>
        public static TreeNodeEx CreateChannelNode(ChannelBaseType channelType) {

            // Throws ImageHandlerException if the image ID was not registered by
            // InitializeImageMaps.
            int imageIndex = ImageHandler.GetImageIndex(channelType.ChannelImageId);

            TreeNodeEx channelNode = new TreeNodeEx {
                Name = channelType.ChannelId,
                Text = channelType.DisplayName,
                ToolTipText = channelType.DisplayName,
                NodeType = TreeNodeType.Channel,
                NodeComment = string.Empty,
                Tag = channelType,
                ImageIndex = imageIndex,
                SelectedImageIndex = imageIndex,
            };

            return channelNode;
        }
    }
}
